// Stand-in for the phone around the app: starts the Forms platform stand-in, answers the page
// dialogs (printed, answered with the cancel choice, kept for tests) and launches the app as a
// phone's launcher would.
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public static class Phone
    {
        private static readonly object Subscriber = new object();
        private static bool _started;

        /// <summary>
        /// Every alert and action sheet shown, as "title | message".
        /// </summary>
        public static List<string> Dialogs { get; } = new List<string>();

        public static void Start()
        {
            if (_started)
                return;
            _started = true;

            UiThread.Start();
            Device.PlatformServices = new PlatformServices();
            Device.Info = new PhoneDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();

            MessagingCenter.Subscribe<Page, AlertArguments>(Subscriber, Page.AlertSignalName, (page, args) =>
            {
                Record($"{args.Title} | {args.Message}", $"[Alert] {args.Title}: {args.Message} ({args.Cancel})");
                args.SetResult(false);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Subscriber, Page.ActionSheetSignalName, (page, args) =>
            {
                Record($"{args.Title} | {string.Join(", ", args.Buttons)}", $"[ActionSheet] {args.Title}: {string.Join(", ", args.Buttons)} ({args.Cancel})");
                args.SetResult(args.Cancel);
            });
        }

        /// <summary>
        /// Reads the backend address settings, creates the app and sends it start, on the UI
        /// thread.
        /// </summary>
        public static BelroVio.App Launch()
        {
            Start();
            BelroVio.App app = null;
            UiThread.Invoke(() =>
            {
                var url = Environment.GetEnvironmentVariable("BELROVIO_URL");
                var protocol = Environment.GetEnvironmentVariable("BELROVIO_PROTOCOL");
                // A backend named by address alone is the local stand-in, reached over http.
                if (!string.IsNullOrEmpty(url))
                {
                    BelroVio.Variables.Url = url;
                    BelroVio.Variables.Protocol = string.IsNullOrEmpty(protocol) ? "http" : protocol;
                }

                app = new BelroVio.App();
                Application.Current = app;
                // As a renderer would, the platform enables the root page, so the alerts it shows
                // (and those held while it was not enabled) reach the dialogs above.
                var shown = app;
                shown.MainPage.IsPlatformEnabled = true;
                shown.PropertyChanged += (sender, args) =>
                {
                    if (args.PropertyName == nameof(Application.MainPage) && shown.MainPage != null)
                        shown.MainPage.IsPlatformEnabled = true;
                };
                app.SendStart();
            });
            UiThread.WaitIdle();
            return app;
        }

        private static void Record(string entry, string line)
        {
            lock (Dialogs)
                Dialogs.Add(entry);
            Console.WriteLine(line);
        }
    }
}
