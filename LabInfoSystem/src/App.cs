/*
 * Starts the lab information client and holds the settings and connections the rest of the program
 * reads through these static fields. A named mutex allows one copy per machine; a second launch
 * brings the running copy's window forward and exits. Startup then follows a fixed order: app
 * settings choose the language and the config folder, SetConfigFileDirectory fixes the file paths,
 * a licence or trial check and a login dialog can each end the program, and the XML configuration
 * and input settings load before the MDI main form runs. The communication object is fetched on a
 * worker thread, and a one-minute timer keeps re-checking the licence while the program runs.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Quavito.RemoteComm;
using JalleTec;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.FunctionLayer.SetManager;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem
{
    /// <summary>
    /// 程序入口
    /// </summary>
    internal static class App
    {
        /// <summary>
        /// Win32 show command that restores a minimized window; it is passed to ShowWindowAsync
        /// when activating the copy that is already running.
        /// </summary>
        private const int SW_RESTORE = 9;

        /// <summary>
        /// Set only while the licence-expiry message box is open, so that a timer tick during the
        /// box does not open a second one.
        /// </summary>
        private static bool tipBoxShowed;
        private static XmlReader reader;
        internal static XmlWriter writer;
        internal static string configFile;
        internal static string InputControlsSetting;
        /// <summary>
        /// configPath, configFile and InputControlsSetting stay unset until SetConfigFileDirectory
        /// runs, so they must not be read before that call in Main.
        /// </summary>
        internal static string configPath;
        internal static DataTable TableSetting;
        /// <summary>
        /// Assigned by NotifyCommThread on a worker thread, so nothing guarantees it is set when
        /// other code reads it; the shutdown call on it in Main is wrapped in a catch-all.
        /// </summary>
        internal static CommObjectComm commRemote;
        internal static UserDetail userDetail;

        private static string lang = string.Empty;
        /// <summary>
        /// Keeps this default instance unless the config file exists and deserializes successfully.
        /// </summary>
        internal static LISConfig config = new LISConfig();
        internal static XmlSerializer ser = new XmlSerializer(typeof(LISConfig));
        internal static DataSet dsxComboBox = new DataSet("DataSource");

        [DllImport("user32.dll", EntryPoint = "ShowWindowAsync", SetLastError = true)]
        private static extern bool ShowWindowAsync(IntPtr hwnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow", SetLastError = true)]
        private static extern bool SetForegroundWindow(IntPtr hwnd);

        [DllImport("user32.dll", EntryPoint = "IsIconic", SetLastError = true)]
        private static extern bool IsIconic(IntPtr hwnd);

        /// <summary>
        /// 应用程序的主入口点
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Registered first, so that exceptions on the UI thread, including those from the
            // dialogs shown during startup, are logged.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            bool createdNew = false;
            // createdNew comes back false when another process already owns this name, which makes
            // this launch the second copy.
            Mutex mutex = new Mutex(false, "{49254D0D-A557-407c-A236-717145D9BB3B}", out createdNew);
            if (!createdNew)
            {
                //程序已运行，激活已有窗口
                Process current = Process.GetCurrentProcess();
                Process[] processes = Process.GetProcessesByName(current.ProcessName);
                foreach (Process process in processes)
                {
                    try
                    {
                        // Matching the executable path as well as the process name keeps a copy
                        // installed in another folder from being activated; MainModule can throw
                        // for a process that has ended or cannot be read, and that process is
                        // skipped.
                        if (process.Id != current.Id && !process.HasExited && current.MainModule.FileName == process.MainModule.FileName)
                        {
                            IntPtr handle = process.MainWindowHandle;
                            if (IsIconic(handle))
                            {
                                ShowWindowAsync(handle, SW_RESTORE);
                            }
                            else
                            {
                                SetForegroundWindow(handle);
                            }
                            break;
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    catch (Win32Exception)
                    {
                    }
                }
                mutex.Close();
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Configuration appConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Any value other than "Chinese", including "English", selects the English culture and
            // print templates.
            string language = appConfig.AppSettings.Settings["Language"].Value;
            lang = language;

            //设置界面语言
            switch (language)
            {
                case "Chinese":
                    ThreadCulture.SetThreadCulture(Thread.CurrentThread, new CultureInfo("zh-CHS"));
                    MainPrint.SetTemplateLanguage("Chinese");
                    break;
                case "English":
                default:
                    ThreadCulture.SetThreadCulture(Thread.CurrentThread, new CultureInfo("en"));
                    MainPrint.SetTemplateLanguage("English");
                    break;
            }

            //配置文件目录
            string folder = "Custom";
            // Any other value keeps "Custom"; for example, "Full" gives the folder Config\Full
            // under the startup path.
            switch (appConfig.AppSettings.Settings["ConfigFile"].Value)
            {
                case "Sample":
                    folder = "Sample";
                    break;
                case "Full":
                    folder = "Full";
                    break;
            }

            SetConfigFileDirectory(folder);
            LicenceCheckHelper.UpdateLastRunDate();
            // An unregistered copy gets the registration dialog (both installers record the date
            // the trial counts from): its trial button goes on while trial days remain; once they
            // are used up only registering continues, anything else ends the program.
            if (!LicenceCheckHelper.Isregisterd())
            {
                RegForm regForm = new RegForm();
                int trialDays = LicenceCheckHelper.GetTrialDates();
                // For example, 5 remaining days enables the trial button and shows 5; 0 or a
                // negative count disables it.
                regForm.IsinexpDate = trialDays > 0;
                regForm.ExpDateRemind = trialDays;
                if (DialogResult.OK != regForm.ShowDialog())
                {
                    return;
                }
            }
            // The communication program is started and the lab service is registered before the
            // worker thread tries to connect to it.
            StartAlleNia();
            SetLabCommObject();
            GetCommRemoteObject();
            try
            {
                // A failed cleanup of temporary pictures is only logged and never stops startup.
                ClearPicResultDirectory();
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
            UnitConvert.InitUnitSource();

            Logion.Logoin login = new Logion.Logoin();
            if (DialogResult.OK != login.ShowDialog())
            {
                return;
            }

            PrintIDInfo.InitID();
            MainPrint.ReadyPrint();

            //读取配置
            try
            {
                try
                {
                    // Creating the folder first gives later saves of the configuration somewhere
                    // to write, even when no config file exists yet.
                    if (!Directory.Exists(configPath))
                    {
                        Directory.CreateDirectory(configPath);
                    }
                    // InvalidOperationException, which XmlSerializer raises for malformed content,
                    // is ignored silently; other errors are logged, and in both cases config keeps
                    // its default.
                    if (File.Exists(configFile))
                    {
                        reader = XmlReader.Create(configFile);
                        config = ser.Deserialize(reader) as LISConfig;
                    }
                }
                catch (InvalidOperationException)
                {
                }
                catch (Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            // If the saved input settings cannot be read, the values from InitOrgValues are used
            // instead; AcceptChanges then marks every row unchanged, so later change tracking
            // starts from the loaded state.
            SystemSetting.InitSettings(ref TableSetting);
            try
            {
                TableSetting.ReadXml(InputControlsSetting);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                SystemSetting.InitOrgValues(TableSetting);
            }
            TableSetting.AcceptChanges();

            PrintSetInfo.InitPrintTemplateInfo();
            PrintSetInfo.LoadDefaultPrinterInfo();
            PrintSetInfo.InitColorInfo();

            // This Windows Forms timer ticks on the UI thread once a minute, which lets the tick
            // handler show a message box and call Application.Exit directly.
            System.Windows.Forms.Timer licenceTimer = new System.Windows.Forms.Timer();
            licenceTimer.Interval = 60000;
            licenceTimer.Tick += new EventHandler(OnLicenceTimerTick);
            licenceTimer.Start();

            // Blocks until the main form closes; the cleanup below runs only after that.
            Application.Run(new MDIParent());

            mutex.Close();
            MainPrint.EndPrint();
            try
            {
                // Reports this client as gone; any failure, including commRemote never having been
                // set, is ignored.
                commRemote.SetMessage(false);
            }
            catch
            {
            }
            LicenceCheckHelper.UpdateLastRunDate();
        }

        private static void OnLicenceTimerTick(object sender, EventArgs e)
        {
            LicenceCheckHelper.UpdateLastRunDate();
            // The forced close applies only when the language is not English, the copy is
            // unregistered and the trial days have reached zero or below.
            if (!tipBoxShowed && "English" != lang && !LicenceCheckHelper.Isregisterd() && LicenceCheckHelper.GetTrialDates() <= 0)
            {
                tipBoxShowed = true;
                MessageBox.Show(ResourceManager.GetString("RegForm.Unregisterd.Closeing"), ResourceManager.GetString("BatchProcessDialog.Hint.HeaderText"));
                tipBoxShowed = false;
                Application.Exit();
            }
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // SQL errors are shown to the user as well as logged; every other exception is only
            // logged.
            if (e.Exception.GetType() == typeof(SqlException))
            {
                MessageBox.Show(e.Exception.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            ExceptionLog.WriteToLogFile(e.Exception);
        }

        /// <summary>
        /// 启动通讯程序
        /// </summary>
        private static void StartAlleNia()
        {
            try
            {
                // Path.Combine: Mono takes the folder of a path joined with '\' for the parent folder and
                // looks for AlleNia's assemblies there.
                string fileName = Path.Combine(Application.StartupPath, "AlleNia.exe");
                Process[] processes = Process.GetProcessesByName("AlleNia");
                bool needStart = true;
                // needStart becomes false if any process with this name runs the executable from
                // the startup folder.
                foreach (Process process in processes)
                {
                    if (process.MainModule.FileName == fileName)
                    {
                        needStart = false;
                    }
                }
                // Mono names another program's process, and its MainModule, after the runtime (mono-sgen):
                // there the running AlleNia is the process that maps this AlleNia.exe (/proc/<id>/maps; a
                // process may end meanwhile).
                needStart = needStart && !Array.Exists(Process.GetProcessesByName("mono-sgen"), p =>
                    { try { return File.ReadAllText("/proc/" + p.Id + "/maps").Contains(fileName); } catch (Exception) { return false; } });
                if (needStart)
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = fileName;
                    // UseShellExecute starts the program as a separate process that does not share
                    // this program's console or streams.
                    startInfo.UseShellExecute = true;
                    Process.Start(startInfo);
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
        }

        public static void SetConfigFileDirectory(string folder)
        {
            string startupPath = Application.StartupPath;
            // Built with backslashes: with folder "Sample", configFile becomes
            // StartupPath\Config\Sample\DefaultConfig.config.
            configPath = startupPath + "\\Config\\" + folder;
            configFile = configPath + "\\DefaultConfig.config";
            InputControlsSetting = configPath + "\\BaseInforMation.config";
        }

        /// <summary>
        /// 清空临时图片目录
        /// </summary>
        private static void ClearPicResultDirectory()
        {
            string directory = Application.StartupPath + "\\TemPic\\";
            if (Directory.Exists(directory))
            {
                // Only files at the top level are deleted; the first file that cannot be deleted
                // is logged and ends the loop, so the files after it stay.
                string[] files = Directory.GetFiles(directory);
                foreach (string file in files)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        ExceptionLog.WriteToLogFile(ex);
                        break;
                    }
                }
            }
        }

        private static void SetLabCommObject()
        {
            try
            {
                // A failed registration is only logged, and startup continues without it.
                RemoteInterface.SetServiceLab();
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
        }

        private static void GetCommRemoteObject()
        {
            // A new Thread is a foreground thread by default, so the process does not end until
            // this connection attempt returns.
            Thread thread = new Thread(new ThreadStart(NotifyCommThread));
            thread.Start();
        }

        private static void NotifyCommThread()
        {
            try
            {
                // Always connects to the communication program on the local machine;
                // SetMessage(true) here is matched by SetMessage(false) at shutdown.
                string host = "127.0.0.1";
                commRemote = RemoteInterface.GetCommObjComm(ref host);
                commRemote.SetMessage(true);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }
        }
    }
}
