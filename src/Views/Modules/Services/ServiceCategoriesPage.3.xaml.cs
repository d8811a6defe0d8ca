using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Autofac;
using Serilog;
using Plugin.Iconize;
using BelroVio.Models;
using BelroVio.ViewModels.Modules.Services;

namespace BelroVio.Views.Modules.Services {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServiceCategoriesPage : ContentPage {
		public ServiceCategoriesPage() {
			InitializeComponent();
            _viewModel.Config(this, _navigation);
		}

		private sealed class CategoryItemTemplate {
			/// <summary>
			/// Builds the row view for one category; bindings resolve against each item's binding
			/// context.
			/// </summary>
			internal object LoadDataTemplate() {
				var grid = new Grid {
					RowSpacing = 0,
					Margin = new Thickness(0),
					ColumnSpacing = 0
				};
				// Two equal star columns split the row in half, image on the left and the text
				// stack on the right.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

				var imageElement = new Image {
					StyleId = "ImageElement",
					Margin = new Thickness(0),
					Aspect = Aspect.AspectFill
				};
				Grid.SetColumn(imageElement, 0);
				imageElement.SetBinding(Image.SourceProperty, "Image.Small");
				// Height is bound to the image's own rendered Width, so the picture stays square
				// at whatever width its star column gets; AspectFill then crops the source to that
				// square.
				imageElement.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imageElement));
				grid.Children.Add(imageElement);

				var textStack = new StackLayout {
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(0),
					Spacing = 0
				};
				Grid.SetColumn(textStack, 1);

				var promotionLabel = new Label {
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = Resource<double>("SmallFontSize"),
					TextColor = Resource<Color>("OrangeColor"),
					Margin = new Thickness(0, 0, 0, 15),
					Text = "IN PROMOZIONE"
				};
				// Visibility follows IsInPromotion, so the label keeps its fixed text and only
				// shows or hides per item.
				promotionLabel.SetBinding(VisualElement.IsVisibleProperty, "IsInPromotion");
				textStack.Children.Add(promotionLabel);

				var titleLabel = new Label {
					HorizontalTextAlignment = TextAlignment.Center,
					FontSize = Resource<double>("H4FontSize"),
					TextColor = Resource<Color>("PrimaryTextColor"),
					LineBreakMode = LineBreakMode.TailTruncation
				};
				titleLabel.SetBinding(Label.TextProperty, "Title");
				textStack.Children.Add(titleLabel);

				var subtitleLabel = new Label {
					HorizontalTextAlignment = TextAlignment.Center,
					TextColor = Resource<Color>("SecondaryColor"),
					FontSize = Resource<double>("ExtraSmallSize"),
					LineBreakMode = LineBreakMode.TailTruncation
				};
				subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
				textStack.Children.Add(subtitleLabel);

				var arrowIcon = new IconImage {
					Margin = new Thickness(15),
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					Icon = "fal-angle-right",
					IconSize = Resource<double>("H2FontSize"),
					IconColor = Resource<Color>("PrimaryTextColor")
				};
				// The arrow sits inside the text stack, below the subtitle, not in a column of its
				// own.
				textStack.Children.Add(arrowIcon);

				grid.Children.Add(textStack);
				return grid;
			}

			private static T Resource<T>(string key) {
				// Throws KeyNotFoundException if the key is absent from the application resources,
				// and InvalidCastException if the stored value is not of type T.
				return (T)Application.Current.Resources[key];
			}
		}
	}
}
