/*
 * Compile-time constants for the application and OneSignal identifiers, the backend protocol and
 * host, and the side of the screen the menu sits on.
 */
namespace BelroVio
{
    using Classes.Enums;

    public static class EnvVar
    {
        internal const string ApplicationId = "YOUR_APPLICATION_ID";
        internal const string OneSignalId = "YOUR_ONESIGNAL_APP_ID";

        internal const string Protocol = "http";
        internal const string BaseAgencyUrl = "panel.example";
        internal const MenuPosition MenuScreenPosition = MenuPosition.Left;
    }
}
