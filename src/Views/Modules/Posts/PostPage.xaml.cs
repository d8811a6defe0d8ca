/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML.
 */
using Xamarin.Forms;

namespace BelroVio.Views.Modules.Posts
{
    public partial class PostPage : ContentPage
    {
        public PostPage()
        {
            // Loads the XAML-defined content; without this call the page stays blank.
            InitializeComponent();
        }
    }
}
