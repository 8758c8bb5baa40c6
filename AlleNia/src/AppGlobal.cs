
using Quavito.DAL;

namespace Quavito.AlleNia
{
    /// <summary>
    /// 定义通讯参数类型，主要为了保存在文件之中
    /// </summary>
    public struct ComPara
    {
        /// <summary>
        /// 串口端口
        /// </summary>
        public string comNum;

        /// <summary>
        /// 串口的协议
        /// </summary>
        public string protocol;

        /// <summary>
        /// 串口通讯的波特率
        /// </summary>
        public int bps;

        /// <summary>
        /// 串口的校验码
        /// </summary>
        public int parity;

        /// <summary>
        /// 是否握手
        /// </summary>
        public bool hand;
    }

    /// <summary>
    /// The values start at 0 and rise by one, so ComMode is 0 and NetMode is 1; keep this order if
    /// the numbers are ever stored.
    /// </summary>
    public enum CommuMode
    {
        /// <summary>
        ///串口通讯
        /// </summary>
        ComMode = 0,

        /// <summary>
        /// Socket通讯
        /// </summary>
        NetMode
    }

    /// <summary>
    /// 通讯状态
    /// </summary>
    public enum CommuState
    {
        /// <summary>
        /// 已连接
        /// </summary>
        Connected,

        /// <summary>
        /// 正在连接
        /// </summary>
        Connecting,

        /// <summary>
        /// 未连接
        /// </summary>
        DisConnected,

        /// <summary>
        /// 停止监听
        /// </summary>
        DisListened,

        /// <summary>
        /// 正在监听
        /// </summary>
        Listening
    }

    /// <summary>
    /// 上载检测结果每项的结构
    /// </summary>
    public struct DispCheckData
    {
        /// <summary>
        /// 检测结果的项目名称
        /// </summary>
        public string name;

        /// <summary>
        /// 检测结果的项目值
        /// </summary>
        public string value;

        /// <summary>
        /// 本项的结果参考值范围
        /// </summary>
        public string range;
    }

    /// <summary>
    /// 上载检测结果的结构体
    /// </summary>
    public struct DispDataPara
    {
        /// <summary>
        /// 仪器名称
        /// </summary>
        public string instrumentName;

        /// <summary>
        /// 仪器的工作模式
        /// </summary>
        public string workMode;

        /// <summary>
        /// 仪器检测的样本号
        /// </summary>
        public string sampleID;

        /// <summary>
        /// 仪器检测的时间
        /// </summary>
        public string checkTime;

        /// <summary>
        /// 仪器的原始数据
        /// </summary>
        public byte[] dataBuf;

        /// <summary>
        /// Number of valid bytes in dataBuf; it may be smaller than dataBuf.Length.
        /// </summary>
        public int dataLen;

        /// <summary>
        /// One entry per result item, each holding its name, value and reference range.
        /// </summary>
        public DispCheckData[] paras;
    }

    /// <summary>
    /// 程序使用的本地数据文件的头
    /// </summary>
    public struct LocalDataHead
    {
        /// <summary>
        /// 仪器的名称
        /// </summary>
        public string InstrumentName;

        /// <summary>
        /// 仪器的通讯协议
        /// </summary>
        public int Protocol;

        /// <summary>
        /// 仪器的型号
        /// </summary>
        public string InstrumentType;

        /// <summary>
        /// 仪器本地数据的编码方式
        /// </summary>
        public int EncodeMode;
    }

    /// <summary>
    /// 指示修改的类型
    /// </summary>
    public enum ModifyType
    {
        /// <summary>
        /// The sign carries the direction: -1 removes, 0 edits in place, 1 adds.
        /// </summary>
        Del = -1,
        Change = 0,
        Add = 1
    }

    /// <summary>
    /// 重建连接的数据结构
    /// </summary>
    public struct MsgReConnect
    { 
        /// <summary>
        /// Field used as named; only its int type is known here.
        /// </summary>
        public int i;
        public string instrumnetName;
    }

    /// <summary>
    /// 网络端口参数
    /// </summary>
    public struct NetPara
    { 
        public string ipAddress;
        /// <summary>
        /// Port number; the LIS server uses 5000 separately from this value.
        /// </summary>
        public int port;
        public string protocol;
    }

    /// <summary>
    /// 仪器修改信息
    /// </summary>
    /// <param name="flag"></param>
    /// <param name="curInstrument"></param>
    /// <param name="oldInstrument"></param>
    public delegate void ModifyParaDelegate(ModifyType flag, InstrumentInfo curInstrument, InstrumentInfo oldInstrument);


    /// <summary>
    ///  传给处理线程参数的结构
    /// </summary>
    public struct ProcessArg
    {
        /// <summary>
        /// Tells whether the buffer came from an instrument or from another source.
        /// </summary>
        public bool bFromInstrument;
        public string InstrumentName;
        public string InstrumentModel;
        public string Protocol;

        public ClassCode enClassCode;
        public ProtocolType enProtocol;
        public int encode;

        /// <summary>
        /// Holds a managed array despite the "ptr" name; nDataBufSize gives how many of its bytes
        /// are valid.
        /// </summary>
        public byte[] ptrNakedDataBuf;
        public int nDataBufSize;

        //行为参数
        public CommuMode enCommMode;

        /// <summary>
        /// Used only when enCommMode is NetMode.
        /// </summary>
        public string strIPAddress;
        public int nPort;

        /// <summary>
        /// Used only when enCommMode is ComMode.
        /// </summary>
        public string strComNum;
    }
}
