/*
 * Shows one notification and lets the user delete it. The page receives a Notification carrying at
 * least Id and Title: InitializeAsync shows the title at once and then fetches the full record by
 * Id. After a deletion the list page is updated only through the NotificationsUpdate message.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Exceptions;
using BelroVio.Sdk.Models.Modules.Notifications;
using BelroVio.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Notifications
{
    public class NotificationViewModel : ViewModelBase<Notification>, IThemedViewModel
    {
        private Notification _notification;

        public Notification Notification
        {
            get => _notification;
            set => SetProperty(ref _notification, value);
        }

        public ICommand DeleteNotificationCommand => new Command(OnDeleteNotificationCommand);

        /// <summary>
        /// After deletion the list is told to reload through the NotificationsUpdate message before
        /// navigating back; a failed deletion shows an alert and stays on the page.
        /// </summary>
        private async void OnDeleteNotificationCommand()
        {
            try
            {
                // Uses the Id of the loaded record, not the item passed in at navigation.
                await ApiClient.Modules.Notifications.DeleteNotificationAsync(Variables.SelectedStore, Notification.Id);
            }
            catch (Exception)
            {
                // Every exception type is caught here, while InitializeAsync catches only
                // ApiException.
                await DialogService.ShowAlertAsync("Errore generico", "Errore", "Ok");
                return;
            }
            // The same key serves as both sender and message name; NotificationsViewModel
            // subscribes to it and reloads.
            MessagingCenter.Send<string>(MessengerKeys.NotificationsUpdate, MessengerKeys.NotificationsUpdate);
            await NavigationService.NavigateBackAsync();
        }

        public override async Task InitializeAsync(Notification notification)
        {
            IsBusy = true;
            // The passed title shows in the header while the full record loads.
            Title = notification.Title;
            try
            {
                Notification = await ApiClient.Modules.Notifications.GetNotificationAsync(Variables.SelectedStore, notification.Id);
            }
            catch (ApiException)
            {
                // On an API error the page closes; Notification keeps its previous value and
                // IsBusy is still cleared below.
                await NavigationService.NavigateBackAsync();
            }

            IsBusy = false;
        }
    }
}
