/*
 * Declares one asynchronous call that returns a page of contacts matching a search text, page 0 by
 * default.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalleVia.Core.Service;

namespace ZalleVia.Modules.Contacts
{
    public interface IContactService
    {
        Task<ServiceResult<List<ContactDto>>> GetContactList(string searchText, int page = 0);
    }
}
