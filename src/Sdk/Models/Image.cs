/*
 * Holds an image's title and base URL and derives sized variants by appending Glide resize
 * parameters to that URL.
 */
using BelroVio.Extensions;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Glide;


namespace BelroVio.Sdk.Models
{
    public class Image : BaseModel
    {
        private string _title;
        private string _url;

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        public string Url
        {
            get { return _url; }
            set { SetProperty(ref _url, value); }
        }

        /// <summary>
        /// Each variant is Url followed by the parameter string a fixed preset produces, and
        /// GetParameteredUrl does the same for caller-supplied options; a null Url leaves just the
        /// parameters.
        /// </summary>
        public string Thumb => Url + Glide.Presets.Thumb.GetParameters();
        public string Small => Url + Glide.Presets.Small.GetParameters();
        public string Large => Url + Glide.Presets.Large.GetParameters();
        public string ExtraLarge => Url + Glide.Presets.ExtraLarge.GetParameters();

        public string GetParameteredUrl(GlideOptions options)
        {
            return Url + options.GetParameters();
        }
    }
}
