using ZalleVia.Core.Service;
using ZalleVia.Entities;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalleVia.Modules.Menu
{
    public interface IMenuService
    {
        /// <summary>
        /// forceRefresh defaults to false, so plain calls do not force a refresh.
        /// </summary>
        Task<ServiceResult<List<MenuAuthorizationDto>>> GetMenuAuthorizations(bool forceRefresh = false);
        Task<ServiceResult<SecurityGroupDto>> GetPermission();
    }

    /// <summary>
    /// UnAuthority is 0, so an unset value reads as UnAuthority. The server sends only 0 to 3;
    /// the names after them are listed by some pages and match no user's authority.
    /// </summary>
    public enum MenuAuthority
    {
        UnAuthority = 0,
        Full = 1,
        OnlyRead = 2,
        ReadAndInsert = 3,
        TechnicalManager, VisitorRead, NeedTwoFactorSetup, FullAccess, Tenant, Ticket, Settings, Read,
        Anonymous, Violation, Student, Resident, NotAllowed, Navigate, CollectionEntryAdd, Worker
    }
}
