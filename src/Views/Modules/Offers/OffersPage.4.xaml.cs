using BelroVio.Models;
using BelroVio.ViewModels.Modules.Offers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Offers
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OffersPage : ContentPage
	{
		public OffersPage()
		{
			InitializeComponent();
		}

		async void OnOfferSelected(object sender, ItemTappedEventArgs e)
		{
			// Without an OffersViewModel context nothing happens, and the tapped row keeps its
			// selection highlight.
			if (!(BindingContext is OffersViewModel model))
				return;
			
			(sender as ListView).SelectedItem = null;

			// The tapped item is assumed to be an Offer, and a non-Offer item throws here.
			await Navigation.PushAsync(new OfferDetailPage((Offer)e.Item));
		}
	}
}
