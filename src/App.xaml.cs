/*
 * Boots the Xamarin.Forms app. The static constructor loads default styles and builds the
 * dependency container. The instance constructor then resolves navigation, sets up logging, icon
 * fonts and connectivity monitoring, registers push notifications, records device details and
 * starts initialization. Initialization loads the application record from the backend, applies its
 * styles, restores the saved user and makes the home page the root page. Backend failures lead to
 * an error page, no network leads to a connection error page, and a change in connectivity repeats
 * the same sequence.
 */
using Autofac;
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using BelroVio.Helpers;
using BelroVio.Sdk;
using BelroVio.Sdk.Exceptions;
using BelroVio.Sdk.Exceptions.Response;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.App;
using BelroVio.Services.Navigation;
using BelroVio.ViewModels.Base;
using BelroVio.ViewModels.Navigation;
using Plugin.Iconize;
using Plugin.Iconize.Fonts;
using Serilog;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Sdk = BelroVio.Sdk;

namespace BelroVio
{
    public partial class App : Xamarin.Forms.Application
    {
        private static INavigationService _navigationService;

        public static Serilog.Core.Logger Logger { get; set; }

        private static AppStyles _defaultStyles;

        /// <summary>
        /// Runs before the first App instance exists, so the container is already built when
        /// InitNavigation resolves from Locator.
        /// </summary>
        static App()
        {
            _defaultStyles = StylesHelper.GetDefaultStyles();
            BuildDependencies();
        }

        /// <summary>
        /// Order matters: InitNavigation must come before InitApplication because every GoTo method
        /// uses _navigationService, and InitPlugins creates the Logger that InitBackendApp's catch
        /// blocks write to.
        /// </summary>
        public App()
        {
            InitializeComponent();
            Variables.IsPreviewApp = false;
            InitNavigation();
            InitPlugins();
            InitNotification();
            InitDevice();
            InitApplication();
        }

        /// <summary>
        /// Being async void, callers cannot await it; its outcome shows only as a root page change.
        /// </summary>
        public static async void InitApplication()
        {
            Variables.IsStartUp = true;

            if (Connectivity.NetworkAccess != NetworkAccess.None)
            {
                try
                {
                    // False means the preview selector is already shown, so user and home setup
                    // are skipped.
                    if (await App.InitBackendApp() == false)
                        return;

                    App.InitUser();
                    App.GoToHome();
                }
                catch (AppInitializationException ex)
                {
                    GoToInitAppError(ex);
                }
            }
            else
            {
                GoToConnectionError();
            }
        }

        private static void BuildDependencies()
        {
            Locator.Instance.Build();
        }

        private void InitPlugins()
        {
            Logger = new LoggerConfiguration()
                .WriteTo.Logentries(Constants.LogEntriesId)
                .CreateLogger();

            Iconize.With(new FontAwesomeBrandsModule())
                .With(new FontAwesomeProLightModule())
                .With(new FontAwesomeProRegularModule())
                .With(new FontAwesomeProSolidModule());

            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Any change to a state other than None re-runs backend init and resets the root page to
        /// home, but unlike InitApplication it leaves IsStartUp unchanged.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.None)
            {
                GoToConnectionError();
            }
            else
            {
                try
                {
                    if (await InitBackendApp() == false)
                        return;

                    App.InitUser();
                    App.GoToHome();
                }
                catch (AppInitializationException ex)
                {
                    GoToInitAppError(ex);
                }
            }
        }


        /// <summary>
        /// Returns false only for the preview app, after showing the selector, and true once the
        /// application is loaded. Any failure throws AppInitializationException after falling back
        /// to default styles, so the error page is still styled.
        /// </summary>
        private static async Task<bool> InitBackendApp()
        {
            if (IsPreviewApp())
            {
                GoToPreviewSelector();
                return await Task.FromResult(false);
            }

            ApiClient.Initialize(Variables.ApiUrl);
            ApiClient.SetLanguage("it-IT");

            try
            {
                Variables.Application = await ApiClient.Application.GetItemAsync(Variables.AppId);
                // Missing stores become an empty list and a missing default store a blank Store,
                // so these values are never null after a successful load.
                Variables.Stores = Variables.Application.Stores ?? new System.Collections.Generic.List<Sdk.Models.Store>();
                Variables.SelectedStore = Variables.Application.DefaultStore ?? new Sdk.Models.Store();

                StylesHelper.SetStyles(Variables.Application.Styles ?? _defaultStyles);
            }
            catch (ApiException ex)
            {
                StylesHelper.SetStyles(_defaultStyles);
                // ApiException messages come from GetMessages, while other exceptions use Message.
                Logger.Error(ex, ex.GetMessages());
                throw new AppInitializationException(ex.GetMessages(), ex);
            }
            catch (Exception ex)
            {
                StylesHelper.SetStyles(_defaultStyles);
                Logger.Error(ex, ex.Message);
                throw new AppInitializationException(ex.Message, ex);
            }

            return await Task.FromResult(true);
        }

