/*
 * Holds one campaign application form: plain string fields that Newtonsoft.Json serializes for
 * posting, paired with ValidatableProperty wrappers and display flags that are marked JsonIgnore
 * so only the form data travels. The FormControls list decides which inputs are shown and which
 * rules apply. A caller copies the plain values into the wrappers with FillInternalValues, builds
 * rules with AddValidations, checks them with ValidateFields, and copies the edited wrapper values
 * back with FillPostValues before sending. CampaignResultDto carries what comes back after
 * submission, with flags telling whether a promo code or link is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Entities;
using ZalleVia.Globalization;
using Newtonsoft.Json;

namespace ZalleVia.Modules.SpecialOffers.Models
{
    /// <summary>
    /// The plain strings are the wire shape; each Internal property is the editable, validated copy
    /// of the same-named string, and the two meet only in FillInternalValues and FillPostValues.
    /// </summary>
    public class CampaignFormDto
    {

        /// <summary>
        /// ExternalId has no wrapper and no rule, so it passes through unchanged between load and
        /// post.
        /// </summary>
        public string ExternalId{ get;set;}
        public string FullName{ get;set;}
        public string SiteName{ get;set;}
        public string ApartmentNo{ get;set;}
        public string EmailAddress{ get;set;}
        public string PhoneNumber{ get;set;}
        public string IdentityNumber{ get;set;}
        public string City{ get;set;}
        public string District{ get;set;}
        public string Address{ get;set;}
 
        /// <summary>
        /// These four have no wrapper, flag or rule here; they are serialized exactly as set.
        /// </summary>
        public string ClarificationText{ get;set;}
        public string CommercialElectronicText{ get;set;}
        public CampaignMarketingType Type{ get;set;}
        public string MoreInfo{ get;set;}

        /// <summary>
        /// VehicleYear is kept as a string like the others, so it uses the same string wrapper and
        /// non-empty rule.
        /// </summary>
        public string VehicleBrand{ get;set;}
        public string VehicleModel{ get;set;}
        public string VehiclePlate{ get;set;}
        public string VehicleYear{ get;set;}

        /// <summary>
        /// Title, Image and ImageUrl are skipped by JSON in both directions, so a deserialized form
        /// leaves them at their defaults until code sets them.
        /// </summary>
        [JsonIgnore]
        public string Title{ get;set;}

        [JsonIgnore]
        public ImageDto Image{ get;set;}

        [JsonIgnore]
        public string ImageUrl{ get;set;}

        /// <summary>
        /// The wrappers are created in the constructor and never replaced by this class, so rules
        /// added by AddValidations stay on the same instances that ValidateFields later checks.
        /// </summary>
        [JsonIgnore]
        public ValidatableProperty<string> InternalFullName { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalSiteName { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalApartmentNo { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalEmailAddress { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalPhoneNumber { get; set; }
        
        [JsonIgnore]
        public ValidatableProperty<string> InternalVehicleBrand { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalVehicleModel { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalVehiclePlate { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalVehicleYear { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalIdentityNumber { get; set; }

        [JsonIgnore]
        public ValidatableProperty<string> InternalAddress { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalCity { get; set; }
        [JsonIgnore]
        public ValidatableProperty<string> InternalDistrict { get; set; }




        /// <summary>
        /// A field counts as disabled once its plain value is non-empty: FullName "A" makes
        /// IsFullNameDisabled true, while null or "" leaves it editable. These read the plain
        /// properties, so after FillPostValues they follow what was typed, not what was loaded.
        /// </summary>
        [JsonIgnore]
        public bool IsFullNameDisabled => !string.IsNullOrEmpty(FullName);
        [JsonIgnore]
        public bool IsSiteNameDisabled => !string.IsNullOrEmpty(SiteName);
        [JsonIgnore]
        public bool IsApartmentNoDisabled => !string.IsNullOrEmpty(ApartmentNo);
        [JsonIgnore]
        public bool IsEmailAddressDisabled => !string.IsNullOrEmpty(EmailAddress);
        [JsonIgnore]
        public bool IsPhoneNumberDisabled => !string.IsNullOrEmpty(PhoneNumber);

        [JsonIgnore]
        public bool IsVehicleBrandDisabled => !string.IsNullOrEmpty(VehicleBrand);
        [JsonIgnore]
        public bool IsVehicleModelDisabled => !string.IsNullOrEmpty(VehicleModel);
        [JsonIgnore]
        public bool IsVehiclePlateDisabled => !string.IsNullOrEmpty(VehiclePlate);
        [JsonIgnore]
        public bool IsVehicleYearDisabled=> !string.IsNullOrEmpty(VehicleYear);
    
        [JsonIgnore]
        public bool IsIdentityNumberDisabled=> !string.IsNullOrEmpty(IdentityNumber);

        [JsonIgnore]
        public bool IsAddressDisabled=> !string.IsNullOrEmpty(Address);
        [JsonIgnore]
        public bool IsCityDisabled=> !string.IsNullOrEmpty(City);
        [JsonIgnore]
        public bool IsDistrictDisabled => !string.IsNullOrEmpty(District);

        /// <summary>
        /// A field is visible when any FormControls entry has the matching input type and
        /// IsEnabled; IsRequired plays no part. Each read rescans the list, and this class raises
        /// no change notification when FormControls changes.
        /// </summary>
        [JsonIgnore]
        public bool IsFullNameVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.NameSurname && c.IsEnabled);
        [JsonIgnore]
        public bool IsSiteNameVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.SiteName && c.IsEnabled);
        [JsonIgnore]
        public bool IsApartmentNoVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.ApartmentNo && c.IsEnabled);
        [JsonIgnore]
        public bool IsEmailAddressVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.Email && c.IsEnabled);
        [JsonIgnore]
        public bool IsPhoneNumberVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.Phone && c.IsEnabled);
        [JsonIgnore]
        public bool IsVehicleBrandVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.VehicleBrand && c.IsEnabled);
        [JsonIgnore]
        public bool IsVehicleModelVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.VehicleModel && c.IsEnabled);
        [JsonIgnore]
        public bool IsVehiclePlateVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.VehiclePlate && c.IsEnabled);
        [JsonIgnore]
        public bool IsVehicleYearVisible=> FormControls.Any(c => c.InputType == CampaignFormInputType.VehicleYear && c.IsEnabled);
        /// <summary>
        /// IdentityNumber maps to the TcNo input type.
        /// </summary>
        [JsonIgnore]
        public bool IsIdentityNumberVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.TcNo && c.IsEnabled);
        [JsonIgnore]
        public bool IsAddressVisible  => FormControls.Any(c => c.InputType == CampaignFormInputType.Address && c.IsEnabled);
        [JsonIgnore]
        public bool IsCityVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.City && c.IsEnabled);
        [JsonIgnore]
        public bool IsDistrictVisible => FormControls.Any(c => c.InputType == CampaignFormInputType.District && c.IsEnabled);

        /// <summary>
        /// Every wrapper starts with no rules, so the validation and copy methods can use them
        /// without null checks; rules come only from AddValidations.
        /// </summary>
        public CampaignFormDto()
        {
            InternalIdentityNumber = new ValidatableProperty<string>();
            InternalFullName = new ValidatableProperty<string>();
            InternalSiteName = new ValidatableProperty<string>();
            InternalApartmentNo = new ValidatableProperty<string>();
            InternalEmailAddress = new ValidatableProperty<string>();
            InternalPhoneNumber = new ValidatableProperty<string>();
            InternalVehicleBrand = new ValidatableProperty<string>();
            InternalVehicleModel = new ValidatableProperty<string>();
            InternalVehiclePlate = new ValidatableProperty<string>();
            InternalVehicleYear = new ValidatableProperty<string>();
            InternalAddress = new ValidatableProperty<string>();
            InternalCity = new ValidatableProperty<string>();
            InternalDistrict = new ValidatableProperty<string>();
        }
        /// <summary>
        /// An empty list makes every visibility flag false and makes AddValidations add nothing.
        /// The list is not JsonIgnore, so it is serialized with the form.
        /// </summary>
        public List<FormControlDto> FormControls { get; set; } = new List<FormControlDto>();
        /// <summary>
        /// Rules are appended and never cleared, so a second call adds each rule again to the same
        /// wrapper. Most fields get a non-empty rule only when an enabled control of their type is
        /// also required. Email, phone and identity number instead get a format rule whenever their
        /// control is enabled, plus a non-empty rule when required. Example: a single Phone control
        /// with IsEnabled true and IsRequired false gives InternalPhoneNumber only the
        /// PhoneNumberValidationRule.
        /// </summary>
        public void AddValidations()
        {
            if (FormControls.Any(c => c.InputType == CampaignFormInputType.NameSurname && c.IsEnabled && c.IsRequired))
            {
                InternalFullName.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenAdiniziVeSoyadinizi});
            }


            if (FormControls.Any(c => c.InputType == CampaignFormInputType.SiteName && c.IsEnabled && c.IsRequired))
            {
                InternalSiteName.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenSiteAdiniYaziniz});
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.ApartmentNo && c.IsEnabled && c.IsRequired))
            {
                InternalApartmentNo.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenDaireAdiniYaziniz});
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.Email && c.IsEnabled))
            {
                InternalEmailAddress.Validations.Add(new EmailValidationRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenEPostaAdresiniziYaziniz});
                // This inner check tests IsRequired alone; it is reached only after an enabled
                // Email control was found above.
                if (FormControls.Any(c => c.InputType == CampaignFormInputType.Email && c.IsRequired))
                {
                    InternalEmailAddress.Validations.Add(new IsNotNullOrEmptyRule<string>()
                        {ValidationMessage = AppResources.CampaignFormDto_EPostaAdresiniziYaziniz});
                }
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.Phone && c.IsEnabled))
            {
                InternalPhoneNumber.Validations.Add(new PhoneNumberValidationRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_TelefonNumaraniziGiriniz});
                if (FormControls.Any(c => c.InputType == CampaignFormInputType.Phone && c.IsRequired))
                {
                    InternalPhoneNumber.Validations.Add(new IsNotNullOrEmptyRule<string>()
                        {ValidationMessage = AppResources.CampaignFormDto_LutfenTelefonNumaraniziYaziniz});
                }
            }

            //* Araç Bilgileri validasyonları

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.VehicleBrand && c.IsEnabled && c.IsRequired))
            {
                // Vehicle fields get only the non-empty rule, with no format check on plate or
                // year.
                InternalVehicleBrand.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenAracinizinMarkasiniBelirtiniz});
            }
            
            if (FormControls.Any(c => c.InputType == CampaignFormInputType.VehicleModel && c.IsEnabled && c.IsRequired))
            {
                InternalVehicleModel.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenAracinizinModeliniBelirtiniz});
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.VehiclePlate && c.IsEnabled && c.IsRequired))
            {
                InternalVehiclePlate.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenAracPlakaniziGiriniz});
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.VehicleYear && c.IsEnabled && c.IsRequired))
            {
                InternalVehicleYear.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenAracinizinYiliniGiriniz});
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.TcNo && c.IsEnabled))
            {
                // The format rule is added even when the field is optional; the non-empty rule
                // below adds the required check.
                InternalIdentityNumber.Validations.Add(new IdentityNumberValidationRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenGecerliTCKimlik});
                if (FormControls.Any(c => c.InputType == CampaignFormInputType.TcNo && c.IsRequired))
                {
                    InternalIdentityNumber.Validations.Add(new IsNotNullOrEmptyRule<string>()
                        {ValidationMessage = AppResources.CampaignFormDto_LutfenTCKimlikNumaranizi});
                }
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.Address && c.IsEnabled && c.IsRequired))
            {
                InternalAddress.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenAdresBilginiziGiriniz});
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.City && c.IsEnabled && c.IsRequired))
            {
                InternalCity.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenIlBilgileriniziGiriniz});
            }

            if (FormControls.Any(c => c.InputType == CampaignFormInputType.District && c.IsEnabled && c.IsRequired))
            {
                InternalDistrict.Validations.Add(new IsNotNullOrEmptyRule<string>()
                    {ValidationMessage = AppResources.CampaignFormDto_LutfenIlceBilgileriniziGiriniz});
            }
            
        }

        /// <summary>
        /// Each wrapper is validated in its own statement, so every field updates its own state
        /// even after an earlier one fails; calling Validate inside the &amp;&amp; chain would stop
        /// at the first invalid field.
        /// </summary>
        public bool ValidateFields()
        {
            InternalFullName.Validate();
            InternalSiteName.Validate();
            InternalApartmentNo.Validate();
            InternalEmailAddress.Validate();
            InternalPhoneNumber.Validate();
            InternalVehicleBrand.Validate();
            InternalVehicleModel.Validate();
            InternalVehiclePlate.Validate();
            InternalVehicleYear.Validate();
            InternalIdentityNumber.Validate();
            InternalAddress.Validate();
            InternalCity.Validate();
            InternalDistrict.Validate();

            // True only when all thirteen wrappers report IsValid. The order differs from the
            // calls above but does not matter, since every wrapper was already validated.
            return InternalFullName.IsValid &&
                   InternalSiteName.IsValid &&
                   InternalApartmentNo.IsValid &&
                   InternalEmailAddress.IsValid &&
                   InternalPhoneNumber.IsValid &&
                   InternalVehicleBrand.IsValid &&
                   InternalVehicleModel.IsValid &&
                   InternalVehiclePlate.IsValid &&
                   InternalVehicleYear.IsValid &&
                   InternalIdentityNumber.IsValid &&
                   InternalCity.IsValid &&
                   InternalDistrict.IsValid &&
                   InternalAddress.IsValid;
        }

        /// <summary>
        /// Nulls become empty strings, so rules and editors see "" rather than null. Call this
        /// before editing or validating, because nothing else here loads the plain values into the
        /// wrappers.
        /// </summary>
        public void FillInternalValues()
        {
            InternalFullName.Value = FullName ?? string.Empty;
            InternalSiteName.Value = SiteName ?? string.Empty;
            InternalApartmentNo.Value = ApartmentNo ?? string.Empty;
            InternalEmailAddress.Value = EmailAddress ?? string.Empty;
            InternalPhoneNumber.Value = PhoneNumber ?? string.Empty;
            InternalVehicleBrand.Value = VehicleBrand ?? string.Empty;
            InternalVehicleModel.Value = VehicleModel ?? string.Empty;
            InternalVehiclePlate.Value = VehiclePlate ?? string.Empty;
            InternalVehicleYear.Value = VehicleYear ?? string.Empty;
            InternalIdentityNumber.Value = IdentityNumber ?? string.Empty;
            InternalAddress.Value = Address ?? string.Empty;
            InternalCity.Value = City ?? string.Empty;
            InternalDistrict.Value = District ?? string.Empty;
        }

        /// <summary>
        /// Overwrites every plain field with its wrapper value, including "" for optional fields
        /// left untouched. It returns the same instance so the result can be used inline as the
        /// value to serialize, and afterward the disabled flags follow the new values.
        /// </summary>
        public CampaignFormDto FillPostValues()
        {
            FullName = InternalFullName.Value;
            SiteName = InternalSiteName.Value;
            ApartmentNo = InternalApartmentNo.Value;
            EmailAddress = InternalEmailAddress.Value;
            PhoneNumber = InternalPhoneNumber.Value;
            VehicleBrand = InternalVehicleBrand.Value;
            VehicleModel = InternalVehicleModel.Value;
            VehiclePlate = InternalVehiclePlate.Value;
            VehicleYear = InternalVehicleYear.Value;
            IdentityNumber = InternalIdentityNumber.Value;
            Address = InternalAddress.Value;  
            City = InternalCity.Value;
            District = InternalDistrict.Value;
            return this;
        }
    }
    /// <summary>
    /// Unlike the form, ImageUrl and Title are read from JSON here, while Image stays JsonIgnore
    /// and is set in code.
    /// </summary>
    public class CampaignResultDto
    {
        public string ExternalId{ get;set;}
        public string PromoCode{ get;set;}
        public string PromoUrl{ get;set;}
        public string Title{ get;set;}
        public string ImageUrl{ get; set; }

        [JsonIgnore]
        public ImageDto Image{ get;set;}

        /// <summary>
        /// Null and "" both count as absent: PromoCode "" gives HasPromoCode false.
        /// </summary>
        [JsonIgnore]
        public bool HasPromoCode => !string.IsNullOrEmpty(PromoCode);

        [JsonIgnore]
        public bool HasPromoUrl => !string.IsNullOrEmpty(PromoUrl);
    }
}
