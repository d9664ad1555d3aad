/*
 * Format rules that test a value's text with a regex or digit checks, each carrying a message for
 * a failed check. Most need the value itself to be a string, so null fails; IntValidationRule and
 * the code-length rule go through ToString instead.
 */
using System.Linq;
using System.Text.RegularExpressions;
using ZalleVia.Globalization;

namespace ZalleVia.Core.Validation.Rules
{
    /// <summary>
    /// The format rules fail on an empty value too.
    /// </summary>
    public class EmailValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value) => value is string text && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    /// <summary>
    /// 10 to 15 digits with an optional leading +; spaces, dashes and brackets are ignored.
    /// </summary>
    public class PhoneNumberValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Separators are stripped first, so "(555) 123-4567" becomes "5551234567", ten digits, and
        /// passes.
        /// </summary>
        public bool Check(T value) => value is string text && Regex.IsMatch(Regex.Replace(text, @"[\s\-()]", string.Empty), @"^\+?\d{10,15}$");
    }

    /// <summary>
    /// At least 8 characters.
    /// </summary>
    public class PasswordValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; } = AppResources.SettingsChangePasswordViewModel_SifrenizEnAz8;

        public bool Check(T value) => value is string text && text.Length >= 8;
    }

    public class IntValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value) => int.TryParse(value?.ToString(), out _);
    }

    /// <summary>
    /// A Turkish identity number: 11 digits, no leading zero, with its two check digits.
    /// </summary>
    public class IdentityNumberValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }

        public bool Check(T value)
        {
            if (!(value is string text) || !Regex.IsMatch(text, @"^[1-9]\d{10}$"))
                return false;
            var d = text.Select(c => c - '0').ToArray();
            // C# % keeps a negative sign, hence the +10 below. E.g. 10000000146: odd positions sum
            // to 2, times 7 is 14, even positions sum to 0, so tenth is 4, matching d[9]; the
            // first ten digits sum to 6, matching d[10].
            var tenth = ((d[0] + d[2] + d[4] + d[6] + d[8]) * 7 - (d[1] + d[3] + d[5] + d[7])) % 10;
            return (tenth + 10) % 10 == d[9] && d.Take(10).Sum() % 10 == d[10];
        }
    }

    public class VerificationCodeLengthValidationRule<T> : IValidationRule<T>
    {
        private string _validationMessage;
        /// <summary>
        /// Without a set message, the resource text is formatted with RequiredLength each time it
        /// is read.
        /// </summary>
        public string ValidationMessage { get => _validationMessage ?? string.Format(AppResources.RenewPasswordViewModel_DogrulamaKoduHaneliOlmalidir, RequiredLength); set => _validationMessage = value; }
        public int RequiredLength { get; set; }

        /// <summary>
        /// Null counts as empty text.
        /// </summary>
        public bool Check(T value) => (value?.ToString() ?? string.Empty).Length == RequiredLength;
    }

    /// <summary>
    /// A verification code holds digits only.
    /// </summary>
    public class VerificationCodeValidationRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; } = AppResources.RenewPasswordViewModel_DogrulamaKoduYalnizcaRakamlardan;

        public bool Check(T value) => value is string text && Regex.IsMatch(text, @"^\d+$");
    }
}
