/*
 * Event model with a title, subtitle, description, image, a From–To date range, a numeric Status,
 * the Locations tied to it and a Subscribed flag. Every property is a stored field set through
 * SetProperty, so each assignment raises PropertyChanged under that property's name. Nothing here
 * checks that From comes before To or gives Status any meaning.
 */
using System;
using System.Collections.Generic;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Events
{
    public class Event : BaseModel
    {
        #region Properties

        private string _title;
        private string _subtitle;
        private string _description;
        private DateTime _from;
        private DateTime _to;
        private Image _image;
        /// <summary>
        /// Status is a short with no mapping in this class, unlike Booking, which turns its Status
        /// into a color.
        /// </summary>
        private short _status;
        private List<Location> _locations;
        private bool _subscribed;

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

        public List<Location> Locations
        {
            get => _locations;
            set => SetProperty(ref _locations, value, nameof(Locations));
        }

        /// <summary>
        /// A plain bool that stays false until it is set, for example by deserialization.
        /// </summary>
        public bool Subscribed
        {
            get => _subscribed;
            set => SetProperty(ref _subscribed, value, nameof(Subscribed));
        }

        #endregion
    }
}
