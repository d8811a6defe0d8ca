/*
 * Code-behind for a content view whose layout is defined wholly in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Components.Modules.Bookings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestClear : ContentView
    {
        public RequestClear()
        {
            // Builds the markup's elements, which stay unset until this runs.
            InitializeComponent();
        }
    }
}
