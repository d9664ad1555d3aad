/*
 * Binds a Java serializer that writes a SentryEvent as text to a Java.IO.Writer and reads one back
 * from a Java.IO.Reader.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace IO.Sentry.Core {
	[Register ("io/sentry/core/ISerializer", "", "IO.Sentry.Core.ISerializerInvoker")]
	public interface ISerializer : IJavaObject, IDisposable, IJavaPeerable
	{
		/// <summary>
		/// Reads from a Java Reader rather than a .NET stream, so a managed text source needs a
		/// Java wrapper first.
		/// </summary>
		[Register ("deserializeEvent", "(Ljava/io/Reader;)Lio/sentry/core/SentryEvent;", "GetDeserializeEvent_Ljava_io_Reader_Handler:IO.Sentry.Core.ISerializerInvoker, Sentry.Xamarin.Android")]
		IO.Sentry.Core.SentryEvent DeserializeEvent (Java.IO.Reader p0);

		[Register ("serialize", "(Lio/sentry/core/SentryEvent;Ljava/io/Writer;)V", "GetSerialize_Lio_sentry_core_SentryEvent_Ljava_io_Writer_Handler:IO.Sentry.Core.ISerializerInvoker, Sentry.Xamarin.Android")]
		void Serialize (IO.Sentry.Core.SentryEvent p0, Java.IO.Writer p1);

	}
}
