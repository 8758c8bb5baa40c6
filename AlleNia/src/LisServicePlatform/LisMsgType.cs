namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义Lis的通讯消息类型
    /// </summary>
    public enum LisMsgType : int
    {
        /// <summary>
        /// 空消息
        /// </summary>
        None = 0,

        /// <summary>
        /// 命令消息
        /// </summary>
        Cmd = 1,

        /// <summary>
        /// 应答消息
        /// </summary>
        Ack = 2,

        /// <summary>
        /// 事件消息
        /// </summary>
        Evt = 3
    }
}
