/*
 * Declares EMV operations as a bound Java interface. Each member's Register attribute maps it to a
 * Java method name and JNI signature, with a handler in IEMVOptInvoker that is used when Java
 * calls a managed implementation. Arguments include TransData records, an IEMVListener for
 * callbacks, Java lists exposed as IList<string?>, and byte or string arrays. Most members return
 * an int whose values this interface does not define.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Java.Lang;
using Com.Zenvotra.Pay.Hardware.Aidl.Bean;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Emv
{
	/// <summary>
	/// <para>EMV transaction method description</para>
	/// </summary>
	/// <java-name>com/zenvotra/pay/hardware/aidl/emv/EMVOpt</java-name>
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/emv/EMVOpt", "", "Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker")]
	public interface IEMVOpt : global::Android.OS.IInterface {

		/// <summary>
		/// Takes an int and a TransData peer, whose Amount, TransType and IsForceOnline properties
		/// read and write fields on that same Java object.
		/// </summary>
		[global::Android.Runtime.Register ("TransPreProcess", "(ILcom/zenvotra/pay/hardware/aidl/bean/TransData;)I", "GetTransPreProcess_ILcom_zenvotra_pay_hardware_aidl_bean_TransData_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int TransPreProcess (int p0, global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.TransData? p1);

		[global::Android.Runtime.Register ("abortTransactProcess", "()V", "GetAbortTransactProcessHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		void AbortTransactProcess ();

		[global::Android.Runtime.Register ("importPinInputStatus", "(II)V", "GetImportPinInputStatus_IIHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		void ImportPinInputStatus (int p0, int p1);

		[global::Android.Runtime.Register ("importResponseData", "(I[BI[B)I", "GetImportResponseData_IarrayBIarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int ImportResponseData (int p0, byte[]? p1, int p2, byte[]? p3);

		/// <summary>
		/// A java.util.List parameter surfaces as IList&lt;string?&gt;, the same mapping that
		/// InsertCAPK and ReadTransLog use.
		/// </summary>
		[global::Android.Runtime.Register ("insertAID", "(Ljava/util/List;)I", "GetInsertAID_Ljava_util_List_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int InsertAID (global::System.Collections.Generic.IList<string?>? p0);

		[global::Android.Runtime.Register ("insertCAPK", "(Ljava/util/List;)I", "GetInsertCAPK_Ljava_util_List_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int InsertCAPK (global::System.Collections.Generic.IList<string?>? p0);

		[global::Android.Runtime.Register ("isExistCapkAndAID", "()I", "GetIsExistCapkAndAIDHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int IsExistCapkAndAID ();

		/// <summary>
		/// Takes a Java String array followed by a byte array; both are marked nullable on the .NET
		/// side.
		/// </summary>
		[global::Android.Runtime.Register ("readKernelData", "([Ljava/lang/String;[B)I", "GetReadKernelData_arrayLjava_lang_String_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int ReadKernelData (string[]? p0, byte[]? p1);

		[global::Android.Runtime.Register ("readTransLog", "(ILjava/util/List;)I", "GetReadTransLog_ILjava_util_List_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int ReadTransLog (int p0, global::System.Collections.Generic.IList<string?>? p1);

		[global::Android.Runtime.Register ("setKernelData", "([B)I", "GetSetKernelData_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int SetKernelData (byte[]? p0);

		[global::Android.Runtime.Register ("setTerminalParam", "(Lcom/zenvotra/pay/hardware/aidl/bean/EmvTermParam;)I", "GetSetTerminalParam_Lcom_zenvotra_pay_hardware_aidl_bean_EmvTermParam_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int SetTerminalParam (global::Com.Zenvotra.Pay.Hardware.Aidl.Bean.EmvTermParam? p0);

		[global::Android.Runtime.Register ("syncParam", "()I", "GetSyncParamHandler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int SyncParam ();

		/// <summary>
		/// The only member that takes a listener; its results come back through IEMVListener
		/// methods such as OnProcessEnd and OnError.
		/// </summary>
		[global::Android.Runtime.Register ("transactProcess", "(Lcom/zenvotra/pay/hardware/aidl/emv/EMVListener;)V", "GetTransactProcess_Lcom_zenvotra_pay_hardware_aidl_emv_EMVListener_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		void TransactProcess (global::Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVListener? p0);

		[global::Android.Runtime.Register ("updateAID", "(ILjava/lang/String;)I", "GetUpdateAID_ILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int UpdateAID (int p0, string? p1);

		[global::Android.Runtime.Register ("updateCAPK", "(ILjava/lang/String;)I", "GetUpdateCAPK_ILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOptInvoker, PaySDK")]
		int UpdateCAPK (int p0, string? p1);
	}
}
