/*
 * Fetches one page of unpaid invoices from the "api/unpaidinvoice" endpoint, optionally limited by
 * start and end dates, through an API caller that applies fallback and retry policies, all run
 * inside Task.Run.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.UnpaidInvoices
{
    public class UnpaidInvoiceService : BaseService, IUnpaidInvoiceService
    {
        public Task<ServiceResult<List<UnpaidInvoiceDto>>> GetUnpaidInvoices(
            DateTime? filterStartDate = null,
            DateTime? filterEndDate = null,
            int page = 0)
        {
            return Task.Run(() =>
             new ApiCallerBuilder<List<UnpaidInvoiceDto>>("api/unpaidinvoice")
             .UseFallBackPolicy()
             .UseRetryPolicy()
             .GetAsync(
                 new ApiParameter("start", filterStartDate?.ToUniversalTimeString()),
                 new ApiParameter("end", filterEndDate?.ToUniversalTimeString()),
                 new ApiParameter("page", page.ToString())
                ));
        }
    }
}
