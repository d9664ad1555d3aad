/*
 * Binds a one-method Java interface so C# code can implement or call markFlushed.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Hints {
	/// <summary>
	/// The arguments are the Java type name, an empty signature, and then the connector used for
	/// managed implementations.
	/// </summary>
	[Register ("io/sentry/core/hints/DiskFlushNotification", "", "IO.Sentry.Core.Hints.IDiskFlushNotificationInvoker")]
	public interface IDiskFlushNotification : IJavaObject, IDisposable, IJavaPeerable
	{
		[Register ("markFlushed", "()V", "GetMarkFlushedHandler:IO.Sentry.Core.Hints.IDiskFlushNotificationInvoker, Sentry.Xamarin.Android")]
		void MarkFlushed ();

	}
}
