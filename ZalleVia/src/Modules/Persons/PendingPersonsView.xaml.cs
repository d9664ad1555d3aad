/*
 * Declares a view, built from compiled XAML, that exposes a SelectedItem property accepting any
 * object for data binding.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Persons
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PendingPersonsView : PendingPersonsBase
    {
        /// <summary>
        /// Registered with no default value, so SelectedItem stays null until set or bound, and
        /// bindings default to one-way.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(PendingPersonsView));

        public object SelectedItem {
            // Reads and writes through the bindable property store so that bindings observe
            // changes.
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public PendingPersonsView()
        {
            // Builds the content from the XAML; named elements are null before this call.
            InitializeComponent();
        }
    }
}
