/*
 * Records the trial start in Licence.ini next to this assembly by writing the current local time
 * as InstallDate. It skips the write when the file already holds a parseable InstallDate that is
 * no later than now. The whole file is read into memory, only the InstallDate line is replaced or
 * added, and every other line is written back in its original order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PublicAction
{
    /// <summary>
    /// 安装时写入试用期起点。
    /// 许可文件与 JalleTec.LicenceCheckHelper 读的是同一个：程序安装目录（本程序集所在目录）下的 Licence.ini，
    /// 每行 "键=值"，InstallDate 的格式为 yyyy-MM-dd HH:mm:ss。其余各行（LastRunDate、注册码等）原样保留。
    /// </summary>
    public static class LicenceCheckHelper
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 把安装日期写为试用期起点；文件里已有更早的起点（以前安装或运行过）时保留它，重装不会延长试用期
        /// </summary>
        public static void UpdateLicenceDate()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(LicenceCheckHelper).Assembly.Location), "Licence.ini");
            List<string> lines = new List<string>();
            if (File.Exists(file))
            {
                lines.AddRange(File.ReadAllLines(file));
            }
            DateTime now = DateTime.Now;
            // Only the first line that begins exactly with InstallDate= is used, so a line with a
            // leading space or different casing is not found.
            int index = lines.FindIndex(delegate(string line) { return line.StartsWith("InstallDate="); });
            DateTime installDate;
            // The stored date is kept only if it parses in yyyy-MM-dd HH:mm:ss and is not in the
            // future; an unparseable or future value is overwritten with now.
            if (index >= 0
                && DateTime.TryParseExact(lines[index].Substring("InstallDate=".Length).Trim(), DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out installDate)
                && installDate <= now)
            {
                return;
            }
            string value = "InstallDate=" + now.ToString(DateFormat, CultureInfo.InvariantCulture);
            if (index >= 0)
            {
                lines[index] = value;
            }
            else
            {
                // When no InstallDate line exists, it goes in first and the other lines keep their
                // order.
                lines.Insert(0, value);
            }
            File.WriteAllLines(file, lines.ToArray());
        }
    }
}
