/*
 * Draws a filled circle with an optional stroked ring, centered in the canvas and sized to its
 * shorter side. Changing either color property invalidates the surface, which makes SkiaSharp
 * raise PaintSurface, and the paint handler then reads the current property values.
 */
using System;
using System.Linq;
using ZalleVia.Utility;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class CircleView : SKCanvasView
    {
        public static readonly BindableProperty BorderColorProperty =
                BindableProperty.Create(nameof(BorderColor),
                    typeof(Color),
                    typeof(CircleView),
                    Color.White,
                    BindingMode.TwoWay,
                    propertyChanged: BorderColorChanged);

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public static readonly BindableProperty FillColorProperty =
        BindableProperty.Create(nameof(FillColor),
            typeof(Color),
            typeof(CircleView),
            Color.Default,
            BindingMode.TwoWay,
            propertyChanged: BorderColorChanged);

        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }
        public static readonly BindableProperty BorderWidthProperty =
              BindableProperty.Create(nameof(BorderWidth),
                  typeof(float),
                  typeof(CircleView),
                  2.0f,
                  BindingMode.TwoWay);

        public float BorderWidth
        {
            get { return (float)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
        public CircleView()
        {
            PaintSurface += SvgView_PaintSurface;
        }

        /// <summary>
        /// Both color properties use this callback. The cast skips any bindable of another type,
        /// and invalidating only schedules a repaint through the PaintSurface handler.
        /// </summary>
        private static void BorderColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CircleView svgView = bindable as CircleView;

            if (svgView != null)
            {
                svgView.InvalidateSurface();
            }
        }
        void SvgView_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKImageInfo info = e.Info;
            SKCanvas canvas = e.Surface.Canvas;

            canvas.Clear();
            SKPaint fillBorder = new SKPaint()
            {
                Style = SKPaintStyle.Fill,
                Color = FillColor.ToSKColor()
            };
            SKPaint paintBorder = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = BorderColor.ToSKColor(),
                StrokeWidth = BorderWidth.FloatDpToPixelOnFloat(),
                IsAntialias = true,
            };

            // The stroke straddles the path, half inside and half outside, so subtracting one full
            // stroke width keeps the ring's outer edge on the canvas. For example, a 200x300
            // canvas with a 4-pixel stroke gives (200 - 4) / 2 = 98, and the ring reaches 100.
            float radius = (Math.Min(info.Height, info.Width) - BorderWidth.FloatDpToPixelOnFloat()) / 2;

            canvas.DrawCircle(info.Width / 2, info.Height / 2, radius, fillBorder);
            // A zero width skips the ring, because Skia draws a stroke of width 0 as a one-pixel
            // hairline.
            if (BorderWidth != 0)
            {
                canvas.DrawCircle(info.Width / 2, info.Height / 2, radius, paintBorder);
            }

        }
    }
}
