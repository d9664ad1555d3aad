/*
 * Exposes, as a bound Java interface, fourteen read-only properties that return operations
 * interfaces for seven areas: system, EMV, pin pad, printer, card reading, security and tax. Each
 * area comes in a form from the Aidl namespaces and a V2 form from the Aidlv2 namespaces. Each
 * Java getter, such as getEMVOpt, becomes a C# property whose Register attribute sits on the get
 * accessor, and every result is nullable. SetBinder takes an Android IBinder and returns an int.
 */
using Android.Runtime;
using Android.OS;
using Java.Interop;
using Java.Lang;
using Com.Zenvotra.Pay.Hardware.Aidl.System;
using Com.Zenvotra.Pay.Hardware.Aidlv2.System;
using Com.Zenvotra.Pay.Hardware.Aidl.Emv;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Emv;
using Com.Zenvotra.Pay.Hardware.Aidl.Pinpad;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad;
using Com.Zenvotra.Pay.Hardware.Aidl.Print;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Print;
using Com.Zenvotra.Pay.Hardware.Aidl.Readcard;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard;
using Com.Zenvotra.Pay.Hardware.Aidl.Security;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Security;
using Com.Zenvotra.Pay.Hardware.Aidl.Tax;
using Com.Zenvotra.Pay.Hardware.Aidlv2.Tax;


namespace Com.Zenvotra.Pay.Hardware.Aidl
{
	/// <java-name>com/zenvotra/pay/hardware/aidl/DeviceProvide</java-name>
	[global::Android.Runtime.Register ("com/zenvotra/pay/hardware/aidl/DeviceProvide", "", "Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker")]
	public interface IDeviceProvide : global::Android.OS.IInterface {

