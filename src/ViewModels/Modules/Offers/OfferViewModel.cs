/*
 * Shows one offer, lets the user share it and, when the offer has one, opens a photo gallery.
 * InitializeAsync shows the passed title at once, fetches the full offer by Id and then replaces
 * the title. The photo browser is built only when HaveGallery is true, and the gallery command
 * does nothing until it exists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Models.Modules.Offers;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Offers
{
    public class OfferViewModel : ViewModelBase<Offer>, IThemedViewModel
    {
        private Offer _offer;

        public Offer Offer
        {
            get => _offer;
            set => SetProperty(ref _offer, value);
        }

        private bool _haveGallery;
        /// <summary>
        /// Stays null until an offer with a gallery has loaded.
        /// </summary>
        private Stormlion.PhotoBrowser.PhotoBrowser _photoBrowser;

        public bool HaveGallery
        {
            get => _haveGallery;
            set => SetProperty(ref _haveGallery, value);
        }

        public ICommand ShareCommand => new Command(OnShareCommand);

        public ICommand OpenGalleryCommand => new Command(OnOpenGalleryCommand);

        private void OnOpenGalleryCommand()
        {
            // The null check makes the command do nothing for offers without a gallery or before
            // the load.
            _photoBrowser?.Show();
        }

        private async void OnShareCommand()
        {
            // Title is used for both text and title, Subtitle becomes the subject, and the
            // ExtraLarge image URL is the shared link.
            await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest
            {
                Text = Offer.Title,
                Title = Offer.Title,
                Subject = Offer.Subtitle,
                Uri = Offer.Image.ExtraLarge
            });
        }

        public override async Task InitializeAsync(Offer parameter)
        {
            IsBusy = true;
            // The passed item's title shows while the full offer loads; it is replaced from the
            // loaded offer below.
            Title = parameter.Title;
            Offer = await ApiClient.Modules.Offers.GetOfferAsync(Variables.SelectedStore, parameter.Id);
            Title = Offer.Title;
            HaveGallery = Offer.HaveGallery;
            if (HaveGallery)
            {
                var photos = new List<Stormlion.PhotoBrowser.Photo>();
                // One Photo per gallery image, built from its title and ExtraLarge URL and kept in
                // gallery order.
                foreach (var item in Offer.Gallery)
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
            IsBusy = false;
        }
    }
}
