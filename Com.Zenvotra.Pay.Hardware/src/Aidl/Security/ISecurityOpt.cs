using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Security {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/security/SecurityOpt", "", "Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker")]
	public interface ISecurityOpt : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='getSecStatus' and count(parameter)=0]"
		int SecStatus {
			// The Java method getSecStatus is exposed as a read-only int property through the JNI
			// signature "()I". The handler string names GetGetSecStatusHandler on
			// ISecurityOptInvoker in the PaySDK assembly, and all three parts must match what the
			// runtime looks up. A mismatch fails only when the property is first read, not at
			// compile time. The int is returned as-is, with no range or meaning enforced by this
			// binding.
			[Register ("getSecStatus", "()I", "GetGetSecStatusHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='getTermStatus' and count(parameter)=0]"
		string? TermStatus {
			// This property is read-only even though the interface also has setTermStatus. That
			// Java method takes no argument and returns an int, "()I", so it cannot serve as the
			// setter of a String property. It stays the separate method SetTermStatus, and reading
			// TermStatus after calling it is a distinct call. The getter's signature
			// "()Ljava/lang/String;" returns a Java String that may be null, which is why the
			// property is typed string?.
			[Register ("getTermStatus", "()Ljava/lang/String;", "GetGetTermStatusHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='calcMac' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='byte[]']]"
		[Register ("calcMac", "(II[B[B)I", "GetCalcMac_IIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int CalcMac (int p0, int p1, byte[]? p2, byte[]? p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='calcMacDukpt' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='byte[]']]"
		[Register ("calcMacDukpt", "(II[B[B)I", "GetCalcMacDukpt_IIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int CalcMacDukpt (int p0, int p1, byte[]? p2, byte[]? p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='calcSM4Mac' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]'] and parameter[4][@type='byte[]']]"
		[Register ("calcSM4Mac", "([B[B[B[B)I", "GetCalcSM4Mac_arrayBarrayBarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int CalcSM4Mac (byte[]? p0, byte[]? p1, byte[]? p2, byte[]? p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='calcSecKey' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='byte[]']]"
		[Register ("calcSecKey", "(III[B)I", "GetCalcSecKey_IIIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int CalcSecKey (int p0, int p1, int p2, byte[]? p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='dataDecrypt' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("dataDecrypt", "(I[B[B)I", "GetDataDecrypt_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int DataDecrypt (int p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='dataDecryptDukpt' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("dataDecryptDukpt", "(I[B[B)I", "GetDataDecryptDukpt_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int DataDecryptDukpt (int p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='dataEncrypt' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("dataEncrypt", "(I[B[B)I", "GetDataEncrypt_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int DataEncrypt (int p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='dataEncryptDukpt' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("dataEncryptDukpt", "(I[B[B)I", "GetDataEncryptDukpt_IarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int DataEncryptDukpt (int p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='encryptDataBySM4Key' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("encryptDataBySM4Key", "([B[B)I", "GetEncryptDataBySM4Key_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int EncryptDataBySM4Key (byte[]? p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='getAuthStatus' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getAuthStatus", "(I)Ljava/lang/String;", "GetGetAuthStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		string? GetAuthStatus (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='getEncryptTUSN' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[Register ("getEncryptTUSN", "(Ljava/lang/String;[B)I", "GetGetEncryptTUSN_Ljava_lang_String_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int GetEncryptTUSN (string? p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='getTerminalCertData' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("getTerminalCertData", "([B[B)I", "GetGetTerminalCertData_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int GetTerminalCertData (byte[]? p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='readTerminalPuk' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("readTerminalPuk", "([B)I", "GetReadTerminalPuk_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int ReadTerminalPuk (byte[]? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='saveBaseKey' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='byte[]']]"
		[Register ("saveBaseKey", "(I[B)I", "GetSaveBaseKey_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int SaveBaseKey (int p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='saveKey' and count(parameter)=7 and parameter[1][@type='int'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='boolean']]"
		[Register ("saveKey", "(I[B[BIIIZ)I", "GetSaveKey_IarrayBarrayBIIIZHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int SaveKey (int p0, byte[]? p1, byte[]? p2, int p3, int p4, int p5, bool p6);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='saveKeyDukpt' and count(parameter)=7 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='boolean']]"
		[Register ("saveKeyDukpt", "([B[B[BIIIZ)I", "GetSaveKeyDukpt_arrayBarrayBarrayBIIIZHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int SaveKeyDukpt (byte[]? p0, byte[]? p1, byte[]? p2, int p3, int p4, int p5, bool p6);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='saveTerminalKey' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("saveTerminalKey", "([B[B)I", "GetSaveTerminalKey_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int SaveTerminalKey (byte[]? p0, byte[]? p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='setTermStatus' and count(parameter)=0]"
		[Register ("setTermStatus", "()I", "GetSetTermStatusHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int SetTermStatus ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm1DecryptData' and count(parameter)=7 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]'] and parameter[4][@type='byte[]'] and parameter[5][@type='int'] and parameter[6][@type='byte[]'] and parameter[7][@type='byte[]']]"
		[Register ("sm1DecryptData", "([B[B[B[BI[B[B)I", "GetSm1DecryptData_arrayBarrayBarrayBarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm1DecryptData (byte[]? p0, byte[]? p1, byte[]? p2, byte[]? p3, int p4, byte[]? p5, byte[]? p6);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm1EncryptData' and count(parameter)=7 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]'] and parameter[4][@type='byte[]'] and parameter[5][@type='int'] and parameter[6][@type='byte[]'] and parameter[7][@type='byte[]']]"
		[Register ("sm1EncryptData", "([B[B[B[BI[B[B)I", "GetSm1EncryptData_arrayBarrayBarrayBarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm1EncryptData (byte[]? p0, byte[]? p1, byte[]? p2, byte[]? p3, int p4, byte[]? p5, byte[]? p6);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm2DecryptData' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("sm2DecryptData", "([B[B[B)I", "GetSm2DecryptData_arrayBarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm2DecryptData (byte[]? p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm2EncryptData' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("sm2EncryptData", "([B[B[B)I", "GetSm2EncryptData_arrayBarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm2EncryptData (byte[]? p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm2SignData' and count(parameter)=6 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]'] and parameter[4][@type='byte[]'] and parameter[5][@type='byte[]'] and parameter[6][@type='byte[]']]"
		[Register ("sm2SignData", "([B[B[B[B[B[B)I", "GetSm2SignData_arrayBarrayBarrayBarrayBarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm2SignData (byte[]? p0, byte[]? p1, byte[]? p2, byte[]? p3, byte[]? p4, byte[]? p5);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm2VerifySign' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]'] and parameter[4][@type='byte[]'] and parameter[5][@type='byte[]']]"
		[Register ("sm2VerifySign", "([B[B[B[B[B)I", "GetSm2VerifySign_arrayBarrayBarrayBarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm2VerifySign (byte[]? p0, byte[]? p1, byte[]? p2, byte[]? p3, byte[]? p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm3CalHash' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='byte[]']]"
		[Register ("sm3CalHash", "([B[B[B)I", "GetSm3CalHash_arrayBarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm3CalHash (byte[]? p0, byte[]? p1, byte[]? p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm4DecryptData' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='byte[]'] and parameter[5][@type='byte[]']]"
		[Register ("sm4DecryptData", "([B[BI[B[B)I", "GetSm4DecryptData_arrayBarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm4DecryptData (byte[]? p0, byte[]? p1, int p2, byte[]? p3, byte[]? p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sm4EncryptData' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='byte[]'] and parameter[5][@type='byte[]']]"
		[Register ("sm4EncryptData", "([B[BI[B[B)I", "GetSm4EncryptData_arrayBarrayBIarrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int Sm4EncryptData (byte[]? p0, byte[]? p1, int p2, byte[]? p3, byte[]? p4);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='storeSM4Key' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("storeSM4Key", "([B)I", "GetStoreSM4Key_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int StoreSM4Key (byte[]? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sysConfirmAuth' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("sysConfirmAuth", "([B)I", "GetSysConfirmAuth_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int SysConfirmAuth (byte[]? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='sysRequestAuth' and count(parameter)=4 and parameter[1][@type='byte'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='byte[]']]"
		[Register ("sysRequestAuth", "(BILjava/lang/String;[B)I", "GetSysRequestAuth_BILjava_lang_String_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int SysRequestAuth (sbyte p0, int p1, string? p2, byte[]? p3);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.security']/interface[@name='SecurityOpt']/method[@name='verifyApkSign' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='byte[]']]"
		[Register ("verifyApkSign", "([B[B)I", "GetVerifyApkSign_arrayBarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOptInvoker, PaySDK")]
		int VerifyApkSign (byte[]? p0, byte[]? p1);

	}
}
