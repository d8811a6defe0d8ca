/*
 * Model with a Message, a Date and a list of ExpressBookingItem choices.
 */
using BelroVio.Sdk.Models.Base;
using System;
using System.Collections.Generic;

namespace BelroVio.Sdk.Models.Modules.ExpressBookings
{
    public class ExpressBooking : BaseModel
    {
        #region Properties
        private string _message;
        private DateTime _date;
        private List<ExpressBookingItem> _items;


        public string Message
        {
            get => _message;
            // The literal "Message" matches the property name, so notifications carry the same
            // name that nameof would give; the same holds for "Items".
            set => SetProperty(ref _message, value, "Message");
        }

        public DateTime Date
        {
            get => _date;
            set => SetProperty(ref _date, value, nameof(Date));
        }

        public List<ExpressBookingItem> Items
        {
            get => _items;
            set => SetProperty(ref _items, value, "Items");
        }
        #endregion
    }
}
