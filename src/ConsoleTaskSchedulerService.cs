using System;
using System.ServiceModel;

using Allabex.WCF.TaskSchedulerService;
using Allabex.Core;
using Allabex.Core.Logging;
using Allabex.Core.Configuration;
using Allabex.WCF.Common;

namespace Allabex.TaskSchedulerService
{
    public class ConsoleTaskSchedulerService
    {
        private static WCF.TaskSchedulerService.TaskSchedulerService m_service = null;
        private static ServiceHost m_serviceHost = null;

        public static void Run()
        {
            try
            {
                // Unlike the Windows service, any failure here, including during setup, is caught
                // below and shown on the console.
                TaskSchedulerServiceMixin.InitTaskSchedulerService();

                m_service = new WCF.TaskSchedulerService.TaskSchedulerService();
                m_service.StartService();
                m_serviceHost = new ServiceHost(m_service);

                Console.WriteLine();
                Console.WriteLine("**************************************************");
                Console.WriteLine(string.Format("{0} ({1})", m_service.Description, m_service.Brief));
                Console.WriteLine("**************************************************");
                Console.WriteLine();

                // Handlers are attached before Open so the Opened event, which prints the address,
                // is not missed.
                m_serviceHost.Opened += OnHostOpened;
                m_serviceHost.Closed += OnHostClosed;
                m_service.Error += OnError;
                m_serviceHost.Open();

                Console.WriteLine("\nPress <Enter> to exit.\n");
                // The host stays open until Enter is pressed; returning then ends the process
                // without closing host or scheduler explicitly.
                Console.ReadLine();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.GetExceptionMessage());
                Console.WriteLine("\nPress <Enter> to exit.\n");
                // Waits so the error stays readable before the window closes.
                Console.ReadLine();
            }
        }

        private static void OnHostOpened(object sender, EventArgs e)
        {
            Console.WriteLine(string.Format("Service started on:\n{0}\n", m_service.Address(m_serviceHost)));
        }

        private static void OnHostClosed(object sender, EventArgs e)
        {
            Console.WriteLine("Service stoped.\n");
        }

        private static void OnError(object sender, ServiceErrorEventArgs args)
        {
            Console.WriteLine(string.Format("Error: {0}\n", args.Exception.GetExceptionMessage()));
        }
    }
}
