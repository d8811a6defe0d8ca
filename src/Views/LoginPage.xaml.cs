using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// All data and commands come from LoginViewModel, set as the binding context outside this
        /// file.
        /// </summary>
        public LoginPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
    }
}
