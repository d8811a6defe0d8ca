/*
 * Xamarin.Forms page whose constructor only builds its layout from the paired XAML.
 */
using Xamarin.Forms;

namespace BelroVio.Views.Modules.Posts
{
    public partial class PostsPage : ContentPage
    {
        public PostsPage()
        {
            InitializeComponent();
        }
    }
}
