/*
 * Binds a one-method Java callback that receives a Scope, which managed code implements to hand
 * logic to IHub.ConfigureScope or IHub.WithScope.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/ScopeCallback", "", "IO.Sentry.Core.IScopeCallbackInvoker")]
	public interface IScopeCallback : IJavaObject, IDisposable, IJavaPeerable
	{
		[Register ("run", "(Lio/sentry/core/Scope;)V", "GetRun_Lio_sentry_core_Scope_Handler:IO.Sentry.Core.IScopeCallbackInvoker, Sentry.Xamarin.Android")]
		void Run (IO.Sentry.Core.Scope p0);

	}
}
