/*
 * Exposes a Java envelope-sending object to .NET by holding a JNI handle to it and forwarding each
 * call through the shared JniPeerMembers cache, which resolves Java methods from a
 * "name.signature" key. The public constructor creates the Java object, attaches its handle to
 * this wrapper, and then runs the Java constructor with the four collaborators. Each later call
 * converts its arguments to JNI values and invokes the Java method on that handle. It then frees
 * any references it created, or keeps alive any wrappers whose handles it borrowed.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/EnvelopeSender", DoNotGenerateAcw=true)]
	public sealed class EnvelopeSender : global::Java.Lang.Object, global::IO.Sentry.Core.IEnvelopeSender {
		/// <summary>
		/// Binds the Java class name to this managed type; every member below resolves its method
		/// against that class through this cache.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/EnvelopeSender", typeof (EnvelopeSender));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal EnvelopeSender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core']/class[@name='EnvelopeSender']/constructor[@name='EnvelopeSender' and count(parameter)=4 and parameter[1][@type='io.sentry.core.IHub'] and parameter[2][@type='io.sentry.core.IEnvelopeReader'] and parameter[3][@type='io.sentry.core.ISerializer'] and parameter[4][@type='io.sentry.core.ILogger']]"
		[Register (".ctor", "(Lio/sentry/core/IHub;Lio/sentry/core/IEnvelopeReader;Lio/sentry/core/ISerializer;Lio/sentry/core/ILogger;)V", "")]
		public unsafe EnvelopeSender (global::IO.Sentry.Core.IHub? hub, global::IO.Sentry.Core.IEnvelopeReader? envelopeReader, global::IO.Sentry.Core.ISerializer? serializer, global::IO.Sentry.Core.ILogger? logger) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java peer is already attached to this instance, so running the Java constructor
			// again would create a second object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// A null collaborator becomes a null JNI reference. A non-null one must derive
				// from Java.Lang.Object, or the cast throws InvalidCastException before any Java
				// object exists.
				__args [0] = new JniArgumentValue ((hub == null) ? IntPtr.Zero : ((global::Java.Lang.Object) hub).Handle);
				__args [1] = new JniArgumentValue ((envelopeReader == null) ? IntPtr.Zero : ((global::Java.Lang.Object) envelopeReader).Handle);
				__args [2] = new JniArgumentValue ((serializer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) serializer).Handle);
				__args [3] = new JniArgumentValue ((logger == null) ? IntPtr.Zero : ((global::Java.Lang.Object) logger).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lio/sentry/core/IHub;Lio/sentry/core/IEnvelopeReader;Lio/sentry/core/ISerializer;Lio/sentry/core/ILogger;)V", this.GetType (), __args);
				// The handle is attached before FinishCreateInstance runs the Java constructor, so
				// calls made back into managed code during construction find this wrapper.
				// TransferLocalRef hands the local reference over to it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lio/sentry/core/IHub;Lio/sentry/core/IEnvelopeReader;Lio/sentry/core/ISerializer;Lio/sentry/core/ILogger;)V", this, __args);
			} finally {
				// The wrappers must stay reachable until the JNI call returns, or the collector
				// could release the handles copied into __args while Java still uses them.
				GC.KeepAlive (hub);
				GC.KeepAlive (envelopeReader);
				GC.KeepAlive (serializer);
				GC.KeepAlive (logger);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='EnvelopeSender']/method[@name='isRelevantFileName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("isRelevantFileName", "(Ljava/lang/String;)Z", "")]
		unsafe bool IsRelevantFileName (string? fileName)
		{
			// Creates a Java string local reference, which the finally block deletes whether the
			// call returns or throws.
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fileName);
				// "(Ljava/lang/String;)Z" reads as one String parameter and a boolean result.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isRelevantFileName.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='EnvelopeSender']/method[@name='processEnvelopeFile' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("processEnvelopeFile", "(Ljava/lang/String;)V", "")]
		public unsafe void ProcessEnvelopeFile (string? path)
		{
			IntPtr native_path = JNIEnv.NewString (path);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_path);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("processEnvelopeFile.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_path);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='EnvelopeSender']/method[@name='processFile' and count(parameter)=1 and parameter[1][@type='java.io.File']]"
		[Register ("processFile", "(Ljava/io/File;)V", "")]
		unsafe void ProcessFile (global::Java.IO.File? file)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A File is already a Java object, so its existing handle is passed and nothing
				// needs deleting, unlike the string arguments above.
				__args [0] = new JniArgumentValue ((file == null) ? IntPtr.Zero : ((global::Java.Lang.Object) file).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("processFile.(Ljava/io/File;)V", this, __args);
			} finally {
				GC.KeepAlive (file);
			}
		}
	}
}
