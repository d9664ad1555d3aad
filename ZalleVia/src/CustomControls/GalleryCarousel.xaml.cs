/*
 * A modal page lists images with one marked as selected, and a tap closes it by popping the modal.
 * Each image keeps its source aspect ratio: the load-success handler stores width divided by
 * height on the image, and it and the size-changed handler set the height from the current width
 * and that ratio, so whichever event fires once both are known sizes the image.
 */
using System.Collections.Generic;
using System.Linq;
using ZalleVia.Entities;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GalleryCarousel : ContentPage
    {
        public List<ImageDto> ImageItemSource { get; set; }

        public static readonly BindableProperty SelectedImageProperty =
            BindableProperty.Create(nameof(SelectedImage), typeof(ImageDto), typeof(GalleryCarousel), null, BindingMode.TwoWay);

        public ImageDto SelectedImage
        {
            get => (ImageDto) GetValue(SelectedImageProperty);
            set => SetValue(SelectedImageProperty, value);
        }
        

        public GalleryCarousel(IEnumerable<ImageDto> images, ImageDto selectedImage)
        {
            ImageItemSource = images.ToList();
            // This changes the caller's object, not a copy of it.
            selectedImage.IsSelected = true;
            SelectedImage = selectedImage;
            InitializeComponent();
        }


        private async void TapGestureRecognizer_Tapped(object sender, System.EventArgs e)
        {
            await Utility.NavigationManager.PopModalAsync();
        }

        private void CachedImage_OnSuccess(object sender, CachedImageEvents.SuccessEventArgs e)
        {
            if (sender is CustomCachedImage customCachedImage)
            {
                double imageWidth = e.ImageInformation.OriginalWidth;
                double imageHeight = e.ImageInformation.OriginalHeight;
                // For example, a 1200 by 800 image gives a ratio of 1.5, so at width 300 the
                // height is 200.
                var ratio = imageWidth / imageHeight;
                customCachedImage.Ratio = ratio;

                // Before layout the width is not yet positive, so sizing waits for the
                // size-changed handler.
                if (customCachedImage.Width > 0 && customCachedImage.Ratio !=0)
                {
                    customCachedImage.HeightRequest = customCachedImage.Width / customCachedImage.Ratio;
                }
            }
        }

        private void CachedImage_OnSizeChanged(object sender, System.EventArgs e)
        {
            // A ratio of 0 means the image has not loaded yet, so the height is left alone.
            if (sender is CustomCachedImage customCachedImage && customCachedImage.Width > 0 && customCachedImage.Ratio != 0)
            {
                customCachedImage.HeightRequest = customCachedImage.Width / customCachedImage.Ratio;
            }
        }
    }
}
