/*
 * Steps called by installer custom actions: resolving the install folder, granting file and folder
 * permissions, merging old XML configuration into newly installed files, changing and controlling
 * Windows services, and setting up the QuavitoLis database. GetAppDirectory also sets setupLog, so
 * the service helpers log beside the installation only after it has run; before that they write to
 * a relative Setup.log. The file and merge steps catch and log failures so one bad file doesn't
 * stop the install. AttachQuavitoLisDB, CreateUser, GetVersion and the one-argument ExecuteSql let
 * database exceptions reach the caller. Each database call opens its own connection from the
 * master connection string.
 */
using System;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Xml;

namespace PublicAction
{
    /// <summary>
    /// 安装程序自定义操作共用的步骤：安装目录、文件权限、旧配置合并、SQL Server 服务与数据库、进程。
    /// 数据库连接：本程序集的配置文件 PublicAction.dll.config 中名为 master 的连接串（本机 SQL Server 的 master 库）；
    /// 程序登录数据库所用的用户与密码取自同目录 LabInfoSystem.exe.config 中名为 QuavitoLis 的连接串。
    /// </summary>
    public static class InstallUtilities
    {
        /// <summary>
        /// Name used to attach the database, as the login's default database, and as the
        /// connection-string name looked up in LabInfoSystem.exe.config.
        /// </summary>
        private const string DatabaseName = "QuavitoLis";

        /// <summary>
        /// 安装日志（安装目录下的 Setup.log），给没有日志参数的步骤用
        /// </summary>
        private static string setupLog = "Setup.log";

        /// <summary>
        /// 安装目录（/targetdir 参数），以目录分隔符结尾
        /// </summary>
        public static string GetAppDirectory(InstallContext context)
        {
            string dir = context.Parameters["targetdir"];
            // If neither key is present, dir stays null and the trimming below throws.
            if (dir == null)
            {
                // Mono's InstallContext keeps the leading '/' of "/targetdir=..." in the parameter name.
                dir = context.Parameters["/targetdir"];
            }
            // Strips trailing slashes and quotes, then adds exactly one separator. For example,
            // C:\Lab\" becomes C:\Lab\.
            dir = dir.TrimEnd('\\', '/', '"') + Path.DirectorySeparatorChar;
            // From here on, the service helpers log into the install folder.
            setupLog = dir + "Setup.log";
            return dir;
        }

        #region 文件权限

        /// <summary>
        /// 目录下所有文件给 Users 完全控制权限
        /// </summary>
        public static void TrySetDirFilesFullControl(string dir, string logFile)
        {
            try
            {
                // Recursive over all subfolders. The first file that fails ends the loop, so later
                // files are not changed and the exception is logged.
                foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    SetFileFullControl(file);
                }
            }
            catch (PlatformNotSupportedException)
            {
                // Mono: no Windows ACLs (File.GetAccessControl throws); the files keep their permissions.
                ExceptionLog.RecordInfo(logFile, "No file ACLs on this platform, left as they are: " + dir);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(logFile, ex);
            }
        }

        /// <summary>
        /// 文件给 Users 完全控制权限，文件不存在时不做
        /// </summary>
        public static void TrySetFileFullControl(string file, string logFile)
        {
            try
            {
                // A missing file is skipped without a log entry.
                if (File.Exists(file))
                {
                    SetFileFullControl(file);
                }
            }
            catch (PlatformNotSupportedException)
            {
                // Mono: no Windows ACLs (File.GetAccessControl throws); the file keeps its permissions.
                ExceptionLog.RecordInfo(logFile, "No file ACLs on this platform, left as it is: " + file);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(logFile, ex);
            }
        }

        private static void SetFileFullControl(string file)
        {
            // The rule is added to the existing ACL, so other entries stay. The well-known SID
            // names the Users group regardless of the system language.
            FileSecurity security = File.GetAccessControl(file);
            security.AddAccessRule(new FileSystemAccessRule(new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                FileSystemRights.FullControl, AccessControlType.Allow));
            File.SetAccessControl(file, security);
        }

