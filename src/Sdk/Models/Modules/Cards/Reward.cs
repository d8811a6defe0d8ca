/*
 * Model for a reward with a point cost, an optional mixed cost of PricePoints plus a currency
 * Price, an image, a description and a status. AlternativePoints builds a display string from the
 * mixed cost.
 */
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Cards
{
    public class Reward : BaseModel
    {
        #region Properties

        private string _title;
        private short _points;
        private double? _price;
        private short? _pricePoints;
        private Image _image;
        private string _description;
        private short _status;


        /// <summary>
        /// please use also "points" property to create a dynamic description
        /// </summary>
        public string AlternativePoints
        {
            // Computed on each read. A null PricePoints gives "--". Otherwise, with PricePoints 50
            // and Price 2.5, the result is "50 Punti + " followed by 2.5 formatted as currency for
            // the current culture. A null Price with a non-null PricePoints leaves nothing after
            // the plus sign.
            get
            {
                if (PricePoints == null)
                    return "--";
                return $"{PricePoints} Punti + {Price?.ToString("C")}";
            }
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        public short Points
        {
            get => _points;
            set => SetProperty(ref _points, value, nameof(Points));
        }

        public double? Price
        {
            get => _price;
            set => SetProperty(ref _price, value, nameof(Price));
        }

        public short? PricePoints
        {
            get => _pricePoints;
            set => SetProperty(ref _pricePoints, value, nameof(PricePoints));
        }

        public Image Image1
        {
            get => _image;
            set => SetProperty(ref _image, value, nameof(Image1));
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value, nameof(Description));
        }

        public short Status
        {
            get => _status;
            set => SetProperty(ref _status, value, nameof(Status));
        }
        #endregion
    }
}
