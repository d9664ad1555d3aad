/*
 * Holds a debit record's posted and displayed fields, plus a set of JSON-ignored validatable
 * wrappers that carry the editable form values and their rules. The constructor attaches the rules
 * to the wrappers, including a due-date comparison that follows the debit date as it changes.
 * GetDebitForPost copies wrapper values and expense totals into the plain properties and returns
 * the same instance. FillValidatablePropertiesForEdit goes the other way, loading stored values
 * back into the wrappers and validating them. ValidateFields runs every rule-bearing wrapper and
 * reports whether all passed.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalleVia.Modules.Debit 
{
    public class DebitDetailDto
    {
        public string ExternalId { get; set; }

        public DateTime Date { get; set; }

        public string FiscalQuarterExternalId { get; set; }

        public string FiscalQuarterName { get; set; }

        public DateTime DueDate { get; set; }

        public string ProfileExternalId { get; set; }

        public string ProfileName { get; set; }

        public string ApartmentExternalId { get; set; }

        public string ApartmentName { get; set; }

        public string CategoryExternalId { get; set; }

        public string CategoryName { get; set; }

        public List<ExpenseItemDto> ExpenseItem { get; set; }

        public decimal? SubTotal { get; set; }

        public decimal? VatTotal { get; set; }

        public decimal Total { get; set; }

        public string Description { get; set; }

        public string Currency { get; set; }

        public string CreateDate { get; set; }

        public DebitReceiptPrintDto DebitPrintDto { get; set; }

        public bool CompensationApply { get; set; }

        public DateTime? CompensationStartDate { get; set; }

        public int? CompensationCalculateType { get; set; }

        public decimal CompensationRate { get; set; }

        public int? CompensationDateType { get; set; }

        public decimal CompensationTotal { get; set; }

        #region Validations
        /// <summary>
        /// These wrappers are excluded from JSON, so only the plain properties above are
        /// serialized. The category wrapper gets no rule and is not checked by ValidateFields.
        /// </summary>
        [JsonIgnore] public ValidatableProperty<DateTime?> InternalDebitDate { get; set; } = new ValidatableProperty<DateTime?>(showValidationMessageAfterFirstChange: true);
        [JsonIgnore] public ValidatableProperty<DateTime?> InternalDebitDueDate { get; set; } = new ValidatableProperty<DateTime?>();
        [JsonIgnore] public ValidatableProperty<string> InternalFiscalQuarterId { get; set; } = new ValidatableProperty<string>();
        [JsonIgnore] public ValidatableProperty<string> InternalUserId { get; set; } = new ValidatableProperty<string>();
        [JsonIgnore] public ValidatableProperty<string> InternalApartmentId { get; set; } = new ValidatableProperty<string>();
        [JsonIgnore] public ValidatableProperty<string> InternalCategoryId { get; set; } = new ValidatableProperty<string>();
        #endregion

        /// <summary>
        /// Mutates this instance rather than building a copy. Null dates fall back to the current
        /// time, and the expense list is stored as given, so a null list makes the LINQ sums throw.
        /// </summary>
        public DebitDetailDto GetDebitForPost(List<ExpenseItemDto> expenses, bool usingVat)
        {
            Date = InternalDebitDate.Value ?? DateTime.Now;
            DueDate = InternalDebitDueDate.Value ?? DateTime.Now;

            ProfileExternalId = InternalUserId.Value;
            ExpenseItem = expenses;
            FiscalQuarterExternalId = InternalFiscalQuarterId.Value;
            ApartmentExternalId = InternalApartmentId.Value;
            CategoryExternalId = InternalCategoryId.Value;

            SubTotal = ExpenseItem.Sum(c => c.Amount);

            // With VAT on, the VAT total is the sum of each item's AmountWithVatRate. With VAT
            // off, it is zero rather than null.
            VatTotal = usingVat ? ExpenseItem.Sum(c => c.AmountWithVatRate) : decimal.Zero;

            // Example: amounts 100 and 50 with AmountWithVatRate 18 and 9 give SubTotal 150,
            // VatTotal 27 and Total 177. Without VAT, Total is 150. An empty list gives zeros.
            Total = usingVat ? ExpenseItem.Sum(c => c.AmountWithVatRate) + ExpenseItem.Sum(c => c.Amount) : ExpenseItem.Sum(c => c.Amount);

            return this;
        }

        /// <summary>
        /// Sets wrapper values from the loaded record and validates right away, so an edit form
        /// opens with messages for any missing field.
        /// </summary>
        public void FillValidatablePropertiesForEdit()
        {
            InternalDebitDate.Value = Date;
            InternalDebitDueDate.Value = DueDate;
            InternalUserId.Value = ProfileExternalId;
            InternalFiscalQuarterId.Value = FiscalQuarterExternalId;
            InternalApartmentId.Value = ApartmentExternalId;
            InternalCategoryId.Value = CategoryExternalId;
            ValidateFields();
        }

        public DebitDetailDto()
        {
            // Property initializers run before this body, so every wrapper already exists when
            // rules are added.
            AddValidations();
        }

        private void AddValidations()
        {
            InternalDebitDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime?>
            {
                ValidationMessage = AppResources.Dto_BorclandirmaTarihiSecmelisiniz
            });

            InternalDebitDueDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime?>
            {
                ValidationMessage = AppResources.Dto_SonOdemeTarihiSecmelisiniz
            });

            // CompareValue is captured once here, from whatever the debit date holds at
            // construction. The callback below keeps it current afterwards.
            DateTimeCompareRule<DateTime?> compareRule = new DateTimeCompareRule<DateTime?>
            {
                ValidationMessage = AppResources.Dto_SonOdemeTarihiEvrak,
                CompareValue = InternalDebitDate.Value,
                OnlyDateCompare = true
            };

            // When the debit date changes, the due date is revalidated against the new value.
            // Without this, the due-date message would stay stale until the due date itself was
            // touched.
            InternalDebitDate.ValueChangedCallBack = (e) =>
            {
                compareRule.CompareValue = e;
                InternalDebitDueDate.Validate();
            };

            InternalDebitDueDate.Validations.Add(compareRule);

            InternalFiscalQuarterId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Dto_AidatDonemiSecmelisiniz
            });

            InternalUserId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.CollectionEntryDto_KisiSecmelisiniz
            });

            InternalApartmentId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.Dto_DaireSecmelisiniz
            });
        }

        /// <summary>
        /// Every Validate call runs before the results are combined. Each field therefore gets its
        /// message, which a short-circuiting &amp;&amp; over Validate calls would skip.
        /// </summary>
        public bool ValidateFields()
        {
            InternalDebitDate.Validate();
            InternalDebitDueDate.Validate();
            InternalFiscalQuarterId.Validate();
            InternalUserId.Validate();
            InternalApartmentId.Validate();

            bool result = InternalApartmentId.IsValid && InternalDebitDueDate.IsValid && InternalDebitDate.IsValid && InternalFiscalQuarterId.IsValid && InternalUserId.IsValid;
            return result;
        }
    }
}
