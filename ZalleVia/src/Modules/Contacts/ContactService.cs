/*
 * Fetches one page of contacts from the api/contact endpoint.
 */
using System.Collections.Generic;
using ZalleVia.Core.Service;
using System.Threading.Tasks;
using ZalleVia.Helper;

namespace ZalleVia.Modules.Contacts
{
    public class ContactService : BaseService, IContactService
    {

        public Task<ServiceResult<List<ContactDto>>> GetContactList(string searchText, int page = 0)
        {
            // The GET sends searchText, the page number as a string and api-version 1.1, with
            // fallback and retry policies applied; Task.Run starts the builder call on the thread
            // pool.
            return Task.Run(() =>
            {
                return new ApiCallerBuilder<List<ContactDto>>("api/contact")
                                                  .UseFallBackPolicy()
                                                  .UseRetryPolicy()
                                                  .GetAsync(
                                                      new ApiParameter("searchText", searchText),
                                                      new ApiParameter("page", page.ToString()),
                                                      new ApiParameter("api-version", "1.1"));
            });
        }
    }
}
