using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Readcard {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardCallback']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/readcard/ReadCardCallback", "", "Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardCallbackInvoker")]
	public interface IReadCardCallback : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardCallback']/method[@name='onCardDetected' and count(parameter)=1 and parameter[1][@type='com.zenvotra.pay.hardware.aidl.bean.CardInfo']]"
		[Register ("onCardDetected", "(Lcom/zenvotra/pay/hardware/aidl/bean/CardInfo;)V", "GetOnCardDetected_Lcom_zenvotra_pay_hardware_aidl_bean_CardInfo_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardCallbackInvoker, PaySDK")]
		void OnCardDetected (global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.CardInfo? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardCallback']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardCallbackInvoker, PaySDK")]
		void OnError (int p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardCallback']/method[@name='onStartCheckCard' and count(parameter)=0]"
		[Register ("onStartCheckCard", "()V", "GetOnStartCheckCardHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardCallbackInvoker, PaySDK")]
		void OnStartCheckCard ();

	}
}
