/*
 * Binds a Java interface whose single method receives a java.net.HttpURLConnection, so an
 * implementation can act on that connection.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core.Transport {
	[Register ("io/sentry/core/transport/IConnectionConfigurator", "", "IO.Sentry.Core.Transport.IConnectionConfiguratorInvoker")]
	public interface IConnectionConfigurator : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// The parameter is the Java HttpURLConnection wrapper, not a .NET HTTP type.
		/// </summary>
		[Register ("configure", "(Ljava/net/HttpURLConnection;)V", "GetConfigure_Ljava_net_HttpURLConnection_Handler:IO.Sentry.Core.Transport.IConnectionConfiguratorInvoker, Sentry.Xamarin.Android")]
		void Configure (Java.Net.HttpURLConnection p0);

	}
}
