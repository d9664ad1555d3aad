/*
 * Declares asynchronous current-account operations, each returning its payload in a ServiceResult
 * wrapped in a Task. They fetch a statement PDF for a profile, send a statement for an account,
 * and list accounts page by page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Modules.Persons.Models;
namespace ZalleVia.Modules.CurrentAccount
{
    public interface ICurrentAccountService
    {
        Task<ServiceResult<AccountStatementPdfDto>> GetStatementPdf(DateTime? startDate, DateTime? endDate, string profileExternalId);
        Task<ServiceResult<object>> SendStatement(string accountExternalId, DateTime? startDate, DateTime? endDate);
        Task<ServiceResult<List<CurrentAccountDto>>> GetCurrentAccountList(int page = 0);
    }
}
