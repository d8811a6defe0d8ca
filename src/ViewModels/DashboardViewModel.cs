/*
 * Exposes the selected store's dashboard to the view: its layout type, widgets and modules, copied
 * from Variables.SelectedStore when the object is built. At startup, if there is no login,
 * initialization opens the login page as a modal.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.App;
using BelroVio.Sdk.Models.Enums;
using BelroVio.ViewModels.Base;

namespace BelroVio.ViewModels
{
    public class DashboardViewModel : ViewModelBase
    {
        public DashboardType Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }

        public bool IsWidget => Type == DashboardType.Widgets;
        public List<AppModule> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public List<Widget> Widgets {
            get => _widgets;
            set => SetProperty(ref _widgets, value);
        }
        private DashboardType _type;
        private List<AppModule> _items;
        private List<Widget> _widgets;

        public DashboardViewModel()
        {
            Title = Variables.Application.Name;
            Type = Variables.SelectedStore.DashboardSettings.DashboardType;
            // Widgets falls back to an empty list when the store has none, while Items takes the
            // modules as they are.
            Widgets = Variables.SelectedStore.DashboardSettings.Widgets ?? new List<Widget>();
            Items = Variables.SelectedStore.Modules;
        }

        public override async Task InitializeAsync()
        {
            if (!IsLogged && Variables.IsStartUp)
            {
                // IsStartUp is cleared before the modal opens, so later initializations never show
                // the login again.
                Variables.IsStartUp = false;
                await NavigationService.NavigateModalAsync<LoginViewModel>();
            }
        }
    }
}
