/*
 * Groups a main Location, the OtherLocations list, Contacts and an OpeningHours object.
 * HaveOpeningHours is derived from OpeningHours on every read and raises no change notification of
 * its own.
 */
using System.Collections.Generic;
using BelroVio.Extensions;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Contacts
{
    public class Places : BaseModel
    {
        #region Properties

        private Location _location;
        //gli altri punti vendita
        private List<Location> _otherLocations;
        private List<Contact> _contacts;
        private OpeningHours _openingHours;

        /// <summary>
        /// This prop is used to trigger a visual change
        /// </summary>
        public bool HaveOpeningHours => this.OpeningHours != null;

        public Location Location
        {
            get => _location;
            set => SetProperty(ref _location, value, nameof(Location));
        }

        public List<Location> OtherLocations
        {
            get => _otherLocations;
            set => SetProperty(ref _otherLocations, value, nameof(OtherLocations));
        }

        public List<Contact> Contacts
        {
            get => _contacts;
            set => SetProperty(ref _contacts, value, nameof(Contacts));
        }

        public OpeningHours OpeningHours
        {
            get => _openingHours;
            set => SetProperty(ref _openingHours, value, nameof(OpeningHours));
        }

        #endregion
    }
}
