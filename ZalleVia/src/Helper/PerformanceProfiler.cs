/*
 * Times HTTP requests by tag and collects a request log in memory while request logging is on.
 * Start puts a running stopwatch under a tag, and LogRequest later reads its elapsed seconds and,
 * when logging is enabled, appends a RequestLog built from the response. StartRequestLogging and
 * StopRequestLogging set the flag, mirror it to Preferences and create or drop the list, so the
 * list exists exactly while the flag is true.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using ZalleVia.Modules.RequestLog;
using Xamarin.Essentials;

namespace ZalleVia.Helper
{
    public static class PerformanceProfiler
    {
        /// <summary>
        /// One stopwatch per tag; starting the same tag again replaces the earlier watch, and
        /// entries are never removed.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Stopwatch> watches =
            new ConcurrentDictionary<string, Stopwatch>();

        private static string LogText { get; set; } = string.Empty;

        /// <summary>
        /// Starts false on each launch; the stored preference is not read back here, only
        /// StartRequestLogging sets it true.
        /// </summary>
        private static bool IsRequestLoggingEnabled;

        private static List<RequestLog> RequestLogs { get; set; } = null; 

        public static void Start(string tag)
        {
            if(IsRequestLoggingEnabled)
                watches[tag] = Stopwatch.StartNew();
        }

        public static void Stop(string tag)
        {
        }
        /// <summary>
        /// Returns -1 when the tag was never started, for example when logging was off at Start
        /// time; otherwise the watch keeps running and stays in the dictionary.
        /// </summary>
        private static double StopAndReturnResult(string tag)
        {
            if (!watches.TryGetValue(tag, out var watch)) return -1;
            return watch.Elapsed.TotalSeconds;
        }

        public static string GetLogText()
        {
            return LogText;
        }

        public static void StartRequestLogging()
        {
            Preferences.Set(CacheKeys.IsRequestLoggingEnabled, true);
            IsRequestLoggingEnabled = true;

            RequestLogs = new List<RequestLog>();
        }

        public static void StopRequestLogging()
        {
            Preferences.Set(CacheKeys.IsRequestLoggingEnabled, false);
            IsRequestLoggingEnabled = false;
            RequestLogs = null;
        }

        public static void LogRequest(string tag, HttpResponseMessage response)
        {
            // The time is read before the flag check, so after logging is switched off the lookup
            // still happens but nothing is recorded.
            var result = StopAndReturnResult(tag);
            if (IsRequestLoggingEnabled)
            {
                RequestLogs.Add(new RequestLog
                {
                    Url = response.RequestMessage.RequestUri.ToString(),
                    Date = DateTime.Now,
                    Type = response.RequestMessage.Method.ToString(),
                    ResponseTime = result,
                    Request = response.RequestMessage,
                    HttpStatusCode = ((int)response.StatusCode).ToString()
                });
            }
        }

        public static IEnumerable<RequestLog> GetRequestLogs()
        {
            // While logging is on this returns the live list itself, so callers see later
            // additions; otherwise a fresh empty list.
            return RequestLogs ?? new List<RequestLog>();
        }

        public static void ClearRequestLogs()
        {
            if (RequestLogs is null) return;
            RequestLogs.Clear();
        }
    }
}
