/*
 * Declares the messaging calls: the lookup lists of communication types, templates for a type id
 * and receiver types. Sending and previewing both take the same CommunicationDto and both answer
 * with a string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;
using ZalleVia.Entities;

namespace ZalleVia.Modules.Communication
{
    public interface ICommunicationService
    {
        Task<ServiceResult<List<KeyValueDto>>> GetCommunicationTypes();

        Task<ServiceResult<List<KeyValueDto>>> GetTemplates(int typeId);

        Task<ServiceResult<List<KeyValueDto>>> GetReceiverTypes();

        Task<ServiceResult<string>> SendEmailSms(CommunicationDto dto);

        Task<ServiceResult<string>> Preview(CommunicationDto dto);
    }
}
