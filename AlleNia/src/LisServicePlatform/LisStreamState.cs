namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义LIS流的状态类型
    /// </summary>
    public enum LisStreamState : int
    { 
        /// <summary>
        /// 空
        /// </summary>
        None = 0,

        /// <summary>
        /// 没有在干活
        /// </summary>
        Idel = 1,

        /// <summary>
        /// 出错
        /// </summary>
        Fault = 2,

        /// <summary>
        /// 在干活
        /// </summary>
        Work = 3
    }
}
