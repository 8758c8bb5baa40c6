/*
 * Holds the settings a LisStreamManager is built from: the channel type, the port, a
 * ReactionInvoke handler and a logger. All four are plain auto-properties with no checks or
 * defaults beyond the type defaults.
 */
namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 表示LIS的环境类
    /// </summary>
    /// 
    public class LisEnvironment
    {
        #region 对外提供的成员
        /// <summary>
        /// 在LIS侧被要求获取或设置通讯环境通道类型(TCPServer,TCPClient)
        /// </summary>
        public LisChannel ChannelType
        {
            get;
            set;
        }

        /// <summary>
        ///在LIS侧被要求获取或设置通讯环境的转换响应方法
        /// </summary>
        public ReactionInvoke NakInvoke
        {
            get;
            set;
        }

        /// <summary>
        ///在LIS侧被要求获取或设置通讯环境的开放端口
        /// </summary>
        public int NetPort
        {
            // CommuncationApp sets this to 5000 together with TcpServer.
            get;
            set;
        }

        /// <summary>
        ///在LIS侧被要求获取或设置通讯环境的日志类
        /// </summary>
        public ILisLogger Logger
        {
            get;
            set;
        }
        #endregion
    }
}
