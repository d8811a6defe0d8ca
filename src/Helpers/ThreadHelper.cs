using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BelroVio.Helpers
{
    public static class ThreadHelper
    {
        /// <summary>
        /// Runs the work on the UI thread and completes when it has finished there.
        /// </summary>
        public static Task BeginInvokeOnMainThreadAsync(Func<Task> action)
        {
            return MainThread.InvokeOnMainThreadAsync(action);
        }
    }
}
