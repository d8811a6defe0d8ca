/*
 * Shows the dashboard page and, in the preview app only, adds a toolbar button that calls
 * App.InitApplication.
 */
using BelroVio.Components.Dashboard;
using BelroVio.Converters;
using System;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ContentPage
    {
        public DashboardPage()
        {
            InitializeComponent();

            // The flag is read only once, in the constructor, so setting IsPreviewApp after the
            // page is built has no effect on this page.
            if (Variables.IsPreviewApp)
            {
                var menu = new ToolbarItem() { Text = "Aggiorna" };
                menu.Clicked += MenuItem_OnClicked;
                ToolbarItems.Add(menu);
            }
        }

        private void MenuItem_OnClicked(object sender, EventArgs e)
        {
            // Runs on every tap of the preview toolbar button.
            App.InitApplication();
        }
    }
}
