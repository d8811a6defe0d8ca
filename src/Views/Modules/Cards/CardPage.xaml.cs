/*
 * Code-behind for a tabbed page whose content is loaded from its build-time compiled XAML.
 */
using BelroVio.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Cards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardPage : TabbedPage
    {

        public CardPage()
        {
            // Must run first, because elements named in the XAML stay null until it completes.
            InitializeComponent();
        }
    }
}
