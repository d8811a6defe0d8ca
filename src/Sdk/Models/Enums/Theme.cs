/*
 * Three theme names, with the same order and values as DashboardType's first three.
 */
namespace BelroVio.Sdk.Models.Enums
{
    public enum Theme
    {
        Clear,
        Board,
        Wide
    }
}
