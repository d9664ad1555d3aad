/*
 * Reports exceptions to both Sentry and an IErrorLogService resolved from the Autofac container.
 * SendLog first drops SQLite disk-space and corruption errors. It then builds or reuses an
 * ErrorLogDto and skips messages matching known noisy substrings. Finally it sends a Sentry event
 * tagged with user and site before forwarding the DTO. The work runs on Task.Run but the caller
 * blocks until it finishes.
 */
using ZalleVia.IOC;
using ZalleVia.Modules;
using Autofac;
using Sentry;
using Sentry.Extensibility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalleVia.Helper
{
    public static class LogHelper
    {
        private static IErrorLogService _instance;
        /// <summary>
        /// Resolution is deferred until the first log is sent, so the container only has to be
        /// built by then.
        /// </summary>
        public static IErrorLogService ErrorLogServiceInstance => _instance ?? (_instance = lazy.Value);

        private static readonly Lazy<IErrorLogService> lazy = new Lazy<IErrorLogService>(() => AppContainer.Instance.Resolve<IErrorLogService>());
        /// <summary>
        /// Matched as substrings of the DTO's ExceptionsText; any hit skips both Sentry and the log
        /// service.
        /// </summary>
        private static readonly List<string> IgnoreCases = new List<string>
        {
            "Cannot retry due to connection time",
            "Syncfusion",
            "The page has been pushed already. Pop or remove the page before to push it again",
            "No space left on device",
            "Popped page does not appear on top of current navigation stack, please file a bug.",
            "StatusBarStyleManager",
            "two views of different type have the same id",
            "Rg.Plugins.Popup",
            "Page must not already have a parent",
            "No view found for id",
            "System.Net.Http.HttpRequestException",
            "No address associated with hostname",
            "FrameRenderer.AddSubview",
            "NSInternalInconsistencyException"
        };

        public static void SendLog(Exception exception, ErrorLogDto log = null)
        {
            Console.WriteLine(exception);

            if (exception is Akavache.Sqlite3.Internal.SQLiteException && (exception.Message.Contains("database or disk is full") || exception.Message.Contains("disk I/O error")))
            {
                // ignore because this means device does not have disk space
                return;
            }
            // Matches only an AggregateException whose inner exception is a SQLite error and whose
            // own message reports a malformed database.
            if (exception is AggregateException && exception.InnerException is Akavache.Sqlite3.Internal.SQLiteException && exception.Message.Contains("database disk image is malformed"))
            {
                return;
            }


            // Read before Task.Run, so the site id comes from the caller's thread at the moment of
            // the error.
            var logInfo = GetLogProperties();
            Task.Run(async () =>
            {
                if (log == null)
                {
                    var exceptions = new List<Exception> { exception };
                    log = new ErrorLogDto { Exceptions = exceptions, IsApiRequestError = false };
                }

                // A null ExceptionsText skips filtering, so the log is always sent.
                if (log.ExceptionsText is string exceptionsText && IgnoreCases.Any(ignoreCase => exceptionsText.Contains(ignoreCase)))
                {
                    return;
                }

                var sentryEvent = new SentryEvent(exception);
                var user = LoginProvider.GetUser();
                if (user != null)
                {
                    // The Sentry user is set only when a logged-in user has a PhoneCredentialId;
                    // otherwise the event carries no user.
                    if (user.PhoneCredentialId.HasValue)
                    {
                        sentryEvent.User = new SentryUser() { Id = user.PhoneCredentialId.ToString() };
                    }
                }
                if (logInfo != null)
                {
                    sentryEvent.SetExtras(logInfo.Select(x => new KeyValuePair<string, object>(x.Key, x.Value)));
                }
                SentrySdk.CaptureEvent(sentryEvent);

                // Wait blocks the caller until this finishes, so an exception thrown here reaches
                // the caller wrapped in an AggregateException.
                await ErrorLogServiceInstance.Log(log);
            }).Wait();
        }

        /// <summary>
        /// Currently holds only the SiteId entry, which becomes a Sentry extra.
        /// </summary>
        public static Dictionary<string, string> GetLogProperties()
        {
            //define your properties your would like to log
            var dictionary = new Dictionary<string, string> { { "SiteId", LoginProvider.GetCurrentSiteId().ToString() } };

            return dictionary;
        }
    }
}
