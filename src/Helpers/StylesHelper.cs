/*
 * Two steps work together: GetDefaultStyles builds a full AppStyles, and SetStyles writes any
 * AppStyles into the current application's resources, so a caller can pass either the backend's
 * styles or the defaults. SetStyles needs Application.Current to exist.
 */
using BelroVio.Sdk.Models.App;
using BelroVio.Sdk.Models.Enums;
using Xamarin.Forms;

namespace BelroVio.Helpers
{
    /// <summary>
    /// Moves an AppStyles into the App.xaml resource keys of the same names, so every
    /// DynamicResource follows the backend's look.
    /// </summary>
    public static class StylesHelper
    {
        /// <summary>
        /// The look of App.xaml, for when the backend sends no styles or setup fails.
        /// </summary>
        public static AppStyles GetDefaultStyles()
        {
            // Every colour here is a hex string that Color.FromHex reads, and every font is
            // Minimal, so passing this to SetStyles sets all ten colour keys.
            return new AppStyles
            {
                IconsetPrefix = "far",
                HeaderBackgroundColor = "#005CB8",
                HeaderTextColor = "#FFFFFF",
                MenuBackgroundColor = "#000000",
                MenuTextColor = "#FFFFFF",
                PrimaryTextColor = "#86FF3F",
                SecondaryColor = "#5078FF",
                DetailColor = "#9A4DC2",
                ButtonBackgroundColor = "#C4180F",
                ButtonTextColor = "#FFFFFF",
                BackgroundColor = "#F7FFBA",
                TitleFont = FontStyle.Minimal,
                SubTitleFont = FontStyle.Minimal,
                ParagraphFont = FontStyle.Minimal,
                GlobalFont = FontStyle.Minimal
            };
        }

        /// <summary>
        /// A colour left empty keeps the value already in the resources.
        /// </summary>
        public static void SetStyles(AppStyles styles)
        {
            // Writes go to the live dictionary, so views bound with DynamicResource update at
            // once; StaticResource lookups made earlier are not redone.
            var resources = Xamarin.Forms.Application.Current.Resources;

            SetColor(resources, "HeaderBackgroundColor", styles.HeaderBackgroundColor);
            SetColor(resources, "HeaderTextColor", styles.HeaderTextColor);
            SetColor(resources, "MenuBackgroundColor", styles.MenuBackgroundColor);
            SetColor(resources, "MenuTextColor", styles.MenuTextColor);
            SetColor(resources, "PrimaryTextColor", styles.PrimaryTextColor);
            SetColor(resources, "SecondaryColor", styles.SecondaryColor);
            SetColor(resources, "DetailColor", styles.DetailColor);
            SetColor(resources, "ButtonBackgroundColor", styles.ButtonBackgroundColor);
            SetColor(resources, "ButtonTextColor", styles.ButtonTextColor);
            SetColor(resources, "BackgroundColor", styles.BackgroundColor);

            // Fonts are stored as the enum's name, for example "Minimal", and unlike colours they
            // are always written, with no skip for an empty value.
            resources["TitleFont"] = styles.TitleFont.ToString();
            resources["SubTitleFont"] = styles.SubTitleFont.ToString();
            resources["ParagraphFont"] = styles.ParagraphFont.ToString();
            resources["GlobalFont"] = styles.GlobalFont.ToString();
        }

        private static void SetColor(ResourceDictionary resources, string key, string hex)
        {
            // A null or empty hex leaves the earlier colour in place, such as the App.xaml value
            // or one set by an earlier call.
            if (!string.IsNullOrEmpty(hex))
                resources[key] = Color.FromHex(hex);
        }
    }
}
