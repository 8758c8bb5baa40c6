namespace Quavito.AlleNia.LisServicePlatform
{
    /// <summary>
    /// 定义LIS通讯协议的种类
    /// </summary>
    public enum LisProtocol : int
    {
        /// <summary>
        /// HL7协议
        /// </summary>
        HL7 = 0,       

        /// <summary>
        /// Astm协议
        /// </summary>
        Astm = 1
    }
}
