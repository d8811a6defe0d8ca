/*
 * Validation rule for strings that accepts whatever the DataAnnotations EmailAddressAttribute
 * accepts, reporting an Italian message otherwise.
 */
using System.ComponentModel.DataAnnotations;

namespace BelroVio.Validations
{
    public class EmailRule : IValidationRule<string>
    {
        public string ValidationMessage { get; set; }

        public EmailRule()
        {
            ValidationMessage = "Deve essere un indirizzo email";
        }

        public bool Check(string value)
        {
            return new EmailAddressAttribute().IsValid(value);
        }
    }
}
