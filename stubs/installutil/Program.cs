// Stand-in for installutil.exe, and for an MSI's custom action that hands targetdir to the installer:
// Mono's installutil takes no /targetdir, leaves Context null, and Mono's Installer.Install raises no
// events. Usage: installutil [/u] /targetdir=DIR ASSEMBLY
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.Reflection;

namespace InstallUtil
{
    class Program
    {
        static int Main(string[] args)
        {
            bool uninstall = args.Contains("/u");
            string[] parameters = args.Where(arg => arg.StartsWith("/") && arg != "/u").ToArray();
            try
            {
                foreach (Type type in Assembly.LoadFrom(args.Last()).GetTypes())
                {
                    RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                    if (run == null || !run.RunInstaller || !typeof(Installer).IsAssignableFrom(type))
                    {
                        continue;
                    }
                    Installer installer = (Installer)Activator.CreateInstance(type);
                    // Mono's InstallContext leaves the command line's parameters out, so they are put in here.
                    installer.Context = new InstallContext();
                    foreach (string parameter in parameters)
                    {
                        string[] pair = parameter.Substring(1).Split(new[] { '=' }, 2);
                        installer.Context.Parameters[pair[0]] = pair.Length == 2 ? pair[1] : "true";
                    }
                    // As Windows' Installer.Install and Uninstall do, around the work of the installer's own.
                    Raise(installer, uninstall ? "OnBeforeUninstall" : "OnBeforeInstall");
                    Raise(installer, uninstall ? "OnAfterUninstall" : "OnAfterInstall");
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
                return 1;
            }
        }

        static void Raise(Installer installer, string handler)
        {
            typeof(Installer).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(installer, new object[] { new Hashtable() });
        }
    }
}
