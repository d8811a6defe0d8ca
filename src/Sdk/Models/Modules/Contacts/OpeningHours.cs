/*
 * Holds one opening-hours string per weekday. Each setter stores the raw value and notifies as
 * usual. Each getter instead returns the stored string passed through ConvertNullOrEmptyTo with
 * "Chiuso", so the value read back may differ from the one that was set.
 */
using BelroVio.Extensions;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Contacts
{
    public class OpeningHours : BaseModel
    {
        #region Properties

        private string _monday;
        private string _tuesday;
        private string _wednesday;
        private string _thursday;
        private string _friday;
        private string _saturday;
        private string _sunday;

        public string Monday
        {
            // All seven getters repeat this same call, so any change to the fallback text must be
            // made in each of them.
            get => _monday.ConvertNullOrEmptyTo("Chiuso");
            set => SetProperty(ref _monday, value, nameof(Monday));
        }

        public string Tuesday
        {
            get => _tuesday.ConvertNullOrEmptyTo("Chiuso");
            set => SetProperty(ref _tuesday, value, nameof(Tuesday));
        }

        public string Wednesday
        {
            get => _wednesday.ConvertNullOrEmptyTo("Chiuso");
            set => SetProperty(ref _wednesday, value, nameof(Wednesday));
        }

        public string Thursday
        {
            get => _thursday.ConvertNullOrEmptyTo("Chiuso");
            set => SetProperty(ref _thursday, value, nameof(Thursday));
        }

        public string Friday
        {
            get => _friday.ConvertNullOrEmptyTo("Chiuso");
            set => SetProperty(ref _friday, value, nameof(Friday));
        }

        public string Saturday
        {
            get => _saturday.ConvertNullOrEmptyTo("Chiuso");
            set => SetProperty(ref _saturday, value, nameof(Saturday));
        }

        public string Sunday
        {
            get => _sunday.ConvertNullOrEmptyTo("Chiuso");
            set => SetProperty(ref _sunday, value, nameof(Sunday));
        }

        #endregion
    }
}
