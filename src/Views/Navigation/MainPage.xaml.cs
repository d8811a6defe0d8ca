/*
 * Master-detail page whose content and panes are built only from its XAML.
 */
using Xamarin.Forms;

namespace BelroVio.Views.Navigation
{
    public partial class MainPage : MasterDetailPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
