/*
 * Shows alerts, confirmations and action sheets on the application's main page at the moment of
 * the call, and shows toasts through the shared Acr.UserDialogs instance. The action-sheet methods
 * show each object as its text, then map the chosen text back to an object.
 */
namespace BelroVio.Services.Dialog
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Acr.UserDialogs;
    using Xamarin.Forms;

    /// <summary>
    /// Alerts and choices through the page dialogs of Xamarin.Forms, toasts through Acr.UserDialogs.
    /// </summary>
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Read anew on every call, so dialogs follow any root page set later by navigation.
        /// </summary>
        private static Page CurrentPage => Application.Current.MainPage;

        public Task ShowAlertAsync(string message, string title, string buttonLabel)
        {
            return CurrentPage.DisplayAlert(title, message, buttonLabel);
        }

        public void ShowToast(string message, int duration = 5000)
        {
            UserDialogs.Instance.Toast(message, TimeSpan.FromMilliseconds(duration));
        }

        public Task<bool> ShowConfirmAsync(string message, string title, string okLabel, string cancelLabel)
        {
            return CurrentPage.DisplayAlert(title, message, okLabel, cancelLabel);
        }

        public Task<T> SelectActionAsync<T>(string message, string title, IEnumerable<T> items)
        {
            return SelectActionAsync(message, title, "Annulla", items);
        }

        /// <summary>
        /// The items are shown by their text; cancelling gives default(T).
        /// </summary>
        public async Task<T> SelectActionAsync<T>(string message, string title, string cancelLabel, IEnumerable<T> items)
        {
            // Materialized once, so the texts shown and the items searched afterwards come from
            // the same enumeration.
            var list = items.ToList();
            var choice = await CurrentPage.DisplayActionSheet(title ?? message, cancelLabel, null,
                list.Select(item => item.ToString()).ToArray());

            // Items are matched by text again, so two items with the same text resolve to the
            // first of them. The cancel text, or no choice, matches no item and gives default(T),
            // unless an item's text equals it.
            return list.FirstOrDefault(item => item.ToString() == choice);
        }
    }
}
