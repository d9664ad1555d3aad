/*
 * Exposes a Java io/sentry/core/protocol/SdkVersion object to .NET through JNI. Its name and
 * version strings can be read and written, integrations and name/version package pairs can be
 * added, and extra properties can be handed over. All state lives in the Java object. Members that
 * take strings turn them into Java strings, call the Java method found through _members, and
 * delete those local references in a finally block whether or not the call throws.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Protocol {
	[global::Android.Runtime.Register ("io/sentry/core/protocol/SdkVersion", DoNotGenerateAcw=true)]
	public sealed class SdkVersion : global::Java.Lang.Object, IUnknownPropertiesConsumer {
		/// <summary>
		/// Same kind of per-class member cache as in SdkInfo, but bound to
		/// io/sentry/core/protocol/SdkVersion, so the method keys here resolve against that class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/protocol/SdkVersion", typeof (SdkVersion));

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

		/// <summary>
		/// Used when an existing Java SdkVersion is wrapped rather than created from .NET.
		/// </summary>
		internal SdkVersion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkVersion']/constructor[@name='SdkVersion' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SdkVersion () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java peer is already attached, so constructing from the Java
			// side does not make a second object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				// The class is sealed, so GetType() is always SdkVersion and the no-argument Java
				// constructor "()V" is the one run.
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		public unsafe string Name {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkVersion']/method[@name='getName' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getName", "()Ljava/lang/String;", "")]
			get {
				try {
					// getName returns a local reference to a Java String, which GetString converts
					// and then deletes. A Java null reads as null.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkVersion']/method[@name='setName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setName", "(Ljava/lang/String;)V", "")]
			set {
				// The setter owns the local reference from NewString and must delete it. The
				// finally block does so even when setName throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setName.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		public unsafe string Version {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkVersion']/method[@name='getVersion' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getVersion", "()Ljava/lang/String;", "")]
			get {
				try {
					// Version uses the same string conversion as Name; its getter and setter
					// differ only in the Java method they call.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getVersion.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkVersion']/method[@name='setVersion' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setVersion", "(Ljava/lang/String;)V", "")]
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setVersion.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkVersion']/method[@name='acceptUnknownProperties' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("acceptUnknownProperties", "(Ljava/util/Map;)V", "")]
		public unsafe void AcceptUnknownProperties (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? unknown)
		{
			// Same Map conversion and clean-up as in SdkInfo; a null dictionary is passed as a JNI
			// null.
			IntPtr native_unknown = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (unknown);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_unknown);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("acceptUnknownProperties.(Ljava/util/Map;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_unknown);
				global::System.GC.KeepAlive (unknown);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkVersion']/method[@name='addIntegration' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("addIntegration", "(Ljava/lang/String;)V", "")]
		public unsafe void AddIntegration (string? integration)
		{
			// A null integration becomes a Java null argument. The reference made here is freed in
			// the finally block.
			IntPtr native_integration = JNIEnv.NewString (integration);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_integration);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("addIntegration.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_integration);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkVersion']/method[@name='addPackage' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("addPackage", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void AddPackage (string? name, string? version)
		{
			// Both strings are converted before the call, and both references are deleted
			// afterwards, one DeleteLocalRef each.
			IntPtr native_name = JNIEnv.NewString (name);
			IntPtr native_version = JNIEnv.NewString (version);
			try {
				// The two slots are filled in parameter order, name in slot 0 and version in slot
				// 1, to match the two String parameters of the signature. Swapping them would swap
				// the values Java receives.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_name);
				__args [1] = new JniArgumentValue (native_version);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("addPackage.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
				JNIEnv.DeleteLocalRef (native_version);
			}
		}

	}
}
