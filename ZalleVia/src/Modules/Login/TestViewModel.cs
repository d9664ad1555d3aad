/*
 * Supplies sample values for the test page: three validatable strings with required rules, plus
 * the button texts, message and icon name that the page binds into its popup.
 */
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;

namespace ZalleVia.Modules.Login
{
    public class TestViewModel
    {
        /// <summary>
        /// Each wrapper is built with false passed to its constructor; the rules are added later by
        /// the constructor of this class.
        /// </summary>
        public ValidatableProperty<string> Test1 { get; set; } = new ValidatableProperty<string>(false);
        public ValidatableProperty<string> Test2 { get; set; } = new ValidatableProperty<string>(false);
        public ValidatableProperty<string> Test3 { get; set; } = new ValidatableProperty<string>(false);

        /// <summary>
        /// TestPage binds Button1Text to the popup's accept button and Button2Text to its cancel
        /// button.
        /// </summary>
        public string Button1Text { get; set; } = "İptal";
        public string Button2Text { get; set; } = "Eminim";
        public string Message { get; set; } = "Message test sayfası için bir text girmem gerekiyor du ?";
        public string SvgName { get; set; } = "user.svg";

        public TestViewModel()
        {
            AddValidations();
        }

        private void AddValidations()
        {
            Test1.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Test1 is required." });
            Test2.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Test2 is required." });
            // Test2 gets a second rule, an email format check, on top of its required rule.
            Test2.Validations.Add(new EmailValidationRule<string> { ValidationMessage = "Geçerli bir email adresi giriniz" });
            Test3.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Test3  is required." });
        }
    }
}
