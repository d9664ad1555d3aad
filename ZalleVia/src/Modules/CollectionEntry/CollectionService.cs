/*
 * Wraps the server's collection endpoints, plus a few related lookups (cash lists, categories,
 * apartments, VAT settings, user debts), as asynchronous calls that return a ServiceResult. Each
 * method creates its own ApiCallerBuilder for a relative route and adds the fallback policy and
 * then the retry policy. It then sends either a GET with query parameters or a POST with a body.
 * The call runs inside Task.Run, whose Func<Task<T>> overload unwraps it, so callers await the
 * inner request directly. No state is shared between methods. Most GETs send api-version 1.1 as a
 * parameter, while POSTs put it in the route's query string.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Debit;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionService : BaseService, ICollectionService
    {
        /// <summary>
        /// isFilter goes out as the "type" parameter through bool.ToString, so the server receives
        /// "True" or "False" with a capital first letter.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetCashes(bool isFilter)
        {
            return Task.Run(() => new ApiCallerBuilder<List<KeyValueDto>>("api/detaliedcollection/cash")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new ApiParameter("type", isFilter.ToString()),
                   new ApiParameter("api-version", "1.1")));
        }

        /// <summary>
        /// Null dates pass through the null-conditional call as null parameter values, not a
        /// default date. page is sent as pageId, so page 2 sends "2" and omitting it sends "0".
        /// </summary>
        public Task<ServiceResult<List<CollectionDto>>> GetCollections(DateTime? filterStartDate = null, DateTime? filterEndDate = null, string cashExternalId = null, int page = 0)
        {
            return Task.Run(() => new ApiCallerBuilder<List<CollectionDto>>("api/detaliedcollection/getdetaliedcollectionList")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new ApiParameter("startDate", filterStartDate?.ToUniversalTimeString()),
                   new ApiParameter("endDate", filterEndDate?.ToUniversalTimeString()),
                   new ApiParameter("cashExternalId", cashExternalId),
                   new ApiParameter("pageId", page.ToString()),
                   new ApiParameter("api-version", "1.1")));
        }
        /// <summary>
        /// Only the profile's external id and the version are sent; the server builds the whole
        /// ProfileCollectionDto from that id.
        /// </summary>
        public Task<ServiceResult<ProfileCollectionDto>> GetUserDebts(string profileExternalId)
        {
            return Task.Run(() => new ApiCallerBuilder<ProfileCollectionDto>("api/detaliedcollection/userbankdetail")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new ApiParameter("profileExternalId", profileExternalId),
                   new ApiParameter("api-version", "1.1")));
        }
        /// <summary>
        /// Both CreateCollection overloads post to the same create route and return the same print
        /// model. The compiler picks one by the static type of the argument, so the server must
        /// accept either body shape.
        /// </summary>
        public Task<ServiceResult<CollectionPrintDto>> CreateCollection(CollectionCreateDto collection)
        {
            return Task.Run(() => new ApiCallerBuilder<CollectionPrintDto>("api/detaliedcollection/create?api-version=1.1")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(collection));
        }
        public Task<ServiceResult<CollectionPrintDto>> CreateCollection(CollectionEntryPostDto collection)
        {
            return Task.Run(() => new ApiCallerBuilder<CollectionPrintDto>("api/detaliedcollection/create?api-version=1.1")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(collection));
        }
        /// <summary>
        /// The returned CollectionDetailDto is the same type that UpdateCollection posts, so a
        /// fetched detail can be edited and sent back.
        /// </summary>
        public Task<ServiceResult<CollectionDetailDto>> GetCollectionDetail(string externalId)
        {
            return Task.Run(() => new ApiCallerBuilder<CollectionDetailDto>("api/detaliedcollection/getbycollectionexternalid")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new ApiParameter("collectionExternalId", externalId),
                   new ApiParameter("api-version", "1.1")));
        }
        public Task<ServiceResult<List<KeyValueDto>>> GetCategories()
        {
            return Task.Run(() => new ApiCallerBuilder<List<KeyValueDto>>("api/detaliedcollection/categoryList")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new ApiParameter("api-version", "1.1")));
        }


        /// <summary>
        /// Unlike the other lookups, apartments come from the person route rather than the
        /// collection route.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetApartments(string profileExternalId)
        {
            return Task.Run(() => new ApiCallerBuilder<List<KeyValueDto>>("api/person/apartment")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new ApiParameter("profileExternalId", profileExternalId),
                   new ApiParameter("api-version", "1.1")));
        }


        /// <summary>
        /// Sends no parameters at all, not even api-version, and reads a plain bool from the
        /// response.
        /// </summary>
        public Task<ServiceResult<bool>> GetCollectionTracking()
        {
            return Task.Run(() => new ApiCallerBuilder<bool>("api/detaliedcollection/isCollectionTracking")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync());
        }

        /// <summary>
        /// The id is wrapped in an anonymous object, so the serialized body carries a property
        /// named collectionExternalId rather than a bare string.
        /// </summary>
        public Task<ServiceResult<CollectionReportDto>> GetCollectionReport(string collectionExternalId)
        {
            return Task.Run(() => new ApiCallerBuilder<CollectionReportDto>("api/detaliedcollection/reportUrl?api-version=1.1")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(new { collectionExternalId = collectionExternalId })
                );
        }


        /// <summary>
        /// Like GetCollectionTracking, this sends no api-version parameter.
        /// </summary>
        public Task<ServiceResult<SiteVat>> GetSiteVatInfo()
        {
            return Task.Run(() => new ApiCallerBuilder<SiteVat>("api/site/useVat")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync());
        }
        public Task<ServiceResult<CollectionPrintDto>> UpdateCollection(CollectionDetailDto model)
        {
            return Task.Run(() => new ApiCallerBuilder<CollectionPrintDto>("api/detaliedcollection/update?api-version=1.1")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(model)
                );
        }
        /// <summary>
        /// Here the id is posted as the body itself, not wrapped as in GetCollectionReport, and the
        /// result type is object because no content is read into a model.
        /// </summary>
        public Task<ServiceResult<object>> RemoveCollection(string externalId)
        {
            return Task.Run(() => new ApiCallerBuilder<object>("api/detaliedcollection/delete?api-version=1.1")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(externalId));
        }

        /// <summary>
        /// Sends the id under the name payExternalId and returns a list rather than a single
        /// detail.
        /// </summary>
        public Task<ServiceResult<List<CollectionDetailDto>>> GetCollectionDetailByPaymentExternalId(string paymentExternalId)
        {
            return Task.Run(() => new ApiCallerBuilder<List<CollectionDetailDto>>("api/detaliedcollection/getbytransactionexternalid")
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .GetAsync(new ApiParameter("payExternalId", paymentExternalId),
                   new ApiParameter("api-version", "1.1")));
        }
    }
}
