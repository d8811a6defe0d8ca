/*
 * Root shell view model that owns the injected menu. Its initialization starts the menu's setup
 * and sets the dashboard as root page at the same time, and it completes when both tasks finish.
 */
using System.Threading.Tasks;
using BelroVio.ViewModels.Base;

namespace BelroVio.ViewModels.Navigation
{
    public class MainViewModel : ViewModelBase
    {
        private MenuViewModel menuViewModel;

        public MainViewModel(MenuViewModel menuViewModel)
        {
            this.menuViewModel = menuViewModel;
        }
        
        public MenuViewModel MenuViewModel
        {
            get => menuViewModel;
            set => SetProperty(ref menuViewModel, value);
        }

        public override Task InitializeAsync()
        {
            return Task.WhenAll(
                menuViewModel.InitializeAsync(),
                NavigationService.SetRootPage<DashboardViewModel>());
        }
    }
}
