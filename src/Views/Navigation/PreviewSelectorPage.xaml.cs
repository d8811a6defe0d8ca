/*
 * Xamarin.Forms page whose content is declared entirely in XAML.
 */
namespace BelroVio.Views.Navigation
{
    public partial class PreviewSelectorPage : global::Xamarin.Forms.ContentPage
    {
        public PreviewSelectorPage()
        {
            // Named XAML elements stay null until this call.
            InitializeComponent();
        }
    }
}
