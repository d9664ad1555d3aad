/*
 * Carries the fields of one collection record, plus validatable copies of the date, cash entry,
 * person, apartment, category and amount that an edit form binds to. The plain properties are the
 * serialized data, while the Internal wrappers are marked JsonIgnore and hold what the user edits.
 * FillInternalValues copies the date and amount into the wrappers, ValidateFields checks the
 * wrappers, and FillValues copies the edited wrapper values back into the plain properties.
 * Callers therefore fill the wrappers, let the user edit, validate, and then call FillValues
 * before the record is sent or saved.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionDetailDto : BindableBase
    {
        public string ExternalId { get; set; }
        public DateTime CollectionDate { get; set; }
        public string CashEntryExternalId { get; set; }
        public string CashEntryName { get; set; }
        public string Description { get; set; }
        public string DocumentNumber { get; set; }
        public string ProfileExternalId { get; set; }
        public string ProfileName { get; set; }
        public string ApartmentExternalId { get; set; }
        public string ApartmentName { get; set; }
        public string CategoryExternalId { get; set; }
        public string CategoryName { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public bool IsLocked { get; set; }
        public bool IsLockedInvoice { get; set; }
        public CollectionPrintDto PrintData { get; set; }

        /// <summary>
        /// The Internal wrappers are kept out of JSON, so only the plain properties above travel
        /// with the data.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<DateTime> InternalCollectionDate { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalCashEntryId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalUserId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalApartmentId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalCategoryId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<decimal> InternalAmountValue { get; set; }

        /// <summary>
        /// All six wrappers are created before AddValidations runs, because it adds rules to their
        /// Validations lists.
        /// </summary>
        public CollectionDetailDto()
        {
            InternalCollectionDate = new ValidatableProperty<DateTime>();
            InternalCashEntryId = new ValidatableProperty<string>();
            InternalUserId = new ValidatableProperty<string>();
            InternalApartmentId = new ValidatableProperty<string>();
            InternalCategoryId = new ValidatableProperty<string>();
            InternalAmountValue = new ValidatableProperty<decimal>();

            AddValidations();
        }

        /// <summary>
        /// Only four wrappers get a rule here; InternalApartmentId and InternalCategoryId have none
        /// added in this class.
        /// </summary>
        public void AddValidations()
        {
            InternalCollectionDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime> { ValidationMessage = AppResources.CollectionEntryDto_TahsilatTarihiSecmelisiniz });
            InternalCashEntryId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.CollectionEntryDto_GirisKasasiSecmelisiniz });
            InternalUserId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.CollectionEntryDto_KisiSecmelisiniz });
            InternalAmountValue.Validations.Add(new IsNotNegativeRule<decimal> { ValidationMessage = AppResources.CollectionEntryDto_GecerliBirTutarGiriniz });
        }

        /// <summary>
        /// Each wrapper is validated on its own line before the results are combined, because a
        /// single &amp;&amp; chain would stop at the first failure and leave the later fields'
        /// validation state stale.
        /// </summary>
        public bool ValidateFields()
        {
            InternalCollectionDate.Validate();
            InternalCashEntryId.Validate();
            InternalUserId.Validate();
            InternalApartmentId.Validate();
            InternalCategoryId.Validate();
            InternalAmountValue.Validate();

            return InternalCollectionDate.IsValid && InternalCashEntryId.IsValid &&
                   InternalUserId.IsValid  && InternalApartmentId.IsValid && InternalCategoryId.IsValid && InternalAmountValue.IsValid;
        }

        /// <summary>
        /// Only the date and the amount are pushed into the wrappers; the cash entry, person,
        /// apartment and category wrappers are not filled from the record here. The change
        /// notification is raised after each assignment so bound controls show the copied value.
        /// </summary>
        public void FillInternalValues()
        {
            InternalCollectionDate.Value = CollectionDate;
            InternalCollectionDate.RaiseValuePropertyChanged();

            InternalAmountValue.Value = Amount;
            InternalAmountValue.RaiseValuePropertyChanged();
        }

        /// <summary>
        /// This is the reverse of FillValues' counterpart and copies all six wrappers, including
        /// the IDs. The person wrapper feeds ProfileExternalId, and the matching Name properties
        /// are not updated, so they can disagree with a newly chosen ID.
        /// </summary>
        public void FillValues()
        {
            CollectionDate =InternalCollectionDate.Value;

            CashEntryExternalId = InternalCashEntryId.Value;
            
            ApartmentExternalId= InternalApartmentId.Value;
            
            CategoryExternalId = InternalCategoryId.Value;
            
            ProfileExternalId = InternalUserId.Value;

            Amount = InternalAmountValue.Value;
        }
    }
}
