/*
 * Wraps the Java class io/sentry/core/protocol/DebugMeta so managed code can create one and read
 * or write its image list and SDK info through JNI. Every member goes through the shared static
 * _members table, which resolves the Java class and finds methods by their name-and-signature
 * strings. Setters turn managed arguments into JNI handles, call the Java method, then free any
 * local reference they made and keep the managed argument alive until the call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Protocol
{
	[Register("io/sentry/core/protocol/DebugMeta", DoNotGenerateAcw = true)]
	public sealed class DebugMeta : Java.Lang.Object, IUnknownPropertiesConsumer
	{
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

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// passed reference.
		/// </summary>
		internal DebugMeta (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		[Register (".ctor", "()V", "")]
		public unsafe DebugMeta () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java peer is already bound, so no second Java object is
			// created.
			if (Handle != IntPtr.Zero) {
				return;
			}

			// Runs the Java no-argument constructor; its local reference goes to this wrapper
			// before FinishCreateInstance completes the binding.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}


		public unsafe global::System.Collections.Generic.IList<DebugImage> Images {
			[Register ("getImages", "()Ljava/util/List;", "")]
			get {
				const string __id = "getImages.()Ljava/util/List;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned reference to the new list wrapper, so it is
				// not deleted here.
				return global::Android.Runtime.JavaList<DebugImage>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setImages", "(Ljava/util/List;)V", "")]
			set {
				const string __id = "setImages.(Ljava/util/List;)V";
				// The managed list becomes a Java list local reference, which the finally block
				// deletes even if the Java call throws.
				IntPtr native_value = global::Android.Runtime.JavaList<DebugImage>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					global::System.GC.KeepAlive (value);
				}
			}
		}

		public unsafe SdkInfo SdkInfo {
			[Register ("getSdkInfo", "()Lio/sentry/core/protocol/SdkInfo;", "")]
			get {
				const string __id = "getSdkInfo.()Lio/sentry/core/protocol/SdkInfo;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<SdkInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setSdkInfo", "(Lio/sentry/core/protocol/SdkInfo;)V", "")]
			set {
				const string __id = "setSdkInfo.(Lio/sentry/core/protocol/SdkInfo;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is passed as a null Java reference, and no local reference is
					// created, so the finally block has nothing to delete.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (value);
				}
			}
		}
		[Register ("acceptUnknownProperties", "(Ljava/util/Map;)V", "")]
		public unsafe void AcceptUnknownProperties (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> unknown)
		{
			const string __id = "acceptUnknownProperties.(Ljava/util/Map;)V";
			// Same conversion as the Images setter, here from a managed dictionary to a Java map.
			IntPtr native_unknown = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (unknown);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_unknown);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_unknown);
				global::System.GC.KeepAlive (unknown);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/protocol/DebugMeta", typeof (DebugMeta));
	}
}
