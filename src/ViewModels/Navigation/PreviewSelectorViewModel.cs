/*
 * Lets a preview build switch to another app by scanning a QR code. The code must be an absolute
 * http or https URL, and its scheme, host and app_id query value become Variables.Protocol,
 * Variables.Url and Variables.AppId. App.InitApplication then restarts the app on the main thread.
 * IsBusy is set by ScanQrCode and cleared on the paths that stay on this page.
 */
using System;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Input;
using BelroVio.Helpers;
using BelroVio.ViewModels.Base;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;

namespace BelroVio.ViewModels.Navigation
{
    public class PreviewSelectorViewModel : ViewModelBase
    {
        public ICommand ScanQrCommand => new Command(ScanQr);

        private async void ScanQr()
        {
            NewApp newApp;
            
            try
            {
                // Without camera permission the method returns before the scanner opens or IsBusy
                // is set.
                if (!await PermissionsHelper.CheckPermission(DialogService, Permission.Camera)) return;
                
                newApp = await ScanQrCode();

                await Task.Delay(500);
                
                // A cancelled scan or a code without the three parts fails this check, so the
                // selector only leaves its busy state.
                if (newApp.CanBeInizialized())
                {
                    // InitApp is started on a pool thread, but it marshals its work back to the
                    // main thread.
                    await Task.Run(() =>  InitApp(newApp));
                }
                else
                {
                    IsBusy = false;
                }
            }
            catch (Exception e)
            {
                
            }
        }

        private async Task<NewApp> ScanQrCode()
        {
            IsBusy = true;

            var scanner = new MobileBarcodeScanner();
            scanner.CancelButtonText = "Chiudi";

            try
            {
                Result result = await scanner.Scan();

                if (result != null && Uri.TryCreate(result.Text, UriKind.Absolute, out Uri url) &&
                    (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps))
                {
                    var appId = HttpUtility.ParseQueryString(url.Query).Get("app_id");
                    var host = url.Host;
                    var protocol = url.Scheme;

                    // IsBusy stays true: the caller resets it when the code lacks a part, and
                    // otherwise the app restarts.
                    return new NewApp(appId, host, protocol);
                }
            }
            catch (Exception e)
            {
                // Do nothing
            }

            IsBusy = false;
            // A cancelled scan, unusable text or an exception all end here, with every field null.
            return new NewApp();
        }

        /// <summary>
        /// default(NewApp) has all three fields null, so it never passes CanBeInizialized.
        /// </summary>
        public struct NewApp
        {
            internal readonly string AppId;
            internal readonly string Sito;
            internal readonly string Protocol;

            public NewApp(string appId, string sito, string protocol)
            {
                AppId = appId;
                Sito = sito;
                Protocol = protocol;
            }

            public bool CanBeInizialized()
            {
                return (!string.IsNullOrEmpty(AppId) && !string.IsNullOrEmpty(Sito) && !string.IsNullOrEmpty(Protocol));
            }
        }

        private async Task InitApp(NewApp newApp)
        {
            await ThreadHelper.BeginInvokeOnMainThreadAsync(async () =>
            {
                Variables.AppId = newApp.AppId;
                Variables.Url = newApp.Sito;
                Variables.Protocol = newApp.Protocol;
                App.InitApplication();
            });
        }
    }
}
