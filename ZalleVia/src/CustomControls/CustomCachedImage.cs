/*
 * Extends the FFImageLoading cached image with a settable Ratio value.
 */
using FFImageLoading.Forms;

namespace ZalleVia.CustomControls
{
    public class CustomCachedImage : CachedImage
    {
        public double Ratio { get; set; }
    }
}
