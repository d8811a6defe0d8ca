using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Services
{
    public partial class ServiceCategoriesPage : ContentPage
    {
        /// <summary>
        /// Code-behind for the XAML page; layout and bindings come from the markup.
        /// </summary>
        public ServiceCategoriesPage()
        {
            // Loads the XAML layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
