/*
 * Builds the row template for the debit's expense list, one row per expense item. The name sits in
 * a star-width column and is tail-truncated, while the amount and a trash icon share an auto-width
 * column on the right. Tapping the row or the icon runs a command on the page view model, reached
 * through the element named "DebitDetailRoot", and passes the tapped expense item.
 */
using Xamarin.Forms;

namespace ZalleVia.Modules.Debit
{
    public partial class DebitDetailView
    {
        /// <summary>
        /// The lambda runs once per created row, so each row gets its own controls and recognizers,
        /// and the lookup by name happens when the row is created.
        /// </summary>
        private DataTemplate LoadDataTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid { ColumnSpacing = 15, HorizontalOptions = LayoutOptions.FillAndExpand };
                // "*" takes whatever width "Auto" leaves, so a long name is truncated rather than
                // pushing the amount and icon out of view.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") });

                var rowTap = new TapGestureRecognizer();
                // The binding source is the page element rather than the row, so the path starts
                // from the page's BindingContext while the row's own context stays the expense.
                rowTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowExpenseInfoPopupCommand", source: FindByName("DebitDetailRoot")));
                // "." binds the parameter to the row's own BindingContext, which is the expense
                // item itself.
                rowTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                grid.GestureRecognizers.Add(rowTap);

                var nameLabel = new CustomControls.MediumLabel
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    VerticalOptions = LayoutOptions.Center
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                grid.Children.Add(nameLabel, 0, 0);

                var moneyLabel = new CustomControls.MoneyLabel { VerticalOptions = LayoutOptions.Center };
                // The amount passes through the app's money converter resource before reaching
                // MoneyProperty.
                moneyLabel.SetBinding(CustomControls.MoneyLabel.MoneyProperty, new Binding("Amount", converter: (Application.Current.Resources["moneyConverter"] as IValueConverter)));

                var removeTap = new TapGestureRecognizer();
                removeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RemoveExpenseCommand", source: FindByName("DebitDetailRoot")));
                removeTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var removeIcon = new CustomControls.SvgView
                {
                    FitType = CustomControls.FitType.Horizontal,
                    Image = "GarbageIcon.svg",
                    ImageColor = (Color)Application.Current.Resources["VelledorColor"],
                    Style = Application.Current.Resources["svgStyle"] as Style,
                    SvgHeight = 15,
                    SvgWidth = 15,
                    VerticalOptions = LayoutOptions.Center
                };
                // When HasFullAccess is false the icon is hidden, so its remove tap cannot be
                // reached.
                removeIcon.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.HasFullAccess", source: FindByName("DebitDetailRoot")));
                removeIcon.GestureRecognizers.Add(removeTap);

                // Placed in column 1, row 0, the auto-sized column.
                grid.Children.Add(new StackLayout
                {
                    Padding = new Thickness(0, 7, 0, 7),
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 15,
                    Children =
                    {
                        moneyLabel,
                        removeIcon
                    }
                }, 1, 0);

                return new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0,
                    Children = { grid }
                };
            });
        }
    }
}
