/*
 * Holds the app's shared runtime state as static members. AppId, Protocol and Url return their
 * Constants defaults until a value is set, and setting one back to null restores that default.
 */
using BelroVio.Classes;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.App;
using System;
using System.Collections.Generic;

namespace BelroVio
{
    public static class Variables
    {
        public static string AppId { 
            get => _appId ?? Constants.AppId; 
            set => _appId = value;
        }
        private static string _appId;

        public static string Protocol
        {
            get => _protocol ?? Constants.Protocol;
            set => _protocol = value;
        }
        private static string _protocol;

        public static string ApiUrl
        {
            get => new Uri(Protocol + "://" + Url + "/api").ToString();
        }

        public static string Url
        {
            get => _url ?? Constants.Url;
            set => _url = value; 
        }
        private static string _url;

        public static bool IsPreviewApp
        {
            get => _isPreviewApp;
            set => _isPreviewApp = value;
        }
        /// <summary>
        /// False unless set, so the preview-only behaviour stays off by default.
        /// </summary>
        private static bool _isPreviewApp;

        public static Application Application { get; set; }
        public static List<Store> Stores { get; set; }
        public static Store SelectedStore { get; set; }
        public static User User { get; set; }
        public static string PushToken;
        public static UserDevice CurrentDevice;

        public static NotificationRedirect NotificationRedirect { get; set; }

        public static bool IsStartUp;
    }

}
