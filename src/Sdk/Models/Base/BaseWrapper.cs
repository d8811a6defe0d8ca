/*
 * Adds a Description and a Theme enum value to BaseModel's Id and ModelType. ApiWrapper derives
 * from it, and both setters notify through SetProperty.
 */
using BelroVio.Sdk.Models.Enums;

namespace BelroVio.Sdk.Models.Base
{
    public class BaseWrapper : BaseModel
    {
        #region Properties
        private string _description;
        private Theme _theme;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value, nameof(Description));
        }
        public Theme Theme
        {
            get => _theme;
            set => SetProperty(ref _theme, value, nameof(Theme));
        }
        #endregion
    }
}
