/*
 * Declares an enum holding a single value, Historicable.
 */
namespace BelroVio.Utils.Enums
{
    public enum ScreenDataEnum
    {
        Historicable
    }
}
