/*
 * Binds a one-method Java Binder interface to C#, dispatched through the invoker class named on
 * the interface.
 */
using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Tax
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidlv2.tax']/interface[@name='ITaxOptV2']"
	[Register ("com/zenvotra/pay/hardware/aidlv2/tax/TaxOptV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Tax.ITaxOptV2Invoker")]
	public interface ITaxOptV2 : global::Android.OS.IInterface {

		[Register ("taxDataExchange", "([B[B)I", "GetTaxDataExchange_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Tax.ITaxOptV2Invoker, PaySDK")]
		int TaxDataExchange (byte[] p0, byte[] p1);
	}
}
