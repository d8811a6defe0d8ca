/*
 * Validation rule for DateTime values that defers the check to the DataAnnotations DataType.Date
 * attribute, with an Italian error message.
 */
using System.ComponentModel.DataAnnotations;

namespace BelroVio.Validations
{
    public class DateRule : IValidationRule<System.DateTime>
    {
        public string ValidationMessage { get; set; }

        public DateRule()
        {
            ValidationMessage = "Deve essere una data valida";
        }

        public bool Check(System.DateTime value)
        {
            return new DataTypeAttribute(DataType.Date).IsValid(value);
        }
    }
}
