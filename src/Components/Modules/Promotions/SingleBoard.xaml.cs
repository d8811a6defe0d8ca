/*
 * Xamarin.Forms view whose content is defined in XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Components.Modules.Promotions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SingleBoard : ContentView
	{
		public SingleBoard ()
		{
			// Builds the XAML-declared elements; they don't exist before this call.
			InitializeComponent ();
		}
	}
}
