/*
 * Exposes a Java io/sentry/core/protocol/SentryId object to .NET through JNI. Instances can be
 * made three ways: with no argument, from a string, or from a java.util.UUID, each calling the
 * Java constructor whose signature matches. The static EmptyId returns the Java class's EMPTY_ID
 * field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Protocol {
	[global::Android.Runtime.Register ("io/sentry/core/protocol/SentryId", DoNotGenerateAcw=true)]
	public sealed class SentryId : global::Java.Lang.Object {
		/// <summary>
		/// Reads the static EMPTY_ID field from Java again on every access and wraps the result, so
		/// nothing is cached here. _members is declared below this property, but it is a static
		/// field and is initialized before this getter can run.
		/// </summary>
		[Register ("EMPTY_ID")]
		public static global::IO.Sentry.Core.Protocol.SentryId EmptyId {
			get {
				return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.Protocol.SentryId> (_members.StaticFields.GetObjectValue ("EMPTY_ID.Lio/sentry/core/protocol/SentryId;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/protocol/SentryId", typeof (SentryId));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal SentryId (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryId']/constructor[@name='SentryId' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SentryId () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryId']/constructor[@name='SentryId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe SentryId (string? sentryIdString) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The Handle check comes before NewString, so an early return leaves no local string
			// reference behind.
			if (Handle != IntPtr.Zero)
				return;

			// A null sentryIdString is passed to the Java constructor as a JNI null.
			IntPtr native_sentryIdString = JNIEnv.NewString (sentryIdString);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_sentryIdString);
				JniObjectReference o;
				// The same __args array and "(Ljava/lang/String;)V" signature go to both
				// StartCreateInstance and FinishCreateInstance, so whichever step runs the Java
				// constructor receives the string.
				o = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleted only after FinishCreateInstance, since the Java constructor may still
				// need the string until then.
				JNIEnv.DeleteLocalRef (native_sentryIdString);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SentryId']/constructor[@name='SentryId' and count(parameter)=1 and parameter[1][@type='java.util.UUID']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/util/UUID;)V", "")]
		public unsafe SentryId (global::Java.Util.UUID? uuid) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The UUID wrapper's own Handle is passed, so unlike the string constructor there
				// is no reference to delete. A null uuid becomes a JNI null.
				__args [0] = new JniArgumentValue ((object) uuid == null ? IntPtr.Zero : ((global::Java.Lang.Object) uuid).Handle);
				JniObjectReference o;
				o = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/UUID;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/UUID;)V", this, __args);
			} finally {
				// KeepAlive holds uuid until both creation steps have used its handle.
				global::System.GC.KeepAlive (uuid);
			}
		}
	}
}
