// Stand-in for GaldelioUpdateAgent.exe, the update agent, another program of the product that is not
// in this project. It does only what the installer asks of it: -install registers the service
// GaldelioUpdateAgent, stopped, with the service-manager stand-in (stubs/ServiceController.cs),
// -remove unregisters it, and -resetwsusaddr only says so, as the Windows Update settings that it
// resets do not exist here.
using System;
using System.IO;

namespace GaldelioUpdateAgent
{
    class Program
    {
        static int Main(string[] args)
        {
            string services = Path.Combine(Environment.GetEnvironmentVariable("windir"), "Services");
            string service = Path.Combine(services, "GaldelioUpdateAgent");
            switch (args.Length == 1 ? args[0] : "")
            {
                case "-install":
                    Directory.CreateDirectory(services);
                    File.WriteAllText(service, "Stopped");
                    Console.WriteLine("service GaldelioUpdateAgent installed");
                    return 0;
                case "-remove":
                    File.Delete(service);
                    Console.WriteLine("service GaldelioUpdateAgent removed");
                    return 0;
                case "-resetwsusaddr":
                    Console.WriteLine("update server address reset");
                    return 0;
                default:
                    Console.Error.WriteLine("usage: GaldelioUpdateAgent -install | -remove | -resetwsusaddr");
                    return 1;
            }
        }
    }
}
