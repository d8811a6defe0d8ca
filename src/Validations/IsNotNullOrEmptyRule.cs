/*
 * Rejects null values and, for strings, blank ones.
 */
namespace BelroVio.Validations
{
    public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
    {
        public string ValidationMessage { get; set; }
        public IsNotNullOrEmptyRule()
        {
            ValidationMessage = "Il campo non può essere vuoto";
        }

        public bool Check(T value)
        {
            if (value == null)
                return false;

            // Non-string values pass once non-null, so value types always pass; a string such as "
            // " fails because whitespace counts as empty.
            return !(value is string text) || !string.IsNullOrWhiteSpace(text);
        }
    }
}
