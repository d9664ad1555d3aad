/*
 * Binds a Java interface that holds one boolean flag, read through getRetry and written through
 * setRetry.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Hints {
	[Register ("io/sentry/core/hints/Retryable", "", "IO.Sentry.Core.Hints.IRetryableInvoker")]
	public interface IRetryable : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Each accessor maps to its own Java method, and Z in the signatures is the JNI boolean.
		/// </summary>
		bool Retry { [Register ("getRetry", "()Z", "GetGetRetryHandler:IO.Sentry.Core.Hints.IRetryableInvoker, Sentry.Xamarin.Android")] get; [Register ("setRetry", "(Z)V", "GetSetRetry_ZHandler:IO.Sentry.Core.Hints.IRetryableInvoker, Sentry.Xamarin.Android")] set; }

	}
}
