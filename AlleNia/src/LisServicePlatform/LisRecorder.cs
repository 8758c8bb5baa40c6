using System.Threading;

namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义静态LogHelper类，其他类通过该类使用日志系统
    /// </summary>
    internal sealed class LisRecorder
    {
        /// <summary>
        /// Static-only holder, so construction is blocked; every call goes to the logger currently
        /// installed.
        /// </summary>
        private LisRecorder()
        {
        }

        /// <summary>
        /// 获取或设置日志程序
        /// </summary>
        public static ILisLogger Logger
        {
            get { return log; }
            // Setting null installs the no-op InternalLogger, so log is never null and the Record
            // methods never need a null check.
            set { Interlocked.Exchange(ref log, value != null ? value : new InternalLogger()); }
        }

        /// <summary>
        /// 记录任意格式的字符串信息
        /// </summary>
        /// <param name="info">信息字符串(如果使用格式化字符串，参见String的Format方法)</param>
        public static void RecordInfo(string info)
        {
            // Reads the field without a lock, so a call that races with a logger swap may go to
            // either the old or the new logger.
            log.RecordInfo(info);
        }

        /// <summary>
        /// 记录输出的二进制数据
        /// </summary>
        /// <param name="data">写入的二进制数据</param>
        /// <param name="offset">要跳过的字节数目</param>
        /// <param name="length">要读取的字节数目</param>
        public static void RecordWriteData(byte[] data, int offset, int length)
        {
            log.RecordWriteData(data, offset, length);
        }

        /// <summary>
        /// 记录输入的二进制数据
        /// </summary>
        /// <param name="data">读取的二进制数据</param>
        /// <param name="offset">要跳过的字节数目</param>
        /// <param name="length">要读取的字节数目</param> 
        public static void RecordReadData(byte[] data, int offset, int length)
        {
            log.RecordReadData(data, offset, length);
        }

        /// <summary>
        /// 记录格式化字符串信息（使用方法同String.Format())
        /// </summary>
        /// <param name="format">格式化字符串</param>
        /// <param name="args">用于格式化format的对象数组</param>
        public static void RecordInfo(string format, params object[] args)
        {
            log.RecordInfo(format, args);
        }

        /// <summary>
        /// 记录异常对象
        /// </summary>
        /// <param name="exp">需要被记录的异常对象</param>
        public static void RecordInfo(System.Exception exp)
        {
            log.RecordInfo(exp);
        }

        /// <summary>
        /// 保存ILisLogger
        /// </summary>
        private static ILisLogger log = new InternalLogger();
    }
}
