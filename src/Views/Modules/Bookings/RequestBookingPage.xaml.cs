/*
 * Code-behind for a content page whose XAML markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Bookings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestBookingPage : Xamarin.Forms.ContentPage
    {
        public RequestBookingPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
