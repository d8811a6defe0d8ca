/*
 * Four dashboard layouts: the three Theme names plus Widgets.
 */
namespace BelroVio.Sdk.Models.Enums
{
    public enum DashboardType
    {
        Clear,
        Board,
        Wide,
        Widgets
    }
}
