namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义Lis数据流接口
    /// </summary>
    public interface ILisStream
    {
        #region 对外提供的属性
        /// <summary>
        /// 获取一个值，它指示了当前是否已被释放
        /// </summary>
        bool IsDisposed
        {
            // Once this is true, Write in CommuncationApp may throw ObjectDisposedException, which
            // that class catches and logs.
            get;
        }

        /// <summary>
        /// 获取或设置 读取和写入超时间（以毫为单位）
        /// </summary>
        int TimeOut
        {
            // Time is in milliseconds; Read also takes its own timeout for each call.
            get;
            set;
        }

        /// <summary>
        /// 是否禁用延迟
        /// </summary>
        bool NoDelay
        {
            get;
            set;
        }

        /// <summary>
        /// 获取或设置 IStream服务出错的错误码
        /// </summary>
        LisErrorCode LastErrorCode
        {
            get;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 从数据流中读取数据，并获取实际读取的字节数
        /// </summary>
        /// <param name="buffer">读者数据的数组</param>
        /// <param name="offset">从零开始的字节偏移量，从此读入当前流</param>
        /// <param name="size">要读取的最大字节数</param>
        /// <param name="timeout">超时时间:单位为毫秒</param>
        /// <returns>读取的实际字节数</returns>
        int Read(byte[] buffer, int offset, int size, int timeout);

        /// <summary>
        /// 向数据流写入一个字节
        /// </summary>
        /// <param name="value">待写入的字节数据</param>
        /// <returns>写入下层流的错误码</returns>
        LisErrorCode WriteByte(byte value);

        /// <summary>
        /// 向数据流写入指定字节
        /// </summary>
        /// <param name="buffer">写入的数据</param>
        /// <param name="offset">要跳过的字节数目</param>
        /// <param name="size">要写入的最大字节数</param>
        /// <returns>写入下层流的错误码</returns> 
        LisErrorCode Write(byte[] buffer, int offset, int size);
        #endregion
    }
}
