/*
 * Shows why app initialization failed, using the message of the AppInitializationException passed
 * on navigation, and offers a Retry command that runs App.InitApplication again.
 */
using System.Windows.Input;
using BelroVio.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Navigation
{
    public class InitAppErrorViewModel : ViewModelBase<AppInitializationException>
    {
        public ICommand Retry
        {
            get => new Command(OnRetry);
        }

        private void OnRetry()
        {
            // Posts the restart to the main thread and returns without waiting for it.
            MainThread.BeginInvokeOnMainThread(App.InitApplication);
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        private string _message;

        public InitAppErrorViewModel()
        {
            
        }

        /// <summary>
        /// Nothing asynchronous happens, so an already completed task is returned.
        /// </summary>
        public override System.Threading.Tasks.Task InitializeAsync(AppInitializationException parameter)
        {
            Message = parameter.Message;
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