        /// <summary>
        /// 目录（及其下的目录和文件）给帐户加权限
        /// </summary>
        public static void AddDirectorySecurity(string dir, string account, FileSystemRights rights, AccessControlType controlType, string logFile)
        {
            try
            {
                // account is resolved as a name. ContainerInherit and ObjectInherit with
                // PropagationFlags.None make the rule apply to the folder, its subfolders and its
                // files.
                DirectoryInfo info = new DirectoryInfo(dir);
                DirectorySecurity security = info.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(account, rights,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, controlType));
                info.SetAccessControl(security);
            }
            catch (PlatformNotSupportedException)
            {
                // Mono: no Windows ACLs (DirectoryInfo.GetAccessControl throws); the folder keeps its permissions.
                ExceptionLog.RecordInfo(logFile, "No directory ACLs on this platform, left as it is: " + dir);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(logFile, ex);
            }
        }

        #endregion

        #region 旧配置合并

        /// <summary>
        /// 把旧版本的输入框设置（BaseInforMation.config，BaseInformationSetting 行按 ControlID 对应）合并进新文件：
        /// 两边都有的行取旧值，新版本新增的行保留默认值
        /// </summary>
        public static void TryMergeBaseConfigFile(string sourceFile, string destFile, string logFile)
        {
            // true selects matching BaseInformationSetting rows by ControlID instead of matching
            // the whole tree by element names.
            TryMerge(sourceFile, destFile, logFile, true);
        }

        /// <summary>
        /// 把旧版本的系统设置（DefaultConfig.config，LISConfig）合并进新文件：两边都有的设置项取旧值，新增的保留默认值
        /// </summary>
        public static void TryMergeSysConfigfile(string sourceFile, string destFile, string logFile)
        {
            TryMerge(sourceFile, destFile, logFile, false);
        }

        private static void TryMerge(string sourceFile, string destFile, string logFile, bool byControlId)
        {
            try
            {
                // Both files must exist. When there is no old file, the new file is left untouched
                // and nothing is logged.
                if (!File.Exists(sourceFile) || !File.Exists(destFile))
                {
                    return;
                }
                ExceptionLog.RecordInfo(logFile, "Merge " + sourceFile + " into " + destFile);
                XmlDocument source = LoadXml(sourceFile);
                XmlDocument dest = LoadXml(destFile);
                if (!byControlId)
                {
                    CopyValues(source.DocumentElement, dest.DocumentElement);
                }
                else
                {
                    // Each new row takes values from the first old row with the same ControlID
                    // text. New rows without a ControlID or without a match keep their defaults,
                    // and old rows with no counterpart are dropped.
                    foreach (XmlNode destRow in dest.DocumentElement.SelectNodes("BaseInformationSetting"))
                    {
                        XmlNode id = destRow.SelectSingleNode("ControlID");
                        foreach (XmlNode sourceRow in source.DocumentElement.SelectNodes("BaseInformationSetting"))
                        {
                            XmlNode sourceId = sourceRow.SelectSingleNode("ControlID");
                            if (id != null && sourceId != null && sourceId.InnerText == id.InnerText)
                            {
                                CopyValues(sourceRow, destRow);
                                break;
                            }
                        }
                    }
                }
                // The destination is saved only when the whole merge ran without an exception.
                dest.Save(destFile);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(logFile, ex);
            }
        }

        private static XmlDocument LoadXml(string file)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the file.
            doc.XmlResolver = null;
            doc.Load(file);
            return doc;
        }

        /// <summary>
        /// dest 的每个子元素取 source 中同名子元素的值（有子元素的逐层对应）
        /// </summary>
        private static void CopyValues(XmlNode source, XmlNode dest)
        {
            foreach (XmlNode destChild in dest.ChildNodes)
            {
                // Only elements without a namespace are handled, because the child's Name is used
                // below as an XPath step, which matches unqualified names only.
                if (destChild.NodeType != XmlNodeType.Element || destChild.NamespaceURI.Length > 0)
                {
                    continue;
                }
                // Takes the first source element of that name. If the destination repeats a name,
                // every one of those siblings gets that first source value.
                XmlNode sourceChild = source.SelectSingleNode(destChild.Name);
                if (sourceChild == null)
                {
                    continue;
                }
                // A destination element with child elements is matched level by level. Otherwise
                // it is a leaf, and the source's InnerText, including all of its descendant text,
                // is copied.
                if (destChild.SelectSingleNode("*") != null)
                {
                    CopyValues(sourceChild, destChild);
                }
                else
                {
                    // Setting InnerText replaces the element's content with one text node.
                    // Attributes are not copied.
                    destChild.InnerText = sourceChild.InnerText;
                }
            }
        }

        #endregion

        #region 服务

        /// <summary>
        /// SQL Server 服务的登录帐户
        /// </summary>
        public static void SetSqlServerAccount(string account)
        {
            try
            {
                // WMI object for the SQLEXPRESS named-instance service. Change is given only
                // StartName and StartPassword, and the other parameters are passed as null.
                using (ManagementObject service = new ManagementObject("Win32_Service.Name='MSSQL$SQLEXPRESS'"))
                {
                    // Only NotImplementedException is caught, so WMI errors propagate to the
                    // installer.
                    ManagementBaseObject args = service.GetMethodParameters("Change");
                    args["StartName"] = account;
                    args["StartPassword"] = "";
                    service.InvokeMethod("Change", args, null);
                }
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI: there is no Windows service MSSQL$SQLEXPRESS here to change.
                ExceptionLog.RecordInfo(setupLog, "No Windows services here: the account of MSSQL$SQLEXPRESS is left as it is.");
            }
        }

        public static void StopService(string serviceName)
        {
            ChangeService(serviceName, ServiceControllerStatus.Stopped);
        }

        public static void StartService(string serviceName)
        {
            ChangeService(serviceName, ServiceControllerStatus.Running);
        }

        private static void ChangeService(string serviceName, ServiceControllerStatus status)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    // A service already in the wanted state is left alone.
                    if (sc.Status != status)
                    {
                        if (status == ServiceControllerStatus.Running)
                        {
                            sc.Start();
                        }
                        else
                        {
                            sc.Stop();
                        }
                        // Waits up to 30 seconds. On expiry,
                        // System.ServiceProcess.TimeoutException is thrown, which neither catch
                        // handles, so it reaches the caller.
                        sc.WaitForStatus(status, new TimeSpan(0, 0, 30));
                    }
                }
            }
            catch (InvalidOperationException ex)
            {
                // A missing service or a failed start or stop is logged and swallowed.
                ExceptionLog.WriteToLogFile(setupLog, ex);
            }
            catch (NotImplementedException)
            {
                // Mono has no ServiceController: there is no such Windows service here.
                ExceptionLog.RecordInfo(setupLog, "No Windows services here: " + serviceName + (status == ServiceControllerStatus.Running ? " is not started." : " is not stopped."));
            }
        }

        #endregion

        #region 数据库

        /// <summary>
        /// Reads the .config as plain XML, so it works for any file and not just the running
        /// process's own configuration. The first add element with a matching name wins. A missing
        /// name throws InvalidOperationException, and a matching entry without a connectionString
        /// attribute throws a NullReferenceException.
        /// </summary>
        private static string ConnectionString(string configFile, string name)
        {
            XmlDocument doc = LoadXml(configFile);
            foreach (XmlNode node in doc.SelectNodes("configuration/connectionStrings/add"))
            {
                if (node.Attributes["name"] != null && node.Attributes["name"].Value == name)
                {
                    return node.Attributes["connectionString"].Value;
                }
            }
            throw new InvalidOperationException("No connection string " + name + " in " + configFile);
        }

        private static string AssemblyDirectory
        {
            get { return Path.GetDirectoryName(typeof(InstallUtilities).Assembly.Location); }
        }

        /// <summary>
        /// 本机 SQL Server 的 master 库
        /// </summary>
        private static SqlConnection OpenMaster()
        {
            // The config file sits next to the assembly with .config appended, for example
            // PublicAction.dll.config.
            SqlConnection conn = new SqlConnection(ConnectionString(typeof(InstallUtilities).Assembly.Location + ".config", "master"));
            conn.Open();
            return conn;
        }

        /// <summary>
        /// Data 目录下留有数据库文件而服务器上没有 QuavitoLis 时附加它
        /// </summary>
        public static void AttachQuavitoLisDB(string dbFile, string ldfFile)
        {
            // No data file means there is nothing to attach.
            if (!File.Exists(dbFile))
            {
                return;
            }
            using (SqlConnection conn = OpenMaster())
            {
                SqlCommand exists = new SqlCommand("SELECT COUNT(*) FROM sys.databases WHERE name = @name", conn);
                exists.Parameters.AddWithValue("@name", DatabaseName);
                // An already-present QuavitoLis is kept, so running this again changes nothing.
                if (Convert.ToInt32(exists.ExecuteScalar()) > 0)
                {
                    return;
                }
                SqlCommand attach = new SqlCommand("sp_attach_db", conn);
                attach.CommandType = CommandType.StoredProcedure;
                attach.Parameters.AddWithValue("@dbname", DatabaseName);
                attach.Parameters.AddWithValue("@filename1", dbFile);
                // The log file is optional. Without it, only the data file is passed to
                // sp_attach_db.
                if (File.Exists(ldfFile))
                {
                    attach.Parameters.AddWithValue("@filename2", ldfFile);
                }
                attach.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在 master 上执行，出错时抛出
        /// </summary>
        public static void ExecuteSql(string sql)
        {
            using (SqlConnection conn = OpenMaster())
            {
                // The text goes as one batch, so it cannot contain the client-side GO separator.
                SqlCommand cmd = new SqlCommand(sql, conn);
                // 600 seconds, against the 30-second default, so long scripts can finish.
                cmd.CommandTimeout = 600;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在 master 上执行，返回影响的行数；出错时记入日志并返回 -1
        /// </summary>
        public static int ExecuteSql(string sql, string logFile)
        {
            try
            {
                using (SqlConnection conn = OpenMaster())
                {
                    SqlCommand cmd = new SqlCommand(sql, conn);
                    cmd.CommandTimeout = 600;
                    // ExecuteNonQuery also returns -1 for statements such as DDL, or when NOCOUNT
                    // is on, so -1 does not by itself mean failure.
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(logFile, ex);
                return -1;
            }
        }

        /// <summary>
        /// 嵌入的数据库升级脚本，没有时为 null
        /// </summary>
        public static string GetSql(string name, string logFile)
        {
            try
            {
                Assembly assembly = typeof(InstallUtilities).Assembly;
                // The resource name is the assembly's simple name, a dot, and name, for example
                // PublicAction.Update.sql. A missing resource gives a null stream, the reader
                // constructor throws, and the method logs and returns null.
                using (Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + "." + name))
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(logFile, ex);
                return null;
            }
        }

        /// <summary>
        /// 建立程序登录数据库用的登录名和 QuavitoLis 库中的用户（db_owner）
        /// </summary>
        public static void CreateUser(string logFile)
        {
            // The user ID and password come from LabInfoSystem.exe.config in this assembly's
            // folder.
            SqlConnectionStringBuilder lis = new SqlConnectionStringBuilder(
                ConnectionString(Path.Combine(AssemblyDirectory, "LabInfoSystem.exe.config"), DatabaseName));
            using (SqlConnection conn = OpenMaster())
            {
                SqlCommand login = new SqlCommand("SELECT COUNT(*) FROM sys.server_principals WHERE name = @name", conn);
                login.Parameters.AddWithValue("@name", lis.UserID);
                // The server login is created only if none exists with that name, with QuavitoLis
                // as its default database.
                if (Convert.ToInt32(login.ExecuteScalar()) == 0)
                {
                    ExceptionLog.RecordInfo(logFile, "Create login " + lis.UserID);
                    SqlCommand add = new SqlCommand("sp_addlogin", conn);
                    add.CommandType = CommandType.StoredProcedure;
                    add.Parameters.AddWithValue("@loginame", lis.UserID);
                    add.Parameters.AddWithValue("@passwd", lis.Password);
                    add.Parameters.AddWithValue("@defdb", DatabaseName);
                    add.ExecuteNonQuery();
                }

                // Switches to QuavitoLis so the principal lookup and the procedures below act
                // there. The database must therefore already exist, for example after
                // AttachQuavitoLisDB.
                conn.ChangeDatabase(DatabaseName);
                SqlCommand user = new SqlCommand("SELECT COUNT(*) FROM sys.database_principals WHERE name = @name", conn);
                user.Parameters.AddWithValue("@name", lis.UserID);
                SqlCommand grant;
                // With no database user, sp_grantdbaccess creates one for the login. An existing
                // user is remapped to the login with Update_One.
                if (Convert.ToInt32(user.ExecuteScalar()) == 0)
                {
                    ExceptionLog.RecordInfo(logFile, "Create database user " + lis.UserID);
                    grant = new SqlCommand("sp_grantdbaccess", conn);
                    grant.Parameters.AddWithValue("@loginame", lis.UserID);
                }
                else
                {
                    // 还原来的库里已有此用户：与本机的登录名重新对应
                    ExceptionLog.RecordInfo(logFile, "Map database user " + lis.UserID + " to its login");
                    grant = new SqlCommand("sp_change_users_login", conn);
                    grant.Parameters.AddWithValue("@Action", "Update_One");
                    grant.Parameters.AddWithValue("@UserNamePattern", lis.UserID);
                    grant.Parameters.AddWithValue("@LoginName", lis.UserID);
                }
                // Set after the branch because both procedures run as stored procedures.
                grant.CommandType = CommandType.StoredProcedure;
                grant.ExecuteNonQuery();

                // Runs on both paths, adding the user to db_owner.
                SqlCommand role = new SqlCommand("sp_addrolemember", conn);
                role.CommandType = CommandType.StoredProcedure;
                role.Parameters.AddWithValue("@rolename", "db_owner");
                role.Parameters.AddWithValue("@membername", lis.UserID);
                role.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 数据库版本（tblVersion）
        /// </summary>
        public static string GetVersion()
        {
            using (SqlConnection conn = OpenMaster())
            {
                // USE switches this connection to QuavitoLis within the batch. A missing row or a
                // NULL value comes back from Convert.ToString as an empty string.
                SqlCommand cmd = new SqlCommand("USE [QuavitoLis] SELECT Version FROM tblVersion", conn);
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        #endregion

        /// <summary>
        /// 结束该名字的所有进程
        /// </summary>
        public static void KillProcess(string processName)
        {
            // Takes the process name without its .exe extension.
            foreach (Process process in Process.GetProcessesByName(processName))
            {
                process.Kill();
                // Waits up to 10 seconds per process. Kill throws if the process has already
                // exited or access is denied, and nothing here catches that.
                process.WaitForExit(10000);
            }
        }
    }
}
