/*
 * Builds the row template for a list of expenses on the new-debit page. Each row is a two-row
 * grid: a thin grey separator sits above a horizontal line holding the expense name, its formatted
 * amount and a trash icon. Tapping the row passes the item to the page model's info-popup command,
 * and tapping the icon passes it to the remove command. Both commands are reached through
 * NewDebitRoot's BindingContext, because a row's own BindingContext is the expense item rather
 * than the page model.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;

namespace ZalleVia.Modules.Debit
{
    public partial class NewDebitPage
    {
        /// <summary>
        /// Returns a DataTemplate whose factory lambda runs each time a row is created, so every
        /// row gets its own labels, icon and gesture recognizers instead of sharing instances.
        /// </summary>
        private DataTemplate CreateExpenseItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var infoTapGesture = new TapGestureRecognizer();
                infoTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowExpenseInfoPopupCommand", source: NewDebitRoot));
                // The "." path binds to the row's whole expense item, so the command receives the
                // item itself as its parameter.
                infoTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var nameLabel = new MediumLabel
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                // The row item is expected to expose Name, Currency and Amount; these three paths
                // are the only item properties the template reads.
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));

                var moneyLabel = new MoneyLabel
                {
                    VerticalOptions = LayoutOptions.Center
                };
                moneyLabel.SetBinding(MoneyLabel.CurrencyProperty, new Binding("Currency"));
                // Looked up in the app's Resources when each row is built; a missing
                // "moneyConverter" key throws at that point rather than at page load.
                moneyLabel.SetBinding(MoneyLabel.MoneyProperty, new Binding("Amount", converter: (IValueConverter)Application.Current.Resources["moneyConverter"]));

                // This is a second recognizer, separate from the info tap, so that the trash icon
                // can invoke a different command with the same item.
                var removeTapGesture = new TapGestureRecognizer();
                removeTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RemoveExpenseCommand", source: NewDebitRoot));
                removeTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                // The first grid row is fixed at one unit high and holds only the separator
                // BoxView; the second row is Auto, so its height follows the name, amount and icon
                // content.
                var mainView = new Grid
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(0),
                    RowDefinitions = new RowDefinitionCollection
                    {
                        new RowDefinition { Height = new GridLength(1) },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    Children =
                    {
                        {
                            new BoxView()
                            {
                                Color = Color.FromRgb(216, 216, 216)
                            }, 0, 0
                        },
                        {
                            new StackLayout()
                            {
                                // The info tap is attached to the outer stack, which spans the
                                // whole content row, while the remove tap sits on the icon nested
                                // inside it.
                                GestureRecognizers = { infoTapGesture },
                                Padding = new Thickness(0),
                                Orientation = StackOrientation.Horizontal,
                                Spacing = 0,
                                
                                Children =
                                {
                                    nameLabel,
                                    new StackLayout()
                                    {
                                        
                                        Padding = new Thickness(0, 7, 0,7),
                                        HorizontalOptions = LayoutOptions.EndAndExpand,
                                        Orientation = StackOrientation.Horizontal,
                                        Spacing = 15,
                                        Children = {
                                            moneyLabel,
                                            
                                            new SvgView
                                            {
                                                FitType = FitType.Horizontal,
                                                Image = "GarbageIcon.svg",
                                                ImageColor = (Color)Application.Current.Resources["VelledorColor"],
                                                Style =  (Style)Application.Current.Resources["svgStyle"],                                            
                                                SvgHeight = 15, 
                                                SvgWidth = 15,
                                                
                                                VerticalOptions = LayoutOptions.Center,
                                                GestureRecognizers = { removeTapGesture }
                                            }
                                        },
                                    }
                                }
                            }, 0, 1
                        }
                    }
                };

                return mainView;
            });
        }
    }
}
