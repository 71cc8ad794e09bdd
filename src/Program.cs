using System;
using System.ServiceProcess;
using System.Configuration.Install;


namespace Allabex.TaskSchedulerService
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // No arguments means the service control manager launched the process; any other first
            // argument prints usage.
            if (args.Length > 0)
            {
                // The switch is case-insensitive, so "/Console" and "-CONSOLE" also select console
                // mode.
                switch (args[0].ToLower())
                {
                    case "/console":
                    case "-console":
                        {
                            RunAsConsoleServer();
                            return;
                        }
                    default:
                        {
                            Console.WriteLine("TaskSchedulerService.exe [/console]");
                            // Waits for Enter so the usage line stays visible in a newly opened
                            // window.
                            Console.ReadLine();
                            return;
                        }
                }
            }
            else
                RunAsWindowsService();
        }

        private static void RunAsConsoleServer()
        {
            ConsoleTaskSchedulerService.Run();
        }

        private static void RunAsWindowsService()
        {
            ServiceBase[] ServicesToRun = new ServiceBase[] { new TaskSchedulerWindowsService() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
