// Stand-in for Windows Installer as the host of the installers' custom actions (ChineseVersionCustomAction.dll,
// EnglishVersionCustomAction.dll). As Windows Installer does, it loads the custom-action assembly in an application
// domain of its own whose base is the assembly's folder (so PublicAction.dll and its config come from the installed
// program's folder), creates each [RunInstaller(true)] Installer in it, sets its Context as the setup passes it
// (/targetdir=<the installation folder>) and calls Install or Uninstall.
// Mono's installutil.exe cannot do this: it never sets Installer.Context and runs Install() for /u.
// Usage: mono InstallerHost.exe <custom action .dll> <target folder> [/u]
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

namespace InstallerHost
{
    public class Program : MarshalByRefObject
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: InstallerHost.exe <custom action .dll> <target folder> [/u]");
                return 2;
            }
            string assemblyFile = Path.GetFullPath(args[0]);
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = Path.GetDirectoryName(assemblyFile);
            AppDomain domain = AppDomain.CreateDomain("CustomAction", null, setup);
            Program runner = (Program)domain.CreateInstanceFromAndUnwrap(typeof(Program).Assembly.Location, typeof(Program).FullName);
            runner.Run(assemblyFile, Path.GetFullPath(args[1]) + Path.DirectorySeparatorChar, args.Length > 2 && args[2] == "/u");
            AppDomain.Unload(domain);
            return 0;
        }

        public void Run(string assemblyFile, string targetDir, bool uninstall)
        {
            Assembly assembly = Assembly.LoadFrom(assemblyFile);
            foreach (Type type in assembly.GetTypes())
            {
                RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (run == null || !run.RunInstaller || !typeof(Installer).IsAssignableFrom(type))
                {
                    continue;
                }
                using (Installer installer = (Installer)Activator.CreateInstance(type))
                {
                    installer.Context = new InstallContext(targetDir + "InstallerHost.log", new string[] { "/targetdir=" + targetDir });
                    Console.WriteLine((uninstall ? "Uninstall " : "Install ") + type.FullName + " to " + targetDir);
                    if (uninstall)
                    {
                        installer.Uninstall(null);
                    }
                    else
                    {
                        installer.Install(new Hashtable());
                    }
                }
            }
        }
    }
}
