/*
 * Holds a post's display data: title, subtitle, description, image and a numeric status. Each
 * property keeps its value in a private field and is assigned only through the base SetProperty
 * helper.
 */
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Posts
{
    public class Post : BaseModel
    {
        private string _title;
        private string _subtitle;
        private string _description;
        private Image _image;
        private short _status;

        public string Title { get => _title; set => SetProperty(ref _title, value); }
        public string Subtitle { get => _subtitle; set => SetProperty(ref _subtitle, value); }
        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public Image Image { get => _image; set => SetProperty(ref _image, value); }
        public short Status { get => _status; set => SetProperty(ref _status, value); }
    }
}
