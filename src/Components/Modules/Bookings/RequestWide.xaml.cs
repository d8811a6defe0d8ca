/*
 * Code-behind for a content view whose layout is defined wholly in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Components.Modules.Bookings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestWide : ContentView
    {
        public RequestWide()
        {
            // Loads the compiled markup; it must run before any named element is used.
            InitializeComponent();
        }
    }
}
