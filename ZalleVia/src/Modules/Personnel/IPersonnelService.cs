/*
 * Declares asynchronous personnel queries: searched, paged lists of personnel and of unauthorized
 * personnel, an unpaged tour personnel list, and a single person by external id.
 */
using ZalleVia.Core.Service;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Personnel
{
    public interface IPersonnelService
    {
        Task<ServiceResult<List<PersonnelDto>>> GetPersonnels(string searchText, int page = 0);
        Task<ServiceResult<List<PersonnelDto>>> GetUnAuthorizedPersonnels(string searchText, int page = 0);
        Task<ServiceResult<List<PersonnelDto>>> GetTourPersonnels();
        Task<ServiceResult<PersonnelDto>> GetPersonnel(string externalId);
    }
}
