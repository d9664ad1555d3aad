/*
 * Builds a NewMeterReadingViewModel from the Autofac parameters it is given and declares the
 * page's authority settings.
 */
using Autofac;
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;

namespace ZalleVia.Modules.MeterReadings
{
    public class NewMeterReadingPageBase : BaseViewPage
    {
        public NewMeterReadingPageBase(params TypedParameter[] parameters)
        {
            InitViewModel<NewMeterReadingViewModel>(parameters);
        }

        public override string AuthorityCode => "MeterReadings";

        /// <summary>
        /// A one-element array whose only entry is left at its type's default value.
        /// </summary>
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[1];

        public override bool UseAuthorityControlTemplate => false;
    }
}
