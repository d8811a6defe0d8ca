/*
 * Loads the store's image gallery and opens a full-screen photo browser at the tapped image.
 * InitializeAsync sets the theme, description and Images, then builds one Photo per image from its
 * title and ExtraLarge URL in the same order. Because the order matches, an image's index in
 * Images is also its index in the browser. The tap command relies on InitializeAsync having run
 * first, since that is where _photoBrowser is created.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Models;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Image = BelroVio.Sdk.Models.Image;

namespace BelroVio.ViewModels.Modules.Gallery
{
    public class GalleryViewModel : ViewModelBase, IThemedViewModel
    {
        public GalleryViewModel()
        {
            Title = "Gallery";
        }

        private string _description;

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        private IEnumerable<Image> _images;

        public IEnumerable<Image> Images
        {
            get => _images;
            set => SetProperty(ref _images, value);
        }

        /// <summary>
        /// Built in InitializeAsync and replaced on every load.
        /// </summary>
        private Stormlion.PhotoBrowser.PhotoBrowser _photoBrowser;

        public ICommand TapImageCommand => new Command(OnTapImageCommand);

        private void OnTapImageCommand(object obj)
        {
            var image = (Image)obj;
            // IndexOf here is the Xamarin.Forms.Internals extension on IEnumerable; tapping the
            // third image gives 2, so the browser opens on its third photo.
            var position = Images.IndexOf(image);
            _photoBrowser.StartIndex = position;
            _photoBrowser.Show();
        }

        public override async Task InitializeAsync()
        {
            var content = await ApiClient.Modules.Gallery.GetGalleryAsync(Variables.SelectedStore);
            SetTheme(content.Theme);
            this.Description = content.Description;
            this.Images = content.Items;

            var photos = new List<Stormlion.PhotoBrowser.Photo>();
            // Order is kept so StartIndex lines up with Images.
            foreach (var item in Images)
            {
                photos.Add(new Stormlion.PhotoBrowser.Photo
                {
                    Title = item.Title,
                    URL = item.ExtraLarge
                });
            }
            // EnableGrid turns on the browser's grid view in addition to the single-photo view.
            _photoBrowser = new Stormlion.PhotoBrowser.PhotoBrowser
            {
                Photos = photos,
                EnableGrid = true
            };
        }
    }
}
