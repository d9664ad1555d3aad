/*
 * Binds a Java interface with one method that receives a map of string keys to Java objects.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/IUnknownPropertiesConsumer", "", "IO.Sentry.Core.IUnknownPropertiesConsumerInvoker")]
	public interface IUnknownPropertiesConsumer : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// A C# IDictionary&lt;string, Java.Lang.Object&gt; is bound to the java.util.Map
		/// parameter.
		/// </summary>
		[Register ("acceptUnknownProperties", "(Ljava/util/Map;)V", "GetAcceptUnknownProperties_Ljava_util_Map_Handler:IO.Sentry.Core.IUnknownPropertiesConsumerInvoker, Sentry.Xamarin.Android")]
		void AcceptUnknownProperties (System.Collections.Generic.IDictionary<string, Java.Lang.Object> p0);

	}
}
