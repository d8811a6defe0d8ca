// Stand-in for the Serilog.Sinks.Logentries package: WriteTo.Logentries(token) hands the events on
// to the console sink instead of the Logentries service.
using Serilog.Configuration;

namespace Serilog
{
    public static class LoggerConfigurationLogentriesExtensions
    {
        public static LoggerConfiguration Logentries(this LoggerSinkConfiguration sinkConfiguration, string token)
        {
            return sinkConfiguration.Console();
        }
    }
}
