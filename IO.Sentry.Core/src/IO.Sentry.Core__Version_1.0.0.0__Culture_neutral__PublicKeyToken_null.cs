/*
 * Wraps a Java OptionsContainer over JNI. The static Create calls the Java factory with a Java
 * Class object and wraps the container it returns. CreateInstance then asks that container for an
 * object and hands it back as a plain Java.Lang.Object. The Java type parameter T is recorded only
 * in an attribute, so the managed type isn't generic and callers must convert results themselves.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core
{
	// Metadata.xml XPath class reference: path="/api/package[@name='io.sentry.core']/class[@name='OptionsContainer']"
	[global::Android.Runtime.Register ("io/sentry/core/OptionsContainer", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
	public sealed class OptionsContainer : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		// This is the only constructor here, and it is internal, so outside code gets instances
		// through Create.
		internal OptionsContainer (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='OptionsContainer']/method[@name='create' and count(parameter)=1 and parameter[1][@type='java.lang.Class&lt;T&gt;']]"
		[global::Android.Runtime.Register ("create", "(Ljava/lang/Class;)Lio/sentry/core/OptionsContainer;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public unsafe static global::IO.Sentry.Core.OptionsContainer? Create (global::Java.Lang.Class? clazz)
		{
			try {
				var __args = stackalloc JniArgumentValue [1];
				// A null clazz is sent as Java null.
				__args [0] = new JniArgumentValue ((clazz == null) ? IntPtr.Zero : ((global::Java.Lang.Object) clazz).Handle);
				// Create is static, so it goes through StaticMethods and needs no Java instance;
				// the signature string must match the Java create method exactly.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("create.(Ljava/lang/Class;)Lio/sentry/core/OptionsContainer;", __args);
				// Takes over the returned local reference and wraps it as an OptionsContainer.
				return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.OptionsContainer> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the Class wrapper reachable until the static call returns.
				global::System.GC.KeepAlive (clazz);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core']/class[@name='OptionsContainer']/method[@name='createInstance' and count(parameter)=0]"
		[global::Android.Runtime.Register ("createInstance", "()Ljava/lang/Object;", "")]
		public unsafe global::Java.Lang.Object? CreateInstance ()
		{
			const string __id = "createInstance.()Ljava/lang/Object;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// The result is typed only as Java.Lang.Object; its actual Java class is not
				// checked here.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Static table binding this wrapper to io/sentry/core/OptionsContainer, used by both
		// Create and CreateInstance.
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/OptionsContainer", typeof (global::IO.Sentry.Core.OptionsContainer));
	}
}
