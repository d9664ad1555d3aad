/*
 * Provides a reusable view that exposes a title, a description, a description icon and a command
 * as bindable properties, so a page can set or bind them from XAML. Each property is backed by a
 * static BindableProperty, the CLR wrappers read and write through GetValue and SetValue, and the
 * constructor builds the compiled XAML markup.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class DetailItemCell : ContentView
    {
        /// <summary>
        /// The default binding mode is TwoWay, so a change made on this view flows back to the
        /// bound source; an unset value reads as the empty string, not null.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
                   BindableProperty.Create("Title", typeof(string), typeof(DetailItemCell), string.Empty, BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// The registered name "Description" must match the wrapper property's name, or XAML cannot
        /// resolve the property.
        /// </summary>
        public static readonly BindableProperty DescriptionProperty =
                   BindableProperty.Create("Description", typeof(string), typeof(DetailItemCell), string.Empty, BindingMode.TwoWay, null, null, null, null, null);

        public static readonly BindableProperty DescriptionIconProperty =
                   BindableProperty.Create("DescriptionIcon", typeof(string), typeof(DetailItemCell), string.Empty, BindingMode.TwoWay, null, null, null, null, null);

        /// <summary>
        /// Defaults to null, so no command is attached until one is set or bound.
        /// </summary>
        public static readonly BindableProperty IconTabbedProperty =
                   BindableProperty.Create(nameof(IconTabbed), typeof(ICommand), typeof(DetailItemCell), null, BindingMode.TwoWay, null, null, null, null, null);

        public string Title
        {
            get
            {
                return (string)this.GetValue(TitleProperty);
            }
            set
            {
                this.SetValue(TitleProperty, value);
            }
        }

        public string Description
        {
            get
            {
                return (string)this.GetValue(DescriptionProperty);
            }
            set
            {
                this.SetValue(DescriptionProperty, value);
            }
        }
        public string DescriptionIcon
        {
            get
            {
                return (string)this.GetValue(DescriptionIconProperty);
            }
            set
            {
                this.SetValue(DescriptionIconProperty, value);
            }
        }

        /// <summary>
        /// Bindings call SetValue directly and skip this wrapper, so any logic added here would not
        /// run for bound values.
        /// </summary>
        public ICommand IconTabbed
        {
            get => (ICommand)GetValue(IconTabbedProperty);
            set => SetValue(IconTabbedProperty, value);
        }

        public DetailItemCell()
        {
            // Builds the child elements declared in the XAML; fields named there are null until
            // this call returns.
            InitializeComponent();
        }
    }
}
