namespace BelroVio.Services.Analytic
{
    using System.Collections.Generic;
    using Microsoft.AppCenter.Analytics;

    /// <summary>
    /// Events go to AppCenter Analytics, started in App.OnStart.
    /// </summary>
    public class AnalyticService : IAnalyticService
    {
        public void TrackEvent(string name, Dictionary<string, string> properties = null)
        {
            Analytics.TrackEvent(name, properties);
        }
    }
}
