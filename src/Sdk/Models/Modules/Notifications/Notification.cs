/*
 * Notification model with a title, a message, an image, a creation time and a Read flag. Every
 * setter raises PropertyChanged through SetProperty.
 */
using System;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Notifications
{
    public class Notification : BaseModel
    {
        #region Properties
        private string _title;
        private string _message;
        private DateTime _createdAt;
        private Image _image;
        private bool _read;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        public string Message
        {
            get => _message;
            set => SetProperty(ref _message, value, nameof(Message));
        }

        public Image Image
        {
            get => _image;
            set => SetProperty(ref _image, value, nameof(Image));
        }

        public DateTime CreatedAt
        {
            get => _createdAt;
            set => SetProperty(ref _createdAt, value, nameof(CreatedAt));
        }

        public bool Read
        {
            get => _read;
            // No name is passed, so CallerMemberName fills in "Read" for the change notification,
            // matching what the other setters pass explicitly.
            set => SetProperty(ref _read, value);
        }

        #endregion
    }
}
