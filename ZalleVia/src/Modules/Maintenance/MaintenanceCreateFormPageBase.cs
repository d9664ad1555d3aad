/*
 * Base page for the maintenance create form. It builds a MaintenanceCreateFormPageViewModel from
 * the given Autofac typed parameters and applies the same authority settings as the independent
 * create page: code "MaintenanceOrder", the authority control template, and navigation blocked for
 * TechnicalManager.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.View;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Modules.Menu;
using ZalleVia.Utility;
using Autofac;
using Rg.Plugins.Popup.Extensions;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static SkiaSharp.SKCodec;
namespace ZalleVia.Modules.Maintenance
{
    public class MaintenanceCreateFormPageBase : BaseViewPage
    {
        public MaintenanceCreateFormPageBase(params TypedParameter[] parameters)
        {

            InitViewModel<MaintenanceCreateFormPageViewModel>(parameters);
        }
        public override MenuAuthority[] UnauthorizedTypesForNavigation => new MenuAuthority[] { MenuAuthority.TechnicalManager };

        public override string AuthorityCode => "MaintenanceOrder";
        public override bool UseAuthorityControlTemplate => true;
    }
}
