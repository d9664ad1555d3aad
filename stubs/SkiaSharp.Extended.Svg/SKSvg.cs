// Stands in for SkiaSharp.Svg's SKSvg (package not served): hands the parsing on to the served
// Svg.Skia.
using System.IO;

namespace SkiaSharp.Extended.Svg
{
    public class SKSvg
    {
        readonly global::Svg.Skia.SKSvg svg = new global::Svg.Skia.SKSvg();

        public SKPicture Picture => svg.Picture;

        public SKPicture Load(Stream stream) => svg.Load(stream);
    }
}
