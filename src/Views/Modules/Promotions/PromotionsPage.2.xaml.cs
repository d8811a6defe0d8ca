using BelroVio.Models.Modules.Promotions;
using BelroVio.Utils.Extensions;
using BelroVio.ViewModels.Modules.Promotions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Promotions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionsPage : ContentPage
    {
        public PromotionsPage()
        {
            // Builds the XAML page; its bindings resolve only once a BindingContext is assigned.
            InitializeComponent();
        }
    }
}
