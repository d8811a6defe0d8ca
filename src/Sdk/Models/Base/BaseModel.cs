/*
 * Base for the SDK models. It holds Id and ModelType and implements INotifyPropertyChanged, and
 * each subclass property setter goes through SetProperty, which stores the new value and then
 * raises PropertyChanged with the property's name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using BelroVio.Sdk.Annotations;
using BelroVio.Sdk.Models.Interfaces;

namespace BelroVio.Sdk.Models.Base
{
    public class BaseModel : INotifyPropertyChanged, IBackendModel
    {
        private string _modelType;

        public string ModelType
        {
            get => _modelType;
            set => SetProperty(ref _modelType, value, nameof(ModelType));
        }

        private string _id;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Explicitly marks Id for Json.NET serialization.
        /// </summary>
        [JsonProperty]
        public string Id
        {
            get => _id;
            set => SetProperty(ref _id, value, nameof(Id));
        }

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged(string propertyName = null)
        {
            // The null-conditional call means that setting a property with no subscribers just
            // skips the notification.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Assigns the value and raises PropertyChanged on every call, even when the new value
        /// equals the old one. When propertyName is omitted, CallerMemberName fills in the calling
        /// property's name.
        /// </summary>
        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (field == null) field = default(T);
            field = value;
            OnPropertyChanged(propertyName);
        }
    }
}
