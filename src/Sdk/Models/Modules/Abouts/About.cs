/*
 * Model pairing an Image with a text Content.
 */
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Abouts
{
    public class About : BaseModel
    {
        #region Properties

        private Image _image;
        private string _content;

        public Image Image
        {
            get { return _image;}
            // No name is passed here, so CallerMemberName supplies "Image" as the notified
            // property name.
            set { SetProperty(ref _image, value); }
        }

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value, nameof(Content));
        }

        #endregion
    }
}
