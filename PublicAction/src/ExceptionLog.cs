/*
 * Appends timestamped entries to a log file chosen by the caller. RecordInfo writes one message
 * line, and WriteToLogFile writes the exception's type name followed by its full text, doing
 * nothing for null. Both go through Append, which holds one process-wide lock while writing and
 * swallows IO and access errors, so a missing folder or locked file just drops the entry.
 */
using System;
using System.IO;

namespace PublicAction
{
    /// <summary>
    /// 安装日志：把安装步骤和异常追加到安装目录下的 Setup.log
    /// </summary>
    public static class ExceptionLog
    {
        private static readonly object syncRoot = new object();

        /// <summary>
        /// 记录一条安装信息
        /// </summary>
        public static void RecordInfo(string logFile, string message)
        {
            Append(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }

        /// <summary>
        /// 记录异常
        /// </summary>
        public static void WriteToLogFile(string logFile, Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            Append(logFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + exception.GetType().FullName
                + Environment.NewLine + exception.ToString() + Environment.NewLine);
        }

        private static void Append(string logFile, string text)
        {
            try
            {
                lock (syncRoot)
                {
                    File.AppendAllText(logFile, text);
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
