/*
 * Wraps a native instrument-communication DLL through P/Invoke. A private nested class declares
 * the stdcall, ANSI entry points, and the public static methods forward to them, turning returned
 * native pointers into managed structs with Marshal.PtrToStructure or into strings with
 * Marshal.PtrToStringAnsi. A client is identified by a ushort ID from CreateComClient, for a
 * serial link, or from ParseLocalData, for bytes already in memory, and every other wrapper except
 * GetCommLibVersion takes that ID. The struct types mirror native layouts field by field, with
 * fixed-size inline strings and arrays, so their field order and SizeConst values must match the
 * native side. The managed class holds no fields; all client state lives in the native library,
 * keyed by the ID.
 */
using System;
using System.Runtime.InteropServices;

namespace Quavito.MidCommLib
{
    /// <summary>
    /// 通讯库操作类
    /// </summary>
    public class MidCommLib_XXID
    {
        /// <summary>
        /// Holds the raw DllImport declarations and is private, so callers reach the native library
        /// only through the public wrappers below, which choose and convert these entry points.
        /// Each import binds lazily on its first call, so a missing DLL or entry point surfaces as
        /// an exception at that call rather than when the class loads.
        /// </summary>
        private class MidCommLibImporter_XXID
        {
            /// <summary>
            /// 创建指定类型仪器的通信客户端
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "CreateComClient", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern ushort CreateComClient(string protocol, string instrumentName);

            /// <summary>
            /// 开始客户端通讯
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "BeginComComm", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern int BeginComComm(ushort ID, string comNum, int boundRate, int nParity, bool bHand);

            /// <summary>
            /// 结束客户端通讯
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "EndComComm", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern int EndComComm(ushort ID);

            /// <summary>
            /// 获取仪器上传的病人信息
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractPatientInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractPatientInfo(ushort ID);

            /// <summary>
            /// 获取数据类型
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractDataType", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern string ExtractDataType(ushort ID);

            /// <summary>
            /// 获取参数值
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractParameter", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractParameter(ushort ID);

            /// <summary>
            /// 分析PLT值
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractPltInBin", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractPltInBin(ushort ID);

            /// <summary>
            /// 获取QCC值
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractQcc", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractQcc(ushort ID);

            /// <summary>
            /// 获取QCR值
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractQcr", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractQcr(ushort ID);

            /// <summary>
            /// 获取RBC直方图
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractRbcInBin", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractRbcInBin(ushort ID);

            /// <summary>
            /// 获取WBC差异直方图
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractWbcInBin", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractWbcInBin(ushort ID);

            /// <summary>
            /// Binds the sample-ID entry with a string return; the public ExtractSampleId wrapper
            /// does not use this and goes through ExtractSampleIdPtr, which binds the same entry
            /// point as an IntPtr.
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractSampleId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern string ExtractSampleId(ushort ID);

            /// <summary>
            /// 获取标本信息
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractSampleInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractSampleInfo(ushort ID);

            /// <summary>
            /// 开始接收和分析数据，不同模式仪器分析数据不一样，BC3000用此函数分析数据
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ReadComData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern int ReadComData(ushort ID);

            /// <summary>
            /// 从当前下标到接收的总数据阶段中还包含多少个字节
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "GetLeftDataCount", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern int GetLeftDataCount(ushort ID);
            
            /// <summary>
            /// 获取版本信息
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "GetCommLibVersion", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern string GetCommLibVersion();
            
            /// <summary>
            /// 获取原始数据
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractDataBuf", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractDataBuf(ushort ID);
            
            /// <summary>
            /// Passes the byte array as a pointer to its first element along with a separate
            /// length, so the native side sees only bufLen and cannot check it against the array's
            /// real size.
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ParseLocalData", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern ushort ParseLocalData(int procotol, string instrumentType, byte[] dataBuf, int bufLen);
            
            /// <summary>
            /// Integer form of the data type, which the public ExtractDataType maps to text.
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractIntDataType", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern int ExtractIntDataType(ushort ID);
            
            /// <summary>
            /// Returns a pointer to the eight-int block that ExtractLRegion copies into LRegion.
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractLRegion", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractLRegion(ushort ID);
            
            /// <summary>
            /// Returns a pointer to the eight-int block that ExtractHistWaring copies into
            /// HistWaring.
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractHistWaring", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractHistWaring(ushort ID);
            
