/*
 * Paints a content view's background with a two-stop vertical gradient. Setting any of its three
 * bindable properties calls Repaint, which replaces Background with a new brush built from the
 * current StartColor and EndColor.
 */
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    /// <summary>
    /// Its only value matches the direction Repaint always draws.
    /// </summary>
    public enum GradientDirection
    {
        TopCenterToBottomCenter
    }

    /// <summary>
    /// A content view painted with a linear gradient from StartColor to EndColor.
    /// </summary>
    public class GradientRectangle : ContentView
    {
        public static readonly BindableProperty StartColorProperty =
            BindableProperty.Create(nameof(StartColor), typeof(Color), typeof(GradientRectangle), Color.White, propertyChanged: Repaint);

        public static readonly BindableProperty EndColorProperty =
            BindableProperty.Create(nameof(EndColor), typeof(Color), typeof(GradientRectangle), Color.White, propertyChanged: Repaint);

        public static readonly BindableProperty GradientDirectionProperty =
            BindableProperty.Create(nameof(GradientDirection), typeof(GradientDirection), typeof(GradientRectangle), GradientDirection.TopCenterToBottomCenter, propertyChanged: Repaint);

        public Color StartColor
        {
            get => (Color)GetValue(StartColorProperty);
            set => SetValue(StartColorProperty, value);
        }

        public Color EndColor
        {
            get => (Color)GetValue(EndColorProperty);
            set => SetValue(EndColorProperty, value);
        }

        public GradientDirection GradientDirection
        {
            get => (GradientDirection)GetValue(GradientDirectionProperty);
            set => SetValue(GradientDirectionProperty, value);
        }

        /// <summary>
        /// Reads both colors from the view, so changing one color keeps the other in the new brush.
        /// </summary>
        private static void Repaint(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (GradientRectangle)bindable;
            // Both colors default to white, so the view stays plain white until one is set. The
            // points are relative: (0.5, 0) is top center and (0.5, 1) is bottom center, so
            // StartColor sits at the top and EndColor at the bottom.
            view.Background = new LinearGradientBrush(
                new GradientStopCollection { new GradientStop(view.StartColor, 0), new GradientStop(view.EndColor, 1) },
                new Point(0.5, 0), new Point(0.5, 1));
        }
    }
}
