/*
 * Binds a Java PIN pad service so that C# code can call it through IPinPadOptV2Invoker in the
 * PaySDK assembly. InitPinPad takes a PinPadConfigV2 bean together with an IPinPadListenerV2,
 * which is how PIN pad callbacks are wired to managed code, and it returns a Java String.
 */
using Android;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;

using Com.Zenvotra.Pay.Hardware.Aidlv2.Bean;





namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad
{
    [Register ("com/zenvotra/pay/hardware/aidlv2/pinpad/PinPadOptV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadOptV2Invoker")]
    public interface IPinPadOptV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        [Register ("cancelInputPin", "()V", "GetCancelInputPinHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadOptV2Invoker, PaySDK")]
        void CancelInputPin ();

        [Register ("importPinPadData", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/PinPadDataV2;)V", "GetImportPinPadData_Lcom_zenvotra_pay_hardware_aidlv2_bean_PinPadDataV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadOptV2Invoker, PaySDK")]
        void ImportPinPadData (PinPadDataV2 p0);

        /// <summary>
        /// The signature ends in Ljava/lang/String;, so the result is a Java String converted to a
        /// C# string, and it is null if Java returns null.
        /// </summary>
        [Register ("initPinPad", "(Lcom/zenvotra/pay/hardware/aidlv2/bean/PinPadConfigV2;Lcom/zenvotra/pay/hardware/aidlv2/pinpad/PinPadListenerV2;)Ljava/lang/String;", "GetInitPinPad_Lcom_zenvotra_pay_hardware_aidlv2_bean_PinPadConfigV2_Lcom_zenvotra_pay_hardware_aidlv2_pinpad_PinPadListenerV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadOptV2Invoker, PaySDK")]
        string InitPinPad (PinPadConfigV2 p0, IPinPadListenerV2 p1);
    }
}
