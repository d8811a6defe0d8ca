/*
 * Offer model with a title, subtitle, description, main Image, a From–To date range, a numeric
 * Status and an image Gallery. HaveGallery is computed from the gallery field on each read. It has
 * no change notification of its own, since the Gallery setter notifies only under "Gallery".
 */
using System;
using System.Collections.Generic;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Offers
{
    public class Offer : BaseModel
    {
        #region Properties

        private string _title;
        private string _subtitle;
        private string _description;
        private DateTime _from;
        private DateTime _to;
        private Image _image;
        private short _status;
        private List<Image> _gallery;

        /// <summary>
        /// Used to trigger a visual change
        /// </summary>
        public bool HaveGallery
        {
            // Both checks are needed. A null list gives false without touching Count, and an empty
            // list also gives false. One or more images gives true.
            get { return _gallery != null && _gallery.Count > 0; }
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        public string Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value, nameof(Subtitle));
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value, nameof(Description));
        }

        public Image Image
        {
            get => _image;
            set => SetProperty(ref _image, value, nameof(Image));
        }

        public DateTime From
        {
            get => _from;
            set => SetProperty(ref _from, value, nameof(From));
        }

        public DateTime To
        {
            get => _to;
            set => SetProperty(ref _to, value, nameof(To));
        }

        public short Status
        {
            get => _status;
            set => SetProperty(ref _status, value, nameof(Status));
        }

        public List<Image> Gallery
        {
            get => _gallery;
            set => SetProperty(ref _gallery, value, nameof(Gallery));
        }

        #endregion
    }
}
