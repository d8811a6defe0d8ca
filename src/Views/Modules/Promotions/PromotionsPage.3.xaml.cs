using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Promotions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionsPage : ContentPage
    {
        public PromotionsPage()
        {
            // Set in the constructor so it applies before the page is pushed.
            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();
        }
    }
}
