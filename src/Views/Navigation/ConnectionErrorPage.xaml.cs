/*
 * Content page, compiled from its XAML at build time, that hides the navigation bar when shown.
 */
using BelroVio.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectionErrorPage : ContentPage
    {
        public ConnectionErrorPage()
        {
            InitializeComponent();
            // The flag is read only by a hosting NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
