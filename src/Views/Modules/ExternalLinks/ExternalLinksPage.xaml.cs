/*
 * Code-behind of a compiled-XAML content page; the constructor does nothing besides
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.ExternalLinks
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExternalLinksPage : ContentPage
    {
        public ExternalLinksPage()
        {
            InitializeComponent();
        }
    }
}
