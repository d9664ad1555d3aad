using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Tax {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.tax']/interface[@name='TaxOpt']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/tax/TaxOpt", "", "Com.Zenvotra.Pay.Hardware.Aidl.Tax.ITaxOptInvoker")]
	public interface ITaxOpt : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.tax']/interface[@name='TaxOpt']/method[@name='taxDataExchange' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("taxDataExchange", "([B[B)I", "GetTaxDataExchange_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Tax.ITaxOptInvoker, PaySDK")]
		int TaxDataExchange (byte[]? p0, byte[]? p1);

	}
}
