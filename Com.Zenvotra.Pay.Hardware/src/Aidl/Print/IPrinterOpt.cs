using Android.Runtime;

namespace Com.Zenvotra.Pay.Hardware.Aidl.Print {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']"
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/print/PrinterOpt", "", "Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker")]
	public interface IPrinterOpt : global::Android.OS.IInterface {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='getBufferRemainingRows' and count(parameter)=0]"
		int BufferRemainingRows {
			// The Java getter getBufferRemainingRows is surfaced as a read-only property. The
			// string "()I" is the JNI signature: no arguments, returns int. The third argument
			// names the handler in IPrinterOptInvoker inside the PaySDK assembly. Renaming the
			// Java method, changing the signature or renaming the handler breaks the runtime
			// lookup, not the build.
			[Register ("getBufferRemainingRows", "()I", "GetGetBufferRemainingRowsHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='getPrintGrayLevel' and count(parameter)=0]"
		int PrintGrayLevel {
			// There is no setter here. The Java side pairs getPrintGrayLevel with setGrayLevel,
			// whose name does not match, and setGrayLevel returns an int status. The binding
			// therefore keeps the setter as the separate method SetGrayLevel and leaves this
			// property read-only.
			[Register ("getPrintGrayLevel", "()I", "GetGetPrintGrayLevelHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='getPrinterConfig' and count(parameter)=0]"
		string? PrinterConfig {
			// The JNI signature "()Ljava/lang/String;" returns a Java String, so the value can be
			// null. Callers must check before parsing it.
			[Register ("getPrinterConfig", "()Ljava/lang/String;", "GetGetPrinterConfigHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='getPrinterDriverVersion' and count(parameter)=0]"
		string? PrinterDriverVersion {
			// This is the same nullable String contract as PrinterConfig. A null driver version
			// reaches the caller as null, not as an empty string.
			[Register ("getPrinterDriverVersion", "()Ljava/lang/String;", "GetGetPrinterDriverVersionHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='getPrinterSN' and count(parameter)=0]"
		string? PrinterSN {
			// Each read is a fresh call into the Java object behind this interface. Cache the
			// value if it is read often.
			[Register ("getPrinterSN", "()Ljava/lang/String;", "GetGetPrinterSNHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='getPrinterStatus' and count(parameter)=0]"
		int PrinterStatus {
			// This returns an int status that the shown code does not interpret. Its meaning is
			// defined on the Java side.
			[Register ("getPrinterStatus", "()I", "GetGetPrinterStatusHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='getTotalPrintDistance' and count(parameter)=0]"
		int TotalPrintDistance {
			// This follows the same "()I" binding rule as the other int getters. Keeping the
			// Register name and the signature in step with the Java method is required for the
			// call to resolve.
			[Register ("getTotalPrintDistance", "()I", "GetGetTotalPrintDistanceHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='printClose' and count(parameter)=0]"
		[Register ("printClose", "()I", "GetPrintCloseHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
		int PrintClose ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='printFeedPaper' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("printFeedPaper", "(I)I", "GetPrintFeedPaper_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
		int PrintFeedPaper (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='printOpen' and count(parameter)=0]"
		[Register ("printOpen", "()I", "GetPrintOpenHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
		int PrintOpen ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='printPointLine' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("printPointLine", "([B)I", "GetPrintPointLine_arrayBHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
		int PrintPointLine (byte[]? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='registerPrintCallback' and count(parameter)=1 and parameter[1][@type='com.zenvotra.pay.hardware.aidl.print.PrinterCallback']]"
		[Register ("registerPrintCallback", "(Lcom/zenvotra/pay/hardware/aidl/print/PrinterCallback;)V", "GetRegisterPrintCallback_Lcom_zenvotra_pay_hardware_aidl_print_PrinterCallback_Handler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
		void RegisterPrintCallback (global::Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterCallback? p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='setGrayLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setGrayLevel", "(I)I", "GetSetGrayLevel_IHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
		int SetGrayLevel (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.zenvotra.pay.hardware.aidl.print']/interface[@name='PrinterOpt']/method[@name='unregisterPrintCallback' and count(parameter)=0]"
		[Register ("unregisterPrintCallback", "()V", "GetUnregisterPrintCallbackHandler:Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOptInvoker, PaySDK")]
		void UnregisterPrintCallback ();

	}
}
