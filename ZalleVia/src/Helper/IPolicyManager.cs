/*
 * Supplies two Polly async policies: one for retries and one circuit breaker.
 */
namespace ZalleVia.Helper
{
    public interface IPolicyManager
    {
        Polly.AsyncPolicy RetryPolicy { get; }

        Polly.AsyncPolicy ServerDownCircuitBreakerPolicy { get; }
    }
}
