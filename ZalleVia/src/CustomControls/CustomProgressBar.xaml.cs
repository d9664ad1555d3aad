/*
 * Draws a horizontal progress bar whose filled part widens in proportion to a bindable Progress
 * value. A change to Progress raises ProgressChanged, which calls Draw, and Draw sets the width
 * request of the progressRectangle element from the app's device width minus HorizontalMargin. The
 * colour, corner and margin properties only hold values, with two-way binding and fixed defaults.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomProgressBar : ContentView
    {
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(nameof(FillColor),
            typeof(Color), typeof(CustomProgressBar), Color.FromHex("#F5F5F5"), BindingMode.TwoWay, null, null);
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create(nameof(ProgressColor),
            typeof(Color), typeof(CustomProgressBar), Color.FromHex("#00A5DF"), BindingMode.TwoWay, null, null);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius),
            typeof(Thickness), typeof(CustomProgressBar), new Thickness(), BindingMode.TwoWay, null, null);
        /// <summary>
        /// Progress is a fraction of the bar's width and is the only property here with a change
        /// callback, so the width is recalculated only when Progress changes, not when
        /// HorizontalMargin does.
        /// </summary>
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress),
            typeof(double), typeof(CustomProgressBar), 0.0, BindingMode.TwoWay, null, ProgressChanged);
        public static readonly BindableProperty HorizontalMarginProperty = BindableProperty.Create(nameof(HorizontalMargin),
            typeof(int), typeof(CustomProgressBar), 0, BindingMode.TwoWay, null, null);
        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }
        public Color ProgressColor
        {
            get => (Color)GetValue(ProgressColorProperty);
            set => SetValue(ProgressColorProperty, value);
        }
        public Thickness CornerRadius
        {
            get => (Thickness)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
        public double Progress
        {
            get => (double)GetValue(ProgressProperty);
            set => SetValue(ProgressProperty, value);
        }
        public int HorizontalMargin
        {
            get => (int)GetValue(HorizontalMarginProperty);
            set => SetValue(HorizontalMarginProperty, value);
        }
        public CustomProgressBar()
        {
            InitializeComponent();
        }
        private static void ProgressChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The callback is static, so the instance comes from the bindable argument, and it is
            // passed to Draw as both the receiver and the bar to resize.
            if (bindable is CustomProgressBar progress)
                progress.Draw(progress, (double)oldValue, (double)newValue);
        }
        public void Draw(CustomProgressBar progressBar, double oldValue, double newValue)
        {
            if (oldValue < 0)
                oldValue = 0;
            // Values above 1 are capped so the filled part is no wider than the device width minus
            // the margin.
            if (newValue > 1)
                newValue = 1;
            // For example, Progress 0.5 with a device width of 400 and a margin of 40 gives 0.5 *
            // 360 = 180.
            double animateValue = newValue * (App.DeviceWidth - HorizontalMargin);
            progressBar.progressRectangle.WidthRequest = animateValue;
        }
    }
}
