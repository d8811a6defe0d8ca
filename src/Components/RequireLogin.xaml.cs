/*
 * Content view that opens the login screen as a modal page when tapped, using a navigation service
 * resolved once in the constructor, and does nothing in preview builds.
 */
namespace BelroVio.Components
{
    using BelroVio.Services.Navigation;
    using BelroVio.ViewModels;
    using BelroVio.ViewModels.Base;
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequireLogin : ContentView
    {
        INavigationService _navigationService;
        public RequireLogin()
        {
            InitializeComponent();
            // The service comes from the shared locator, so it must be registered there before
            // this view is constructed.
            _navigationService = Locator.Instance.Resolve<INavigationService>();
        }

        private void OnLoginTap(object sender, EventArgs e)
        {
            if (!Variables.IsPreviewApp)
                _navigationService.NavigateModalAsync<LoginViewModel>(null, true);
        }
    }
}
