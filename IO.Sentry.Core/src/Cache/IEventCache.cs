/*
 * Exposes a Java event cache to C#. Events are passed in to be stored or discarded, and the cache
 * can be iterated because it extends Java.Lang.IIterable.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Cache {
	[Register ("io/sentry/core/cache/IEventCache", "", "IO.Sentry.Core.Cache.IEventCacheInvoker")]
	public interface IEventCache : Java.Lang.IIterable, IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// The JNI signature takes one SentryEvent and returns void.
		/// </summary>
		[Register ("discard", "(Lio/sentry/core/SentryEvent;)V", "GetDiscard_Lio_sentry_core_SentryEvent_Handler:IO.Sentry.Core.Cache.IEventCacheInvoker, Sentry.Xamarin.Android")]
		void Discard (IO.Sentry.Core.SentryEvent p0);

		[Register ("store", "(Lio/sentry/core/SentryEvent;)V", "GetStore_Lio_sentry_core_SentryEvent_Handler:IO.Sentry.Core.Cache.IEventCacheInvoker, Sentry.Xamarin.Android")]
		void Store (IO.Sentry.Core.SentryEvent p0);

	}
}
