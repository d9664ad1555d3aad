using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Print {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterCallback']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/print/PrinterCallback", "", "Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterCallbackInvoker")]
	public interface IPrinterCallback : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterCallback']/method[@name='onPrinterStatusUpdate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onPrinterStatusUpdate", "(I)V", "GetOnPrinterStatusUpdate_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterCallbackInvoker, PaySDK")]
		void OnPrinterStatusUpdate (int p0);

	}
}
