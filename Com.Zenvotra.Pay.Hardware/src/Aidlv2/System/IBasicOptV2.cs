/*
 * Binds a Java Binder interface to C# as an Android IInterface. Each method's Register attribute
 * gives the Java method name, its JNI signature and the handler in the invoker class named on the
 * interface, which implements the interface for Java objects.
 */
using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidlv2.System
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidlv2.system']/interface[@name='IBasicOptV2']"
	[Register ("com/zenvotra/pay/hardware/aidlv2/system/BasicOptV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2Invoker")]
	public interface IBasicOptV2 : global::Android.OS.IInterface {

		/// <summary>
		/// (IIII)V is the JNI signature for four int arguments and a void return. It must stay in
		/// step with the Java method, or lookup by name and signature fails.
		/// </summary>
		[Register ("buzzerOnDevice", "(IIII)V", "GetBuzzerOnDevice_IIIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2Invoker, PaySDK")]
		void BuzzerOnDevice (int p0, int p1, int p2, int p3);

		[Register ("getSysParam", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetSysParam_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2Invoker, PaySDK")]
		string GetSysParam (string p0);

		[Register ("ledStatusOnDevice", "(II)I", "GetLedStatusOnDevice_IIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2Invoker, PaySDK")]
		int LedStatusOnDevice (int p0, int p1);

		[Register ("ledStatusOnDeviceEx", "(IIII)I", "GetLedStatusOnDeviceEx_IIIIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2Invoker, PaySDK")]
		int LedStatusOnDeviceEx (int p0, int p1, int p2, int p3);

		[Register ("setScreenMode", "(I)I", "GetSetScreenMode_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2Invoker, PaySDK")]
		int SetScreenMode (int p0);

		[Register ("setSysParam", "(Ljava/lang/String;Ljava/lang/String;)I", "GetSetSysParam_Ljava_lang_String_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2Invoker, PaySDK")]
		int SetSysParam (string p0, string p1);

		[Register ("sysGetRandom", "([BI)I", "GetSysGetRandom_arrayBIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2Invoker, PaySDK")]
		int SysGetRandom (byte[] p0, int p1);
	}
}
