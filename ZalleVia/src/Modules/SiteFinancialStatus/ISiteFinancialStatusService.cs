/*
 * Declares asynchronous calls for the safe list and for income and expense distribution charts;
 * both chart calls take a month count that defaults to 3.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;

namespace ZalleVia.Modules.SiteFinancialStatus
{
    public interface ISiteFinancialStatusService
    {
        Task<ServiceResult<List<SiteFinancialStatusDto>>> GetSafes();
        Task<ServiceResult<List<StackingAreaValue>>> GetIncomeDistributionChart(int month = 3);
        Task<ServiceResult<List<StackingAreaValue>>> GetExpenseDistributionChart(int month = 3);
    }
}
