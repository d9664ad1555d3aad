/*
 * Wraps the person-related HTTP endpoints in task-returning calls, one per operation, each built
 * through ApiCallerBuilder with a fallback policy and then a retry policy before the GET or POST
 * is issued. Filters and identifiers go out either as ApiParameter pairs or spliced into the route
 * or query string, and every call pins an api-version: 1.2 for the two list queries and 1.1 for
 * the rest. Approving and removing a pending person share one endpoint and differ only in the Type
 * value written onto the request object.
 */
using ZalleVia.Core.Service;
using ZalleVia.Helper;
using ZalleVia.Modules.Persons.Models;
using ZalleVia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Persons
{
    public class PersonService : Core.Service.BaseService, IPersonService
    {
        /// <summary>
        /// Each filter is sent as a query parameter, with the booleans turned into "True" or
        /// "False" by bool.ToString. Task.Run given an async lambda returns the inner task, so
        /// callers await the HTTP result itself.
        /// </summary>
        public Task<ServiceResult<List<PersonListDto>>> GetPersonList(string searchText, int page = 0, bool isPending = false, bool onlyHasApartmentProfile = false, bool onlyNotConnected = false, bool hasEmail = false, bool hasPhone = false)
        {
            return Task.Run(()=>new ApiCallerBuilder<List<PersonListDto>>("api/person/list").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("searchText", searchText), new ApiParameter("page", page.ToString()), new ApiParameter("isPending", isPending.ToString()),
                new ApiParameter("onlyHasApartmentProfile", onlyHasApartmentProfile.ToString()),
                new ApiParameter("onlyNotConnected", onlyNotConnected.ToString()),
                new ApiParameter("hasEmail", hasEmail.ToString()),
                new ApiParameter("hasPhone", hasPhone.ToString()), new ApiParameter("api-version", "1.2")));
        }

        /// <summary>
        /// Same parameters and version as GetPersonList, sent to the ticket route instead of the
        /// person list route.
        /// </summary>
        public Task<ServiceResult<List<PersonListDto>>> GetPersonsAndPersonnels(string searchText, int page = 0, bool isPending = false, bool onlyHasApartmentProfile = false, bool onlyNotConnected = false, bool hasEmail = false, bool hasPhone = false)
        {
            return Task.Run(() => new ApiCallerBuilder<List<PersonListDto>>("api/ticket/person").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("searchText", searchText), new ApiParameter("page", page.ToString()), new ApiParameter("isPending", isPending.ToString()),
                new ApiParameter("onlyHasApartmentProfile", onlyHasApartmentProfile.ToString()),
                new ApiParameter("onlyNotConnected", onlyNotConnected.ToString()),
                new ApiParameter("hasEmail", hasEmail.ToString()),
                new ApiParameter("hasPhone", hasPhone.ToString()), new ApiParameter("api-version", "1.2")));
        }


        public Task<ServiceResult<PersonDto>> GetPersonDetail(string profileExternalId)
        {
            // The id is concatenated into the path without escaping, so "abc" requests
            // api/person/abc and the id must already be URL-safe.
            return Task.Run(()=>new ApiCallerBuilder<PersonDto>("api/person/" + profileExternalId).UseFallBackPolicy().UseRetryPolicy().GetAsync());
        }

        public Task<ServiceResult<AccountStatementPdfDto>> GetStatementPdf(DateTime? startDate, DateTime? endDate, string profileExternalId)
        {
            // A date is converted with ToUniversalTimeString only when present; a null date is
            // passed to ApiParameter as null.
            return Task.Run(() => new ApiCallerBuilder<AccountStatementPdfDto>("api/person/statementUrl").UseFallBackPolicy().UseRetryPolicy().GetAsync(
              new ApiParameter("profileExternalId", profileExternalId),
               new ApiParameter("startDate", startDate?.ToUniversalTimeString()),
              new ApiParameter("endDate", endDate?.ToUniversalTimeString()),
              new ApiParameter("api-version", "1.1")
                ));
        }
        public Task<ServiceResult<string>> GetPaymentLink(string profileExternalId, bool isPos)
        {
            return Task.Run(()=>new ApiCallerBuilder<string>("api/person/paymentLink").UseFallBackPolicy().UseRetryPolicy().GetAsync(new ApiParameter("profileExternalId", profileExternalId),
                new ApiParameter("isPos", isPos.ToString()), new ApiParameter("api-version", "1.1")));
        }

        public Task<ServiceResult<object>> SendStatement(string email, string profileExternalId, DateTime? startDate, DateTime? endDate)
        {
            // The query string is assembled by hand, so a null startDate leaves an empty value, as
            // in "startDate=&endDate=...". The email and id travel in the POST body instead.
            return Task.Run(()=>new ApiCallerBuilder<object>("api/person/sendstatement?startDate=" + startDate?.ToUniversalTimeString() + "&endDate=" +endDate?.ToUniversalTimeString() + "&api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PostAsync(new SendStatementDto() { ProfileExternalId = profileExternalId, Email = email }));
        }
        public Task<ServiceResult<object>> SendInvitation(string information, bool updateUserInformation, string profileExternalId)
        {
            // The anonymous object's property names come from the parameter names, so renaming a
            // parameter changes the body the server receives.
            return Task.Run(()=>new ApiCallerBuilder<object>("api/person/sendinvite?api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PostAsync(new { information, updateUserInformation, profileExternalId }));
        }
        public Task<ServiceResult<object>> ApproveUser(PersonApproveDto dto)
        {
            return Task.Run(()=>
            {
                // Type 1 marks the request as an approval; the caller's dto is changed in place
                // and still carries 1 after the call.
                dto.Type = 1;
                return new ApiCallerBuilder<object>("api/person/pending?api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PostAsync(dto);
            });
        }

        public Task<ServiceResult<object>> DisconnectUser(string profileExternalId)
        {
            return Task.Run(()=>
            {
                // The bare id string is the whole POST body.
                return new ApiCallerBuilder<object>("api/person/disconnect?api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PostAsync(profileExternalId);
            });
        }
        public Task<ServiceResult<object>> RemoveUser(PersonApproveDto dto)
        {
            return Task.Run(() =>
            {
                // Type 0 turns the same pending endpoint into a removal; as in ApproveUser, the
                // write lands on the caller's object.
                dto.Type = 0;
                return new ApiCallerBuilder<object>("api/person/pending?api-version=1.1").UseFallBackPolicy().UseRetryPolicy().PostAsync(dto);
            });
        }
    }
}
