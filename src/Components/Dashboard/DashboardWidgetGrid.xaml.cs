/*
 * Rebuilds a dashboard panel each time a new widget list is bound: it applies the selected store's
 * background colour and optional image, then adds one title label per widget in ascending Order.
 * State comes from the bound list plus the global Variables.SelectedStore settings.
 */
using System.Collections.Generic;
using System.Linq;
using BelroVio.Sdk.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Components.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardWidgetGrid : ContentView
    {
        public List<Widget> Items { get; set; }

        public static readonly BindableProperty ItemsProperty =
            BindableProperty.Create(nameof(Items),
                typeof(List<Widget>), typeof(DashboardWidgetGrid), new List<Widget>(), BindingMode.OneWay,
                defaultValueCreator: null, propertyChanged: ItemPropertyChanged);

        private static void ItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var newWidgets = (List<Widget>)newValue;

            var element = (DashboardWidgetGrid)bindable;

            // A null list returns early, leaving the previous labels and background unchanged.
            if (newWidgets == null) return;

            // ToList builds a new sorted copy, so the caller's list keeps its order; widgets with
            // equal Order stay in their original relative order.
            newWidgets = newWidgets.OrderBy(x => x.Order).ToList();

            element.BackgroundColorGrid.BackgroundColor =
                Color.FromHex(Variables.SelectedStore.DashboardSettings.BackgroundColor);

            element.BackgroundColorGrid.Opacity = 1;

            // With a background image the colour grid drops to 0.6 opacity so the image shows
            // through; without one it stays fully opaque.
            if (!string.IsNullOrEmpty(Variables.SelectedStore.DashboardSettings.BackgroundImage))
            {
                element.BackgroundImage.Source = new UriImageSource
                {
                    CachingEnabled = false,
                    Uri = new System.Uri(Variables.SelectedStore.DashboardSettings.BackgroundImage)
                };
                element.BackgroundColorGrid.Opacity = 0.6;
            }

            // Clearing first means each new list replaces the labels instead of appending to them.
            element.WidgetContainer.Children.Clear();
            foreach (var w in newWidgets)
            {
                element.WidgetContainer.Children.Add(new Label { Text = w.Title });
            }
        }

        public DashboardWidgetGrid()
        {
            InitializeComponent();
        }
    }
}
