/*
 * Appends an exception's time, type name and full text to GalviTor.log in the program's directory.
 * Null is ignored, and file and permission errors are swallowed so that logging does not throw
 * them.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GalviTor.Common
{
    /// <summary>
    /// 异常日志：把异常信息追加到程序目录下的 GalviTor.log
    /// </summary>
    public static class ExceptionLog
    {
        private static readonly object syncRoot = new object();

        public static void WriteToLogFile(Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + exception.GetType().FullName);
                sb.AppendLine(exception.ToString());
                // The lock keeps concurrent writes from this process from interleaving in the
                // file.
                lock (syncRoot)
                {
                    File.AppendAllText(Path.Combine(Application.StartupPath, "GalviTor.log"), sb.ToString());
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
