/*
 * Objects expose a settable IsValid flag for validation results.
 */
namespace BelroVio.Validations
{
    public interface IValidity
    {
        bool IsValid { get; set; }
    }
}
