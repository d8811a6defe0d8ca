/*
 * Xamarin.Forms page code-behind; all content comes from its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Contacts
{
    public partial class ContactsPage : ContentPage
    {
        public ContactsPage()
        {
            // Loads XAML-defined controls before use.
            InitializeComponent();
        }
    }
}