            /// <summary>
            /// Returns a pointer to ANSI text, which ExtractAnimalId copies into a managed string.
            /// </summary>
            [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractAnimalId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr ExtractAnimalId(ushort ID);
        }

        #region 结构定义

        /// <summary>
        /// 参数结构
        /// </summary>
        public struct Parameter
        {
            /// <summary>
            /// Fields are copied from native memory in declaration order, since C# structs default
            /// to sequential layout, so reordering, adding or resizing any field shifts every later
            /// one. Each ByValTStr field is a fixed inline character buffer of SizeConst
            /// characters, not a pointer.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Name;                   // 参数名称($)
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _strVal;                 // 字符值，用于参数名字如-MO-$-L
            /// <summary>
            /// Numeric value, laid out directly after the two 18-character buffers.
            /// </summary>
            private float _fVal;

            /// <summary>
            /// 参数名
            /// </summary>
            public string Name
            {
                get { return _Name; }
            }

            /// <summary>
            /// 参数字符值
            /// </summary>
            public string StrVal
            {
                get { return _strVal; }
                // The setter changes only this managed copy; nothing is written back to the native
                // library.
                set { _strVal = value; }
            }

            /// <summary>
            /// 参数浮点值
            /// </summary>
            public float FVal
            {
                get { return _fVal; }
            }
        }

        /// <summary>
        /// 参数列表结构
        /// </summary>
        public struct Parameters
        {
            /// <summary>
            /// Exactly 23 Parameter entries are copied inline from native memory on every read,
            /// whether or not all of them were filled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 23)]
            private Parameter[] para;

            /// <summary>
            /// Positional access, where index must be 0 to 22 or an IndexOutOfRangeException is
            /// thrown; on a default Parameters value that did not come from ExtractParameters, para
            /// is null and this throws a NullReferenceException.
            /// </summary>
            public Parameter this[int index]
            {
                get { return para[index]; }
            }

            /// <summary>
            /// Name lookup uppercases the query, then compares it exactly and case-sensitively with
            /// each entry's Name, returning the first match. For example, "wbc" becomes "WBC" and
            /// matches only an entry stored as "WBC", not one stored as "Wbc". A null query throws
            /// from ToUpper.
            /// </summary>
            public Parameter this[string index]
            {
                get
                {
                    for (int i = 0; i < para.Length; i++)
                    {
                        if (index.ToUpper().Equals(para[i].Name))
                        {
                            // 找到了数据项目
                            return para[i];
                        }
                    }
                    // Reached after scanning all 23 entries without a match; callers probing for
                    // an item that may be absent need a try/catch, because no non-throwing lookup
                    // exists here.
                    throw new Exception("Item not found.");
                }
            }
        }

        /// <summary>
        /// 标本信息结构
        /// </summary>
        public struct SampleInfo
        {
            /// <summary>
            /// Layout is a 50-character ID, a 20-character test time, then a 21-character mode,
            /// back to back in that order.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            private string _SampleId;               // 标本ID
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _TestTime;               // 测试时间
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            private string _Mode;                   // 模式($)

            /// <summary>
            /// 标本ID
            /// </summary>
            public string SampleId
            {
                get { return _SampleId; }
                // ExtractAndPreprocessSampleInfo uses this setter to replace the ID on its managed
                // copy.
                set { _SampleId = value; }
            }

            /// <summary>
            /// 测试时间
            /// </summary>
            public string TestTime
            {
                get { return _TestTime; }
            }

            /// <summary>
            /// 模式
            /// </summary>
            public string Mode
            {
                get { return _Mode; }
            }
        }

        /// <summary>
        /// 质控内容结构项
        /// </summary>
        public struct QccField
        {
            /// <summary>
            /// Each entry holds the mean and range twice: first as text in the two 10-character
            /// buffers, then as the two floats, in exactly this order.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Name;                   // 参数名称($)
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            private string _Mean;                   // 均值($)
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            private string _Range;                  // 范围($)
            private float _fMean;
            private float _fRange;

            public string Name
            {
                get { return _Name; }
            }

            public string Mean
            {
                get { return _Mean; }
            }

            public string Range
            {
                get { return _Range; }
            }

            public float fMean
            {
                get { return _fMean; }
            }

            public float fRange
            {
                get { return _fRange; }
            }
        }

