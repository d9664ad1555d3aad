/*
 * Wraps any Java object that implements the envelope-reader interface so .NET code can call its
 * read method. It also supplies the callback Java uses when a managed class implements that
 * interface. Construction checks the handle against the interface, then holds a global reference
 * to the object's actual class, which Dispose releases. Read looks up its method ID once per
 * instance and calls it directly through JNIEnv.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/IEnvelopeReader", DoNotGenerateAcw=true)]
	internal class IEnvelopeReaderInvoker : global::Java.Lang.Object, global::IO.Sentry.Core.IEnvelopeReader {
		#region IJavaPeerable

		static readonly JniPeerMembers _members = new XAPeerMembers ("io/sentry/core/IEnvelopeReader", typeof (IEnvelopeReaderInvoker));

		/// <summary>
		/// Owned global reference to the object's runtime class rather than the interface; method
		/// lookup and ThresholdClass use it.
		/// </summary>
		IntPtr class_ref;

		static nint java_class_ref => _members.JniPeerType.PeerReference.Handle;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		protected override nint ThresholdClass => class_ref;

		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		protected override void Dispose (bool disposing)
		{
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		#endregion

		public static new global::IO.Sentry.Core.IEnvelopeReader? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IEnvelopeReader> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs inside the base-constructor argument, so a handle of the wrong type throws
			// before the wrapper takes it over.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ($"Unable to convert instance of type '{JNIEnv.GetClassNameFromInstance (handle)}' to type 'io.sentry.core.IEnvelopeReader'.");
			return handle;
		}

		public IEnvelopeReaderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass gives a local reference. It is promoted to a global one and then
			// deleted, because local references stop being valid when the current native frame
			// returns.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

#pragma warning disable 0169

		static Delegate? cb_read_Ljava_io_InputStream_;
#pragma warning restore 0169

#pragma warning disable 0169
		static Delegate GetRead_Ljava_io_InputStream_Handler ()
		{
			if (cb_read_Ljava_io_InputStream_ == null)
				cb_read_Ljava_io_InputStream_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Read_Ljava_io_InputStream_);
			return cb_read_Ljava_io_InputStream_;
		}

		/// <summary>
		/// Runs when Java calls read on a managed implementation. The receiver and stream handles
		/// are borrowed, the managed Read runs, and its result returns to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_Read_Ljava_io_InputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::IO.Sentry.Core.IEnvelopeReader __this = global::Java.Lang.Object.GetObject<global::IO.Sentry.Core.IEnvelopeReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::System.IO.Stream? p0 = global::Android.Runtime.InputStreamInvoker.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Read (p0));
		}
#pragma warning restore 0169

		IntPtr id_read_Ljava_io_InputStream_;
		public unsafe global::Java.Lang.Object? Read (global::System.IO.Stream? p0)
		{
			if (id_read_Ljava_io_InputStream_ == IntPtr.Zero)
				id_read_Ljava_io_InputStream_ = JNIEnv.GetMethodID (class_ref, "read", "(Ljava/io/InputStream;)Ljava/lang/Object;");
			// Exposes the managed stream to Java as an InputStream local reference, which is
			// deleted after the call.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			var __rm = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod (Handle, id_read_Ljava_io_InputStream_, __args), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __rm;
		}

	}
}
