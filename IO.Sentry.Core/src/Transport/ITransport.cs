/*
 * Binds a Java transport that sends a SentryEvent and hands back an untyped Java object, and it
 * extends Java.IO.ICloseable.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Transport {
	[Register ("io/sentry/core/transport/ITransport", "", "IO.Sentry.Core.Transport.ITransportInvoker")]
	public interface ITransport : Java.IO.ICloseable, IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Callers must cast or inspect the returned Java.Lang.Object themselves.
		/// </summary>
		[Register ("send", "(Lio/sentry/core/SentryEvent;)Ljava/lang/Object;", "GetSend_Lio_sentry_core_SentryEvent_Handler:IO.Sentry.Core.Transport.ITransportInvoker, Sentry.Xamarin.Android")]
		Java.Lang.Object Send (IO.Sentry.Core.SentryEvent p0);

	}
}
