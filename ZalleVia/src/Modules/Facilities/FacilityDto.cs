/*
 * Holds one facility for display. Read-only properties derive a localized status label and a
 * status color from Status, and MobileImageUrl passes ImageUrl through
 * DefaultImages.DefaultFacilityImageOrCurrent.
 */
namespace ZalleVia.Modules.Facilities
{
    using ZalleVia.Globalization;
    using ZalleVia.Helper;

    public class FacilityDto
    {

        public string ExternalId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
        public int Capacity { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Defaults to "TL" whenever the creator or deserializer leaves it unset.
        /// </summary>
        public string Currency { get; set; } = "TL";
        public FacilityStatusType Status { get; set; }
        /// <summary>
        /// Only CloseFacility and OpenFacility have labels; any other Status value yields an empty
        /// string.
        /// </summary>
        public string StatusText
        {
            get
            {
                switch (Status)
                {
                    case FacilityStatusType.CloseFacility:
                        return AppResources.FacilityDto_KapaliTesis;

                    case FacilityStatusType.OpenFacility:
                        return AppResources.FacilityDto_AcikTesis;
                }

                return string.Empty;
            }
        }
        public string MobileImageUrl => DefaultImages.DefaultFacilityImageOrCurrent(ImageUrl);
        /// <summary>
        /// Each of the two known statuses has its own fixed color; any other value falls back to a
        /// third fixed color.
        /// </summary>
        public Xamarin.Forms.Color StatusColor
        {
            get
            {
                switch (Status)
                {
                    case FacilityStatusType.CloseFacility:
                        return Xamarin.Forms.Color.FromHex("#fb3a2f");

                    case FacilityStatusType.OpenFacility:
                        return Xamarin.Forms.Color.FromHex("#4cd964");
                }

                return Xamarin.Forms.Color.FromHex("#848484");
            }
        }
    }
}
