/*
 * Loads and saves the backup settings as XML in the startup folder and offers small path and disk
 * helpers. InitConfigInfo replaces the caller's setting with the deserialized file when one exists
 * and falls back to a fresh BackUpSetting if reading fails. It then sets the connection string
 * from the application configuration, because that field is excluded from the XML. SaveConfigInfo
 * overwrites the file with the current setting and only logs failures.
 */
using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using PeldeRia;

namespace Quavito.DbOperation
{
    /// <summary>
    /// 备份设置的读写（程序目录下的 BackUpSetting.xml）与文件、磁盘辅助函数
    /// </summary>
    public static class CommonFunction
    {
        public const string ConnectionStringName = "QuavitoLis";

        public static string ConfigFileName
        {
            get { return Path.Combine(Application.StartupPath, "BackUpSetting.xml"); }
        }

        /// <summary>
        /// 读取设置；文件不存在或无法读取时用默认值。连接字符串取自配置文件。
        /// </summary>
        public static void InitConfigInfo(ref BackUpSetting setting)
        {
            try
            {
                // Without a file, the caller's setting object is kept as passed in.
                if (File.Exists(ConfigFileName))
                {
                    using (FileStream fs = new FileStream(ConfigFileName, FileMode.Open, FileAccess.Read))
                    {
                        setting = (BackUpSetting)new XmlSerializer(typeof(BackUpSetting)).Deserialize(fs);
                    }
                }
            }
            catch (Exception e)
            {
                LogFile.WriteExceptionLog("InitConfigInfo", e);
                setting = new BackUpSetting();
            }
            // Guards a null BaseInfo so the connection string can always be stored below.
            if (setting.BaseInfo == null)
            {
                setting.BaseInfo = new DataBaseInfo();
            }
            ConnectionStringSettings conn = ConfigurationManager.ConnectionStrings[ConnectionStringName];
            // A missing QuavitoLis entry leaves ConnString null.
            setting.BaseInfo.ConnString = conn == null ? null : conn.ConnectionString;
        }

        public static void SaveConfigInfo(ref BackUpSetting setting)
        {
            try
            {
                // FileMode.Create truncates an existing file before writing.
                using (FileStream fs = new FileStream(ConfigFileName, FileMode.Create, FileAccess.Write))
                {
                    new XmlSerializer(typeof(BackUpSetting)).Serialize(fs, setting);
                }
            }
            catch (Exception e)
            {
                LogFile.WriteExceptionLog("SaveConfigInfo", e);
            }
        }

        /// <summary>
        /// 文件所在目录
        /// </summary>
        public static string GetFilePath(string fileName)
        {
            return Path.GetDirectoryName(fileName);
        }

        /// <summary>
        /// 文件所在磁盘的可用空间（MB）
        /// </summary>
        public static double GetDiskFreeSpace(string fileName)
        {
            // GetFullPath resolves a relative name against the current directory before the drive
            // root is taken.
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(fileName)));
            // Bytes to megabytes: 5,368,709,120 bytes gives 5120.
            return drive.AvailableFreeSpace / 1024.0 / 1024.0;
        }
    }
}
