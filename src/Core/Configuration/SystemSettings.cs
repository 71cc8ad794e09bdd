using System.Configuration;
using System.IO;

namespace Allabex.Core.Configuration
{
    /// <summary>
    /// The program's settings, read from the appSettings of its .exe.config.
    /// </summary>
    public class SystemSettings
    {
        public static SystemSettings Current { get; private set; }

        /// <summary>
        /// A relative path stands beside the .exe, since a service's working folder is not the
        /// program's.
        /// </summary>
        public string LogFile { get; private set; }

        public static SystemSettings Create()
        {
            Current = new SystemSettings
            {
                LogFile = Path.Combine(Path.GetDirectoryName(typeof(SystemSettings).Assembly.Location), ConfigurationManager.AppSettings["LogFile"])
            };
            return Current;
        }
    }
}
