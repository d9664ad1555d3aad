// Stands in for SkiaSharp.Views.Forms' SKCanvasView (package not served): like the platform
// renderer, an invalidated view is redrawn on the main thread, once it has a size, onto an
// SKSurface of its size in pixels, which PaintSurface draws on.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        bool redrawPending;

        public SKCanvasView()
        {
            SizeChanged += (s, e) => InvalidateSurface();
        }

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public void InvalidateSurface()
        {
            if (redrawPending) return;
            redrawPending = true;
            Device.BeginInvokeOnMainThread(Draw);
        }

        void Draw()
        {
            redrawPending = false;
            var scale = 1.0;
            try { scale = Device.Info.ScalingFactor; }
            catch (InvalidOperationException) { } // the host set no device info: one pixel a unit
            var info = new SKImageInfo((int)Math.Ceiling(Width * scale), (int)Math.Ceiling(Height * scale));
            if (info.Width <= 0 || info.Height <= 0)
                return;
            using (var surface = SKSurface.Create(info))
            {
                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(surface, info));
            }
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }
        public SKImageInfo Info { get; }
    }

    public static class Extensions
    {
        public static SKColor ToSKColor(this Color color)
            => new SKColor((byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255));
    }
}
