using BelroVio.ViewModels.Modules.Promotions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Promotions
{
    public partial class PromotionsPage : ContentPage
    {
        /// <summary>
        /// Layout comes entirely from the paired XAML; constructor adds no logic.
        /// </summary>
        public PromotionsPage()
        {
            // Must run first; XAML-named elements are null until it returns.
            InitializeComponent();
        }
    }
}
