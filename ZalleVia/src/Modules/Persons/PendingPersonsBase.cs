/*
 * Page base that binds a PendingPersonsViewModel when constructed and declares its authority code,
 * its use of the authority control template, and its menu restriction.
 */
using Autofac;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.Persons
{
    public class PendingPersonsBase : BaseViewPage
    {
        public PendingPersonsBase() : base()
        {
            this.InitViewModel<PendingPersonsViewModel>();
        }

        /// <summary>
        /// The expression body builds a new array on every read.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.Settings };
        public override string AuthorityCode => "PendingPersonList";
        public override bool UseAuthorityControlTemplate => true;
    }
}
