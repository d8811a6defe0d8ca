/*
 * A tabbed page that keeps the id and page container given to its constructor, exposing both
 * through its IAppTabbedPage properties.
 */
using Autofac;
using BelroVio.Aspects;
using BelroVio.Utils.Enums;
using BelroVio.Utils.Interfaces.Navigation;
using BelroVio.Utils.Interfaces.Navigation.Inner;
using BelroVio.Utils.Interfaces.Views.CustomElements;
using Xamarin.Forms;

namespace BelroVio.Views
{
    [LogAspect(nameof(AppTabbedPage))]
    [ScreenData(Data = ScreenDataEnum.Historicable)]
    public partial class AppTabbedPage : TabbedPage, IAppTabbedPage
    {
        #region Properties

        public string Id { get; set; }

        /// <summary>
        /// Only the constructor sets this, so the container stays fixed after creation, unlike Id.
        /// </summary>
        public IPageContainer TabContainer { get; private set; }

        #endregion

        #region Constructors

        public AppTabbedPage(
            string id, 
            IPageContainer tabContainer
        )
        {
            // Builds the page from its XAML markup before the two properties are assigned.
            InitializeComponent();

            Id = id;
            TabContainer = tabContainer;
        }

        #endregion
    }
}
