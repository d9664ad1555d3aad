/*
 * Binds a four-method Java callback interface for the pin pad. Each member's Register attribute
 * maps it to a Java method and to a handler in IPinPadListenerInvoker.
 */
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Java.Lang;


namespace Com.Zenvotra.Pay.Hardware.Aidl.Pinpad
{
	/// <java-name>com/zenvotra/pay/hardware/aidl/pinpad/PinPadListener</java-name>
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/pinpad/PinPadListener", "", "Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadListenerInvoker")]
	public interface IPinPadListener : global::Android.OS.IInterface {

		[global::Android.Runtime.Register ("onCancel", "()V", "GetOnCancelHandler:Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadListenerInvoker, PaySDK")]
		void OnCancel ();

		/// <summary>
		/// Receives an int and a byte array from Java, per the (I[B)V signature; unlike most array
		/// parameters here, it is not marked nullable.
		/// </summary>
		[global::Android.Runtime.Register ("onConfirm", "(I[B)V", "GetOnConfirm_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadListenerInvoker, PaySDK")]
		void OnConfirm (int p0, byte[] p1);

		[global::Android.Runtime.Register ("onError", "(I)V", "GetOnError_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadListenerInvoker, PaySDK")]
		void OnError (int p0);

		[global::Android.Runtime.Register ("onPinLength", "(I)V", "GetOnPinLength_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadListenerInvoker, PaySDK")]
		void OnPinLength (int p0);
	}
}
