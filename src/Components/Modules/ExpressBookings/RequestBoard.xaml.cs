using Xamarin.Forms;

namespace BelroVio.Components.Modules.ExpressBookings
{
    public partial class RequestBoard : ContentView
	{
		public RequestBoard ()
		{
			// Bindings resolve against an inherited BindingContext exposing DateFrom, TimeFrom,
			// Message.
			InitializeComponent ();
		}
	}
}
