// Stands in for Syncfusion's SfChart (paid, not used): a plain view holding the series and legend
// settings the XAML gives; it draws no chart.
using System.Collections;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.SfChart.XForms
{
    /// <summary>
    /// Only holds the series and legend; nothing is rendered, unlike Syncfusion's SfChart, which
    /// draws the series from each ItemsSource.
    /// </summary>
    public class SfChart : View
    {
        public ObservableCollection<ChartSeries> Series { get; set; } = new ObservableCollection<ChartSeries>();
        public ChartLegend Legend { get; set; }
    }

    public abstract class ChartSeries : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ChartSeries));

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string XBindingPath { get; set; }
        public string YBindingPath { get; set; }
        public bool EnableAnimation { get; set; }
        public bool EnableTooltip { get; set; }
        public bool ListenPropertyChange { get; set; }
        public ChartDataMarker DataMarker { get; set; }
    }

    public enum ConnectorLineType { Bezier, StraightLine }

    public enum CircularSeriesDataMarkerPosition { Inside, Outside, OutsideExtended }

    public class PieSeries : ChartSeries
    {
        public double CircularCoefficient { get; set; } = 0.8;
        public ConnectorLineType ConnectorLineType { get; set; }
        public CircularSeriesDataMarkerPosition DataMarkerPosition { get; set; }
        public bool EnableSmartLabels { get; set; }
        public bool ExplodeOnTouch { get; set; }
    }

    public class ChartDataMarker : BindableObject
    {
        public DataTemplate LabelTemplate { get; set; }
    }

    public enum LegendPlacement { Top, Bottom, Left, Right }

    public enum ChartLegendOverflowMode { Scroll, Wrap }

    public class ChartLegend : BindableObject
    {
        public LegendPlacement DockPosition { get; set; } = LegendPlacement.Top;
        public Thickness ItemMargin { get; set; }
        public ChartLegendOverflowMode OverflowMode { get; set; }
        public bool ToggleSeriesVisibility { get; set; }
        public ChartLegendLabelStyle LabelStyle { get; set; } = new ChartLegendLabelStyle();
    }

    public class ChartLegendLabelStyle : BindableObject
    {
        public double FontSize { get; set; }
    }
}
