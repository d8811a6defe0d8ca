/*
 * Wraps a startup failure together with its cause, and reports the message to the analytics
 * service resolved from the Locator as soon as the exception is built.
 */
using BelroVio.Services.Analytic;
using BelroVio.ViewModels.Base;
using System;

namespace BelroVio
{
    public class AppInitializationException : Exception
    {
        public AppInitializationException(string message, Exception exception) : base(message, exception)
        {
            Locator.Instance.Resolve<IAnalyticService>().TrackEvent(message, null);
        }
    }
}
