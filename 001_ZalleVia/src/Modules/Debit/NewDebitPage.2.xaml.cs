using ZalleVia.Controllers;
using ZalleVia.CustomControls;
using ZalleVia.Extensions;
using ZalleVia.Interfaces.Services;
using ZalleVia.Interfaces.ViewCallbacks;
using ZalleVia.Managers;
using Autofac;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Debit
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewDebitPage : NewDebitPageBase
    {

        public NewDebitPage()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Supplies the item template for the expense list shown by the base page.
        /// </summary>
        protected override DataTemplate DataTemplate()
        {
            // The factory runs once per row, so each row gets its own gesture recognizers and
            // labels; none are shared between rows.
            return new DataTemplate(() =>
            {
                var infoTapGesture = new TapGestureRecognizer();
                // The template's own BindingContext is the expense, so the command is bound
                // through NewDebitRoot to reach the page's view model instead.
                infoTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowExpenseInfoPopupCommand", source: NewDebitRoot));
                // "." passes the expense item itself, so the command knows which row was tapped.
                infoTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var nameLabel = new MediumLabel
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));

                var moneyLabel = new MoneyLabel
                {
                    VerticalOptions = LayoutOptions.Center
                };
                moneyLabel.SetBinding(MoneyLabel.CurrencyProperty, new Binding("Currency"));
                // Looked up in this page's Resources when each row is built; a missing
                // "moneyConverter" key throws at that point rather than at page load.
                moneyLabel.SetBinding(MoneyLabel.MoneyProperty, new Binding("Amount", converter: (IValueConverter)Resources["moneyConverter"]));

                var removeTapGesture = new TapGestureRecognizer();
                // This also resolves against NewDebitRoot's BindingContext, with the row's expense
                // as parameter, so the view model removes that exact item.
                removeTapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.RemoveExpenseCommand", source: NewDebitRoot));
                removeTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                // Row 0 is a fixed 1-unit-high strip holding the grey BoxView, which draws a
                // separator line above each expense.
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
                                                ImageColor = (Color)Resources["VelledorColor"],
                                                Style =  (Style)Resources["svgStyle"],                                            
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
