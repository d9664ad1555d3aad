/*
 * Declares a Java callback interface used during an EMV transaction so that C# code can implement
 * it and receive calls from Java. Each method's Register attribute gives the Java method name, its
 * JNI signature and a connector naming a static handler getter on IEMVListenerV2Invoker in the
 * PaySDK assembly, which the runtime uses to route a Java call to the managed implementation. In
 * the shown code an instance reaches Java only as the listener argument of
 * IEMVOptV2.TransactProcess or TransactProcessEx. Implementations must be Java peers because the
 * interface extends IJavaObject and IJavaPeerable.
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
    /// The empty second argument marks a Java interface type, and the third names the invoker type
    /// that wraps a Java object implementing it when that object arrives in managed code.
    /// </summary>
    [Register ("com/zenvotra/pay/hardware/aidlv2/emv/EMVListenerV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker")]
    public interface IEMVListenerV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        [Register ("onAppFinalSelect", "(Ljava/lang/String;)V", "GetOnAppFinalSelect_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnAppFinalSelect (string p0);

        [Register ("onCardDataExchangeComplete", "()V", "GetOnCardDataExchangeCompleteHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnCardDataExchangeComplete ();

        [Register ("onCertVerify", "(ILjava/lang/String;)V", "GetOnCertVerify_ILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnCertVerify (int p0, string p1);

        [Register ("onConfirmCardNo", "(Ljava/lang/String;)V", "GetOnConfirmCardNo_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnConfirmCardNo (string p0);

        [Register ("onConfirmationCodeVerified", "()V", "GetOnConfirmationCodeVerifiedHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnConfirmationCodeVerified ();

        [Register ("onOnlineProc", "()V", "GetOnOnlineProcHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnOnlineProc ();

        [Register ("onRequestDataExchange", "(Ljava/lang/String;)V", "GetOnRequestDataExchange_Ljava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnRequestDataExchange (string p0);

        [Register ("onRequestShowPinPad", "(II)V", "GetOnRequestShowPinPad_IIHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnRequestShowPinPad (int p0, int p1);

        [Register ("onRequestSignature", "()V", "GetOnRequestSignatureHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnRequestSignature ();

        [Register ("onTransResult", "(ILjava/lang/String;)V", "GetOnTransResult_ILjava_lang_String_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnTransResult (int p0, string p1);

        /// <summary>
        /// The signature (Ljava/util/List;Z)V takes a java.util.List and a Java boolean, and the
        /// binding exposes the list as IList&lt;EMVCandidateV2&gt;, so each element is seen as that
        /// bean type.
        /// </summary>
        [Register ("onWaitAppSelect", "(Ljava/util/List;Z)V", "GetOnWaitAppSelect_Ljava_util_List_ZHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVListenerV2Invoker, PaySDK")]
        void OnWaitAppSelect (System.Collections.Generic.IList<EMVCandidateV2> p0, bool p1);
    }
}
