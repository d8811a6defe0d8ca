/*
 * Covers push registration, navigation opened from a push, and the preview selector. The OneSignal
 * player id kept in Preferences must travel on every backend request and be stored for customer
 * 42. Sign-in sets the external user id to the customer, and logout clears it. Pushes tapped while
 * the app was closed are queued before each launch. The preview test runs a second backend on port
 * 80 and feeds scanned codes through the BELROVIO_CAMERA environment variable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Backend;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Modules.Cards;
using BelroVio.ViewModels.Modules.Gallery;
using BelroVio.ViewModels.Modules.Posts;
using BelroVio.ViewModels.Navigation;
using BelroVio.Views.Navigation;
using Com.OneSignal;
using Host;
using Xamarin.Essentials;
using Xunit;

namespace BelroVio.Tests
{
    public class PushAndPreviewTests
    {
        [Fact]
        public void PlayerIdReachesTheApiAndTheCustomerIsTheExternalUserId()
        {
            using (var h = new AppHarness())
            {
                // Read before sign-in, so every recorded request, including the first, is compared
                // against the same id.
                var playerId = Preferences.Get("PlayerId", null, "onesignal");
                AppHarness.SignIn();
                Assert.Equal("42", OneSignal.Current.ExternalUserId);
                lock (h.Backend.State.Sync)
                {
                    Assert.NotEmpty(h.Backend.State.Requests);
                    Assert.All(h.Backend.State.Requests, request => Assert.Equal(playerId, request.PushToken));
                    Assert.Equal(new[] { playerId }, h.Backend.State.PushTokensByCustomer["42"]);
                }

                AppHarness.Run(AppHarness.Menu.GoLogoutCommand);
                Assert.Equal("", OneSignal.Current.ExternalUserId);
            }
        }

        [Fact]
        public void PushTappedWhileClosedOpensItsItemOrModuleAfterHome()
        {
            using (var h = new AppHarness(false))
            {
                // Queues a push open flagged appClosed before launching, so the app handles it
                // during startup. CloseLogin then closes the login screen, and the test reads the
                // view model the app ends on.
                void OpenFromPush(int moduleType, string modelId, string modelType)
                {
                    OneSignal.Current.OpenNotification(new Dictionary<string, object>
                    {
                        ["module_type"] = moduleType,
                        ["model_id"] = modelId,
                        ["model_type"] = modelType
                    }, appClosed: true);
                    h.Launch();
                    AppHarness.CloseLogin();
                }

                OpenFromPush(7, "802", "App\\Models\\Posts");
                Assert.Equal("Consigli per la pelle in inverno", AppHarness.ViewModel<PostViewModel>().Post.Title);

                OpenFromPush(1, "1401", "App\\Models\\Card");
                Assert.Equal("Carta Oro", AppHarness.ViewModel<CardViewModel>().Title);

                OpenFromPush(3, "301", "App\\Models\\Media");
                Assert.Equal(4, AppHarness.ViewModel<GalleryViewModel>().Images.Count());
            }
        }

        [Fact]
        public void PreviewSelectorRestartsOnTheScannedBackendAndAppOnly()
        {
            // The second backend listens on port 80, the HTTP default, so scanned URLs that carry
            // no port reach it.
            using (new AppHarness())
            using (var preview = BackendServer.Start("http://127.0.0.1:80"))
            {
                lock (preview.State.Sync)
                {
                    preview.State.AppId = "PREVIEW";
                    preview.State.Application["name"] = "Anteprima";
                }
                AppHarness.CloseLogin();
                // GoToPreviewSelector is non-public and static, so it is called through reflection
                // inside AppHarness.Do.
                AppHarness.Do(() => typeof(App).GetMethod("GoToPreviewSelector", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
                Assert.IsType<PreviewSelectorPage>(AppHarness.Page);

                // A missing code, a code without app_id and a non-http code must each leave the
                // selector showing its scan button.
                foreach (var code in new[] { null, "http://127.0.0.1/preview", "ftp://127.0.0.1/preview?app_id=PREVIEW" })
                {
                    Environment.SetEnvironmentVariable("BELROVIO_CAMERA", code);
                    AppHarness.Tap("Scansiona Codice");
                    UiThread.WaitIdle(1500);
                    Assert.Contains("[Scansiona Codice]", AppHarness.Texts);
                }

                // A valid code restarts the app on the preview backend: the app name,
                // Variables.AppId and the first two menu items must come from it.
                Environment.SetEnvironmentVariable("BELROVIO_CAMERA", "http://127.0.0.1/preview?app_id=PREVIEW");
                AppHarness.Tap("Scansiona Codice");
                UiThread.WaitIdle(1500);
                Assert.Equal("Anteprima", AppHarness.Menu.App.Name);
                Assert.Equal("PREVIEW", Variables.AppId);
                Assert.Equal(new[] { "Home", "Promozioni" }, AppHarness.Menu.MenuItems.GetRange(0, 2).ConvertAll(item => item.Title));
            }
        }
    }
}
