/*
 * Draws a vertical dashed line down the middle of a grid, using a SkiaSharp canvas that is the
 * grid's only child and fills it. Changing the bindable Color invalidates the canvas, so the paint
 * handler redraws the line in the new colour.
 */
using ZalleVia.Utility;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class CustomDashLine : Grid
    {
        /// <summary>
        /// Defaults to the given hex colour; ColorChanged runs whenever the value changes.
        /// </summary>
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(nameof(Color), typeof(Color), typeof(CustomDashLine), Color.FromHex("#28ace8"), BindingMode.OneWay
                , null, ColorChanged);

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        private readonly SKCanvasView _canvasView;

        public CustomDashLine()
        {
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.FillAndExpand;
            _canvasView = new SKCanvasView();
            _canvasView.PaintSurface += CardView_PaintSurface;
            Children.Add(_canvasView);
        }

        private void CardView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            var lineHeight = 1;
            var info = e.Info;
            var canvas = e.Surface.Canvas;
            // Wipes the previous frame so a repaint doesn't leave the old line underneath.
            canvas.Clear();
            // The dash pattern is 10 on and 10 off with phase 10. The 1-unit lineHeight passes
            // through IntDpToPixelOnFloat to give the stroke width.
            using var strokePaint = new SKPaint
            {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                PathEffect = SKPathEffect.CreateDash(new[] { 10f, 10f }, 10),
                StrokeWidth = lineHeight.IntDpToPixelOnFloat(),
                Color = this.Color.ToSKColor()
            };

            SKPath path = new SKPath();
            // Integer division centres the line: a surface 101 pixels wide gives x = 50.
            path.MoveTo(info.Width / 2, 0);
            path.LineTo(info.Width / 2, info.Height);
            canvas.DrawPath(path, strokePaint);


        }

        private static void ColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Queues a fresh PaintSurface so the new colour is drawn.
            if (bindable is CustomDashLine customDashLine)
                customDashLine._canvasView.InvalidateSurface();
        }
    }
}
