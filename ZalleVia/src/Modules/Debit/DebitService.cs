/*
 * Calls the debit API endpoints for the debit screens. Each method builds an ApiCallerBuilder with
 * fallback and retry policies and runs the request inside Task.Run, returning the ServiceResult.
 * GET calls pass their arguments as ApiParameter values; POST calls send the model as the body and
 * put api-version, and for removal the id, in the URL. Most calls send api-version 1.2, apartments
 * send 1.1, and the VAT and compensation calls send none.
 */
using ZalleVia.Core;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Utility;
using MvvmHelpers;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Debit
{
    public class DebitService : BaseService, IDebitService
    {
        public Task<ServiceResult<List<DebitDto>>> GetDebits(DateTime? date = null, string profileExternalId = null, string categoryExternalId = null, int page = 0)
        {
            // A null date is sent as a null parameter; a set date is converted with
            // ToUniversalTimeString. The page number is sent as its string form under the name
            // pageId.
            return Task.Run(() => new ApiCallerBuilder<List<DebitDto>>("api/debit/list").UseFallBackPolicy().UseRetryPolicy().GetAsync
                (
                    new ApiParameter("date", date.HasValue ? date.Value.ToUniversalTimeString() : null),
                    new ApiParameter("profileExternalId", profileExternalId),
                    new ApiParameter("categoryExternalId", categoryExternalId),
                    new ApiParameter("pageId", page.ToString()),
                    new ApiParameter("api-version", "1.2")
                ));
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetCategories()
        {
            return Task.Run(() => new ApiCallerBuilder<List<KeyValueDto>>("api/debit/categoryList")
                                                    .UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("api-version", "1.2")));
        }

        public Task<ServiceResult<DebitDetailDto>> GetDebit(string externalId)
        {
            // The external id becomes part of the URL path.
            return Task.Run(() => new ApiCallerBuilder<DebitDetailDto>($"api/debit/{externalId}").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("api-version", "1.2")));
        }

        /// <summary>
        /// Sitenin KDV bilgisi var mı
        /// </summary>
        public Task<ServiceResult<SiteVat>> GetSiteVatInfo()
        {
            return Task.Run(() => new ApiCallerBuilder<SiteVat>("api/site/useVat").UseFallBackPolicy().UseRetryPolicy().GetAsync());
        }

        public Task<ServiceResult<List<ExpenseItemListDto>>> GetExpenses()
        {
            return Task.Run(() => new ApiCallerBuilder<List<ExpenseItemListDto>>("api/debit/expenseItemList").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("api-version", "1.2")));
        }
        public Task<ServiceResult<FiscalDto>> GetFiscals()
        {
            return Task.Run(() => new ApiCallerBuilder<FiscalDto>("api/debit/fiscal").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("api-version", "1.2")));
        }
        public Task<ServiceResult<CompensationDto>> GetCompensationInfo()
        {
            return Task.Run(() => new ApiCallerBuilder<CompensationDto>("api/debit/compensation").UseFallBackPolicy().UseRetryPolicy().GetAsync());
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetApartments(string profileExternalId)
        {
            // This call goes to the person endpoint and uses version 1.1, unlike the debit calls.
            return Task.Run(() => new ApiCallerBuilder<List<KeyValueDto>>("api/person/apartment")
                                         .UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("profileExternalId", profileExternalId),
                                                                                        new ApiParameter("api-version", "1.1")));
        }

        public Task<ServiceResult<DebitReceiptPrintDto>> CreateDebit(DebitDetailDto model)
        {
            // The result is a receipt print model, not the saved debit.
            return Task.Run(() => new ApiCallerBuilder<DebitReceiptPrintDto>("api/debit?api-version=1.2").UseFallBackPolicy().UseRetryPolicy().PostAsync(model));
        }

        public Task<ServiceResult<DebitReceiptPrintDto>> UpdateDebit(DebitDetailDto model)
        {
            return Task.Run(() => new ApiCallerBuilder<DebitReceiptPrintDto>("api/debit/update?api-version=1.2").UseFallBackPolicy().UseRetryPolicy().PostAsync(model));
        }

        public Task<ServiceResult<object>> RemoveDebit(string externalId)
        {
            // The external id is appended to the query string as invoiceExternalId without
            // encoding.
            return Task.Run(() => new ApiCallerBuilder<object>("api/debit/delete?api-version=1.2&invoiceExternalId=" + externalId).UseFallBackPolicy().UseRetryPolicy().PostAsync());
        }
    }
}
