/*
 * Appends one timestamped line per exception to AlleNia.log in the program's start-up folder.
 * Writes happen under a lock so concurrent callers cannot interleave their text. IO and access
 * errors are swallowed, so a failed log write of those kinds never reaches the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Quavito.AlleNia
{
    /// <summary>
    /// 异常日志：追加到程序目录下的 AlleNia.log
    /// </summary>
    internal static class ExceptionLog
    {
        private static readonly object syncRoot = new object();

        public static void WriteToLogFile(Exception exception)
        {
            // A null exception writes nothing.
            if (exception == null)
            {
                return;
            }
            try
            {
                lock (syncRoot)
                {
                    // The exception's ToString carries its type, message and stack trace, so a
                    // multi-line entry follows the timestamp and a space.
                    File.AppendAllText(Path.Combine(Application.StartupPath, "AlleNia.log"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + exception + Environment.NewLine);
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
