using System.Linq;
using BelroVio.ViewModels.Navigation;
using BelroVio.Views;
using BelroVio.Views.Navigation;
using Host;
using Xamarin.Forms;
using Xunit;

namespace BelroVio.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartShowsMenuDashboardAndLoginOverThem()
        {
            using (new AppHarness())
            {
                var main = UiThread.Invoke(() => System.Threading.Tasks.Task.FromResult(Application.Current.MainPage));
                var mainPage = Assert.IsType<MainPage>(main);
                var menu = (MenuViewModel)((MainViewModel)mainPage.BindingContext).MenuViewModel;

                Assert.Equal(new[] { "Home", "Promozioni", "Servizi", "Offerte" }, menu.MenuItems.Take(4).Select(item => item.Title));
                Assert.Equal(14, menu.MenuItems.Count);
                Assert.IsType<LoginPage>(AppHarness.Page);
                Assert.Contains("Eventi", UiThread.Invoke(() => System.Threading.Tasks.Task.FromResult(Screen.Texts(((NavigationPage)mainPage.Detail).CurrentPage))));
            }
        }
    }
}
