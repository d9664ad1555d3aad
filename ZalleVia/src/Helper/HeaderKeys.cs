/*
 * Header names kept as string constants so that every caller shares one spelling.
 */
namespace ZalleVia.Helper
{
    /// <summary>
    /// A struct used only to hold constants, with no instance state.
    /// </summary>
    public struct HeaderKeys
    {
        public const string ApplicationName = "ApplicationName";
        public const string ApplicationVersion = "ApplicationVersion";
        public const string Platform = "Platform";
        public const string Authorization = "Authorization";
        public const string SiteId = "SiteId";
        public const string CultureCode = "CultureCode";
        public const string Language = "Language";
        /// <summary>
        /// These lowercase hyphenated names differ in style from the PascalCase keys above. Keep
        /// each spelling exactly as written.
        /// </summary>
        public const string TwoStep = "two-step-verification-code";
        public const string TwoStepNeeded = "two-step-verification-needed";
        public const string TwoStepExpiration = "two-step-verification-expiration";
        public const string AlternativeTwoStepMethod = "alternative-two-step-verification-method";
        public const string Cookie = "Cookie";
        /// <summary>
        /// The name reCAPTCHA uses for its response token.
        /// </summary>
        public const string ReCaptchaResponse = "g-recaptcha-response";
        public const string PasswordResetVerificationNeeded = "password-reset-verification-needed";
        public const string PasswordResetVerificationExpiration = "password-reset-verification-expiration";
    }
}
