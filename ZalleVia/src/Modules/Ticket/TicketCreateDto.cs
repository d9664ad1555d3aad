/*
 * Holds a new ticket's fields for sending, together with a validation layer for the fields the
 * form requires. Six JsonIgnore ValidatableProperty wrappers are what the form edits. Each
 * wrapper's ValueChangedCallBack copies its value into the matching plain property, and only the
 * plain properties are serialized. The two stay in step only while input goes through the
 * wrappers. ValidateFields runs the rules on every wrapper and reports whether all of them pass.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZalleVia.Modules.Ticket
{
    public class TicketCreateDto : BindableBase
    {
        public string Title { get; set; }
        public string UserExternalId { get; set; }
        public string ApartmentExternalId { get; set; }
        public int StatusId { get; set; }
        public int TicketTypeId { get; set; }
        /// <summary>
        /// FaultExternalId, the sub-type ids, DepartmentExternalId, SectionId and
        /// PersonelExternalId have no wrapper, so ValidateFields never checks them.
        /// </summary>
        public string FaultExternalId { get; set; }
        public string TicketSubTypeExternalId { get; set; }
        public string TicketSecondSubTypeExternalId { get; set; }
        public string DepartmentExternalId { get; set; }
        public int SectionId { get; set; }
        public string PersonelExternalId { get; set; }
        public string Description { get; set; }
        public int PriorityId { get; set; }
        /// <summary>
        /// The constructor creates both image lists empty, so they are non-null unless replaced.
        /// </summary>
        public IList<ImageUrlItem> ImageUrls { get; set; }
        public IList<ImageItem> ImageBytes { get; set; }
        private ObservableCollection<TicketNoteDto> _notes;
        /// <summary>
        /// Not created by the constructor, so Notes is null until assigned. SetProperty raises a
        /// change notification when the collection is replaced.
        /// </summary>
        public ObservableCollection<TicketNoteDto> Notes
        {
            get => _notes;
            set => this.SetProperty(ref _notes, value);
        }

        #region internal
        /// <summary>
        /// Left out of JSON so that only the plain values reach the service.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<string> InternalTitle { get; set; }

        [JsonIgnore]
        public ValidatableProperty<int> InternalTicketTypeId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalTicketStatusId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<int> InternalPriorityId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalUserId { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalDescription { get; set; }

        #endregion
        public TicketCreateDto()
        {
            ImageUrls = new List<ImageUrlItem>();
            ImageBytes = new List<ImageItem>();

            InternalTitle = new ValidatableProperty<string>()
            {
                ValueChangedCallBack = e => Title = e
            };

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
            InternalUserId = new ValidatableProperty<string>
            {
                ValueChangedCallBack = e => UserExternalId = e
            };
            InternalDescription = new ValidatableProperty<string>
            {
                ValueChangedCallBack = e => Description = e
            };
            // Must run after the wrappers are built, because it adds rules to their Validations
            // lists.
            AddValidations();

        }

        private void AddValidations()
        {
            InternalTitle.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Dtos_KonuGirmelisiniz
            });
            InternalDescription.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.FeedbackPageViewModel_AciklamaAlaniBosOlmamalidir
            });

            // Integer ids use IsNotZeroRule, so 0 means nothing was chosen. For example,
            // TicketTypeId left at its default of 0 fails with the ticket-type message.
            InternalTicketTypeId.Validations.Add(new IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.Dtos_IstekTipiSecmelisiniz
            });
            InternalTicketStatusId.Validations.Add(new IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.Dtos_IsTakibiDurumunuSecmelisiniz
            });

            InternalPriorityId.Validations.Add(new IsNotZeroRule<int>
            {
                ValidationMessage = AppResources.Dtos_OncelikDurumunuSecmelisiniz
            });
            InternalUserId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.CollectionEntryDto_KisiSecmelisiniz
            });
        }

        /// <summary>
        /// All six Validate calls run before IsValid is read, so every invalid field gets its
        /// message in one pass, not just the first one that fails.
        /// </summary>
        public bool ValidateFields()
        {
            InternalTitle.Validate();

            InternalDescription.Validate();

            InternalTicketTypeId.Validate();
            InternalTicketStatusId.Validate();
            InternalPriorityId.Validate();
            InternalUserId.Validate();

            return
            InternalTitle.IsValid
            && InternalTicketTypeId.IsValid
            && InternalTicketStatusId.IsValid
            && InternalPriorityId.IsValid
            && InternalUserId.IsValid
            && InternalDescription.IsValid;

        }
    }
}
