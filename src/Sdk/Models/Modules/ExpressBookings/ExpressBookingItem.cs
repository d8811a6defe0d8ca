/*
 * A selectable entry of an ExpressBooking, with a Title and an IsSelected flag. The flag's setter
 * raises PropertyChanged, so bound views can follow the selection.
 */
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.ExpressBookings
{
    public class ExpressBookingItem : BaseModel
    {
        #region Properties
        private string _title;
        private bool _isSelected;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        public bool IsSelected {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value, nameof(IsSelected));
        }
        #endregion
    }
}
