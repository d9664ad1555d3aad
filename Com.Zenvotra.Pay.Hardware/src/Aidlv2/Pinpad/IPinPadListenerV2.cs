/*
 * Declares a Java callback interface for a PIN pad so that C# code can implement it, with each
 * method routed through a handler getter on IPinPadListenerV2Invoker in PaySDK. In the shown code
 * an instance is handed to Java through IPinPadOptV2.InitPinPad.
 */
using Android;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;




namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad
{
    [Register ("com/zenvotra/pay/hardware/aidlv2/pinpad/PinPadListenerV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadListenerV2Invoker")]
    public interface IPinPadListenerV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        [Register ("onCancel", "()V", "GetOnCancelHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadListenerV2Invoker, PaySDK")]
        void OnCancel ();

        /// <summary>
        /// The signature (I[B)V delivers a Java int and a Java byte array and returns nothing.
        /// </summary>
        [Register ("onConfirm", "(I[B)V", "GetOnConfirm_IarrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadListenerV2Invoker, PaySDK")]
        void OnConfirm (int p0, byte[] p1);

        [Register ("onError", "(I)V", "GetOnError_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadListenerV2Invoker, PaySDK")]
        void OnError (int p0);

        [Register ("onPinLength", "(I)V", "GetOnPinLength_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadListenerV2Invoker, PaySDK")]
        void OnPinLength (int p0);
    }
}
