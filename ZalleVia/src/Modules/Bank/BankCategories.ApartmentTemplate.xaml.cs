namespace ZalleVia.Modules.Bank
{
    using Xamarin.Forms;
    using ZalleVia.CustomControls;
    
    public partial class BankCategories {
        
        private global::ZalleVia.Modules.Bank.BankCategoriesBase BankCategoriesRoot;

        /// <summary>
        /// Builds a new, non-clickable card each time the template creates a cell. Border and fill
        /// use the same gray.
        /// </summary>
        private DataTemplate CreateApartmentTemplate() {
            return new DataTemplate(() => {
                var card = new RoundedRectangle();
                card.SetValue(RoundedRectangle.BorderColorProperty, Color.FromHex("#D8D8D8"));
                card.SetValue(RoundedRectangle.BorderRadiusProperty, new Thickness(5, 5, 5, 5));
                card.SetValue(RoundedRectangle.FillColorProperty, Color.FromHex("#D8D8D8"));
                card.FillRectangle = true;
                card.IsClickable = false;
                card.SetValue(RoundedRectangle.RectangleTypeProperty, RectangleTypes.Custom);

                var row = new StackLayout {
                    Padding = new Thickness(10, 5),
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0
                };

                var textStack = new StackLayout {
                    VerticalOptions = LayoutOptions.Center
                };

                var nameLabel = new MediumLabel();
                nameLabel.SetBinding(Label.TextProperty, "ApartmentName");
                textStack.Children.Add(nameLabel);

                var totalLabel = new SmallLabel();
                totalLabel.SetBinding(Label.TextProperty, "ApartmentTotal");
                textStack.Children.Add(totalLabel);

                row.Children.Add(textStack);

                var arrow = new SvgView();
                arrow.SetValue(View.HorizontalOptionsProperty, LayoutOptions.EndAndExpand);
                arrow.SetValue(SvgView.ImageProperty, "DownArrow.svg");
                // Looked up once per created cell. A null result leaves the arrow without a style.
                arrow.Style = FindStyleResource("svgStyle");
                arrow.StyleId = "svgArrow";
                arrow.SetValue(SvgView.SvgHeightProperty, 10);
                arrow.SetValue(SvgView.SvgWidthProperty, 10);
                arrow.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
                row.Children.Add(arrow);

                card.InnerContent = row;
                return card;
            });
        }

        /// <summary>
        /// Page resources are checked before application resources, so a page style overrides a
        /// shared one. A value under the key that is not a Style is skipped.
        /// </summary>
        private Style FindStyleResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var local) && local is Style localStyle)
                return localStyle;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var shared) && shared is Style sharedStyle)
                return sharedStyle;
            return null;
        }
    }
}
