using System.Windows;
using Autofac;
using BelroVio.Aspects;
using BelroVio.Base.Interfaces.Pages;
using BelroVio.Interfaces.Dashboard;
using BelroVio.Utils.Enums;
using BelroVio.ViewModels.Modules.Events;
using BelroVio.ViewModels.Modules.Markers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Events
{
    [ProfileAspect]
    [LogAspect(nameof(EventsPage))]
    [ScreenData(Data = ScreenDataEnum.Historicable)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventsPage : ContentPage, IPageName, IDashboard
    {
        #region Constructors

        public EventsPage()
        {
            InitializeComponent();

            // The view model comes from the Autofac container, so EventsPage must be created only
            // after IocContainer.Ioc is built and EventsPageViewModel is registered. Otherwise
            // Resolve throws.
            BindingContext = IocContainer.Ioc.Resolve<EventsPageViewModel>();
        }
        #endregion
    }
}
