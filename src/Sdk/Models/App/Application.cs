using System.Collections.Generic;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.App
{
    /// <summary>
    /// The application as configured on the backend: its name and logo, its styles, its stores and
    /// the privacy texts shown at registration.
    /// </summary>
    public class Application : BaseModel
    {
        private string _name;
        private string _logo;
        private AppStyles _styles;
        private List<Store> _stores;
        private Store _defaultStore;
        private List<Privacy> _privacy;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        /// <summary>
        /// Absolute image URL, kept as a string; image options are appended to it where it is
        /// shown.
        /// </summary>
        public string Logo
        {
            get => _logo;
            set => SetProperty(ref _logo, value);
        }
        public AppStyles Styles
        {
            get => _styles;
            set => SetProperty(ref _styles, value);
        }
        /// <summary>
        /// Entries may be light (id, name, application id); the full store is loaded when the user
        /// switches to it.
        /// </summary>
        public List<Store> Stores
        {
            get => _stores;
            set => SetProperty(ref _stores, value);
        }
        /// <summary>
        /// Used as the selected store without being loaded again, so it must be the full store.
        /// </summary>
        public Store DefaultStore
        {
            get => _defaultStore;
            set => SetProperty(ref _defaultStore, value);
        }
        /// <summary>
        /// Privacy texts the user accepts or refuses at registration, each with Value false until
        /// chosen.
        /// </summary>
        public List<Privacy> Privacy
        {
            get => _privacy;
            set => SetProperty(ref _privacy, value);
        }
    }
}
