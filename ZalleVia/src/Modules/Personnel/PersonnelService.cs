/*
 * Personnel API client. Each method runs an ApiCallerBuilder GET inside Task.Run with the fallback
 * and retry policies, always sends api-version 1.1, and returns the ServiceResult it produces. The
 * two list methods send a search text and a page number, which defaults to 0. The tour list method
 * sends no filter, and the single lookup identifies a person by external id.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Personnel
{
    public class PersonnelService :BaseService, IPersonnelService
    {
        /// <summary>
        /// The page is sent as its string form, so the default call requests page "0".
        /// </summary>
        public Task<ServiceResult<List<PersonnelDto>>> GetPersonnels(string searchText, int page = 0)
        {
            return Task.Run(() =>
            {
                // The fallback policy is added before the retry policy here, and every method in
                // this class uses the same order.
                return new ApiCallerBuilder<List<PersonnelDto>>($"api/personnel", null)
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("searchText", searchText),
                              new ApiParameter("page", page.ToString()),
                                new ApiParameter("api-version", "1.1")
                        );
            });
        }

        /// <summary>
        /// Same query parameters as GetPersonnels, but it calls the unAuthorizeList endpoint.
        /// </summary>
        public Task<ServiceResult<List<PersonnelDto>>> GetUnAuthorizedPersonnels(string searchText, int page = 0)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<PersonnelDto>>($"api/personnel/unAuthorizeList", null)
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("searchText", searchText),
                              new ApiParameter("page", page.ToString()),
                                new ApiParameter("api-version", "1.1")
                        );
            });
        }


        /// <summary>
        /// Takes no search text or page, so each call returns whatever list the endpoint serves,
        /// with only the version parameter sent.
        /// </summary>
        public Task<ServiceResult<List<PersonnelDto>>> GetTourPersonnels()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<PersonnelDto>>($"api/securitytourlist/personnel", null)
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1")
                        );
            });
        }

        /// <summary>
        /// Returns a single PersonnelDto instead of a list, looked up by the externalId query
        /// parameter.
        /// </summary>
        public Task<ServiceResult<PersonnelDto>> GetPersonnel(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<PersonnelDto>($"api/personnel/byExternalId", null)
                            .UseFallBackPolicy()
                            .UseRetryPolicy()
                            .GetAsync(new ApiParameter("externalId", externalId), new ApiParameter("api-version", "1.1"));
            });
        }
    }
}
