/*
 * Code-behind for a Xamarin.Forms content page whose controls come from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Abouts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            // Builds the controls the XAML declares for this page.
            InitializeComponent();
        }
    }
}
