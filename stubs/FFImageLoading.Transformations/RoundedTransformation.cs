// Stands in for FFImageLoading's RoundedTransformation (package not served): the settings the XAML
// gives; the host draws no pictures, so the rounding itself is not applied.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }
        public double CropWidthRatio { get; set; } = 1;
        public double CropHeightRatio { get; set; } = 1;

        public string Key => $"RoundedTransformation,radius={Radius},cropWidthRatio={CropWidthRatio},cropHeightRatio={CropHeightRatio}";
    }
}
