/*
 * Two kinds of menu item: Browse and About.
 */
namespace BelroVio.Classes.Items
{
    public enum MenuItemType
    {
        Browse,
        About
    }
}
