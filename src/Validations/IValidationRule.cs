/*
 * The contravariant T lets a rule for a base type check derived values.
 */
namespace BelroVio.Validations
{
    public interface IValidationRule<in T>
    {
        string ValidationMessage { get; set; }

        bool Check(T value);
    }
}
