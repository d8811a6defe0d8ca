using AiForms.Layouts;
using BelroVio.Controls.TemplateSelectors;
using Xamarin.Forms;

namespace BelroVio.Views.Modules.Services
{
    public partial class ServiceCategoriesPage : ContentPage
    {
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;

            var evenTemplateLoader = new y { root = this };
            var evenTemplate = new DataTemplate(evenTemplateLoader.LoadDataTemplate);
            evenTemplateLoader.parentValues = new object[] { evenTemplate, resources, this };
            resources.Add("EvenTemplate", evenTemplate);

            var unevenTemplateLoader = new z { root = this };
            var unevenTemplate = new DataTemplate(unevenTemplateLoader.LoadDataTemplate);
            unevenTemplateLoader.parentValues = new object[] { unevenTemplate, resources, this };
            resources.Add("UnevenTemplate", unevenTemplate);

            var alternateColorSelector = new AlternateDataTemplateSelector
            {
                EvenTemplate = evenTemplate,
                UnevenTemplate = unevenTemplate
            };
            resources.Add("AlternateColorDataTemplateSelector", alternateColorSelector);

            var evenCategoryTemplateLoader = new aa { root = this };
            var evenCategoryTemplate = new DataTemplate(evenCategoryTemplateLoader.LoadDataTemplate);
            evenCategoryTemplateLoader.parentValues = new object[] { evenCategoryTemplate, resources, this };
            resources.Add("EvenCategoryTemplate", evenCategoryTemplate);

            var unevenCategoryTemplateLoader = new ab { root = this };
            var unevenCategoryTemplate = new DataTemplate(unevenCategoryTemplateLoader.LoadDataTemplate);
            unevenCategoryTemplateLoader.parentValues = new object[] { unevenCategoryTemplate, resources, this };
            resources.Add("UnevenCategoryTemplate", unevenCategoryTemplate);

            var alternateCategoriesSelector = new AlternateDataTemplateSelector
            {
                EvenTemplate = evenCategoryTemplate,
                UnevenTemplate = unevenCategoryTemplate
            };
            resources.Add("AlternateCategoriesDataTemplateSelector", alternateCategoriesSelector);

            SetBinding(TitleProperty, "Title");
            SetDynamicResource(BackgroundColorProperty, "BackgroundColor");

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // Header with the page description
            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            var descriptionLabel = new Label
            {
                Margin = new Thickness(20),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = (double)Application.Current.Resources["SmallFontSize"]
            };
            descriptionLabel.SetBinding(Label.TextProperty, "Description");
            descriptionLabel.SetDynamicResource(Label.TextColorProperty, "DetailColor");
            headerGrid.Children.Add(descriptionLabel);
            rootGrid.Children.Add(headerGrid);

            // Clear theme
            var clearThemeGrid = new Grid();
            Grid.SetRow(clearThemeGrid, 1);
            clearThemeGrid.SetBinding(IsVisibleProperty, "IsThemeClear");
            var clearThemeScroll = new ScrollView();
            var clearThemeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var clearCategoriesLayout = new RepeatableWrapLayout();
            clearCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCategoryCommand");
            clearCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "ServiceCategories");
            clearCategoriesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            clearCategoriesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            clearCategoriesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            var clearCategoriesTemplateLoader = new ac { root = this };
            var clearCategoriesTemplate = new DataTemplate(clearCategoriesTemplateLoader.LoadDataTemplate);
            clearCategoriesTemplateLoader.parentValues = new object[]
            {
                clearCategoriesTemplate, clearCategoriesLayout, clearThemeStack, clearThemeScroll, clearThemeGrid, rootGrid, this
            };
            clearCategoriesLayout.SetValue(RepeatableWrapLayout.ItemTemplateProperty, clearCategoriesTemplate);
            clearThemeStack.Children.Add(clearCategoriesLayout);

