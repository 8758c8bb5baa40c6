/*
 * Runs during setup to prepare the installed application, in a fixed order inside one try block.
 * It grants file access on the config files and merges each shipped licence-prefixed config into
 * its unprefixed counterpart. It carries chosen settings from the previous executables' config
 * files into the new ones, then restarts the local SQL Server Express instance. Next it attaches,
 * creates or restores, backs up and updates the database, then refreshes print templates. Any
 * exception is written to Setup.log in the application folder, shown in a message box and rethrown
 * so the installer rolls back; the licence date is updated only after the whole sequence succeeds.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Security.AccessControl;
using PublicAction;

namespace ChineseVersionCustomAction
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling discover this class and call its Install,
    /// Uninstall and rollback overrides.
    /// </summary>
    [RunInstaller(true)]
    public class ChineseVersionCustomAction : Installer
    {
        /// <summary>
        /// Captured at the start of Install; both rollback handlers kill it only when their own
        /// process id differs from it, so a rollback in the same process leaves it running.
        /// </summary>
        private Process InstallProcess;

        /// <summary>
        /// Created by InitializeComponent in the constructor and disposed in Dispose.
        /// </summary>
        private IContainer components;

        public ChineseVersionCustomAction()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary savedState)
        {
            // Every path below is built by plain string concatenation, so appDir is expected to
            // end with a path separator.
            string appDir = InstallUtilities.GetAppDirectory(this.Context);
            string appLogFile = appDir + "Setup.log";

            try
            {
                InstallProcess = Process.GetCurrentProcess();
                ExceptionLog.RecordInfo(appLogFile, "Begin install!");

                InstallUtilities.TrySetDirFilesFullControl(appDir + "LabInfosystem", appLogFile);

                // Shipped config copies carry this identifier as a file-name prefix; each prefixed
                // file is merged into the same-named unprefixed file in the same folder.
                string licenceId = "{A9D456A0-8CCA-41D2-A669-69421F3328B7}";
                
                // The Sample, Full and Custom folders each hold one base-information file and one
                // default-config file, giving three source/destination pairs.
                string source_BaseConfig = appDir + "LabInfoSystem\\Config\\Sample\\" + licenceId + ".BaseInforMation.config";
                string source_SysConfig = appDir + "LabInfoSystem\\Config\\Sample\\" + licenceId + ".DefaultConfig.config";

                string cardiology_BaseConfig = appDir + "LabInfoSystem\\Config\\Full\\" + licenceId + ".BaseInforMation.config";
                string cardiology_SysConfig = appDir + "LabInfoSystem\\Config\\Full\\" + licenceId + ".DefaultConfig.config";

                string custom_BaseConfig = appDir + "LabInfoSystem\\Config\\Custom\\" + licenceId + ".BaseInforMation.config";
                string custom_SysConfig = appDir + "LabInfoSystem\\Config\\Custom\\" + licenceId + ".DefaultConfig.config";

                string unified_BaseConfig = appDir + "LabInfoSystem\\Config\\Sample\\BaseInforMation.config";
                string unified_SysConfig = appDir + "LabInfoSystem\\Config\\Sample\\DefaultConfig.config";

                string unified_BaseConfig2 = appDir + "LabInfoSystem\\Config\\Full\\BaseInforMation.config";
                string unified_SysConfig2 = appDir + "LabInfoSystem\\Config\\Full\\DefaultConfig.config";

                string unified_BaseConfig3 = appDir + "LabInfoSystem\\Config\\Custom\\BaseInforMation.config";
                // This path differs from the others only in letter case, which still resolves to
                // the same folder on case-insensitive Windows file systems.
                string unified_SysConfig3 = appDir + "labinfosystem\\Config\\Custom\\DefaultConfig.config";

                // Access is granted on the destination files before the merges below write to
                // them.
                InstallUtilities.TrySetFileFullControl(unified_BaseConfig, appLogFile);
                InstallUtilities.TrySetFileFullControl(unified_SysConfig, appLogFile);
                InstallUtilities.TrySetFileFullControl(unified_BaseConfig2, appLogFile);
                InstallUtilities.TrySetFileFullControl(unified_SysConfig2, appLogFile);
                InstallUtilities.TrySetFileFullControl(unified_BaseConfig3, appLogFile);
                InstallUtilities.TrySetFileFullControl(unified_SysConfig3, appLogFile);
                // The three executables' config files are opened up as well, because two of them
                // are rewritten later in this method.
                InstallUtilities.TrySetFileFullControl(appDir + "LabInfoSystem\\LabInfoSystem.exe.config", appLogFile);
                InstallUtilities.TrySetFileFullControl(appDir + "LabInfoSystem\\AlleNia.exe.config", appLogFile);
                InstallUtilities.TrySetFileFullControl(appDir + "LabInfoSystem\\PeldeRia.exe.config", appLogFile);

                // Sources and destinations pair by folder: Sample with Sample, Full with Full,
                // Custom with Custom.
                InstallUtilities.TryMergeBaseConfigFile(source_BaseConfig, unified_BaseConfig, appLogFile);
                InstallUtilities.TryMergeSysConfigfile(source_SysConfig, unified_SysConfig, appLogFile);
                InstallUtilities.TryMergeBaseConfigFile(cardiology_BaseConfig, unified_BaseConfig2, appLogFile);
                InstallUtilities.TryMergeSysConfigfile(cardiology_SysConfig, unified_SysConfig2, appLogFile);
                InstallUtilities.TryMergeBaseConfigFile(custom_BaseConfig, unified_BaseConfig3, appLogFile);
                InstallUtilities.TryMergeSysConfigfile(custom_SysConfig, unified_SysConfig3, appLogFile);

                //以前的LabInfoSystem.exe的配置文件中包含着绑定配置文件的名字
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the loader from fetching DTDs or external entities
                // referenced by the file.
                doc.XmlResolver = null;
                // The prefixed copy of the main executable's old config is the upgrade source;
                // when it is absent this whole block is skipped.
                string quavitoLabInfoSystemConfigFileName1 = appDir + "LabInfoSystem\\" + licenceId + ".LabInfoSystem.exe.config";
                if (File.Exists(quavitoLabInfoSystemConfigFileName1))
                {
                    ExceptionLog.RecordInfo(appLogFile, "Begin upgrade LabInfoSystem.exe.config...");
                    doc.Load(quavitoLabInfoSystemConfigFileName1);
                    // SelectSingleNode returns null when configuration or appSettings is missing,
                    // so the chained call then throws and the outer catch aborts the install.
                    XmlNodeList sourceNodeList = doc.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
                    string bindingConfigName = null;
                    // The key comparison is case-sensitive; if several entries match, the last one
                    // wins, and the value stays null when none match.
                    foreach (XmlNode node in sourceNodeList)
                    {
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase)
                                && node.Attributes["key"].Value.Equals("ConfigFile"))
                        {
                            bindingConfigName = node.Attributes["value"].Value;
                        }
                    }

                    //写入新的LabInfoSystem.exe配置文件
                    XmlDocument docNew = new XmlDocument();
                    docNew.XmlResolver = null;
                    string newQuavitoLabInfoSystemConfigFileName = appDir + "LabInfoSystem\\LabInfoSystem.exe.config";
                    // The new config installed in the application folder is the target; only its
                    // ConfigFile entries change, and everything else keeps its shipped value.
                    docNew.Load(newQuavitoLabInfoSystemConfigFileName);
                    XmlNodeList destNodeList2 = docNew.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
                    foreach (XmlNode node in destNodeList2)
                    {
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase)
                                && node.Attributes["key"].Value.Equals("ConfigFile"))
                        {
                            node.Attributes["value"].Value = bindingConfigName;
                        }
                    }

                    // The ACL change runs only on NT version 6 or later; elsewhere the file is
                    // saved with its existing permissions.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6) // Mono: no Windows ACLs (WindowsIdentity.User, File.SetAccessControl throw)
                    {
                        ExceptionLog.RecordInfo(appLogFile, "Begin change AccessControl of file " + newQuavitoLabInfoSystemConfigFileName);
                        // Full control for the account running the installer is added before Save
                        // so the rewrite can succeed.
                        SecurityIdentifier sid = WindowsIdentity.GetCurrent().User;
                        FileSystemAccessRule fileSystemAccessRule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow);
                        FileSecurity fileSecurity = File.GetAccessControl(newQuavitoLabInfoSystemConfigFileName);
                        fileSecurity.AddAccessRule(fileSystemAccessRule);
                        File.SetAccessControl(newQuavitoLabInfoSystemConfigFileName, fileSecurity);
                    }

                    ExceptionLog.RecordInfo(appLogFile, "Save file " + newQuavitoLabInfoSystemConfigFileName);
                    docNew.Save(newQuavitoLabInfoSystemConfigFileName);
                }

                //以前MRCom.exe配置文件中包含着用户的设置
                XmlDocument doc2 = new XmlDocument();
                doc2.XmlResolver = null;
                string alleniaConfigFileName1 = appDir + "LabInfoSystem\\" + licenceId + ".AlleNia.exe.config";
                if (File.Exists(alleniaConfigFileName1))
                {
                    ExceptionLog.RecordInfo(appLogFile, "Begin upgrade AlleNia.exe.config");
                    doc2.Load(alleniaConfigFileName1);
                    XmlNodeList alleniaSourceNodeList = doc2.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
                    // Only these two settings carry over from the old file; all other keys keep
                    // the values shipped in the new config.
                    string SameSampleNoSave = null;
                    string DisplayRecvData = null;

                    foreach (XmlNode node in alleniaSourceNodeList)
                    {
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase)
                                && node.Attributes["key"].Value.Equals("SameSampleNoSave"))
                        {
                            SameSampleNoSave = node.Attributes["value"].Value;
                        }
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase)
                            && node.Attributes["key"].Value.Equals("DisplayRecvData"))
                        {
                            DisplayRecvData = node.Attributes["value"].Value;
                        }
                    }

                    //写入新的MRCom.exe配置文件
                    XmlDocument docNew = new XmlDocument();
                    docNew.XmlResolver = null;
                    string newQuavitoAlleNiaConfigFileName = appDir + "LabInfoSystem\\AlleNia.exe.config";
                    docNew.Load(newQuavitoAlleNiaConfigFileName);
                    XmlNodeList destNodeList2 = docNew.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
                    foreach (XmlNode node in destNodeList2)
                    {
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase)
                                && node.Attributes["key"].Value.Equals("SameSampleNoSave"))
                        {
                            node.Attributes["value"].Value = SameSampleNoSave;
                        }
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase)
                            && node.Attributes["key"].Value.Equals("DisplayRecvData"))
                        {
                            node.Attributes["value"].Value = DisplayRecvData;
                        }
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase)
                            && node.Attributes["key"].Value.Equals("Language"))
                        {
                            // Language is always forced to Chinese, whatever the old file held.
                            node.Attributes["value"].Value = "Chinese";
                        }
                    }
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6) // Mono: no Windows ACLs (WindowsIdentity.User, File.SetAccessControl throw)
                    {
                        ExceptionLog.RecordInfo(appLogFile, "Begin change AccessControl of file " + newQuavitoAlleNiaConfigFileName);
                        SecurityIdentifier sid = WindowsIdentity.GetCurrent().User;
                        FileSystemAccessRule fileSystemAccessRule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow);
                        FileSecurity fileSecurity = File.GetAccessControl(newQuavitoAlleNiaConfigFileName);
                        fileSecurity.AddAccessRule(fileSystemAccessRule);
                        File.SetAccessControl(newQuavitoAlleNiaConfigFileName, fileSecurity);
                    }
                    ExceptionLog.RecordInfo(appLogFile, "Save file " + newQuavitoAlleNiaConfigFileName);
                    docNew.Save(newQuavitoAlleNiaConfigFileName);
                }

                string newDBFile = appDir + "Data\\QuavitoLis.mdf";
                string newLogFile = appDir + "Data\\QuavitoLis_log.ldf";
                // MSSQL$SQLEXPRESS is the Windows service name of the SQL Server named instance
                // SQLEXPRESS.
                ServiceController scSqlServer = new ServiceController("MSSQL$SQLEXPRESS");
                try
                {
                    ExceptionLog.RecordInfo(appLogFile, "Enter scSqlServer.WaitForStatus.");
                    // Waits at most 15 seconds (TimeSpan of 0 h, 0 min, 15 s) for the service to
                    // report Running.
                    scSqlServer.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 15));
                }
                catch (System.UnauthorizedAccessException ex)
                {
                    // Access denied is only shown to the user; the install then continues.
                    MessageBox.Show(ex.Message);
                }
                catch (NotImplementedException)
                {
                    // Mono has no ServiceController: the SQL Server (stand-in) is not a Windows service here.
                    scSqlServer = null;
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    string str = "SQL Server Service is not ready.";
                    string caption = "Note";
                    MessageBox.Show(str, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // A timeout aborts the install: the outer catch logs this exception, shows it
                    // again and rethrows it.
                    throw new InstallException(str);
                }

                ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.SetSqlServerAccount.");
                // A service's logon account takes effect at its next start, so the stop/start
                // cycle below follows the account change.
                InstallUtilities.SetSqlServerAccount("LocalSystem");

                ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.StopService.");
                InstallUtilities.StopService("MSSQL$SQLEXPRESS");

                ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.StartService");
                InstallUtilities.StartService("MSSQL$SQLEXPRESS");

                ExceptionLog.RecordInfo(appLogFile, "Begin scSqlServer.WaitForStatus");
                if (scSqlServer != null) scSqlServer.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 15)); // null: Mono has no ServiceController

                ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.AttachQuavitoLisDB");
                // Attaches the shipped data and log files from the Data folder to the instance.
                InstallUtilities.AttachQuavitoLisDB(newDBFile, newLogFile);

                ExceptionLog.RecordInfo(appLogFile, "Begin scSqlServer.WaitForStatus");
                if (scSqlServer != null) scSqlServer.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 15)); // null: Mono has no ServiceController

                try
                {
                    ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.ExecuteSql");
                    // Probe query against the version table; a database error just waits five
                    // seconds so the server can settle, and the install continues either way.
                    InstallUtilities.ExecuteSql("USE [QuavitoLis]  select * from tblVersion");
                }
                catch (DbException)
                {
                    Thread.Sleep(5000);
                }

                // Single quotes are doubled so the path can sit inside N'...' literals, e.g.
                // C:\O'Neil\ becomes C:\O''Neil\.
                string sqlAppDir = appDir.Replace("'", "''");
                string bakFile = "RESTORE DATABASE [QuavitoLis] FROM DISK=N'"+sqlAppDir+"Data\\QuavitoLis.bak' with replace";
                // If the database does not exist, it is created with its files in the Data folder
                // and then restored from the shipped .bak with REPLACE. If it does exist, a full
                // backup is appended (NOINIT) to a new file named with year, month, day and the
                // current tick count. Month and day are not zero-padded, and the tick count
                // follows them in the name.
                string createDB = "IF NOT EXISTS (SELECT name FROM sys.databases WHERE name = N'QuavitoLis') BEGIN CREATE DATABASE [QuavitoLis] ON PRIMARY( NAME = N'QuavitoLis', FILENAME = N'"
                                    + sqlAppDir
                                    + "Data\\QuavitoLis.mdf' , SIZE = 3072KB , FILEGROWTH = 1024KB ) LOG ON( NAME = N'QuavitoLis_log', FILENAME = N'"
                                    + sqlAppDir
                                    + "Data\\QuavitoLis_log.ldf' , SIZE = 1024KB , FILEGROWTH = 10%) "+bakFile + " End "
                                    +"ELSE BEGIN BACKUP DATABASE [QuavitoLis] TO  DISK = N'"
                                    + sqlAppDir
                                    + "Data\\QuavitoLis-"
                                    + DateTime.Today.Year.ToString()
                                    + DateTime.Today.Month.ToString()
                                    + DateTime.Today.Day.ToString()
                                    + "-"
                                    + DateTime.Now.Ticks.ToString()
                                    + ".bak' WITH NOFORMAT, NOINIT,  NAME = N'QuavitoLis-完整 数据库 备份', SKIP, NOREWIND, NOUNLOAD,  STATS = 10 END";
                // Dialog text: the database could not be opened because its file is inaccessible,
                // followed by a question asking whether to delete it and create a new one.
                string fileNotAccessError = "由于文件不可访问，数据库 'QuavitoLis'打开失败。";
                string deletedbQuestion = "删除'QuavitoLis'并创建一个新的数据库?";

                try
                {
                    ExceptionLog.RecordInfo(appLogFile, "Begin Create Or Restore DataBase.");
                    ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.ExecuteSql(createDB)");
                    InstallUtilities.ExecuteSql(createDB);
                    ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.ExecuteSql(QuavitoLisUpdate.sql)");
                    // The update script is loaded by name; an empty result is only logged and is
                    // still passed to ExecuteSql.
                    string updateSql = InstallUtilities.GetSql("QuavitoLisUpdate.sql", appLogFile);
                    if (string.IsNullOrEmpty(updateSql))
                    {
                        ExceptionLog.RecordInfo(appLogFile, "updateSql is null.");
                    }
                    int affectRow = InstallUtilities.ExecuteSql(updateSql, appLogFile);
                    ExceptionLog.RecordInfo(appLogFile, string.Format("End InstallUtilities.ExecuteSql(QuavitoLisUpdate.sql), affectRow is {0}.",affectRow));
                    ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.CreateUser(logfile)");
                    InstallUtilities.CreateUser(appLogFile);
                }
                catch (SqlException ex)
                {
                    // For these two error numbers the user chooses the outcome. Yes drops the
                    // database and reruns createDB, which then takes the create-and-restore branch
                    // because the database no longer exists. That path does not rerun the update
                    // script or CreateUser. No aborts the install.
                    if (ex.Number == 945 || ex.Number == 5120)
                    {
                        DialogResult result = MessageBox.Show(fileNotAccessError + Environment.NewLine + deletedbQuestion, "严重错误", MessageBoxButtons.YesNo);
                        if (DialogResult.Yes == result)
                        {
                            ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.ExecuteSql(drop database [QuavitoLis])");
                            InstallUtilities.ExecuteSql("drop database [QuavitoLis]");
                            ExceptionLog.RecordInfo(appLogFile, "Begin InstallUtilities.ExecuteSql(createDB)");
                            InstallUtilities.ExecuteSql(createDB);
                        }
                        else
                        {
                            throw new InstallException(fileNotAccessError);
                        }
                    }
                    else
                    {
                        // Any other SQL error propagates to the outer catch, which logs it and
                        // rolls back.
                        throw ex;
                    }
                }
                string productOwner = InstallUtilities.GetVersion();
                ExceptionLog.RecordInfo(appLogFile, "current version is :" + productOwner);
                // A version string that is not an integer makes int.Parse throw, which aborts the
                // install through the outer catch.
                int destVersion = int.Parse(productOwner);

                ExceptionLog.RecordInfo(appLogFile, "InstallUtilities.StopService(MSSQL$SQLEXPRESS)");
                // The instance is restarted again after the database changes above.
                InstallUtilities.StopService("MSSQL$SQLEXPRESS");
                ExceptionLog.RecordInfo(appLogFile, "InstallUtilities.StartService(MSSQL$SQLEXPRESS)");
                InstallUtilities.StartService("MSSQL$SQLEXPRESS");

	            //处理isDefault的问题
	            string oldTemplateConfigFile = appDir + "LabInfoSystem\\Config\\Print\\TemplateConfig.xml";
	            string newTemplateConfigFile = appDir + "LabInfoSystem\\Config\\Print\\" + licenceId + ".TemplateConfig.xml";
	            // Only when both template configs exist, the isDefault flags are copied from the
	            // prefixed file into the existing unprefixed one. Rows are matched on indexID
	            // using the first table of each DataSet. A source row with exactly one match
	            // updates that row; rows with zero or several matches are left unchanged.
	            if (File.Exists(newTemplateConfigFile) && File.Exists(oldTemplateConfigFile))
	            {
	                XmlTextReader sourceReader = new XmlTextReader(newTemplateConfigFile);
	                XmlTextReader destReader = new XmlTextReader(oldTemplateConfigFile);
	                sourceReader.XmlResolver = null;
	                destReader.XmlResolver = null;
	                DataSet sourceDS = new DataSet();
	                sourceDS.ReadXml(sourceReader);
	                DataSet destDS = new DataSet();
	                destDS.ReadXml(destReader);

	                DataTable sourceTable = sourceDS.Tables[0];
	                DataTable destTable = destDS.Tables[0];

	                for (int index = 0; index < sourceTable.Rows.Count; index++)
	                {
	                    DataRow[] destRows = destTable.Select("indexID = '" + sourceTable.Rows[index]["indexID"] + "'");
	                    if (1 == destRows.Length)
	                    {
	                        destRows[0]["isDefault"] = sourceTable.Rows[index]["isDefault"];
	                    }
	                }

	                // Both readers are closed before WriteXml, because the destination reader
	                // still holds the file it is about to overwrite.
	                sourceReader.Close();
	                destReader.Close();
	                destDS.WriteXml(oldTemplateConfigFile);
	            }

                //升级模版
                string templateDir = appDir + "LabInfoSystem\\PrintTemplate";
                // An existing template folder with a Version.xml is upgraded in place by the
                // upgrade tool. Otherwise the new templates are copied over, with overwrite
                // enabled.
                if (Directory.Exists(templateDir) && File.Exists(templateDir + "\\Version.xml"))
                {
                    ExceptionLog.RecordInfo(appLogFile, "Begin upgrade print template...");
                    Process pro = new Process();
                    pro.StartInfo.FileName = appDir + "LabInfoSystem\\TemplateUpgrade\\TemplateUpgrade.exe";//可执行文件的名称 
                    pro.StartInfo.WorkingDirectory = appDir + "LabInfoSystem\\TemplateUpgrade";
                    pro.StartInfo.Arguments = "Chinese upgrade";
                    pro.StartInfo.UseShellExecute = false;
                    pro.StartInfo.RedirectStandardInput = true;
                    pro.StartInfo.RedirectStandardOutput = true;
                    pro.StartInfo.RedirectStandardError = true;
                    pro.StartInfo.CreateNoWindow = false;
                    pro.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                    bool result = false;
                    result = pro.Start();
                    if (!result)
                    {
                        MessageBox.Show("pro.Start() error!");
                    }
                    // Asynchronous reads drain the redirected stdout and stderr so the child
                    // cannot block on a full pipe; the output is discarded, and WaitForExit holds
                    // the install until the tool ends.
                    pro.BeginOutputReadLine();
                    pro.BeginErrorReadLine();
                    pro.WaitForExit();
                }
                else
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(appDir + "LabInfoSystem\\TemplateUpgrade\\NewTemplate", templateDir, true);
                }


	            //处理info信息问题
	            string srcInfoPath = appDir + "LabInfosystem\\TemplateUpgrade\\NewTemplate\\Chinese\\info.xls";
	            string destInfoPath = appDir + "LabInfosystem\\PrintTemplate\\Chinese\\info.xls";
	            string srcInfoPathEn = appDir + "LabInfosystem\\TemplateUpgrade\\NewTemplate\\English\\info-en.xls";
	            string destInfoPathEn = appDir + "LabInfosystem\\PrintTemplate\\English\\info-en.xls";
	            ExceptionLog.RecordInfo(appLogFile, "Copy chinese template info file: src :" + srcInfoPath + " dst: " + destInfoPath);
	            // Both info sheets are copied unconditionally and overwritten; a missing source
	            // file or destination folder throws and aborts the install.
	            File.Copy(srcInfoPath, destInfoPath, true);
	            ExceptionLog.RecordInfo(appLogFile, "Copy english template info file: src :" + srcInfoPathEn + " dst: " + destInfoPathEn);
	            File.Copy(srcInfoPathEn, destInfoPathEn, true);



                // Major version 5 and above gives the Users group full control over the entire
                // application folder.
                if (Environment.OSVersion.Version.Major >= 5)
                {
                    ExceptionLog.RecordInfo(appLogFile, "InstallUtilities.AddDirectorySecurity");
                    InstallUtilities.AddDirectorySecurity(appDir, "Users", FileSystemRights.FullControl, AccessControlType.Allow, appLogFile);
                }

                ExceptionLog.RecordInfo(appLogFile, "InstallUtilities.StartService(LisBackUp)");
                // The backup service is started last, and then base.Install runs the base
                // installer's own install steps.
                InstallUtilities.StartService("LisBackUp");
                base.Install(savedState);
            }
            catch (Exception ex)
            {
                // The exception is logged with its stack, shown to the user, and rethrown with
                // throw so the installer rolls back with the original stack trace.
                ExceptionLog.WriteToLogFile(appLogFile, ex);
                MessageBox.Show(ex.Message + ex.StackTrace);
                throw;
            }

            ExceptionLog.RecordInfo(appLogFile, "Update install date");
            // Reached only after the try block completes without an exception.
            LicenceCheckHelper.UpdateLicenceDate();
        }

        //用户修复数据库、升级数据库
        private void Connsql(object sender, EventArgs e)
        {
            // Has an event-handler signature. It runs install.bat from the SQLUpdate folder only
            // when that folder and its Version.xml exist, and blocks until the batch file exits.
            // Output is redirected here but never read.
            string appDir = InstallUtilities.GetAppDirectory(this.Context);

            //升级数据
            string updateDBDir = appDir + "LabInfoSystem\\SQLUpdate";
            if (Directory.Exists(updateDBDir) && File.Exists(updateDBDir + "\\Version.xml"))
            {
                Process pro = new Process();
                pro.StartInfo.FileName = appDir + "LabInfoSystem\\SQLUpdate\\install.bat";//可执行文件的名称 
                pro.StartInfo.WorkingDirectory = appDir + "LabInfoSystem\\SQLUpdate";
                pro.StartInfo.Arguments = "Chinese upgrade";
                pro.StartInfo.UseShellExecute = false;
                pro.StartInfo.RedirectStandardInput = true;
                pro.StartInfo.RedirectStandardOutput = true;
                pro.StartInfo.RedirectStandardError = true;
                pro.StartInfo.CreateNoWindow = false;
                pro.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                bool result = false;
                result = pro.Start();
                if (!result)
                {
                    MessageBox.Show("pro.Start() error!");
                }
                pro.WaitForExit();
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            // Uninstall only stops the running process; failures are shown but not rethrown, so
            // uninstall continues.
            string appDir = InstallUtilities.GetAppDirectory(Context);

            string appLogFile = appDir + "Setup.log";

            try
            {
                ExceptionLog.RecordInfo(appLogFile, "Begin Uninstall.");
                InstallUtilities.KillProcess("AlleNia");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        protected override void OnBeforeRollback(IDictionary savedState)
        {
            string appDir = InstallUtilities.GetAppDirectory(Context);
            string appLogFile = appDir + "Setup.log";
            ExceptionLog.RecordInfo(appLogFile, "Begin BeforeRollback!");
            // Skips the kill when the captured process is this same process, so a rollback never
            // terminates itself.
            if (InstallProcess != null && InstallProcess.Id != Process.GetCurrentProcess().Id)
            {
                InstallProcess.Kill();
            }

            base.OnBeforeRollback(savedState);
        }

        protected override void OnAfterRollback(IDictionary savedState)
        {
            string appDir = InstallUtilities.GetAppDirectory(Context);
            string appLogFile = appDir + "Setup.log";
            ExceptionLog.RecordInfo(appLogFile, "Begin Rollback!");
            // Uses the same same-process guard as OnBeforeRollback before calling the base
            // handler.
            if (null != InstallProcess && InstallProcess.Id != Process.GetCurrentProcess().Id)
            {
                InstallProcess.Kill();
            }

            base.OnAfterRollback(savedState);
        }

        protected override void Dispose(bool disposing)
        {
            // Only the managed components container is released here; the base class then disposes
            // its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
