using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AiForms.Layouts;

using BelroVio.Localization;
using BelroVio.ViewModels.Modules.Events;

using BelroVio.Services.Entities.Interfaces;

namespace BelroVio.Views.Modules.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventsPage : ContentPage
    {
        /// <summary>
        /// Sets no BindingContext, so the Events, theme flag and TapEventCommand bindings resolve
        /// only once one is assigned.
        /// </summary>
        public EventsPage()
        {
            InitializeComponent();
        }
    }
}
