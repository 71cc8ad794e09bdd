using Allabex.Core.Configuration;

namespace Allabex.Core.Logging
{
    public static class Loggers
    {
        public static Logger Default { get; private set; }

        /// <summary>
        /// Makes the default logger, which writes to the log file that the settings name.
        /// </summary>
        public static Logger CreateDefaultLogger(LogLevel level)
        {
            Default = new Logger(SystemSettings.Current.LogFile, level);
            return Default;
        }
    }
}
