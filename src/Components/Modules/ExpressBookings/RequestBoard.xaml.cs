using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Components.Modules.ExpressBookings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestBoard : ContentView
    {
        /// <summary>
        /// The inherited BindingContext must expose ExpressBooking (Date, Message) and Items.
        /// </summary>
        public RequestBoard()
        {
            InitializeComponent();
        }
    }
}
