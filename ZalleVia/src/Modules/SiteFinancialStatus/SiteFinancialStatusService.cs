/*
 * Fetches site financial data with GET calls built by ApiCallerBuilder, each with fallback and
 * retry policies and each run on a thread-pool task. The cash list comes back unchanged. The
 * income and expense distribution lists get a percentage string per item, computed from that
 * item's share of the summed values.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalleVia.Modules.SiteFinancialStatus
{
    public class SiteFinancialStatusService : BaseService, ISiteFinancialStatusService
    {
        public Task<ServiceResult<List<SiteFinancialStatusDto>>> GetSafes()
        {
            return Task.Run(() =>
            {
                // The call is not awaited here: the lambda returns the call's task, and Task.Run
                // unwraps it into this method's result.
                var result = new ApiCallerBuilder<List<SiteFinancialStatusDto>>
                    ("api/financialstatus/cash")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(
                    new ApiParameter("api-version", "1.1")
                    );
                return result;
            });
        }
        /// <summary>
        /// The month count, 3 by default, is sent as the "Month" query parameter.
        /// </summary>
        public Task<ServiceResult<List<StackingAreaValue>>> GetIncomeDistributionChart(int month = 3)
        {
            return Task.Run(async () =>
            {
                var result = await new ApiCallerBuilder<List<StackingAreaValue>>
                    ("api/financialstatus/incomedistribution")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(
                    new ApiParameter("Month", month.ToString())
                    );

                // Sum and the per-item loop run only on a non-empty list, so null or empty data is
                // returned untouched.
                if (result.Data != null && result.Data.Any())
                {
                    var sum = result.Data.Sum(x => x.Value);
                    foreach (var item in result.Data)
                    {
                        // Each Value is divided by the list total and formatted with P2, which
                        // multiplies by 100 and keeps two decimals, so a ratio of 0.75 becomes
                        // 75.00 in the current culture's percent pattern.
                        item.Percentage = string.Format("{0:P2}", item.Value / sum);
                    }
                }
                return result;
            });
        }
        public Task<ServiceResult<List<StackingAreaValue>>> GetExpenseDistributionChart(int month = 3)
        {
            return Task.Run(async () =>
            {
                var result = await new ApiCallerBuilder<List<StackingAreaValue>>
                    ("api/financialstatus/expensedistribution")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(
                    new ApiParameter("Month", month.ToString())
                    );

                // Applies the same null and empty guard and percentage step as the income chart.
                if (result.Data != null && result.Data.Any())
                {
                    var sum = result.Data.Sum(x => x.Value);
                    foreach (var item in result.Data)
                    {
                        item.Percentage = string.Format("{0:P2}", item.Value / sum);
                    }
                }
                return result;
            });
        }


    }
}
