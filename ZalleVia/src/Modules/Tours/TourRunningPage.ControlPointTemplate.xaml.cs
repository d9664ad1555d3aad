using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using ZalleVia.Modules.Tours.Models;
using Autofac;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
	public partial class TourRunningPage : TourRunningPageBase
	{
        private DataTemplate CreateControlPointTemplate()
        {
            // The factory runs once per item the list realises, so every row gets its own grid,
            // line, icon and spans rather than sharing views.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    ColumnSpacing = 0
                };
                // The fixed 43-unit column holds the timeline line and icon; the label takes the
                // remaining width.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(43) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var line = new BoxView
                {
                    Margin = new Thickness(20, 0, 0, 0),
                    BackgroundColor = (Color)FindStaticResource("VelledorColor"),
                    HeightRequest = 24,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 1
                };
                grid.Children.Add(line);

                var icon = new SvgView
                {
                    Margin = new Thickness(24, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.Start
                };
                icon.SetValue(SvgView.ImageProperty, "ControlPointFilledIcon.svg");
                icon.ImageColor = (Color)FindStaticResource("VelledorColor");
                icon.Style = (Style)FindStaticResource("svgStyle");
                icon.SetValue(SvgView.SvgHeightProperty, 18);
                icon.SetValue(SvgView.SvgWidthProperty, 18);
                icon.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(icon);

                var arrivalSpan = new Span();
                // Spans bind against the row's ControlPointInfoDto, with arrival time placed
                // before the name.
                arrivalSpan.SetBinding(Span.TextProperty, nameof(ControlPointInfoDto.ArrivalTime));
                var nameSpan = new Span();
                nameSpan.SetBinding(Span.TextProperty, nameof(ControlPointInfoDto.Name));

                var formattedText = new FormattedString();
                formattedText.Spans.Add(arrivalSpan);
                formattedText.Spans.Add(nameSpan);

                var label = new LargeLabel
                {
                    Margin = new Thickness(10, 15, 0, 15),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14,
                    FormattedText = formattedText
                };
                // Line and icon stay in column 0 by default; only the label moves to the star
                // column.
                Grid.SetColumn(label, 1);
                grid.Children.Add(label);

                return grid;
            });
        }

        /// <summary>
        /// Looks the key up in the page's own resources first, then in the application's, so a
        /// page-level entry overrides an app-wide one; returns null when neither has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
