using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Components.Modules.Promotions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SingleClear : ContentView
    {
        public SingleClear()
        {
            // Builds the compiled layout; content binds to BindingContext's Promotion.
            InitializeComponent();
        }
    }
}
