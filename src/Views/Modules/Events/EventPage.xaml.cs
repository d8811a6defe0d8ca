/*
 * Content page whose layout is defined in its paired XAML.
 */
using Xamarin.Forms;

namespace BelroVio.Views.Modules.Events {
	public partial class EventPage : ContentPage {
		public EventPage() {
			// Builds the XAML controls; must run before they are used.
			InitializeComponent ();
		}
	}
}
