// Stand-in for the Plugin.Iconize.FontAwesome and Plugin.Iconize.FontAwesomePro packages: the Font
// Awesome modules, each knowing the keys of its prefix (fab, fal, far, fas).
namespace Plugin.Iconize.Fonts
{
    public class FontAwesomeBrandsModule : IconModule
    {
        public FontAwesomeBrandsModule()
            : base("fab")
        {
        }
    }

    public class FontAwesomeProLightModule : IconModule
    {
        public FontAwesomeProLightModule()
            : base("fal")
        {
        }
    }

    public class FontAwesomeProRegularModule : IconModule
    {
        public FontAwesomeProRegularModule()
            : base("far")
        {
        }
    }

    public class FontAwesomeProSolidModule : IconModule
    {
        public FontAwesomeProSolidModule()
            : base("fas")
        {
        }
    }
}
