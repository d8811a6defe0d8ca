/*
 * Navigation between screens keyed by view-model type. Pages can be set as the root, pushed, shown
 * modally or popped. Generic forms require a ViewModelBase. Overloads with TParameter pass a value
 * to the target, and the optional AppModule carries the module for it.
 */
namespace BelroVio.Services.Navigation
{
    using System.Threading.Tasks;
    using Sdk.Models.App;
    using ViewModels.Base;

    public interface INavigationService
    {
        Task InitializeAsync();
        Task SetRootPage<TViewModel>(AppModule appModule = null) where TViewModel : ViewModelBase;
        Task SetRootPage<TViewModel, TParameter>(TParameter parameter, AppModule appModule = null) where TViewModel : ViewModelBase;
        Task NavigateToAsync<TViewModel>(AppModule appModule = null, bool animated = true) where TViewModel : ViewModelBase;
        /// <summary>
        /// Takes the view-model type at runtime, so no ViewModelBase constraint is checked at
        /// compile time.
        /// </summary>
        Task NavigateToAsync(System.Type viewModelType, AppModule appModule = null, bool animated = true);

        Task NavigateToAsync<TViewModel, TParameter>(TParameter parameter, AppModule appModule = null, bool animated = true)
            where TViewModel : ViewModelBase;

        Task NavigateModalAsync<TViewModel>(AppModule appModule = null, bool animate = true)
            where TViewModel : ViewModelBase;

        Task NavigateModalAsync<TViewModel, TParameter>(TParameter parameter, AppModule appModule = null, bool animate = true)
            where TViewModel : ViewModelBase;

        Task NavigateBackAsync();

        Task NavigateModalBackAsync();

        /// <summary>
        /// Drops the newest back-stack entry without navigating.
        /// </summary>
        Task RemoveLastFromBackStackAsync();
    }
}
