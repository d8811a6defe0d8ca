using System.Collections.Generic;
using Autofac;
using BelroVio.Interfaces;
using BelroVio.Interfaces.Modules.Service;
using BelroVio.Services;
using BelroVio.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Services
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceCategoriesPage : ContentPage
    {
        private readonly PostServiceViewModel _viewModel;
        /// <summary>
        /// Starts as an empty list, so reads before it is filled never see null.
        /// </summary>
        private List<KeyValuePair<string, string>> maintenanceJobsList = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Each page is built for one service, which is handed straight to InitializeBinding,
        /// defined in another part of this partial class.
        /// </summary>
        public ServiceCategoriesPage(ProvidedService service)
        {
            InitializeBinding(service);
        }
    }
}
