/*
 * Covers loyalty cards and notifications through AppHarness. Card types load while signed out with
 * no customer card attached, then reload in place with balances after sign-in. Opening a card
 * shows its prizes and history, or the RequireCard prompt for the second card type. Notifications
 * require login and list the newer id first. Deleting one removes it from the list and from
 * backend state. Both tests end by disposing the backend to check the generic error dialog and
 * that IsBusy is cleared.
 */
using System.Linq;
using BelroVio.Components;
using BelroVio.ViewModels.Modules.Cards;
using BelroVio.ViewModels.Modules.Notifications;
using BelroVio.Views.Modules.Cards;
using BelroVio.Views.Modules.Notifications;
using Xunit;

namespace BelroVio.Tests
{
    public class CardsAndNotificationsTests
    {
        [Fact]
        public void CardTypesReloadOnSignInAndShowPrizesBalanceHistoryOrCardPrompt()
        {
            using (var h = new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Carte fedeltà");
                // The same view model instance is kept across sign-in, so the balance check after
                // SignIn shows that the list reloaded in place.
                var cards = AppHarness.ViewModel<CardsViewModel>();
                Assert.Equal(new[] { "Carta Oro", "Carta Amici" }, cards.Cards.Select(c => c.Title));
                // Signed out, the card types are listed but carry no customer card.
                Assert.Null(cards.Cards[0].Card);

                AppHarness.Run(AppHarness.Menu.GoLoginCommand);
                AppHarness.SignIn();
                Assert.Equal("120", cards.Cards[0].Card.Balance);

                AppHarness.Run(cards.TapCardCommand, cards.Cards[0]);
                Assert.IsType<CardPage>(AppHarness.Page);
                var card = AppHarness.ViewModel<CardViewModel>();
                Assert.Equal("Carta Oro", card.Title);
                Assert.NotEmpty(card.PrizesViewModel.Rewards);
                Assert.NotEmpty(card.HistoryViewModel.History);
                // The balance 120 is also expected among the card page's visible texts.
                Assert.Contains("120", AppHarness.Texts);
                Assert.False(AppHarness.Shows<RequireCard>());

                AppHarness.Open("Carte fedeltà");
                cards = AppHarness.ViewModel<CardsViewModel>();
                AppHarness.Run(cards.TapCardCommand, cards.Cards[1]);
                Assert.Equal("Carta Amici", AppHarness.ViewModel<CardViewModel>().Title);
                // The second card type shows RequireCard instead of card content.
                Assert.True(AppHarness.Shows<RequireCard>());

                h.Backend.Dispose();
                AppHarness.Open("Carte fedeltà");
                Assert.Equal("Errore | Errore generico", AppHarness.Dialogs.Last());
                Assert.False(AppHarness.ViewModel<CardsViewModel>().IsBusy);
            }
        }

        [Fact]
        public void NotificationsNeedLoginThenListOpenAndDelete()
        {
            using (var h = new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Notifiche");
                Assert.True(AppHarness.Shows<RequireLogin>());

                AppHarness.SignInFromPrompt();
                var list = AppHarness.ViewModel<NotificationsViewModel>();
                // Notification 1602 is expected before 1601.
                Assert.Equal(new[] { "1602", "1601" }, list.Notifications.Select(n => n.Id));
                Assert.Contains("Nuova promozione", AppHarness.Texts);

                AppHarness.Run(list.TapNotificationCommand, list.Notifications[0]);
                Assert.IsType<NotificationPage>(AppHarness.Page);
                var detail = AppHarness.ViewModel<NotificationViewModel>();
                Assert.Contains("Scopri il pacchetto viso a 99 euro.", AppHarness.Texts);

                // Deleting returns to the list and drops 1602 both from the list view model and
                // from customer 42's notifications on the backend.
                AppHarness.Run(detail.DeleteNotificationCommand);
                Assert.IsType<NotificationsPage>(AppHarness.Page);
                Assert.Equal(new[] { "1601" }, list.Notifications.Select(n => n.Id));
                lock (h.Backend.State.Sync)
                    Assert.DoesNotContain(h.Backend.State.FindCustomer("42").Notifications, n => (string)n["id"] == "1602");

                AppHarness.Run(list.TapNotificationCommand, list.Notifications[0]);
                // The backend is disposed after 1601 is opened, so the delete fails. The page
                // stays on the detail with exactly one error dialog, and reopening the list adds a
                // second.
                h.Backend.Dispose();
                AppHarness.Run(AppHarness.ViewModel<NotificationViewModel>().DeleteNotificationCommand);
                Assert.IsType<NotificationPage>(AppHarness.Page);
                Assert.Equal(new[] { "Errore | Errore generico" }, AppHarness.Dialogs);
                AppHarness.Open("Notifiche");
                Assert.Equal(2, AppHarness.Dialogs.Count);
                Assert.False(AppHarness.ViewModel<NotificationsViewModel>().IsBusy);
            }
        }
    }
}
