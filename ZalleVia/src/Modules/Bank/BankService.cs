/*
 * Gives the bank screens their server calls: an overview, one transaction's detail, approval, and
 * deletion of one transaction or a list of them, each returned as a task of ServiceResult.
 * BankListViewModel awaits GetBankOverview and reads Success and Data from the result.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Utility;

namespace ZalleVia.Modules.Bank
{
    /// <summary>
    /// Every call runs its builder through Task.Run with fallback and retry policies. GET calls
    /// send api-version as a parameter. POST calls write it into the URL, because the body carries
    /// the payload.
    /// </summary>
    public class BankService : BaseService, IBankService
    {
        public Task<ServiceResult<BankOverview>> GetBankOverview()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<BankOverview>("api/banktransaction/overview")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        /// <summary>
        /// The detail is looked up by two ids together, the profile's and the transaction's, both
        /// sent as query parameters with the version.
        /// </summary>
        public Task<ServiceResult<BankTransactionDetail>> GetUserBankDetail(string profileExternalId,string transactionExternalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<BankTransactionDetail>("api/banktransaction/userbankdetail")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("profileExternalId", profileExternalId),new ApiParameter("transactionExternalId", transactionExternalId),new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<object>> ApproveTransactionDetail(TransactionPostDto dto)
        {
            return Task.Run(() =>
            {
                // The whole dto is posted as the body, and the result is typed as object.
                return new ApiCallerBuilder<object>("api/banktransaction/approved?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(dto);
            });
        }

        public Task<ServiceResult<object>> RemoveTransactionDetail(string transactionExternalId)
        {
            return Task.Run(() =>
            {
                // Only the transaction id string is posted as the body; the id is not put into the
                // route.
                return new ApiCallerBuilder<object>("api/banktransaction/delete?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(transactionExternalId);
            });
        }
        
        /// <summary>
        /// Deletes several transactions in one request rather than calling RemoveTransactionDetail
        /// once per id.
        /// </summary>
        public Task<ServiceResult<List<string>>> RemoveAllTransaction(List<string> transactions)
        {
            return Task.Run(() =>
            {
                // The list of ids is posted as the body, and the reply is read as a list of
                // strings.
                return new ApiCallerBuilder<List<string>>("api/banktransaction/all-delete?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(transactions);
            });
        }
        
    }
}
