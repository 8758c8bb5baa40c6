/*
 * Appends one line per exception: a timestamp, then the exception's ToString, which includes its
 * stack trace. The lock keeps writes from threads in this process from interleaving. IO and access
 * errors are swallowed so that logging itself does not throw for them.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace JalleTec
{
    /// <summary>
    /// JalleTec 内部的异常日志：追加到程序目录下的 JalleTec.log
    /// </summary>
    internal static class ExceptionLog
    {
        private static readonly object syncRoot = new object();

        public static void WriteToLogFile(Exception exception)
        {
            try
            {
                lock (syncRoot)
                {
                    File.AppendAllText(Path.Combine(Application.StartupPath, "JalleTec.log"),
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
