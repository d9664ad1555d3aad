/*
 * Check returns true when the value passes; ValidatableProperty collects ValidationMessage
 * otherwise.
 */
namespace ZalleVia.Core.Validation
{
    public interface IValidationRule<T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
