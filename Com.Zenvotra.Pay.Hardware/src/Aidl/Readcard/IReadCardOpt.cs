using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Readcard {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/readcard/ReadCardOpt", "", "Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker")]
	public interface IReadCardOpt : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='cancelCheckCard' and count(parameter)=0]"
		[Register ("cancelCheckCard", "()V", "GetCancelCheckCardHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		void CancelCheckCard ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='cardOff' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("cardOff", "(I)I", "GetCardOff_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int CardOff (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='checkBankCard' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='com.zenvotra.pay.hardware.aidl.readcard.ReadCardCallback'] and parameter[3][@type='int']]"
		[Register ("checkBankCard", "(ILcom/zenvotra/pay/hardware/aidl/readcard/ReadCardCallback;I)V", "GetCheckBankCard_ILcom_zenvotra_pay_hardware_aidl_readcard_ReadCardCallback_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		void CheckBankCard (int p0, global::Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardCallback? p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='checkCard' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='com.zenvotra.pay.hardware.aidl.readcard.ReadCardCallback'] and parameter[3][@type='int']]"
		[Register ("checkCard", "(ILcom/zenvotra/pay/hardware/aidl/readcard/ReadCardCallback;I)V", "GetCheckCard_ILcom_zenvotra_pay_hardware_aidl_readcard_ReadCardCallback_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		void CheckCard (int p0, global::Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardCallback? p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='detectCard' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='com.zenvotra.pay.hardware.aidl.readcard.CheckCardCallback'] and parameter[3][@type='int']]"
		[Register ("detectCard", "(ILcom/zenvotra/pay/hardware/aidl/readcard/CheckCardCallback;I)V", "GetDetectCard_ILcom_zenvotra_pay_hardware_aidl_readcard_CheckCardCallback_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		void DetectCard (int p0, global::Com.Zenvotra.Pay.Hardware.Aidl.Readcard.ICheckCardCallback? p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='getCardExistStatus' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getCardExistStatus", "(I)I", "GetGetCardExistStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int GetCardExistStatus (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='initTransData' and count(parameter)=1 and parameter[1][@type='com.zenvotra.pay.hardware.aidl.bean.TransData']]"
		[Register ("initTransData", "(Lcom/zenvotra/pay/hardware/aidl/bean/TransData;)I", "GetInitTransData_Lcom_zenvotra_pay_hardware_aidl_bean_TransData_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int InitTransData (global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.TransData? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='mifareAuth' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]']]"
		[Register ("mifareAuth", "(II[B)I", "GetMifareAuth_IIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int MifareAuth (int p0, int p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='mifareDecValue' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register ("mifareDecValue", "(I[B)I", "GetMifareDecValue_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int MifareDecValue (int p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='mifareIncValue' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register ("mifareIncValue", "(I[B)I", "GetMifareIncValue_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int MifareIncValue (int p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='mifareReadBlock' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register ("mifareReadBlock", "(I[B)I", "GetMifareReadBlock_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int MifareReadBlock (int p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='mifareWriteBlock' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register ("mifareWriteBlock", "(I[B)I", "GetMifareWriteBlock_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int MifareWriteBlock (int p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='smartCardExChangeNISO' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("smartCardExChangeNISO", "(I[B[B)I", "GetSmartCardExChangeNISO_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int SmartCardExChangeNISO (int p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='smartCardExChangePASS' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("smartCardExChangePASS", "(I[B[B)I", "GetSmartCardExChangePASS_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int SmartCardExChangePASS (int p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='smartCardExChangePASSNoLength' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("smartCardExChangePASSNoLength", "(I[B[B)I", "GetSmartCardExChangePASSNoLength_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int SmartCardExChangePASSNoLength (int p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.readcard']/interface[@name='ReadCardOpt']/method[@name='smartCardExchange' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("smartCardExchange", "(I[B[B)I", "GetSmartCardExchange_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOptInvoker, PaySDK")]
		int SmartCardExchange (int p0, byte[]? p1, byte[]? p2);

	}
}
