/*
 * Names a service category with an image and an integer Count. Nothing here ties Count to any
 * list, so it holds whatever value is assigned.
 */
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Services
{
    public class ServiceCategory : BaseModel
    {
        private string _name;
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        private int _count;
        public int Count { get => _count; set => SetProperty(ref _count, value); }

        private Image _image;
        public Image Image { get => _image; set => SetProperty(ref _image, value); }
    }
}
