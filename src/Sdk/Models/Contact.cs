/*
 * Describes one contact entry (a type plus its value and link) and maps the type to an icon name
 * for display. Icons for phone, fax, email, website and other are built from the application's
 * configured icon-set prefix. The three social networks use fixed brand names that ignore that
 * prefix.
 */
using System;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models
{
    public class Contact : BaseModel
    {
        private ContactType _type;
        public ContactType Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        private string _value;
        public string Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }

        private string _link;
        public string Link
        {
            get { return _link; }
            set { SetProperty(ref _link, value); }
        }

        public string Icon
        {
            get
            {
                // With prefix P, Email yields "P-at" and Other yields "P-pencil-alt". Any value
                // without a case here, such as one cast from an undefined number, makes the getter
                // throw ArgumentOutOfRangeException.
                switch (Type)
                {
                    case ContactType.Phone:
                        return Variables.Application.Styles.IconsetPrefix + "-phone-office";
                    case ContactType.Fax:
                        return Variables.Application.Styles.IconsetPrefix + "-fax";
                    case ContactType.Email:
                        return Variables.Application.Styles.IconsetPrefix + "-at";
                    case ContactType.Website:
                        return Variables.Application.Styles.IconsetPrefix + "-globe";
                    case ContactType.Facebook:
                        return "fab-facebook-f";
                    case ContactType.Twitter:
                        return "fab-twitter";
                    case ContactType.Instagram:
                        return "fab-instagram";
                    case ContactType.Other:
                        return Variables.Application.Styles.IconsetPrefix + "-pencil-alt";
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
    }
}
