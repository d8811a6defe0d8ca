namespace BelroVio.Components
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Shown in place of a card's history while the customer holds no card of that type.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequireCard : ContentView
    {
        public RequireCard()
        {
            InitializeComponent();
        }
    }
}
