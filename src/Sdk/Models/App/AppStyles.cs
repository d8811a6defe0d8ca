/*
 * Plain holder for app theming: an iconset prefix, colour strings and four font styles. Unlike
 * AppModule, it does not derive from BaseModel, and every setter assigns its field directly
 * without going through SetProperty. Nothing here validates, converts or links the values.
 */
using BelroVio.Sdk.Models.Enums;

namespace BelroVio.Sdk.Models.App
{
    public class AppStyles
    {
        /// <summary>
        /// Every string is stored exactly as given; no colour format is parsed or checked, and null
        /// stays null.
        /// </summary>
        private string _iconsetPrefix;
        private string _headerBackgroundColor;
        private string _headerTextColor;
        private string _menuBackgroundColor;
        private string _menuTextColor;
        private string _primaryTextColor;
        private string _secondaryColor;
        private string _detailColor;
        private string _buttonBackgroundColor;
        private string _buttonTextColor;
        private string _backgroundColor;
        /// <summary>
        /// TitleFont, SubTitleFont and ParagraphFont are kept as separate values; this class never
        /// fills one from another.
        /// </summary>
        private FontStyle _titleFont;
        private FontStyle _subTitleFont;
        private FontStyle _paragraphFont;
        private FontStyle _globalFont;

        public string IconsetPrefix
        {
            get => _iconsetPrefix;
            set => _iconsetPrefix = value;
        }
        public string HeaderBackgroundColor
        {
            get => _headerBackgroundColor;
            set => _headerBackgroundColor = value;
        }
        public string HeaderTextColor
        {
            get => _headerTextColor;
            set => _headerTextColor = value;
        }
        public string MenuBackgroundColor
        {
            get => _menuBackgroundColor;
            set => _menuBackgroundColor = value;
        }
        public string MenuTextColor
        {
            get => _menuTextColor;
            set => _menuTextColor = value;
        }
        public string PrimaryTextColor
        {
            get => _primaryTextColor;
            set => _primaryTextColor = value;
        }
        public string SecondaryColor
        {
            get => _secondaryColor;
            set => _secondaryColor = value;
        }
        public string DetailColor
        {
            get => _detailColor;
            set => _detailColor = value;
        }
        public string ButtonBackgroundColor
        {
            get => _buttonBackgroundColor;
            set => _buttonBackgroundColor = value;
        }
        public string ButtonTextColor
        {
            get => _buttonTextColor;
            set => _buttonTextColor = value;
        }
        public string BackgroundColor
        {
            get => _backgroundColor;
            set => _backgroundColor = value;
        }
        public FontStyle TitleFont
        {
            get => _titleFont;
            set => _titleFont = value;
        }
        public FontStyle SubTitleFont
        {
            get => _subTitleFont;
            set => _subTitleFont = value;
        }
        public FontStyle ParagraphFont
        {
            get => _paragraphFont;
            set => _paragraphFont = value;
        }
        /// <summary>
        /// Stored alongside the three specific fonts; nothing in this class falls back to
        /// GlobalFont when one of those is unset.
        /// </summary>
        public FontStyle GlobalFont
        {
            get => _globalFont;
            set => _globalFont = value;
        }
    }
}
