/*
 * Loads the page's XAML and starts its view model's initialization each time the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Bookings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BookingsPage : ContentPage
    {
        public BookingsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            ((ViewModels.Base.ViewModelBase) this.BindingContext).InitializeAsync();
            base.OnAppearing();
        }
    }
}
