// Stands in for FFImageLoading's CachedImage (package not served): an Image with the cache and
// transformation settings; the host, standing in for the renderer that loads the picture, reports
// a loaded picture's size through SendSuccess.
using System;
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty CacheDurationProperty =
            BindableProperty.Create(nameof(CacheDuration), typeof(TimeSpan?), typeof(CachedImage));

        public TimeSpan? CacheDuration
        {
            get => (TimeSpan?)GetValue(CacheDurationProperty);
            set => SetValue(CacheDurationProperty, value);
        }

        public static readonly BindableProperty TransformationsProperty =
            BindableProperty.Create(nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage),
                defaultValueCreator: b => new List<ITransformation>());

        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }

        public event EventHandler<CachedImageEvents.SuccessEventArgs> Success;

        /// <summary>Called by the host once it has loaded the picture of Source.</summary>
        public void SendSuccess(ImageInformation imageInformation)
            => Success?.Invoke(this, new CachedImageEvents.SuccessEventArgs(imageInformation));
    }

    public static class CachedImageEvents
    {
        public class SuccessEventArgs : EventArgs
        {
            public SuccessEventArgs(ImageInformation imageInformation) { ImageInformation = imageInformation; }
            public ImageInformation ImageInformation { get; }
        }
    }
}

namespace FFImageLoading.Work
{
    public class ImageInformation
    {
        public int OriginalWidth { get; set; }
        public int OriginalHeight { get; set; }
    }

    public interface ITransformation
    {
        string Key { get; }
    }
}

namespace FFImageLoading
{
    /// <summary>The package's image loader; the host loads the pictures, so it has nothing to do.</summary>
    public static class ImageService { }
}

namespace FFImageLoading.Cache
{
    public enum CacheType { Memory, Disk, All }
}
