using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Promotions
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PromotionsPage : ContentPage
	{
		/// <summary>
		/// Code-behind for the promotions screen; layout comes from the XAML file.
		/// </summary>
		public PromotionsPage()
		{
			// Must run first so named XAML elements exist before use.
			InitializeComponent();
		}
	}
}
