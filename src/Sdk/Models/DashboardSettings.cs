/*
 * Holds dashboard layout settings: the dashboard type, a list of widgets, and a background image
 * and color, each written through BaseModel's SetProperty.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using BelroVio.Extensions;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Enums;
using Xamarin.Forms;

namespace BelroVio.Sdk.Models
{
    public class DashboardSettings : BaseModel
    {
        private DashboardType _dashboardType;

        public DashboardType DashboardType
        {
            get { return _dashboardType; }
            set { SetProperty(ref _dashboardType, value); }
        }

        private List<Widget> _widgets;

        public List<Widget> Widgets
        {
            get { return _widgets; }
            set { SetProperty(ref _widgets, value); }
        }

        private string _backgroundImage;

        public string BackgroundImage
        {
            get { return _backgroundImage; }
            set { SetProperty(ref _backgroundImage, value); }
        }

        private string _backgroundColor;

        public string BackgroundColor
        {
            // Never returns null: with no color stored, Color.Transparent is turned into a hex
            // string by the GetHexString extension, and setting null brings that fallback back.
            get { return _backgroundColor ?? Color.Transparent.GetHexString(); }
            set { SetProperty(ref _backgroundColor, value); }
        }
    }
}
