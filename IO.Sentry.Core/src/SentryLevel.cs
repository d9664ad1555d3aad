/*
 * Exposes a Java enum of severity levels to C# through JNI. Each static property reads the
 * matching Java static field and wraps the returned reference as a managed SentryLevel, while
 * ValueOf and Values call the enum's static Java methods. All lookups go through one shared
 * JniPeerMembers instance bound to the Java class, which also supplies the class handle and
 * managed type that the base class asks for.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[global::Android.Runtime.RegisterAttribute ("io/sentry/core/SentryLevel", DoNotGenerateAcw=true)]
	public sealed class SentryLevel : global::Java.Lang.Enum {
		[global::Android.Runtime.RegisterAttribute ("DEBUG")]
		public static IO.Sentry.Core.SentryLevel Debug {
			get {
				// The field key is the constant's name joined to its JNI type signature.
				// TransferLocalRef hands the local reference to GetObject, so no separate delete
				// is needed.
				return global::Java.Lang.Object.GetObject<IO.Sentry.Core.SentryLevel> (_members.StaticFields.GetObjectValue ("DEBUG.Lio/sentry/core/SentryLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.RegisterAttribute ("ERROR")]
		public static IO.Sentry.Core.SentryLevel Error {
			get {
				return global::Java.Lang.Object.GetObject<IO.Sentry.Core.SentryLevel> (_members.StaticFields.GetObjectValue ("ERROR.Lio/sentry/core/SentryLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.RegisterAttribute ("FATAL")]
		public static IO.Sentry.Core.SentryLevel Fatal {
			get {
				return global::Java.Lang.Object.GetObject<IO.Sentry.Core.SentryLevel> (_members.StaticFields.GetObjectValue ("FATAL.Lio/sentry/core/SentryLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.RegisterAttribute ("INFO")]
		public static IO.Sentry.Core.SentryLevel Info {
			get {
				return global::Java.Lang.Object.GetObject<IO.Sentry.Core.SentryLevel> (_members.StaticFields.GetObjectValue ("INFO.Lio/sentry/core/SentryLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::Android.Runtime.RegisterAttribute ("WARNING")]
		public static IO.Sentry.Core.SentryLevel Warning {
			get {
				return global::Java.Lang.Object.GetObject<IO.Sentry.Core.SentryLevel> (_members.StaticFields.GetObjectValue ("WARNING.Lio/sentry/core/SentryLevel;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Built once per type and used by every member below. The Java class name here must match
		/// the one in the RegisterAttribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/SentryLevel", typeof (SentryLevel));

		/// <summary>
		/// Hides the base class_ref so that code working with this binding gets the SentryLevel
		/// class handle rather than the base one.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, reports this binding's Java class and managed type to
			// the base peer logic.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an existing Java object; transfer says whether the wrapper takes over
		/// the handle.
		/// </summary>
		internal SentryLevel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register ("valueOf", "(Ljava/lang/String;)Lio/sentry/core/SentryLevel;", "")]
		public static unsafe IO.Sentry.Core.SentryLevel ValueOf (string? name)
		{
			// The Java string is a local reference, so the finally block deletes it whether the
			// call returns or throws.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				// A one-slot argument array on the stack avoids a heap allocation and is the
				// reason the method is unsafe.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lio/sentry/core/SentryLevel;", __args);
				// The ! only silences the nullable warning on the returned wrapper.
				return global::Java.Lang.Object.GetObject<IO.Sentry.Core.SentryLevel> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[Register ("values", "()[Lio/sentry/core/SentryLevel;", "")]
		public static unsafe IO.Sentry.Core.SentryLevel?[]? Values ()
		{
			// GetArray builds a managed array of SentryLevel wrappers from the Java array, and
			// TransferLocalRef lets it release the array reference.
			return (IO.Sentry.Core.SentryLevel?[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lio/sentry/core/SentryLevel;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (IO.Sentry.Core.SentryLevel));
		}
	}
}
