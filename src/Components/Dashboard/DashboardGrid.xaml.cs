/*
 * Lays out the store's dashboard modules as equal-sized tiles in a grid of at most three by three
 * cells. When the bound module list changes, the handler keeps only modules flagged for the
 * dashboard and sorts them by their order value. It then sizes the grid from that count, applies
 * the store's background colour or image, and fills the cells row by row with one tile per module.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelroVio.Sdk.Models.App;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;

namespace BelroVio.Components.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardGrid : ContentView
    {
        /// <summary>
        /// Set by ConfigureTable and read by the fill loop, so the table must be configured before
        /// any tile is placed.
        /// </summary>
        private int _columnsNumber;
        private int _rowsNumber;

        /// <summary>
        /// Tiles are built only when Items changes; each change replaces the previous rows, columns
        /// and tiles.
        /// </summary>
        public static readonly BindableProperty ItemsProperty
            = BindableProperty.Create(propertyName: nameof(Items),
                returnType: typeof(List<AppModule>),
                declaringType: typeof(DashboardGrid),
                defaultValue: new List<AppModule>(),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ItemPropertyChanged);

        public List<AppModule> Items { get; set; }

        private static void ItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var items = (List<AppModule>)newValue;
            var dashboard = (DashboardGrid)bindable;

            // A null list changes nothing, so the current tiles stay.
            if (items == null) return;

            // Filtering comes before counting, so hidden modules never take a cell or enlarge the
            // grid.
            items = items.Where(item => item.ShowInDashboard).OrderBy(x => x.Order).ToList();

            dashboard.GridLayout.Children.Clear();

            ConfigureTable(ref dashboard, items.Count);

            // apply background color right away
            dashboard.BackgroundColorGrid.BackgroundColor = Color.FromHex(Variables.SelectedStore.DashboardSettings.BackgroundColor);
            dashboard.BackgroundColorGrid.Opacity = 1;

            // When an image URL is set, the image is loaded uncached with the extra-large preset
            // parameters appended, and the colour layer is hidden by setting its opacity to zero.
            if (!string.IsNullOrEmpty(Variables.SelectedStore.DashboardSettings.BackgroundImage))
            {
                var customSource = new UriImageSource
                {
                    CachingEnabled = false,
                    Uri = new Uri(Variables.SelectedStore.DashboardSettings.BackgroundImage + BelroVio.Sdk.Glide.Presets.ExtraLarge.GetParameters())
                };

                dashboard.BackgroundImage.Source = customSource;

                dashboard.BackgroundColorGrid.Opacity = 0;
            }

            var itemIndex = 0;
            // Cells fill row by row. With 5 items the grid is 2 columns by 3 rows, and tiles land
            // at (col,row) (0,0), (1,0), (0,1), (1,1) and (0,2), leaving the last cell empty. More
            // than nine items still give a 3x3 grid, so items after the ninth get no tile.
            for (var row = 0; row < dashboard._rowsNumber; row++)
            {
                for (var col = 0; col < dashboard._columnsNumber; col++)
                {
                    // The break leaves only the inner loop, so each later row starts and breaks at
                    // once without adding a tile.
                    if (itemIndex >= items.Count)
                        break;

                    var item = items[itemIndex];
                    itemIndex++;

                    var tile = new DashboardItem
                    {
                        Item = item
                    };

                    dashboard.GridLayout.Children.Add(tile, col, row);
                }
            }
        }

        /// <summary>
        /// Chooses 2x2 for up to four items, 2x3 for five or six, and 3x3 beyond that, so zero
        /// items still give an empty 2x2 grid. Each row and column gets one star unit, so the cells
        /// share the space equally.
        /// </summary>
        private static void ConfigureTable(ref DashboardGrid dashboard, int itemsCount)
        {
            if (itemsCount <= 4)
            {
                dashboard._columnsNumber = 2;
                dashboard._rowsNumber = 2;
            }
            else if (itemsCount <= 6)
            {
                dashboard._columnsNumber = 2;
                dashboard._rowsNumber = 3;
            }
            else
            {
                dashboard._columnsNumber = 3;
                dashboard._rowsNumber = 3;
            }

            dashboard.GridLayout.RowDefinitions.Clear();
            dashboard.GridLayout.ColumnDefinitions.Clear();
            for (var i = 0; i < dashboard._rowsNumber; i++)
            {
                dashboard.GridLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            }
            for (var col = 0; col < dashboard._columnsNumber; col++)
            {
                dashboard.GridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
        }

        public DashboardGrid()
        {
            InitializeComponent();
        }
    }
}
