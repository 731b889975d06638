/*
 * Lets the installer utility, which finds both classes through RunInstaller, register the service
 * to run as LocalSystem, start automatically, and show the given display name and description.
 */
using System.ComponentModel;
using System.ServiceProcess;
using System.Configuration.Install;
using System.ServiceModel;

namespace SiteMonitorEnterprise
{
    [RunInstaller(true)]
    public sealed class SMEServiceInstallerProcess : ServiceProcessInstaller
    {
        public SMEServiceInstallerProcess()
        {
            this.Account = ServiceAccount.LocalSystem;
        }
    }

    [RunInstaller(true)]
    public sealed class SMEServiceInstaller : ServiceInstaller
    {
        public SMEServiceInstaller()
        {
            this.Description = "SiteMonitor Enterprise to monitor your websites/hosts";
            this.DisplayName = "SiteMonitor Enterprise";
            // This must equal the ServiceName set in the service's constructor so that the
            // installed entry starts this service.
            this.ServiceName = "SiteMonitorEnterprise";
            this.StartType = ServiceStartMode.Automatic;
            
        }
    }
}
