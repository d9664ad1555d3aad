/*
 * Builds the payload for creating a collection. The user's chosen date, cash entry and person are
 * held in validatable wrappers that are excluded from JSON and checked together. FillValues then
 * copies them into the serialized fields, along with only the apartments and categories that
 * received a positive amount. FillValues reads the wrappers as they stand and does not validate
 * them itself.
 */
using ZalleVia.Core.Base;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionCreateDto : BindableBase
    {
        public DateTime CollectionDate { get; set; }

        public string CashEntryExternalId { get; set; }

        public string Description { get; set; }

        public string DocumentNumber { get; set; }

        public string ProfileExternalId { get; set; }

        /// <summary>
        /// Sent in JSON as ApartmentAmounts.
        /// </summary>
        [JsonProperty("ApartmentAmounts")]
        public List<ApartmentCollectionDto> Apartments { get; set; }

        [JsonIgnore]
        public ValidatableProperty<DateTime> InternalCollectionDate { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalCashEntryId { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalUserId { get; set; }

        public CollectionCreateDto()
        {
            InternalCollectionDate = new ValidatableProperty<DateTime>(false, false);
            InternalCashEntryId = new ValidatableProperty<string>(false, false);
            InternalUserId = new ValidatableProperty<string>(false, false);

            AddValidations();
        }

        private void AddValidations()
        {
            InternalCollectionDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime>
            {
                ValidationMessage = AppResources.CollectionEntryDto_TahsilatTarihiSecmelisiniz
            });
            InternalCashEntryId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.CollectionEntryDto_GirisKasasiSecmelisiniz
            });
            InternalUserId.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = AppResources.CollectionEntryDto_KisiSecmelisiniz
            });
        }

        /// <summary>
        /// All three are validated before any result is combined, so each field gets its own
        /// message even when an earlier one fails; the final &amp;&amp; only reads the stored
        /// results.
        /// </summary>
        public bool ValidateFields()
        {
            InternalCollectionDate.Validate();
            InternalCashEntryId.Validate();
            InternalUserId.Validate();

            return InternalCollectionDate.IsValid && InternalCashEntryId.IsValid && InternalUserId.IsValid;
        }

        public void FillValues(IEnumerable<ApartmentCollectionDto> apartments)
        {
            // Description and DocumentNumber are not touched here and keep whatever was assigned
            // directly.
            CashEntryExternalId = InternalCashEntryId.Value;
            ProfileExternalId = InternalUserId.Value;
            CollectionDate = InternalCollectionDate.Value;

            // Keeps an apartment only if at least one category has a posted amount above zero,
            // then rebuilds it with just those categories, each carrying the posted amount as its
            // Value. Example: postings of 0, 150 and -5 yield one category with Value 150; an
            // apartment whose postings are all 0 is dropped entirely.
            Apartments = apartments
                .Where(c => c.Categories.Any(cat => cat.InternalValueForPost.Value > 0))
                .Select(c => new ApartmentCollectionDto
                {
                    ApartmentExternalId = c.ApartmentExternalId,
                    ApartmentExitDate = c.ApartmentExitDate,
                    ApartmentName = c.ApartmentName,
                    Categories = c.Categories
                        .Where(cat => cat.InternalValueForPost.Value > 0)
                        .Select(cat => new CollectionCategoryDto
                        {
                            ExternalId = cat.ExternalId,
                            Currency = cat.Currency,
                            Name = cat.Name,
                            Value = cat.InternalValueForPost.Value
                        }).ToList()
                })
                .ToList();
        }
    }
}
