using Xamarin.Forms;


namespace BelroVio.Views.Modules.Offers
{
    public partial class OffersPage : ContentPage
    {
        /// <summary>
        /// Layout comes from the XAML; other members rely on it being built.
        /// </summary>
        public OffersPage()
        {
            // Must run first, before any use of XAML-named elements.
            InitializeComponent();
        }
    }
}
