/*
 * Wraps an existing Java Parcelable class as a .NET peer. Every property, method and constructor
 * forwards through the static _members table, which finds a Java field, method or constructor by a
 * "name.signature" id. Calls from .NET go out through _members' field and method helpers. The n_
 * callbacks, reached through cached delegates, carry calls from Java back into the virtual
 * DescribeContents and WriteToParcel, so a managed subclass can override them. Field values are
 * never cached in .NET, so each property access crosses into Java.
 */
using System;
using System.Text;
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Java.Lang;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Bean
{
	/// <java-name>com/zenvotra/pay/hardware/aidl/bean/TransData</java-name>
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/bean/TransData", DoNotGenerateAcw=true)]
	public class TransData : global::Java.Lang.Object, global::Android.OS.IParcelable {
		/// <summary>
		/// Returns the raw class handle owned by _members; the handle is only borrowed, so callers
		/// must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark TransData as the type bound to the Java class. An
		/// instance whose type differs from them is a managed subclass, and _members then uses
		/// nonvirtual dispatch for it.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected TransData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate? cb_describeContents;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on DescribeContents names this method. It builds the delegate
		/// once, caches it in cb_describeContents and hands it to the runtime, which binds it to
		/// the Java method.
		/// </summary>
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DescribeContents);
			return cb_describeContents;
		}

		/// <summary>
		/// JNI owns native__this during this call, so the peer is looked up with DoNotTransfer
		/// before the virtual DescribeContents runs.
		/// </summary>
		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.TransData __this = global::Java.Lang.Object.GetObject<global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.TransData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			const string __id = "describeContents.()I";
			try {

				// For a managed subclass the Java method is invoked nonvirtually, so an override
				// that calls base reaches Java's code instead of looping back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("amount")]
		public string? Amount {
			get {
				const string __id = "amount.Ljava/lang/String;";

				// Under TransferLocalRef, GetString consumes the local reference; a null Java
				// field yields null.
				var __rm = _members.InstanceFields.GetObjectValue (__id, this);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "amount.Ljava/lang/String;";

				// A null value becomes a null reference and clears the field. The finally block
				// deletes the local string even if SetValue throws, because the field keeps its
				// own reference.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[global::Android.Runtime.Register ("isForceOnline")]
		public int IsForceOnline {
			get {
				const string __id = "isForceOnline.I";

				// The Java field is a plain int, so any value passes through with no range check.
				var __rm = _members.InstanceFields.GetInt32Value (__id, this);
				return __rm;
			}
			set {
				const string __id = "isForceOnline.I";

				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		[global::Android.Runtime.Register ("transType")]
		public string? TransType {
			get {
				const string __id = "transType.Ljava/lang/String;";

				var __rm = _members.InstanceFields.GetObjectValue (__id, this);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "transType.Ljava/lang/String;";

				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate? cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// dest is wrapped without taking ownership and may be null; the int flags are cast to
		/// ParcelableWriteFlags without any check.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_dest, int native_flags)
		{
			global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.TransData __this = global::Java.Lang.Object.GetObject<global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.TransData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Parcel? dest = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, JniHandleOwnership.DoNotTransfer);
			global::Android.OS.ParcelableWriteFlags flags = (global::Android.OS.ParcelableWriteFlags) native_flags;
			__this.WriteToParcel (dest, flags);
		}
#pragma warning restore 0169

		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel? dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((dest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps dest reachable until the JNI call returns, so its handle stays valid for
				// the whole call.
				GC.KeepAlive (dest);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.bean']/class[@name='TransData']/constructor[@name='TransData' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe TransData () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already set when Java created the object and the runtime is attaching this
			// peer; in that case no second Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			try {

				// Passing GetType() lets a managed subclass create an instance of its own Java
				// class. SetHandle must run before FinishCreateInstance, which runs the Java
				// constructor on that handle.
				var __rm = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.bean']/class[@name='TransData']/constructor[@name='TransData' and count(parameter)=1 and parameter[1][@type='android.os.Parcel']]"
		[Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		protected unsafe TransData (global::Android.OS.Parcel? @in) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((@in == null) ? IntPtr.Zero : ((global::Java.Lang.Object) @in).Handle);
				var __rm = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Parcel;)V", GetType (), __args);
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Parcel;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (@in);
			}
		}

		/// <summary>
		/// This field sits below the members that use it, but it is still initialized with the
		/// other static fields before any of them runs. It pairs the Java class name with
		/// TransData.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/zenvotra/pay/hardware/aidl/bean/TransData", typeof (TransData));
		// Metadata.xml XPath field reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.bean']/class[@name='TransData']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				const string __id = "CREATOR.Landroid/os/Parcelable$Creator;";

				// The field is read from Java on every access, and the local reference passes to
				// the returned wrapper.
				var __rm = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
