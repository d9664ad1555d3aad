// Stands in for SkiaSharp.Svg's SKSvg (package not served): hands the parsing on to the served
// Svg.Skia, and records the picture over the document's size (width/height), as SKSvg does;
// Svg.Skia's own picture spans only what is drawn (nothing, for blank art).
using System.IO;

namespace SkiaSharp.Extended.Svg
{
    public class SKSvg
    {
        readonly global::Svg.Skia.SKSvg svg = new global::Svg.Skia.SKSvg();

        public SKPicture Picture { get; private set; }

        public SKPicture Load(Stream stream)
        {
            var document = global::Svg.SvgDocument.Open<global::Svg.SvgDocument>(stream);
            var drawn = svg.FromSvgDocument(document);
            var box = document.ViewBox;
            var percent = document.Width.Type == global::Svg.SvgUnitType.Percentage && box.Width > 0;
            var size = percent ? new SKSize(box.Width, box.Height) : new SKSize(document.Width.Value, document.Height.Value);
            using (var recorder = new SKPictureRecorder())
            {
                var canvas = recorder.BeginRecording(SKRect.Create(size.Width, size.Height));
                if (drawn != null) canvas.DrawPicture(drawn);
                // A recording with no drawing at all comes back with an empty bounds; an unseen rectangle keeps the size.
                using (var unseen = new SKPaint { Color = SKColors.Transparent }) canvas.DrawRect(SKRect.Create(size.Width, size.Height), unseen);
                return Picture = recorder.EndRecording();
            }
        }
    }
}
