/*
 * Lists the services of one category. The ServiceCategory passed on navigation supplies the Id
 * used to fetch that category for the selected store, and the result sets the theme, service list
 * and title. Tapping a service opens ServiceViewModel with that service and this page's AppModule.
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
    public class ServicesViewModel : ViewModelBase<ServiceCategory>, IThemedViewModel
    {
        private string _description;
        private List<Service> _services;

        public ICommand TapServiceCommand => new Command(OnTapServiceCommand);

        private async void OnTapServiceCommand(object obj)
        {
            // The untyped Command passes its parameter as object, so it is cast here, before the
            // try.
            Service service = (Service) obj;
            try
            {
                await NavigationService.NavigateToAsync<ServiceViewModel, Service>(service, AppModule, true);
            }
            catch (Exception e)
            {
                Console.Write(e);
            }
        }

        public ServicesViewModel()
        {
            Title = "Servizi";
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }
        public List<Service> Services {
            get => _services;
            set => SetProperty(ref _services, value);
        }

        public override async Task InitializeAsync(ServiceCategory serviceCategory)
        {
            IsBusy = true;
            var data = await Sdk.ApiClient.Modules.Services.GetServiceCategoryAsync(Variables.SelectedStore, serviceCategory.Id);
            SetTheme(data.Theme);
            // The category name replaces the constructor's fixed title, and the description is
            // always blank.
            Title = serviceCategory.Name;
            Description = "";
            Services = data.Items;
            IsBusy = false;
            
        }
    }
}
