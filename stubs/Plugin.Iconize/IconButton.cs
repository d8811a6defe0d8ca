// Stand-in for the Plugin.Iconize package: IconButton, a Button whose Text is an icon key (such as
// "far-times") that the icon font draws as a glyph; here the key stays as the text.
using Xamarin.Forms;

namespace Plugin.Iconize
{
    public class IconButton : Button
    {
    }
}
