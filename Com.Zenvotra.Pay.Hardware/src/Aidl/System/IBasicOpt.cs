using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.System {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/system/BasicOpt", "", "Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker")]
	public interface IBasicOpt : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']/method[@name='buzzerOnDevice' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("buzzerOnDevice", "(I)I", "GetBuzzerOnDevice_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker, PaySDK")]
		int BuzzerOnDevice (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']/method[@name='getSysParam' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getSysParam", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetSysParam_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker, PaySDK")]
		string? GetSysParam (string? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']/method[@name='ledStatusOnDevice' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("ledStatusOnDevice", "(II)I", "GetLedStatusOnDevice_IIHandler:Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker, PaySDK")]
		int LedStatusOnDevice (int p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']/method[@name='resetSP' and count(parameter)=0]"
		[Register ("resetSP", "()V", "GetResetSPHandler:Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker, PaySDK")]
		void ResetSP ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']/method[@name='setScreenMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setScreenMode", "(I)I", "GetSetScreenMode_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker, PaySDK")]
		int SetScreenMode (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']/method[@name='setSysParam' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setSysParam", "(Ljava/lang/String;Ljava/lang/String;)I", "GetSetSysParam_Ljava_lang_String_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker, PaySDK")]
		int SetSysParam (string? p0, string? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']/method[@name='sysGetRandom' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("sysGetRandom", "([BI)I", "GetSysGetRandom_arrayBIHandler:Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker, PaySDK")]
		int SysGetRandom (byte[]? p0, int p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.system']/interface[@name='BasicOpt']/method[@name='sysPowerManager' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("sysPowerManager", "(I)I", "GetSysPowerManager_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOptInvoker, PaySDK")]
		int SysPowerManager (int p0);

	}
}
