/*
 * Builds a DataTemplate whose every instance is a grid holding one vertically centred MediumLabel
 * showing a localized resource string.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Visitors
{
    public partial class VisitorDetailPage : VisitorDetailPageBase
    {
        private DataTemplate CreateBannedPersonTemplate()
        {
            // The factory lambda runs on each instantiation, so every use gets its own grid and
            // label rather than shared views.
            return new DataTemplate(() =>
            {
                // FillAndExpand lets the grid take spare vertical space, so the centred label sits
                // midway.
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand
                };

                var label = new MediumLabel
                {
                    FontSize = 14,
                    Text = AppResources.NewVisitorPage_YasakliKisi,
                    VerticalOptions = LayoutOptions.Center
                };

                grid.Children.Add(label);
                return grid;
            });
        }
    }
}
