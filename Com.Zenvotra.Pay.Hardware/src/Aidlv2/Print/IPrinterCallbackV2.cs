/*
 * Declares a one-method Java callback for printer status, bound through IPrinterCallbackV2Invoker,
 * which Java reaches after IPrinterOptV2.RegisterPrintCallback and which receives one Java int per
 * call.
 */
using Android;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;



namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Print
{
    [Register ("com/zenvotra/pay/hardware/aidlv2/print/PrinterCallbackV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterCallbackV2Invoker")]
    public interface IPrinterCallbackV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        [Register ("onPrinterStatusUpdate", "(I)V", "GetOnPrinterStatusUpdate_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterCallbackV2Invoker, PaySDK")]
        void OnPrinterStatusUpdate (int p0);
    }
}
