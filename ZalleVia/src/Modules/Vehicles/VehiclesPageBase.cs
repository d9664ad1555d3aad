/*
 * Page base that builds VehiclesViewModel from the given Autofac parameters and uses the
 * "VehicleList" authority code without the authority control template.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using ZalleVia.Modules.Vehicles.Models;

namespace ZalleVia.Modules.Vehicles
{
    public class VehiclesPageBase : BaseViewPage
    {
        public VehiclesPageBase(params Autofac.TypedParameter[] parameters) : base()
        {
            InitViewModel<VehiclesViewModel>(parameters);
        }

        /// <summary>
        /// Each read builds a new one-element array holding the enum's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation { get => new MenuAuthority[1]; }

        public override string AuthorityCode => "VehicleList";
        public override bool UseAuthorityControlTemplate => false;
    }

}
