/*
 * Starts the application. It waits up to ten seconds for the local database service to run, checks
 * that the database can be reached, sets the thread culture from the Language setting and sets the
 * thread execution state. It then runs MainForm, unless another instance is found, in which case
 * that instance's window is shown maximized and brought forward. A database timeout or connection
 * failure shows a message and exits before any form is created.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using JalleTec;
using Quavito.DAL;
using System.Runtime.InteropServices;
using System.Configuration;
using System.ServiceProcess;


namespace Quavito.AlleNia
{
    static class Program
    {
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool ShowWindowAsync(IntPtr hwnd, int nCmdShow);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool IsIconic(IntPtr hwnd);

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private extern static IntPtr FindWindow(string lpClassName, string lpWindowName);

        const int SW_SHOWMAXIMIZED = 3;//最大化window

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            // The named Windows service that must be running before the database check.
            ServiceController controller = new ServiceController("MSSQL$SQLEXPRESS");

            try
            {
                // TimeSpan(long) counts 100-ns ticks: 100,000,000 × 100 ns = 10 seconds.
                controller.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(100000000));
            }
            catch (System.ServiceProcess.TimeoutException e)
            {
                ExceptionLog.WriteToLogFile(e);
                string msg = ResourceManager.GetString("AlleNia.MainForm.LoadDB.Message");
                string capiton = ResourceManager.GetString("AlleNia.MainForm.LoadDB.Caption");
                MessageBox.Show(msg, capiton, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            catch (NotImplementedException)
            {
                // Mono has no ServiceController (NotImplementedException): CanConnect below checks the database.
            }


            try
            {
                DataAccess.CanConnect();
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                string msg = ResourceManager.GetString("AlleNia.MainForm.LoadDB.Message");
                string capiton = ResourceManager.GetString("AlleNia.MainForm.LoadDB.Caption");
                MessageBox.Show(msg, capiton, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // A missing Language key, or any value other than the two listed, falls back to
            // English.
            string curLanguage = cfa.AppSettings.Settings["Language"] != null ? cfa.AppSettings.Settings["Language"].Value : null;
            // Matching is case-sensitive, so "english" also takes the default.
            switch (curLanguage)
            {
                case "English":
                    ThreadCulture.SetThreadCulture(System.Threading.Thread.CurrentThread, new System.Globalization.CultureInfo("en"));
                    break;
                case "Chinese":
                    ThreadCulture.SetThreadCulture(System.Threading.Thread.CurrentThread, new System.Globalization.CultureInfo("zh-CHS"));
                    break;
                default:
                    ThreadCulture.SetThreadCulture(System.Threading.Thread.CurrentThread, new System.Globalization.CultureInfo("en"));
                    break;
            }
            WinPowerManagementNativeMethods.SetThreadExecutionState(WinPowerManagementNativeMethods.ES_CONTINUOUS | WinPowerManagementNativeMethods.ES_SYSTEM_REQUIRED);

            // Done after the database checks, so a second launch still waits on the database
            // before handing off.
            Process instance = GetRunningInstance();
            if (instance == null)
            {
                //打开单实例
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            else
            {
                HandleRunningInstance(instance);
            }
        }

        /// <summary>
        /// Returns another running process of this program, or null when none is found.
        /// </summary>
        public static Process GetRunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != current.Id)
                {
                    // Both sides of this test describe the current process. When they match, the
                    // first other process with the same name is returned.
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "") == current.MainModule.FileName)
                    {
                        return process;
                    }
                }
            }
            // Mono names another program's process, and its MainModule, after the runtime (mono-sgen):
            // there a running AlleNia is a process that maps this AlleNia.exe (/proc/<id>/maps; a process
            // may end meanwhile).
            string location = Assembly.GetExecutingAssembly().Location;
            // Unreadable map files, such as a process that has ended or a system without /proc,
            // count as no match.
            return Array.Find(Process.GetProcessesByName("mono-sgen"), p =>
                { try { return p.Id != current.Id && System.IO.File.ReadAllText("/proc/" + p.Id + "/maps").Contains(location); } catch (Exception) { return false; } });
        }

        /// <summary>
        /// With a main window handle, that window is shown maximized and brought forward. Otherwise
        /// the window is searched for by the localized MainForm caption.
        /// </summary>
        public static void HandleRunningInstance(Process instance)
        {
            if (instance.MainWindowHandle.ToInt32() != 0)
            {
                ShowWindowAsync(instance.MainWindowHandle, SW_SHOWMAXIMIZED);

                SetForegroundWindow(instance.MainWindowHandle);
            }
            else
            {
                string FormText = ResourceManager.GetString("AlleNia.MainForm.Caption");
                // FindWindow needs the exact title and returns IntPtr.Zero when no window has it.
                IntPtr wnd = FindWindow(null, FormText);
                ShowWindowAsync(wnd, SW_SHOWMAXIMIZED);

                SetForegroundWindow(wnd);
            }
        }
    }
}
