/*
 * Sends the actual HTTP requests for ApiCallerBuilder. Each Internal method records its HTTP
 * method, calls InitRequest, sends through Client to BaseUrl and passes the response to
 * GetValidatedResultFromHttpResponse. That method turns the status code into a ServiceResult and
 * keeps the response and its body on the helper, where the builder's fallback logging reads them.
 */
using ZalleVia.Core.Service;
using ZalleVia.Modules;
using ZalleVia.Modules.Unavailable;
using ZalleVia.Utility;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ZalleVia.Helper
{
    public class VelledorRequestHelper<TReturnType> : IRequestHelper<TReturnType>
    {

        public VelledorRequestHelper()
        {
            ApiType = ApiType.Manager;
        }


        public override async Task<ServiceResult<TReturnType>> InternalGetAsync()
        {
            // HttpMethod is set first so the fallback log reports it even if InitRequest or the
            // send throws.
            HttpMethod = HttpMethod.Get;
            InitRequest();
            var response = await Client.GetAsync(BaseUrl);
            return await GetValidatedResultFromHttpResponse(response);
        }



        public override async Task<ServiceResult<TReturnType>> InternalPostAsync()
        {
            HttpMethod = HttpMethod.Post;
            InitRequest();
            var response = await Client.PostAsync(BaseUrl, GetContent());
            return await GetValidatedResultFromHttpResponse(response);
        }

        public override async Task<ServiceResult<TReturnType>> InternalPutAsync()
        {
            HttpMethod = HttpMethod.Put;
            InitRequest();
            var response = await Client.PutAsync(BaseUrl, GetContent());
            return await GetValidatedResultFromHttpResponse(response);
        }

        public override async Task<ServiceResult<TReturnType>> InternalDeleteAsync()
        {
            HttpMethod = HttpMethod.Delete;
            InitRequest();
            var response = await Client.DeleteAsync(BaseUrl);
            return await GetValidatedResultFromHttpResponse(response);
        }

        /// <summary>
        /// Only a 200 response can throw out of here: a body that fails to deserialize is rethrown
        /// to the caller's policies. 401 returns a new result without reading the body, and every
        /// other status returns a result with Success false.
        /// </summary>
        public virtual async Task<ServiceResult<TReturnType>> GetValidatedResultFromHttpResponse(HttpResponseMessage response)
        {
            HttpResponse = response;
            ServiceResult<TReturnType> serviceResult = new ServiceResult<TReturnType>();
            if ((int)response.StatusCode == (int)System.Net.HttpStatusCode.OK)
            {
                HttpResult = await response.Content.ReadAsStringAsync();
                try
                {
                    serviceResult = JsonConvert.DeserializeObject<ServiceResult<TReturnType>>(HttpResult);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }
            else if ((int)response.StatusCode == (int)System.Net.HttpStatusCode.Unauthorized)
            {
            }
            else if ((int)response.StatusCode == (int)System.Net.HttpStatusCode.ServiceUnavailable)
            {
                HttpResult = await response.Content.ReadAsStringAsync();
                // A 503 whose body contains "Maintenance" also replaces the main page with the
                // unavailable page before the failed result is returned.
                if (HttpResult.Contains("Maintenance"))
                    NavigationManager.SetToMainPage(new ServiceUnavailablePage(), false);
                serviceResult.Success = false;
            }
            else
            {
                HttpResult = await response.Content.ReadAsStringAsync();
                try
                {
                    // An empty or "null" body deserializes to null, so a new result is used
                    // instead; parse errors are only printed, and Success is forced false either
                    // way.
                    serviceResult = JsonConvert.DeserializeObject<ServiceResult<TReturnType>>(HttpResult) ?? new ServiceResult<TReturnType>();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
                serviceResult.Success = false;
            }
            return serviceResult;
        }

    }
}
