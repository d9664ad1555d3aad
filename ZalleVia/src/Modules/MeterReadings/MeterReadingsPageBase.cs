/*
 * Defines the base page for meter readings, which builds its view model in the constructor and
 * overrides the base page's authority settings.
 */
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;

namespace ZalleVia.Modules.MeterReadings
{
    public class MeterReadingsPageBase : BaseViewPage
    {
        public MeterReadingsPageBase(params Autofac.TypedParameter[] parameters) : base()
        {
            this.InitViewModel<MeterReadingsViewModel>(parameters);
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation
        {
            get
            {
                // Returns a one-element array holding MenuAuthority's default value, created anew
                // on each get.
                return new MenuAuthority[1];
            }
        }

        public override string AuthorityCode
        {
            get
            {
                return "MeterReadings";
            }
        }

        public override bool UseAuthorityControlTemplate
        {
            get { return false; }
        }
    }
}
