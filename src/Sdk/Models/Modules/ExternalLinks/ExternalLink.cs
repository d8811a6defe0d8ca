/*
 * Model for a link with a Title, a Subtitle and a Url kept as a plain string. Nothing here parses
 * or checks the Url before it is stored.
 */
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.ExternalLinks
{
    public class ExternalLink : BaseModel
    {
        private string _title;
        private string _subtitle;
        private string _url;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        public string Subtitle
        {
            get => _subtitle;
            set => SetProperty(ref _subtitle, value, nameof(Subtitle));
        }

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value, nameof(Url));
        }

    }
}
