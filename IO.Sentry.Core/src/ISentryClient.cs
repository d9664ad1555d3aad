/*
 * Binds the Java client interface. It has a read-only enabled flag, event capture that takes the
 * event with an explicit Scope and an untyped object, and close and flush methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/ISentryClient", "", "IO.Sentry.Core.ISentryClientInvoker")]
	public interface ISentryClient : IJavaObject, IDisposable, IJavaPeerable
	{
		bool IsEnabled { [Register ("isEnabled", "()Z", "GetIsEnabledHandler:IO.Sentry.Core.ISentryClientInvoker, Sentry.Xamarin.Android")] get; }

		/// <summary>
		/// Unlike IHub.CaptureEvent, this method takes the Scope as an explicit parameter.
		/// </summary>
		[Register ("captureEvent", "(Lio/sentry/core/SentryEvent;Lio/sentry/core/Scope;Ljava/lang/Object;)Lio/sentry/core/protocol/SentryId;", "GetCaptureEvent_Lio_sentry_core_SentryEvent_Lio_sentry_core_Scope_Ljava_lang_Object_Handler:IO.Sentry.Core.ISentryClientInvoker, Sentry.Xamarin.Android")]
		IO.Sentry.Core.Protocol.SentryId CaptureEvent (IO.Sentry.Core.SentryEvent p0, IO.Sentry.Core.Scope p1, Java.Lang.Object p2);

		[Register ("close", "()V", "GetCloseHandler:IO.Sentry.Core.ISentryClientInvoker, Sentry.Xamarin.Android")]
		void Close ();

		/// <summary>
		/// Has the same (J)V signature as IHub.Flush.
		/// </summary>
		[Register ("flush", "(J)V", "GetFlush_JHandler:IO.Sentry.Core.ISentryClientInvoker, Sentry.Xamarin.Android")]
		void Flush (long p0);

	}
}
