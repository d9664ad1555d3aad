/*
 * Binds a Java interface that exposes one read-only boolean through isSendingAllowed.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Transport {
	[Register ("io/sentry/core/transport/ITransportGate", "", "IO.Sentry.Core.Transport.ITransportGateInvoker")]
	public interface ITransportGate : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Only a getter is registered, so the value cannot be set through this interface.
		/// </summary>
		bool IsSendingAllowed { [Register ("isSendingAllowed", "()Z", "GetIsSendingAllowedHandler:IO.Sentry.Core.Transport.ITransportGateInvoker, Sentry.Xamarin.Android")] get; }

	}
}
