/*
 * Tab bar entry built as a StackLayout whose compiled XAML shows a text and an icon taken from its
 * own bindable properties. GetIcon exposes the SVG control declared in that XAML.
 */
using ZalleVia.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Modules.Main
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbarItem : StackLayout
    {
        public static readonly BindableProperty MenuTextProperty = BindableProperty.Create(
          propertyName: "MenuText",
          returnType: typeof(string),
          declaringType: typeof(TabbarItem),
          defaultValue: string.Empty,
          defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Plain property, not bindable, so setting it raises no change notification and bindings
        /// cannot target it.
        /// </summary>
        public string MenuCode { get; set; }

        public string MenuText
        {
            get { return (string)GetValue(MenuTextProperty); }
            set { SetValue(MenuTextProperty, value); }
        }
        public static readonly BindableProperty IconNameProperty = BindableProperty.Create(
          propertyName: "IconName",
          returnType: typeof(string),
          declaringType: typeof(TabbarItem),
          defaultValue: string.Empty,
          defaultBindingMode: BindingMode.TwoWay);

        public string IconName
        {
            get { return (string)GetValue(IconNameProperty); }
            set { SetValue(IconNameProperty, value); }
        }

        public TabbarItem()
        {
            InitializeComponent();
            // Bindings in the XAML then resolve against MenuText and IconName of this item itself.
            this.BindingContext = this;
        }

        public SvgView GetIcon()
        {
            return svg_icon;
        }
    }
}
