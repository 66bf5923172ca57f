// Stand-in for the collector library, which can't be had here: it collects nothing.
using System;
using System.IO;
using System.Reflection;

namespace Milavik.Collecteur
{
    public class StringWriterLog : StringWriter
    {
    }

    public static class ServeurDC
    {
        public static string AssembliesPath { get; set; }

        public static bool Start(StringWriterLog log)
        {
            bool found = Directory.Exists(AssembliesPath);
            Write(log, (found ? "Collector started in " : "Collector folder not found: ") + AssembliesPath);
            return found;
        }

        public static void Stop(StringWriterLog log)
        {
            Write(log, "Collector stopped");
        }

        public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string file = Path.Combine(AssembliesPath, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }

        static void Write(StringWriterLog log, string line)
        {
            Console.WriteLine(line);
            log?.WriteLine(line);
        }
    }
}
