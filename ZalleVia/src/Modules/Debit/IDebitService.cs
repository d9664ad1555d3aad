/*
 * Declares asynchronous debit operations, each returning its payload in a ServiceResult wrapped in
 * a Task. They cover filtered, paged listing and single lookup, and reference data: categories,
 * VAT, expenses, fiscal and compensation information, and apartments per profile. They also
 * create, update and remove debits.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Persons.Models;

namespace ZalleVia.Modules.Debit
{
    public interface IDebitService
    {
        /// <summary>
        /// All four arguments have defaults, so GetDebits() can be called with none; page starts at
        /// 0.
        /// </summary>
        Task<ServiceResult<List<DebitDto>>> GetDebits(DateTime? date = null, string profileExternalId = null, string categoryExternalId = null, int page = 0);
        Task<ServiceResult<List<KeyValueDto>>> GetCategories();
        Task<ServiceResult<DebitDetailDto>> GetDebit(string externalId);
        Task<ServiceResult<SiteVat>> GetSiteVatInfo();
        Task<ServiceResult<List<ExpenseItemListDto>>> GetExpenses();
        Task<ServiceResult<FiscalDto>> GetFiscals();
        Task<ServiceResult<CompensationDto>> GetCompensationInfo();
        Task<ServiceResult<List<KeyValueDto>>> GetApartments(string profileExternalId);
        /// <summary>
        /// Create and update take the same DebitDetailDto and both return receipt print data.
        /// </summary>
        Task<ServiceResult<DebitReceiptPrintDto>> CreateDebit(DebitDetailDto model);
        Task<ServiceResult<DebitReceiptPrintDto>> UpdateDebit(DebitDetailDto model);
        Task<ServiceResult<object>> RemoveDebit(string externalId);
    }
}
