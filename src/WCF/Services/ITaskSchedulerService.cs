using System.ServiceModel;

namespace Allabex.WCF.Services
{
    [ServiceContract]
    public interface ITaskSchedulerService
    {
        /// <summary>
        /// Adds a task, or replaces the one of that name: its program runs on the next tick and
        /// again every intervalSeconds.
        /// </summary>
        [OperationContract]
        void AddTask(string name, string fileName, string arguments, int intervalSeconds);

        /// <summary>
        /// One line a task: its name, its command, its interval and when it last ran.
        /// </summary>
        [OperationContract]
        string[] GetTasks();
    }
}
