using BelroVio.ViewModels.Modules.Offers;
using Xamarin.Forms;
using BelroVio.Extensions;

namespace BelroVio.Views.Modules.Offers
{
    public partial class OffersPage : ContentPage
    {
        /// <summary>
        /// Looks the key up in the page's own resources first, then in the application's, so a
        /// page-level entry overrides the app-wide style. A key missing from both, or stored under
        /// another type, throws here.
        /// </summary>
        private T GetStaticResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds one offer card. Children of the outer grid share a single cell, so they stack in
        /// order: image, dimming overlay, then the text and arrow on top.
        /// </summary>
        private object LoadOfferTemplate()
        {
				var grid = new Grid
				{
					RowSpacing = 0,
					Margin = new Thickness(0),
					Children = { new Image
						{
							// The image's fixed height sets the card height; the overlay and the
							// text have no height of their own.
							HeightRequest = 230, Aspect = Aspect.AspectFill }.Bind(Image.SourceProperty, "Image.Small"), new Grid
						{
							RowSpacing = 0,
							Margin = new Thickness(0),
							BackgroundColor = GetStaticResource<Color>("DarkGrayColor"),
							Opacity = .65
						}, new StackLayout
						{
							VerticalOptions = LayoutOptions.CenterAndExpand,
							HorizontalOptions = LayoutOptions.Center,
							Spacing = 0,

							Children = { new Label
								{
									HorizontalTextAlignment = TextAlignment.Center,
									FontSize = GetStaticResource<double>("H4FontSize"),
									TextColor = GetStaticResource<Color>("PrimaryTextColor"),
									LineBreakMode = LineBreakMode.TailTruncation
								}.Bind(Label.TextProperty, "Title"), new Label
								{
									HorizontalTextAlignment = TextAlignment. Center,
									TextColor = GetStaticResource<Color>("SecondaryColor"),
									FontSize = GetStaticResource<double>("SmallFontSize"),
									LineBreakMode = LineBreakMode.TailTruncation}.Bind(Label.TextProperty, "Subtitle"), new StackLayout
								{
									Orientation = StackOrientation.Horizontal,
									Spacing = 15,
									Margin = new Thickness(0, 10),
									Children = { new Label
										{
											TextColor = GetStaticResource<Color>("DetailColor"),
											FontSize = GetStaticResource<double>("ExtraSmallSize"), }.Bind(Label. TextProperty, "From", stringFormat: "Dal {0:dd-MM-yyyy}"), new Label
										{
											TextColor = GetStaticResource<Color>("DetailColor"),
											FontSize = GetStaticResource<double>("ExtraSmallSize"), }.Bind(Label. TextProperty, "To", stringFormat: "Al {0:dd-MM-yyyy}")
									}
								}, new Plugin.Iconize.IconImage
								{
									Margin = new Thickness (15),
									HorizontalOptions = LayoutOptions.CenterAndExpand,
									Icon = "fal-angle-right",
									IconSize = GetStaticResource<double>("H2FontSize"),
									IconColor = GetStaticResource<Color>("PrimaryTextColor")
								}
							}
						}
					}
				};
				// A relative basis of 1 asks the card to take the full main-axis size of its
				// FlexLayout parent, which gives one card per row.
				FlexLayout.SetBasis(grid, new FlexBasis(1f, true));
				return grid;
		}
	}
}
