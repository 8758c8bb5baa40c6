/*
 * Appends a timestamped entry, with the operation name and the full exception text, to
 * PeldeRia.log in the startup folder. A lock keeps writers inside the process from interleaving.
 * IO and access errors are swallowed so logging does not raise them, and a null exception writes
 * an empty second line.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PeldeRia
{
    /// <summary>
    /// 异常日志：把异常信息追加到程序目录下的 PeldeRia.log
    /// </summary>
    public static class LogFile
    {
        private static readonly object syncRoot = new object();

        public static void WriteExceptionLog(string operation, Exception exception)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + operation);
                sb.AppendLine(exception == null ? "" : exception.ToString());
                lock (syncRoot)
                {
                    File.AppendAllText(Path.Combine(Application.StartupPath, "PeldeRia.log"), sb.ToString());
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
