/*
 * Turns null or empty text into DBNull.Value for database parameters; any other text, including
 * whitespace, passes through unchanged.
 */
using System;

namespace JalleTec
{
    /// <summary>
    /// 文本转换
    /// </summary>
    public static class TxtConvert
    {
        /// <summary>
        /// 文本转为数据库参数值：空文本为DBNull
        /// </summary>
        public static object ToDBString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return DBNull.Value;
            }
            return text;
        }
    }
}