            var clearServicesLayout = new RepeatableWrapLayout();
            clearServicesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCommand");
            clearServicesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "Services");
            clearServicesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            clearServicesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            clearServicesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            var clearServicesTemplateLoader = new ad { root = this };
            var clearServicesTemplate = new DataTemplate(clearServicesTemplateLoader.LoadDataTemplate);
            clearServicesTemplateLoader.parentValues = new object[]
            {
                clearServicesTemplate, clearServicesLayout, clearThemeStack, clearThemeScroll, clearThemeGrid, rootGrid, this
            };
            clearServicesLayout.SetValue(RepeatableWrapLayout.ItemTemplateProperty, clearServicesTemplate);
            clearThemeStack.Children.Add(clearServicesLayout);

            clearThemeScroll.Content = clearThemeStack;
            clearThemeGrid.Children.Add(clearThemeScroll);
            rootGrid.Children.Add(clearThemeGrid);

            // Board theme
            var boardThemeGrid = new Grid();
            Grid.SetRow(boardThemeGrid, 1);
            boardThemeGrid.SetBinding(IsVisibleProperty, "IsThemeBoard");
            var boardThemeScroll = new ScrollView();
            var boardThemeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var boardCategoriesLayout = new RepeatableWrapLayout();
            boardCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCategoryCommand");
            boardCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "ServiceCategories");
            boardCategoriesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            boardCategoriesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            boardCategoriesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            boardCategoriesLayout.ItemTemplate = alternateCategoriesSelector;
            boardThemeStack.Children.Add(boardCategoriesLayout);

            var boardServicesLayout = new RepeatableWrapLayout();
            boardServicesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCommand");
            boardServicesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "Services");
            boardServicesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            boardServicesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            boardServicesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            boardServicesLayout.ItemTemplate = alternateColorSelector;
            boardThemeStack.Children.Add(boardServicesLayout);

            boardThemeScroll.Content = boardThemeStack;
            boardThemeGrid.Children.Add(boardThemeScroll);
            rootGrid.Children.Add(boardThemeGrid);

            // Wide theme
            var wideThemeGrid = new Grid();
            Grid.SetRow(wideThemeGrid, 1);
            wideThemeGrid.SetBinding(IsVisibleProperty, "IsThemeWide");
            var wideThemeScroll = new ScrollView();
            var wideThemeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var wideCategoriesLayout = new RepeatableWrapLayout();
            wideCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCategoryCommand");
            wideCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "ServiceCategories");
            wideCategoriesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            wideCategoriesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            wideCategoriesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            var wideCategoriesTemplateLoader = new ae { root = this };
            var wideCategoriesTemplate = new DataTemplate(wideCategoriesTemplateLoader.LoadDataTemplate);
            wideCategoriesTemplateLoader.parentValues = new object[]
            {
                wideCategoriesTemplate, wideCategoriesLayout, wideThemeStack, wideThemeScroll, wideThemeGrid, rootGrid, this
            };
            wideCategoriesLayout.SetValue(RepeatableWrapLayout.ItemTemplateProperty, wideCategoriesTemplate);
            wideThemeStack.Children.Add(wideCategoriesLayout);

            var wideServicesLayout = new RepeatableWrapLayout();
            wideServicesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCommand");
            wideServicesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "Services");
            wideServicesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            wideServicesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            wideServicesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            var wideServicesTemplateLoader = new af { root = this };
            var wideServicesTemplate = new DataTemplate(wideServicesTemplateLoader.LoadDataTemplate);
            wideServicesTemplateLoader.parentValues = new object[]
            {
                wideServicesTemplate, wideServicesLayout, wideThemeStack, wideThemeScroll, wideThemeGrid, rootGrid, this
            };
            wideServicesLayout.SetValue(RepeatableWrapLayout.ItemTemplateProperty, wideServicesTemplate);
            wideThemeStack.Children.Add(wideServicesLayout);

            wideThemeScroll.Content = wideThemeStack;
            wideThemeGrid.Children.Add(wideThemeScroll);
            rootGrid.Children.Add(wideThemeGrid);

            Content = rootGrid;
        }
    }
}
