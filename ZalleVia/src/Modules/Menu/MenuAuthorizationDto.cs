/*
 * Carries one menu's server-side authorization, which MenuViewModel matches to its catalog by
 * MenuCode and reads PackageInfo from.
 */
namespace ZalleVia.Modules.Menu
{
    public class MenuAuthorizationDto
    {
        #region Properties

        public string MenuExternalId { get; set; }

        public string MenuCode { get; set; }

        public int BadgeCount { get; set; }

        public MenuAuthority MenuAuthority { get; set; }

        public PackageInfo PackageInfo { get; set; }

        #endregion Properties
    }
}
