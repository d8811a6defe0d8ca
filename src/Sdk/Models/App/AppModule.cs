/*
 * Bindable model for one app module: how it looks and where it appears. Every settable property
 * writes through SetProperty from BaseModel. HaveBadge has no field of its own and is derived from
 * BadgeNumber on each read.
 */
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Enums;
using System;
using System.Runtime.CompilerServices;
using BelroVio.Sdk.Annotations;

namespace BelroVio.Sdk.Models.App
{
    public class AppModule : BaseModel
    {
        private string _title;
        private string _slug;
        private string _icon;
        private string _backgroundImage;
        private string _backgroundColor;
        private string _textColor;
        private int _badgeNumber;
        /// <summary>
        /// Nullable, so a module may have no type at all.
        /// </summary>
        private ModuleType? _type;
        /// <summary>
        /// A plain int; nothing here enforces uniqueness or a range.
        /// </summary>
        private int _order;
        private Theme _theme;
        private bool _showInDashboard;
        private bool _showInMenu;
        private string _parameter;

        /// <summary>
        /// True only for a positive count, so 0 or a negative number means no badge; it changes
        /// only when BadgeNumber changes.
        /// </summary>
        public bool HaveBadge
        {
            get => BadgeNumber > 0;
        }
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        public string Slug
        {
            get => _slug;
            set => SetProperty(ref _slug, value);
        }
        public string Icon
        {
            get => _icon;
            set => SetProperty(ref _icon, value);
        }
        public string BackgroundImage
        {
            get => _backgroundImage;
            set => SetProperty(ref _backgroundImage, value);
        }
        public string BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }
        public string TextColor
        {
            get => _textColor;
            set => SetProperty(ref _textColor, value);
        }
        public int BadgeNumber
        {
            get => _badgeNumber;
            set => SetProperty(ref _badgeNumber, value);
        }
        public ModuleType? Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }
        public int Order
        {
            get => _order;
            set => SetProperty(ref _order, value);
        }
        public Theme Theme
        {
            get => _theme;
            set => SetProperty(ref _theme, value);
        }
        public bool ShowInDashboard
        {
            get => _showInDashboard;
            set => SetProperty(ref _showInDashboard, value);
        }
        public bool ShowInMenu
        {
            get => _showInMenu;
            set => SetProperty(ref _showInMenu, value);
        }
        /// <summary>
        /// The annotation marks that the value may be null, so callers should check before using
        /// it.
        /// </summary>
        [CanBeNull]
        public string Parameter
        {
            get => _parameter;
            set => SetProperty(ref _parameter, value);
        }
    }
}
