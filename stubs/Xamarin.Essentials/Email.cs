// Stand-in for the Xamarin.Essentials package: Email. Prints the mail the phone would compose
// ("[Email] to=<a;b> subject=\"...\"") and keeps the line in DeviceLog.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class EmailMessage
    {
        public string Subject { get; set; }

        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            var to = message?.To == null ? "" : string.Join(";", message.To);
            DeviceLog.Add($"[Email] to={to} subject=\"{message?.Subject}\"");
            return Task.CompletedTask;
        }
    }
}
