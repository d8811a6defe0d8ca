/*
 * Feeds the side menu: a fixed Home entry followed by the selected store's menu modules, a store
 * picker when there is more than one store, and login and logout actions. It subscribes to
 * LoggedChanged, which login, registration and logout send. Each message installs or removes the
 * API token and updates the OneSignal external user id. Picking a store fetches it from the API
 * and reruns navigation initialization, so the UI is rebuilt for that store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Com.OneSignal;
using BelroVio.Extensions;
using BelroVio.Helpers;
using BelroVio.Sdk;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.App;
using BelroVio.ViewModels.Base;
using BelroVio.ViewModels.Modules.Gallery;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Navigation
{
    public class MenuViewModel : ViewModelBase
    {
        /// <summary>
        /// Computed from Variables.User with no change notification of its own, so the view
        /// refreshes it only when OnPropertyChanged is raised for it explicitly.
        /// </summary>
        public bool IsUserLogged
        {
            get => Variables.User != null;
        }

        public bool IsLoginEnable
        {
            get => !Variables.IsPreviewApp;
        }

        public Store SelectedStore
        {
            get => Variables.SelectedStore;
        }

        public bool IsMultiStore
        {
            // A single store gives false, and InitStores then never runs.
            get => Variables.Stores.Count > 1;
        }

        public BelroVio.Sdk.Models.App.Application App
        {
            get => Variables.Application;
        }

        public ICommand MenuItemSelectedCommand
        {
            get => new Command<AppModule>(OnSelectMenuItem);
        }

        public ICommand StoreChangedCommand
        {
            get => new Command<Store>(OnChangeStore);
        }

        public ICommand GoLoginCommand
        {
            get => new Command<Store>(OnGoLoginCommand);
        }

        public ICommand GoLogoutCommand
        {
            get => new Command<Store>(OnGoLogoutCommand);
        }

        /// <summary>
        /// Logs out on the server first; if that call throws, the user stays set and nothing is
        /// broadcast.
        /// </summary>
        private async void OnGoLogoutCommand(Store obj)
        {
            await Sdk.ApiClient.User.LogOutAsync(Variables.AppId);
            Variables.User = null;
            MessagingCenter.Send(MessengerKeys.LoggedChanged, MessengerKeys.LoggedChanged);
            await NavigationService.NavigateToAsync<DashboardViewModel>();
        }

        private async void OnGoLoginCommand(Store obj)
        {
            await NavigationService.NavigateModalAsync<LoginViewModel>(null, true);
        }

        public List<AppModule> MenuItems
        {
            get => _menuItems;
            set => SetProperty(ref _menuItems, value);
        }

        public List<Store> StoresItems
        {
            get => _storesItems;
            set => SetProperty(ref _storesItems, value);
        }

        public int PickerSelectedStoreIndex
        {
            get => _pickerSelectedStoreIndex;
            set
            {
                SetProperty(ref _pickerSelectedStoreIndex, value);
                // Every assignment, including the one in InitStores, calls OnChangeStore, which
                // returns at once when the index points at the store already selected.
                OnChangeStore(StoresItems[_pickerSelectedStoreIndex]);
            }
        }

        private List<AppModule> _menuItems;
        private List<BelroVio.Sdk.Models.Store> _storesItems;
        private int _pickerSelectedStoreIndex;

        public MenuViewModel()
        {
            Title = Variables.Application.Name;
        }

        public override Task InitializeAsync()
        {
            OnPropertyChanged(nameof(IsMultiStore));

            if (IsMultiStore)
            {
                InitStores();
            }

            InitStore();
            MessagingCenter.Subscribe<string>(this, MessengerKeys.LoggedChanged, OnLoggedChanged);
            OnPropertyChanged(nameof(IsUserLogged));
            return base.InitializeAsync();
        }

        private void OnLoggedChanged(string obj)
        {
            if (Variables.User != null)
            {
                AppSettings.AccessToken = Variables.User.Device.JwtToken;
                Sdk.ApiClient.SetToken(AppSettings.AccessToken);
            }
            else
            {
                AppSettings.AccessToken = null;
                Sdk.ApiClient.RemoveToken();
            }

            // An empty external id is sent when nobody is logged in.
            OneSignal.Current.SetExternalUserId(Variables.User?.Id ?? "");

            OnPropertyChanged(nameof(IsUserLogged));
        }

        private void InitStores()
        {
            StoresItems = Variables.Stores;
            OnPropertyChanged(nameof(SelectedStore));
            // FindIndex returns -1 when no store matches, and the setter's StoresItems[-1] then
            // throws ArgumentOutOfRangeException.
            PickerSelectedStoreIndex = StoresItems.FindIndex(store => store.Id == SelectedStore.Id);
            OnPropertyChanged(nameof(PickerSelectedStoreIndex));
        }

        public void InitStore()
        {
            // Home has no module type and Order 0. Its icon takes the app's iconset prefix, so
            // "fas" gives "fas-home" and an empty prefix gives "far-home".
            AppModule defaultItem = new AppModule()
            {
                Type = null,
                Title = "Home",
                ShowInDashboard = false,
                ShowInMenu = true,
                Order = 0,
                BadgeNumber = 0,
                BackgroundColor = Color.Transparent.GetHexString(),
                Icon =
                    (Variables.Application.Styles.IconsetPrefix != ""
                        ? Variables.Application.Styles.IconsetPrefix
                        : "far") + "-home",
                TextColor = "#ffffff",
                Slug = "home"
            };
            
            List<AppModule> modules = new List<AppModule>() {defaultItem};
            // Only modules with ShowInMenu are kept, sorted by ascending Order after Home; OrderBy
            // is stable, so equal orders keep the store's sequence.
            modules.AddRange(Variables.SelectedStore.Modules.Where(item => item.ShowInMenu)
            .OrderBy(x => x.Order).ToList());

            MenuItems = modules;
            OnPropertyChanged(nameof(App));
            OnPropertyChanged(nameof(SelectedStore));
        }

        private async void OnSelectMenuItem(AppModule appModule)
        {
            // A null type means the entry has no page and the tap does nothing. A dashboard entry
            // resets the root page and is then also navigated to.
            var viewModelType = PageHelper.GetPage(appModule.Type);
            if (viewModelType == typeof(DashboardViewModel))
            {
                await NavigationService.SetRootPage<DashboardViewModel>();
            }

            if (viewModelType != null)
                await NavigationService.NavigateToAsync(viewModelType,
                    appModule, true);
        }

        private async void OnChangeStore(Store store)
        {
            // Picking the store already selected does nothing, which also stops the picker setter
            // from reloading it.
            if (store.Id == SelectedStore.Id)
                return;

            Variables.SelectedStore = await Sdk.ApiClient.Store.GetItemAsync(Variables.AppId, store.Id);
            await NavigationService.InitializeAsync();
        }
    }
}