        /// <summary>
        /// QCC质控内容结构
        /// </summary>
        public struct Qcc
        {
            /// <summary>
            /// Three text buffers of 4, 32 and 20 characters come before the 16 inline QccField
            /// entries, so QccValue's native offset depends on those sizes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            private string _FileNo;                 // 期号
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            private string _LotNo;                  // 批号
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _ExpDate;                // 质控物失效日期
            /// <summary>
            /// The array and its elements belong to the managed copy; changing them does not reach
            /// the native data.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public QccField[] QccValue;             // 质控值(含失效日期)
            /// <summary>
            /// 期号
            /// </summary>
            public string FileNo
            {
                get { return _FileNo; }
                // Changes only the managed copy.
                set { _FileNo = value; }
            }

            /// <summary>
            /// 批号
            /// </summary>
            public string LotNo
            {
                get { return _LotNo; }
            }

            public string ExpDate
            {
                get { return _ExpDate; }
            }
        }

        /// <summary>
        /// 质控结果类型项
        /// </summary>
        public struct QcrField
        {
            /// <summary>
            /// An 18-character name, then a 10-character text value, then the float value.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Name;                   // 参数名称
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            private string _Value;                  // 值
            private float _fValue;                  // 值

            public string Name
            {
                get { return _Name; }
            }

            public string Value
            {
                get { return _Value; }
            }

            public float fValue
            {
                get { return _fValue; }
            }
        }

        /// <summary>
        /// QCR质控结果类型
        /// </summary>
        public struct Qcr
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _TestTime;               // QCR测试时间——YYYY-MM-DD hh:mm:ss（如：2012-07-31 09:48:05）($)
            /// <summary>
            /// 28 QcrField entries follow the 20-character test time inline.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
            public QcrField[] QcrValue;             // 参数名仪器上的参数名，参数值为误差结果的百分比（如：0.97）($)
            /// <summary>
            /// 测试时间
            /// </summary>
            public string TestTime
            {
                get { return _TestTime; }
            }
        }

        /// <summary>
        /// Eight consecutive ints copied in declaration order. Renaming a field is harmless, but
        /// reordering changes which native value lands in which field.
        /// </summary>
        public struct HistWaring
        {
            public int Rm;
            public int R1;
            public int R2;
            public int R3;
            public int R4;
            public int Pm;
            public int Ps;
            public int Pl;
        }

        /// <summary>
        /// 直方图结构
        /// </summary>
        public struct Histogram
        {
            /// <summary>
            /// 256 ints copied inline. The PLT, RBC and WBC calls all share this layout, so each
            /// call copies the full array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public int[/*256*/] Value;
        }

        #region VC代码移植模块

        /// <summary>
        /// LRegion结构
        /// </summary>
        public struct LRegion
        {
            /// <summary>
            /// Eight ints, filled by ExtractLRegion.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public int[/*8*/] Value;
        }

        /// <summary>
        /// 原始数据流结构
        /// </summary>
        public struct RecvNakedData
        {
            /// <summary>
            /// The whole 524288-byte array and the int after it are copied on every ExtractDataBuf
            /// call, so each call allocates a new half-megabyte managed array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 524288)]  // 512 * 1024 = 524288
            public byte[/*512 * 1024*/] DataBuf;
            public int nDataBufLen;
        }
        #endregion
        #endregion

        #region 方法封装

        /// <summary>
        /// 开始通讯客户端处理
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <param name="comNum">RS232端口</param>
        /// <param name="boundRate">波特率</param>
        /// <param name="nParity">奇偶校验</param>
        /// <param name="bHand">是否硬件控制</param>
        public static int BeginComComm(UInt16 ID, string comNum          // RS232端口
                                                , int boundRate          // 波特率
                                                , int nParity            // 奇偶校验
                                                , bool bHand)            // 是否硬件控制
        {
            // Forwards port name, baud rate, parity and the hardware-control flag unchanged, and
            // returns the native int as is.
            return MidCommLibImporter_XXID.BeginComComm(ID, comNum, boundRate, nParity, bHand);
        }

        /// <summary>
        /// 结束通讯客户端处理
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        public static int EndComComm(UInt16 ID)
        {
            // Forwards the ID and returns the native result unchanged.
            return MidCommLibImporter_XXID.EndComComm(ID);
        }

