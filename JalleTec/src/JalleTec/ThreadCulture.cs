/*
 * Sets a thread's UI culture and formatting culture, and caches the resulting short date pattern
 * in one static field.
 */
using System;
using System.Globalization;
using System.Threading;

namespace JalleTec
{
    /// <summary>
    /// 线程的界面语言和区域格式
    /// </summary>
    public static class ThreadCulture
    {
        private static string dateFormat;

        /// <summary>
        /// 最近一次设置的区域的短日期格式（未设置时为null）
        /// </summary>
        public static string DateFormat
        {
            get { return dateFormat; }
        }

        /// <summary>
        /// 设置线程的界面语言（资源）和区域格式（数字、日期）
        /// </summary>
        /// <param name="thread">线程</param>
        /// <param name="culture">语言，如 zh-CHS、en</param>
        public static void SetThreadCulture(Thread thread, CultureInfo culture)
        {
            thread.CurrentUICulture = culture;
            // 中性语言（zh-CHS、en）不带格式，格式取其默认的具体区域
            thread.CurrentCulture = CultureInfo.CreateSpecificCulture(culture.Name);
            // The field is static and shared by all threads, so the most recent call from any
            // thread decides the value.
            dateFormat = thread.CurrentCulture.DateTimeFormat.ShortDatePattern;
        }
    }
}
