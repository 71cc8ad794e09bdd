namespace Allabex.WCF.TaskSchedulerService
{
    public static class Constants
    {
        public const string ServiceName = "TaskSchedulerService";
        public const string ServiceDisplayName = "Task Scheduler Service";
        public const string ServiceDescription = "Runs programs at set intervals for its clients.";
    }
}
