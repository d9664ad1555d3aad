/*
 * Holds the full detail of one fault for a bindable detail screen and turns it back into a
 * FaultCreateDto for saving. IsCompleted and DeviceDetail raise change notifications when set. The
 * JsonIgnore properties are layout and label helpers that are derived on the client and never
 * serialized.
 */
namespace ZalleVia.Modules.Fault.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;
    using ZalleVia.Core.Base;
    using ZalleVia.Entities;
    using ZalleVia.Globalization;
    using ZalleVia.Modules.Devices;

    public class FaultDetailDto : BindableBase
    {
        private bool _isCompleted;
        private DeviceInfoDto _deviceDetail;

        public string ExternalId { get; set; }
        public string Subject { get; set; }
        public FaultStatus Status { get; set; }
        public FaultPriority Priority { get; set; }
        public string Reason { get; set; }
        public string Operations { get; set; }
        public string PartsExchange { get; set; }
        public List<AppliedMaintenanceDto> AppliedMaintenance { get; set; }

        public bool IsCompleted
        {
            get => _isCompleted;
            set
            {
                _isCompleted = value;
                OnPropertyChanged(nameof(IsCompleted));
            }
        }

        public IList<ImageUrlItem> ImageUrls { get; set; } = new List<ImageUrlItem>();

        public IList<ImageItem> ImageBytes { get; set; } = new List<ImageItem>();

        public DeviceInfoDto DeviceDetail
        {
            get => _deviceDetail;
            set
            {
                _deviceDetail = value;
                OnPropertyChanged(nameof(DeviceDetail));
            }
        }

        /// <summary>
        /// Grows by 70 per applied-maintenance entry plus a fixed 50, so three entries give 3 * 70
        /// + 50 = 260. A null or empty list gives 0.
        /// </summary>
        [JsonIgnore]
        public double AppliedMaintenanceRowHeight => AppliedMaintenance != null && AppliedMaintenance.Any() ? AppliedMaintenance.Count * 70 + 50 : 0;
        /// <summary>
        /// Chooses between two resource strings depending on IsCompleted.
        /// </summary>
        [JsonIgnore]
        public string ImageGalleryText => IsCompleted ? AppResources.FaultDetailDto_Fotograflar : AppResources.ImageGallery_FotografEkle;

        /// <summary>
        /// Casts Status and Priority to their int values and takes DeviceExternalId from
        /// DeviceDetail, which is null when no device detail is loaded. ImageBytes is passed as the
        /// same list instance. ImageUrls and AppliedMaintenance are not carried over.
        /// </summary>
        public FaultCreateDto ToPost()
        {
            return new FaultCreateDto
            {
                ExternalId = ExternalId,
                DeviceExternalId = DeviceDetail?.ExternalId,
                Subject = Subject,
                Status = (int)Status,
                Priority = (int)Priority,
                Reason = Reason,
                Operations = Operations,
                PartsExchange = PartsExchange,
                Images = ImageBytes
            };
        }
    }
}
