/*
 * Rebuilds the popup's content on every appearance from properties set beforehand. The SVG is
 * added only when SvgName is non-empty, the indicator only when HasAnimation is true, and the
 * button only when Command is set. The tag subscription starts only after the content is in place.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.CustomControls;

namespace ZalleVia.Templates.Popups
{
    /// <summary>
    /// The NFC pairing popups. Subscribe runs when the popup appears and Unsubscribe when it goes,
    /// so the tag reader listens only while it is shown. HasAnimation shows a running indicator.
    /// </summary>
    public class NfcInformationPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public string Header { get; set; }
        public string Description { get; set; }
        public string ButtonText { get; set; }
        public string SvgName { get; set; }
        public bool HasAnimation { get; set; }
        public ICommand Command { get; set; }
        public Func<Task> Subscribe { get; set; }
        public Func<Task> Unsubscribe { get; set; }

        /// <summary>
        /// async void: the popup framework does not wait for Subscribe to finish before carrying
        /// on.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var layout = new StackLayout { Margin = 30, Padding = 20, Spacing = 10, BackgroundColor = Color.White, VerticalOptions = LayoutOptions.Center };
            if (!string.IsNullOrEmpty(SvgName))
                layout.Children.Add(new SvgView { Image = SvgName, IsDefaultColor = true, SvgHeight = 50, SvgWidth = 50, HorizontalOptions = LayoutOptions.Center });
            if (HasAnimation)
                layout.Children.Add(new ActivityIndicator { IsRunning = true });
            layout.Children.Add(new Label { Text = Header, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center });
            layout.Children.Add(new Label { Text = Description, HorizontalTextAlignment = TextAlignment.Center });
            // With Command null, ButtonText goes unused and the popup shows no button.
            if (Command != null)
                layout.Children.Add(new IconableRoundedButton { Text = ButtonText, ButtonCommand = Command, ShowIcon = false, HeightRequest = 45 });
            Content = layout;

            // Content is already assigned here, so the popup is drawn while Subscribe starts. A
            // null Subscribe is skipped.
            if (Subscribe != null)
                await Subscribe();
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            // Runs after the base call. If Unsubscribe is null, whatever Subscribe set up is left
            // in place.
            if (Unsubscribe != null)
                await Unsubscribe();
        }
    }
}
