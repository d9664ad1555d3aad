/*
 * Draws a white dome on a Skia canvas with a soft gray shadow along its upper curve. Each paint
 * pass clears the surface, strokes the top half of an oval with a shadow-only filter, then fills
 * the whole oval in white on top, so only the shadow outside the edge stays visible. On iOS 10 and
 * older the view is disabled when it is constructed.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    public class LoginBottomShadow : SKCanvasView
    {
        public LoginBottomShadow()
        {
            this.PaintSurface += LoginBottomShadow_PaintSurface;

            if(Device.RuntimePlatform == Device.iOS)
            {
                if(DeviceInfo.Version.Major <= 10)
                {
                    this.IsEnabled = false;
                }
            }
        }

        private void LoginBottomShadow_PaintSurface(object sender, SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs e)
        {
            var info = e.Info;
            var canvas = e.Surface.Canvas;

            canvas.Clear();

            SKPaint WhitePaint = new SKPaint()
            {
                IsAntialias = true,
                Style = SKPaintStyle.Fill,
                Color = SkiaSharp.SKColors.White,
                FilterQuality = SKFilterQuality.High,
                IsDither = true
            };

            SKPaint pathPaint = new SKPaint()
            {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                ImageFilter = SKImageFilter.CreateDropShadowOnly(0f, 0f, 13f, 13f, Color.Gray.ToSKColor()),
                StrokeWidth = 5f,
                Color = SKColors.Red,
                FilterQuality = SKFilterQuality.High,
                IsDither = true
            };

            // The oval overhangs both sides by 100 and runs past the bottom of the canvas. For a
            // view 200 high it spans y 30 to 300, so only its upper part shows.
            var circle = new SKRect(-100f, 30f, (float)(info.Width + 100), (float)((info.Height + info.Height / 2)));

            using (var path = new SKPath())
            {
                // Starting at 180 degrees and sweeping 180 traces the upper half, because Skia's y
                // axis points down.
                path.AddArc(circle, 180f, 180f);
                // The shadow-only filter means the red stroke itself is never painted, just its
                // blurred gray shadow.
                canvas.DrawPath(path, pathPaint);
                canvas.DrawOval(circle, WhitePaint);
            }

        }
    }
}
