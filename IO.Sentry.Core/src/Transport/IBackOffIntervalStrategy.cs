/*
 * Binds a Java strategy with one method that maps an int to a long, which the method names as a
 * delay in milliseconds.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Transport {
	[Register ("io/sentry/core/transport/IBackOffIntervalStrategy", "", "IO.Sentry.Core.Transport.IBackOffIntervalStrategyInvoker")]
	public interface IBackOffIntervalStrategy : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// (I)J takes a Java int and returns a Java long.
		/// </summary>
		[Register ("nextDelayMillis", "(I)J", "GetNextDelayMillis_IHandler:IO.Sentry.Core.Transport.IBackOffIntervalStrategyInvoker, Sentry.Xamarin.Android")]
		long NextDelayMillis (int p0);

	}
}
