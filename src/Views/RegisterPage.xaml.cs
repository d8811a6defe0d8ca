/*
 * Chains the registration form's fields so that finishing one moves focus to the next: email,
 * password, confirmation, first name, last name, birthday, then gender.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        public RegisterPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);

			// The named entries are created here, so the handlers below must be attached after
			// this call.
			InitializeComponent();

            EmailEntry.Completed += (object sender, EventArgs args) =>
            {
                PasswordEntry.Focus();
            };

            PasswordEntry.Completed += (object sender, EventArgs args) =>
            {
                PasswordConfirmEntry.Focus();
            };

            PasswordConfirmEntry.Completed += (object sender, EventArgs args) =>
            {
                FirstNameEntry.Focus();
            };

            FirstNameEntry.Completed += (object sender, EventArgs args) =>
            {
                LastNameEntry.Focus();
            };

            LastNameEntry.Completed += (object sender, EventArgs args) =>
            {
                BirthdayEntry.Focus();
            };

            // The date picker has no Completed event, so focus advances on DateSelected instead,
            // which fires only when the chosen date actually changes.
            BirthdayEntry.DateSelected += (object sender, DateChangedEventArgs args) =>
            {
                GenderEntry.Focus();
            };
        }
    }
}
