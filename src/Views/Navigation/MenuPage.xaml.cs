/*
 * Code-behind for a content page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Navigation
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuPage : ContentPage
	{
		public MenuPage()
		{
			// Builds the controls declared in the page's XAML.
			InitializeComponent();
		}
	}
}
