/*
 * Declares asynchronous audit operations. They give a paged audit list, list audit forms or fetch
 * one by QR code id, and read, create and update audit records. They fetch an audit by audit and
 * form ids, save it, and list result types as key-value pairs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Modules.Audit.Models;

namespace ZalleVia.Modules.Menu
{
    public interface IAuditService
    {
        Task<ServiceResult<List<AuditListDto>>> GetAuditList(int page = 0);
        Task<ServiceResult<List<AuditFormDto>>> GetAuditForms();
        Task<ServiceResult<AuditFormDto>> GetAuditForm(string qrCodeExternalId);
        Task<ServiceResult<AuditRecordDto>> GetAuditRecord(string externalId);
        /// <summary>
        /// CreateAuditRecord alone yields a string payload; the other writes yield object.
        /// </summary>
        Task<ServiceResult<string>> CreateAuditRecord(AuditRecordDto audit);
        Task<ServiceResult<object>> UpdateAuditRecord(AuditRecordDto audit);
        Task<ServiceResult<AuditDto>> GetAudit(string auditId, string auditFormId);
        Task<ServiceResult<object>> SaveAudit(AuditDto audit);
        Task<ServiceResult<List<KeyValueDto>>> GetAuditResultTypes();
    }
}
