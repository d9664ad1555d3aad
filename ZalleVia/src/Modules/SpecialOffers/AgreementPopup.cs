/*
 * A popup whose content is rebuilt on every appearance from plain, non-bindable properties. Those
 * properties must therefore be set before the popup is shown, and any change made while it is open
 * shows only the next time it appears.
 */
using System.Windows.Input;
using Xamarin.Forms;
using ZalleVia.CustomControls;

namespace ZalleVia.Modules.SpecialOffers
{
    /// <summary>
    /// Shows an agreement text (HTML) under PopupTitle; the button runs Command, which records the
    /// consent and closes the popup.
    /// </summary>
    public class AgreementPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public string PopupTitle { get; set; }
        public string Text { get; set; }
        public string ButtonText { get; set; }
        public ICommand Command { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The text sits in a 300-high ScrollView so a long agreement scrolls inside the card,
            // and TextType.Html renders its markup. Command goes to the button as it is.
            Content = new StackLayout
            {
                Margin = 30,
                Padding = 20,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                Children =
                {
                    new Label { Text = PopupTitle, FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center },
                    new ScrollView { HeightRequest = 300, Content = new Label { Text = Text, TextType = TextType.Html } },
                    new IconableRoundedButton { Text = ButtonText, ButtonCommand = Command, ShowIcon = false, HeightRequest = 45 }
                }
            };
        }
    }
}
