using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace BelroVio.Views.Modules.Services {
    public partial class ServiceCategoriesPage : ContentPage {

        /// <summary>
        /// Builds one list entry: a two-column grid with the picture on the left and, on the right,
        /// the name, the item count and an arrow stacked vertically. Returns a new tree per call,
        /// so each entry gets its own name scope.
        /// </summary>
        private object LoadDataTemplate() {
            var root = new Grid();
            var nameScope = new NameScope();
            // The name scope lets "ImageElement" be looked up inside this entry without clashing
            // with other entries built by the same template.
            NameScope.SetNameScope(root, nameScope);
            var Image = new Image();
            ((INameScope)nameScope).RegisterName("ImageElement", Image);
            if (Image.StyleId == null) {
                Image.StyleId = "ImageElement";
            }
            root.SetValue(Grid.RowSpacingProperty, 0.0);
            root.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 0));
            root.SetValue(Grid.ColumnSpacingProperty, 0.0);
            var column1 = new ColumnDefinition();
            // Two equal star columns split the row width in half, so a 360-wide row gives a 180 by
            // 180 picture.
            column1.SetValue(ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("*"));
            root.ColumnDefinitions.Add(column1);
            var column2 = new ColumnDefinition();
            column2.SetValue(ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("*"));
            root.ColumnDefinitions.Add(column2);
            Image.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 0));
            Image.SetValue(Grid.ColumnProperty, 0);
            // Bindings resolve against the entry's binding context; a null Image leaves the source
            // empty rather than failing.
            Image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
            // Height is bound to the image's own rendered width, so the picture stays square
            // whatever width the star column gives it; until the first layout pass the width is
            // -1, so the height request is unset at first.
            Image.SetBinding(Image.HeightRequestProperty, new Binding("Width", BindingMode.Default, null, null, null, Image));
            Image.SetValue(Image.AspectProperty, Aspect.AspectFill);
            root.Children.Add(Image);
            var StackLayout = new StackLayout();
            StackLayout.SetValue(Grid.ColumnProperty, 1);
            StackLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
            StackLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            StackLayout.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 0));
            StackLayout.SetValue(StackLayout.SpacingProperty, 0.0);
            var Label = new Label();
            Label.SetValue(Label.HorizontalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString("Center"));
            // These resource lookups cast directly, so a missing key throws and a key holding a
            // different type throws an invalid cast.
            Label.FontSize = (double)Application.Current.Resources["H4FontSize"];
            Label.TextColor = (Xamarin.Forms.Color)Application.Current.Resources["PrimaryTextColor"];
            Label.SetValue(Label.LineBreakModeProperty, LineBreakMode.TailTruncation);
            Label.SetBinding(Label.TextProperty, new Binding("Name"));
            StackLayout.Children.Add(Label);
            var Label1 = new Label();
            Label1.SetValue(Label.HorizontalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString("Center"));
            Label1.TextColor = (Xamarin.Forms.Color)Application.Current.Resources["SecondaryColor"];
            Label1.FontSize = (double)Application.Current.Resources["ExtraSmallSize"];
            Label1.SetValue(Label.LineBreakModeProperty, LineBreakMode.TailTruncation);
            Label1.SetBinding(Label.TextProperty, new Binding("Count"));
            StackLayout.Children.Add(Label1);
            var IconImage = new IconImage();
            IconImage.SetValue(View.MarginProperty, new Thickness(15, 15, 15, 15));
            IconImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
            IconImage.SetValue(IconImage.IconProperty, "fal-angle-right");
            IconImage.IconSize = (double)Application.Current.Resources["H2FontSize"];
            IconImage.IconColor = (Xamarin.Forms.Color)Application.Current.Resources["PrimaryTextColor"];
            StackLayout.Children.Add(IconImage);
            root.Children.Add(StackLayout);
            return root;
        }
    }
}
