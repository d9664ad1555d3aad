/*
 * Binds a Java connection interface that sends a SentryEvent together with an untyped companion
 * object and can be closed.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Transport {
	[Register ("io/sentry/core/transport/Connection", "", "IO.Sentry.Core.Transport.IConnectionInvoker")]
	public interface IConnection : IJavaObject, IDisposable, IJavaPeerable
	{
		[Register ("close", "()V", "GetCloseHandler:IO.Sentry.Core.Transport.IConnectionInvoker, Sentry.Xamarin.Android")]
		void Close ();

		/// <summary>
		/// Unlike ITransport.Send, this method returns nothing and takes a second Java.Lang.Object.
		/// </summary>
		[Register ("send", "(Lio/sentry/core/SentryEvent;Ljava/lang/Object;)V", "GetSend_Lio_sentry_core_SentryEvent_Ljava_lang_Object_Handler:IO.Sentry.Core.Transport.IConnectionInvoker, Sentry.Xamarin.Android")]
		void Send (SentryEvent p0, Java.Lang.Object p1);

	}
}
