/*
 * Booking model with a From–To date range, a title, a message and a numeric Status. It links to
 * one IBookable or a list of them, and BackendModelTypeConverter resolves their concrete types
 * during JSON deserialization. StatusColor maps Status to a Xamarin.Forms color for display.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using BelroVio.Sdk.Classes.Converters;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Interfaces;
using Xamarin.Forms;

namespace BelroVio.Sdk.Models.Modules.Bookings
{
    public class Booking : BaseModel
    {
        #region Properties

        private string _title;
        private DateTime _from;
        private DateTime _to;
        private string _message;
        private short _status;
        private IBookable _bookable;
        private List<IBookable> _bookables;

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

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value, nameof(Message));
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        public short Status
        {
            get => _status;
            set => SetProperty(ref _status, value, nameof(Status));
        }

        /// <summary>
        /// Used for the cancel APIs (which require a singular bookable).
        /// </summary>
        [JsonConverter(typeof(BackendModelTypeConverter))]
        public IBookable Bookable
        {
            get => _bookable;
            set => SetProperty(ref _bookable, value, nameof(Bookable));
        }

        /// <summary>
        /// ItemConverterType applies the converter to each list element rather than to the list
        /// itself. Each element is an interface-typed IBookable, which Json.NET cannot construct on
        /// its own.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(BackendModelTypeConverter))]
        public List<IBookable> Bookables
        {
            get => _bookables;
            set => SetProperty(ref _bookables, value, nameof(Bookables));
        }

        public Color StatusColor
        {
            // Computed on each read, with no backing field. For example, 1 and -1 give Yellow, 0
            // gives Gray, 2 gives ForestGreen, and any other value, such as 3 or -2, gives Black.
            get
            {
                // Math.Abs on short.MinValue (-32768) throws OverflowException, so that Status
                // value makes this getter throw.
                if (Math.Abs(Status) == 1) return Color.Yellow;
                if (Status == 0) return Color.Gray;
                if (Status == 2) return Color.ForestGreen;
                return Color.Black;
            }
        }
        #endregion
    }
}
