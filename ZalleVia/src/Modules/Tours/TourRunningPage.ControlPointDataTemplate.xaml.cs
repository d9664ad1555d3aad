using ZalleVia.CustomControls;
using ZalleVia.Modules.Tours.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Tours
{
    public partial class TourRunningPage : TourRunningPageBase
    {
		private sealed partial class ControlPointDataTemplate
		{
			/// <summary>
			/// Builds one timeline row for a checkpoint; bindings resolve against the row's
			/// ControlPointInfoDto binding context.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var grid = new Grid
				{
					ColumnSpacing = 0.0
				};
				// The 43-unit column holds the line and icon; the label takes the remaining width.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(43.0) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				// Margin 20 plus centring places the 1-unit line under the middle of the icon
				// starting at margin 19.
				var boxView = new BoxView
				{
					Margin = new Thickness(20.0, 0.0, 0.0, 0.0),
					HorizontalOptions = LayoutOptions.Center,
					WidthRequest = 1.0
				};
				// Dynamic resource, so the line colour follows the app resource at runtime.
				boxView.SetDynamicResource(VisualElement.BackgroundColorProperty, "VelledorColor");
				grid.Children.Add(boxView);

				var svgView = new SvgView
				{
					Margin = new Thickness(19.0, 0.0, 0.0, 0.0),
					HorizontalOptions = LayoutOptions.Start,
					Image = "TimeLineNfcUnreadIcon.svg",
					IsDefaultColor = true,
					SvgHeight = 23,
					SvgWidth = 23,
					VerticalOptions = LayoutOptions.Center
				};
				grid.Children.Add(svgView);

				var largeLabel = new LargeLabel
				{
					Margin = new Thickness(10.0, 15.0, 0.0, 15.0),
					FontAttributes = FontAttributes.Bold,
					FontSize = 14.0,
					TextColor = Color.FromHex("#E42929")
				};
				Grid.SetColumn(largeLabel, 1);

				// Arrival time and name share one label as two spans, in that order, with no
				// separator added.
				var arrivalTimeSpan = new Span();
				arrivalTimeSpan.SetBinding(Span.TextProperty, nameof(ControlPointInfoDto.ArrivalTime));
				var nameSpan = new Span();
				nameSpan.SetBinding(Span.TextProperty, nameof(ControlPointInfoDto.Name));

				var formattedString = new FormattedString();
				formattedString.Spans.Add(arrivalTimeSpan);
				formattedString.Spans.Add(nameSpan);
				largeLabel.FormattedText = formattedString;
				grid.Children.Add(largeLabel);

				return grid;
			}
		}
	}
}
