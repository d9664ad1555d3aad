/*
 * Form model for a new cash collection. The values that need validation live in JsonIgnore
 * ValidatableProperty wrappers, which the view model fills, while the plain properties hold the
 * serialized shape. GetCollectionEntryForPost reads the wrappers rather than the plain properties
 * and keeps only positive amounts, and ValidateFields checks the same wrappers so a caller can
 * stop before posting.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Modules.Bank;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionEntryDto
    {
        public DateTime CollectionDate { get; set; }

        public int CashEntryId { get; set; }

        public string Description { get; set; }

        public string DocumentNumber { get; set; }

        public int UserId { get; set; }

        public List<BankTransactionDetailRow> ApartmentAmounts { get; set; }

        /// <summary>
        /// Keeps an apartment only if at least one of its categories has an InternalValueForPost
        /// above zero, and within that apartment keeps only those categories, copying the amount
        /// into Value. For example, an apartment with categories at 0 and 150 is posted with just
        /// the 150 one, and an apartment whose categories are all 0 is left out. New row and
        /// category objects are built, so the input rows are only read.
        /// </summary>
        public CollectionEntryPostDto GetCollectionEntryForPost(List<BankTransactionDetailRow> apartmentAmounts)
        {
            return new CollectionEntryPostDto
            {
                CashEntryId = InternalCashEntryId.Value,
                CollectionDate = InternalCollectionDate.Value,
                Description = Description,
                DocumentNumber = DocumentNumber,
                ProfileId = InternalUserId.Value,
                ApartmentAmounts = apartmentAmounts
                    .Where(c => c.Categories.Any(cat => cat.InternalValueForPost.Value > 0))
                    .Select(c => new BankTransactionDetailRow
                    {
                        ApartmentId = c.ApartmentId,
                        ApartmentExitDate = c.ApartmentExitDate,
                        ApartmentName = c.ApartmentName,
                        Categories = c.Categories
                            .Where(cat => cat.InternalValueForPost.Value > 0)
                            .Select(cat => new VoucherCategories
                            {
                                Id = cat.Id,
                                Currency = cat.Currency,
                                Name = cat.Name,
                                Value = cat.InternalValueForPost.Value
                            }).ToList()
                    }).ToList()
            };
        }

        public bool ValidateFields()
        {
            // All three validations run before the result is combined, so every invalid field gets
            // its message, not only the first one.
            InternalCollectionDate.Validate();
            InternalCashEntryId.Validate();
            InternalUserId.Validate();

            return InternalCollectionDate.IsValid && InternalCashEntryId.IsValid && InternalUserId.IsValid;
        }

        [JsonIgnore]
        public ValidatableProperty<DateTime> InternalCollectionDate { get; set; } = new ValidatableProperty<DateTime>(false, false);

        [JsonIgnore]
        public ValidatableProperty<int> InternalCashEntryId { get; set; } = new ValidatableProperty<int>(false, false);

        [JsonIgnore]
        public ValidatableProperty<int> InternalUserId { get; set; } = new ValidatableProperty<int>(false, false);

        public CollectionEntryDto()
        {
            AddValidations();
        }

        /// <summary>
        /// The date must be set, and the cash box and person ids must not be zero.
        /// </summary>
        private void AddValidations()
        {
            InternalCollectionDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime> { ValidationMessage = "Tahsilat tarihi seçmelisiniz." });
            InternalCashEntryId.Validations.Add(new IsNotZeroRule<int> { ValidationMessage = "Giriş kasası seçmelisiniz." });
            InternalUserId.Validations.Add(new IsNotZeroRule<int> { ValidationMessage = "Kişi seçmelisiniz." });
        }
    }
}
