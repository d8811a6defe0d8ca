/*
 * Validation rule for TimeSpan values that defers to the DataAnnotations DataType.Time attribute,
 * with an Italian error message.
 */
using System.ComponentModel.DataAnnotations;

namespace BelroVio.Validations
{
    public class TimeRule : IValidationRule<System.TimeSpan>
    {
        public string ValidationMessage { get; set; }

        public TimeRule()
        {
            ValidationMessage = "Deve essere un orario valido";
        }

        public bool Check(System.TimeSpan value)
        {
            return new DataTypeAttribute(DataType.Time).IsValid(value);
        }
    }
}
