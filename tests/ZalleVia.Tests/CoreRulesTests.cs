/*
 * Checks the core validation rules and the paging helper on plain values, without starting the
 * app. Each rule is built directly and its Check is called on edge inputs: null, empty, zero,
 * default, boundary amounts and dates. ValidatableProperty is then tested as the rules' user:
 * whether it validates on each Value change or only on Validate, the order its Errors are
 * collected in, and which message it shows. The last test shows how a ServiceResult page decides
 * that paging has ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalleVia.Core.Service;
using ZalleVia.Core.Validation;
using ZalleVia.Core.Validation.Rules;
using ZalleVia.Utility;

namespace ZalleVia.Tests
{
    public class CoreRulesTests
    {
        [Fact]
        public void RequiredRuleRejectsNothingChosen()
        {
            Assert.False(new IsNotNullOrEmptyRule<string>().Check(null));
            Assert.False(new IsNotNullOrEmptyRule<string>().Check(""));
            Assert.True(new IsNotNullOrEmptyRule<string>().Check("a"));
            // For value types the required rule treats the type's default as nothing chosen: 0
            // fails for int just as null and "" fail for string, and a default DateTime fails
            // while a set DateTime? passes.
            Assert.False(new IsNotNullOrEmptyRule<int>().Check(0));
            Assert.False(new IsNotNullOrEmptyRule<DateTime?>().Check(null));
            Assert.False(new IsNotNullOrEmptyRule<DateTime>().Check(default));
            Assert.True(new IsNotNullOrEmptyRule<DateTime?>().Check(DateTime.Today));
            Assert.False(new IsNotZeroRule<decimal>().Check(0m));
            Assert.True(new IsNotZeroRule<int>().Check(3));
            Assert.False(new IsNotNegativeRule<int>().Check(-1));
            // Zero counts as not negative, so only values below it fail; this is what lets -1
            // stand for "not chosen" further down.
            Assert.True(new IsNotNegativeRule<int>().Check(0));
            Assert.False(new IsTrueValidationRule<bool>().Check(false));
        }

        [Fact]
        public void FormatRulesCheckEmailPhonePasswordAndCodes()
        {
            var email = new EmailValidationRule<string>();
            Assert.True(email.Check("manager@site.example"));
            // The same address without its domain's suffix fails, and so does an empty string.
            Assert.False(email.Check("manager@site"));
            Assert.False(email.Check(""));

            var phone = new PhoneNumberValidationRule<string>();
            // Both the spaced form and the form with country code, brackets and dashes pass, while
            // a five-digit string and null fail.
            Assert.True(phone.Check("0532 123 45 67"));
            Assert.True(phone.Check("+90 (532) 123-45-67"));
            Assert.False(phone.Check("12345"));
            Assert.False(phone.Check(null));

            // In these cases the password rule turns on length: seven characters fail and eight
            // pass.
            Assert.False(new PasswordValidationRule<string>().Check("1234567"));
            Assert.True(new PasswordValidationRule<string>().Check("12345678"));
            // An identity number that passes the rule and the same number with its last digit
            // raised by one, which fails.
            Assert.True(new IdentityNumberValidationRule<string>().Check("10000000146"));
            Assert.False(new IdentityNumberValidationRule<string>().Check("10000000147"));
            Assert.True(new IntValidationRule<string>().Check("45"));
            Assert.False(new IntValidationRule<string>().Check("4.5"));
            // The length is set per rule instance through RequiredLength, so five characters fail
            // against 6; separately, a letter inside the code fails.
            Assert.False(new VerificationCodeLengthValidationRule<string> { RequiredLength = 6 }.Check("12345"));
            Assert.False(new VerificationCodeValidationRule<string>().Check("12a456"));
        }

        [Fact]
        public void CompareRulesCheckDatesAmountsAndRepeatedText()
        {
            var start = new DateTime(2026, 5, 10, 15, 0, 0);
            // With CompareValue set, the value must lie after it: a day earlier fails, a day later
            // passes, and null passes, so an unset date is not an error.
            var endRule = new DateTimeCompareRule<DateTime?> { CompareValue = start };
            Assert.False(endRule.Check(start.AddDays(-1)));
            Assert.True(endRule.Check(start.AddDays(1)));
            Assert.True(endRule.Check(null));
            // Midnight of the same day lies before 15:00 and fails while the time counts; once
            // OnlyDateCompare drops the time, the same day passes.
            Assert.False(endRule.Check(start.Date));
            endRule.OnlyDateCompare = true;
            Assert.True(endRule.Check(start.Date));

            // IsReverse turns the check around: with the limit at tomorrow and dates only, today
            // passes and tomorrow's date itself fails, so the value must fall strictly before the
            // limit's day.
            var notFuture = new DateTimeCompareRule<DateTime?> { CompareValue = DateTime.Now.AddDays(1), OnlyDateCompare = true, IsReverse = true };
            Assert.True(notFuture.Check(DateTime.Now));
            Assert.False(notFuture.Check(DateTime.Now.AddDays(1)));

            // LessThanRule with 100 rejects 99, and OverThanRule rejects 101 but accepts the limit
            // 100 itself.
            Assert.False(new LessThanRule<decimal> { CompareValue = 100 }.Check(99));
            Assert.False(new OverThanRule<decimal> { CompareValue = 100 }.Check(101));
            Assert.True(new OverThanRule<decimal> { CompareValue = 100 }.Check(100));

            // Only exactly equal text passes, as for a repeated password.
            var repeat = new StringCompareValidationRule<string> { CompareValue = "secret12" };
            Assert.True(repeat.Check("secret12"));
            Assert.False(repeat.Check("secret13"));
        }

        [Fact]
        public void ValidatePropertyCollectsErrorsInRuleOrder()
        {
            // The false argument turns off validation on change, so IsValid stays true after an
            // empty value is set and only Validate reports it.
            var email = new ValidatableProperty<string>(false);
            email.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "required" });
            email.Validations.Add(new EmailValidationRule<string> { ValidationMessage = "email" });

            email.Value = "";
            Assert.True(email.IsValid);

            // Validate runs every rule instead of stopping at the first failure: both messages
            // land in Errors in the order the rules were added, and ErrorMessage is the first of
            // them.
            Assert.False(email.Validate());
            Assert.False(email.IsValid);
            Assert.Equal(new[] { "required", "email" }, email.Errors);
            Assert.Equal("required", email.ErrorMessage);

            email.Value = "a@b.example";
            Assert.True(email.Validate());
            // After a passing Validate, ErrorMessage goes back to null.
            Assert.Null(email.ErrorMessage);
        }

        [Fact]
        public void PropertyValidatesOnChangeByDefaultAndCallsBack()
        {
            var received = new List<string>();
            // Without the constructor argument, each Value assignment validates at once and passes
            // the new value to ValueChangedCallBack, so "x" and then "" are received and the empty
            // value leaves the property invalid.
            var name = new ValidatableProperty<string> { ValueChangedCallBack = received.Add };
            name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "required" });

            name.Value = "x";
            name.Value = "";
            Assert.False(name.IsValid);
            Assert.Equal("required", name.ErrorMessage);
            Assert.Equal(new[] { "x", "" }, received);

            // ClearWarning returns a task, waited here; afterwards the property reads valid with
            // no message while still holding the empty value.
            name.ClearWarning().Wait();
            Assert.True(name.IsValid);
            Assert.Null(name.ErrorMessage);

            // An int property can start at -1, a value its IsNotNegativeRule rejects, so an
            // untouched choice fails Validate.
            var type = new ValidatableProperty<int>(-1);
            type.Validations.Add(new IsNotNegativeRule<int> { ValidationMessage = "choose" });
            Assert.Equal(-1, type.Value);
            Assert.False(type.Validate());
            Assert.False(new ValidatableProperty<bool>(false).Value);
        }

        [Fact]
        public void CheckIsLastPageEndsPagingOnAShortPage()
        {
            // Gives CheckIsLastPage a fresh false flag by ref and returns what it set.
            bool Last(ServiceResult<List<string>> result)
            {
                var endOfPage = false;
                result.CheckIsLastPage(ref endOfPage);
                return endOfPage;
            }

            // Twenty items keep paging open, while nineteen items or null data mark the last page;
            // a failed result leaves the flag false.
            Assert.False(Last(new ServiceResult<List<string>> { Success = true, Data = Enumerable.Repeat("x", 20).ToList() }));
            Assert.True(Last(new ServiceResult<List<string>> { Success = true, Data = Enumerable.Repeat("x", 19).ToList() }));
            Assert.True(Last(new ServiceResult<List<string>> { Success = true, Data = null }));
            Assert.False(Last(new ServiceResult<List<string>>("down", false)));
        }
    }
}
