/*
 * Wraps the communication endpoints of a remote API: three GET calls return key/value lists
 * (communication types, templates for one type, receiver types), and two POST calls send or
 * preview a CommunicationDto. Each method builds an ApiCallerBuilder for one route, chains the
 * fallback and retry policy calls, and starts the request inside Task.Run. Task.Run unwraps the
 * inner task, so callers await the ServiceResult itself. The methods share no state and can be
 * called in any order.
 */
using ZalleVia.Core.Service;
using ZalleVia.Entities;
using ZalleVia.Helper;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Communication
{
    public class CommunicationService : BaseService, ICommunicationService
    {
        public Task<ServiceResult<List<KeyValueDto>>> GetCommunicationTypes()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>
                   ("api/communication/types", null)
                 .UseFallBackPolicy()
                 .UseRetryPolicy()
                 .GetAsync();

            });
        }
        public Task<ServiceResult<List<KeyValueDto>>> GetTemplates(int typeId)
        {
            return Task.Run(() =>
            {
                // The type id and api-version go to GetAsync as ApiParameter values, whereas send
                // and preview put api-version 1.1 in the route string.
                return new ApiCallerBuilder<List<KeyValueDto>>
                   ("api/communication/templates", null)
                 .UseFallBackPolicy()
                 .UseRetryPolicy()
                 .GetAsync(new ApiParameter("type", typeId.ToString()), new ApiParameter("api-version", "1.1"));

            });
        }
        public Task<ServiceResult<List<KeyValueDto>>> GetReceiverTypes()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>
                   ("api/communication/receivertypes", null)
                 .UseFallBackPolicy()
                 .UseRetryPolicy()
                 .GetAsync();

            });
        }
        public Task<ServiceResult<string>> SendEmailSms(CommunicationDto dto)
        {

            // Null external ids are replaced on the caller's own dto with the string form of
            // Guid.Empty before posting; values already set, even empty strings, pass through
            // unchanged.
            if (dto.PersonnelExternalId == null)
                dto.PersonnelExternalId = Guid.Empty.ToString();
            if (dto.ProfileExternalId == null)
                dto.ProfileExternalId = Guid.Empty.ToString();

            return Task.Run(() =>
            {
                return new ApiCallerBuilder<string>
                    ($"api/communication/send?api-version=1.1"
                     , null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(dto);
            });
        }
        public Task<ServiceResult<string>> Preview(CommunicationDto dto)
        {
            // Same null handling as SendEmailSms, so both routes receive the same payload shape.
            if (dto.PersonnelExternalId == null)
                dto.PersonnelExternalId = Guid.Empty.ToString();
            if (dto.ProfileExternalId == null)
                dto.ProfileExternalId = Guid.Empty.ToString();
            
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<string>
                    ($"api/communication/preview?api-version=1.1"
                     , null)
                .UseFallBackPolicy()
                .UseRetryPolicy()
                .PostAsync(dto);
            });
        }
    }
}
