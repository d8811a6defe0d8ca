/*
 * Checks a permission and asks for it once if it is missing, returning true only when the final
 * status is Granted.
 */
using System.Threading.Tasks;
using BelroVio.Services.Dialog;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

namespace BelroVio.Helpers
{
    public static class PermissionsHelper
    {
        /// <summary>
        /// Asks for the permission when it is not granted yet; a refusal is explained with an alert.
        /// </summary>
        public static async Task<bool> CheckPermission(IDialogService dialogService, Permission permission)
        {
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);

            // Only a status other than Granted leads to the request, so an already granted
            // permission causes no prompt; the request's own result for this permission then
            // replaces status.
            if (status != PermissionStatus.Granted)
            {
                var results = await CrossPermissions.Current.RequestPermissionsAsync(permission);
                results.TryGetValue(permission, out status);
            }

            if (status != PermissionStatus.Granted)
            {
                await dialogService.ShowAlertAsync("Permesso negato: abilitalo dalle impostazioni del telefono", "Attenzione", "Ok");
                return false;
            }

            return true;
        }
    }
}
