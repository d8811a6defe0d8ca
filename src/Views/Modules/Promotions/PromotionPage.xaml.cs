/*
 * Code-behind for a Xamarin.Forms page whose content comes from XAML.
 */
namespace BelroVio.Views.Modules.Promotions
{
    using Xamarin.Forms;

    public partial class PromotionPage : ContentPage
    {
        public PromotionPage()
        {
            // Loads the page's controls from the XAML markup.
            this.InitializeComponent();
        }
    }
}
