using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

using Allabex.WCF.TaskSchedulerService;

namespace Allabex.TaskSchedulerService
{
    /// <summary>
    /// InstallUtil finds this installer through the attribute; the service runs as LocalSystem, so
    /// no credentials are stored, and it starts automatically at boot.
    /// </summary>
    [RunInstaller(true)]
    public class TaskSchedulerServiceInstaller : Installer
    {
        private IContainer components = null;
        private ServiceProcessInstaller processInstaller;
        private ServiceInstaller serviceInstaller;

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
            this.processInstaller = new ServiceProcessInstaller();
            this.serviceInstaller = new ServiceInstaller();
            this.processInstaller.Account = ServiceAccount.LocalSystem;
            this.processInstaller.Password = null;
            this.processInstaller.Username = null;
            this.serviceInstaller.StartType = ServiceStartMode.Automatic;
            this.Installers.AddRange(
                    new Installer[] {
                      this.processInstaller,
                      this.serviceInstaller
                    }
            );
        }

        public TaskSchedulerServiceInstaller()
        {
            this.InitializeComponent();
            // Must match the ServiceName set on the service at run time, or the control manager
            // cannot start the installed service.
            this.serviceInstaller.ServiceName = Constants.ServiceName;
            this.serviceInstaller.DisplayName = Constants.ServiceDisplayName;
            this.serviceInstaller.Description = Constants.ServiceDescription;
        }
    }
}
