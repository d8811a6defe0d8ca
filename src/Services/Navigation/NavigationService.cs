/*
 * Turns a view model type into its page and binds a view model from the Locator to that page. It
 * then places the page in one of four ways: as the whole root, as the detail of the master-detail
 * main page, on the current navigation stack, or as a modal. Only after that does it call the view
 * model's InitializeAsync, with or without a parameter. The set-root and navigate methods all go
 * through SetRootPageAsync, PushAsync or PushModalAsync, which share CreatePage, GetPageType and
 * InitializeViewModel. The service keeps no state of its own; it reads
 * Application.Current.MainPage anew on each call.
 */
namespace BelroVio.Services.Navigation
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Sdk.Models.App;
    using ViewModels.Base;
    using ViewModels.Navigation;
    using Views.Navigation;
    using Xamarin.Forms;

    /// <summary>
    /// View-model-first navigation: BelroVio.ViewModels.X.YViewModel opens the page
    /// BelroVio.Views.X.YPage, with the view model from the Locator as its binding context.
    /// </summary>
    public class NavigationService : INavigationService
    {
        private static Xamarin.Forms.Application CurrentApplication => Xamarin.Forms.Application.Current;

        public Task InitializeAsync()
        {
            // Rebuilds the menu and the dashboard from the current store.
            return SetRootPage<MainViewModel>();
        }

        public Task SetRootPage<TViewModel>(AppModule appModule = null) where TViewModel : ViewModelBase
        {
            return SetRootPageAsync(typeof(TViewModel), appModule, false, null);
        }

        /// <summary>
        /// hasParameter, not a null check, chooses the InitializeAsync overload. A null parameter
        /// therefore still goes to the one-argument overload.
        /// </summary>
        public Task SetRootPage<TViewModel, TParameter>(TParameter parameter, AppModule appModule = null) where TViewModel : ViewModelBase
        {
            return SetRootPageAsync(typeof(TViewModel), appModule, true, parameter);
        }

        public Task NavigateToAsync<TViewModel>(AppModule appModule = null, bool animated = true) where TViewModel : ViewModelBase
        {
            return PushAsync(typeof(TViewModel), appModule, animated, false, null);
        }

        public Task NavigateToAsync(Type viewModelType, AppModule appModule = null, bool animated = true)
        {
            return PushAsync(viewModelType, appModule, animated, false, null);
        }

        public Task NavigateToAsync<TViewModel, TParameter>(TParameter parameter, AppModule appModule = null, bool animated = true) where TViewModel : ViewModelBase
        {
            return PushAsync(typeof(TViewModel), appModule, animated, true, parameter);
        }

        public Task NavigateModalAsync<TViewModel>(AppModule appModule = null, bool animate = true) where TViewModel : ViewModelBase
        {
            return PushModalAsync(typeof(TViewModel), appModule, animate, false, null);
        }

        public Task NavigateModalAsync<TViewModel, TParameter>(TParameter parameter, AppModule appModule = null, bool animate = true) where TViewModel : ViewModelBase
        {
            return PushModalAsync(typeof(TViewModel), appModule, animate, true, parameter);
        }

        /// <summary>
        /// Pops only when the stack holds more than one page, so the root is never popped. Without
        /// a navigation page it does nothing.
        /// </summary>
        public async Task NavigateBackAsync()
        {
            var navigation = CurrentNavigationPage;
            if (navigation != null && navigation.Navigation.NavigationStack.Count > 1)
                await navigation.PopAsync();
        }

        /// <summary>
        /// Looks only at the main page's modal stack and pops its top page when there is one.
        /// </summary>
        public async Task NavigateModalBackAsync()
        {
            if (CurrentApplication.MainPage.Navigation.ModalStack.Count > 0)
                await CurrentApplication.MainPage.Navigation.PopModalAsync();
        }

        public Task RemoveLastFromBackStackAsync()
        {
            var navigation = CurrentNavigationPage?.Navigation;
            if (navigation != null && navigation.NavigationStack.Count > 1)
                navigation.RemovePage(navigation.NavigationStack[navigation.NavigationStack.Count - 2]);

            return Task.FromResult(true);
        }

        /// <summary>
        /// The pages of ViewModels.Navigation (main, connection error, setup error, preview) take
        /// the whole screen; any other root replaces the main page's detail.
        /// </summary>
        private async Task SetRootPageAsync(Type viewModelType, AppModule appModule, bool hasParameter, object parameter)
        {
            var page = CreatePage(viewModelType, appModule);
            // Namespaces are compared exactly, so a view model in a sub-namespace of
            // ViewModels.Navigation does not get the whole screen.
            var wholeScreen = viewModelType.Namespace == typeof(MainViewModel).Namespace;

            if (!wholeScreen && CurrentApplication.MainPage is MainPage mainPage)
            {
                // A new navigation page replaces the detail, which discards the old detail stack.
                mainPage.Detail = new CustomNavigationPage(page);
                mainPage.IsPresented = false;
            }
            else
            {
                // A whole-screen page is set bare, without a navigation page. Any other root gets
                // its own navigation page when the main page is not a MainPage.
                CurrentApplication.MainPage = wholeScreen ? page : new CustomNavigationPage(page);
            }

            // Runs after the page has been placed, so the view model initializes with its page
            // already attached.
            await InitializeViewModel((ViewModelBase)page.BindingContext, hasParameter, parameter);
        }

        /// <summary>
        /// A page of the type already on top is not pushed again; the menu only closes.
        /// </summary>
        private async Task PushAsync(Type viewModelType, AppModule appModule, bool animated, bool hasParameter, object parameter)
        {
            var navigation = CurrentNavigationPage;

            // Page types are compared, not instances. Opening the same type with another parameter
            // is skipped as well: the parameter is dropped and no view model is initialized.
            if (navigation?.CurrentPage?.GetType() == GetPageType(viewModelType))
            {
                ClosePresentedMenu();
                return;
            }

            var page = CreatePage(viewModelType, appModule);

            // With no navigation page, for example under a whole-screen root, the new page is not
            // pushed. It replaces the root inside its own navigation page.
            if (navigation != null)
                await navigation.PushAsync(page, animated);
            else
                CurrentApplication.MainPage = new CustomNavigationPage(page);

            ClosePresentedMenu();
            await InitializeViewModel((ViewModelBase)page.BindingContext, hasParameter, parameter);
        }

        private async Task PushModalAsync(Type viewModelType, AppModule appModule, bool animate, bool hasParameter, object parameter)
        {
            var page = CreatePage(viewModelType, appModule);

            // Wrapped so the modal gets its own navigation page. Later pushes go to
            // CurrentNavigationPage, which reads only MainPage, so they land under the modal, not
            // inside it.
            await CurrentApplication.MainPage.Navigation.PushModalAsync(new CustomNavigationPage(page), animate);
            await InitializeViewModel((ViewModelBase)page.BindingContext, hasParameter, parameter);
        }

        /// <summary>
        /// The navigation page that pushes go to: the main page's detail, or the root page itself.
        /// </summary>
        private static NavigationPage CurrentNavigationPage
        {
            get
            {
                var mainPage = CurrentApplication.MainPage;
                // Null when the detail is not a navigation page, or when the main page is neither
                // master-detail nor a navigation page. PushAsync then replaces the root.
                return mainPage is MasterDetailPage masterDetail
                    ? masterDetail.Detail as NavigationPage
                    : mainPage as NavigationPage;
            }
        }

        private static void ClosePresentedMenu()
        {
            if (CurrentApplication.MainPage is MasterDetailPage masterDetail && masterDetail.IsPresented)
                masterDetail.IsPresented = false;
        }

        private static Page CreatePage(Type viewModelType, AppModule appModule)
        {
            // The page type needs a public parameterless constructor. A missing page throws in
            // GetPageType before any view model is resolved.
            var page = (Page)Activator.CreateInstance(GetPageType(viewModelType));
            var viewModel = (ViewModelBase)Locator.Instance.Resolve(viewModelType);

            // The module is set before the view model becomes the binding context, so bindings
            // first read it with the module applied. Without IThemedViewModel, appModule is
            // ignored.
            if (appModule != null && viewModel is IThemedViewModel themedViewModel)
                themedViewModel.SetModule(appModule);

            page.BindingContext = viewModel;
            return page;
        }

        /// <summary>
        /// The gallery pages live in Views.Modules.Galllery, and a view model already named
        /// ...PageViewModel drops only its ViewModel suffix.
        /// </summary>
        private static Type GetPageType(Type viewModelType)
        {
            // For example, BelroVio.ViewModels.Modules.Events.EventsViewModel becomes
            // BelroVio.Views.Modules.Events.EventsPage, and X.DetailPageViewModel becomes
            // X.DetailPage.
            var pageName = viewModelType.FullName
                .Replace(".ViewModels.", ".Views.")
                .Replace(".Modules.Gallery.", ".Modules.Galllery.");
            var suffix = pageName.EndsWith("PageViewModel") ? "" : "Page";
            // Cuts the nine characters of "ViewModel" from the end before adding the suffix.
            pageName = pageName.Substring(0, pageName.Length - "ViewModel".Length) + suffix;

            // Looked up only in the view model's own assembly.
            var pageType = viewModelType.Assembly.GetType(pageName);
            if (pageType == null)
                throw new InvalidOperationException($"No page {pageName} for {viewModelType.FullName}");

            return pageType;
        }

        /// <summary>
        /// A parameter goes to the view model's InitializeAsync(TParameter).
        /// </summary>
        private static Task InitializeViewModel(ViewModelBase viewModel, bool hasParameter, object parameter)
        {
            if (!hasParameter)
                return viewModel.InitializeAsync();

            // Takes the first public method named InitializeAsync that has one parameter. First
            // throws InvalidOperationException when no such method exists, and Invoke fails when
            // the parameter does not fit that method's parameter type.
            var initialize = viewModel.GetType().GetMethods()
                .First(method => method.Name == nameof(ViewModelBase.InitializeAsync) && method.GetParameters().Length == 1);
            return (Task)initialize.Invoke(viewModel, new[] { parameter });
        }
    }
}
