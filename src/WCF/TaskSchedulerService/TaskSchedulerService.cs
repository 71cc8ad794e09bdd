using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;

using Allabex.Core.Logging;
using Allabex.WCF.Common;
using Allabex.WCF.Services;

namespace Allabex.WCF.TaskSchedulerService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TaskSchedulerService : ITaskSchedulerService
    {
        private class ScheduledTask
        {
            public string FileName;
            public string Arguments;
            public int IntervalSeconds;
            public DateTime? LastRun;
        }

        private readonly Dictionary<string, ScheduledTask> m_tasks = new Dictionary<string, ScheduledTask>();
        private Timer m_timer = null;

        public event EventHandler<ServiceErrorEventArgs> Error;

        public string Description
        {
            get { return Constants.ServiceDisplayName; }
        }

        public string Brief
        {
            get { return Constants.ServiceDescription; }
        }

        public void StartService()
        {
            m_timer = new Timer(OnTick, null, 1000, 1000);
        }

        public void StopService()
        {
            m_timer.Dispose();
        }

        public string Address(ServiceHost host)
        {
            return host.Description.Endpoints[0].Address.ToString();
        }

        public void AddTask(string name, string fileName, string arguments, int intervalSeconds)
        {
            lock (m_tasks)
                m_tasks[name] = new ScheduledTask { FileName = fileName, Arguments = arguments, IntervalSeconds = intervalSeconds };
        }

        public string[] GetTasks()
        {
            lock (m_tasks)
                return m_tasks.Select(t => string.Format("{0}: {1} {2}, every {3} s, last run {4}",
                    t.Key, t.Value.FileName, t.Value.Arguments, t.Value.IntervalSeconds,
                    t.Value.LastRun.HasValue ? t.Value.LastRun.Value.ToString("yyyy-MM-dd HH:mm:ss") : "never")).ToArray();
        }

        private void OnTick(object state)
        {
            DateTime now = DateTime.Now;
            lock (m_tasks)
            {
                foreach (ScheduledTask task in m_tasks.Values)
                {
                    if (task.LastRun.HasValue && task.LastRun.Value.AddSeconds(task.IntervalSeconds) > now)
                        continue;

                    task.LastRun = now;
                    try
                    {
                        using (Process.Start(new ProcessStartInfo(task.FileName, task.Arguments) { UseShellExecute = false }))
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        Error?.Invoke(this, new ServiceErrorEventArgs(ex));
                    }
                }
            }
        }

        public static void WriteInfoToLog(string message)
        {
            Loggers.Default.Write(LogLevel.Info, message);
        }

        public static void WriteErrorToLog(string message)
        {
            Loggers.Default.Write(LogLevel.Error, message);
        }
    }
}
