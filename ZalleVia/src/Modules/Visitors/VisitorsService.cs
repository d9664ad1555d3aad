/*
 * Client for the visitors API. Each method builds an ApiCallerBuilder for one endpoint, adds the
 * fallback and retry policies, runs the request inside Task.Run and returns the ServiceResult it
 * produces. Reads return visitor lists, details or key/value choices. Create, update, delete and
 * QR sending return ServiceResult<object>, because their response body is not used as a typed
 * value. The methods share no state, so each call is independent.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Visitors.Models;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Visitors
{
    public class VisitorsService : IVisitorsService
    {
        /// <summary>
        /// Both values go as query parameters. The page number is turned into a string, and when
        /// the caller leaves it out it is sent as "0". A null search text is passed to ApiParameter
        /// as it is.
        /// </summary>
        public Task<ServiceResult<List<VisitorDto>>> GetVisitors(string searchText, int pageNumber = 0)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<VisitorDto>>($"api/visitors")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("searchText", searchText),
                             new ApiParameter("pageNumber", pageNumber.ToString()));
            });
        }
        /// <summary>
        /// The external id is placed directly in the path segment.
        /// </summary>
        public Task<ServiceResult<VisitorDetailDto>> GetVisitor(string externalId)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<VisitorDetailDto>($"api/visitors/{externalId}")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync();
            });
        }

        /// <summary>
        /// Returns the entrance cards as key/value pairs, as used by the EntranceCard selection on
        /// the detail model.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetEntranceCads()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>($"api/visitors/entrance-cards")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }
        public Task<ServiceResult<List<KeyValueDto>>> GetAuthorityGroups()
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<List<KeyValueDto>>($"api/visitors/authority-groups")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync();
            });
        }
        /// <summary>
        /// Posts the create model as the body. FillPostValues must already have run, or the posted
        /// flat properties stay unset.
        /// </summary>
        public Task<ServiceResult<object>> CreateVisitor(VisitorCreateDto visitor)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>($"api/visitors")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(visitor);
            });
        }
        /// <summary>
        /// The collection URL is used for the PUT, so the visitor is identified by the ExternalId
        /// inside the body.
        /// </summary>
        public Task<ServiceResult<object>> UpdateVisitor(VisitorUpdateDto visitor)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>($"api/visitors")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PutAsync(visitor);
            });
        }

        public Task<ServiceResult<object>> DeleteVisitor(string externalId)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>($"api/visitors/{externalId}")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .DeleteAsync();
            });
        }

        /// <summary>
        /// Sends a POST with no body to the visitor's qr sub-path, which asks the server to send
        /// that visitor's QR code.
        /// </summary>
        public Task<ServiceResult<object>> VisitorSendQr(string externalId)
        {
            return Task.Run(async () =>
            {
                return await new ApiCallerBuilder<object>($"api/visitors/{externalId}/qr")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync();
            });
        }

    }
}
