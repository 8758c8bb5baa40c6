using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义内部日志类
    /// </summary>
    /// 
    internal class InternalLogger : ILisLogger
    {
        /// <summary>
        /// 记录任意格式的字符串信息
        /// </summary>
        /// <param name="info">信息字符串(如果使用格式化字符串，参见String的Format方法)</param>
        public void RecordInfo(string info)
        { }

        /// <summary>
        /// 记录输出的二进制数据
        /// </summary>
        /// <param name="data">写入的二进制数据</param>
        /// <param name="offset">要跳过的字节数目</param>
        /// <param name="length">要读取的字节数目</param>
        public void RecordWriteData(byte[] data, int offset, int length)
        { }

        /// <summary>
        /// 记录输入的二进制数据
        /// </summary>
        /// <param name="data">读取的二进制数据</param>
        /// <param name="offset">要跳过的字节数目</param>
        /// <param name="length">要读取的字节数目</param> 
        public void RecordReadData(byte[] data, int offset, int length)
        { }

        /// <summary>
        /// 记录格式化字符串信息（使用方法同String.Format())
        /// </summary>
        /// <param name="format">格式化字符串</param>
        /// <param name="args">用于格式化format的对象数组</param>
        public void RecordInfo(string format, params object[] args)
        { }

        /// <summary>
        /// 记录异常对象
        /// </summary>
        /// <param name="exp">需要被记录的异常对象</param>
        public void RecordInfo(Exception exp)
        { }
    }
}
