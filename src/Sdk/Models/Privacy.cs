/*
 * Represents one privacy entry: a name, text, a Required flag, an optional link and a boolean
 * Value, plus a command that opens a URL in the device browser.
 */
using System.Windows.Input;
using BelroVio.Sdk.Models.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BelroVio.Sdk.Models
{
    public class Privacy : BaseModel
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string _text;
        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }

        private bool _required;
        public bool Required
        {
            get { return _required; }
            set { SetProperty(ref _required, value); }
        }

        private string _link;
        public string Link
        {
            get { return _link; }
            set { SetProperty(ref _link, value); }
        }

        /// <summary>
        /// True for any non-empty Link, so a null and an empty string both count as no link.
        /// </summary>
        public bool HaveLink => !string.IsNullOrEmpty(Link);

        private bool _value;
        public bool Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }

        /// <summary>
        /// Builds a new Command on each read. The URL comes from the command parameter, not from
        /// Link, and Xamarin.Essentials opens it in the system-preferred browser mode.
        /// </summary>
        public ICommand OpenLink
        {
            get
            {
                return new Command<string>(
                    async (url) =>
                    {
                        await Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
                    });
            }
        }
    }
}