        /// <summary>
        /// 获取分析的数据类型（CTR/QCC/QCR三种类型）
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>CTR/QCC/QCR三种类型之一</returns>
        public static string ExtractDataType(UInt16 ID)
        {
            string type = "";
            // Reads the integer entry point rather than the string-returning one and maps the
            // value to text below.
            int iType = MidCommLibImporter_XXID.ExtractIntDataType(ID);
            // 1 maps to "CTR", 2 to "QCC" and 3 to "QCR". Any other value, including 0 or a
            // negative result, leaves the empty string, so callers should treat "" as an
            // unrecognised type.
            switch (iType)
            {
                case 1: type = "CTR"; break;
                case 2: type = "QCC"; break;
                case 3: type = "QCR"; break;
                default: break;
            }
            return type;
        }

        /// <summary>
        /// 获取病人测试数据（包括参数名和浮点数和所检查的模式）
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>Parameters结构体</returns>
        public static Parameters ExtractParameters(UInt16 ID)
        {
            // Copies the 23-entry block behind the native pointer into a new managed struct; later
            // native reads do not update the value already returned.
            return (Parameters)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractParameter(ID),
                typeof(Parameters));
        }

        /// <summary>
        /// 通过该函数可以取得该模式的直方图结构
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>Histogram结构体</returns>
        public static Histogram ExtractPltInBin(UInt16 ID)
        {
            // Copies PLT bins using the shared 256-int Histogram layout; the RBC and WBC methods
            // below follow the same pattern.
            return (Histogram)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractPltInBin(ID),
                typeof(Histogram));
        }

        /// <summary>
        /// 可用于获取质控样本信息
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>Qcc结构体</returns>
        public static Qcc ExtractQcc(UInt16 ID)
        {
            // Copies the QCC header and its 16 QccField entries into a new managed struct.
            return (Qcc)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractQcc(ID),
                typeof(Qcc));
        }

        /// <summary>
        /// 可用于自动质控模式获取质控结果
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>Qcr结构体</returns>
        public static Qcr ExtractQcr(UInt16 ID)
        {
            // Copies the QCR test time and its 28 QcrField entries into a new managed struct.
            return (Qcr)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractQcr(ID),
                typeof(Qcr));
        }

        /// <summary>
        /// 通过该函数可以取得该模式的RBC直方图结构
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>Histogram结构体</returns>
        public static Histogram ExtractRbcInBin(UInt16 ID)
        {
            return (Histogram)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractRbcInBin(ID),
                typeof(Histogram));
        }

        /// <summary>
        /// 通过该函数可以取得该模式的WBC差异直方图结构
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>Histogram结构体</returns>
        public static Histogram ExtractWbcInBin(UInt16 ID)
        {
            return (Histogram)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractWbcInBin(ID),
                typeof(Histogram));
        }

        public static HistWaring ExtractHistWaring(UInt16 ID)
        {
            // Copies the eight ints behind the native pointer into HistWaring, in field order.
            return (HistWaring)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractHistWaring(ID),
                typeof(HistWaring));
        }

        public static string ExtractAnimalId(UInt16 ID)
        {
            // The pointer is read as NUL-terminated ANSI text; the returned string is a managed
            // copy and does not own or free the native memory.
            IntPtr ip = MidCommLibImporter_XXID.ExtractAnimalId(ID);
            string s = Marshal.PtrToStringAnsi(ip);
            return s;
        }
        public static LRegion ExtractLRegion(UInt16 ID)
        {
            // Copies the eight-int block into LRegion.
            return (LRegion)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractLRegion(ID),
                typeof(LRegion));
        }

        /// <summary>
        /// Binds the same native entry point as MidCommLibImporter_XXID.ExtractSampleId, declared
        /// with an IntPtr return so the text can be copied by Marshal.PtrToStringAnsi below.
        /// </summary>
        [DllImport("MidCommLib_XXID.dll", EntryPoint = "ExtractSampleId", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr ExtractSampleIdPtr(ushort ID);

        /// <summary>
        /// 获取标本ID信息
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>标本ID</returns>
        public static string ExtractSampleId(UInt16 ID)
        {
            // The native text is copied into a managed string; the library keeps its own buffer.
            return Marshal.PtrToStringAnsi(ExtractSampleIdPtr(ID));
        }

        /// <summary>
        /// 获取标本信息
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>SampleInfo结构</returns>
        public static SampleInfo ExtractAndPreprocessSampleInfo(UInt16 ID, string instrumentModel,
            string protocol)
        {
            // Reads the same native block as ExtractSampleInfo before changing the ID.
            SampleInfo info = (SampleInfo)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractSampleInfo(ID),
                typeof(SampleInfo));

            // Rewrites only SampleId through MidCommLibConst.PreprocessSampleId using the
            // instrument model and protocol, leaving TestTime and Mode as copied; use
            // ExtractSampleInfo when the unprocessed ID is needed.
            info.SampleId = MidCommLibConst.PreprocessSampleId(info.SampleId, instrumentModel, protocol);
            return info;
        }

        /// <summary>
        /// 获取标本信息
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>SampleInfo结构</returns>
        public static SampleInfo ExtractSampleInfo(UInt16 ID)
        {
            // Raw copy with no ID preprocessing.
            return (SampleInfo)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractSampleInfo(ID),
                typeof(SampleInfo));
        }

        /// <summary>
        /// 读取并处理数据(非实时通讯,是否通讯完成受是否接收到结束协议影响)
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>=0表示收发不能继续，>0表示发送ACK或NAK。这样可以实现数据分析完成一个ACK，从而及时与仪器通讯</returns>
        public static int ReadComData(UInt16 ID)
        {
            // Forwards to the native reader; per the doc above, 0 means exchange cannot continue
            // and a positive value means an ACK or NAK was sent, so callers loop until it returns
            // 0.
            return MidCommLibImporter_XXID.ReadComData(ID);
        }

        /// <summary>
        /// 获取还未处理的接收数据的字节数
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>失败返回-1</returns>
        public static int GetLeftDataCount(UInt16 ID)
        {
            // Forwards the native count unchanged, including the -1 failure value.
            return MidCommLibImporter_XXID.GetLeftDataCount(ID);
        }

        /// <summary>
        /// Like ExtractSampleIdPtr, binds the version entry point with an IntPtr return.
        /// </summary>
        [DllImport("MidCommLib_XXID.dll", EntryPoint = "GetCommLibVersion", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetCommLibVersionPtr();

        /// <summary>
        /// Takes no client ID, so it can be called before any client exists.
        /// </summary>
        public static string GetCommLibVersion()
        {
            // The version string is copied the same way as in ExtractSampleId.
            return Marshal.PtrToStringAnsi(GetCommLibVersionPtr());
        }

        /// <summary>
        /// 创建指定类型仪器的通信客户端
        /// </summary>
        /// <param name="protocol">
        /// 指定通讯协议名称,比如"BC-3000"
        /// </param>
        /// <returns>通讯客户端句柄ID(返回值大于0表示目标通讯客户端已创建;=0表示未创建(未找到该类型仪器支持协议))</returns>
        public static UInt16 CreateComClient(string protocol, string instrumentName)
        {
            // The returned ID is the handle that every per-client call in this class takes. A
            // result of 0 means no client was created, so check for it before calling
            // BeginComComm.
            return MidCommLibImporter_XXID.CreateComClient(protocol, instrumentName);
        }

        /// <summary>
        /// 获取原始数据流
        /// </summary>
        /// <param name="ID">通讯客户端句柄ID</param>
        /// <returns>原始数据流结构</returns>
        public static RecvNakedData ExtractDataBuf(UInt16 ID)
        {
            // Copies the full fixed-size buffer and its trailing int into a new managed struct.
            return (RecvNakedData)Marshal.PtrToStructure(MidCommLibImporter_XXID.ExtractDataBuf(ID),
                typeof(RecvNakedData));
        }

        /// <summary>
        /// 非通讯方式(即导入本地数据)来获得医疗数据
        /// </summary>
        /// <param name="procotol">通讯协议枚举,参考MidCommLibProtocol</param>
        /// <param name="dataBuf">本地数据,参考静态测试数据</param>
        /// <returns>通讯客户端句柄ID</returns>
        public static UInt16 ParseLocalData(int procotol, string instrumentType, byte[] dataBuf, int bufLen)
        {
            // Yields a client ID without any serial link, usable with the same Extract methods.
            // bufLen must not exceed dataBuf.Length, since only the array reference and this count
            // reach the native side.
            return MidCommLibImporter_XXID.ParseLocalData(procotol, instrumentType, dataBuf, bufLen);
        }
        #endregion
    }
}
