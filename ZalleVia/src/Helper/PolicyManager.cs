/*
 * Builds two Polly policies for service calls. RetryPolicy retries any exception three times,
 * except ones whose message contains 401 and BrokenCircuitException from an open circuit. It waits
 * 1.7^attempt seconds between tries, about 1.7, 2.9 and 4.9. ServerDownCircuitBreakerPolicy opens
 * for 60 seconds after a single HttpRequestException whose message is exactly 502, 503 or 504, or
 * after a WebException for a name resolution failure.
 */
using Polly;
using Polly.CircuitBreaker;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace ZalleVia.Helper
{
    public class PolicyManager : IPolicyManager
    {
        public Polly.AsyncPolicy RetryPolicy { get; set; }

        public Polly.AsyncPolicy ServerDownCircuitBreakerPolicy { get; set; }

        private readonly string[] circuitHttpStatuses = new [] { "502", "503", "504" };

        public PolicyManager()
        {
            RetryPolicy = Policy.Handle<Exception>(c => !c.Message.Contains("401") && c is not BrokenCircuitException)
                .WaitAndRetryAsync(3, retryAttempt => TimeSpan.FromSeconds(Math.Pow(1.7, retryAttempt)), (exception, retryCount, context) =>
                {
                    Console.WriteLine("LogoutTestLog: PolicyManager-RetryPolicy");
                    return;
                });

            ServerDownCircuitBreakerPolicy = Policy.Handle<HttpRequestException>(r => circuitHttpStatuses.Contains(r.Message))
                .Or<WebException>(c => c.Status == WebExceptionStatus.NameResolutionFailure)
                .CircuitBreakerAsync(1, TimeSpan.FromSeconds(60)
                , onBreak: (exception, count) =>
                {
                    Console.WriteLine("LogoutTestLog: PolicyManager-ServerDownCircuitBreakerPolicy");
                    return;
                }, onReset: () => { return; });
        }
    }
}
