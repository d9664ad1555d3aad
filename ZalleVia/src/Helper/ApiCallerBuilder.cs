/*
 * Builds and runs one API call for a result type. The constructor picks a request helper and
 * prepares fixed fallback policies, and the chainable option methods record settings on the
 * builder. A verb method (GetAsync, PostAsync, PutAsync, DeleteAsync) hands the helper's matching
 * request to ExecuteCallByRequestByType, which tries the cache first, then runs the request inside
 * a nested Polly policy wrap, and finally stores a successful result back in the cache in the
 * background. Options must be set before the verb is called, and the helper's state (route, posted
 * object, last response) is shared by every call made through the same builder. ApiParameter
 * carries name/value pairs for GET calls.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.IOC;
using ZalleVia.Modules;
using Autofac;
using Newtonsoft.Json;
using Polly;
using Polly.CircuitBreaker;
using Polly.Fallback;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace ZalleVia.Helper
{
    public class ApiCallerBuilder<TReturnType>
    {
        /// <summary>
        /// These three fallbacks turn specific exceptions into ready-made failed results; each
        /// result object is generated once in the constructor and that same value is returned every
        /// time the fallback fires.
        /// </summary>
        readonly AsyncPolicy<ServiceResult<TReturnType>> DefaultFallBackPolicy;
        readonly AsyncPolicy<ServiceResult<TReturnType>> ServerDownFallbackPolicy;
        readonly AsyncPolicy<ServiceResult<TReturnType>> InternetNotFoundFallbackPolicy;
        readonly AsyncPolicy ServerDownCircuitBreakerPolicy;
        readonly IPolicyManager PolicyManager;
        readonly IRequestHelper<TReturnType> RequestHelper;
        /// <summary>
        /// The cache options stay empty until UseCache is called; with no key the cache is neither
        /// read nor written.
        /// </summary>
        string CacheKey { get; set; }
        TimeSpan CacheExpirationTime { get; set; }
        bool ForceRefresh { get; set; }
        bool IsNonExpiredCache { get; set; }
        /// <summary>
        /// RetryPolicy and FallBackPolicy stay null unless UseRetryPolicy or UseFallBackPolicy was
        /// called, in which case ExecuteCallByRequestByType leaves retry out and uses
        /// DefaultFallBackPolicy.
        /// </summary>
        AsyncPolicy RetryPolicy { get; set; }
        AsyncPolicy<ServiceResult<TReturnType>> FallBackPolicy { get; set; }
        public ApiCallerBuilder(string routeUrl, IRequestHelper<TReturnType> requestHelper = null)
        {
            // Cross cutting service -> Mobile client 
            RequestHelper = requestHelper ?? new VelledorRequestHelper<TReturnType>();
            RequestHelper.RouteUrl = routeUrl;
            // The policy manager is resolved from the Autofac container, so AppContainer must be
            // built before any builder is created.
            PolicyManager = AppContainer.Instance.Resolve<IPolicyManager>();
            ServerDownCircuitBreakerPolicy = PolicyManager.ServerDownCircuitBreakerPolicy;
            // Catches the BrokenCircuitException thrown while the breaker is open and returns a
            // server-down result instead of a failed call.
            ServerDownFallbackPolicy = Policy<ServiceResult<TReturnType>>
                .Handle<BrokenCircuitException>()
                .FallbackAsync(ErrorLogHelper.GenerateServerDownExceptionServiceResult<TReturnType>(), async (e, context) =>
                {
                    Console.WriteLine($"PolicyLog: PolicyManager-ServerDownFallbackPolicy+");
                });

            InternetNotFoundFallbackPolicy = Policy<ServiceResult<TReturnType>>
                .Handle<InternetNotFoundException>()
                .FallbackAsync(ErrorLogHelper.InternetNotFoundExceptionServiceResult<TReturnType>(), async (e, context) =>
                {
                });

            // Catch-all used when UseFallBackPolicy was not called; its result carries no tracking
            // code and its only side effect is the console line.
            DefaultFallBackPolicy = Policy<ServiceResult<TReturnType>>
                .Handle<Exception>()
                .FallbackAsync(ErrorLogHelper.GenerateFallBackExceptionServiceResultWithoutTracking<TReturnType>(), async (e, context) =>
                {
                    Console.WriteLine($"PolicyLog: PolicyManager-DefaultFallBackPolicy+");
                });
        }


        /// <summary>
        /// The parameters go onto the helper first because the request method passed on takes no
        /// arguments.
        /// </summary>
        public Task<ServiceResult<TReturnType>> GetAsync(params ApiParameter[] param)
        {
            RequestHelper.SetParamArray(param);
            return ExecuteCallByRequestByType(RequestHelper.InternalGetAsync);
        }

        public Task<ServiceResult<TReturnType>> PostAsync()
        {
            return ExecuteCallByRequestByType(RequestHelper.InternalPostAsync);
        }

        /// <summary>
        /// The body is stored on the helper, where the request reads it and where the fallback
        /// logging later finds it.
        /// </summary>
        public Task<ServiceResult<TReturnType>> PostAsync<TPostedType>(TPostedType obj)
        {
            RequestHelper.PostObject = obj;
            return PostAsync();
        }

        public Task<ServiceResult<TReturnType>> PutAsync()
        {
            return ExecuteCallByRequestByType(RequestHelper.InternalPutAsync);
        }

        /// <summary>
        /// Same as the POST overload: the body lives on the helper, not in the call.
        /// </summary>
        public Task<ServiceResult<TReturnType>> PutAsync<TPostedType>(TPostedType obj)
        {
            RequestHelper.PostObject = obj;
            return PutAsync();
        }

        public Task<ServiceResult<TReturnType>> DeleteAsync()
        {
            return ExecuteCallByRequestByType(RequestHelper.InternalDeleteAsync);
        }

        /// <summary>
        /// Replaces the default catch-all with one that logs the failure. Polly runs the second
        /// lambda (onFallback) before the first, so the tracking code and serialized log it puts in
        /// the context are present when the first lambda builds the result.
        /// </summary>
        public ApiCallerBuilder<TReturnType> UseFallBackPolicy()
        {
            //Http request patladığı zaman default fallback policy'miz bunu expection olarak çeviriyor.
            FallBackPolicy = Policy<ServiceResult<TReturnType>>
                .Handle<Exception>()
                .FallbackAsync((context, ct) =>
                {
                    // Either value may be missing from the context, hence the null-conditional
                    // ToString calls below.
                    context.TryGetValue("trackingCode", out object trackingCode);
                    context.TryGetValue("feedbackException", out object feedbackException);
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        // On Android the tracking code is the exception message itself when that
                        // message mentioned a closed socket, so this check selects the
                        // socket-closed result for that case.
                        if (trackingCode is string _trackingCode && _trackingCode.Contains("Socket closed"))
                            return Task.FromResult(ErrorLogHelper.GenerateSocketClosedExceptionServiceResult<TReturnType>());
                    }
                    return Task.FromResult(ErrorLogHelper.GenerateFallBackExceptionServiceResult<TReturnType>(trackingCode?.ToString(), feedbackException?.ToString()));
                }, async (e, context) =>
                {
                    //Bu exception android cihazlarda iletişimin herhangi bir yerinde birikmesi durumunda oluşuyor ve kapatmak gerekiyor. (Lost packet problemi sebebiyle oluştuğu düşünülüyor.)
                    string trackingCode = Device.RuntimePlatform == Device.Android && e.Exception.Message.Contains("Socket closed") ? e.Exception.Message : RandomHelper.GenerateTrackingCode();

                    // Example: an Android message containing "Socket closed" becomes the tracking
                    // code itself; any other message or platform gets a random code.
                    TryAddValueToContext(context, "trackingCode", trackingCode);
                    // The cast yields null for other body types; for a login body the password is
                    // cleared on the posted object itself, so it is neither logged nor serialized.
                    AuthenticationRequestDto authenticationRequestDto = RequestHelper.PostObject as AuthenticationRequestDto;
                    if (authenticationRequestDto != null)
                        authenticationRequestDto.Password = null;

                    List<Exception> exceptions = new List<Exception>() { e.Exception };
                    var log = new ErrorLogDto()
                    {
                        IsApiRequestError = true,
                        Exceptions = exceptions,
                        TrackCode = trackingCode,
                        Url = RequestHelper.BaseUrl,
                        PostObject = RequestHelper.PostObject,
                        HttpMethod = RequestHelper.HttpMethod.ToString(),
                        HttpResultString = RequestHelper.HttpResult,
                        HttpResponse = RequestHelper.HttpResponse
                    };
                    // The log goes to LogHelper and is also serialized into the context, so the
                    // fallback result built afterwards can carry it as feedback.
                    LogHelper.SendLog(e.Exception, log);
                    // Ignore makes the serializer skip any reference loop in the exception and
                    // response graph instead of throwing on it.
                    string serializedLog = JsonConvert.SerializeObject(log, new JsonSerializerSettings()
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    });
                    TryAddValueToContext(context, "feedbackException", serializedLog);
                });
            return this;
        }

        /// <summary>
        /// The retry policy comes from the policy manager and is only placed in the wrap when this
        /// was called.
        /// </summary>
        public ApiCallerBuilder<TReturnType> UseRetryPolicy()
        {
            RetryPolicy = PolicyManager.RetryPolicy;
            return this;
        }
        /// <summary>
        /// forceRefresh skips the cache read, but a successful result is still written;
        /// isNonExpiredCache stores without the expiration time.
        /// </summary>
        public ApiCallerBuilder<TReturnType> UseCache(string cacheKey, TimeSpan cacheExpirationTime, bool forceRefresh = false, bool isNonExpiredCache = false)
        {
            CacheKey = cacheKey;
            CacheExpirationTime = cacheExpirationTime;
            ForceRefresh = forceRefresh;
            IsNonExpiredCache = isNonExpiredCache;
            return this;
        }

        /// <summary>
        /// Clears the helper's authorization flag; like the other options it must be called before
        /// the request is made.
        /// </summary>
        public ApiCallerBuilder<TReturnType> DisableAuthorization()
        {
            RequestHelper.UseAuthorization = false;
            return this;
        }


        /// <summary>
        /// Polly's Context is a dictionary whose Add throws on an existing key, so the old value is
        /// removed first and the newest value wins.
        /// </summary>
        void TryAddValueToContext(Context context, string key, string value)
        {
            if (context.ContainsKey(key))
                context.Remove(key);
            context.Add(key, value);
        }

        /// <summary>
        /// The wrap is built outermost first: chosen fallback, server-down fallback, no-internet
        /// fallback, retry, then the circuit breaker around the request. An exception from the
        /// request therefore passes the breaker and retry before the fallbacks try to catch it, the
        /// specific ones first and the catch-all last.
        /// </summary>
        async Task<ServiceResult<TReturnType>> ExecuteCallByRequestByType(Func<Task<ServiceResult<TReturnType>>> requestType)
        {
            ServiceResult<TReturnType> result;
            // A cache hit skips the policies and the request entirely; ForceRefresh or a missing
            // key goes straight to the network.
            if (!string.IsNullOrWhiteSpace(CacheKey) && !ForceRefresh)
            {
                var cachedResult = await CacheHelper.GetAsync<ServiceResult<TReturnType>>(CacheKey);
                if (cachedResult != null)
                    return cachedResult;
            }

            var policy = FallBackPolicy ?? DefaultFallBackPolicy;
            if (ServerDownFallbackPolicy != null)
                policy = policy.WrapAsync(ServerDownFallbackPolicy);
            if (InternetNotFoundFallbackPolicy != null)
                policy = policy.WrapAsync(InternetNotFoundFallbackPolicy);
            if (RetryPolicy != null)
                policy = policy.WrapAsync(RetryPolicy);
            // The breaker sits innermost, so every attempt the retry makes passes through it.
            if (ServerDownFallbackPolicy != null)
                policy = policy.WrapAsync(ServerDownCircuitBreakerPolicy);

            result = await policy.ExecuteAsync(requestType);

            // Only successful results that carry data are cached.
            if (!string.IsNullOrWhiteSpace(CacheKey) && result != null && result.Data != null && result.Success)
            {
                // The cache write is not awaited: the caller gets the result at once, and a
                // failure in the write is not seen here.
                Task.Run(async () =>
                {
                    // Example: UseCache("k", TimeSpan.FromMinutes(5)) stores for five minutes;
                    // with isNonExpiredCache true the time span is ignored.
                    if (IsNonExpiredCache)
                    {
                        await CacheHelper.Set(CacheKey, result);
                    }
                    else
                    {
                        await CacheHelper.Set(CacheKey, result, CacheExpirationTime);
                    }
                });
            }

            return result;
        }
    }

    public class ApiParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public ApiParameter()
        {

        }

        public ApiParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public override string ToString()
        {
            // Example: name "page" and value "2" give "page=2"; a null part is concatenated as
            // empty.
            return string.Concat(Name, "=", Value);
        }

    }

}
