/*
 * Describes one widget by its title, a WidgetType, an optional ModuleType that stays null when not
 * set, and an integer Order. Nothing here sorts by Order or checks that it is unique.
 */
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Enums;

namespace BelroVio.Sdk.Models
{
    public class Widget: BaseModel
    {
        private string _title;
        public string Title { get => _title; set => SetProperty(ref _title, value); }

        private WidgetType _type;
        public WidgetType Type { get => _type; set => SetProperty(ref _type, value); }

        private ModuleType? _moduleType;
        public ModuleType? ModuleType { get => _moduleType; set => SetProperty(ref _moduleType, value); }

        private int _order;
        public int Order { get => _order; set => SetProperty(ref _order, value); }
    }
}