        private static bool IsPreviewApp()
        {
            return Variables.AppId == null;
        }

        /// <summary>
        /// Does nothing unless a token was saved earlier; the user request blocks on .Result.
        /// </summary>
        private static void InitUser()
        {
            string accessToken = AppSettings.AccessToken;

            if (accessToken != null)
            {
                try
                {
                    ApiClient.SetToken(accessToken);
                    Variables.User = ApiClient.User.GetUserAsync(Variables.AppId).Result;
                }
                catch (UnauthorizedException)
                {
                    // An unauthorized token is cleared from the client, the user and the stored
                    // settings, then execution falls through so the external id below is set to an
                    // empty string.
                    ApiClient.RemoveToken();
                    Variables.User = null;
                    AppSettings.AccessToken = null;
                }
                catch (ApiException)
                {
                    // Other API errors return before the external id is set and keep the stored
                    // token.
                    Variables.User = null;
                    return;
                }

                OneSignal.Current.SetExternalUserId(Variables.User?.Id ?? "");
            }
        }

        private void InitDevice()
        {
            // Captures Variables.PushToken as it is now; a later IdsAvailable callback reassigns
            // that variable but not this object's property.
            Variables.CurrentDevice = new UserDevice
            {
                DeviceName = DeviceInfo.Name,
                PushToken = Variables.PushToken,
                Platform = DeviceInfo.Platform.ToString(),
                Idiom = DeviceInfo.Idiom.ToString(),
                Manufacturer = DeviceInfo.Manufacturer,
                SystemVersion = DeviceInfo.VersionString
            };
        }

        private void InitNavigation()
        {
            _navigationService = Locator.Instance.Resolve<INavigationService>();
        }

        /// <summary>
        /// A pending notification redirect runs once the home page is root and is then cleared, so
        /// a later GoToHome does not repeat it.
        /// </summary>
        private static async void GoToHome()
        {
            await _navigationService.SetRootPage<MainViewModel>();

            if (Variables.NotificationRedirect != null)
            {
                Variables.NotificationRedirect.Redirect();
                Variables.NotificationRedirect = null;
            }
        }

        private static async void GoToConnectionError()
        {
            await _navigationService.SetRootPage<ConnectionErrorViewModel>();
        }

        private static async void GoToInitAppError(AppInitializationException ex)
        {
            await _navigationService.SetRootPage<InitAppErrorViewModel, AppInitializationException>(ex);
        }

        private static async void GoToPreviewSelector()
        {
            await _navigationService.SetRootPage<PreviewSelectorViewModel>();
        }

        private void InitNotification()
        {
            OneSignal.Current.StartInit(Constants.OneSignalId)
               .InFocusDisplaying(OSInFocusDisplayOption.Notification)
               .HandleNotificationOpened(NotificationHelper.InNotificationOpenedDelegate)
               .EndInit();

            // The OneSignal userId, not the pushToken argument, is stored as the push token.
            OneSignal.Current.IdsAvailable(delegate (string userId, string pushToken)
            {
                Variables.PushToken = userId;

                if (userId != null)
                {
                    // An id "abc" is sent as is, an empty id is sent as null, and a null id
                    // removes the token instead.
                    ApiClient.SetPushToken(userId != "" ? userId : null);
                }
                else
                {
                    ApiClient.RemovePushToken();
                }
            });
        }

        protected override void OnStart()
        {
            // Starts App Center with per-platform keys and enables Analytics and Crashes.
            AppCenter.Start($"ios={Constants.AppCenterAnalyticsIos};android={Constants.AppCenterAnalyticsAndroid}",
                typeof(Analytics), typeof(Crashes));

            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Resuming only sets the startup flag and does not re-run initialization.
            Variables.IsStartUp = true;
        }
    }
}
