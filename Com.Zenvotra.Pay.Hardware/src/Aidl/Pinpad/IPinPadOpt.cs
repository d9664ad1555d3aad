using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Pinpad {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.pinpad']/interface[@name='PinPadOpt']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/pinpad/PinPadOpt", "", "Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadOptInvoker")]
	public interface IPinPadOpt : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.pinpad']/interface[@name='PinPadOpt']/method[@name='importPinPadData' and count(parameter)=1 and parameter[1][@type='com.zenvotra.pay.hardware.aidl.bean.PinPadData']]"
		[Register ("importPinPadData", "(Lcom/zenvotra/pay/hardware/aidl/bean/PinPadData;)V", "GetImportPinPadData_Lcom_zenvotra_pay_hardware_aidl_bean_PinPadData_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadOptInvoker, PaySDK")]
		void ImportPinPadData (global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.PinPadData? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.pinpad']/interface[@name='PinPadOpt']/method[@name='initPinPad' and count(parameter)=2 and parameter[1][@type='com.zenvotra.pay.hardware.aidl.bean.PinPadConfig'] and parameter[2][@type='com.zenvotra.pay.hardware.aidl.pinpad.PinPadListener']]"
		[Register ("initPinPad", "(Lcom/zenvotra/pay/hardware/aidl/bean/PinPadConfig;Lcom/zenvotra/pay/hardware/aidl/pinpad/PinPadListener;)Ljava/lang/String;", "GetInitPinPad_Lcom_zenvotra_pay_hardware_aidl_bean_PinPadConfig_Lcom_zenvotra_pay_hardware_aidl_pinpad_PinPadListener_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadOptInvoker, PaySDK")]
		string? InitPinPad (global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.PinPadConfig? p0, global::Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadListener? p1);

	}
}
