// Stand-in for the Plugin.Iconize.FontAwesome and Plugin.Iconize.FontAwesomePro packages: the Font
// Awesome modules, each knowing the keys of its prefix (fab, fal, far, fas).
namespace Plugin.Iconize.Fonts
{
    public class FontAwesomeBrandsModule : IconModule
    {
        public FontAwesomeBrandsModule()
            : base("Font Awesome 5 Brands", "fab")
        {
        }
    }

    public class FontAwesomeProLightModule : IconModule
    {
        public FontAwesomeProLightModule()
            : base("Font Awesome 5 Pro Light", "fal")
        {
        }
    }

    public class FontAwesomeProRegularModule : IconModule
    {
        public FontAwesomeProRegularModule()
            : base("Font Awesome 5 Pro Regular", "far")
        {
        }
    }

    public class FontAwesomeProSolidModule : IconModule
    {
        public FontAwesomeProSolidModule()
            : base("Font Awesome 5 Pro Solid", "fas")
        {
        }
    }
}
