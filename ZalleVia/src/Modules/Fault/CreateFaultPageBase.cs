/*
 * Base page for creating a fault, which resolves CreateFaultPageViewModel with the supplied
 * Autofac parameters and declares the authority code and template settings the base page checks.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using Autofac;

namespace ZalleVia.Modules.Fault
{
    public class CreateFaultPageBase : BaseViewPage
    {
        public CreateFaultPageBase(params TypedParameter[] parameters)
        {
            this.InitViewModel<CreateFaultPageViewModel>(parameters);
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override string AuthorityCode => "FaultRecord";

        public override bool UseAuthorityControlTemplate => true;
    }
}
