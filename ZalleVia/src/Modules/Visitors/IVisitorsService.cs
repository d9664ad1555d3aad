/*
 * Declares asynchronous visitor operations: a searchable paged list, detail lookup, create,
 * update, delete and a QR send. It also declares lookups for GetEntranceCads and authority groups.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Visitors.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Visitors
{
    public interface IVisitorsService
    {

        Task<ServiceResult<List<VisitorDto>>> GetVisitors(string searchText, int pageNumber = 0);

        Task<ServiceResult<VisitorDetailDto>> GetVisitor(string externalId);

        Task<ServiceResult<List<KeyValueDto>>> GetEntranceCads();

        Task<ServiceResult<List<KeyValueDto>>> GetAuthorityGroups();

        Task<ServiceResult<object>> CreateVisitor(VisitorCreateDto visitor);

        Task<ServiceResult<object>> UpdateVisitor(VisitorUpdateDto visitor);

        Task<ServiceResult<object>> DeleteVisitor(string externalId);

        /// <summary>
        /// Addresses the visitor by external id, like GetVisitor and DeleteVisitor.
        /// </summary>
        Task<ServiceResult<object>> VisitorSendQr(string externalId);
    }
}
