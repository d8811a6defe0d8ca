/*
 * Content page built from its XAML that shows no navigation bar when a NavigationPage hosts it.
 */
using Xamarin.Forms;

namespace BelroVio.Views.Navigation
{
    public partial class InitAppErrorPage : ContentPage
    {
        public InitAppErrorPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
