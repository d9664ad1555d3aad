/*
 * Paints a blue outline inset 5 pixels from the canvas edges, with a straight top, rounded corners
 * on the right and a left side that curves inward. The constructor fills a list of four points and
 * hooks the paint handler, which rebuilds the path on every paint.
 */
using System.Collections.Generic;
using ZalleVia.Utility;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace ZalleVia.CustomControls
{
    public class CurveButton : SKCanvasView
    {
        List<SKPoint> touchPoints;

        public CurveButton()
        {
            touchPoints = new List<SKPoint>();
            for (int i = 0; i < 4; i++)
            {
                // The x value alternates between 100 and 300 while y steps by 200, giving
                // (100,100), (300,300), (100,500) and (300,700).
                SKPoint point = new SKPoint(100 + 200 * (i % 2), 100 + 200 * i);
                touchPoints.Add(point);
            }
            PaintSurface += CurveButton_PaintSurface;
        }
        void CurveButton_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            SKImageInfo info = e.Info;
            SKCanvas canvas = e.Surface.Canvas;
            canvas.Clear();
            int radius = 40;
            SKRectI rect = info.Rect;
            rect.Inflate(-5, -5);

            using (SKPath path = new SKPath())
            {
                path.MoveTo(rect.Left, rect.Top);
                path.LineTo(rect.Right - radius, rect.Top);

                // The tangent form of ArcTo rounds the corner with a 40-pixel arc that bends from
                // the top edge toward the right edge.
                path.ArcTo(
                    new SKPoint(rect.Right, rect.Top),
                    new SKPoint(rect.Right, rect.Top + radius),
                    radius);

                path.LineTo(rect.Right, rect.Height-radius);

                path.ArcTo(
                    new SKPoint(rect.Right, rect.Height),
                    new SKPoint(rect.Right - radius, rect.Height),
                    radius);

                path.LineTo(rect.Left, rect.Height);

                // Returns to the start with a quadratic curve whose control point lies half the
                // height to the right, so the left side bows into the shape.
                path.QuadTo(
                    new SKPoint(rect.Left + rect.Height / 2, rect.Height / 2),
                    new SKPoint(rect.Left, rect.Top));

                SKRect pathBounds = path.Bounds;

                using (SKPaint paint = new SKPaint())
                {
                    paint.Style = SKPaintStyle.Stroke;
                    paint.Color = SKColors.Blue;
                    paint.StrokeWidth = 10;
                    paint.StrokeJoin = SKStrokeJoin.Round;
                    paint.IsAntialias = true;
                    paint.IsStroke = true;
                    canvas.DrawPath(path, paint);
                }
            }
        }

    }
}
