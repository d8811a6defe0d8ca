/*
 * Eight kinds of contact entry, from Phone to Instagram, plus Other.
 */
namespace BelroVio.Sdk.Models
{
    public enum ContactType
    {
        Phone,
        Fax,
        Email,
        Website,
        Facebook,
        Twitter,
        Instagram,
        Other
    }
}
