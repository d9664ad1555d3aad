/*
 * Wraps the audit REST endpoints: listing, forms, records, saving answers and result types. Each
 * method builds a fresh ApiCallerBuilder for one route, turns on the fallback and retry policies,
 * and sends a GET or a POST inside Task.Run. GET calls pass api-version 1.1 as an ApiParameter,
 * while POST calls put it in the URL query because the body carries the dto. The class keeps no
 * state, so the calls do not depend on each other or on the order they are made in.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using ZalleVia.Modules.Audit.Models;
using ZalleVia.Utility;

namespace ZalleVia.Modules.Menu
{
    public class AuditService : BaseService, IAuditService
    {
        /// <summary>
        /// page defaults to 0 and is sent as its decimal string, so GetAuditList() and
        /// GetAuditList(0) make the same request.
        /// </summary>
        public Task<ServiceResult<List<AuditListDto>>> GetAuditList(int page = 0)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<AuditListDto>>("api/audit/list")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("page", page.ToString()),
                        new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<List<AuditFormDto>>> GetAuditForms()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<AuditFormDto>>("api/audit/auditFormList")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<AuditFormDto>> GetAuditForm(string qrCodeExternalId)
        {
            return Task.Run(() =>
            {
                // The QR code id is URL-encoded here before it is handed to ApiParameter.
                string url = HttpUtility.UrlEncode(qrCodeExternalId);
                return new ApiCallerBuilder<AuditFormDto>("api/audit/form")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("qrCodeExternalId", url),
                        new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<AuditRecordDto>> GetAuditRecord(string externalId)
        {
            return Task.Run(() =>
            {
                // externalId is placed directly into the route as a path segment.
                return new ApiCallerBuilder<AuditRecordDto>($"api/audit/{externalId}")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<string>> CreateAuditRecord(AuditRecordDto audit)
        {
            return Task.Run(() =>
            {
                // The returned string is what the API sends back for the created record.
                return new ApiCallerBuilder<string>("api/audit?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(audit);
            });
        }

        public Task<ServiceResult<object>> UpdateAuditRecord(AuditRecordDto audit)
        {
            return Task.Run(() =>
            {
                // The caller gets an untyped object result, so only Success and any error in the
                // ServiceResult carry meaning.
                return new ApiCallerBuilder<object>($"api/audit/update?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(audit);
            });
        }

        public Task<ServiceResult<AuditDto>> GetAudit(string externalId, string formExternalId)
        {
            return Task.Run(() =>
            {
                // Both ids form path segments, so the route is the audit id followed by form and
                // then the form id.
                return new ApiCallerBuilder<AuditDto>($"api/audit/{externalId}/form/{formExternalId}")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }

        public Task<ServiceResult<object>> SaveAudit(AuditDto audit)
        {
            return Task.Run(() =>
            {
                // The route takes ExternalId from the posted audit itself. A null audit throws
                // inside Task.Run, so the error comes back as a faulted task and not at the call.
                return new ApiCallerBuilder<object>($"api/audit/auditformquestion/{audit.ExternalId}?api-version=1.1")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .PostAsync(audit);
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetAuditResultTypes()
        {
            return Task.Run(() =>
            {
                // Returns key/value pairs, with no query parameter other than the version.
                return new ApiCallerBuilder<List<KeyValueDto>>($"api/audit/resultList")
                    .UseFallBackPolicy()
                    .UseRetryPolicy()
                    .GetAsync(new ApiParameter("api-version", "1.1"));
            });
        }
    }
}
