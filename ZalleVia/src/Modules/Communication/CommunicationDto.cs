/*
 * Holds a communication request in two forms: validatable Internal properties, and plain
 * properties that are serialized for posting. The constructor attaches the fixed rules.
 * ValidateFields fits the rules on the two search id fields to the chosen receiver type and checks
 * every field. GetCommunicationForPost copies the Internal values into a fresh instance.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace ZalleVia.Modules.Communication
{
    public class CommunicationDto
    {
        /// <summary>
        /// Rules must be attached here, before any call to ValidateFields, since the four fixed
        /// rules are added nowhere else.
        /// </summary>
        public CommunicationDto()
        {
            AddValidations();
        }

        public int CommunicationTypeId { get; set; }

        public string TemplateExternalId { get; set; }

        public int ReceiverTypeId { get; set; }

        public string ProfileExternalId { get; set; }

        public string PersonnelExternalId { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// The Internal properties are marked JsonIgnore, so Newtonsoft.Json serializes only the
        /// plain properties above.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<int> InternalCommunicationTypeId { get; set; } = new ValidatableProperty<int>(false, false);

        [JsonIgnore]
        public ValidatableProperty<string> InternalTemplateId { get; set; } = new ValidatableProperty<string>(false, false);

        [JsonIgnore]
        public ValidatableProperty<int> InternalReceiverTypeId { get; set; } = new ValidatableProperty<int>(false, false);

        [JsonIgnore]
        public ValidatableProperty<string> InternalUserSearchId { get; set; } = new ValidatableProperty<string>(false, false);

        [JsonIgnore]
        public ValidatableProperty<string> InternalPersonnelSearchId { get; set; } = new ValidatableProperty<string>(false, false);

        [JsonIgnore]
        public ValidatableProperty<string> InternalDescription { get; set; } = new ValidatableProperty<string>(false, false);

        /// <summary>
        /// The two search id fields get no rules here; ValidateFields adds them depending on the
        /// receiver type.
        /// </summary>
        private void AddValidations()
        {
            InternalCommunicationTypeId.Validations.Add(new IsNotZeroRule<int> { ValidationMessage = AppResources.CommunicationDto_IletisimTuruSecmelisiniz });
            InternalTemplateId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.CommunicationDto_SablonSecmelisiniz });
            InternalReceiverTypeId.Validations.Add(new IsNotZeroRule<int> { ValidationMessage = AppResources.CommunicationDto_AliciSecmelisiniz });
            InternalDescription.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.CommunicationDto_LutfenMesajIcerigiYaziniz });
        }


        /// <summary>
        /// isSpecialTemplate decides whether the message text is required; by default
        /// InternalDescription is not validated and does not affect the result.
        /// </summary>
        public bool ValidateFields(bool isSpecialTemplate = false)
        {
            // Every field is validated before the result is combined, so each field's message
            // state is refreshed even when an earlier field already failed.
            InternalCommunicationTypeId.Validate();
            InternalTemplateId.Validate();
            InternalReceiverTypeId.Validate();
            // Value 10 requires the profile search id and drops any rule on the personnel one,
            // value 8 does the reverse, and any other value leaves both without rules.
            if (InternalReceiverTypeId.Value == 10)
            {
                InternalPersonnelSearchId.Validations.Clear();
                // Adding only when the list is empty keeps repeated calls from stacking duplicate
                // rules.
                if (!InternalUserSearchId.Validations.Any())
                {
                    InternalUserSearchId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.CollectionEntryDto_KisiSecmelisiniz });
                }
            }
            else if (InternalReceiverTypeId.Value == 8)
            {
                InternalUserSearchId.Validations.Clear();
                if (!InternalPersonnelSearchId.Validations.Any())
                {
                    InternalPersonnelSearchId.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = AppResources.CommunicationDto_PersonelSecmelisiniz });
                }
            }
            else
            {
                InternalUserSearchId.Validations.Clear();
                InternalPersonnelSearchId.Validations.Clear();
            }
            InternalUserSearchId.Validate();
            InternalPersonnelSearchId.Validate();
            bool isValidDynamicTempalte = true;
            if (isSpecialTemplate)
            {
                InternalDescription.Validate();
                isValidDynamicTempalte = InternalDescription.IsValid;
            }

            // This chain only combines IsValid flags computed above, so short-circuiting here
            // skips no validation.
            return InternalCommunicationTypeId.IsValid &&
                InternalTemplateId.IsValid &&
                InternalReceiverTypeId.IsValid &&
                InternalUserSearchId.IsValid &&
                InternalPersonnelSearchId.IsValid &&
                isValidDynamicTempalte;
        }


        /// <summary>
        /// The copy is built with new, so its constructor attaches its own set of rules; Message is
        /// copied whatever isSpecialTemplate was.
        /// </summary>
        public CommunicationDto GetCommunicationForPost()
        {
            CommunicationDto CommunicationDto = new CommunicationDto
            {
                CommunicationTypeId = InternalCommunicationTypeId.Value,
                TemplateExternalId = InternalTemplateId.Value,
                ReceiverTypeId = InternalReceiverTypeId.Value,
                ProfileExternalId = InternalUserSearchId.Value,
                PersonnelExternalId = InternalPersonnelSearchId.Value,
                Message = InternalDescription.Value,
            };
            return CommunicationDto;
        }


    }
}
