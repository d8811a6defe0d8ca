namespace BelroVio.Views.Modules.Offers
{
    using Autofac;
    using BelroVio.Services.Configuration;
    using BelroVio.ViewModels.Modules.Offers;
    using Xamarin.Forms;

    /// <summary>
    /// The offers page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersPage : ContentPage
    {
        #region Contructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OffersPage"/> class.
        /// </summary>
        public OffersPage()
        {
            // Build the page.
            this.InitializeComponent();
        }

        #endregion
    }
}
