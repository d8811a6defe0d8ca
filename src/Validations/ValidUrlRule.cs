/*
 * Validation rule for strings that accepts whatever the DataAnnotations UrlAttribute accepts,
 * reporting an Italian message otherwise.
 */
using System.ComponentModel.DataAnnotations;

namespace BelroVio.Validations
{
    public class ValidUrlRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public ValidUrlRule()
        {
            ValidationMessage = "Deve essere un URL";
        }

        public bool Check(string value)
        {
            return new UrlAttribute().IsValid(value);
        }
    }
}
