/*
 * A Xamarin.Forms view whose content comes wholly from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Components.Modules.Promotions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleWide : ContentView
    {
        public SingleWide()
        {
            // Builds the XAML-declared child elements for this view.
            InitializeComponent();
        }
    }
}
