using System;
using System.Reflection;
using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace BelroVio.Views.Modules.Services
{
	[Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\Modules\\Services\\ServiceCategoriesPage.xaml")]
	public partial class ServiceCategoriesPage : ContentPage
	{
		private sealed partial class ac
		{
			/// <summary>
			/// Builds one category row: image in column 0, name and count stacked in column 1,
			/// arrow in column 2, and a divider spanning all three columns in row 1.
			/// </summary>
			internal object LoadDataTemplate()
			{
				// Star widths 35 and 65 share whatever the Auto arrow column leaves, so the image
				// gets 35% and the text 65% of that remainder.
				var ColumnDefinition_1 = new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) };
				var ColumnDefinition_2 = new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) };
				var ColumnDefinition_3 = new ColumnDefinition { Width = GridLength.Auto };
				// Row 0 takes all height left after the Auto divider row, which is sized by the
				// divider's 1-unit height request.
				var RowDefinition_1 = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
				var RowDefinition_2 = new RowDefinition { Height = GridLength.Auto };
				var __rootElement = new Grid {
					RowSpacing = 0,
					Margin = new Thickness(0)
				};
				// Static resource lookups below receive this name scope, so it must be attached to
				// the root before they run.
				var nameScope = new NameScope();
				NameScope.SetNameScope(__rootElement, nameScope);
				__rootElement.ColumnDefinitions.Add(ColumnDefinition_1);
				__rootElement.ColumnDefinitions.Add(ColumnDefinition_2);
				__rootElement.ColumnDefinitions.Add(ColumnDefinition_3);
				__rootElement.RowDefinitions.Add(RowDefinition_1);
				__rootElement.RowDefinitions.Add(RowDefinition_2);

				var Grid1_0 = __rootElement;
				var Image1_0 = new Image {
					Margin = new Thickness(10),
					WidthRequest = 80,
					HeightRequest = 80,
					Aspect = Aspect.AspectFill, };
				Grid.SetRow(Image1_0, 0);
				Grid.SetColumn(Image1_0, 0);
				// Binds to the nested path Image.Small; if Image is null the binding yields no
				// source and the image stays empty.
				Image1_0.SetBinding(Image.SourceProperty, "Image.Small");
				Grid1_0.Children.Add(Image1_0);

				var StackLayout1_0 = new StackLayout {
					Margin = new Thickness(7),
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.Fill,
					Padding = new Thickness(0),
					Spacing = 0, };
				Grid.SetRow(StackLayout1_0, 0);
				Grid.SetColumn(StackLayout1_0, 1);

				// The name label keeps its natural height at the top, and the count label below
				// expands to take the remaining space.
				var Label1_0 = new Label {
					VerticalOptions = LayoutOptions.Start,
					HorizontalTextAlignment = TextAlignment.Start, };
				Label1_0.FontSize = (double)ProvideStaticResource("H4FontSize", new object[] { Label1_0, StackLayout1_0, Grid1_0 }, Label.FontSizeProperty, nameScope, 264, 49);
				Label1_0.TextColor = (Color)ProvideStaticResource("PrimaryTextColor", new object[] { Label1_0, StackLayout1_0, Grid1_0 }, Label.TextColorProperty, nameScope, 265, 49);
				Label1_0.LineBreakMode = LineBreakMode.TailTruncation;
				Label1_0.SetBinding(Label.TextProperty, "Name");
				StackLayout1_0.Children.Add(Label1_0);

				var Label2_0 = new Label {
					VerticalOptions = LayoutOptions.StartAndExpand,
					VerticalTextAlignment = TextAlignment.Start,
					HorizontalTextAlignment = TextAlignment.Start, };
				Label2_0.FontSize = (double)ProvideStaticResource("SmallFontSize", new object[] { Label2_0, StackLayout1_0, Grid1_0 }, Label.FontSizeProperty, nameScope, 272, 49);
				Label2_0.TextColor = (Color)ProvideStaticResource("SecondaryColor", new object[] { Label2_0, StackLayout1_0, Grid1_0 }, Label.TextColorProperty, nameScope, 273, 49);
				Label2_0.LineBreakMode = LineBreakMode.TailTruncation;
				Label2_0.SetBinding(Label.TextProperty, "Count");
				StackLayout1_0.Children.Add(Label2_0);
				Grid1_0.Children.Add(StackLayout1_0);

				var IconImage1_0 = new IconImage {
					Margin = new Thickness(15),
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Icon = "fal-angle-right", };
				Grid.SetRow(IconImage1_0, 0);
				Grid.SetColumn(IconImage1_0, 2);
				// Icon size comes from a font-size resource, so the arrow scales with the shared
				// heading size.
				IconImage1_0.IconSize = (double)ProvideStaticResource("H2FontSize", new object[] { IconImage1_0, Grid1_0 }, IconImage.IconSizeProperty, nameScope, 285, 45);
				IconImage1_0.IconColor = (Color)ProvideStaticResource("PrimaryTextColor", new object[] { IconImage1_0, Grid1_0 }, IconImage.IconColorProperty, nameScope, 286, 45);
				Grid1_0.Children.Add(IconImage1_0);

				// A label is used only as a 1-unit coloured bar; it has no text, so its background
				// colour is what shows.
				var Label3_0 = new Label {
					HeightRequest = 1, };
				Grid.SetRow(Label3_0, 1);
				Grid.SetColumn(Label3_0, 0);
				Grid.SetColumnSpan(Label3_0, 3);
				Label3_0.BackgroundColor = (Color)ProvideStaticResource("GrayColor", new object[] { Label3_0, Grid1_0 }, VisualElement.BackgroundColorProperty, nameScope, 292, 63);
				Label3_0.Opacity = 0.6;
				Grid1_0.Children.Add(Label3_0);
				return __rootElement;
			}

			/// <summary>
			/// Resolves a shared style value the same way the markup would: the element chain plus
			/// parentValues is walked for a resource dictionary holding the key. The line and
			/// position numbers only feed error reporting for a missing key.
			/// </summary>
			private object ProvideStaticResource(string key, object[] elements, BindableProperty property, INameScope nameScope, int lineNumber, int linePosition)
			{
				// Order matters: the target element comes first, its ancestors next and then
				// parentValues, so the nearest dictionary wins.
				var parents = new object[elements.Length + parentValues.Length];
				Array.Copy(elements, 0, parents, 0, elements.Length);
				Array.Copy(parentValues, 0, parents, elements.Length, parentValues.Length);

				var valueTargetProvider = new SimpleValueTargetProvider(parents, property, nameScope);
				var serviceProvider = new XamlServiceProvider();
				serviceProvider.Add(typeof(IProvideValueTarget), valueTargetProvider);
				serviceProvider.Add(typeof(IReferenceProvider), valueTargetProvider);

				var namespaceResolver = new XmlNamespaceResolver();
				namespaceResolver.Add("", "http://xamarin.com/schemas/2014/forms");
				namespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				namespaceResolver.Add("controls", "clr-namespace:BelroVio.Controls;assembly=BelroVio");
				namespaceResolver.Add("layouts", "clr-namespace:AiForms.Layouts;assembly=AiForms.Layouts");
				namespaceResolver.Add("iconize", "clr-namespace:Plugin.Iconize;assembly=Plugin.Iconize");
				namespaceResolver.Add("templateSelectors", "clr-namespace:BelroVio.Controls.TemplateSelectors;assembly=BelroVio");
				serviceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, typeof(ac).GetTypeInfo().Assembly));
				serviceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(lineNumber, linePosition)));

				// Throws if no dictionary in the chain holds the key; the caller's cast then
				// assumes the stored value has the expected type.
				var extension = new StaticResourceExtension { Key = key };
				return ((IMarkupExtension)extension).ProvideValue(serviceProvider);
			}
		}
	}
}
