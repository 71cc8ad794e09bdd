using Allabex.Core;
using Allabex.Core.Configuration;
using Allabex.Core.Logging;
using System.IO;

namespace Allabex.TaskSchedulerService
{
    public static class TaskSchedulerServiceMixin
    {
        public static void InitTaskSchedulerService()
        {
            // The context must exist before settings and logger are created, since both are built
            // after it and may read it.
            ApplicationContext.Current = new WinServiceContext
            {
                UseLicensing = false,
                ProjectClass = new Core.ProjectClass()
            };

            SystemSettings.Create();

            // Logging comes last, after context and settings exist.
            InitLogger();
        }

        private static void InitLogger()
        {
            Loggers.CreateDefaultLogger(LogLevel.Sys);
        }
    }
}
