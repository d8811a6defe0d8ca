namespace BelroVio.Views.Modules.Offers
{
    using Autofac;
    using BelroVio.ViewModels.Modules.Offers;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// The offers page.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersListPage : ContentPage
    {
        #region Contructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OffersListPage"/> class.
        /// </summary>
        public OffersListPage()
        {
            // Build the page.
            this.InitializeComponent();
        }

        #endregion

        void OnOfferSelected(object sender, ItemTappedEventArgs e)
        {
            // Without an OffersViewModel context nothing happens, and the tapped row keeps its
            // selection highlight.
            if (!(BindingContext is OffersViewModel model))
                return;

            (sender as ListView).SelectedItem = null;

            // The command takes the tapped item as an Offer.
            model.TapOfferCommand.Execute(e.Item);
        }
    }
}
