using Autofac;
using System;
using Xamarin.Forms;
using ZalleVia.Core.View;
using ZalleVia.Globalization;

namespace ZalleVia.Modules.Menu
{
    /// <summary>
    /// Shown in place of a menu page whose package is not purchased; it offers no way into that
    /// page.
    /// </summary>
    public class MenuOffPage : BaseViewPage
    {
        public MenuOffPage(Type pageType)
        {
            InitViewModel<MenuOffPageViewModel>(new TypedParameter(typeof(Type), pageType));
            Content = new Label
            {
                Margin = 20,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = AppResources.BaseViewModel_YetkinizBulunmamaktadir
            };
        }

        public override MenuAuthority[] UnauthorizedTypesForNavigation => null;
        public override string AuthorityCode => string.Empty;
        public override bool UseAuthorityControlTemplate => false;
    }
}
