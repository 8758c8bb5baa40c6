/*
 * Keeps one copy of the program running: a named mutex shows whether another copy holds it, and if
 * so that copy's window is restored or brought to the front and this one exits. Otherwise the UI
 * culture is set from the Language app setting and the main form runs, with the mutex held until
 * it closes. ResourceManager passes string lookups to one shared file-based manager.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Configuration;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using Quavito.DbOperation;


namespace PeldeRia
{
    /// <summary>
    /// Class To get String
    /// </summary>
    internal sealed class ResourceManager
    {
        /// <summary>
        /// Created once when the type is first used, so every GetString call reads through this
        /// same instance.
        /// </summary>
        private static FileBaseResourceManager _ResourceManager = new FileBaseResourceManager("PeldeRia", "./MultiLanguage");
        public static string GetString(string name)
        {
            return _ResourceManager.GetString(name);
        }
    }
 
    static class Program
    {

        #region Start Process
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool ShowWindowAsync(IntPtr hwnd, int nCmdShow);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(IntPtr hwnd);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool IsIconic(IntPtr hwnd);

        #endregion Start Process


        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool aIsOpen = false;
            // aIsOpen comes back true only if this call created the mutex; false means another
            // process already holds that name.
            Mutex sMutex = new Mutex(false, "{49254D0D-A557-407c-A235-112845D9BB3B}", out aIsOpen);//定义一个互斥的mutex，保证此程序的一个运行实例。

            if (!aIsOpen)
            {
                sMutex.Close();
                Process aProcess = Process.GetCurrentProcess();
                String sProcessName = aProcess.ProcessName;
                Process[] aProcessArr = Process.GetProcessesByName(sProcessName);
                foreach (Process sProcess in aProcessArr)
                {
                    if (sProcess.Id != aProcess.Id)
                    {
                        // Slashes are turned into backslashes so the path can match
                        // MainModule.FileName; a process with the same name but started from
                        // another file is skipped.
                        if (Assembly.GetExecutingAssembly().Location.Replace('/', '\\') ==
                            sProcess.MainModule.FileName)
                        {
                            IntPtr hWnd = sProcess.MainWindowHandle;
                            if (IsIconic(hWnd))
                            {
                                // A minimized window is restored (9); one that is not minimized is
                                // only brought to the front.
                                ShowWindowAsync(hWnd, 9);
                            }
                            else
                            {
                                SetForegroundWindow(hWnd);
                            }

                            break;
                        }
                    }
                }
                return;
            }

            //set Multi-Language
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // A missing Language key gives null, so, like any value other than "English", it
            // selects Chinese.
            switch (config.AppSettings.Settings["Language"] != null ? config.AppSettings.Settings["Language"].Value : null)
            {
                case "English":
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                    break;
                case "Chinese":
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                    break;
                default:
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CHS");
                    break;
            }
            //end of Multi-Language

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
           
            // The mutex stays open for all of Application.Run, so copies started meanwhile find it
            // held.
            sMutex.Close();
        }

        
    }
}