		/// <summary>
		/// The types are written with global:: because, inside namespace
		/// Com.Zenvotra.Pay.Hardware.Aidl, a bare System would resolve to the nested Aidl.System
		/// namespace, not the root one.
		/// </summary>
		global::Com.Zenvotra.Pay.Hardware.Aidl.System.IBasicOpt? BasicOpt {
			[global::Android.Runtime.Register ("getBasicOpt", "()Lcom/zenvotra/pay/hardware/aidl/system/BasicOpt;", "GetGetBasicOptHandler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		/// <summary>
		/// The V2 properties return types from the Aidlv2 namespaces, so the two forms of each area
		/// are distinct interfaces, not one shared type.
		/// </summary>
		global::Com.Zenvotra.Pay.Hardware.Aidlv2.System.IBasicOptV2? BasicOptV2 {
			[global::Android.Runtime.Register ("getBasicOptV2", "()Lcom/zenvotra/pay/hardware/aidlv2/system/BasicOptV2;", "GetGetBasicOptV2Handler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		/// <summary>
		/// Returns IEMVOpt, declared in Aidl.Emv next to IEMVListener; its TransactProcess takes
		/// that listener.
		/// </summary>
		global::Com.Zenvotra.Pay.Hardware.Aidl.Emv.IEMVOpt? EMVOpt {
			[global::Android.Runtime.Register ("getEMVOpt", "()Lcom/zenvotra/pay/hardware/aidl/emv/EMVOpt;", "GetGetEMVOptHandler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		global::Com.Zenvotra.Pay.Hardware.Aidlv2.Emv.IEMVOptV2? EMVOptV2 {
			[global::Android.Runtime.Register ("getEMVOptV2", "()Lcom/zenvotra/pay/hardware/aidlv2/emv/EMVOptV2;", "GetGetEMVOptV2Handler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		/// <summary>
		/// This handler string, like the others here, names IDeviceProvideInvoker in the PaySDK
		/// assembly; the runtime uses it when Java calls a managed implementation of the getter.
		/// </summary>
		global::Com.Zenvotra.Pay.Hardware.Aidl.Pinpad.IPinPadOpt? PinPadOpt {
			[global::Android.Runtime.Register ("getPinPadOpt", "()Lcom/zenvotra/pay/hardware/aidl/pinpad/PinPadOpt;", "GetGetPinPadOptHandler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		global::Com.Zenvotra.Pay.Hardware.Aidlv2.Pinpad.IPinPadOptV2? PinPadOptV2 {
			[global::Android.Runtime.Register ("getPinPadOptV2", "()Lcom/zenvotra/pay/hardware/aidlv2/pinpad/PinPadOptV2;", "GetGetPinPadOptV2Handler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		/// <summary>
		/// Only a get accessor is declared, so the property cannot be assigned from C#.
		/// </summary>
		global::Com.Zenvotra.Pay.Hardware.Aidl.Print.IPrinterOpt? PrinterOpt {
			[global::Android.Runtime.Register ("getPrinterOpt", "()Lcom/zenvotra/pay/hardware/aidl/print/PrinterOpt;", "GetGetPrinterOptHandler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		global::Com.Zenvotra.Pay.Hardware.Aidlv2.Print.IPrinterOptV2? PrinterOptV2 {
			[global::Android.Runtime.Register ("getPrinterOptV2", "()Lcom/zenvotra/pay/hardware/aidlv2/print/PrinterOptV2;", "GetGetPrinterOptV2Handler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		/// <summary>
		/// The result is annotated as nullable, so callers must check it for null before calling
		/// into the returned interface.
		/// </summary>
		global::Com.Zenvotra.Pay.Hardware.Aidl.Readcard.IReadCardOpt? ReadCardOpt {
			[global::Android.Runtime.Register ("getReadCardOpt", "()Lcom/zenvotra/pay/hardware/aidl/readcard/ReadCardOpt;", "GetGetReadCardOptHandler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		global::Com.Zenvotra.Pay.Hardware.Aidlv2.Readcard.IReadCardOptV2? ReadCardOptV2 {
			[global::Android.Runtime.Register ("getReadCardOptV2", "()Lcom/zenvotra/pay/hardware/aidlv2/readcard/ReadCardOptV2;", "GetGetReadCardOptV2Handler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		global::Com.Zenvotra.Pay.Hardware.Aidl.Security.ISecurityOpt? SecurityOpt {
			[global::Android.Runtime.Register ("getSecurityOpt", "()Lcom/zenvotra/pay/hardware/aidl/security/SecurityOpt;", "GetGetSecurityOptHandler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		global::Com.Zenvotra.Pay.Hardware.Aidlv2.Security.ISecurityOptV2? SecurityOptV2 {
			[global::Android.Runtime.Register ("getSecurityOptV2", "()Lcom/zenvotra/pay/hardware/aidlv2/security/SecurityOptV2;", "GetGetSecurityOptV2Handler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		global::Com.Zenvotra.Pay.Hardware.Aidl.Tax.ITaxOpt? TaxOpt {
			[global::Android.Runtime.Register ("getTaxOpt", "()Lcom/zenvotra/pay/hardware/aidl/tax/TaxOpt;", "GetGetTaxOptHandler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		global::Com.Zenvotra.Pay.Hardware.Aidlv2.Tax.ITaxOptV2? TaxOptV2 {
			[global::Android.Runtime.Register ("getTaxOptV2", "()Lcom/zenvotra/pay/hardware/aidlv2/tax/TaxOptV2;", "GetGetTaxOptV2Handler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
			get;
		}

		/// <summary>
		/// The only member that is a method rather than a getter; its signature maps the argument
		/// to android.os.IBinder and returns an int.
		/// </summary>
		[global::Android.Runtime.Register ("setBinder", "(Landroid/os/IBinder;)I", "GetSetBinder_Landroid_os_IBinder_Handler:Com.Zenvotra.Pay.Hardware.Aidl.IDeviceProvideInvoker, PaySDK")]
		int SetBinder (global::Android.OS.IBinder? p0);
	}
}
