/*
 * Substitutes bundled placeholder icons for missing or blank user and facility image values.
 */
namespace ZalleVia.Helper
{
    public class DefaultImages
    {
        /// <summary>
        /// Returns the user icon for null, empty or the one hard-coded blank image value; any other
        /// string passes through unchanged.
        /// </summary>
        public static string GetDefaultUserImageOrCurrent(string image)
        {
            if (string.IsNullOrEmpty(image) || image == "http://www.imagehost.example/images/blank.png")
            {
                return DefaultUserImage;
            }

            return image;
        }

        public static string DefaultFacilityImageOrCurrent(string image)
        {
            if (string.IsNullOrEmpty(image) || image == "http://www.imagehost.example/images/blank.png")
            {
                return DefaultFacilityImage;
            }

            return image;
        }

        private static readonly string DefaultFacilityImage = "empty_facility_icon.png";
        private static readonly string DefaultUserImage = "user_icon.png";
    }
}
