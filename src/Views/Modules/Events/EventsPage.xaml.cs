using Xamarin.Forms;

namespace BelroVio.Views.Modules.Events
{
    public partial class EventsPage : ContentPage
    {
        #region PageLoading Handlers
        /// <summary>
        /// Partial class; its other half is generated from the page's XAML.
        /// </summary>
        public EventsPage()
        {
            // Builds the XAML-defined controls; named elements are unset before this call.
            InitializeComponent();
        }
        #endregion
    }
}
