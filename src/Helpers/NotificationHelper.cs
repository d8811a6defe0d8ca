using System;
using BelroVio.Classes;
using BelroVio.Sdk.Models.Enums;
using Com.OneSignal.Abstractions;

namespace BelroVio.Helpers
{
    public static class NotificationHelper
    {
        /// <summary>
        /// OneSignal's opened handler: a notification whose additional data names a module type,
        /// a model id and a model type becomes the redirect that home runs after it is shown.
        /// </summary>
        public static void InNotificationOpenedDelegate(OSNotificationOpenedResult result)
        {
            var data = result?.notification?.payload?.additionalData;

            if (data == null
                || !data.TryGetValue("module_type", out var moduleType)
                || !data.TryGetValue("model_id", out var modelId)
                || !data.TryGetValue("model_type", out var modelType))
                return;

            Variables.NotificationRedirect = new NotificationRedirect(
                (ModuleType)Convert.ToInt32(moduleType), modelId?.ToString(), modelType?.ToString());
        }
    }
}
