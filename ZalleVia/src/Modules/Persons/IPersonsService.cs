/*
 * Declares asynchronous person operations, each returning its payload in a ServiceResult wrapped
 * in a Task. They cover searched, paged person lists with optional filters and detail lookup. They
 * also handle statement PDFs, sending a statement to an email, payment links, invitations,
 * approval, disconnection and removal. Most calls are keyed by profile external id or a
 * PersonApproveDto. CommunicationType lists the channel kinds, with None at 0.
 */
using ZalleVia.Core.Service;
using ZalleVia.Modules.Persons.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Persons
{
    public interface IPersonService
    {
        /// <summary>
        /// Every filter flag defaults to false and page to 0, so only searchText must be given.
        /// </summary>
        Task<ServiceResult<List<PersonListDto>>> GetPersonList(string searchText, int page = 0, bool isPending = false, bool onlyHasApartmentProfile = false, bool onlyNotConnected = false, bool hasEmail = false, bool hasPhone = false);
        /// <summary>
        /// Takes the same parameters as GetPersonList and returns the same PersonListDto list type.
        /// </summary>
        Task<ServiceResult<List<PersonListDto>>> GetPersonsAndPersonnels(string searchText, int page = 0, bool isPending = false, bool onlyHasApartmentProfile = false, bool onlyNotConnected = false, bool hasEmail = false, bool hasPhone = false);
        Task<ServiceResult<PersonDto>> GetPersonDetail(string profileExternalId);
        Task<ServiceResult<AccountStatementPdfDto>> GetStatementPdf(DateTime? startDate, DateTime? endDate, string profileExternalId);
        Task<ServiceResult<string>> GetPaymentLink(string profileExternalId, bool isPos);
        Task<ServiceResult<object>> SendStatement(string email, string profileExternalId, DateTime? startDate, DateTime? endDate);
        Task<ServiceResult<object>> SendInvitation(string information, bool updateUserInformation, string profileExternalId);
        /// <summary>
        /// ApproveUser and RemoveUser share PersonApproveDto, while DisconnectUser needs only the
        /// profile external id.
        /// </summary>
        Task<ServiceResult<object>> ApproveUser(PersonApproveDto dto);
        Task<ServiceResult<object>> DisconnectUser(string profileExternalId);
        Task<ServiceResult<object>> RemoveUser(PersonApproveDto dto);
    }

    public enum CommunicationType
    {
        None = 0,
        Sms = 1,
        Email = 2
    }
}
