/*
 * Exposes a Java EMV service object to C# as a bound interface, with each method forwarding to the
 * Java method named in its Register attribute through IEMVOptV2Invoker in the PaySDK assembly. The
 * calls take AidV2, CapkV2, DrlV2 and RevocListV2 beans, read and write TLV data, set terminal
 * parameters and time, and run a transaction. TransactProcess and TransactProcessEx pass an
 * IEMVListenerV2 to the Java side, which is the route by which transaction callbacks reach managed
 * code. Most methods return a Java int whose meaning the signatures do not fix.
 */
using Android;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Bean;



namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Emv
{
    /// <summary>
    /// A Java object is wrapped as IEMVOptV2 through the invoker type named here; a C# class
    /// implementing the interface directly would also have to be a Java peer, since the interface
    /// extends IJavaObject and IJavaPeerable.
    /// </summary>
    [Register ("com/zenvotra/pay/hardware/aidlv2/emv/EMVOptV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker")]
    public interface IEMVOptV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        [Register ("abortTransactProcess", "()V", "GetAbortTransactProcessHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void AbortTransactProcess ();

        [Register ("addAid", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/AidV2;)I", "GetAddAid_Lcom_zenvotra_pay_hardware_aidlv2_bean_AidV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int AddAid (AidV2 p0);

        [Register ("addCapk", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/CapkV2;)I", "GetAddCapk_Lcom_zenvotra_pay_hardware_aidlv2_bean_CapkV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int AddCapk (CapkV2 p0);

        [Register ("addDrlLimitSet", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/DrlV2;)I", "GetAddDrlLimitSet_Lcom_zenvotra_pay_hardware_aidlv2_bean_DrlV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int AddDrlLimitSet (DrlV2 p0);

        [Register ("addRevocList", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/RevocListV2;)I", "GetAddRevocList_Lcom_zenvotra_pay_hardware_aidlv2_bean_RevocListV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int AddRevocList (RevocListV2 p0);

        [Register ("checkAidAndCapk", "()I", "GetCheckAidAndCapkHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int CheckAidAndCapk ();

        [Register ("clearData", "(I)I", "GetClearData_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int ClearData (int p0);

        [Register ("deleteAid", "(Ljava/lang/String;)I", "GetDeleteAid_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int DeleteAid (string p0);

        [Register ("deleteCapk", "(Ljava/lang/String;Ljava/lang/String;)I", "GetDeleteCapk_Ljava_lang_String_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int DeleteCapk (string p0, string p1);

        [Register ("deleteDrlLimitSet", "(Ljava/lang/String;)I", "GetDeleteDrlLimitSet_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int DeleteDrlLimitSet (string p0);

        /// <summary>
        /// Deleting takes the whole RevocListV2 bean, the same type AddRevocList takes, whereas
        /// DeleteAid, DeleteCapk and DeleteDrlLimitSet take strings.
        /// </summary>
        [Register ("deleteRevocList", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/RevocListV2;)I", "GetDeleteRevocList_Lcom_zenvotra_pay_hardware_aidlv2_bean_RevocListV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int DeleteRevocList (RevocListV2 p0);

        [Register ("getTlv", "(ILjava/lang/String;[B)I", "GetGetTlv_ILjava_lang_String_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int GetTlv (int p0, string p1, byte[] p2);

        /// <summary>
        /// This has the same shape as GetTlv, except that p1 is a Java String[] instead of a single
        /// String, so several strings go in one call alongside one byte array.
        /// </summary>
        [Register ("getTlvList", "(I[Ljava/lang/String;[B)I", "GetGetTlvList_IarrayLjava_lang_String_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int GetTlvList (int p0, string[] p1, byte[] p2);

        [Register ("importAppFinalSelectStatus", "(I)V", "GetImportAppFinalSelectStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void ImportAppFinalSelectStatus (int p0);

        [Register ("importAppSelect", "(I)V", "GetImportAppSelect_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void ImportAppSelect (int p0);

        [Register ("importCardNoStatus", "(I)V", "GetImportCardNoStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void ImportCardNoStatus (int p0);

        [Register ("importCertStatus", "(I)V", "GetImportCertStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void ImportCertStatus (int p0);

        [Register ("importDataExchangeStatus", "(I)V", "GetImportDataExchangeStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void ImportDataExchangeStatus (int p0);

        /// <summary>
        /// This is the only import method that returns an int; it takes an int, two separate Java
        /// String arrays and a byte array, in that order.
        /// </summary>
        [Register ("importOnlineProcStatus", "(I[Ljava/lang/String;[Ljava/lang/String;[B)I", "GetImportOnlineProcStatus_IarrayLjava_lang_String_arrayLjava_lang_String_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int ImportOnlineProcStatus (int p0, string[] p1, string[] p2, byte[] p3);

        [Register ("importPinInputStatus", "(II)V", "GetImportPinInputStatus_IIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void ImportPinInputStatus (int p0, int p1);

        [Register ("importSignatureStatus", "(I)V", "GetImportSignatureStatus_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void ImportSignatureStatus (int p0);

        [Register ("initEmvProcess", "()I", "GetInitEmvProcessHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int InitEmvProcess ();

        /// <summary>
        /// The java.util.List in the JNI signature appears here as IList&lt;string&gt;, so the
        /// list's elements are Java Strings.
        /// </summary>
        [Register ("queryAidCapkList", "(ILjava/util/List;)I", "GetQueryAidCapkList_ILjava_util_List_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int QueryAidCapkList (int p0, System.Collections.Generic.IList<string> p1);

        /// <summary>
        /// An Android Bundle crosses as a Java object here, as in SetTermParamEx and
        /// TransactProcessEx, so its keys are defined by the Java side rather than by this
        /// interface.
        /// </summary>
        [Register ("queryECBalance", "(Landroid/os/Bundle;)I", "GetQueryECBalance_Landroid_os_Bundle_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int QueryECBalance (global::Android.OS.Bundle p0);

        [Register ("readTransLog", "(ILjava/util/List;)I", "GetReadTransLog_ILjava_util_List_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int ReadTransLog (int p0, System.Collections.Generic.IList<string> p1);

        [Register ("setTermParamEx", "(Landroid/os/Bundle;)V", "GetSetTermParamEx_Landroid_os_Bundle_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void SetTermParamEx (global::Android.OS.Bundle p0);

        [Register ("setTerminalParam", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/EmvTermParamV2;)I", "GetSetTerminalParam_Lcom_zenvotra_pay_hardware_aidlv2_bean_EmvTermParamV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int SetTerminalParam (EmvTermParamV2 p0);

        [Register ("setTlv", "(ILjava/lang/String;Ljava/lang/String;)V", "GetSetTlv_ILjava_lang_String_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void SetTlv (int p0, string p1, string p2);

        /// <summary>
        /// The two arrays are separate String[] arguments; nothing in the signature ties their
        /// lengths together.
        /// </summary>
        [Register ("setTlvList", "(I[Ljava/lang/String;[Ljava/lang/String;)V", "GetSetTlvList_IarrayLjava_lang_String_arrayLjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void SetTlvList (int p0, string[] p1, string[] p2);

        [Register ("sysGetTime", "([B)I", "GetSysGetTime_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int SysGetTime (byte[] p0);

        /// <summary>
        /// J in the signature is a Java long, which maps to a 64-bit C# long, whereas SysGetTime
        /// exchanges a byte array instead.
        /// </summary>
        [Register ("sysSetTime", "(J)I", "GetSysSetTime_JHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int SysSetTime (long p0);

        [Register ("transactPreProcess", "()I", "GetTransactPreProcessHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        int TransactPreProcess ();

        /// <summary>
        /// The listener's Java type EMVListenerV2 appears in this signature, so the IEMVListenerV2
        /// implementation is handed to Java here; the method returns void, so nothing comes back
        /// directly.
        /// </summary>
        [Register ("transactProcess", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/EMVTransDataV2;Lcom/zenvotra/pay/hardware/aidlv2/emv/EMVListenerV2;)V", "GetTransactProcess_Lcom_zenvotra_pay_hardware_aidlv2_bean_EMVTransDataV2_Lcom_zenvotra_pay_hardware_aidlv2_emv_EMVListenerV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void TransactProcess (EMVTransDataV2 p0, IEMVListenerV2 p1);

        /// <summary>
        /// This takes the same listener as TransactProcess, but the transaction data is an Android
        /// Bundle instead of an EMVTransDataV2 bean.
        /// </summary>
        [Register ("transactProcessEx", "(Landroid/os/Bundle;Lcom/zenvotra/pay/hardware/aidlv2/emv/EMVListenerV2;)V", "GetTransactProcessEx_Landroid_os_Bundle_Lcom_zenvotra_pay_hardware_aidlv2_emv_EMVListenerV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2Invoker, PaySDK")]
        void TransactProcessEx (global::Android.OS.Bundle p0, IEMVListenerV2 p1);
    }
}
