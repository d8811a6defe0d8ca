/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time rather than
 * parsed at runtime.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.ExpressBookings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpressBookingFormPage : ContentPage
    {
        public ExpressBookingFormPage()
        {
            // Builds the controls declared in the paired XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
