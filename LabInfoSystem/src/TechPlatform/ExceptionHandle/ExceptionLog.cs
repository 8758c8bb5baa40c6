/*
 * Appends timestamped lines to two text files in the program folder: exceptions and SQL errors go
 * to one log, tab-separated system events to the other. Both go through one locked helper.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace LabInfoSystem.TechPlatform.ExceptionHandle
{
    /// <summary>
    /// 异常日志：追加到程序目录下的 LabInfoSystem.log；系统事件（数据库日志写不进时的备份）
    /// 追加到 LabInfoSystem.Event.log
    /// </summary>
    public static class ExceptionLog
    {
        /// <summary>
        /// One lock covers both files, so writers in this process don't interleave their appends.
        /// </summary>
        private static readonly object syncRoot = new object();

        public static void WriteToLogFile(Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            // Null exceptions are ignored. Each line holds the time and the exception's full
            // ToString text, stack trace included.
            Append("LabInfoSystem.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + exception);
        }

        public static void WriteToLogFileSql(SqlException exception)
        {
            if (exception == null)
            {
                return;
            }
            Append("LabInfoSystem.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " SQL error " + exception.Number + " " + exception);
        }

        public static void WriteSystemEventLog(DateTime time, string user, string eventName, string detail)
        {
            Append("LabInfoSystem.Event.log", time.ToString("yyyy-MM-dd HH:mm:ss") + "\t" + user + "\t" + eventName + "\t" + detail);
        }

        /// <summary>
        /// Only IO and access errors are swallowed, so those two failures never reach the caller;
        /// other exceptions still propagate.
        /// </summary>
        private static void Append(string fileName, string text)
        {
            try
            {
                lock (syncRoot)
                {
                    File.AppendAllText(Path.Combine(Application.StartupPath, fileName), text + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
