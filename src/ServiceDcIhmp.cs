/*
 * Runs the data-collection server as a Windows service. The entry point registers an assembly
 * resolver and then runs a single service instance, whose start, stop and shutdown callbacks pass
 * control to the static ServeurDC. Exceptions in start and stop are written to one shared
 * in-memory log, and a failed start makes the service stop itself.
 */
using System;
using System.ServiceProcess;
using Milavik.Collecteur;

namespace ServiceDC
{
    public partial class ServiceDcIhmp : ServiceBase
    {        
        StringWriterLog m_log = new StringWriterLog();

        public ServiceDcIhmp()
        {
            InitializeComponent();
            // The path is set in the constructor, so it is in place before OnStart calls
            // ServeurDC.Start.
            ServeurDC.AssembliesPath = "c:\\Ihmp\\Assemblies\\Serveur\\";
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // A false result and an exception both lead to Stop, so the service never stays
                // running with the server down.
                if (!ServeurDC.Start(m_log))
                {
                    Stop();
                }
            }
            catch(Exception ex)
            {
                m_log.WriteLine(ex.Message);
                Stop();
            }
        }

        protected override void OnStop()
        {
            try
            {
                ServeurDC.Stop(m_log);
                // This runs only if ServeurDC.Stop returns without throwing.
                Win32Application.Win32.ExitWindowsEx(16, 262144);
            }
            catch (Exception ex)
            {
                m_log.WriteLine(ex.Message);
            }
        }

        protected override void OnShutdown()
        {
            // Unlike OnStop, shutdown passes no log and catches nothing.
            ServeurDC.Stop(null);
        }
    }
    internal static class Program
    {
        private static void Main()
        {
            // The handler is registered before the service is constructed, so it also covers
            // assemblies that are loaded while the service starts.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ServeurDC.CurrentDomain_AssemblyResolve);
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new ServiceDcIhmp() 
			};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
