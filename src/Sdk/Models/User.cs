/*
 * Models a user as an email plus three nested parts: the device in use, a personal profile and
 * settings. Each part is its own BaseModel, so each can be replaced as a whole through its setter
 * on User. Only the device's JWT token is closed to outside assignment; every other property has a
 * public setter.
 */
using Newtonsoft.Json;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Interfaces;

namespace BelroVio.Sdk.Models
{
    public class User : BaseModel
    {
        private string _email;
        public string Email { get => _email; set => SetProperty(ref _email, value); }

        private UserDevice _device;
        public UserDevice Device { get => _device; set => SetProperty(ref _device, value); }

        private UserProfile _profile;
        public UserProfile Profile { get => _profile; set => SetProperty(ref _profile, value); }

        private UserSettings _settings;
        public UserSettings Settings { get => _settings; set => SetProperty(ref _settings, value); }
    }

    public class UserDevice: BaseModel
    {
        private string _jwtToken;
        /// <summary>
        /// Newtonsoft normally skips non-public setters. This attribute lets deserialization fill
        /// the private setter, while other code can only read the token.
        /// </summary>
        [JsonProperty]
        public string JwtToken { get => _jwtToken; private set => SetProperty(ref _jwtToken, value); }

        private string _pushToken;
        public string PushToken { get => _pushToken; set => SetProperty(ref _pushToken, value); }

        private string _manufacturer;
        public string Manufacturer { get => _manufacturer; set => SetProperty(ref _manufacturer, value); }

        private string _deviceName;
        public string DeviceName { get => _deviceName; set => SetProperty(ref _deviceName, value); }

        private string _platform;
        public string Platform { get => _platform; set => SetProperty(ref _platform, value); }

        private string _systemVersion;
        public string SystemVersion { get => _systemVersion; set => SetProperty(ref _systemVersion, value); }

        private string _idiom;
        public string Idiom { get => _idiom; set => SetProperty(ref _idiom, value); }
    }

    public class UserProfile: BaseModel
    {
        private string _firstName;
        public string FirstName { get => _firstName; set => SetProperty(ref _firstName, value); }

        private string _lastName;
        public string LastName { get => _lastName; set => SetProperty(ref _lastName, value); }

        private Gender _gender;
        public Gender Gender { get => _gender; set => SetProperty(ref _gender, value); }

        private Location _location;
        public Location Location { get => _location; set => SetProperty(ref _location, value); }

        /// <summary>
        /// Nullable, so a missing birthday stays null instead of defaulting to DateTime.MinValue.
        /// </summary>
        private System.DateTime? _birthday;
        public System.DateTime? Birthday { get => _birthday; set => SetProperty(ref _birthday, value); }

        /// <summary>
        /// Starts null, not empty, until a list is assigned.
        /// </summary>
        private System.Collections.Generic.List<Contact> _contacts;
        public System.Collections.Generic.List<Contact> Contacts { get => _contacts; set => SetProperty(ref _contacts, value); }
    }

    public class UserSettings: BaseModel
    {
        private string _language;
        public string Language { get => _language; set => SetProperty(ref _language, value); }

        /// <summary>
        /// Holds a whole Store object rather than an identifier.
        /// </summary>
        private Store _defaultStore;
        public Store DefaultStore { get => _defaultStore; set => SetProperty(ref _defaultStore, value); }
    }
}
