/*
 * Lists the selected store's notifications and opens one on tap. The constructor subscribes the
 * same reload handler to two messages, LoggedChanged and NotificationsUpdate, so both a login
 * change and a deletion made on the detail page rerun InitializeAsync. IsLogged starts true on
 * every load and turns false only on UnauthorizedException.
 */
using BelroVio.Sdk;
using BelroVio.Sdk.Exceptions.Response;
using BelroVio.Sdk.Models.Modules.Notifications;
using BelroVio.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Notifications
{
    public class NotificationsViewModel : ViewModelBase, IThemedViewModel
    {
        private string _description;
        private List<Notification> _notifications;

        public NotificationsViewModel()
        {
            MessagingCenter.Subscribe<string>(this, MessengerKeys.LoggedChanged, OnLoggedChanged);
            // NotificationsUpdate reuses OnLoggedChanged because it only needs a reload; the
            // string payload is ignored.
            MessagingCenter.Subscribe<string>(this, MessengerKeys.NotificationsUpdate, OnLoggedChanged);
        }

        private async void OnLoggedChanged(string obj)
        {
            await InitializeAsync();
        }

        public ICommand TapNotificationCommand => new Command(OnTapNotificationCommand);

        private async void OnTapNotificationCommand(object obj)
        {
            // The tapped item becomes the parameter of NotificationViewModel.InitializeAsync,
            // which reads its Id and Title.
            var notification = (Notification)obj;
            try
            {
                await NavigationService.NavigateToAsync<NotificationViewModel, Notification>(notification, AppModule);
            }
            catch (Exception e)
            {
                // Navigation errors are written to the console and otherwise swallowed, so the tap
                // just has no visible effect.
                Console.Write(e);
            }
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public List<Notification> Notifications
        {
            get => _notifications;
            set => SetProperty(ref _notifications, value);
        }

        public override async Task InitializeAsync()
        {
            IsBusy = true;
            IsLogged = true;
            try
            {
                var content = await ApiClient.Modules.Notifications.GetNotificationsAsync(Variables.SelectedStore);
                SetTheme(content.Theme);
                this.Description = content.Description;
                this.Notifications = content.Items;
            }
            catch (UnauthorizedException)
            {
                // Not logged in: the view can switch to its logged-out state, and Description and
                // Notifications keep their previous values.
                IsLogged = false;
            }
            catch (Exception)
            {
                // Any other failure keeps them too and shows an alert.
                await DialogService.ShowAlertAsync("Errore generico", "Errore", "Ok");
            }
            // Both catches handle their exception, so IsBusy is always cleared after a load.
            IsBusy = false;
        }
    }
}
