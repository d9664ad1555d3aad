/*
 * Holds one tour checkpoint as a bindable model whose status display follows its data. The Status
 * and Note setters both call UpdateUI, which picks the text, icon and colour that the view binds
 * to. Assigning ControlQuestions makes each question restore its chosen answer from its answers'
 * IsSelected flags. Members marked JsonIgnore are left out of JSON serialization, and equality
 * goes by ExternalId alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalleVia.Core.Base;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using MvvmHelpers;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ZalleVia.Modules.Tours.Models
{
    /// <summary>
    /// One checkpoint of a running tour, with the status text, icon and colour shown for it.
    /// </summary>
    public class ControlPointInfoDto : BindableBase
    {
        /// <summary>
        /// Each backing field is written through SetProperty, which raises the change notification
        /// for its property.
        /// </summary>
        private ObservableRangeCollection<QuestionInfoDto> _controlQuestions;
        
        private string _note;

        private string _arrivalMoment;
        
        private Color _statusColor;
        
        private string _statusText;
        
        private string _statusIcon;

        public string ExternalId { get; set; }
        
        public string ControlListExternalId { get; set; }

        public string Name { get; set; }

        private ControlPointStatus _status;

        public ControlPointStatus Status
        {
            get => _status;
            set
            {
                // UpdateUI runs even when SetProperty finds the value unchanged, so the display is
                // re-derived on every assignment.
                SetProperty(ref _status, value);
                UpdateUI();
            }
        }

        public string Description { get; set; }

        public string NfcCode { get; set; }

        public string QrData { get; set; }
        
        public DateTime? ArrivalDate { get; set; }

        /// <summary>
        /// After a new list of questions is assigned, each question restores its selected answer
        /// from the IsSelected flags.
        /// </summary>
        public ObservableRangeCollection<QuestionInfoDto> ControlQuestions
        {
            get => _controlQuestions;
            // Only assigning a new collection runs FillSelectedAnswer; adding items to the current
            // collection does not.
            set
            {
                SetProperty(ref _controlQuestions, value);
                if (HasControlQuestions)
                {
                    foreach (var item in ControlQuestions)
                    {
                        item.FillSelectedAnswer();
                    }
                }
            }
        }

        public IList<ImageItem> ImageBytes { get; set; }
        
        public string Note
        {
            get => _note;
            set
            {
                SetProperty(ref _note, value);
                // HasNote is computed and has no setter of its own, so its change notification is
                // raised here.
                OnPropertyChanged("HasNote");
                // Changing the note re-derives the status display, because a read point asks for a
                // note until one exists.
                UpdateUI();
            }
        }
        
        public string ArrivalMoment
        {
            get => _arrivalMoment;
            set => SetProperty(ref _arrivalMoment, value);
        }

        /// <summary>
        /// Both Read and Unread count as completed; every other status does not.
        /// </summary>
        [JsonIgnore]
        public bool IsCompleted => Status == ControlPointStatus.Read || Status == ControlPointStatus.Unread;

        [JsonIgnore]
        public bool HasDescription => !string.IsNullOrEmpty(Description);

        [JsonIgnore]
        public bool HasControlQuestions => ControlQuestions != null && ControlQuestions.Any();
        
        [JsonIgnore]
        public bool HasNote => !string.IsNullOrEmpty(Note);
        
        /// <summary>
        /// A date at 14:05 gives "14:05 | ", and a null date gives an empty string; HH is the
        /// 24-hour clock.
        /// </summary>
        [JsonIgnore]
        public string ArrivalTime => ArrivalDate == null ? string.Empty : ArrivalDate.Value.ToString("HH:mm") + " | ";
        
        [JsonIgnore]
        public bool IsQr { get; set; }

        [JsonIgnore] 
        public Color StatusColor
        {
            get => _statusColor;
            set => SetProperty(ref _statusColor, value);
        }
        
        [JsonIgnore] 
        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }
        
        [JsonIgnore] 
        public string StatusIcon
        {
            get => _statusIcon;
            set => SetProperty(ref _statusIcon, value);
        }
        
        private void UpdateUI()
        {
            // Any status other than Read shows the grey unread state, whatever the note holds.
            if (Status != ControlPointStatus.Read)
            {
                StatusText = AppResources.MissingPointDto_Okunamadi;
                StatusIcon = "NfcUnreadIcon.svg";
                StatusColor = Color.FromHex("#8E8E93");
            }
            else
            {
                // A read point with a null or empty note prompts for a note; once a note exists,
                // it offers to edit it.
                if (string.IsNullOrEmpty(Note))
                {
                    StatusText = AppResources.MissingPointDto_NotEkle;
                    StatusIcon = "AddNoteIcon.svg";
                    StatusColor = Color.FromHex("#E42929");
                }
                else if (!string.IsNullOrEmpty(Note))
                {
                    StatusText = AppResources.MissingPointDto_NotuDuzenle;
                    StatusIcon = "AddNoteIcon.svg";
                    StatusColor = Color.FromHex("#8E8E93");
                }
            }
        }

        /// <summary>
        /// Runs UpdateUI so the three display fields are set before any property is assigned; the
        /// default Status value decides which branch applies.
        /// </summary>
        public ControlPointInfoDto()
        {
            UpdateUI();
        }
        
        /// <summary>
        /// Two checkpoints are equal when their ExternalIds match.
        /// </summary>
        public override bool Equals(object obj)
        {
            // The as cast yields null both for null and for objects of another type, so Equals
            // returns false for them.
            var item = obj as ControlPointInfoDto;

            return item != null && (item.ExternalId == this.ExternalId);
        }
        
        public override int GetHashCode()
        {
            // Matches Equals: a null ExternalId hashes to 0, and two checkpoints that both have a
            // null ExternalId are equal.
            return ExternalId?.GetHashCode() ?? 0;
        }
    }
}
