/*
 * Binds a Java printer service for C# callers, routing each member through IPrinterOptV2Invoker in
 * the PaySDK assembly. Java getters with no arguments, such as getPrinterStatus, surface as
 * read-only C# properties whose get accessor carries the Register attribute, so reading a property
 * runs the Java getter. RegisterPrintCallback hands an IPrinterCallbackV2 to Java, while
 * UnregisterPrintCallback takes no argument and so names no particular callback.
 */
using Android;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using System;


namespace Com.Zenvotra.Pay.Hardware.Aidlv2.Print
{
    [Register ("com/zenvotra/pay/hardware/aidlv2/print/PrinterOptV2", "", "Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker")]
    public interface IPrinterOptV2 : IInterface, IJavaObject, IDisposable, IJavaPeerable
    {
        int BufferRemainingRows {
            [Register ("getBufferRemainingRows", "()I", "GetGetBufferRemainingRowsHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")] get;
        }

        int PrintGrayLevel {
            [Register ("getPrintGrayLevel", "()I", "GetGetPrintGrayLevelHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")] get;
        }

        /// <summary>
        /// String-valued getters such as this one return Java Strings converted to C# strings.
        /// </summary>
        string PrinterConfig {
            [Register ("getPrinterConfig", "()Ljava/lang/String;", "GetGetPrinterConfigHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")] get;
        }

        string PrinterDriverVersion {
            [Register ("getPrinterDriverVersion", "()Ljava/lang/String;", "GetGetPrinterDriverVersionHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")] get;
        }

        string PrinterSN {
            [Register ("getPrinterSN", "()Ljava/lang/String;", "GetGetPrinterSNHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")] get;
        }

        int PrinterStatus {
            [Register ("getPrinterStatus", "()I", "GetGetPrinterStatusHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")] get;
        }

        int TotalPrintDistance {
            [Register ("getTotalPrintDistance", "()I", "GetGetTotalPrintDistanceHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")] get;
        }

        [Register ("printClose", "()I", "GetPrintCloseHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")]
        int PrintClose ();

        [Register ("printFeedPaper", "(I)I", "GetPrintFeedPaper_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")]
        int PrintFeedPaper (int p0);

        [Register ("printOpen", "()I", "GetPrintOpenHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")]
        int PrintOpen ();

        [Register ("printPointLine", "([B)I", "GetPrintPointLine_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")]
        int PrintPointLine (byte[] p0);

        [Register ("registerPrintCallback", "(Lcom/zenvotra/pay/hardware/aidlv2/print/PrinterCallbackV2;)V", "GetRegisterPrintCallback_Lcom_zenvotra_pay_hardware_aidlv2_print_PrinterCallbackV2_Handler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")]
        void RegisterPrintCallback (IPrinterCallbackV2 p0);

        /// <summary>
        /// PrintGrayLevel has only a getter, so the value is changed through this method, which
        /// takes a Java int and returns one.
        /// </summary>
        [Register ("setGrayLevel", "(I)I", "GetSetGrayLevel_IHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")]
        int SetGrayLevel (int p0);

        [Register ("unregisterPrintCallback", "()V", "GetUnregisterPrintCallbackHandler:Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2Invoker, PaySDK")]
        void UnregisterPrintCallback ();
    }
}
