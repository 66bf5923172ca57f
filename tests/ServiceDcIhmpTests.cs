/*
 * Runs the service's non-public handlers by reflection and reads its private log, checking the
 * start, stop and shutdown messages, the entry point's assembly lookup, and the installer
 * settings. The tests share the static ServeurDC.AssembliesPath folder, which each test creates or
 * deletes before acting.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.ServiceProcess;
using Milavik.Collecteur;
using Xunit;

namespace ServiceDC.Tests
{
    public class ServiceDcIhmpTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh service and log.
        /// </summary>
        readonly ServiceDcIhmp m_service = new ServiceDcIhmp();

        // Calls a handler by reflection, as the service host does, and returns the service's log.
        string Call(string method, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(ServiceDcIhmp).GetMethod(method, flags).Invoke(m_service, args);
            // The log is read after the handler returns; ToString gives all the text written to
            // it.
            return typeof(ServiceDcIhmp).GetField("m_log", flags).GetValue(m_service).ToString();
        }

        [Fact]
        public void StartThenStopRunsTheCollector()
        {
            Directory.CreateDirectory(ServeurDC.AssembliesPath);
            // The cast makes the empty array the single argument instead of being spread as the
            // params array.
            Assert.Contains("started", Call("OnStart", (object)new string[0]));
            Assert.EndsWith("stopped" + Environment.NewLine, Call("OnStop"));
        }

        [Fact]
        public void StartWithoutFolderStopsTheService()
        {
            // With no folder, the stub's Start reports "not found" and returns false.
            if (Directory.Exists(ServeurDC.AssembliesPath))
                Directory.Delete(ServeurDC.AssembliesPath, true);
            string log = Call("OnStart", (object)new string[0]);
            Assert.Contains("not found", log);
            Assert.EndsWith("stopped" + Environment.NewLine, log);
        }

        [Fact]
        public void ShutdownStopsTheCollectorWithoutLog()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Shutdown is expected to write only to the console, so the console is captured here.
            Console.SetOut(output);
            Assert.Equal("", Call("OnShutdown"));
            Console.SetOut(console);
            Assert.Contains("stopped", output.ToString());
        }

        [Fact]
        public void MainResolvesCollectorAssembliesFromTheFolder()
        {
            Directory.CreateDirectory(ServeurDC.AssembliesPath);
            // This writes Collected.dll into the folder without loading it, so Assembly.Load below
            // must resolve it through a registered handler.
            AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("Collected"), AssemblyBuilderAccess.Save, ServeurDC.AssembliesPath).Save("Collected.dll");
            typeof(ServiceDcIhmp).Assembly.EntryPoint.Invoke(null, null);
            // A location inside the folder shows the resolver loaded the file from AssembliesPath.
            Assert.Equal(Path.GetFullPath(ServeurDC.AssembliesPath + "/Collected.dll"), Assembly.Load("Collected").Location);
        }

        [Fact]
        public void InstallerRegistersTheService()
        {
            // RunInstaller(true) lets installation tools find and run this installer.
            Assert.True(typeof(ServiceDcIhmpInstaller).GetCustomAttribute<RunInstallerAttribute>().RunInstaller);
            var installers = new ServiceDcIhmpInstaller().Installers;
            var service = installers.OfType<ServiceInstaller>().Single();
            Assert.Equal("IhmpDataCollector", service.ServiceName);
            Assert.Equal(ServiceStartMode.Automatic, service.StartType);
            // These dependencies make Windows start the event log and RPC services first.
            Assert.Equal(new[] { "Eventlog", "RpcSs" }, service.ServicesDependedOn);
            Assert.Equal(ServiceAccount.User, installers.OfType<ServiceProcessInstaller>().Single().Account);
        }
    }
}
