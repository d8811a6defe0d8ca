/*
 * Shows one service with price and points text, lets the user share it, opens a modal booking
 * request, and opens a photo gallery when the service has one. InitializeAsync fetches the service
 * by Id, then builds FormattedPrice and FormattedPoints and, when HaveGallery is true, the photo
 * browser. The formatted fields stay null until that load completes, and the gallery command does
 * nothing until the browser exists.
 */
using BelroVio.Sdk;
using BelroVio.Sdk.Models.Modules.Services;
using BelroVio.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Services
{
    public class ServiceViewModel : ViewModelBase<Service>, IThemedViewModel
    {
        private Service _service;
        /// <summary>
        /// Both formatted fields are null until InitializeAsync assigns them.
        /// </summary>
        private FormattedString _formattedPoints;
        private FormattedString _formattedPrice;
        private bool _haveGallery;
        /// <summary>
        /// Created only when the loaded service has a gallery.
        /// </summary>
        private Stormlion.PhotoBrowser.PhotoBrowser _photoBrowser;

        public bool HaveGallery
        {
            get => _haveGallery;
            set => SetProperty(ref _haveGallery, value);
        }

        public ICommand RequestBookingCommand => new Command(OnRequestBookingCommand);

        private async void OnRequestBookingCommand()
        {
            // Service is passed as an IBookable to the modal booking page.
            await NavigationService.NavigateModalAsync<Bookings.RequestBookingViewModel, Sdk.Models.Interfaces.IBookable>(Service, AppModule);
        }

        public ICommand OpenGalleryCommand => new Command(OnOpenGalleryCommand);

        private void OnOpenGalleryCommand()
        {
            // The null check makes the command do nothing for services without a gallery or before
            // the load.
            _photoBrowser?.Show();
        }

        public ICommand ShareCommand => new Command(OnShareCommand);

        private async void OnShareCommand()
        {
            // Title is used for both text and title, Subtitle becomes the subject, and the
            // ExtraLarge image URL is the shared link.
            await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest
            {
                Text = Service.Title,
                Title = Service.Title,
                Subject = Service.Subtitle,
                Uri = Service.Image.ExtraLarge
            });
        }

        public ServiceViewModel()
        {
            Title = "Servizio";
            
        }

        public Service Service
        {
            get => _service;
            set => SetProperty(ref _service, value);
        }

        public FormattedString FormattedPrice
        {
            get => _formattedPrice;
            set => SetProperty(ref _formattedPrice, value);
        }

        public FormattedString FormattedPoints
        {
            get => _formattedPoints;
            set => SetProperty(ref _formattedPoints, value);
        }

        public override async Task InitializeAsync(Service parameter)
        {
            IsBusy = true;
            // The passed title shows while the service loads; it is replaced from the loaded
            // service on the next lines.
            Title = parameter.Title;
            Service = await ApiClient.Modules.Services.GetServiceAsync(Variables.SelectedStore, parameter.Id);
            Title = Service.Title;
            // The price text is a three-way choice: HaveUndefinedPrice wins and shows "A
            // Richiesta", otherwise HavePrice shows Price.Value in "C2", otherwise "Gratis". For
            // example, HaveUndefinedPrice false, HavePrice true and a Price of 20 give "Prezzo: "
            // followed by a bold 20.00 with the current culture's currency symbol.
            FormattedPrice = new FormattedString
            {
                Spans = {
                    new Span{ Text = "Prezzo: " },
                    new Span{ Text = Service.HaveUndefinedPrice? "A Richiesta" :
                                     Service.HavePrice? Service.Price.Value.ToString("C2") :
                                     "Gratis",
                              FontAttributes = FontAttributes.Bold }
                }
            };
            // A plain label span followed by a bold number, such as "Punti: " plus a bold "80".
            FormattedPoints = new FormattedString
            {
                Spans = {
                    new Span{ Text = "Punti: " },
                    new Span{ Text = Service.Points.ToString(), FontAttributes = FontAttributes.Bold }
                }
            };
            HaveGallery = Service.HaveGallery;
            if (HaveGallery)
            {
                var photos = new List<Stormlion.PhotoBrowser.Photo>();
                // One Photo per gallery image, built from its title and ExtraLarge URL and kept in
                // gallery order.
                foreach (var item in Service.Gallery)
                {
                    photos.Add(new Stormlion.PhotoBrowser.Photo
                    {
                        Title = item.Title,
                        URL = item.ExtraLarge
                    });
                }
                _photoBrowser = new Stormlion.PhotoBrowser.PhotoBrowser
                {
                    Photos = photos,
                    EnableGrid = true
                };
            }
            // IsBusy is cleared only when every step above completes.
            IsBusy = false;
        }
    }
}
