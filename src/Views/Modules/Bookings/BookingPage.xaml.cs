/*
 * Xamarin.Forms page code-behind whose constructor only loads the page's XAML layout.
 */
using Xamarin.Forms;

namespace BelroVio.Views.Modules.Bookings
{
    public partial class BookingPage : ContentPage
    {
        public BookingPage()
        {
            // Builds the XAML-declared controls; use them only after this call.
            InitializeComponent();
        }
    }
}
