/*
 * Describes a priced promotion that runs between From and To, with flags for which parts to show
 * and a list of promoted items of mixed concrete types. The Have* properties are not stored. They
 * are worked out from the price, old price and discount on each read, so they always match the
 * current values.
 */
using Newtonsoft.Json;
using BelroVio.Sdk.Models.Base;
using System;
using System.Collections.Generic;
using BelroVio.Sdk.Classes.Converters;
using BelroVio.Sdk.Models.Interfaces;

namespace BelroVio.Sdk.Models.Modules.Promotions
{
    public class Promotion : BaseModel, IBookable, IBackendModel, IPromotionable
    {
        private string _title;
        private string _subtitle;
        private string _description;
        private double _price;
        private short _points;
        private short? _discount;
        private DateTime _from;
        private DateTime _to;
        private Image _image;
        private short _status;
        private double _priceOld;
        private List<IPromotionable> _promotionables;
        private bool _showPrice;
        private bool _showPoints;
        private bool _showBooking;

        // Price

        public bool HaveFreePrice => Math.Abs(Price) <= 0;

        /// <summary>
        /// HavePrice and HaveFreePrice split on whether Price is zero. For a NaN price both are
        /// false, because Math.Abs(NaN) compares false both ways.
        /// </summary>
        public bool HavePrice => Math.Abs(Price) > 0;
        
        // Discount
        public bool HaveDiscount => Discount.HasValue;
        
        // Old Price
        public bool HaveFreePriceOld => Math.Abs(PriceOld) <= 0;

        /// <summary>
        /// Same zero test as HavePrice, applied to PriceOld. For example, PriceOld 0 gives
        /// HaveFreePriceOld true and HavePriceOld false.
        /// </summary>
        public bool HavePriceOld => Math.Abs(PriceOld) > 0;
        
        
        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string Subtitle { get => _subtitle; set => SetProperty(ref _subtitle, value); }
        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public double Price { get => _price; set => SetProperty(ref _price, value); }
        public short Points { get => _points; set => SetProperty(ref _points, value); }
        public Image Image { get => _image; set => SetProperty(ref _image, value); }
        /// <summary>
        /// Null means no discount. A stored 0 still makes HaveDiscount true, since only HasValue is
        /// checked.
        /// </summary>
        public short? Discount { get => _discount; set => SetProperty(ref _discount, value); }
        public DateTime From { get => _from; set => SetProperty(ref _from, value); }
        public DateTime To { get => _to; set => SetProperty(ref _to, value); }
        public short Status { get => _status; set => SetProperty(ref _status, value); }
        public double PriceOld { get => _priceOld; set => SetProperty(ref _priceOld, value); }
        /// <summary>
        /// IPromotionable is an interface, which Newtonsoft cannot instantiate on its own, so each
        /// list element is read and written through BackendModelTypeConverter.
        /// </summary>
        [JsonProperty(ItemConverterType = typeof(BackendModelTypeConverter))]
        public List<IPromotionable> Promotionables { get => _promotionables; set => SetProperty(ref _promotionables, value); }
        public bool ShowPrice { get => _showPrice; set => SetProperty(ref _showPrice, value); }
        public bool ShowPoints { get => _showPoints; set => SetProperty(ref _showPoints, value); }
        public bool ShowBooking { get => _showBooking; set => SetProperty(ref _showBooking, value); }
    }
}
