/*
 * Declares asynchronous ticket operations: paged list queries, single-ticket lookups, KeyValueDto
 * lookup lists, saving and updating, messages, notes, blocks and a three-level fault type chain,
 * each wrapping its payload in ServiceResult.
 */
namespace ZalleVia.Modules.Ticket
{
    using ZalleVia.Core.Service;
    using ZalleVia.Entities;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface ITicketService
    {
        Task<ServiceResult<List<TicketListDto>>> GetNotAssignedTickets(int page = 0);
        /// <summary>
        /// Every filter is positional; only the dates are nullable, and page has no default, unlike
        /// GetNotAssignedTickets.
        /// </summary>
        Task<ServiceResult<List<TicketListDto>>> GetFilteredTickets(DateTime? startDate, DateTime? endDate, string personnelExternalId, string blockExternalId, string apartmentExternalId, int status, bool isCompleted, int page);
        Task<ServiceResult<TicketDto>> GetCompletedTicket(string externalId);
        /// <summary>
        /// Returns TicketDetailDto, the same type UpdateTicket accepts, while completed tickets
        /// come back as TicketDto.
        /// </summary>
        Task<ServiceResult<TicketDetailDto>> GetUnCompletedTicket(string externalId);

        Task<ServiceResult<List<KeyValueDto>>> GetTicketTypes();
        Task<ServiceResult<List<KeyValueDto>>> GetTicketStatus();
        Task<ServiceResult<List<KeyValueDto>>> GetApartments(string externalId);
        Task<ServiceResult<List<KeyValueDto>>> GetDepartments();
        Task<ServiceResult<List<KeyValueDto>>> GetSections();

        Task<ServiceResult<TicketDto>> SaveTicket(TicketCreateDto dto);
        Task<ServiceResult<TicketDto>> UpdateTicket(TicketDetailDto dto);

        Task<ServiceResult<object>> SendMessage(TicketSendMessageDto sendMessage);
        Task<ServiceResult<TicketMessagesDto>> GetMessages(string ticketExternalId);

        Task<ServiceResult<object>> SendTicketNoteDto(NoteCreateDto dto);

        Task<ServiceResult<List<BlockDto>>> GetBlocks(string searchText, int page = 0);

        Task<ServiceResult<List<KeyValueDto>>> GetFaultTypes();
        Task<ServiceResult<List<KeyValueDto>>> GetSubFaultTypes(string faultTypeExternalId);
        /// <summary>
        /// Takes both parent external ids, so this level follows the chosen fault type and
        /// sub-fault type.
        /// </summary>
        Task<ServiceResult<List<KeyValueDto>>> GetSecondSubFaultTypes(string faultTypeExternalId, string subFaultTypeExternalId);
    }
}
