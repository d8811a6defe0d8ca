namespace BelroVio.Services.Dialog
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    /// <summary>
    /// Dialog contract. ShowToast returns void and takes milliseconds, so its default of 5000 shows
    /// the toast for five seconds. ShowConfirmAsync yields a bool for the two labelled choices. The
    /// two SelectActionAsync overloads differ only by cancelLabel, which comes before items.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// Show alert dialog
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="buttonLabel"></param>
        Task ShowAlertAsync(string message, string title, string buttonLabel);

        /// <summary>
        /// Show toast dialog
        /// </summary>
        /// <param name="message"></param>
        /// <param name="duration">Toast shows duration (ms.)</param>
        void ShowToast(string message, int duration = 5000);

        /// <summary>
        /// Show confirmation dialog for concrete action
        /// </summary>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="okLabel"></param>
        /// <param name="cancelLabel"></param>
        /// <returns></returns>
        Task<bool> ShowConfirmAsync(string message, string title, string okLabel, string cancelLabel);

        /// <summary>
        /// Allow user to select one of given item
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        Task<T> SelectActionAsync<T>(string message, string title, IEnumerable<T> items);

        /// <summary>
        /// Allow user to select one of given item
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="cancelLabel"></param>
        /// <param name="items"></param>
        /// <returns></returns>
        Task<T> SelectActionAsync<T>(string message, string title, string cancelLabel, IEnumerable<T> items);
    }
}
