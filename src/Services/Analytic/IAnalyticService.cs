/*
 * Tracks a named event with optional string properties, which default to null.
 */
namespace BelroVio.Services.Analytic
{
    using System.Collections.Generic;

    public interface IAnalyticService
    {
        void TrackEvent(string name, Dictionary<string, string> properties = null);
    }
}
