/*
 * Contract for bank operations: reading an overview and one transaction's detail, approving or
 * removing a transaction, and removing several at once. Each result is wrapped in a ServiceResult.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;

namespace ZalleVia.Modules.Bank
{
    public interface IBankService
    {
        Task<ServiceResult<BankOverview>> GetBankOverview();

        Task<ServiceResult<BankTransactionDetail>> GetUserBankDetail(string profileExternalId, string transactionExternalId);

        Task<ServiceResult<object>> ApproveTransactionDetail(TransactionPostDto dto);

        Task<ServiceResult<object>> RemoveTransactionDetail(string transactionExternalId);

        Task<ServiceResult<List<string>>> RemoveAllTransaction(List<string> transactions);
    }
}
