/*
 * Describes a store as an application id, a name and description, a list of app modules and its
 * DashboardSettings. Each property is written through BaseModel's SetProperty. Modules and
 * DashboardSettings hold references, so adding to the list or editing the settings object in place
 * does not go through this class's setters.
 */
using System.Collections.Generic;
using BelroVio.Sdk.Models.App;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models
{
    public class Store : BaseModel
    {
        private string _applicationId;
        public string ApplicationId
        {
            get { return _applicationId; }
            set { SetProperty(ref _applicationId, value); }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }

        private List<AppModule> _modules;
        public List<AppModule> Modules
        {
            get { return _modules; }
            set { SetProperty(ref _modules, value); }
        }

        private DashboardSettings _dashboardSettings;
        public DashboardSettings DashboardSettings
        {
            get { return _dashboardSettings; }
            set { SetProperty(ref _dashboardSettings, value); }
        }
    }
}
