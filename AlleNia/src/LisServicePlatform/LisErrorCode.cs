namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义Lis错误代码类型
    /// </summary>
    public enum LisErrorCode : int
    {
        /// <summary>
        /// 执行成功
        /// </summary>
        Success = 0,

        /// <summary>
        /// 用户放弃对象
        /// </summary>
        UserAborted = 1,

        /// <summary>
        /// 空对象
        /// </summary>
        NullObject = 2,

        /// <summary>
        /// 建立流错误
        /// </summary>
        CreateStream = 3,

        /// <summary>
        /// 遗弃流错误
        /// </summary>
        StreamAbort = 4,

        /// <summary>
        /// 流释放了
        /// </summary>
        StreamDisposed = 5,

        /// <summary>
        /// 对象转消息错误
        /// </summary>
        ObjectToMessage = 6,

        /// <summary>
        /// 消息转对象错误
        /// </summary>
        MessageToObject = 7,

        /// <summary>
        /// 为空的协议内容错误
        /// </summary>
        EmptyContent = 8,

        /// <summary>
        /// 消息类型错误
        /// </summary>
        MessageTypeError = 9,

        /// <summary>
        /// 超时错误
        /// </summary>
        TimeOutError = 10,

        /// <summary>
        /// 内存空间不足
        /// </summary>
        NotEnoughCache = 11,

        /// <summary>
        /// 多余的应答错误
        /// </summary>
        MoreNak = 12,

        /// <summary>
        /// Lis拒绝
        /// </summary>
        LisReject = 13,

        /// <summary>
        /// Lis错误
        /// </summary>
        LisError = 14,

        /// <summary>
        /// Lis环境无效
        /// </summary>
        LisEnvironmentInvalid = 15,

        /// <summary>
        /// 未知的错误
        /// </summary>
        Unknown = 16
    }
}
