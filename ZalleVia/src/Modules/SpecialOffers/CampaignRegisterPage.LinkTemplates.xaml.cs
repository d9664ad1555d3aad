/*
 * Supplies two data templates that each build a word-wrapped, underlined label inside a tappable
 * grid. Tapping the grid runs a command taken from the page's binding context. The label colour is
 * looked up in the page's resources first, then in the application's.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.SpecialOffers
{
    public partial class CampaignRegisterPage : CampaignRegisterPageBase
    {
        public CampaignRegisterPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each read of this property returns a new DataTemplate, and every view it creates binds
        /// its tap to the privacy-policy command path.
        /// </summary>
        public DataTemplate PrivacyPolicyTemplate => new DataTemplate(() =>
            CreateLinkView(AppResources.CampaignRegisterPage_AyricaliklarimAydinlatmaMetniNiOkudum,
                "BindingContext.ShowPrivacyPolicyPopupCommand"));

        public DataTemplate MailPermissionTemplate => new DataTemplate(() =>
            CreateLinkView(AppResources.CampaignRegisterPage_TicariElektronikIletiAlmayi,
                "BindingContext.ShowMailPermissionPopupCommand"));

        private View CreateLinkView(string text, string commandPath)
        {
            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var tapGesture = new TapGestureRecognizer();
            // The binding source is the page itself, reached through the BindingContext path. This
            // lets the command resolve from the page's view model even when the template's view
            // carries a different binding context.
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commandPath, source: this));
            grid.GestureRecognizers.Add(tapGesture);

            grid.Children.Add(new MediumLabel
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                LineBreakMode = LineBreakMode.WordWrap,
                Text = text,
                TextColor = (Color)GetResource("VelledorColor"),
                TextDecorations = TextDecorations.Underline,
                VerticalOptions = LayoutOptions.Center
            });

            return grid;
        }

        private object GetResource(string key)
        {
            // Page-level entries take priority over application-wide entries with the same key.
            if (Resources.TryGetValue(key, out var value))
                return value;

            return Application.Current.Resources[key];
        }
    }
}
