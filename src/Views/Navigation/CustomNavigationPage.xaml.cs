using System.Runtime.CompilerServices;
using Xamarin.Forms;
using BelroVio.Utils;

namespace BelroVio.Views.Navigation
{
    public partial class CustomNavigationPage : NavigationPage
    {
        public CustomNavigationPage() : base()
        {
            InitializeComponent();
        }

        public CustomNavigationPage(Page root) : base(root)
        {
            InitializeComponent();
        }

        internal void ApplyNavigationTextColor(Page targetPage)
        {
            var textColor = NavigationBarAttachedProperty.GetTextColor(targetPage);

            // A page without its own text colour (Color.Default) gets the themed HeaderTextColor,
            // as set in the XAML.
            this.BarTextColor = textColor == Color.Default
                                ? (Color)Application.Current.Resources["HeaderTextColor"] : textColor;
        }
    }
}
