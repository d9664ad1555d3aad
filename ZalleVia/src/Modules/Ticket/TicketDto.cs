/*
 * A ticket as read from the service, with properties derived for display. Status feeds StatusColor
 * and StatusTextForGrouping through TicketStatus extension methods. The Mobile* properties replace
 * a null or empty value with " - ": for example, AssignedPersonel null gives MobilePersonelName "
 * - ", and "Ali" gives "Ali". The derived properties are JsonIgnore and computed on each read.
 */
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public class TicketDto : BindableBase
    {
        public string TicketExternalId { get; set; }
        public string Title { get; set; }
        public string ApartmentName { get; set; }
        public string AssignedPersonel { get; set; }
        public DateTime CreatedDate { get; set; }       
        public string DepartmentName { get; set; }
        public DateTime? CompletedDate { get; set; }
        public string TicketType { get; set; }
        public string FaultType { get; set; }
        public string SubFaultType { get; set; }
        public string SecondSubFaultType { get; set; }

        public TicketStatus Status { get; set; }

        public IList<ImageUrlItem> ImageUrls { get; set; }
        private ObservableCollection<TicketNoteDto> _notes;
        /// <summary>
        /// CompletedTicketDetailViewModel adds, edits and removes entries here, and replaces a null
        /// value with a new collection. The setter raises a notification only when the whole
        /// collection is replaced.
        /// </summary>
        public ObservableCollection<TicketNoteDto> Notes
        {
            get => _notes;
            set => this.SetProperty(ref _notes, value);
        }
        [JsonIgnore]
        public Color StatusColor => Status.ToColor();
        [JsonIgnore]
        public string StatusTextForGrouping => Status.ToGroupText();
        [JsonIgnore]
        public string MobilePersonelName => !string.IsNullOrEmpty(AssignedPersonel) ? AssignedPersonel : " - ";
        [JsonIgnore]
        public string MobileDepartmentName => !string.IsNullOrEmpty(DepartmentName) ? DepartmentName : " - ";
        [JsonIgnore]
        public string MobileFaultType => !string.IsNullOrEmpty(FaultType) ? FaultType : " - ";
        [JsonIgnore]
        public string MobileSubFaultType => !string.IsNullOrEmpty(SubFaultType) ? SubFaultType : " - ";
        [JsonIgnore]
        public string MobileSecondSubFaultType => !string.IsNullOrEmpty(SecondSubFaultType) ? SecondSubFaultType : " - ";
        /// <summary>
        /// Only ImageUrls is created; Notes stays null until set.
        /// </summary>
        public TicketDto()
        {
            ImageUrls = new List<ImageUrlItem>();
        }
    }
}
