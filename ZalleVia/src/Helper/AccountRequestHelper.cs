/*
 * Sends account API requests through a shared HTTP client and turns each response into a
 * ServiceResult. Each Internal*Async method records its HTTP verb, calls InitRequest, sends to
 * BaseUrl and passes the response to GetValidatedResultFromHttpResponse. That method branches on
 * the status code. A 200 body becomes typed data, and a 400 carrying two-step headers becomes an
 * AuthenticationResponseDto. A 503 whose body mentions maintenance switches the main page, and
 * other failures read an error message from the body.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Unavailable;
using ZalleVia.Utility;
using Newtonsoft.Json;

namespace ZalleVia.Helper
{
    public sealed class AccountRequestHelper<TReturnType>: IRequestHelper<TReturnType>
    {
        public AccountRequestHelper()
        {
            // Marks every request made by this helper as an account API call.
            ApiType = ApiType.Account;
        }

        public override async Task<ServiceResult<TReturnType>> InternalGetAsync()
        {
            // The verb is assigned before InitRequest, the same order as in the other three verbs.
            HttpMethod = System.Net.Http.HttpMethod.Get;
            InitRequest();

            var s = await Client.GetAsync(BaseUrl);

            return await GetValidatedResultFromHttpResponse(s);
        }

        public override async Task<ServiceResult<TReturnType>> InternalPostAsync()
        {
            HttpMethod = System.Net.Http.HttpMethod.Post;
            InitRequest();

            var result = await Client.PostAsync(BaseUrl, GetContent());

            return await GetValidatedResultFromHttpResponse(result);
        }

        public override async Task<ServiceResult<TReturnType>> InternalPutAsync()
        {
            HttpMethod = System.Net.Http.HttpMethod.Put;
            InitRequest();

            var result = await Client.PutAsync(BaseUrl, GetContent());

            return await GetValidatedResultFromHttpResponse(result);
        }

        public override async Task<ServiceResult<TReturnType>> InternalDeleteAsync()
        {
            HttpMethod = System.Net.Http.HttpMethod.Delete;
            InitRequest();

            // With a PostObject, its JSON text is appended directly to BaseUrl; without one, the
            // bare BaseUrl is used.
            var s = PostObject != null ? JsonConvert.SerializeObject(PostObject) : string.Empty;

            var result = await Client.DeleteAsync(BaseUrl + s);

            return await GetValidatedResultFromHttpResponse(result);
        }

        public async Task<ServiceResult<TReturnType>> GetValidatedResultFromHttpResponse(HttpResponseMessage response)
        {
            // The response is kept on the helper as well as being returned in the result.
            HttpResponse = response;
            ServiceResult<TReturnType> serviceResult = new ServiceResult<TReturnType>();

            switch (response.StatusCode)
            {
                case HttpStatusCode.OK:
                    {
                        HttpResult = await response.Content.ReadAsStringAsync();

                        var type = typeof(TReturnType);


                        // If TReturnType is string, the raw body is returned unchanged; for any
                        // other type the body is parsed as JSON into TReturnType.
                        var data = type == HttpResult.GetType() ? (TReturnType)(object)HttpResult : JsonConvert.DeserializeObject<TReturnType>(HttpResult);
                        serviceResult.Data = data;
                        serviceResult.ResponseHeaders = response.Headers;
                        serviceResult.Success = true;
                        break;
                    }
                // A 401 returns the result without reading the body or setting any field here.
                case HttpStatusCode.Unauthorized:
                    break;
                case HttpStatusCode.BadRequest:
                    {
                        // Only a 400 with this header counts as a two-step prompt. Any other 400
                        // jumps to the default branch below.
                        if (response.Headers.Any(c => c.Key == "two-step-verification-needed"))
                        {
                            var credential = response.Headers.FirstOrDefault(c => c.Key == "two-step-verification-needed")
                                .Value.FirstOrDefault();

                            var requestDto = new AuthenticationResponseDto
                            {
                                TwoFactorEnabled = true,
                                Credential = credential,
                            };

                            if (response.Headers.Any(x => x.Key == "alternative-two-step-verification-method"))
                            {
                                var method = response.Headers
                                    .FirstOrDefault(x => x.Key == "alternative-two-step-verification-method").Value
                                    ?.FirstOrDefault();

                               // HasEmail is true only when the header value is exactly "email".
                               requestDto.HasEmail = method == "email";
                            }

                            if (response.Headers.Any(x => x.Key == "two-step-verification-expiration"))
                            {
                                var expiration = response.Headers.FirstOrDefault(x => x.Key == "two-step-verification-expiration").Value
                                    ?.FirstOrDefault();
                                var b = int.TryParse(expiration, out var exp);
                                // A value of "90" gives 90 seconds, while an unparsable value such
                                // as "abc" gives 120. If the header is absent, the expiration is
                                // not set at all.
                                requestDto.TwoFactorExpiration = b ? exp : 120;
                            }

                            // Convert.ChangeType succeeds here only when the dto is already
                            // assignable to TReturnType, so callers expecting this path must
                            // request AuthenticationResponseDto.
                            serviceResult.Data = (TReturnType) Convert.ChangeType(requestDto, typeof(TReturnType));
                            serviceResult.Success = true;
                            break;
                        }
                    }
                    // A 400 without the two-step header reaches this line and is handled as a
                    // generic error.
                    goto default;
                case HttpStatusCode.ServiceUnavailable:
                {
                    HttpResult = await response.Content.ReadAsStringAsync();

                    // The match is a case-sensitive substring test on the raw body.
                    if (HttpResult.Contains("Maintenance"))
                    {
                        //Uygulama bakımda.
                        NavigationManager.SetToMainPage(new ServiceUnavailablePage(), false);
                    }

                    serviceResult.Success = false;
                }
                    break;
                default:
                {
                    HttpResult = await response.Content.ReadAsStringAsync();
                    var not = JsonConvert.DeserializeObject<NotSuccessHttpResult>(HttpResult);

                    // If the error body deserializes to null, an UnexpectedTypeException is thrown
                    // instead of returning a failed result.
                    if (not != null)
                        serviceResult.Message = not.Message;
                    else
                        throw new UnexpectedTypeException();
                    serviceResult.Success = false;
                }
                break;
            }

            return serviceResult;

        }
    }
}
