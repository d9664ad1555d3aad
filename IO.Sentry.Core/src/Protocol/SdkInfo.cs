/*
 * Exposes a Java io/sentry/core/protocol/SdkInfo object to .NET through JNI. It gives access to
 * the SDK name, to the major, minor and patch-level version numbers, and to a way to pass the
 * object extra properties. Nothing is stored on the managed side, so each getter and setter goes
 * straight to the Java object. Every call finds its Java method in the shared _members table by a
 * name-plus-signature key, and a finally block frees any local reference the call made.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Protocol {

	[global::Android.Runtime.Register ("io/sentry/core/protocol/SdkInfo", DoNotGenerateAcw=true)]
	public sealed class SdkInfo : global::Java.Lang.Object, IUnknownPropertiesConsumer {
		/// <summary>
		/// Caches the JNI class and method IDs for this Java class. A key string below that does
		/// not match the Java method name and signature exactly is not caught until that member is
		/// called.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/protocol/SdkInfo", typeof (SdkInfo));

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

		/// <summary>
		/// ThresholdClass and ThresholdType tell the base class which Java class and managed type
		/// this wrapper is bound at. Since the class is sealed, both always describe SdkInfo.
		/// </summary>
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
		/// Wraps a Java object that already exists, such as one returned by a Java call. transfer
		/// tells the wrapper whether it takes over javaReference or must leave it to the caller.
		/// </summary>
		internal SdkInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/constructor[@name='SdkInfo' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SdkInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle can already be non-zero when the Java side created this instance and is now
			// running the managed constructor. Returning here keeps a second Java object from
			// being made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o;
				// StartCreateInstance and FinishCreateInstance must be given the same "()V"
				// signature and arguments. The first produces the Java object, and the second
				// finishes the Java constructor call when the first did not.
				o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef lets the wrapper take the new object's local reference and hold
				// its own reference in its place, so Handle stays valid after this JNI frame ends.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		public unsafe string SdkName {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='getSdkName' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSdkName", "()Ljava/lang/String;", "")]
			get {
				try {
					// getSdkName returns a local reference to a Java String. GetString converts it
					// into a .NET string and, under TransferLocalRef, deletes that reference; a
					// Java null comes back as null.
					return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("getSdkName.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='setSdkName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("setSdkName", "(Ljava/lang/String;)V", "")]
			set {
				// NewString makes a local reference to a new Java String, and a null value gives a
				// JNI null. The finally block deletes the reference even when the Java setter
				// throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setSdkName.(Ljava/lang/String;)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		public unsafe global::Java.Lang.Integer VersionMajor {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='getVersionMajor' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getVersionMajor", "()Ljava/lang/Integer;", "")]
			get {
				try {
					// GetObject wraps the returned Integer and takes over its local reference.
					// When Java returns null the property is null, not 0.
					return global::Java.Lang.Object.GetObject<Java.Lang.Integer> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getVersionMajor.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='setVersionMajor' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
			[global::Android.Runtime.Register ("setVersionMajor", "(Ljava/lang/Integer;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The Integer is already a Java object, so its own Handle is passed and no
					// reference is created or freed here. A null value is sent to Java as null.
					__args [0] = new JniArgumentValue ((object) value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setVersionMajor.(Ljava/lang/Integer;)V", this, __args);
				} finally {
					// Keeps the wrapper reachable until setVersionMajor has returned, so a
					// collection in between cannot finalize it and release the handle Java is
					// still using.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		public unsafe global::Java.Lang.Integer VersionMinor {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='getVersionMinor' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getVersionMinor", "()Ljava/lang/Integer;", "")]
			get {
				try {
					return global::Java.Lang.Object.GetObject<Java.Lang.Integer> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getVersionMinor.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='setVersionMinor' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
			[global::Android.Runtime.Register ("setVersionMinor", "(Ljava/lang/Integer;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Same handle passing as the VersionMajor setter, so the finally block only
					// keeps value alive.
					__args [0] = new JniArgumentValue ((object) value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setVersionMinor.(Ljava/lang/Integer;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		public unsafe global::Java.Lang.Integer VersionPatchlevel {
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='getVersionPatchlevel' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getVersionPatchlevel", "()Ljava/lang/Integer;", "")]
			get {
				try {
					return global::Java.Lang.Object.GetObject<Java.Lang.Integer> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getVersionPatchlevel.()Ljava/lang/Integer;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='setVersionPatchlevel' and count(parameter)=1 and parameter[1][@type='java.lang.Integer']]"
			[global::Android.Runtime.Register ("setVersionPatchlevel", "(Ljava/lang/Integer;)V", "")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((object) value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod ("setVersionPatchlevel.(Ljava/lang/Integer;)V", this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='io.sentry.core.protocol']/class[@name='SdkInfo']/method[@name='acceptUnknownProperties' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("acceptUnknownProperties", "(Ljava/util/Map;)V", "")]
		public unsafe void AcceptUnknownProperties (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? unknown)
		{
			// ToLocalJniHandle gives a local reference to a java.util.Map holding the dictionary's
			// entries, or a JNI null for a null dictionary.
			IntPtr native_unknown = JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (unknown);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_unknown);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("acceptUnknownProperties.(Ljava/util/Map;)V", this, __args);
			} finally {
				// Both clean-up steps run after acceptUnknownProperties returns or throws: the Map
				// reference is deleted, and unknown stays reachable until then.
				JNIEnv.DeleteLocalRef (native_unknown);
				global::System.GC.KeepAlive (unknown);
			}
		}

	}
}
