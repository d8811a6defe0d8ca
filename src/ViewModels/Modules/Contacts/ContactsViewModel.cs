/*
 * Contacts page for the selected store. InitializeAsync fetches places data with theme and
 * description, exposes the contact list and opening hours, and builds map pins plus a camera
 * position. Tapping the address opens the device's map app at the main location. Tapping a contact
 * dials it, composes an email to it or opens it in a browser, depending on its type. Errors from
 * these device features are caught and ignored, while errors from the API call leave
 * InitializeAsync as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Helpers;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Modules.Contacts;
using BelroVio.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Location = Xamarin.Essentials.Location;

namespace BelroVio.ViewModels.Modules.Contacts
{
    public class ContactsViewModel : ViewModelBase, IThemedViewModel
    {
        string _description;
        Places _places;
        List<Sdk.Models.Contact> _contacts;
        OpeningHours _openingHours;
        CameraUpdate _center;
         
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public Places Places
        {
            get => _places;
            set => SetProperty(ref _places, value);
        }
        
        public List<Sdk.Models.Contact> Contacts {
            get => _contacts;
            set => SetProperty(ref _contacts, value);
        }

        public OpeningHours OpeningHours
        {
            get => _openingHours;
            set => SetProperty(ref _openingHours, value); 
        }
        
        public CameraUpdate Center
        {
            get => _center;
            set => SetProperty(ref _center, value);
        }

        /// <summary>
        /// Backed by _pins, which starts as an empty list, so the map binding sees an empty list
        /// rather than null before loading.
        /// </summary>
        public List<Pin> Pins
        {
            get => _pins;
            set => SetProperty(ref _pins, value);
        }

        /// <summary>
        /// The icon name is the configured iconset prefix followed by "-map-marker-alt".
        /// </summary>
        public string PlaceIcon =>
          $"{Variables.Application.Styles.IconsetPrefix}-map-marker-alt";

        public ICommand TapContactCommand =>
           new Command(OnTapContactCommand);

        public ICommand AddressTapCommand =>
          new Command(OnAddressTapCommand);

        private async void OnAddressTapCommand()
        {
            // This needs InitializeAsync to have set Places with a Location, because both are
            // dereferenced without a check.
            var location = new Location(Places.Location.Latitude, Places.Location.Longitude);
            var options = new MapLaunchOptions { Name = Places.Location.Name };
            await Xamarin.Essentials.Map.OpenAsync(location, options);
        }

        List<Pin> _pins = new List<Pin>();


        public override async Task InitializeAsync()
        {
            var response = await BelroVio.Sdk.ApiClient.Modules.Contacts.GetContactsAsync(Variables.SelectedStore);
            SetTheme(response.Theme);
            Description = response.Description;
            Places = response.Item;
            // Places is dereferenced here without a null check, so a response with no Item throws
            // before FillMap runs.
            Contacts = Places.Contacts;
            OpeningHours = Places.OpeningHours;
            FillMap();
        }

        private void FillMap()
        {
            // Without a main location, Pins and Center keep their previous values.
            if (Places?.Location != null)
            {
                var pins = new List<Pin>();
                var pin = MapHelper.PinGenerator(Places.Location);
                pins.Add(pin);

                // The main location's pin comes first, followed by one pin per other location.
                // OtherLocations is iterated without a null check.
                foreach (var placesOtherLocation in Places.OtherLocations)
                    pins.Add(MapHelper.PinGenerator(placesOtherLocation));

                // A fresh list reference is assigned, so SetProperty sees a changed value and
                // notifies the map.
                Pins = new List<Pin>(pins);
                // The camera centers on the main location's pin at zoom level 15.
                Center = CameraUpdateFactory.NewPositionZoom(pin.Position, 15);
            }
        }

        async void OnTapContactCommand(object obj)
        {
            // The cast throws for a tapped object that is not a Contact, before any of the catches
            // below apply.
            var item = (Sdk.Models.Contact) obj;

            if (item.Type == ContactType.Phone)
            {
                try
                {
                    PhoneDialer.Open(item.Value);
                }
                catch (ArgumentNullException anEx)
                {
                    // Number was null or white space
                }
                catch (FeatureNotSupportedException ex)
                {
                    // Phone Dialer is not supported on this device.
                }
                catch (Exception ex)
                {
                    // Other error has occurred.
                }
            }

            else if (item.Type == ContactType.Email)
            {
                try
                {
                    // The email gets a fixed subject and a single recipient, the contact's Value.
                    await Email.ComposeAsync(new EmailMessage
                        {
                            Subject = "Richieste informazioni",
                            To = new List<string>
                            {
                                item.Value
                            }
                        }
                    );
                }
                catch (FeatureNotSupportedException fbsEx)
                {
                    // Email is not supported on this device
                }
                catch (Exception ex)
                {
                    // Some other exception occurred
                }
            }

            else if (
                item.Type == ContactType.Facebook ||
                item.Type == ContactType.Instagram ||
                item.Type == ContactType.Twitter ||
                item.Type == ContactType.Website
            )
            {
                try
                {
                    // Link is preferred and Value is used only when Link is null. Contact types
                    // not listed above do nothing on tap.
                    await Browser.OpenAsync(item.Link ?? item.Value);
                }
                catch (Exception ex)
                {
                    // An unexpected error occured. No browser may be installed on the device.
                }
            }
        }
    }
}
