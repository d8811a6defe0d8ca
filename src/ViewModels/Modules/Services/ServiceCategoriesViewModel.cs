/*
 * Backs a module's services landing page: InitializeAsync fetches the selected store's service
 * categories in one request and publishes the theme, description, loose services and categories.
 * Tapping a service opens ServiceViewModel and tapping a category opens ServicesViewModel, each
 * given the tapped item and this page's AppModule. Navigation failures are written to the console
 * and otherwise ignored, so a failed tap leaves the user on this page.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Models.Modules.Services;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Services
{
    public class ServiceCategoriesViewModel : ViewModelBase, IThemedViewModel
    {
        private string _description;
        private List<ServiceCategory> _serviceCategories;
        private List<Service> _services;

        /// <summary>
        /// Command&lt;Service&gt; hands the tapped item to the handler already typed as a Service.
        /// </summary>
        public ICommand TapServiceCommand => new Command<Service>(OnTapServiceCommand);

        private async void OnTapServiceCommand(Service service)
        {
            try
            {
                await NavigationService.NavigateToAsync<ServiceViewModel, Service>(service, AppModule, true);
            }
            catch (Exception e)
            {
                Console.Write(e);
            }
        }

        public ICommand TapServiceCategoryCommand => new Command<ServiceCategory>(OnTapServiceCategoryCommand);

        private async void OnTapServiceCategoryCommand(ServiceCategory serviceCategory)
        {
            try
            {
                await NavigationService.NavigateToAsync<ServicesViewModel, ServiceCategory>(serviceCategory, AppModule, true);
            }
            catch (Exception e)
            {
                Console.Write(e);
            }
        }

        public ServiceCategoriesViewModel()
        {
            // Fixed title; unlike ServicesViewModel, initialization does not replace it.
            Title = "Servizi";
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public List<ServiceCategory> ServiceCategories
        {
            get => _serviceCategories;
            set => SetProperty(ref _serviceCategories, value);
        }

        public List<Service> Services
        {
            get => _services;
            set => SetProperty(ref _services, value);
        }

        /// <summary>
        /// IsBusy is cleared whether or not the request throws.
        /// </summary>
        public override async Task InitializeAsync()
        {
            IsBusy = true;
            try
            {
                // If the request throws, no property is changed and the exception reaches the
                // caller after the finally block runs.
                var data = await ApiClient.Modules.Services.GetServiceCategoriesAsync(Variables.SelectedStore);
                SetTheme(data.Theme);
                Description = data.Description;
                Services = data.Services;
                ServiceCategories = data.Categories;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
