using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Readcard {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='CheckCardCallback']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/readcard/CheckCardCallback", "", "Com.Zenvotra.Pay.Hardware.Aidl.Readcard.ICheckCardCallbackInvoker")]
	public interface ICheckCardCallback : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='CheckCardCallback']/method[@name='findICCard' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("findICCard", "(Ljava/lang/String;)V", "GetFindICCard_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.ICheckCardCallbackInvoker, PaySDK")]
		void FindICCard (string? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='CheckCardCallback']/method[@name='findMagCard' and count(parameter)=1 and parameter[1][@type='android.os.Bundle']]"
		[Register ("findMagCard", "(Landroid/os/Bundle;)V", "GetFindMagCard_Landroid_os_Bundle_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.ICheckCardCallbackInvoker, PaySDK")]
		void FindMagCard (global::Android.OS.Bundle? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='CheckCardCallback']/method[@name='findRFCard' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("findRFCard", "(Ljava/lang/String;)V", "GetFindRFCard_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.ICheckCardCallbackInvoker, PaySDK")]
		void FindRFCard (string? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='CheckCardCallback']/method[@name='onError' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.ICheckCardCallbackInvoker, PaySDK")]
		void OnError (int p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='CheckCardCallback']/method[@name='onStartCheckCard' and count(parameter)=0]"
		[Register ("onStartCheckCard", "()V", "GetOnStartCheckCardHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.ICheckCardCallbackInvoker, PaySDK")]
		void OnStartCheckCard ();

	}
}
