/*
 * Declares one asynchronous unpaid invoice query; both date bounds default to null and the page
 * defaults to 0.
 */
namespace ZalleVia.Modules.UnpaidInvoices
{
    using ZalleVia.Core.Service;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IUnpaidInvoiceService
    {
        Task<ServiceResult<List<UnpaidInvoiceDto>>> GetUnpaidInvoices(DateTime? filterStartDate = null, DateTime? filterEndDate = null, int page = 0);
    }
}
