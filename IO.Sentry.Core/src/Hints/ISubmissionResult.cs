/*
 * Binds a Java interface with one setter, setResult, through which a boolean outcome is reported.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Hints {
	[Register ("io/sentry/core/hints/SubmissionResult", "", "IO.Sentry.Core.Hints.ISubmissionResultInvoker")]
	public interface ISubmissionResult : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// (Z)V means one boolean goes in and nothing is returned.
		/// </summary>
		[Register ("setResult", "(Z)V", "GetSetResult_ZHandler:IO.Sentry.Core.Hints.ISubmissionResultInvoker, Sentry.Xamarin.Android")]
		void SetResult (bool p0);

	}
}
