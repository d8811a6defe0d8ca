namespace BelroVio.Classes.Items
{
    using Sdk.Models.Enums;

    /// <summary>
    /// Id is the module type the item opens, not a numeric key.
    /// </summary>
    public class NavigationMenuItem
    {
        public ModuleType Id { get; set; }

        /// <summary>
        /// Menu item title
        /// </summary>
        public string Title { get; set; }
    }
}
