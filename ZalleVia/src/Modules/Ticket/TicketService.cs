/*
 * Wraps the ticket-related HTTP endpoints behind ITicketService, one method per call, with no
 * state shared between them. Each method builds an ApiCallerBuilder for a relative route, chains
 * UseFallBackPolicy and UseRetryPolicy, and issues either a GET with ApiParameter query values or
 * a POST with a DTO body. Task.Run starts each call on the thread pool, and the returned task
 * completes with the builder's ServiceResult. The fault type lookups nest, each level taking the
 * ids chosen at the levels above.
 */
using ZalleVia.Entities;
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Utility;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using System.Net.Http;

namespace ZalleVia.Modules.Ticket
{
    public class TicketService : BaseService, ITicketService
    {
        /// <summary>
        /// Builds the filter query from only the criteria that are set; isCompleted and page are
        /// always sent, and bool.ToString writes them as True or False.
        /// </summary>
        public Task<ServiceResult<List<TicketListDto>>> GetFilteredTickets(DateTime? startDate, DateTime? endDate,
            string personnelExternalId, string blockExternalId, string apartmentExternalId, int status, bool isCompleted, int page)
        {
            return Task.Run(() =>
            {
                List<ApiParameter> parameters = new List<ApiParameter>()
                {
                    new ApiParameter("isCompleted", isCompleted.ToString()),
                    new ApiParameter("page", page.ToString()),
                };

                // Both dates are optional, and a null start or end sends no bound for that side.
                if (startDate.HasValue)
                {
                    parameters.Add(new ApiParameter("startDate", startDate.Value.ToUniversalTimeString()));
                }

                if (endDate.HasValue)
                {
                    parameters.Add(new ApiParameter("endDate", endDate.Value.ToUniversalTimeString()));
                }

                // blockExternalId is added unconditionally, even when null or empty, unlike the
                // apartment and personnel filters below.
                parameters.Add(new ApiParameter("blockExternalId", blockExternalId));
                // An empty string and the text of Guid.Empty both mean no apartment filter, so the
                // parameter is left out; personnel follows the same rule.
                if (!String.IsNullOrEmpty(apartmentExternalId) && apartmentExternalId != Guid.Empty.ToString())
                {
                    parameters.Add(new ApiParameter("apartmentExternalId", apartmentExternalId));
                }
                if (!String.IsNullOrEmpty(personnelExternalId) && personnelExternalId != Guid.Empty.ToString())
                {
                    parameters.Add(new ApiParameter("personnelExternalId", personnelExternalId));
                }
                // Zero means no status filter and sends nothing. Example: status 3, page 2,
                // isCompleted false and no dates or ids gives isCompleted=False, page=2,
                // blockExternalId, status=3, api-version=1.1, in that order.
                if (status != 0)
                {
                    parameters.Add(new ApiParameter("status", status.ToString()));
                }
                parameters.Add(new ApiParameter("api-version", "1.1"));

                return new ApiCallerBuilder<List<TicketListDto>>("api/ticket/filter")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(parameters.ToArray());
            });

        }
        /// <summary>
        /// page defaults to 0 and is sent as text alongside api-version 1.1.
        /// </summary>
        public Task<ServiceResult<List<TicketListDto>>> GetNotAssignedTickets(int page = 0)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<TicketListDto>>("api/ticket/getnotassigned")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("page", page.ToString()), new ApiParameter("api-version", "1.1"));
            });

        }
        /// <summary>
        /// The completed and uncompleted lookups both use api-version 1.2 but return different
        /// types: TicketDto here, and TicketDetailDto for an open ticket, the same type
        /// UpdateTicket posts.
        /// </summary>
        public Task<ServiceResult<TicketDto>> GetCompletedTicket(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<TicketDto>("api/ticket/completed")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("externalId", externalId), new ApiParameter("api-version", "1.2"));
            });

        }

        public Task<ServiceResult<TicketDetailDto>> GetUnCompletedTicket(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<TicketDetailDto>("api/ticket/uncompleted")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("externalId", externalId), new ApiParameter("api-version", "1.2"));
            });

        }
        /// <summary>
        /// On POST routes the version is written into the route string rather than passed as an
        /// ApiParameter, and the DTO is the request body.
        /// </summary>
        public Task<ServiceResult<TicketDto>> UpdateTicket(TicketDetailDto dto)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<TicketDto>("api/ticket/update/v2?api-version=1.2")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .PostAsync(dto);
            });
        }
        /// <summary>
        /// Creates from a TicketCreateDto and, like UpdateTicket, posts to a v2 route at version
        /// 1.2 and gets back a TicketDto.
        /// </summary>
        public Task<ServiceResult<TicketDto>> SaveTicket(TicketCreateDto dto)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<TicketDto>("api/ticket/create/v2?api-version=1.2")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .PostAsync(dto);
            });
        }

        public Task<ServiceResult<List<KeyValueDto>>> GetDepartments()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/ticket/departments")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("api-version", "1.1"));
            });

        }
        public Task<ServiceResult<List<KeyValueDto>>> GetApartments(string externalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/ticket/apartments")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("externalId", externalId), new ApiParameter("api-version", "1.1"));
            });

        }

        /// <summary>
        /// GetSections and GetTicketTypes send no query parameters at all, not even api-version.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetSections()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/ticket/sections")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync();
            });

        }

        public Task<ServiceResult<List<KeyValueDto>>> GetTicketTypes()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/ticket/types")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync();
            });

        }
        public Task<ServiceResult<List<KeyValueDto>>> GetTicketStatus()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>("api/ticket/status")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("api-version", "1.1"));
            });

        }

        /// <summary>
        /// Returns ServiceResult&lt;object&gt;, so no typed data comes back; the send view model
        /// checks only Success.
        /// </summary>
        public Task<ServiceResult<object>> SendMessage(TicketSendMessageDto sendMessage)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("api/ticket/message?api-version=1.1")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .PostAsync(sendMessage);
            });

        }
        /// <summary>
        /// The ticket id goes out as the externalId query value, and the result is the thread that
        /// TicketSendMessageViewModel displays.
        /// </summary>
        public Task<ServiceResult<TicketMessagesDto>> GetMessages(string ticketExternalId)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<TicketMessagesDto>("api/ticket/messages")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("externalId", ticketExternalId), new ApiParameter("api-version", "1.1"));
            });

        }
        /// <summary>
        /// Posts a NoteCreateDto to the note route; like SendMessage, it returns no typed data.
        /// </summary>
        public Task<ServiceResult<object>> SendTicketNoteDto(NoteCreateDto dto)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<object>("api/ticket/note?api-version=1.1")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .PostAsync(dto);
            });

        }


        /// <summary>
        /// Queries the site blocks route from this service; searchText is passed as given and page
        /// defaults to 0.
        /// </summary>
        public Task<ServiceResult<List<BlockDto>>> GetBlocks(string searchText, int page = 0)
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<BlockDto>>($"api/site/blocks")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync(new ApiParameter("searchText", searchText),
                             new ApiParameter("page", page.ToString()),
                   new ApiParameter("api-version", "1.1"));
            });


        }
        /// <summary>
        /// The fault lookups form three levels: types here, then sub-types for a chosen type, then
        /// second sub-types for a type and sub-type pair.
        /// </summary>
        public Task<ServiceResult<List<KeyValueDto>>> GetFaultTypes()
        {
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<KeyValueDto>>($"api/ticket/faultTypes")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync();
            });


        }

        public Task<ServiceResult<List<KeyValueDto>>> GetSubFaultTypes(string faultTypeExternalId)
        {
            return Task.Run(() =>
            {
                // The parent id is part of the route path rather than a query parameter, and no
                // api-version is sent.
                return new ApiCallerBuilder<List<KeyValueDto>>($"api/ticket/faultSubTypes/{faultTypeExternalId}")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync();
            });


        }

        public Task<ServiceResult<List<KeyValueDto>>> GetSecondSubFaultTypes(string faultTypeExternalId, string subFaultTypeExternalId)
        {
            return Task.Run(() =>
            {
                // Both ids are path segments, type first and sub-type second, so swapping the
                // arguments requests a different route.
                return new ApiCallerBuilder<List<KeyValueDto>>($"api/ticket/faultSecondSubTypes/{faultTypeExternalId}/{subFaultTypeExternalId}")
                   .UseFallBackPolicy()
                   .UseRetryPolicy()
                   .GetAsync();
            });


        }
    }
}
