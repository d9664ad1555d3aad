/*
 * A Xamarin.Forms view that exposes bindable properties for a filter command, a title, a
 * description and a chart source, presumably for its XAML to bind to. Each time ChartSource is
 * set, the changed callback shows or hides the sl_notFoundContainer element depending on whether
 * the new source has items.
 */
using ZalleVia.CustomControls;
using ZalleVia.Globalization;
using Syncfusion.SfChart.XForms;
using System.Collections;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PieChartTemplete : ContentView
    {
        public static readonly BindableProperty FilterPopupCommandProperty = BindableProperty.Create("FilterPopupCommand",
            typeof(System.Windows.Input.ICommand),
            typeof(PieChartTemplete), null,
            propertyChanged: null);

        public System.Windows.Input.ICommand FilterPopupCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(FilterPopupCommandProperty); }
            set { SetValue(FilterPopupCommandProperty, value); }
        }

        public static readonly BindableProperty ChartTitleProperty = BindableProperty.Create("ChartTitle",
            typeof(string),
            typeof(PieChartTemplete), string.Empty,
            propertyChanged: null);

        public string ChartTitle
        {
            get { return (string)GetValue(ChartTitleProperty); }
            set { SetValue(ChartTitleProperty, value); }
        }

        public static readonly BindableProperty ChartDescriptionProperty = BindableProperty.Create("ChartDescription",
          typeof(string),
          typeof(PieChartTemplete), string.Empty,
          propertyChanged: null);

        public string ChartDescription
        {
            get { return (string)GetValue(ChartDescriptionProperty); }
            set { SetValue(ChartDescriptionProperty, value); }
        }

        /// <summary>
        /// The only property with a change callback, so it is the only one that affects the
        /// empty-state element.
        /// </summary>
        public static readonly BindableProperty ChartSourceProperty = BindableProperty.Create("ChartSource",
            typeof(IEnumerable),
            typeof(PieChartTemplete), null,
            propertyChanged: ChartSourceChanged);

        public IEnumerable ChartSource
        {
            get { return (IEnumerable)GetValue(ChartSourceProperty); }
            set { SetValue(ChartSourceProperty, value); }
        }

        public PieChartTemplete()
        {
            InitializeComponent();
        }

        static void ChartSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A null new value fails the pattern match, so the container's visibility is left as
            // it was.
            if (bindable is PieChartTemplete chart && newValue is IEnumerable optionList)
            {
                // Only IList sources are counted: any other IEnumerable, even a non-empty one,
                // gives null here and is treated as empty.
                var list = optionList as IList;
                chart.SetNotFoundTextVisibilty(chart, list != null && list.Count > 0);
            }
        }

        public void SetNotFoundTextVisibilty(PieChartTemplete chart, bool isItemExist)
        {
            // Inverted: true (items exist) hides the not-found container, and false shows it.
            chart.sl_notFoundContainer.IsVisible = !isItemExist;
        }
    }
}
