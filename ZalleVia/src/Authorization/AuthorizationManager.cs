using System.Linq;
using System.Threading.Tasks;
using Autofac;
using ZalleVia.IOC;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Authorization
{
    /// <summary>
    /// Access by menu code, read from the menu authorizations that IMenuService keeps cached. A
    /// code missing from the list, or a failed call, reads as UnAuthority; an empty code is a page
    /// open to everyone.
    /// </summary>
    public static class AuthorizationManager
    {
        /// <summary>
        /// insert: Full or ReadAndInsert; update: Full only.
        /// </summary>
        public static async Task<(bool insert, bool update, MenuAuthority authority)> GetInsertUpdateAccesses(string authorityCode)
        {
            var authority = await GetAuthority(authorityCode);
            return (authority == MenuAuthority.Full || authority == MenuAuthority.ReadAndInsert, authority == MenuAuthority.Full, authority);
        }

        public static async Task<bool> HasAuthorizationForNavigation(MenuAuthority[] unauthorizedTypes, string authorityCode)
        {
            return string.IsNullOrEmpty(authorityCode) || !unauthorizedTypes.Contains(await GetAuthority(authorityCode));
        }

        private static async Task<MenuAuthority> GetAuthority(string authorityCode)
        {
            var result = await AppContainer.Instance.Resolve<IMenuService>().GetMenuAuthorizations();
            var menu = result != null && result.Success ? result.Data?.FirstOrDefault(x => x.MenuCode == authorityCode) : null;
            return menu?.MenuAuthority ?? MenuAuthority.UnAuthority;
        }
    }

    /// <summary>
    /// Menu codes checked for actions rather than pages.
    /// </summary>
    public static class Authority
    {
        public const string Communication = "Communication";
    }
}
