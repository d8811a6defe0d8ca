/*
 * Groups a named place with its Location, its list of Contact entries and a ShowOnMap flag; every
 * value is stored through the shared SetProperty helper of BaseModel.
 */
using System.Collections.Generic;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models
{
    public class LocationPoint : BaseModel
    {
        /// <summary>
        /// Contacts stays null until assigned, so readers should not assume an empty list.
        /// </summary>
        private List<Contact> _contacts;
        public List<Contact> Contacts
        {
            get { return _contacts; }
            set { SetProperty(ref _contacts, value); }
        }

        private bool _showOnMap;
        public bool ShowOnMap
        {
            get { return _showOnMap; }
            set { SetProperty(ref _showOnMap, value); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private Location _location;
        public Location Location
        {
            get { return _location; }
            set { SetProperty(ref _location, value); }
        }
    }
}
