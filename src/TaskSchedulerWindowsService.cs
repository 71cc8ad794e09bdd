using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceProcess;


using Allabex.WCF.Services;
using Allabex.WCF.TaskSchedulerService;

using Allabex.Core;
using Allabex.Core.Configuration;
using Allabex.Core.Logging;
using Allabex.WCF.Common;

namespace Allabex.TaskSchedulerService
{
    public class TaskSchedulerWindowsService : ServiceBase
    {
        private IContainer components = null;
        private static WCF.TaskSchedulerService.TaskSchedulerService m_service = null;
        private static ServiceHost m_serviceHost = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            // 
            // TaskSchedulerWindowsService
            // 
            AutoLog = false;
            CanPauseAndContinue = true;
            CanShutdown = true;
        }

        public TaskSchedulerWindowsService()
        {
            this.InitializeComponent();
            this.ServiceName = Constants.ServiceName;
            // These override the values set just above, so pause, continue and shutdown
            // notifications are never offered.
            this.CanPauseAndContinue = false;
            this.CanShutdown = false;

            // Runs when the process starts, before OnStart; a failure here stops the process
            // before the control manager sees the service start.
            TaskSchedulerServiceMixin.InitTaskSchedulerService();

            m_service = new WCF.TaskSchedulerService.TaskSchedulerService();
            m_service.Error += OnError;
            // The host is bound to this single service instance.
            m_serviceHost = new ServiceHost(m_service);
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // The scheduler starts before the endpoint opens, so no client call reaches a
                // stopped scheduler.
                m_service.StartService();
                m_serviceHost.Open();
                WriteInfoToLog(string.Format("Service started on: \"{0}\"", m_service.Address(m_serviceHost)));
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.GetExceptionMessage());
                // Rethrowing reports the failed start to the control manager instead of leaving a
                // running service with no endpoint.
                throw;
            }
        }

        protected override void OnStop()
        {
            try
            {
                // Shutdown runs in the same order as start: the scheduler stops first, then the
                // endpoint closes.
                m_service.StopService();
                m_serviceHost.Close();
                WriteInfoToLog("Service stoped.");
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.GetExceptionMessage());
                throw;
            }
        }

        private void OnError(object sender, ServiceErrorEventArgs args)
        {
            WriteErrorToLog(args.Exception.GetExceptionMessage());
        }

        private void WriteInfoToLog(string message)
        {
            Allabex.WCF.TaskSchedulerService.TaskSchedulerService.WriteInfoToLog(message);
        }

        private void WriteErrorToLog(string message)
        {
            Allabex.WCF.TaskSchedulerService.TaskSchedulerService.WriteErrorToLog(message);
        }
    }
}
