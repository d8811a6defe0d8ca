/*
 * Content page whose XAML is compiled at build time; construction only runs InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrizesPage : ContentPage
    {

        public PrizesPage()
        {
            InitializeComponent();
        }

    }
}
