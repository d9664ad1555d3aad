/*
 * Extends the Forms ScrollView with three bindable boolean flags. The class only stores them
 * through the BindableProperty system and adds no scrolling logic of its own, so their effect
 * comes from whatever reads these values.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    public class CustomScrollView : ScrollView
    {
        public bool IsNestedScroll
        {
            get { return (bool)GetValue(IsNestedScrollProperty); }
            set { SetValue(IsNestedScrollProperty, value); }
        }

        public bool EnableBounces
        {
            get { return (bool)GetValue(EnableBouncesProperty); }
            set { SetValue(EnableBouncesProperty, value); }
        }

        public bool EnableContentAdjust
        {
            get { return (bool)GetValue(EnableContentAdjustProperty); }
            set { SetValue(EnableContentAdjustProperty, value); }
        }

        /// <summary>
        /// Defaults to false. OneWay means a binding pushes source values into the view, but
        /// changes made on the view are not written back to the source.
        /// </summary>
        public static readonly BindableProperty IsNestedScrollProperty =
            BindableProperty.Create("IsNestedScroll", typeof(bool), typeof(CustomScrollView), false, BindingMode.OneWay, null);

        /// <summary>
        /// Defaults to true, so this flag stays on unless it is set to false.
        /// </summary>
        public static readonly BindableProperty EnableBouncesProperty =
            BindableProperty.Create("EnableBounces", typeof(bool), typeof(CustomScrollView), true, BindingMode.OneWay, null);

        /// <summary>
        /// Also defaults to true, with the same OneWay binding behaviour.
        /// </summary>
        public static readonly BindableProperty EnableContentAdjustProperty =
            BindableProperty.Create("EnableContentAdjust", typeof(bool), typeof(CustomScrollView), true, BindingMode.OneWay, null);

        public CustomScrollView()
        {
        }
    }
}
