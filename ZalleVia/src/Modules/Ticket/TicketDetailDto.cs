/*
 * Carries an existing ticket's editable details, with validation for status, type and priority.
 * Three JsonIgnore ValidatableProperty wrappers copy their values into StatusId, TicketTypeId and
 * PriorityId through ValueChangedCallBack. ValidateFields checks only those three, so Title,
 * Description and the other ids are never validated here. StatusColor and StatusTextForGrouping
 * cast StatusId to TicketStatus and call its display extensions.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using ZalleVia.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace ZalleVia.Modules.Ticket
{
    public class TicketDetailDto : BindableBase
    {
        public string TicketExternalId { get; set; }
        public string Title { get; set; }
        public string ApartmentName { get; set; }
        public string UserFullName { get; set; }
        public DateTime CreatedAt { get; set; }
        public int StatusId { get; set; }
        public int TicketTypeId { get; set; }
        public string FaultExternalId { get; set; }
        public string TicketSubTypeExternalId { get; set; }
        public string TicketSecondSubTypeExternalId { get; set; }
        public string DepartmentExternalId { get; set; }
        public int SectionId { get; set; }
        public string PersonelExternalId { get; set; }
        public string Description { get; set; }
        public int PriorityId { get; set; }
        public DateTime? CompletedDate { get; set; }

        /// <summary>
        /// ImageUrls is marked MultipartIgnore while ImageBytes is not, so the two lists are
        /// handled differently wherever that attribute is read.
        /// </summary>
        [MultipartIgnore]
        public IList<ImageUrlItem> ImageUrls { get; set; }
        public IList<ImageItem> ImageBytes { get; set; }
        private ObservableCollection<TicketNoteDto> _notes;
        /// <summary>
        /// Starts out null, because the constructor creates only the image lists.
        /// </summary>
        public ObservableCollection<TicketNoteDto> Notes
        {
            get => _notes;
            set => this.SetProperty(ref _notes, value);
        }
        [JsonIgnore]
        public string PersonnelName { get; set; }
        [JsonIgnore]
        public Color StatusColor => ((TicketStatus)StatusId).ToColor();
        [JsonIgnore]
        public string StatusTextForGrouping => ((TicketStatus)StatusId).ToGroupText();

        #region internal
        [JsonIgnore]
        public ValidatableProperty<int> InternalTicketTypeId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalTicketStatusId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalPriorityId { get; set; }

        #endregion

        public TicketDetailDto()
        {
            ImageUrls = new List<ImageUrlItem>();
            ImageBytes = new List<ImageItem>();
            InternalTicketTypeId = new ValidatableProperty<int>
            {
                ValueChangedCallBack = e => TicketTypeId = e
            };
            InternalTicketStatusId = new ValidatableProperty<int>
            {
                ValueChangedCallBack = e => StatusId = e
            };
            InternalPriorityId = new ValidatableProperty<int>
            {
                ValueChangedCallBack = e => PriorityId = e
            };

            AddValidations();
        }

        private void AddValidations()
        {
            InternalTicketStatusId.Validations.Add(new IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.Dtos_IsTakibiDurumunuSecmelisiniz
            });

            InternalTicketTypeId.Validations.Add(new IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.Dtos_IstekTipiSecmelisiniz
            });

            InternalPriorityId.Validations.Add(new IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.Dtos_OncelikDurumunuSecmelisiniz
            });
        }


        /// <summary>
        /// Runs all three validations before reading any IsValid, so each invalid field shows its
        /// message.
        /// </summary>
        public bool ValidateFields()
        {
            InternalTicketStatusId.Validate();
            InternalTicketTypeId.Validate();
            InternalPriorityId.Validate();

            return InternalTicketStatusId.IsValid
                && InternalTicketTypeId.IsValid
                && InternalPriorityId.IsValid;
        }
    }
}
