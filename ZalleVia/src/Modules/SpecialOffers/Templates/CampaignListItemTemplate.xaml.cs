/*
 * Code-behind for the campaign list item view; the constructor only loads its XAML layout, which
 * is compiled at build time.
 */
using FFImageLoading.Transformations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SpecialOffers.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CampaignListItemTemplate : ContentView
    {
        public CampaignListItemTemplate()
        {
            InitializeComponent();
        }
    }
}
