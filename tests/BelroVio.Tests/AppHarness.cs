using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Backend;
using BelroVio;
using BelroVio.Components;
using BelroVio.Sdk;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Navigation;
using BelroVio.Views.Navigation;
using Host;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BelroVio.Tests
{
    /// <summary>
    /// One test's phone: a fresh backend stand-in on a free loopback port, an empty preferences
    /// folder, and the app started on the phone stand-in as its launcher starts it.
    /// </summary>
    public sealed class AppHarness : IDisposable
    {
        public BackendHost Backend { get; }
        public string DataFolder { get; }

        public AppHarness(bool start = true)
        {
            Backend = BackendServer.Start("http://127.0.0.1:0");
            DataFolder = Path.Combine(Path.GetTempPath(), "belrovio-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("BELROVIO_DATA", DataFolder);
            Environment.SetEnvironmentVariable("BELROVIO_URL", Backend.HostAndPort);
            Environment.SetEnvironmentVariable("BELROVIO_NETWORK", null);
            Environment.SetEnvironmentVariable("BELROVIO_CAMERA", null);
            DeviceLog.Clear();
            lock (Phone.Dialogs)
                Phone.Dialogs.Clear();
            lock (UiThread.Unhandled)
                UiThread.Unhandled.Clear();
            if (start)
                Launch();
        }

        /// <summary>
        /// A restart of the app process: the app's static state is what a new process has.
        /// </summary>
        public void Launch()
        {
            Variables.User = null;
            Variables.AppId = null;
            Variables.NotificationRedirect = null;
            ApiClient.RemoveToken();
            Phone.Launch();
        }

        public void Dispose()
        {
            Backend.Dispose();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }

        public static Page Page => UiThread.Invoke(() => Task.FromResult(Screen.CurrentPage));

        public static List<string> Texts => UiThread.Invoke(() => Task.FromResult(Screen.Texts(Screen.CurrentPage)));

        public static List<string> Dialogs
        {
            get { lock (Phone.Dialogs) return Phone.Dialogs.ToList(); }
        }

        public static List<Exception> Crashes
        {
            get { lock (UiThread.Unhandled) return UiThread.Unhandled.ToList(); }
        }

        public static T ViewModel<T>() => (T)Page.BindingContext;

        public static MenuViewModel Menu =>
            UiThread.Invoke(() => Task.FromResult(((MainViewModel)Application.Current.MainPage.BindingContext).MenuViewModel));

        public static MainPage Main => (MainPage)UiThread.Invoke(() => Task.FromResult(Application.Current.MainPage));

        public static List<string> MenuTexts =>
            UiThread.Invoke(() => Task.FromResult(Screen.Texts(((MainPage)Application.Current.MainPage).Master)));

        /// <summary>
        /// The first page of the main page's detail: the dashboard, or the module opened from the menu.
        /// </summary>
        public static Page Home =>
            UiThread.Invoke(() => Task.FromResult(((NavigationPage)((MainPage)Application.Current.MainPage).Detail).RootPage));

        /// <summary>
        /// Opens the menu item with the given title, as a customer taps it.
        /// </summary>
        public static void Open(string title) => Run(Menu.MenuItemSelectedCommand, Menu.MenuItems.First(item => item.Title == title));

        public static void CloseLogin() => Run(ViewModel<LoginViewModel>().CloseModal);

        /// <summary>
        /// Types the credentials on the login modal shown on top and signs in, as a customer does.
        /// </summary>
        public static void SignIn(string email = "mario.rossi@example.com", string password = "Password1!")
        {
            var login = ViewModel<LoginViewModel>();
            Do(() => { login.Email = email; login.Password = password; });
            Run(login.SignInCommand);
        }

        /// <summary>
        /// Taps the login prompt of the current page, then signs in on the login it opens.
        /// </summary>
        public static void SignInFromPrompt()
        {
            Do(() =>
            {
                var image = Screen.Visible(Screen.CurrentPage).OfType<RequireLogin>().SelectMany(Screen.Visible).OfType<Image>().First();
                image.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(image);
            });
            SignIn();
        }

        public static bool Shows<T>() => UiThread.Invoke(() => Task.FromResult(Screen.Visible(Screen.CurrentPage).OfType<T>().Any()));

        /// <summary>
        /// Runs on the UI thread and waits until the app settles.
        /// </summary>
        public static void Do(Action action)
        {
            UiThread.Invoke(action);
            UiThread.WaitIdle();
        }

        public static void Run(ICommand command, object parameter = null) => Do(() => command.Execute(parameter));

        /// <summary>
        /// Taps the first visible element on the current page whose text is the given one: its
        /// own tap gesture, the button, or the list item that holds it.
        /// </summary>
        public static void Tap(string text)
        {
            Do(() =>
            {
                var element = Screen.Visible(Screen.CurrentPage)
                    .First(e => (e as Label)?.Text == text || (e as Button)?.Text == text);
                for (var current = element; current != null; current = current.Parent)
                {
                    if (current is Button button)
                    {
                        ((IButtonController)button).SendClicked();
                        return;
                    }
                    var tap = (current as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                    if (tap != null)
                    {
                        tap.SendTapped((View)current);
                        return;
                    }
                }
                throw new InvalidOperationException($"Nothing to tap at '{text}'");
            });
        }
    }
}
