/*
 * Reports a .NET exception to Sentry by wrapping it as a Java Throwable and capturing it as an
 * error-level event.
 */
using System;
using IO.Sentry.Core;
using Java.Lang;

namespace ZalleVia.Droid.Helpers
{
    public static class SentryHelper
    {
        public static void SendLog(System.Exception ex)
        {
            var throwable = Throwable.FromException(ex);
            var obj = new SentryEvent(throwable) { Level = SentryLevel.Error };
            IO.Sentry.Core.Sentry.CaptureEvent(obj);
        }
    }
}
