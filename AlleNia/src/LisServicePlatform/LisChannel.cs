namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义通讯通道类型
    /// </summary>
    public enum LisChannel : int
    {
        /// <summary>
        /// TCP服务器类型
        /// </summary>
        TcpServer =0,

        /// <summary>
        /// Tcp客户端类型
        /// </summary>
        TcpClient =1,
    }
}
