/*
 * Wraps a native instrument-communication library through P/Invoke so managed callers can open
 * network or serial links, read instrument data and turn what the library returns into managed
 * values. A private nested class declares the raw StdCall/ANSI entry points. The public static
 * methods either forward to them unchanged or take the IntPtr they return and copy that native
 * memory into one of the structs declared below with Marshal.PtrToStructure. After setup, calls
 * are keyed by a UInt16 ID, which CreateNetClient, CreateComClient or ParseLocalData returns and
 * which the Begin, Read, Extract and End methods take. The structs mirror native layouts through
 * fixed-size ByValArray and ByValTStr fields, so their field sizes and order decide which bytes
 * land where; the class itself holds no fields, and each extract call copies a fresh snapshot.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Quavito.MidCommLib
{
    /// <summary>
    /// MidCommLib_15ID 中间件封装类
    /// </summary>
    public class MidCommLib_15ID
    {
        ///-------------------------------------------------
        /// CLASS MidCommLibImporter_15ID
        /// 
        /// SYNOPSIS
        /// 引用动态链接库。
        /// 
        /// DESCRIPTION
        /// 通过引用dll，将已编译的C++函数直接在C#编程中调用。
        /// </summary>
        private class MidCommLibImporter_15ID
        {
            /// <summary>
            /// 通过net方式通讯。
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <param name="ipAdress">IP地址</param>
            /// <param name="port">端口，默认值9100</param>
            /// <returns></returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern int BeginNetComm(ushort ID, string ipAdress, int port);

            /// <summary>
            /// 结束通过net方式通讯。
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns></returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern int EndNetComm(ushort ID);

            /// <summary>
            /// 创建net子端
            /// <param name="protocol">协议:LIS2-A</param>
            /// <param name="instrumentName">仪器名称</param>
            /// </summary>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern UInt16 CreateNetClient(string protocol, string instrumentName);

            /// <summary>
            /// 创建com子端
            /// <param name="protocol">协议:LIS2-A</param>
            /// <param name="instrumentName">仪器名称</param>
            /// </summary>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern UInt16 CreateComClient(string protocol, string instrumentName);

            /// <summary>
            /// 通过com方式通讯。
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <param name="comNum">串口号</param>
            /// <param name="boundRate">波特率</param>
            /// <param name="nParity">奇偶校验</param>
            /// <param name="bHand">是否硬件流控</param>
            /// <returns></returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern int BeginComComm(ushort ID, string comNum, int boundRate, int nParity, bool bHand);

            /// <summary>
            /// 结束通过com方式通讯。
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns></returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern int EndComComm(ushort ID);

            /// <summary>
            /// 提取仪器一次分析的病人相关数据
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>病人数据指针</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractPatientInfo(UInt16 ID);

            /// <summary>
            /// 提取CBC+DIFF数据嗜碱散点图信息，位图模式
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>嗜碱散点图数据</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractBasoInBitmap(UInt16 ID);

            /// <summary>
            /// 提取仪器采集的数据类型
            /// 返回值为字符类型 CTR该段数据为血常规数据，QCC质控物定义，QCR质控物数据 
            /// </summary>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern string ExtractDataType(UInt16 ID);

            /// <summary>
            /// 提取CBC+DIFF数据白细胞分类散点图信息，位图模式
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>白细胞散点图数据</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractDiffInBitmap(UInt16 ID);

            /// <summary>
            /// 提取仪器一次分析的血常规的参数
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>参数指针</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractParameter(UInt16 ID);

            /// <summary>
            /// 提取PLT直方图信息
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>指向血小板直方图结构的指针</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractPltInBin(UInt16 ID);

            /// <summary>
            /// 提取质控设置信息
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>质控设置信息</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractQcc(UInt16 ID);

            /// <summary>
            /// 提取质控结果项
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>质控结果</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractQcr(UInt16 ID);

            /// <summary>
            /// 提取红细胞直方图
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>红细胞直方图</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractRbcInBin(UInt16 ID);

            /// <summary>
            /// 获取样本编号
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>样本编号</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern string ExtractSampleId(UInt16 ID);

            /// <summary>
            /// 获取样本编号（返回原生字符串指针，内存由动态库管理）
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>样本编号指针</returns>
            [DllImport("MidCommLib_15ID.dll", EntryPoint = "ExtractSampleId", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractSampleIdPtr(UInt16 ID);

            /// <summary>
            /// 提取样本的状态信息（注意不是病人数据）
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>样本状态信息</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractSampleInfo(UInt16 ID);

            /// <summary>
            /// 从net方式下接收仪器数据
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>执行成功返回1</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern int ReadNetData(UInt16 ID);

            /// <summary>
            /// 从com方式下接收仪器数据
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>执行成功返回1</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern int ReadComData(UInt16 ID);

            /// <summary>
            /// 获取当前剩余数据的大小
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>剩余数据的大小</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern int GetLeftDataCount(UInt16 ID);

            /// <summary>
            /// 获得版本信息
            /// </summary>
            /// <returns>字符串版本信息</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern string GetCommLibVersion();

            /// <summary>
            /// 获得版本信息（返回原生字符串指针，内存由动态库管理）
            /// </summary>
            /// <returns>版本信息指针</returns>
            [DllImport("MidCommLib_15ID.dll", EntryPoint = "GetCommLibVersion", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr GetCommLibVersionPtr();

            /// <summary>
            /// 取最后的错误码
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>错误码</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern int GetNetLastError(UInt16 ID);

            /// <summary>
            /// 提取CBC+DIFF数据白细胞分类散点图信息，直接缓存值
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>白细胞分类散点图数据</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractDiffInBin(UInt16 ID);

            /// <summary>
            /// 提取CBC+DIFF数据嗜碱散点图信息，缓存值
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>嗜碱散点图数据</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractBasoInBin(UInt16 ID);

            /// <summary>
            /// 从收到的原始中提取数据
            /// </summary>
            /// <param name="ID">仪器ID</param>
            /// <returns>数据</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractDataBuf(UInt16 ID);

            /// <summary>
            /// 解析测试数据
            /// </summary>
            /// <param name="procotol">协议, 1:QUAVITO_LIS2A</param>
            /// <param name="instrumentType">仪器类型,BC-2800/5800等</param>
            /// <param name="dataBuf">测试数据</param>
            /// <param name="bufLen">测试数据长度</param>
            /// <returns>解析ID号</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern UInt16 ParseLocalData(int procotol, string instrumentType, byte[] dataBuf, int bufLen);

            /// <summary>
            /// 提取仪器采集的数据类型（整型编码）
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>数据类型编码 1:CTR 2:QCC 3:QCR</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern UInt16 ExtractIntDataType(UInt16 ID);

            /// <summary>
            /// 获取样本异常标志
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>样本的异常标志</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractAbnomalAlert(UInt16 ID);

            /// <summary>
            /// 获取WBC直方图信息
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>白细胞直方图</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractWbcInBin(UInt16 ID);

            /// <summary>
            /// 获取ExtractHistWaring直方图信息
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>分类直方图</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
            public static extern IntPtr ExtractHistWaring(UInt16 ID); 

            /// <summary>
            /// 获取仪器总数
            /// </summary>
            /// <param name="ID">仪器ID号</param>
            /// <returns>仪器总数</returns>
            [DllImport("MidCommLib_15ID.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
           public static extern IntPtr ExtractTotal(UInt16 ID);
            
        }

        #region public method
        /// <summary>
        /// 通过net方式通讯。
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <param name="ipAdress">IP地址</param>
        /// <param name="port">端口，默认值9100</param>
        public static int BeginNetComm(UInt16 ID, string ipAdress, int port)
        {
            // Expects the client ID that CreateNetClient returns and hands back the native int
            // status unchanged; the documented default port is not a C# default, so callers always
            // pass a port explicitly.
            return MidCommLibImporter_15ID.BeginNetComm(ID, ipAdress, port);
        }

        /// <summary>
        /// 结束通过net方式通讯。
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        public static int EndNetComm(UInt16 ID)
        {
            // Forwards to the native end call with the same ID used to begin; the native int
            // status comes back untouched.
            return MidCommLibImporter_15ID.EndNetComm(ID);
        }

        /// <summary>
        /// 通过com方式通讯。
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <param name="comNum">串口号</param>
        /// <param name="boundRate">波特率</param>
        /// <param name="nParity">奇偶校验</param>
        /// <param name="bHand">是否硬件流控</param>
        public static int BeginComComm(UInt16 ID, string comNum, int boundRate, int nParity, bool bHand)
        {
            // bHand crosses the boundary with the default P/Invoke bool marshaling, a 4-byte Win32
            // BOOL, and comNum as an ANSI string because the import declares CharSet.Ansi; baud
            // rate and parity are passed through without any check here.
            return MidCommLibImporter_15ID.BeginComComm(ID, comNum, boundRate, nParity, bHand);
        }

        /// <summary>
        /// 结束通过com方式通讯。
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        public static int EndComComm(UInt16 ID)
        {
            // Pass-through counterpart of BeginComComm; the status is returned exactly as the
            // native library reports it.
            return MidCommLibImporter_15ID.EndComComm(ID);
        }

        /// <summary>
        /// 从机器中获取病历信息。
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <param name="encodeMode">编码方式 0:gb2312 1:utf-8</param>
        /// <returns>病历信息</returns>
        public static PatientInfo ExtractPatientInfo(UInt16 ID, int encodeMode)
        {
            //获取返回的病人信息
            ScrPatientInfo scrPatientInfo
                = (ScrPatientInfo)Marshal.PtrToStructure(
                    MidCommLibImporter_15ID.ExtractPatientInfo(ID), typeof(ScrPatientInfo));
            // Both encodings are looked up on every call, whatever encodeMode is. On .NET Core and
            // later, GetEncoding("gb2312") throws unless CodePagesEncodingProvider has been
            // registered, so that registration is a precondition even when encodeMode is 1.
            Encoding encodeGB = Encoding.GetEncoding("gb2312");
            Encoding encodeUtf8 = Encoding.GetEncoding("utf-8");
            //根据类型处理转换
            PatientInfo pInfo;
            // Age is a plain int in the native record, so it is copied directly and does not
            // depend on the encoding switch.
            pInfo.Age = scrPatientInfo.Age;
            // Every string field is set to "" first because C# requires a local struct to be fully
            // assigned before it is returned; these empty values are also the result when
            // encodeMode is neither 0 nor 1.
            pInfo.AgeType = "";
            pInfo.Assessor = "";
            pInfo.BedNo = "";
            pInfo.Custom1 = "";
            pInfo.Custom2 = "";
            pInfo.Custom3 = "";
            pInfo.Custom4 = "";
            pInfo.DeliveryPerson = "";
            pInfo.Department = "";
            pInfo.FeeType = "";
            pInfo.Gender = "";
            pInfo.MedicareNo = "";
            pInfo.Name = "";
            pInfo.PatientNo = "";
            pInfo.Remark = "";
            pInfo.SampleId = "";
            pInfo.SampleSource = "";
            pInfo.TestPerson = "";

            // Example: encodeMode 0 decodes each byte array as GB2312, 1 decodes it as UTF-8, and
            // any other value such as 2 leaves every string empty while Age still holds the native
            // number.
            switch (encodeMode)
            {
                case 0:
                    // Each field is cut at its first zero byte by ByteArrayToEncode, and only the
                    // bytes before that zero are decoded.
                    pInfo.AgeType = ByteArrayToEncode(scrPatientInfo.AgeType, encodeGB);
                    pInfo.Assessor = ByteArrayToEncode(scrPatientInfo.Assessor, encodeGB);
                    pInfo.BedNo = ByteArrayToEncode(scrPatientInfo.BedNo, encodeGB);
                    pInfo.Custom1 = ByteArrayToEncode(scrPatientInfo.Custom1, encodeGB);
                    pInfo.Custom2 = ByteArrayToEncode(scrPatientInfo.Custom2, encodeGB);
                    pInfo.Custom3 = ByteArrayToEncode(scrPatientInfo.Custom3, encodeGB);
                    pInfo.Custom4 = ByteArrayToEncode(scrPatientInfo.Custom4, encodeGB);
                    pInfo.DeliveryPerson = ByteArrayToEncode(scrPatientInfo.DeliveryPerson, encodeGB);
                    pInfo.Department = ByteArrayToEncode(scrPatientInfo.Department, encodeGB);
                    pInfo.FeeType = ByteArrayToEncode(scrPatientInfo.FeeType, encodeGB);
                    pInfo.Gender = ByteArrayToEncode(scrPatientInfo.Gender, encodeGB);
                    pInfo.MedicareNo = ByteArrayToEncode(scrPatientInfo.MedicareNo, encodeGB);
                    pInfo.Name = ByteArrayToEncode(scrPatientInfo.Name, encodeGB);
                    pInfo.PatientNo = ByteArrayToEncode(scrPatientInfo.PatientNo, encodeGB);
                    pInfo.Remark = ByteArrayToEncode(scrPatientInfo.Remark, encodeGB);
                    pInfo.SampleId = ByteArrayToEncode(scrPatientInfo.SampleId, encodeGB);
                    pInfo.SampleSource = ByteArrayToEncode(scrPatientInfo.SampleSource, encodeGB);
                    pInfo.TestPerson = ByteArrayToEncode(scrPatientInfo.TestPerson, encodeGB);
                       break;
                // Decodes the same eighteen fields as the GB2312 branch; the two branches differ
                // only in the Encoding passed.
                case 1:
                    pInfo.AgeType = ByteArrayToEncode(scrPatientInfo.AgeType, encodeUtf8);
                    pInfo.Assessor = ByteArrayToEncode(scrPatientInfo.Assessor, encodeUtf8);
                    pInfo.BedNo = ByteArrayToEncode(scrPatientInfo.BedNo, encodeUtf8);
                    pInfo.Custom1 = ByteArrayToEncode(scrPatientInfo.Custom1, encodeUtf8);
                    pInfo.Custom2 = ByteArrayToEncode(scrPatientInfo.Custom2, encodeUtf8);
                    pInfo.Custom3 = ByteArrayToEncode(scrPatientInfo.Custom3, encodeUtf8);
                    pInfo.Custom4 = ByteArrayToEncode(scrPatientInfo.Custom4, encodeUtf8);
                    pInfo.DeliveryPerson = ByteArrayToEncode(scrPatientInfo.DeliveryPerson, encodeUtf8);
                    pInfo.Department = ByteArrayToEncode(scrPatientInfo.Department, encodeUtf8);
                    pInfo.FeeType = ByteArrayToEncode(scrPatientInfo.FeeType, encodeUtf8);
                    pInfo.Gender = ByteArrayToEncode(scrPatientInfo.Gender, encodeUtf8);
                    pInfo.MedicareNo = ByteArrayToEncode(scrPatientInfo.MedicareNo, encodeUtf8);
                    pInfo.Name = ByteArrayToEncode(scrPatientInfo.Name, encodeUtf8);
                    pInfo.PatientNo = ByteArrayToEncode(scrPatientInfo.PatientNo, encodeUtf8);
                    pInfo.Remark = ByteArrayToEncode(scrPatientInfo.Remark, encodeUtf8);
                    pInfo.SampleId = ByteArrayToEncode(scrPatientInfo.SampleId, encodeUtf8);
                    pInfo.SampleSource = ByteArrayToEncode(scrPatientInfo.SampleSource, encodeUtf8);
                    pInfo.TestPerson = ByteArrayToEncode(scrPatientInfo.TestPerson, encodeUtf8);
                    break;
            }
            // The struct is returned by value, so the caller gets its own copy, detached from
            // native memory.
            return pInfo;
        }

        /// <summary>
        /// 获取精简的异常信息
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>异常信息</returns>
        public static AbnomalAlertBYTE ExtractAbnomalAlert(UInt16 ID)
        {
            // Copies six bytes from the native pointer into AbnomalAlertBYTE, the compact alert
            // form, which is separate from the 36-flag AbnomalAlert carried inside SampleInfo.
            return (AbnomalAlertBYTE)Marshal.PtrToStructure(
                    MidCommLibImporter_15ID.ExtractAbnomalAlert(ID), typeof(AbnomalAlertBYTE));
        }

        /// <summary>
        /// 从机器中截取出嗜碱数据散点图位图。
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>嗜碱位图字节数组</returns>
        public static byte[] ExtractBasoInBitmap(UInt16 ID)
        {
            //获取返回的位图指针
            IntPtr intPtrBmp = MidCommLibImporter_15ID.ExtractBasoInBitmap(ID);
            // A zero pointer means no bitmap is available for this ID, and null is returned before
            // any memory is read.
            if (intPtrBmp == IntPtr.Zero) return null;
            ScatterBMP scatterBmpInfo = (ScatterBMP)Marshal.PtrToStructure(intPtrBmp, typeof(ScatterBMP));

            //取得文件头信息
            BitmapFileHeader bInfo = (BitmapFileHeader)Marshal.PtrToStructure(intPtrBmp, typeof(BitmapFileHeader));
            // bfSize is bounded by the marshaled size of ScatterBMP, 32054 bytes, so the copy
            // below never reads past that. Example: a bfSize of 32054 copies everything, while
            // 40000 returns null. A bfSize of 0 passes the check and yields an empty array.
            if (bInfo.bfSize > Marshal.SizeOf(typeof(ScatterBMP))) return null;

            //复制到字节数组
            byte[] bmpArray = new byte[bInfo.bfSize];
            // The copy starts at the header itself, so the array is a complete BMP file image. The
            // cast of the UInt32 size to int cannot overflow because the size was capped just
            // above.
            Marshal.Copy(intPtrBmp, bmpArray, 0, (int)bInfo.bfSize);
            return bmpArray;
        }

        /// <summary>
        /// 从收到的原始中提取数据
        /// </summary>
        /// <param name="ID">仪器ID</param>
        public static RecvNakedData ExtractDataBuf(UInt16 ID)
        {
            // PtrToStructure copies the full 524288-byte DataBuf on every call, whatever
            // nDataBufLen holds; the length comes back alongside it as a separate field.
            return (RecvNakedData)Marshal.PtrToStructure(
                       MidCommLibImporter_15ID.ExtractDataBuf(ID), typeof(RecvNakedData));
        }

        /// <summary>
        /// 从测试数据中解析
        /// </summary>
        /// <param name="procotol">编码,1:LIS2-A</param>
        /// <param name="instrumentType">仪器名称型号</param>
        /// <param name="dataBuf">测试数据</param>
        /// <param name="bufLen">数据长度</param>
        /// <returns>解析ID</returns>
        public static UInt16 ParseLocalData(int procotol, string instrumentType, byte[] dataBuf, int bufLen)
        {
            // dataBuf is passed as a pointer to its first element, so the native side learns the
            // size only from bufLen. The returned UInt16 is the ID that the Extract methods take
            // for the parsed data.
            return MidCommLibImporter_15ID.ParseLocalData(procotol, instrumentType, dataBuf, bufLen);
        }

        /// <summary>
        /// 提取仪器采集的数据类型
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <returns>CTR:血常规数据，QCC:质控物定义，QCR:质控物数据，其他为空字符串</returns>
        public static string ExtractDataType(UInt16 ID)
        {
            // Starts as "" so any code outside 1–3 yields the empty string.
            string dataType = "";
            // Uses the integer entry point rather than the string-returning ExtractDataType
            // import, so no native string is marshaled here. Example: code 2 gives "QCC", while
            // code 0 or 4 gives "".
            int typeCode = MidCommLibImporter_15ID.ExtractIntDataType(ID);
            switch (typeCode)
            {
                case 1:
                    dataType = "CTR";
                    break;
                case 2:
                    dataType = "QCC";
                    break;
                case 3:
                    dataType = "QCR";
                    break;
            }
            return dataType;
        }

        /// <summary>
        /// 从机器中截取出白细胞分类数据散点图位图。
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>白细胞分类位图字节数组</returns>
        public static byte[] ExtractDiffInBitmap(UInt16 ID)
        {
            //获取返回的位图指针
            IntPtr intPtrBmp = MidCommLibImporter_15ID.ExtractDiffInBitmap(ID);
            // Same flow as ExtractBasoInBitmap: a zero pointer gives null, otherwise the BMP
            // header decides how many bytes to copy.
            if (intPtrBmp == IntPtr.Zero) return null;

            //取得文件头信息
            BitmapFileHeader bInfo = (BitmapFileHeader)Marshal.PtrToStructure(intPtrBmp, typeof(BitmapFileHeader));
            // The cap is again the ScatterBMP size of 32054 bytes, so both scatter bitmaps share
            // one upper bound.
            if (bInfo.bfSize > Marshal.SizeOf(typeof(ScatterBMP))) return null;

            //复制到字节数组
            byte[] bmpArray = new byte[bInfo.bfSize];
            // The result includes the 14-byte file header; an oversized header returns null
            // instead of a truncated image.
            Marshal.Copy(intPtrBmp, bmpArray, 0, (int)bInfo.bfSize);
            return bmpArray;
        }

        /// <summary>
        /// 从仪器中载取出参数信息。
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        public static Parameters ExtractParameters(UInt16 ID)
        {
            // Copies 33 fixed-size Parameter entries in one block; the Parameters indexers then
            // read them by position or by name.
            return (Parameters)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractParameter(ID), typeof(Parameters));
        }

        /// <summary>
        /// 从机器中截取出血小板直方图。
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>血小板直方图</returns>
        public static Histogram ExtractPltInBin(UInt16 ID)
        {
            // Copies the 257-byte bin array and the Left and Right bounds; the RBC histogram uses
            // the same struct and layout.
            return (Histogram)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractPltInBin(ID), typeof(Histogram));
        }

        /// <summary>
        /// 从仪器中载取出质控设置信息。
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>质控设置信息</returns>
        public static Qcc ExtractQcc(UInt16 ID)
        {
            // Copies the four header strings and all 32 QccField slots; the struct carries no
            // count of how many slots are meaningful.
            return (Qcc)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractQcc(ID), typeof(Qcc));
        }

        /// <summary>
        /// 从仪器中载取出质控结果信息。
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>质控结果信息</returns>
        public static Qcr ExtractQcr(UInt16 ID)
        {
            // Same pattern as ExtractQcc, with 32 QcrField slots, each holding name, value and
            // unit strings.
            return (Qcr)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractQcr(ID), typeof(Qcr));
        }

        /// <summary>
        /// 从机器中截取出红细胞直方图。
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>红细胞直方图</returns>
        public static Histogram ExtractRbcInBin(UInt16 ID)
        {
            // Shares the Histogram layout with the PLT histogram, so the two results can be
            // handled by the same code.
            return (Histogram)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractRbcInBin(ID), typeof(Histogram));
        }

        /// <summary>
        /// 获取样本编号
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>样本编号</returns>
        public static string ExtractSampleId(UInt16 ID)
        {
            // The pointer entry point lets PtrToStringAnsi copy the text without freeing it. A
            // string return type would make the interop marshaler free the native buffer with
            // CoTaskMemFree, while the import's note says the library owns that memory. A zero
            // pointer yields null.
            return Marshal.PtrToStringAnsi(MidCommLibImporter_15ID.ExtractSampleIdPtr(ID));
        }

        /// <summary>
        /// 提取样本状态信息并预处理样本编号
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <param name="instrumentModel">仪器型号</param>
        /// <param name="protocol">协议</param>
        /// <returns>样本状态信息</returns>
        public static SampleInfo ExtractAndPreprocessSampleInfo(UInt16 ID, string instrumentModel, string protocol)
        {
            // The native SampleInfo record is copied by value, including the nested 36-flag
            // AbnomalAlert block that follows the six text fields.
            SampleInfo sample = (SampleInfo)Marshal.PtrToStructure(
                     MidCommLibImporter_15ID.ExtractSampleInfo(ID), typeof(SampleInfo));
            // SampleId is the only SampleInfo property with a setter, which lets this step replace
            // it; the change affects only this managed copy, not native memory.
            sample.SampleId = MidCommLibConst.PreprocessSampleId(sample.SampleId, instrumentModel, protocol);
            return sample;
        }

        /// <summary>
        /// 从net方式下接收仪器数据
        /// </summary>
        /// <param name="ID">测量数据ID号</param>
        /// <returns>执行成功则返回1</returns>
        public static int ReadNetData(UInt16 ID)
        {
            // Returns 1 on success according to the import's contract; other values are passed
            // through unchanged.
            return MidCommLibImporter_15ID.ReadNetData(ID);
        }

        /// <summary>
        /// 从com方式下接收仪器数据
        /// </summary>
        /// <param name="ID">仪器数据ID号</param>
        /// <returns>执行成功则返回1</returns>
        public static int ReadComData(UInt16 ID)
        {
            // Serial counterpart of ReadNetData, with the same return convention.
            return MidCommLibImporter_15ID.ReadComData(ID);
        }

        /// <summary>
        /// 获取当前剩余数据的大小
        /// </summary>
        /// <param name="ID">仪器数据ID号</param>
        /// <returns>剩余数据的大小</returns>
        public static int GetLeftDataCount(UInt16 ID)
        {
            // The remaining-data size is returned exactly as the library reports it; nothing here
            // converts units.
            return MidCommLibImporter_15ID.GetLeftDataCount(ID);
        }

        /// <summary>
        /// 提取CBC+DIFF数据白细胞分类散点图信息，直接缓存值
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <returns>白细胞分类散点图数据</returns>
        public static Scatter ExtractDiffInBin(UInt16 ID)
        {
            // Copies the full 92928-byte PointValue buffer plus Number; Number is a separate
            // count, and the buffer length does not change with it.
            return (Scatter)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractDiffInBin(ID), typeof(Scatter));
        }

        /// <summary>
        /// 提取CBC+DIFF数据嗜碱散点图信息，直接缓存值
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <returns>嗜碱散点图数据</returns>
        public static Scatter ExtractBasoInBin(UInt16 ID)
        {
            // Same Scatter layout as the WBC differential cache, read from the baso entry point.
            return (Scatter)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractBasoInBin(ID), typeof(Scatter));
        }

        /// <summary>
        /// 获取ExtractHistWaring信息
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <returns>分类直方图</returns>
        public static HistWaring ExtractHistWaring(UInt16 ID)
        {
            // Copies eight ints in declared order, so the field order of HistWaring has to match
            // the native record.
            return (HistWaring)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractHistWaring(ID), typeof(HistWaring));
        }

        /// <summary>
        /// 获取仪器总数
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <returns>仪器总数</returns>
        public static Total ExtractTotal(UInt16 ID)
        {
            // Copies five int totals in the order BasoTotal, DiffTotal, WbcTotal, RbcTotal,
            // PltTotal.
            return (Total)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractTotal(ID), typeof(Total));
        }

        /// <summary>
        /// 获得版本信息
        /// </summary>
        /// <returns>字符串版本信息</returns>
        public static string GetCommLibVersion()
        {
            // Uses the pointer import for the same reason as ExtractSampleId: the copied string is
            // managed, and the native version buffer is left to the library. A zero pointer gives
            // null.
            return Marshal.PtrToStringAnsi(MidCommLibImporter_15ID.GetCommLibVersionPtr());
        }

        /// <summary>
        /// 获取WBC直方图信息
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <returns>白细胞直方图</returns>
        public static WbcHistogram ExtractWbcInBin(UInt16 ID)
        {
            // WbcHistogram adds four boundary ints after the same 257-byte bin array that
            // Histogram uses.
            return (WbcHistogram)Marshal.PtrToStructure(MidCommLibImporter_15ID.ExtractWbcInBin(ID), typeof(WbcHistogram));
        }

        /// <summary>
        /// 取最后的错误码
        /// </summary>
        /// <param name="ID">仪器ID号</param>
        /// <returns>错误码</returns>
        public static int GetNetLastError(UInt16 ID)
        {
            // The error code is returned as a raw int; its meanings are defined by the native
            // library.
            return MidCommLibImporter_15ID.GetNetLastError(ID);
        }
        #endregion

        #region private method
        /// <summary>
        /// 把以null结尾的byte数组转换成string类型对象
        /// </summary>
        /// <param name="scrData">以null结尾的byte数组</param>
        /// <param name="encode">编码方式</param>
        /// <returns>字符串</returns>
        public static string ByteArrayToEncode(byte[] scrData, Encoding encode)
        {
            // n starts at 0 and is set only when a zero byte is found, so an array with no
            // terminator decodes to the empty string rather than to all of its bytes.
            int n = 0;
            // Scans from the start for the first zero byte; a null scrData throws
            // NullReferenceException when Length is read.
            for (int i = 0; i < scrData.Length; i++)
            {
                // Example: {0x41, 0x42, 0x00, 0x43} stops at index 2, so n = 2 and only the first
                // two bytes are decoded. An array that starts with 0 gives "".
                if (scrData[i] == 0)
                {
                    n = i;
                    break;
                }
            }
            // Stopping at the first zero byte does not split characters in GB2312 or UTF-8, since
            // neither uses a zero byte inside a multibyte sequence.
            return encode.GetString(scrData, 0, n);
        }

        /// <summary>
        /// 创建net子端
        /// </summary>
        /// <param name="protocol">协议 LIS2-A</param>
        /// <param name="instrumentName">仪器名称 BC2800</param>
        /// <returns>客户端ID</returns> 
        public static UInt16 CreateNetClient(string protocol, string instrumentName)
        {
            // The returned UInt16 is the client ID that BeginNetComm and the other ID-taking
            // methods expect; both strings are passed as ANSI.
            return MidCommLibImporter_15ID.CreateNetClient(protocol, instrumentName);
        }



        /// <summary>
        /// 创建com子端
        /// </summary>
        /// <param name="protocol">协议 LIS2-A</param>
        /// <param name="instrumentName">仪器名称 BC2800</param>
        /// <returns>客户端ID</returns> 
        public static UInt16 CreateComClient(string protocol, string instrumentName)
        {
            // Serial counterpart of CreateNetClient; the ID it returns goes to BeginComComm,
            // ReadComData and EndComComm.
            return MidCommLibImporter_15ID.CreateComClient(protocol, instrumentName);
        }
        #endregion
        #region public struct
        /// <summary>
        /// LIS 样本状态信息（Message SI）
        /// </summary>
        public struct SampleInfo
        {
            /// <summary>
            /// ByValTStr fields are inline fixed-size character arrays. With the default ANSI
            /// charset for structs, each char is one byte, so SampleId occupies 50 bytes and is
            /// read up to its first NUL.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
            private string _SampleId;
            /// <summary>
            /// The setter exists so ExtractAndPreprocessSampleInfo can overwrite the value; the
            /// other properties are read-only.
            /// </summary>
            public string SampleId { get { return _SampleId; } set { _SampleId = value; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _TestTime;
            /// <summary>
            /// Times arrive as text of up to 20 bytes and are not parsed into DateTime here.
            /// </summary>
            public string TestTime { get { return _TestTime; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _DeliveryTime;
            public string DeliveryTime { get { return _DeliveryTime; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _DrawTime;
            public string DrawTime { get { return _DrawTime; } }
            /// <summary>
            /// Mode and AnaMode are 41-byte inline text fields; the six strings together take 50 +
            /// 20 + 20 + 20 + 41 + 41 = 192 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
            private string _Mode;
            public string Mode { get { return _Mode; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 41)]
            private string _AnaMode;
            public string AnaMode { get { return _AnaMode; } }
            /// <summary>
            /// Embedded inline at offset 192. Each bool in AbnomalAlert marshals as a 4-byte Win32
            /// BOOL by default, so this block is 36 × 4 = 144 bytes.
            /// </summary>
            public AbnomalAlert AlertFlag;
        }

        /// <summary>
        /// Qcc Field
        /// </summary>
        public struct QccField
        {
            /// <summary>
            /// Each QccField is 18 + 16 + 10 + 10 = 54 one-byte characters; Mean and Range stay as
            /// text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Name;
            public string Name { get { return _Name; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            private string _Unit;
            public string Unit { get { return _Unit; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            private string _Mean;
            public string Mean { get { return _Mean; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            private string _Range;
            public string Range { get { return _Range; } }
        }

        /// <summary>
        /// 质控设置参数（Message QCC）
        /// </summary>
        public struct Qcc
        {
            /// <summary>
            /// The header fields total 4 + 32 + 20 + 10 = 66 bytes and are followed by the field
            /// array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            private string _FileNo;
            public string FileNo { get { return _FileNo; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            private string _LotNo;
            public string LotNo { get { return _LotNo; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _ExpDate;
            public string ExpDate { get { return _ExpDate; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            private string _Level;
            public string Level { get { return _Level; } }
            /// <summary>
            /// ByValArray inlines exactly 32 QccField records, so the whole Qcc block is 66 + 32 ×
            /// 54 = 1794 bytes, and QccValue always has 32 elements after marshaling.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public QccField[] QccValue;
        }

        /// <summary>
        /// Qcr Field
        /// </summary>
        public struct QcrField
        {
            /// <summary>
            /// Each QcrField is 18 + 10 + 16 = 44 bytes; Value is kept as text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Name;
            public string Name { get { return _Name; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
            private string _Value;
            public string Value { get { return _Value; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            private string _Unit;
            public string Unit { get { return _Unit; } }
        }

        /// <summary>
        /// 质控结果（Message QCR）
        /// </summary>
        public struct Qcr
        {
            /// <summary>
            /// A header of 4 + 32 + 20 = 56 bytes precedes the field array.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
            private string _FileNo;
            public string FileNo { get { return _FileNo; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            private string _LotNo;
            public string LotNo { get { return _LotNo; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            private string _TestTime;
            public string TestTime { get { return _TestTime; } }
            /// <summary>
            /// 32 inline QcrField records give 56 + 32 × 44 = 1464 bytes in total; the array length
            /// is fixed at 32.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public QcrField[] QcrValue;
        }

        /// <summary>
        /// 样本异常信息
        /// </summary>
        public struct AbnomalAlert
        {
            /// <summary>
            /// Field order is the native order, and each bool maps to one 4-byte slot, so
            /// inserting, removing or reordering a field shifts every later flag; the struct holds
            /// 36 flags.
            /// </summary>
            public bool WBC_LEFT_SHIFT_A;
            public bool WBC_RIGHT_SHIFT_A;
            public bool WBC_GRAN_A;
            public bool WBC_RBC_RESIST_A;
            public bool WBC_ABN_SCATTER_A;//WBC分布异常
            public bool WBC_ATL_A;//目测异型淋巴
            public bool WBC_NEU_LOW;   //中性粒细胞绝对值降低异常
            public bool WBC_NEU_HIGH;
            public bool WBC_LYM_LOW;   //淋巴细胞绝对值降低
            public bool WBC_LYM_HIGH;
            public bool WBC_MON_HIGH;  //单核细胞绝对值升高
            public bool WBC_EOS_HIGH;  //嗜酸性粒细胞绝对值升高
            public bool WBC_BAS_HIGH;   //嗜碱性粒细胞绝对值升高
            public bool WBC_COUNT_LOW; //白细胞绝对值降低
            public bool WBC_COUNT_HIGH;
            public bool RBC_DISTRI;    //红细胞分布异常
            public bool RBC_ANISOCYTOSIS; //红细胞大小不等
            public bool RBC_MICROCYTOSIS; //小细胞性贫血
            public bool RBC_MACROCYTOSIS; //大细胞性贫血
            public bool RBC_ERYTHROCYTOSIS;//红细胞增多
            public bool RBC_AGGLUTINATION_A;//红细胞凝集
            public bool HGB_INTERFERENCE_A; //血红蛋白检测干扰 请复查全血细胞计数
            public bool HGB_ANEMIA;    //贫血
            public bool HGB_HYPOCHROMIA; //低色素性贫血
            public bool HGB_TURBIDITY_A; //血红蛋白检测浊度太大
            public bool RBC_DIMORPHIC;   //双形性贫血
            public bool RBC_IRON_DEFICIENCY_A;
            public bool PLT_PENIA;      //血小板减少
            public bool PLT_THROMBOCYTOSIS;//血小板增多
            public bool PLT_DISTRIBUTION;//血小板分布异常
            public bool PLT_AGGLUTINATION_A;//血小板凝集
            public bool PLT_MICROTHROMBOCY;//微小血小板
            public bool WBC_ASPABN;       //疑似血小板聚集
            public bool WBC_WBCABN;       //疑似白细胞聚集
            public bool RBC_RBCHGBABN;    //红细胞比积与血红蛋白不匹配
            public bool RBC_RBCHGBDOUBT;  //红细胞比积与血红蛋白比有可能不匹配

        }

        /// <summary>
        /// 样本异常信息（精简版）
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct AbnomalAlertBYTE
        {
            /// <summary>
            /// Six one-byte fields with sequential layout and no padding, six bytes in all; the
            /// meaning of individual bits comes from the native library.
            /// </summary>
            public byte WBC_ALERT1;
            public byte WBC_ALERT2;
            public byte WBC_ALERT3;
            public byte RBC_ALERT1;
            public byte RBC_ALERT2;
            public byte PLT_ALERT;
        }

        /// <summary>
        /// 位图文件头(注意, 为避免内存拷贝错误, 应使用StructLayout显式定义域结构类型和大小)
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        private struct BitmapFileHeader
        {
            /// <summary>
            /// Explicit offsets reproduce the packed 14-byte BMP file header. Sequential layout
            /// would align the UInt32 bfSize to offset 4 and read the wrong bytes.
            /// </summary>
            [FieldOffset(0)]
            public UInt16 bfType;
            /// <summary>
            /// Total file size in bytes; the bitmap extractors use it both for the size check and
            /// as the copy length.
            /// </summary>
            [FieldOffset(2)]
            public UInt32 bfSize;
            [FieldOffset(6)]
            public UInt16 Reserved1;
            [FieldOffset(8)]
            public UInt16 Reserved2;
            /// <summary>
            /// OffBits at offset 10 is four bytes long, so the header ends at byte 14.
            /// </summary>
            [FieldOffset(10)]
            public UInt32 OffBits;
        };

        /// <summary>
        /// 获取ExtractHistWaring直方图信息
        /// </summary>
        public struct HistWaring
        {
            /// <summary>
            /// Eight ints, 32 bytes, copied in declared order; the names are kept as the native
            /// record defines them.
            /// </summary>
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
        /// 直方图数据格式
        /// </summary>
        public struct Histogram
        {
            /// <summary>
            /// 257 bytes inline are followed by two ints. The ints align to offset 260, so three
            /// padding bytes sit between them and the struct is 268 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 257)]
            private byte[] _Value;
            public byte[] Value { get { return _Value; } }
            /// <summary>
            /// Left and Right come straight from native memory; nothing here checks that they fall
            /// within 0–256.
            /// </summary>
            public int Left;
            public int Right;
        }

        /// <summary>
        /// 白细胞直方图数据格式
        /// </summary>
        public struct WbcHistogram
        {
            /// <summary>
            /// Same 257-byte array and padding as Histogram; the four boundary ints start at offset
            /// 260, giving 276 bytes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 257)]
            private byte[] _Value;
            public byte[] Value { get { return _Value; } }
            public int m_LyLeft;
            public int m_LyMid;
            public int m_GranMid;
            public int m_GranRight;
        }
        /// <summary>
        /// 病人信息
        /// </summary>
        public struct PatientInfo
        {
            /// <summary>
            /// 样本编号	
            /// </summary>
            public string SampleId;
            /// <summary>
            /// 姓名	
            /// </summary>
            public string Name;
            /// <summary>
            /// 性别	Male/Female/Unknown/Null
            /// </summary>
            public string Gender;
            /// <summary>
            /// 年龄	
            /// 0~150
            /// </summary>
            public int Age;
            /// <summary>
            /// 年龄单位
            /// Year/Month/Day/Null
            /// </summary>
            public string AgeType;
            /// <summary>
            /// 费用类别
            /// </summary>
            public string FeeType;
            /// <summary>
            /// 样本来源
            /// </summary>
            public string SampleSource;
            /// <summary>
            /// 病人ID	
            /// </summary>
            public string PatientNo;
            /// <summary>
            /// 病床号
            /// </summary>
            public string BedNo;
            /// <summary>
            /// 医疗证号
            /// </summary>
            public string MedicareNo;
            /// <summary>
            /// 科室
            /// </summary>
            public string Department;
            /// <summary>
            /// 送检医生
            /// </summary>
            public string DeliveryPerson;
            /// <summary>
            /// 操作员
            /// </summary>
            public string TestPerson;
            /// <summary>
            /// 审核医生
            /// </summary>
            public string Assessor;
            /// <summary>
            /// 备注
            /// </summary>
            public string Remark;
            /// <summary>
            /// 自定义字段一
            /// </summary>
            public string Custom1;
            /// <summary>
            /// 自定义字段二
            /// </summary>
            public string Custom2;
            /// <summary>
            /// 自定义字段三
            /// </summary>
            public string Custom3;
            /// <summary>
            /// 自定义字段四 
            /// </summary>
            public string Custom4;
        }

        /// <summary>
        /// 捕获点格式
        /// 包含点的位置，点类型：正常（红点）／异常（蓝点）
        /// </summary>
        public struct Point
        {
            /// <summary>
            /// Three one-byte fields, so each point is three bytes with no padding.
            /// </summary>
            public byte x;
            public byte y;
            public byte style;
        };

        /// <summary>
        ///  接收原始数据
        /// </summary>
        public struct RecvNakedData
        {
            /// <summary>
            /// 524288 bytes (512 KiB) are inline, so each ExtractDataBuf call allocates and copies
            /// a managed array of that size.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 524288)]
            public byte[] DataBuf;
            /// <summary>
            /// The length follows the buffer at offset 524288, which is already 4-aligned.
            /// </summary>
            public int nDataBufLen;
        }

        /// <summary>
        /// 直接获取缓存点集
        /// </summary>
        public struct Scatter
        {
            /// <summary>
            /// 92928 bytes are inline; Number follows at offset 92928 as a 4-byte unsigned count.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 92928)]
            public byte[] PointValue;
            public uint Number;       //点个数
        }

        /// <summary>
        /// 散点图位图
        /// </summary>
        public struct ScatterBMP
        {
            /// <summary>
            /// Only its marshaled size, 32054 bytes, matters to the bitmap extractors, which use it
            /// as the largest bfSize they accept.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32054)]
            public byte[] DataBuf;
        }

        /// <summary>
        /// 获取样本信息时由机器传送过来的原始数据格式
        /// </summary>
        public struct ScrPatientInfo
        {
            /// <summary>
            /// Raw byte arrays are used instead of ByValTStr so ExtractPatientInfo can choose
            /// GB2312 or UTF-8; ByValTStr would decode with the system ANSI code page.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public byte[] SampleId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
            public byte[] Name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public byte[] Gender;
            /// <summary>
            /// Age sits at offset 50 + 129 + 33 = 212, already a multiple of 4, so no padding
            /// precedes it.
            /// </summary>
            public int Age;
            /// <summary>
            /// The arrays after Age total 793 bytes, so the data ends at byte 1009 and the struct
            /// is padded to 1012 for int alignment.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
            public byte[] AgeType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 41)]
            public byte[] FeeType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] SampleSource;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 37)]
            public byte[] PatientNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 37)]
            public byte[] BedNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public byte[] MedicareNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
            public byte[] Department;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] DeliveryPerson;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] TestPerson;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)]
            public byte[] Assessor;
            /// <summary>
            /// Remark is the largest field at 201 bytes; ByteArrayToEncode reads it only up to its
            /// first zero byte.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 201)]
            public byte[] Remark;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Custom1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Custom2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Custom3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] Custom4;
        }

        /// <summary>
        /// 获取仪器数目
        /// </summary>
        public struct Total
        {
            /// <summary>
            /// Five ints, 20 bytes, in the order ExtractTotal copies them.
            /// </summary>
            public int BasoTotal;
            public int DiffTotal;
            public int WbcTotal;
            public int RbcTotal;
            public int PltTotal;
        }
        #endregion
        #region public class

        /// <summary>
        /// 参数项
        /// </summary>
        public struct Parameter
        {
            /// <summary>
            /// Each Parameter holds five text fields of 18, 18, 16, 18 and 18 bytes, then Flag and
            /// EditFlag; Val, High and Low stay as strings.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Name;
            public string Name { get { return _Name; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Val;
            public string Val { get { return _Val; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
            private string _Unit;
            public string Unit { get { return _Unit; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _High;
            public string High { get { return _High; } }
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 18)]
            private string _Low;
            public string Low { get { return _Low; } }
            /// <summary>
            /// With the structs' default ANSI charset, a char field marshals as one byte, so Flag
            /// is a single byte and a Parameter totals 88 + 1 + 2 = 91 bytes.
            /// </summary>
            public char Flag;
            /// <summary>
            /// EditFlag is 2 bytes inline and closes the record.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
            private string _EditFlag;
            public string EditFlag { get { return _EditFlag; } }
        }

        /// <summary>
        /// 参数集
        /// </summary>
        public struct Parameters
        {
            /// <summary>
            /// 33 inline Parameter records take 33 × 91 = 3003 bytes. After marshaling, para always
            /// has 33 elements, but in default(Parameters) it is null.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            private Parameter[] para;
            /// <summary>
            /// Returns 33 for a marshaled value; on default(Parameters) it throws
            /// NullReferenceException because para is null.
            /// </summary>
            public int Length { get { return para.Length; } }
            public Parameter this[int index]
            {
                // Positional access uses the array's own bounds check, so an index outside 0–32
                // throws IndexOutOfRangeException.
                get { return para[index]; }
            }
            public Parameter this[string index]
            {
                get
                {
                    // Linear scan in array order; if two entries share a name, the first one is
                    // returned.
                    for (int i = 0; i < para.Length; i++)
                    {
                        // Only the query is upper-cased, and string Equals is ordinal and
                        // case-sensitive, so "wbc" matches a stored "WBC" but never a stored
                        // "Wbc"; a null index throws NullReferenceException.
                        if (index.ToUpper().Equals(para[i].Name))
                        {
                            return para[i];
                        }
                    }
                    // Reached when no name matches; the caller gets a plain Exception rather than
                    // a default Parameter.
                    throw new Exception("Item not found.");

                }
            }
        }
        #endregion
    }
}
