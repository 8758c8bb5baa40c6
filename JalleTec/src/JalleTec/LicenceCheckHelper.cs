/*
 * Keeps trial and registration state in a key=value text file next to the assembly. Read parses
 * the whole file into a dictionary, callers change keys, and Write rewrites the whole file.
 * Writers hold syncRoot so a read-modify-write inside this process is not interleaved. Dates use
 * one fixed invariant format; a missing or unparsable date reads as DateTime.MinValue and is
 * treated as absent. Isregisterd and Register both depend on ValidateAuthCode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace JalleTec
{
    /// <summary>
    /// 试用期与注册检查。
    /// 存放位置：本程序集所在目录（即程序安装目录）下的 Licence.ini，每行 "键=值"：
    ///   InstallDate=yyyy-MM-dd HH:mm:ss   试用期起点。安装程序（PublicAction.LicenceCheckHelper.UpdateLicenceDate，
    ///                                     其程序集装在同一目录）写入安装日期；没有时首次运行写入运行日期。
    ///   LastRunDate=yyyy-MM-dd HH:mm:ss   最后运行时间，只增不减：时钟往回调不会延长试用期。
    ///   MachineCode= / AuthCode=          注册成功时保存的机器码与授权码。
    /// 试用期 TrialDays 天，从 InstallDate 算到 max(当前时间, LastRunDate)。
    /// </summary>
    public static class LicenceCheckHelper
    {
        public const int TrialDays = 30;

        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        private static readonly object syncRoot = new object();

        /// <summary>
        /// 许可文件的完整路径
        /// </summary>
        public static string LicenceFile
        {
            get
            {
                // Resolved from the assembly's location, not from the current directory.
                return Path.Combine(Path.GetDirectoryName(typeof(LicenceCheckHelper).Assembly.Location), "Licence.ini");
            }
        }

        /// <summary>
        /// 记录本次运行时间；没有起始日期时把当前时间记作起始日期
        /// </summary>
        public static void UpdateLastRunDate()
        {
            lock (syncRoot)
            {
                try
                {
                    Dictionary<string, string> values = Read();
                    DateTime now = DateTime.Now;
                    // A missing or unparsable InstallDate is set to now, so the trial starts at
                    // the first run.
                    if (GetDate(values, "InstallDate") == DateTime.MinValue)
                    {
                        values["InstallDate"] = now.ToString(DateFormat, CultureInfo.InvariantCulture);
                    }
                    // LastRunDate only moves forward. Setting the clock back leaves it unchanged,
                    // and GetTrialDates then counts from it.
                    if (GetDate(values, "LastRunDate") < now)
                    {
                        values["LastRunDate"] = now.ToString(DateFormat, CultureInfo.InvariantCulture);
                    }
                    // Write keeps only the parsed keys. Lines without '=' are dropped, and of
                    // duplicate keys only the last value survives.
                    Write(values);
                }
                catch (IOException ex)
                {
                    // Only IO and access errors are logged and ignored; the run continues without
                    // the dates being updated.
                    ExceptionLog.WriteToLogFile(ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }
            }
        }

        /// <summary>
        /// 已保存的机器码与授权码通过校验时为已注册
        /// </summary>
        public static bool Isregisterd()
        {
            Dictionary<string, string> values = Read();
            string machine;
            string auth;
            values.TryGetValue("MachineCode", out machine);
            values.TryGetValue("AuthCode", out auth);
            // Either code missing means not registered, without calling the validator.
            if (string.IsNullOrEmpty(machine) || string.IsNullOrEmpty(auth))
            {
                return false;
            }
            return ValidateAuthCode(auth, machine);
        }

        /// <summary>
        /// 剩余试用天数，用完或没有起始日期时为 0
        /// </summary>
        public static int GetTrialDates()
        {
            Dictionary<string, string> values = Read();
            DateTime start = GetDate(values, "InstallDate");
            if (start == DateTime.MinValue)
            {
                return 0;
            }
            DateTime now = DateTime.Now;
            DateTime lastRun = GetDate(values, "LastRunDate");
            // Uses the later of the clock and LastRunDate as the current time.
            if (lastRun > now)
            {
                now = lastRun;
            }
            // Counts calendar days and ignores times of day. Installing late one evening and
            // checking early the next morning counts 1 day and leaves 29.
            int used = (now.Date - start.Date).Days;
            if (used < 0)
            {
                // An InstallDate in the future counts as 0 days used, so at most TrialDays are
                // returned. Used 29 leaves 1; used 30 or more leaves 0.
                used = 0;
            }
            return used >= TrialDays ? 0 : TrialDays - used;
        }

        /// <summary>
        /// 去掉分隔符与空白，只留字母和数字并转为大写
        /// </summary>
        public static string FilterString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(str.Length);
            foreach (char c in str)
            {
                // Keeps ASCII letters and digits only; full-width and other characters are
                // dropped. "ab12-cd34" becomes "AB12CD34".
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))
                {
                    sb.Append(char.ToUpperInvariant(c));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 每 4 个字符用 '-' 分隔，便于抄写；FilterString 可还原
        /// </summary>
        public static string SeprateString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(str.Length + str.Length / 4);
            for (int i = 0; i < str.Length; i++)
            {
                // Inserts a dash before every 4th character after the first: "AB12CD34E" becomes
                // "AB12-CD34-E". FilterString gives back the original for uppercase alphanumeric
                // input.
                if (i > 0 && i % 4 == 0)
                {
                    sb.Append('-');
                }
                sb.Append(str[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 校验授权码是否属于该机器码。
        /// 授权码的校验算法在 Authorization.dll（加密狗）中，这里没有它，也不替代它：
        /// 所有授权码都不通过。
        /// </summary>
        public static bool ValidateAuthCode(string auth, string machine)
        {
            return false;
        }

        /// <summary>
        /// 授权码通过校验时保存机器码与授权码
        /// </summary>
        public static bool Register(string machine, string auth)
        {
            // Validates before taking the lock; on failure nothing is written.
            if (!ValidateAuthCode(auth, machine))
            {
                return false;
            }
            lock (syncRoot)
            {
                Dictionary<string, string> values = Read();
                // Replaces any earlier codes and keeps all other keys.
                values["MachineCode"] = machine;
                values["AuthCode"] = auth;
                Write(values);
            }
            return true;
        }

        private static DateTime GetDate(Dictionary<string, string> values, string key)
        {
            string text;
            DateTime date;
            // Requires the exact format in the invariant culture. Anything else, or a missing key,
            // gives MinValue.
            if (values.TryGetValue(key, out text)
                && DateTime.TryParseExact(text, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return date;
            }
            return DateTime.MinValue;
        }

        private static Dictionary<string, string> Read()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            string file = LicenceFile;
            if (!File.Exists(file))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int pos = line.IndexOf('=');
                // pos > 0 skips lines without '=' and lines starting with it. Splitting at the
                // first '=' lets values contain '='. Keys and values are trimmed, and a later
                // duplicate key overwrites an earlier one.
                if (pos > 0)
                {
                    values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
                }
            }
            return values;
        }

        private static void Write(Dictionary<string, string> values)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in values)
            {
                // Keys are written in dictionary enumeration order, one per line, with
                // Environment.NewLine.
                sb.Append(pair.Key).Append('=').Append(pair.Value).AppendLine();
            }
            File.WriteAllText(LicenceFile, sb.ToString());
        }
    }
}
