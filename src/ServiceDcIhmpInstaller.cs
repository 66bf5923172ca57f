/*
 * Describes how the service is registered. Because of RunInstaller(true), install tools create
 * this class. It adds one installer for the service and one for the process account.
 */
using System.Configuration.Install;
using System.ServiceProcess;
using System.ComponentModel;


namespace ServiceDC
{
    [RunInstaller(true)]
    public class ServiceDcIhmpInstaller : Installer
    {
        private ServiceInstaller SdiInstaller;
        private ServiceProcessInstaller SdiProcessInstaller;

        public ServiceDcIhmpInstaller()
        {
            SdiInstaller = new ServiceInstaller();
            SdiInstaller.StartType = ServiceStartMode.Automatic;
            SdiInstaller.ServiceName = "IhmpDataCollector";
            SdiInstaller.DisplayName = "Data collector of IHMP+";
            SdiInstaller.Description = "";
            // The service manager starts Eventlog and RpcSs before this service.
            SdiInstaller.ServicesDependedOn = new string[] { "Eventlog", "RpcSs" };
            Installers.Add(SdiInstaller);

            SdiProcessInstaller = new ServiceProcessInstaller();
            // With ServiceAccount.User and no username or password set, installation asks for
            // account credentials.
            SdiProcessInstaller.Account = ServiceAccount.User;
            Installers.Add(SdiProcessInstaller);
        }
    }
}
