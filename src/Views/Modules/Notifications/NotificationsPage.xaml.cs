/*
 * Xamarin.Forms content page whose constructor only loads its layout from XAML.
 */
using BelroVio.Converters;
using BelroVio.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Notifications
{
    public partial class NotificationsPage : ContentPage
    {
        public NotificationsPage()
        {
            // Elements named in the XAML stay null until this call runs.
            InitializeComponent();
        }
    }
}
