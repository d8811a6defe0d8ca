/*
 * Base view models holding dialog and navigation services, login state, theme flags and the
 * current module's title. Services come from Locator.Instance in the constructor, so the locator
 * must be built before any view model exists. The generic variant routes parameterless
 * initialisation to its typed overload.
 */
using MvvmHelpers;
using BelroVio.Sdk.Models.App;
using BelroVio.Sdk.Models.Enums;
using BelroVio.Services.Dialog;
using BelroVio.Services.Navigation;
using System.Threading.Tasks;

namespace BelroVio.ViewModels.Base
{
    public class ViewModelBase : BaseViewModel
    {
        protected readonly IDialogService DialogService;
        protected readonly INavigationService NavigationService;

        /// <summary>
        /// Read once per instance at construction; later login or logout shows only after IsLogged
        /// is set.
        /// </summary>
        private bool _isLogged = Variables.User != null;

        public ViewModelBase()
        {
            DialogService = Locator.Instance.Resolve<IDialogService>();
            NavigationService = Locator.Instance.Resolve<INavigationService>();
        }

        public virtual Task InitializeAsync()
        {
            return Task.FromResult(false);
        }

        public bool IsLogged
        {
            get => _isLogged;
            set => SetProperty(ref _isLogged, value);
        }

        protected Theme Theme { get; set; }
        
        public void SetTheme(Theme theme)
        {
            Theme = theme;
            // The IsTheme flags are computed from Theme, so they must be announced by name
            // whenever Theme changes.
            OnPropertyChanged(nameof(IsThemeBoard));
            OnPropertyChanged(nameof(IsThemeClear));
            OnPropertyChanged(nameof(IsThemeWide));
        }

        public bool IsThemeClear => Theme == Theme.Clear;

        public bool IsThemeBoard => Theme == Theme.Board;

        public bool IsThemeWide => Theme == Theme.Wide;

        protected AppModule AppModule{ get; set; }

        public void SetModule(AppModule appModule)
        {
            AppModule = appModule;

            // A null module throws here.
            Title = AppModule.Title;

            SetTheme(AppModule.Theme);
        }
        
        public string Logo => Variables.Application.Logo;
    }

    public abstract class ViewModelBase<TParameter> : ViewModelBase
    {
        public abstract Task InitializeAsync(TParameter parameter);

        public override async Task InitializeAsync()
        {
            // default is null for reference types and zero-like for value types, so typed
            // overrides must handle it.
            await InitializeAsync(default);
        }
    }
}
