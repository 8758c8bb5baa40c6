/*
 * Runs as a setup custom action that upgrades an installed application to its English build and
 * keeps the settings the user already had. Install first opens up file permissions. It merges the
 * settings in config files whose names carry the module prefix into the freshly installed
 * plain-named files. It then prepares the local SQL Server Express instance, attaches the
 * database, and either creates and restores it or backs it up before an update script runs. Print
 * templates are then upgraded or copied, and the Users group gets full control of the app
 * directory. Uninstall and the rollback hooks only log and stop processes, and the rollback hooks
 * use the process handle that Install saved.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration.Install;
using System.Xml;
using System.IO;
using System.ServiceProcess;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.ComponentModel;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Security;

namespace EnglishVersionCustomAction
{
    /// <summary>
    /// RunInstaller(true) lets installer tooling find this class and call its Install, Uninstall
    /// and rollback overrides.
    /// </summary>
    [RunInstaller(true)]
    public class EnglishVersionCustomAction : Installer
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set to the current process when Install starts; the rollback hooks compare its Id with
        /// the process they run in.
        /// </summary>
        private System.Diagnostics.Process InstallProcess;
        protected override void Dispose(bool disposing)
        {
            // The components container is created in InitializeComponent, so it is disposed only
            // on an explicit Dispose call and only if it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public EnglishVersionCustomAction()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Steps run in a fixed order: permissions, config merges, SQL Server service preparation,
        /// database attach and create-or-backup, version read, template work, directory ACL, backup
        /// service start. Any exception ends the sequence at the outer catch, which rethrows, so
        /// the licence update at the end runs only after a fully successful pass.
        /// </summary>
        override public void Install(IDictionary savedState)
        {
            // Every path below is built by plain concatenation onto this value, so it is expected
            // to end with a directory separator; "Setup.log" is appended the same way.
            string appDirectory = PublicAction.InstallUtilities.GetAppDirectory(Context);
            string logFileName = appDirectory + "Setup.log";
            try
            {
                this.InstallProcess = System.Diagnostics.Process.GetCurrentProcess();
                PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin install!");

                // Permissions on the whole application folder are set before any file in it is
                // read or rewritten.
                PublicAction.InstallUtilities.TrySetDirFilesFullControl(appDirectory + "LabInfosystem", logFileName);

                // Files named with this prefix hold the values carried over; the same names
                // without the prefix are the files the new install ships and that get rewritten.
                string module = "{A9D456A0-8CCA-41D2-A669-69421F3328B7}";

                string sampleBasicConfigFile = appDirectory + @"LabInfoSystem\Config\Sample\" + module + ".BaseInforMation.config";
                string sampleSystemConfigFile = appDirectory + @"LabInfoSystem\Config\Sample\" + module + ".DefaultConfig.config";
                string standardBasicConfigFile = appDirectory + @"LabInfoSystem\Config\Full\" + module + ".BaseInforMation.config"; ;
                string standardSystemConfigFile = appDirectory + @"LabInfoSystem\Config\Full\" + module + ".DefaultConfig.config";
                string customBasicConfigFile = appDirectory + @"LabInfoSystem\Config\Custom\" + module + ".BaseInforMation.config"; ;
                string customSystemConfigFile = appDirectory + @"LabInfoSystem\Config\Custom\" + module + ".DefaultConfig.config";

                string newSampleBasicConfigFile = appDirectory + @"LabInfoSystem\Config\Sample\BaseInforMation.config";
                string newSampleSystemConfigFile = appDirectory + @"LabInfoSystem\Config\Sample\DefaultConfig.config";
                string newStandardBasicConfigFile = appDirectory + @"LabInfoSystem\Config\Full\BaseInforMation.config";
                string newStandardSystemConfigFile = appDirectory + @"LabInfoSystem\Config\Full\DefaultConfig.config";
                string newCustomBasicConfigFile = appDirectory + @"LabInfoSystem\Config\Custom\BaseInforMation.config";
                string newCustomSystemConfigFile = appDirectory + @"labinfosystem\Config\Custom\DefaultConfig.config";

                //修改目标文件权限
                PublicAction.InstallUtilities.TrySetFileFullControl(newSampleBasicConfigFile, logFileName);
                PublicAction.InstallUtilities.TrySetFileFullControl(newSampleSystemConfigFile, logFileName);
                PublicAction.InstallUtilities.TrySetFileFullControl(newStandardBasicConfigFile, logFileName);
                PublicAction.InstallUtilities.TrySetFileFullControl(newStandardSystemConfigFile, logFileName);
                PublicAction.InstallUtilities.TrySetFileFullControl(newCustomBasicConfigFile, logFileName);
                PublicAction.InstallUtilities.TrySetFileFullControl(newCustomSystemConfigFile, logFileName);
                // The three executable config files also get full control here, ahead of the XML
                // edits and saves below.
                PublicAction.InstallUtilities.TrySetFileFullControl(appDirectory + @"LabInfoSystem\LabInfoSystem.exe.config", logFileName);
                PublicAction.InstallUtilities.TrySetFileFullControl(appDirectory + @"LabInfoSystem\AlleNia.exe.config", logFileName);
                PublicAction.InstallUtilities.TrySetFileFullControl(appDirectory + @"LabInfoSystem\PeldeRia.exe.config", logFileName);

                // Each call pairs a prefixed source with its plain-named target, one basic and one
                // system config for each of the Sample, Full and Custom folders.
                PublicAction.InstallUtilities.TryMergeBaseConfigFile(sampleBasicConfigFile, newSampleBasicConfigFile, logFileName);
                PublicAction.InstallUtilities.TryMergeSysConfigfile(sampleSystemConfigFile, newSampleSystemConfigFile, logFileName);
                PublicAction.InstallUtilities.TryMergeBaseConfigFile(standardBasicConfigFile, newStandardBasicConfigFile, logFileName);
                PublicAction.InstallUtilities.TryMergeSysConfigfile(standardSystemConfigFile, newStandardSystemConfigFile, logFileName);
                PublicAction.InstallUtilities.TryMergeBaseConfigFile(customBasicConfigFile, newCustomBasicConfigFile, logFileName);
                PublicAction.InstallUtilities.TryMergeSysConfigfile(customSystemConfigFile, newCustomSystemConfigFile, logFileName);

                XmlDocument xmlDoc = new XmlDocument();
                string oldLabInfoSystemConfig = appDirectory + @"LabInfoSystem\" + module + ".LabInfoSystem.exe.config";
                if (File.Exists(oldLabInfoSystemConfig))
                {
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin upgrade LabInfoSystem.exe.config...");
                    xmlDoc.Load(oldLabInfoSystemConfig);
                    // The chained SelectSingleNode calls return null when configuration or
                    // appSettings is missing, and the resulting NullReferenceException goes to the
                    // outer catch and aborts the install.
                    XmlNodeList xmlNodeLst1 = xmlDoc.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
                    string configFile = null;
                    foreach (XmlNode node in xmlNodeLst1)
                    {
                        // An add element without a key attribute would also throw here. If several
                        // entries have the key ConfigFile, the last one read wins.
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase) && node.Attributes["key"].Value.Equals("ConfigFile"))
                        {
                            configFile = node.Attributes["value"].Value;
                        }
                    }

                    XmlDocument xmlDoc1 = new XmlDocument();
                    string newLabInfoSystemConfig = appDirectory + @"LabInfoSystem\LabInfoSystem.exe.config";
                    xmlDoc1.Load(newLabInfoSystemConfig);
                    XmlNodeList xmlNodeLst = xmlDoc1.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
                    foreach (XmlNode node in xmlNodeLst)
                    {
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase) && node.Attributes["key"].Value.Equals("ConfigFile"))
                        {
                            // Only the ConfigFile value is copied over; every other appSettings
                            // entry keeps the value shipped in the new file.
                            node.Attributes["value"].Value = configFile;
                        }
                    }
                    if (System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version.Major >= 6) // Mono: no Windows ACLs (WindowsIdentity.User, File.SetAccessControl throw)
                    {
                        //修改文件权限
                        PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin change AccessControl of file " + newLabInfoSystemConfig);

                        // A full-control allow rule for the account running setup is added to the
                        // file's ACL before the Save below, which writes the same file.
                        SecurityIdentifier sid = WindowsIdentity.GetCurrent().User;
                        FileSystemAccessRule rule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow);

                        FileSecurity fileSecurity = File.GetAccessControl(newLabInfoSystemConfig);
                        fileSecurity.AddAccessRule(rule);
                        File.SetAccessControl(newLabInfoSystemConfig, fileSecurity);
                    }
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "Save file: " + newLabInfoSystemConfig);
                    xmlDoc1.Save(newLabInfoSystemConfig);
                }

                XmlDocument xmlDoc2 = new XmlDocument();
                string oldMRConfig = appDirectory + @"LabInfoSystem\" + module + ".AlleNia.exe.config";

                if (File.Exists(oldMRConfig))
                {
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin upgrade AlleNia.exe.config...");
                    xmlDoc2.Load(oldMRConfig);
                    XmlNodeList xmlNodeLst2 = xmlDoc2.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
                    // Both stay null when the prefixed file has no entry for that key, and that
                    // null is what gets assigned in the new file.
                    string saveSameSampleNo = null;
                    string displayRecvData = null;
                    foreach (XmlNode node in xmlNodeLst2)
                    {
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase) && node.Attributes["key"].Value.Equals("SameSampleNoSave"))
                        {
                            saveSameSampleNo = node.Attributes["value"].Value;
                        }
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase) && node.Attributes["key"].Value.Equals("DisplayRecvData"))
                        {
                            displayRecvData = node.Attributes["value"].Value;
                        }
                    }
                    // Two user settings are copied from the prefixed file into the new one, and
                    // Language is forced to English whatever the prefixed file held.
                    XmlDocument xmlDoc3 = new XmlDocument();
                    string newMRConfig = appDirectory + @"LabInfoSystem\AlleNia.exe.config";
                    xmlDoc3.Load(newMRConfig);
                    XmlNodeList xmlNodeLst3 = xmlDoc3.SelectSingleNode("configuration").SelectSingleNode("appSettings").SelectNodes("add");
                    foreach (XmlNode node in xmlNodeLst3)
                    {
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase) && node.Attributes["key"].Value.Equals("SameSampleNoSave"))
                        {
                            node.Attributes["value"].Value = saveSameSampleNo;
                        }
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase) && node.Attributes["key"].Value.Equals("DisplayRecvData"))
                        {
                            node.Attributes["value"].Value = displayRecvData;
                        }
                        if (node.Name.Equals("add", StringComparison.OrdinalIgnoreCase) && node.Attributes["key"].Value.Equals("Language"))
                        {
                            node.Attributes["value"].Value = "English";
                        }
                    }
                    if (System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version.Major >= 6) // Mono: no Windows ACLs (WindowsIdentity.User, File.SetAccessControl throw)
                    {
                        //修改文件权限
                        PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin change AccessControl of file " + newMRConfig);

                        SecurityIdentifier sid = WindowsIdentity.GetCurrent().User;
                        FileSystemAccessRule rule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, AccessControlType.Allow);

                        FileSecurity fileSecurity = File.GetAccessControl(newMRConfig);
                        fileSecurity.AddAccessRule(rule);
                        File.SetAccessControl(newMRConfig, fileSecurity);
                    }
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "Save file: " + newMRConfig);
                    xmlDoc3.Save(newMRConfig);
                }

                //Sql server升级
                string sqlDb = appDirectory + @"Data\QuavitoLis.mdf";
                string sqlLdf = appDirectory + @"Data\QuavitoLis_log.ldf";

                // The service name is the default name SQL Server Express uses for its service.
                ServiceController serviceController = new ServiceController("MSSQL$SQLEXPRESS");
                try
                {
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "scSqlServer.WaitForStatus");
                    // 150000000 ticks of 100 ns each is a 15 second wait for the service to reach
                    // Running.
                    serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(150000000));
                }
                catch (UnauthorizedAccessException e)
                {
                    // An access error is only shown to the user; the install goes on to the
                    // account change and restart below.
                    MessageBox.Show(e.Message);
                }
                catch (NotImplementedException)
                {
                    // Mono has no ServiceController: the SQL Server (stand-in) is not a Windows service here.
                    serviceController = null;
                }
                catch (System.ServiceProcess.TimeoutException)
                {
                    string msg = "SQL Server Service is not ready.";
                    string caption = "Note";

                    MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The InstallException reaches the outer catch, which logs it and rethrows it,
                    // so the install fails.
                    throw new InstallException(msg);
                }

                PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.SetSqlServerAccount");
                //修改sql server 服务
                PublicAction.InstallUtilities.SetSqlServerAccount("LocalSystem");
                PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.StopService");
                PublicAction.InstallUtilities.StopService("MSSQL$SQLEXPRESS");
                PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.StartService");
                PublicAction.InstallUtilities.StartService("MSSQL$SQLEXPRESS");
                PublicAction.ExceptionLog.RecordInfo(logFileName, "scSqlServer.WaitForStatus");
                // Waits up to 15 seconds again, because the service was just restarted.
                if (serviceController != null) serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(150000000)); // null: Mono has no ServiceController
                PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.AttachQuavitoLisDB");
                // Attaches the data and log files from the app's Data folder to the running
                // instance.
                PublicAction.InstallUtilities.AttachQuavitoLisDB(sqlDb, sqlLdf);

                //检查数据库是否能正常打开。
                PublicAction.ExceptionLog.RecordInfo(logFileName, "scSqlServer.WaitForStatus");
                if (serviceController != null) serviceController.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(150000000)); // null: Mono has no ServiceController
                try
                {
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.ExecuteSql");
                    // Probe query against the attached database. On a database error the code only
                    // pauses for 5000 ms and goes on without retrying.
                    PublicAction.InstallUtilities.ExecuteSql("USE [QuavitoLis]  select * from tblVersion");
                }
                catch (System.Data.Common.DbException)
                {
                    Thread.Sleep(5000);
                }

                // Single quotes are doubled because the path is placed inside N'...' SQL literals;
                // for example C:\It's\ becomes C:\It''s\.
                string sqlAppDirectory = appDirectory.Replace("'", "''");
                string restoreDB = "RESTORE DATABASE [QuavitoLis] FROM DISK=N'" + sqlAppDirectory + @"Data\QuavitoLis.bak' with replace";

                // One batch decides on the server side. If no database of that name exists, it is
                // created on the Data folder files and then restored from the shipped .bak with
                // replace. Otherwise the existing database is backed up to a new file in the Data
                // folder, and NOINIT appends rather than overwrites.
                string createDB = "IF NOT EXISTS (SELECT name FROM sys.databases WHERE name = N'QuavitoLis') BEGIN " +
                           "CREATE DATABASE [QuavitoLis] ON PRIMARY( NAME = N'QuavitoLis', FILENAME = N'" + sqlAppDirectory + @"Data\QuavitoLis.mdf' , SIZE = 3072KB , FILEGROWTH = 1024KB ) " +
                           "LOG ON( NAME = N'QuavitoLis_log', FILENAME = N'" + sqlAppDirectory + @"Data\QuavitoLis_log.ldf' , SIZE = 1024KB , FILEGROWTH = 10%) " +
                            restoreDB +
                           " End ELSE BEGIN BACKUP DATABASE [QuavitoLis] TO  DISK = N'" +
                           sqlAppDirectory + @"Data\QuavitoLis-" + DateTime.Today.Year.ToString() + DateTime.Today.Month.ToString() + DateTime.Today.Day.ToString() +
                           "-" + DateTime.Now.Ticks.ToString() + ".bak' WITH NOFORMAT, NOINIT,  NAME = N'QuavitoLis-完整 数据库 备份', SKIP, NOREWIND, NOUNLOAD,  STATS = 10 END";

                string databaseCannotBeOpen = "Database 'QuavitoLis' cannot be opened due to inaccessible files.";
                string deleteDatabaseNotice = "Do you want to delete 'QuavitoLis' and create a new one?";
                try
                {
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin Restore Or Create DataBase.");
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.ExecuteSql");
                    // The create-or-backup batch runs first, then the English update script, then
                    // user creation, all inside one try, so a SqlException from any of them goes
                    // to the handler below.
                    PublicAction.InstallUtilities.ExecuteSql(createDB);


                    PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin InstallUtilities.ExecuteSql(QuavitoLisUpdateEnglish.sql)");

                    // The script is loaded by file name. An empty result is only logged, and the
                    // script is still passed to ExecuteSql.
                    string updateSql = PublicAction.InstallUtilities.GetSql("QuavitoLisUpdateEnglish.sql", logFileName);

                    if (string.IsNullOrEmpty(updateSql))
                    {
                        PublicAction.ExceptionLog.RecordInfo(logFileName, "updateSql is null..");
                    }

                    int affectRow = PublicAction.InstallUtilities.ExecuteSql(updateSql, logFileName);
                    PublicAction.ExceptionLog.RecordInfo(logFileName, string.Format("End InstallUtilities.ExecuteSql(QuavitoLisUpdateEnglish.sql), affectRow is {0}.", affectRow));

                    PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.CreateUser");
                    PublicAction.InstallUtilities.CreateUser(logFileName);
                }

                catch (SqlException sqlEx)
                {
                    // Only these two error numbers lead to the inaccessible-files prompt; any
                    // other SqlException is rethrown.
                    if (sqlEx.Number == 945 || sqlEx.Number == 5120)
                    {
                        DialogResult result = MessageBox.Show(
                                        databaseCannotBeOpen + System.Environment.NewLine + deleteDatabaseNotice,
                                        "Fatal Error",
                                        MessageBoxButtons.YesNo);
                        // After the drop, createDB takes its create-and-restore branch, because
                        // the database no longer exists.
                        if (DialogResult.Yes == result)
                        {
                            PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.ExecuteSql");
                            PublicAction.InstallUtilities.ExecuteSql("drop database [QuavitoLis]");
                            PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.ExecuteSql(createDB)");
                            PublicAction.InstallUtilities.ExecuteSql(createDB);
                        }
                        else
                        {
                            // Declining the prompt fails the install with the inaccessible-files
                            // message.
                            throw new InstallException(databaseCannotBeOpen);
                        }
                    }
                    else
                    {
                        throw sqlEx;
                    }
                }

                // The version string must be an integer; otherwise int.Parse throws a
                // FormatException, which the outer catch logs and rethrows.
                string version = PublicAction.InstallUtilities.GetVersion();
                PublicAction.ExceptionLog.RecordInfo(logFileName, "current version is :" + version);
                int p = int.Parse(version);
                // The SQL Server service is restarted once more after the database work.
                PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.StopService");
                PublicAction.InstallUtilities.StopService("MSSQL$SQLEXPRESS");
                PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.StartService");
                PublicAction.InstallUtilities.StartService("MSSQL$SQLEXPRESS");

                //保存打印配置文件
                string oldTemplateConfigFile = appDirectory + @"LabInfoSystem\Config\Print\TemplateConfig.xml";
                string newTemplateConfigFile = appDirectory + @"LabInfoSystem\Config\Print\" + module + ".TemplateConfig.xml";
                // The isDefault flags are merged only when both template lists exist.
                if (File.Exists(newTemplateConfigFile) && File.Exists(oldTemplateConfigFile))
                {
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "Save print template file.");
                    // The reader variable named old reads the prefixed file and the one named new
                    // reads the plain file; the merged result is written back to the plain file.
                    XmlTextReader readerOldTemplateConfig = new XmlTextReader(newTemplateConfigFile);
                    XmlTextReader readerNewTemplateConfig = new XmlTextReader(oldTemplateConfigFile);

                    DataSet dsOldTemplateConfig = new DataSet();
                    dsOldTemplateConfig.ReadXml(readerOldTemplateConfig);
                    DataSet dsNewTemplateConfig = new DataSet();
                    dsNewTemplateConfig.ReadXml(readerNewTemplateConfig);
                    DataTable dtOldTemplateConfig = dsOldTemplateConfig.Tables[0];
                    DataTable dtNewTemplateConfig = dsNewTemplateConfig.Tables[0];
                    // Each prefixed row is matched on indexID. Only an exact single match gets its
                    // isDefault copied, and rows with zero or several matches stay unchanged.
                    for (int i = 0; i < dtOldTemplateConfig.Rows.Count; i++)
                    {
                        DataRow[] newRows = dtNewTemplateConfig.Select("indexID = '" + dtOldTemplateConfig.Rows[i]["indexID"] + "'");
                        if (1 == newRows.Length)
                        {
                            newRows[0]["isDefault"] = dtOldTemplateConfig.Rows[i]["isDefault"];
                        }
                    }
                    // Both readers are closed before WriteXml, so the plain file is no longer held
                    // open when it is overwritten.
                    readerOldTemplateConfig.Close();
                    readerNewTemplateConfig.Close();
                    dsNewTemplateConfig.WriteXml(oldTemplateConfigFile);
                }

                string printTemplateFolder = appDirectory + "LabInfoSystem" + "\\" + "PrintTemplate";
                // An existing template folder that has a Version.xml is upgraded in place by the
                // external tool; otherwise the new template set is copied in.
                if (Directory.Exists(printTemplateFolder) && File.Exists(printTemplateFolder + @"\Version.xml"))
                {//Upgrade template files
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin upgrade printTemplate...");
                    System.Diagnostics.Process pro = new System.Diagnostics.Process();
                    pro.StartInfo.FileName = appDirectory + @"LabInfoSystem\TemplateUpgrade\TemplateUpgrade.exe";
                    pro.StartInfo.WorkingDirectory = appDirectory + @"LabInfoSystem\TemplateUpgrade";
                    // The tool receives the language and the action as two command-line words.
                    pro.StartInfo.Arguments = "English upgrade";
                    pro.StartInfo.UseShellExecute = false;
                    pro.StartInfo.RedirectStandardInput = true;
                    pro.StartInfo.RedirectStandardOutput = false;
                    pro.StartInfo.RedirectStandardError = false;
                    pro.StartInfo.CreateNoWindow = false;
                    pro.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

                    bool flag = false;
                    flag = pro.Start();
                    if (!flag)
                    {
                        MessageBox.Show("pro.Start() error!");
                    }
                    // Install blocks until the upgrade tool exits, and its exit code is not
                    // checked.
                    pro.WaitForExit();
                }
                else
                {
                    // Passing true overwrites any files with the same names already in the
                    // destination folder.
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(appDirectory + @"LabInfoSystem\TemplateUpgrade\NewTemplate", printTemplateFolder, true);
                }

                string sourceChineseInfo = appDirectory + @"LabInfosystem\TemplateUpgrade\NewTemplate\Chinese\info.xls";
                string destChineseInfo = appDirectory + @"LabInfosystem\PrintTemplate\Chinese\info.xls";
                string sourceEnglishInfo = appDirectory + @"LabInfosystem\TemplateUpgrade\NewTemplate\English\info-en.xls";
                string destEnglishInfo = appDirectory + @"LabInfosystem\PrintTemplate\English\info-en.xls";
                PublicAction.ExceptionLog.RecordInfo(logFileName, "Copy chinese template info file: src :" + sourceChineseInfo + " dst: " + destChineseInfo);
                // These two info files are copied in both branches above, with overwrite.
                // File.Copy throws if a source or destination folder is missing, which fails the
                // install.
                File.Copy(sourceChineseInfo, destChineseInfo, true);
                PublicAction.ExceptionLog.RecordInfo(logFileName, "Copy english template info file: src :" + sourceEnglishInfo + " dst: " + destEnglishInfo);
                File.Copy(sourceEnglishInfo, destEnglishInfo, true);

                // Grants the local Users group full control over the whole application directory.
                if (System.Environment.OSVersion.Version.Major >= 5)
                {
                    ////权限
                    PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.AddDirectorySecurity");
                    PublicAction.InstallUtilities.AddDirectorySecurity(appDirectory, "Users",
                        FileSystemRights.FullControl, AccessControlType.Allow, logFileName);
                }
                PublicAction.ExceptionLog.RecordInfo(logFileName, "InstallUtilities.StartService(LisBackup)");
                // The backup service is started last, just before the base class records its own
                // install state.
                PublicAction.InstallUtilities.StartService("LisBackUp");
                base.Install(savedState);
            }
            catch (Exception ex)
            {
                // The error is logged and shown with its stack trace, then rethrown so the
                // installer treats the install as failed and runs rollback.
                PublicAction.ExceptionLog.WriteToLogFile(logFileName, ex);
                MessageBox.Show(ex.Message + ex.StackTrace);
                throw;
            }
            // Reached only when the try block finishes, because the catch always rethrows.
            PublicAction.ExceptionLog.RecordInfo(logFileName, "update licence file.");
            PublicAction.LicenceCheckHelper.UpdateLicenceDate();
            return;
        }
        /// <summary>
        /// Uninstall only logs and ends the named process. Errors are shown to the user but not
        /// rethrown, so they never stop the uninstall.
        /// </summary>
        override public void Uninstall(IDictionary savedState)
        {
            string appDirectory = PublicAction.InstallUtilities.GetAppDirectory(Context);
            string logFileName = appDirectory + "Setup.log";
            try
            {
                PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin Uninstall...");
                PublicAction.InstallUtilities.KillProcess("AlleNia");
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Runs before rollback and ends the process saved by Install, but only when that process
        /// is not the one running this hook.
        /// </summary>
        protected override void OnBeforeRollback(IDictionary savedState)
        {
            string appDirectory = PublicAction.InstallUtilities.GetAppDirectory(Context);
            string logFileName = appDirectory + "Setup.log";
            PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin OnBeforeRollback...");
            // The Id check keeps the hook from killing its own process when rollback runs in the
            // same process that ran Install.
            if (this.InstallProcess != null && this.InstallProcess.Id != System.Diagnostics.Process.GetCurrentProcess().Id)
            {
                PublicAction.ExceptionLog.RecordInfo(logFileName, "Kill Installl Process.");
                this.InstallProcess.Kill();
            }
            base.OnBeforeRollback(savedState);
        }

        /// <summary>
        /// Does the same check and kill as OnBeforeRollback, after the rollback has run.
        /// </summary>
        protected override void OnAfterRollback(IDictionary savedState)
        {
            string appDirectory = PublicAction.InstallUtilities.GetAppDirectory(Context);
            string logFileName = appDirectory + "Setup.log";
            PublicAction.ExceptionLog.RecordInfo(logFileName, "Begin OnAfterRollback...");
            // InstallProcess is null if Install never reached its first statement in this
            // instance, and then nothing is killed.
            if (this.InstallProcess != null && this.InstallProcess.Id != System.Diagnostics.Process.GetCurrentProcess().Id)
            {
                PublicAction.ExceptionLog.RecordInfo(logFileName, "Kill Install Process.");
                this.InstallProcess.Kill();
            }
            base.OnAfterRollback(savedState);
        }
    }
}
