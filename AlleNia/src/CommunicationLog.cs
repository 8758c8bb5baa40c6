/*
 * Appends a line of current time, instrument name and state to Communication.log in the startup
 * folder, creating it if absent; any failure is swallowed, so a line can be lost silently.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Quavito.AlleNia
{
    /// <summary>
    /// 通讯日志类.
    /// </summary>
    public class CommunicationLog
    {
        /// <summary>
        /// 写通信日志.
        /// </summary>
        public static void WriteToCommuFile(string instrumnetName, string state)
        {
            FileStream fs = null;
            StreamWriter sw=null;
            try
            {
                // FileShare.None makes a simultaneous open of the log fail into the empty catch.
                fs = File.Open(Application.StartupPath + "\\" + "Communication.log", FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
                // OpenOrCreate keeps existing content, so seeking to the end appends rather than
                // overwrites.
                fs.Seek(0, SeekOrigin.End);
                sw = new StreamWriter(fs);
                sw.WriteLine(System.DateTime.Now.ToString() + "  " + instrumnetName + "  " + state);
                sw.Close();
                fs.Close();
            }
            catch(Exception)
            {
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }
    }
}
