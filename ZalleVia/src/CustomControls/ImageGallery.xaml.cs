/*
 * Shows a photo gallery whose displayed list, InternalItemsSource, is fed from two bound lists:
 * ItemsSource holds URL items, shown without remove access, and ByteItemsSource holds in-memory
 * image bytes, shown as editable. Tapping the add action takes or picks a photo through the media
 * plugin, checking permissions on iOS first, reads the photo's bytes, and appends entries that
 * share one GUID key to the displayed list, ByteItemsSource and ItemsSource. RemovePhotoCommand
 * deletes the matching entries from the bound lists by Url or Key, and then the displayed entry.
 * Information and settings popups are single reused instances, pushed only after any open popups
 * are closed.
 */
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Templates.Popups;
using ZalleVia.Utility;
using FFImageLoading.Forms;
using MvvmHelpers;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalleVia.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageGallery : ContentView
    {
        /// <summary>
        /// Created on first use in ShowActionPopup and reused for every later settings prompt.
        /// </summary>
        public ActionPopup ActionPopupPage { get; set; }
        /// <summary>
        /// Created on first use in ShowSuccessInformationPopup and reused for every later message.
        /// </summary>
        private InformationPopup PopupPage;
        private ObservableRangeCollection<ImageDto> _internalItemsSource;
        /// <summary>
        /// The setter raises PropertyChanged so that bindings pick up a newly created collection,
        /// for example when one of the ??= assignments below creates the first list.
        /// </summary>
        public ObservableRangeCollection<ImageDto> InternalItemsSource
        {
            get => _internalItemsSource;
            set
            {
                _internalItemsSource = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The change callback only reacts when the new value is an IList&lt;ImageUrlItem&gt;;
        /// other list types are accepted but nothing is displayed for them.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(ImageGallery), default(IList), BindingMode.OneWay, null, ItemsSourceChanged);
        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// When true, the add action goes straight to the camera and skips the source action sheet.
        /// </summary>
        public static readonly BindableProperty IsOnlyTakePhotoProperty = BindableProperty.Create(nameof(IsOnlyTakePhoto), typeof(bool), typeof(ImageGallery), default(bool), BindingMode.OneWay);
        public bool IsOnlyTakePhoto
        {
            get { return (bool)GetValue(IsOnlyTakePhotoProperty); }
            set { SetValue(IsOnlyTakePhotoProperty, value); }
        }

        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(ImageGallery), AppResources.ImageGallery_FotografEkle, BindingMode.OneWay);
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        public static readonly BindableProperty BodyTextProperty = BindableProperty.Create(nameof(BodyText), typeof(string), typeof(ImageGallery), AppResources.ImageGallery_DosyaSecFotografCek, BindingMode.OneWay);
        public string BodyText
        {
            get { return (string)GetValue(BodyTextProperty); }
            set { SetValue(BodyTextProperty, value); }
        }

        public static readonly BindableProperty IsEditableProperty = BindableProperty.Create(nameof(IsEditable), typeof(bool), typeof(ImageGallery), default(bool), BindingMode.OneWay);
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        /// <summary>
        /// Copied onto photos added through the add action only; entries built from ItemsSource
        /// always get false and entries from ByteItemsSource always get true.
        /// </summary>
        public static readonly BindableProperty HasRemoveAccessProperty = BindableProperty.Create(nameof(HasRemoveAccess), typeof(bool), typeof(ImageGallery), true, BindingMode.OneWay);
        public bool HasRemoveAccess
        {
            get { return (bool)GetValue(HasRemoveAccessProperty); }
            set { SetValue(HasRemoveAccessProperty, value); }
        }

        public static readonly BindableProperty ShowLabelProperty = BindableProperty.Create(nameof(ShowLabel), typeof(bool), typeof(ImageGallery), default(bool), BindingMode.OneWay);
        public bool ShowLabel
        {
            get { return (bool)GetValue(ShowLabelProperty); }
            set { SetValue(ShowLabelProperty, value); }
        }

        /// <summary>
        /// TwoWay, so a list that this control creates when the property is null flows back to the
        /// bound source.
        /// </summary>
        public static readonly BindableProperty ByteItemsSourceProperty = BindableProperty.Create(nameof(ByteItemsSource), typeof(IList), typeof(ImageGallery), default(IList), BindingMode.TwoWay, null, ByteItemsSourceChanged);
        public IList ByteItemsSource
        {
            get { return (IList)GetValue(ByteItemsSourceProperty); }
            set { SetValue(ByteItemsSourceProperty, value); }
        }

        public ICommand SelectImageCommand { get; set; }

        public ICommand RemovePhotoCommand { get; set; }

        /// <summary>
        /// Adds to the displayed list rather than replacing it, so entries from a previously
        /// assigned list stay visible. A null, empty or non-ImageItem value is ignored. Each
        /// MediaFile is rebuilt with a stream factory that wraps the stored bytes in a new
        /// MemoryStream whenever it is called, so the image no longer depends on the original file
        /// stream.
        /// </summary>
        static void ByteItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ImageGallery imageGallery)
            {
                if (newValue is IList<ImageItem> byteItemsSource && byteItemsSource.Count > 0)
                {
                    imageGallery.InternalItemsSource ??= new ObservableRangeCollection<ImageDto>();
                    imageGallery.InternalItemsSource.AddRange(byteItemsSource.Select(x => new ImageDto
                    {
                        Key = x.Key,
                        Url = x.MediaFile.Path,
                        MediaFile = new MediaFile(x.MediaFile.Path, () => new MemoryStream(x.ImageByte)),
                        IsEditable = true,
                        HasRemoveAccess = true
                    }), System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                }
            }
        }


        /// <summary>
        /// Follows the same append-only pattern as ByteItemsSourceChanged. URL entries carry no
        /// Key, so RemovePhotoCommand can match them only by Url.
        /// </summary>
        static void ItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is ImageGallery imageGallery)
            {
                if (newValue is IList<ImageUrlItem> newImageList && newImageList.Count > 0)
                {
                    imageGallery.InternalItemsSource ??= new ObservableRangeCollection<ImageDto>();
                    imageGallery.InternalItemsSource.AddRange(newImageList.Select(x => new ImageDto
                    {
                        Url = x.Url,
                        HasRemoveAccess = false
                    }), System.Collections.Specialized.NotifyCollectionChangedAction.Add);
                }
            }
        }

        /// <summary>
        /// The commands are plain properties that raise no change notification, so they are created
        /// before InitializeComponent applies the XAML.
        /// </summary>
        public ImageGallery()
        {
            HeaderText = AppResources.ImageGallery_FotografEkle;
            BodyText = AppResources.ImageGallery_DosyaSecFotografCek;
            InitCommands();
            InitializeComponent();
        }

        void InitCommands()
        {
            // Opens the carousel modally over the whole displayed list, starting at the tapped
            // entry. It does nothing if no list exists yet.
            SelectImageCommand = new CustomCommand(async (e) =>
            {
                if (e is ImageDto imageDto && InternalItemsSource is { } imageList)
                {
                    await NavigationManager.PushModalAsync(new GalleryCarousel(imageList, imageDto), false);
                }
            });

            // Removing items from the bound lists does not call the property-changed callbacks,
            // because the property values themselves are not replaced, so the displayed entry has
            // to be removed separately on the main thread.
            RemovePhotoCommand = new CustomCommand((e) =>
            {
                if (e is ImageDto image)
                {
                    // A photo added through the add action has the same Url and Key in both lists,
                    // so both lookups find it. An entry that came only from ItemsSource matches by
                    // Url alone.
                    var imageUrl = ItemsSource?.Cast<ImageUrlItem>()?.FirstOrDefault(c => c.Url == image.Url);
                    var imageByte = ByteItemsSource?.Cast<ImageItem>()?.FirstOrDefault(c => c.Key == image.Key);

                    if (imageUrl is { })
                        ItemsSource.Remove(imageUrl);

                    if (imageByte is { })
                        ByteItemsSource.Remove(imageByte);

                    Device.BeginInvokeOnMainThread(() => InternalItemsSource.Remove(image));
                }
            });
        }

        /// <summary>
        /// Caps additions made through this handler at 10 displayed entries. With 10 entries
        /// already shown, a popup appears and nothing else happens. The bound lists can still
        /// supply more.
        /// </summary>
        async void SelectAction_Tapped(object sender, EventArgs e)
        {
            if (InternalItemsSource is { } && InternalItemsSource.Count >= 10)
            {
                await ShowSuccessInformationPopup(AppResources.ImageGallery_EnFazla10Adet);
                return;
            }

            // Disabled while the media flow is awaited so a second tap cannot start another
            // capture. It is re-enabled whether or not a photo was obtained.
            sl_selectAction.IsEnabled = false;

            MediaFile currentPhoto = null;

            if (IsOnlyTakePhoto)
            {
                currentPhoto = await TakePhoto();
            }
            else
            {
                // The sheet's cancel button uses the Tamam resource and there is no destruction
                // button. The returned button text is compared with the two option resources, so
                // choosing cancel matches neither and leaves currentPhoto null.
                var action = await Application.Current.MainPage.DisplayActionSheet(AppResources.ImageGallery_GorseliNeredenEklemekIstersiniz,
                AppResources.ImageGallery_Tamam,
                null,
                AppResources.ImageGallery_GaleridenEkle,
                AppResources.ImageGallery_FotografCek);

                if (action is { })
                {
                    if (action == AppResources.ImageGallery_FotografCek)
                    {
                        currentPhoto = await TakePhoto();
                    }
                    else if (action == AppResources.ImageGallery_GaleridenEkle)
                    {
                        currentPhoto = await PickPhoto();
                    }
                }
            }

            sl_selectAction.IsEnabled = true;

            if (currentPhoto is { })
            {
                // One GUID links the displayed entry, the byte item and the URL item, which is
                // what lets RemovePhotoCommand find the byte item by Key.
                var key = Guid.NewGuid().ToString();
                var imageUrlItem = new ImageUrlItem
                {
                    Key = key,
                    Url = currentPhoto.Path
                };

                var imageItem = new ImageItem
                {
                    Key = key,
                }; ;

                // Reads the rotated stream into an array of its reported Length and keeps the
                // bytes together with the MediaFile.
                using (var streamImage = currentPhoto.GetStreamWithImageRotatedForExternalStorage())
                {
                    var length = streamImage.Length;
                    var tmpByte = new byte[length];
                    await streamImage.ReadAsync(tmpByte, 0, (int)length);
                    imageItem.ImageByte = tmpByte;
                    imageItem.MediaFile = currentPhoto;
                }

                // The displayed entry is added directly here, before the bound lists are updated.
                InternalItemsSource ??= new ObservableRangeCollection<ImageDto>();
                InternalItemsSource.Add(new ImageDto
                {
                    Url = imageUrlItem.Url,
                    IsEditable = true,
                    HasRemoveAccess = HasRemoveAccess,
                    Key = imageUrlItem.Key,
                });

                // Assigning a new list raises ByteItemsSourceChanged with an empty list, which
                // adds nothing, so the photo is not shown twice. Adding to an existing list raises
                // no callback at all. ItemsSource is appended to only if a list is bound; none is
                // created for it.
                ByteItemsSource ??= new List<ImageItem>();
                ByteItemsSource?.Add(imageItem);
                ItemsSource?.Add(imageUrlItem);
            }
        }

        /// <summary>
        /// Initialization errors are logged and swallowed, so the availability and support checks
        /// that follow still run.
        /// </summary>
        private async Task InitializeCrossMedia()
        {
            try
            {
                await CrossMedia.Current.Initialize();
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Cannot access Camera module." + Environment.NewLine + e);
            }
        }

        /// <summary>
        /// Only iOS checks and requests camera permission. On Android cameraStatus stays Unknown,
        /// and the platform test below lets the call through, leaving permission failures to
        /// MediaPermissionException.
        /// </summary>
        public async Task<MediaFile> TakePhoto()
        {
            await InitializeCrossMedia();

            PermissionStatus cameraStatus = PermissionStatus.Unknown;

            if (Device.RuntimePlatform == "iOS")
            {
                cameraStatus = await Permissions.CheckStatusAsync<Permissions.Camera>();

                if (cameraStatus != PermissionStatus.Granted)
                {
                    try
                    {
                        cameraStatus = await Permissions.RequestAsync<Permissions.Camera>();
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine(ex);
                    }
                }
            }
            MediaFile file = null;

            if (Device.RuntimePlatform == "Android" || cameraStatus == PermissionStatus.Granted)
            {
                // Returns null after telling the user when no camera is present or taking photos
                // is unsupported.
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await ShowSuccessInformationPopup(AppResources.ImageGallery_FotografEkleyebilmenizIcinKameraya);

                    return null;
                }

                // Scales the photo so neither side exceeds 1024 pixels, saves it at quality 50
                // without album copy or metadata, and allows cropping.
                var options = new StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.MaxWidthHeight,
                    MaxWidthHeight = 1024,
                    CompressionQuality = 50,
                    SaveToAlbum = false,
                    SaveMetaData = false,
                    AllowCropping = true,
                    Directory = "Velledor",
                };

                try
                {
                    file = await CrossMedia.Current.TakePhotoAsync(options);
                }
                catch (MediaPermissionException ex)
                {
                    System.Console.WriteLine(ex);
                    // ShowSettingDialog acts only on iOS, so on Android a permission exception
                    // just logs and returns a null file.
                    await ShowSettingDialog(true);
                }

                return file;
            }
            else
            {
                // This branch is reached only on iOS when camera permission was not granted.
                await ShowSettingDialog(true);
                return null;
            }
        }

        /// <summary>
        /// Mirrors TakePhoto but uses the Photos permission and the pick-support check. It sets no
        /// size limit and uses compression quality 10, and it returns null on denial or when
        /// picking is unsupported.
        /// </summary>
        private async Task<MediaFile> PickPhoto()
        {
            await InitializeCrossMedia();

            PermissionStatus mediaLibraryStatus = PermissionStatus.Unknown;

            if (Device.RuntimePlatform == "iOS")
            {
                mediaLibraryStatus = await Permissions.CheckStatusAsync<Permissions.Photos>();

                if (mediaLibraryStatus != PermissionStatus.Granted)
                {
                    try
                    {
                        mediaLibraryStatus = await Permissions.RequestAsync<Permissions.Photos>();
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine(ex);
                    }
                }
            }

            MediaFile file = null;

            if (Device.RuntimePlatform == "Android" || mediaLibraryStatus == PermissionStatus.Granted)
            {
                if (!CrossMedia.Current.IsPickPhotoSupported)
                {
                    await ShowSuccessInformationPopup(AppResources.ImageGallery_FotografEkleyebilmenizIcinGaleri);
                    return null;
                }
                var options = new PickMediaOptions
                {
                    SaveMetaData = false,
                    CompressionQuality = 10,
                };

                try
                {
                    file = await CrossMedia.Current.PickPhotoAsync(options);
                }
                catch (MediaPermissionException)
                {
                    await ShowSettingDialog(false);
                }
            }
            else
            {
                await ShowSettingDialog(false);
            }
            return file;
        }

        /// <summary>
        /// Does nothing on other platforms. On iOS it waits 500 ms, then queues the popup on the
        /// main thread without awaiting it, so the returned task completes before the popup
        /// appears.
        /// </summary>
        private async Task ShowSettingDialog(bool isCamera)
        {
            if (Device.RuntimePlatform == "iOS")
            {
                await Task.Delay(500);
                Device.BeginInvokeOnMainThread(async () =>
                             {
                                 // The accept button opens the app's settings page and the cancel
                                 // button closes all popups.
                                 await ShowActionPopup(
                                     isCamera ? AppResources.ImageGallery_FotografEkleyebilmenizIcinKameraya1 : AppResources.ImageGallery_FotografEkleyebilmenizIcinGaleri,
                                     AppResources.ImageGallery_Ayarlar,
                                     AppResources.ImageGallery_Vazgec,
                                     new CustomCommand(AppInfo.ShowSettingsUI),
                                     new CustomCommand(async () => await CancelPopup()));
                             });
            }
        }

        private async Task CancelPopup()
        {
            await RgPluginExtensionsHelper.PopAllPopupCustom(true);
        }

        /// <summary>
        /// The single instance has every property reset on each call, so no text, command or icon
        /// setting carries over from an earlier prompt. All open popups are closed before the push.
        /// </summary>
        protected async Task ShowActionPopup(string message, string acceptButtonText, string cancelButtonText, ICommand acceptCommand, ICommand cancelCommand, string svgName = "InformationIcon.svg")
        {
            if (ActionPopupPage == null)
                ActionPopupPage = new ActionPopup();

            ActionPopupPage.SvgName = svgName;
            ActionPopupPage.ShowHeaderSvg = true;
            ActionPopupPage.CancelButtonText = cancelButtonText;
            ActionPopupPage.AcceptButtonText = acceptButtonText;
            ActionPopupPage.AcceptCommand = acceptCommand;
            ActionPopupPage.CancelCommand = cancelCommand;
            ActionPopupPage.Message = message;
            ActionPopupPage.HeaderText = string.Empty;
            ActionPopupPage.ShowHeaderText = false;
            ActionPopupPage.ShowAcceptButtonSvg = false;
            ActionPopupPage.ShowCancelButtonSvg = false;
            ActionPopupPage.AcceptButtonSvgName = string.Empty;
            ActionPopupPage.CancelButtonSvgName = string.Empty;
            ActionPopupPage.ShowBoxView = false;
            await CancelPopup();
            await PopupNavigation.Instance.PushAsync(ActionPopupPage);
        }

        /// <summary>
        /// Closes open popups first. A null or empty ButtonText falls back to the Tamam resource.
        /// </summary>
        async Task ShowSuccessInformationPopup(string message, string ButtonText = null)
        {
            await CancelPopup();

            if (PopupPage == null)
                PopupPage = new InformationPopup();

            PopupPage.SvgName = "InformationIcon.svg";
            PopupPage.ButtonText = string.IsNullOrEmpty(ButtonText) ? AppResources.ImageGallery_Tamam : ButtonText;
            PopupPage.Message = message;
            await PopupNavigation.Instance.PushAsync(PopupPage);
        }
    }
}
