/*
 * Builds the row template for a list of applied maintenance records. Each generated row is a card
 * holding a three-column grid: the formatted date, the person's name, and a tinted search icon.
 * The grid is wrapped in a ViewCell. Bindings use AppliedMaintenanceDto property names and resolve
 * against each cell's BindingContext.
 */
using ZalleVia.CustomControls;
using ZalleVia.Modules.Fault.Models;
using Xamarin.Forms;

namespace ZalleVia.Modules.Fault
{
    public partial class CreateFaultPage
    {
        private static DataTemplate CreateAppliedMaintenanceItemTemplate()
        {
            // The lambda runs once per cell created, so every row gets its own controls and
            // bindings rather than sharing instances.
            return new DataTemplate(() =>
            {
                // In a 400-wide row, the fixed 100 and 37 columns leave the star column 263 for
                // the name.
                var grid = new Grid
                {
                    VerticalOptions = LayoutOptions.Center,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(100) },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(37) }
                    }
                };

                var dateLabel = new MediumLabel
                {
                    Margin = new Thickness(10, 0, 0, 0),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                // No column is set, so the date sits in column 0. The "{0:d}" format renders it
                // with the current culture's short date pattern.
                dateLabel.SetBinding(Label.TextProperty, new Binding(nameof(AppliedMaintenanceDto.Date), stringFormat: "{0:d}"));
                grid.Children.Add(dateLabel);

                var personalNameLabel = new SmallLabel();
                Grid.SetColumn(personalNameLabel, 1);
                personalNameLabel.SetBinding(Label.TextProperty, new Binding(nameof(AppliedMaintenanceDto.PersonalName)));
                grid.Children.Add(personalNameLabel);

                var searchIcon = new SvgView
                {
                    Margin = new Thickness(0, 0, 20, 0),
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(searchIcon, 2);
                searchIcon.SetValue(SvgView.ImageProperty, "SearchIcon.svg");
                // Looked up each time a cell is created; the cast throws if the "VelledorColor"
                // key is missing or does not hold a Color.
                searchIcon.ImageColor = (Color)Application.Current.Resources["VelledorColor"];
                // The 17-wide icon plus its 20 right margin fills the 37-wide column exactly.
                searchIcon.SetValue(SvgView.SvgHeightProperty, 17);
                searchIcon.SetValue(SvgView.SvgWidthProperty, 17);
                grid.Children.Add(searchIcon);

                var card = new CardView
                {
                    InnerContent = grid
                };

                return new ViewCell
                {
                    View = card
                };
            });
        }
    }
}
