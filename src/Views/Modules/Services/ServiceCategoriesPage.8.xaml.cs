using Plugin.Iconize;
using Xamarin.Forms;

namespace BelroVio.Views.Modules.Services
{
	public partial class ServiceCategoriesPage : ContentPage
	{
		/// <summary>
		/// Builds one category row: column 0 image, column 1 title, subtitle and badge, column 2
		/// arrow, and a full-width separator in row 1. Every binding path resolves against each
		/// item's BindingContext.
		/// </summary>
		private View CreateServiceCategoryTemplate()
		{
			var grid = new Grid() { RowSpacing = 0.0, Margin = new Thickness(0.0) };
			// Star widths split what Auto column 2 leaves at 35:65; with 300 units left, the image
			// column gets 105 and the text 195.
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(35, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(65, GridUnitType.Star) });
			grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
			grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
			// Auto height keeps this row as tall as the 1-unit separator, so row 0 takes the rest.
			grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

			var image = new Image() { Margin = new Thickness(10.0, 10.0, 10.0, 10.0), WidthRequest = 80.0, HeightRequest = 80.0, Aspect = Aspect.AspectFill };
			Grid.SetRow(image, 0);
			Grid.SetColumn(image, 0);
			image.SetBinding(Image.SourceProperty, "Image.Small");
			grid.Children.Add(image);

			var textStack = new StackLayout() { Margin = new Thickness(7.0, 7.0, 7.0, 7.0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Fill, Padding = new Thickness(0.0, 0.0, 0.0, 0.0), Spacing = 0.0 };
			Grid.SetRow(textStack, 0);
			Grid.SetColumn(textStack, 1);

			var titleLabel = new Label() { VerticalOptions = LayoutOptions.Start, HorizontalTextAlignment = TextAlignment.Start };
			// Casts unbox the looked-up value, so a missing key (null) throws
			// NullReferenceException and a key of the wrong type throws InvalidCastException while
			// the row is being built.
			titleLabel.FontSize = (double)GetStaticResource("H4FontSize");
			titleLabel.TextColor = (Color)GetStaticResource("PrimaryTextColor");
			titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
			titleLabel.SetBinding(Label.TextProperty, "Title");
			textStack.Children.Add(titleLabel);

			var subtitleLabel = new Label() { VerticalOptions = LayoutOptions.StartAndExpand, VerticalTextAlignment = TextAlignment.Start, HorizontalTextAlignment = TextAlignment.Start };
			subtitleLabel.FontSize = (double)GetStaticResource("SmallFontSize");
			subtitleLabel.TextColor = (Color)GetStaticResource("SecondaryColor");
			subtitleLabel.LineBreakMode = LineBreakMode.TailTruncation;
			subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
			textStack.Children.Add(subtitleLabel);

			var promotionLabel = new Label() { VerticalOptions = LayoutOptions.End, HorizontalTextAlignment = TextAlignment.Start };
			// Hiding the badge drops it from the stack layout, so rows without a promotion leave
			// no gap.
			promotionLabel.SetBinding(VisualElement.IsVisibleProperty, "IsInPromotion");
			promotionLabel.FontSize = (double)GetStaticResource("SmallFontSize");
			promotionLabel.TextColor = (Color)GetStaticResource("OrangeColor");
			promotionLabel.Margin = new Thickness(0.0, 0.0, 0.0, 5.0);
			promotionLabel.Text = "IN PROMOZIONE";
			textStack.Children.Add(promotionLabel);
			grid.Children.Add(textStack);

			var arrowIcon = new IconImage();
			Grid.SetRow(arrowIcon, 0);
			Grid.SetColumn(arrowIcon, 2);
			arrowIcon.Margin = new Thickness(15.0, 15.0, 15.0, 15.0);
			arrowIcon.VerticalOptions = LayoutOptions.CenterAndExpand;
			arrowIcon.HorizontalOptions = LayoutOptions.CenterAndExpand;
			arrowIcon.Icon = "fal-angle-right";
			arrowIcon.IconSize = (double)GetStaticResource("H2FontSize");
			arrowIcon.IconColor = (Color)GetStaticResource("PrimaryTextColor");
			grid.Children.Add(arrowIcon);

			var separator = new BoxView() { HeightRequest = 1.0 };
			Grid.SetRow(separator, 1);
			Grid.SetColumn(separator, 0);
			// Spanning all three columns draws the line under the whole row.
			Grid.SetColumnSpan(separator, 3);
			separator.BackgroundColor = (Color)GetStaticResource("GrayColor");
			separator.Opacity = 0.6;
			grid.Children.Add(separator);
			return grid;
		}

		/// <summary>
		/// Looks in the page's own resources first, so a page key overrides an application key of
		/// the same name; returns null when neither has it.
		/// </summary>
		private object GetStaticResource(string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue(key, out value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
	}
}
