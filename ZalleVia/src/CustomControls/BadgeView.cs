/*
 * Draws a count badge: a filled circle painted on a SkiaSharp canvas, with a centred white label
 * on top, both in the single cell of this grid. Setting BadgeText runs BadgeTextChanged, which
 * normalises the text onto the label and shows or hides the whole view. Setting FillColor
 * invalidates the canvas, and the paint handler redraws the circle in the current colour. FontSize
 * and FontAttribute reach the label only through the bindings made in the constructor.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace ZalleVia.CustomControls
{
    public class BadgeView : Grid
    {
        /// <summary>
        /// The default empty string never runs the change callback, so the badge stays hidden until
        /// a value is set.
        /// </summary>
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create(
            propertyName: "BadgeText",
            returnType: typeof(string),
            declaringType: typeof(BadgeView),
            defaultValue: string.Empty,
            propertyChanged: BadgeTextChanged);

        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
            propertyName: "FontSize",
            returnType: typeof(double),
            declaringType: typeof(BadgeView),
            defaultValue: (double)10);

        public static readonly BindableProperty FontAttributeProperty = BindableProperty.Create(
            propertyName: "FontAttribute",
            returnType: typeof(FontAttributes),
            declaringType: typeof(BadgeView),
            defaultValue: FontAttributes.None);

        /// <summary>
        /// Changes go through BorderColorChanged, which repaints the circle. The default colour
        /// applies until then.
        /// </summary>
        public static readonly BindableProperty FillColorProperty = BindableProperty.Create(
            propertyName: "FillColor",
            returnType: typeof(Color),
            declaringType: typeof(BadgeView),
            defaultValue: Color.FromHex("#FF9500"),
            propertyChanged: BorderColorChanged);

        private readonly SKCanvasView _canvasView;
        /// <summary>
        /// Text shown over the circle. Only BadgeTextChanged writes its Text.
        /// </summary>
        private readonly MicroLabel _label;

        public string BadgeText
        {
            get { return (string)GetValue(BadgeTextProperty); }
            set { SetValue(BadgeTextProperty, value); }
        }

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        public FontAttributes FontAttribute
        {
            get { return (FontAttributes)GetValue(FontAttributeProperty); }
            set { SetValue(FontAttributeProperty, value); }
        }

        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }

        public BadgeView()
        {
            // Starts hidden to match the empty default BadgeText, which never reaches the change
            // callback.
            IsVisible = false;
            Padding = 0;
            RowSpacing = 0;
            ColumnSpacing = 0;

            _label = new MicroLabel
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White
            };

            // Bindings use this view as source, so the label follows the badge's own properties
            // whatever the BindingContext. Its text is the normalised BadgeText, set by BadgeTextChanged.
            _label.SetBinding(Label.FontSizeProperty, new Binding("FontSize", source: this));
            _label.SetBinding(Label.FontAttributesProperty, new Binding("FontAttribute", source: this));

            _canvasView = new SKCanvasView();
            _canvasView.PaintSurface += CardView_PaintSurface;

            // Both children sit in row 0, column 0. Adding the label second places it over the
            // canvas.
            Children.Add(_canvasView);
            Children.Add(_label);
        }

        /// <summary>
        /// Shows the normalised text on the label, leaving BadgeText (and its binding) as it is.
        /// Counts above 99 show "+99", counts from 1 to 99 show as digits, and empty, zero,
        /// negative or non-numeric text hides the badge.
        /// </summary>
        static void BadgeTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The callback is static, so the instance comes from the bindable. Any other bindable
            // is ignored.
            if (!(bindable is BadgeView badgeView))
            {
                return;
            }

            // "+99" is shown as it is.
            if (Equals(newValue, "+99"))
            {
                badgeView.IsVisible = true;
                badgeView._label.Text = "+99";
                return;
            }

            // For example, "42" shows "42" and "150" shows "+99". "0", "-3", "abc" or a number too
            // large for int hides the badge. Hiding leaves the previous label text in place.
            if (newValue is string badgeText && !string.IsNullOrEmpty(badgeText) && int.TryParse(badgeText, out int count)
                && count > 0)
            {
                if (count > 99)
                {
                    badgeView.IsVisible = true;
                    badgeView._label.Text = "+99";
                }
                else
                {
                    badgeView.IsVisible = true;
                    // Shows the count in plain digits, so "007" shows as "7".
                    badgeView._label.Text = count.ToString();
                }
            }
            else
            {
                badgeView.IsVisible = false;
            }
        }

        /// <summary>
        /// Callback of FillColorProperty. It asks the canvas to repaint so the paint handler picks
        /// up the new colour.
        /// </summary>
        static void BorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is BadgeView badgeView)
                badgeView._canvasView.InvalidateSurface();
        }

        /// <summary>
        /// Clears the whole surface on each paint, then fills a circle centred in the pixel area
        /// with a radius of half the shorter side.
        /// </summary>
        private void CardView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var info = e.Info;
            var canvas = e.Surface.Canvas;
            canvas.Clear();

            var paintBgr = new SKPaint
            {
                Style = SKPaintStyle.Fill,
                Color = FillColor.ToSKColor(),
                IsAntialias = true
            };

            // A new paint is built on each paint pass and disposed once the circle is drawn.
            using (var fillPaint = paintBgr)
            {
                // This uses integer division on pixel sizes. A 30 by 21 surface gives radius 10
                // and centre (15, 10).
                var boundingRadius = System.Math.Min(info.Height, info.Width) / 2;
                canvas.DrawCircle(info.Width / 2, info.Height / 2, boundingRadius, fillPaint);
            }
        }
    }
}
