/*
 * Binds a Java interface whose single method receives the hub and the SentryOptions together.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/Integration", "", "IO.Sentry.Core.IIntegrationInvoker")]
	public interface IIntegration : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// This Register names the Java method and is unrelated to the attribute of the same name.
		/// </summary>
		[Register ("register", "(Lio/sentry/core/IHub;Lio/sentry/core/SentryOptions;)V", "GetRegister_Lio_sentry_core_IHub_Lio_sentry_core_SentryOptions_Handler:IO.Sentry.Core.IIntegrationInvoker, Sentry.Xamarin.Android")]
		void Register (IO.Sentry.Core.IHub p0, IO.Sentry.Core.SentryOptions p1);

	}
}
