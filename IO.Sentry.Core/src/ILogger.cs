/*
 * Binds a Java logging interface with three log overloads. Each takes a SentryLevel, and they
 * differ in whether they carry format arguments, a Throwable, or both.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/ILogger", "", "IO.Sentry.Core.ILoggerInvoker")]
	public interface ILogger : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// params lets callers pass format arguments inline, and each one must already be a
		/// Java.Lang.Object.
		/// </summary>
		[Register ("log", "(Lio/sentry/core/SentryLevel;Ljava/lang/String;[Ljava/lang/Object;)V", "GetLog_Lio_sentry_core_SentryLevel_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Sentry.Core.ILoggerInvoker, Sentry.Xamarin.Android")]
		void Log (IO.Sentry.Core.SentryLevel p0, string p1, params Java.Lang.Object[] p2);

		/// <summary>
		/// This overload takes a Throwable as its third argument and has no format arguments.
		/// </summary>
		[Register ("log", "(Lio/sentry/core/SentryLevel;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetLog_Lio_sentry_core_SentryLevel_Ljava_lang_String_Ljava_lang_Throwable_Handler:IO.Sentry.Core.ILoggerInvoker, Sentry.Xamarin.Android")]
		void Log (IO.Sentry.Core.SentryLevel p0, string p1, Java.Lang.Throwable p2);

		/// <summary>
		/// The Throwable comes second here, before the string, so argument order decides which
		/// overload binds.
		/// </summary>
		[Register ("log", "(Lio/sentry/core/SentryLevel;Ljava/lang/Throwable;Ljava/lang/String;[Ljava/lang/Object;)V", "GetLog_Lio_sentry_core_SentryLevel_Ljava_lang_Throwable_Ljava_lang_String_arrayLjava_lang_Object_Handler:IO.Sentry.Core.ILoggerInvoker, Sentry.Xamarin.Android")]
		void Log (IO.Sentry.Core.SentryLevel p0, Java.Lang.Throwable p1, string p2, params Java.Lang.Object[] p3);

	}
}
