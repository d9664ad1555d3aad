/*
 * Binds a four-method Java callback interface for EMV processing. Each member's Register attribute
 * gives the Java name, the JNI signature and a handler in IEMVListenerInvoker, the type named to
 * wrap Java-side objects. IEMVOpt.TransactProcess takes an instance of this interface.
 */
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Java.Lang;


namespace Com.Zenvotra.Pay.Hardware.Aidl.Emv
{
	/// <summary>
	/// <para>EMV transaction monitoring</para>
	/// </summary>
	/// <java-name>com/zenvotra/pay/hardware/aidl/emv/EMVListener</java-name>
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/emv/EMVListener", "", "Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVListenerInvoker")]
	public interface IEMVListener : global::Android.OS.IInterface {

		[global::Android.Runtime.Register ("offlineApproval", "()V", "GetOfflineApprovalHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVListenerInvoker, PaySDK")]
		void OfflineApproval ();

		/// <summary>
		/// The code attaches no meaning or range to the int p0 that Java passes in.
		/// </summary>
		[global::Android.Runtime.Register ("onError", "(I)V", "GetOnError_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVListenerInvoker, PaySDK")]
		void OnError (int p0);

		[global::Android.Runtime.Register ("onProcessEnd", "()V", "GetOnProcessEndHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVListenerInvoker, PaySDK")]
		void OnProcessEnd ();

		[global::Android.Runtime.Register ("requestShowPinPad", "(I)V", "GetRequestShowPinPad_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVListenerInvoker, PaySDK")]
		void RequestShowPinPad (int p0);
	}
}
