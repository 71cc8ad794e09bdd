using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Threading.Tasks;

using Allabex.TaskSchedulerService;
using Allabex.WCF.Services;
using Xunit;

// The console server and the service share the endpoint's port: one class, run in order.
public class TaskSchedulerServiceTests
{
    private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
    private static readonly string Exe = Path.Combine(Folder, "TaskSchedulerService.exe");

    private static Process Start(string fileName, string arguments)
    {
        return Process.Start(new ProcessStartInfo(fileName, arguments)
        {
            UseShellExecute = false,
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        });
    }

    // Returns the first line that starts with start, or null when the output ends or stalls first.
    private static string ReadUntil(Process process, string start)
    {
        Task<string> line;
        while ((line = process.StandardOutput.ReadLineAsync()).Wait(30000) && line.Result != null && !line.Result.StartsWith(start))
        {
        }
        return line.IsCompleted ? line.Result : null;
    }

    private static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 100 && !condition(); i++)
            Thread.Sleep(100);
        Assert.True(condition());
    }

    private static string NewFileName()
    {
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    }

    [Fact]
    public void ConsoleServerRunsTheTasksOfItsClients()
    {
        string file = NewFileName();
        using (Process server = Start("mono", Exe + " /console"))
        {
            ReadUntil(server, "Service started on:");
            ITaskSchedulerService client = new ChannelFactory<ITaskSchedulerService>(
                new BasicHttpBinding(), ReadUntil(server, "http://")).CreateChannel();
            client.AddTask("touch", "/bin/touch", file, 60);
            client.AddTask("missing", "/nonexistent/program", "", 60);

            Assert.NotNull(ReadUntil(server, "Error: "));
            WaitFor(() => File.Exists(file));
            Assert.Equal(2, client.GetTasks().Count(task => !task.EndsWith("never")));

            // A second server can't take the port: it prints why, and no address.
            using (Process second = Start("mono", Exe + " -CONSOLE"))
            {
                second.StandardInput.Close();
                string output = second.StandardOutput.ReadToEnd();
                Assert.DoesNotContain("Service started on:", output);
                Assert.Matches(@"\*\s+\S.*\s+Press <Enter> to exit", output);
            }

            server.StandardInput.WriteLine();
            Assert.True(server.WaitForExit(10000));
        }
        File.Delete(file);
    }

    [Fact]
    public void OtherArgumentPrintsUsage()
    {
        using (Process process = Start("mono", Exe + " /help"))
        {
            process.StandardInput.Close();
            Assert.Equal("TaskSchedulerService.exe [/console]", process.StandardOutput.ReadLine());
        }
    }

    [Fact]
    public void ServiceLogsItsStartAndStop()
    {
        string log = Path.Combine(Folder, "TaskSchedulerService.log");
        string lockFile = Path.Combine(Folder, "TaskSchedulerService.lock");
        File.Delete(log);
        Start("mono-service", "-l:" + lockFile + " " + Exe).WaitForExit();
        WaitFor(() => File.Exists(log));
        Assert.Contains("Info Service started on: \"http://localhost:8731/TaskSchedulerService\"", File.ReadAllText(log));

        Start("kill", "-TERM " + File.ReadAllText(lockFile)).WaitForExit();
        WaitFor(() => File.ReadAllText(log).Contains("Info Service stoped."));
    }

    [Fact]
    public void InstallerInstallsTheServiceUnderItsOwnName()
    {
        TaskSchedulerServiceInstaller installer = new TaskSchedulerServiceInstaller();
        ServiceInstaller service = installer.Installers.OfType<ServiceInstaller>().Single();
        Assert.Equal(new TaskSchedulerWindowsService().ServiceName, service.ServiceName);
        Assert.Equal(ServiceStartMode.Automatic, service.StartType);
        Assert.Equal(ServiceAccount.LocalSystem, installer.Installers.OfType<ServiceProcessInstaller>().Single().Account);
    }

    [Fact]
    public void TaskRunsAgainAfterItsIntervalAndNotBefore()
    {
        string file = NewFileName();
        Allabex.WCF.TaskSchedulerService.TaskSchedulerService scheduler = new Allabex.WCF.TaskSchedulerService.TaskSchedulerService();
        scheduler.StartService();
        scheduler.AddTask("touch", "/bin/touch", file, 3);
        WaitFor(() => File.Exists(file));
        File.Delete(file);

        Thread.Sleep(1500);
        Assert.False(File.Exists(file));
        WaitFor(() => File.Exists(file));
        scheduler.StopService();
        File.Delete(file);
    }
}
