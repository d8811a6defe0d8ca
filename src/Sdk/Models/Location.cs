/*
 * Holds a place's postal address, country and coordinates, and formats them into a single display
 * line.
 */
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models
{
    public class Location : BaseModel
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string _address;
        public string Address
        {
            get { return _address; }
            set { SetProperty(ref _address, value); }
        }

        private string _city;
        public string City
        {
            get { return _city; }
            set { SetProperty(ref _city, value); }
        }

        private string _zip;
        public string Zip
        {
            get { return _zip; }
            set { SetProperty(ref _zip, value); }
        }

        private string _province;
        public string Province
        {
            get { return _province; }
            set { SetProperty(ref _province, value); }
        }

        private Country _country;
        public Country Country
        {
            get { return _country; }
            set { SetProperty(ref _country, value); }
        }

        /// <summary>
        /// Latitude and longitude are plain doubles, so an unset position reads as 0, 0.
        /// </summary>
        private double _latitude;
        public double Latitude
        {
            get { return _latitude; }
            set { SetProperty(ref _latitude, value); }
        }

        private double _longitude;
        public double Longitude
        {
            get { return _longitude; }
            set { SetProperty(ref _longitude, value); }
        }

        /// <summary>
        /// Joins the parts in a fixed pattern: "Via Roma 1", "Milano", "20100", "MI" and country
        /// "Italia" give "Via Roma 1, Milano, 20100 (MI), Italia". Null strings print as empty, but
        /// Country must be set because its Name is read directly.
        /// </summary>
        public string FullAddress => Address + ", " + City + ", " + Zip + " (" + Province + "), " + Country.Name;
    }
}
