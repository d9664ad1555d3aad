/*
 * Declares one asynchronous lookup that returns the apartments for a block external id.
 */
using ZalleVia.Core.Service;
using ZalleVia.Modules.Persons.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.SearchModals
{
    public interface ISearchApartmentService
    {
        Task<ServiceResult<List<SearchApartmentDto>>> GetApartments(string blockExternalId);
    }
}
