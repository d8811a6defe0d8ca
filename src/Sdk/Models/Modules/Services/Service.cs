/*
 * Describes a bookable service with an optional price, points, images and display flags. Price is
 * nullable, which gives it three states instead of two. The Have* properties derive those states,
 * along with points and gallery presence, from the stored values on each read.
 */
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Interfaces;
using System.Collections.Generic;

namespace BelroVio.Sdk.Models.Modules.Services
{
    public class Service : BaseModel, IPromotionable, IBackendModel, IBookable
    {
        private string _title;
        private string _subtitle;
        private string _description;
        private double? _price;
        private short _points;
        private Image _image;
        private bool _isInPromotion;
        private bool _showPrice;
        private bool _showPoints;
        private bool _showBooking;
        private List<Image> _gallery;

        // Gallery
        public bool HaveGallery => _gallery != null && _gallery.Count > 0;

        // Price
        public bool HaveFreePrice => Price.HasValue && Price == 0;
        /// <summary>
        /// Exactly one of HaveUndefinedPrice, HaveFreePrice and HavePrice is true, for null, 0 and
        /// any other value respectively.
        /// </summary>
        public bool HaveUndefinedPrice => !Price.HasValue;
        /// <summary>
        /// The HasValue check matters here: a lifted null != 0 is true, so without it an unset
        /// price would count as priced.
        /// </summary>
        public bool HavePrice => Price.HasValue && Price != 0;

        // Points
        public bool HaveNoPoints => Points == 0;
        /// <summary>
        /// Any non-zero value, including a negative one, counts as having points.
        /// </summary>
        public bool HavePoints => Points != 0;


        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string Subtitle { get => _subtitle; set => SetProperty(ref _subtitle, value); }
        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public double? Price { get => _price; set => SetProperty(ref _price, value); }
        public short Points { get => _points; set => SetProperty(ref _points, value); }
        public Image Image { get => _image; set => SetProperty(ref _image, value); }
        public bool IsInPromotion { get => _isInPromotion; set => SetProperty(ref _isInPromotion, value); }
        public bool ShowPrice { get => _showPrice; set => SetProperty(ref _showPrice, value); }
        public bool ShowPoints { get => _showPoints; set => SetProperty(ref _showPoints, value); }
        public bool ShowBooking { get => _showBooking; set => SetProperty(ref _showBooking, value); }
        public List<Image> Gallery { get => _gallery; set => SetProperty(ref _gallery, value); }
    }
}
