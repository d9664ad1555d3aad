/*
 * Defines a popup page that shows an image from a URL held in a bindable property, and closes
 * itself through an event handler.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.Templates.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageGalleryPopup : PopupPage
    {
        public ImageGalleryPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds two-way by default and starts as an empty string, so ImageUrl reads as empty
        /// rather than null until it is set.
        /// </summary>
        public static readonly BindableProperty ImageUrlProperty =
            BindableProperty.Create(propertyName: "ImageUrl",
                returnType: typeof(string),
                declaringType: typeof(ImageGalleryPopup),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.TwoWay);

        public string ImageUrl
        {
            get => (string)GetValue(ImageUrlProperty);
            set => SetValue(ImageUrlProperty, value);
        }

        /// <summary>
        /// Matches the event-handler signature and awaits PopAllPopupCustom with true.
        /// </summary>
        async void CloseImagePopup(object sender, EventArgs e)
        {

            await this.Navigation.PopAllPopupCustom(true);
        }
    }
}
