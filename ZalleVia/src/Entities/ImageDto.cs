/*
 * Describes an image that is either a picked media file or a URL. Its sizes scale it to the device
 * width less 40 units, and its selection flag notifies bindings on every set. Only Url, Width and
 * Height take part in JSON.
 */
using System;
using ZalleVia.Core.Base;
using Newtonsoft.Json;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

namespace ZalleVia.Entities
{
    public class ImageDto : BindableBase, ISelectable
    {
        private bool _isSelected;

        public string Url { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        [JsonIgnore]
        public string Key { get; set; }

        [JsonIgnore]
        public bool HasRemoveAccess { get; set; }

        [JsonIgnore]
        public bool IsEditable { get; set; }

        [JsonIgnore]
        public double DisplayWidth => App.DeviceWidth - 40;

        /// <summary>
        /// For example, a device width of 400 and a 720 by 540 image give Ratio 360 / 720 = 0.5 and
        /// DisplayHeight 270. A width or height under 1 in magnitude yields 0.
        /// </summary>
        [JsonIgnore]
        public double DisplayHeight => Math.Abs(Height) >= 1 ? Height * Ratio : 0;

        [JsonIgnore]
        public double Ratio => Math.Abs(Width) >= 1 ? (App.DeviceWidth - 40) / Width : 0;

        [JsonIgnore]
        public ImageSource ImageSource
        {
            get
            {
                // A media file takes precedence over Url, and its stream is opened again each time
                // the source loads. Only an absolute URI goes to FromUri. Any other Url, including
                // empty or null, goes to FromFile.
                if (MediaFile != null)
                {
                    return ImageSource.FromStream(() => { return MediaFile.GetStream(); });
                }
                else if (!string.IsNullOrEmpty(Url) && Uri.IsWellFormedUriString(Url, UriKind.Absolute))
                {
                    return ImageSource.FromUri(new Uri(Url));
                }
                else
                {
                    return ImageSource.FromFile(Url);
                }
            }
        }

        [JsonIgnore]
        public MediaFile MediaFile { get; set; }

        [JsonIgnore]
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Equality and hash use only Url, so two images with a null Url are equal and both hash to
        /// 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            var imageDto = obj as ImageDto;

            return imageDto != null && imageDto.Url == Url;
        }

        public override int GetHashCode()
        {
            return Url?.GetHashCode() ?? 0;
        }
    }
}
