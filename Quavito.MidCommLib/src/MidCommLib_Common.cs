/*
 * Wraps the native CommProtocol.dll library and turns what it exposes for a link into managed
 * patient, sample, histogram, scatter, parameter, alert, quality-control and worksheet-query
 * records. A caller first gets a 16-bit id from CreateNetClient, CreateComClient or
 * ParseLocalData. It opens and closes the link with the Begin and End wrappers, then calls
 * ExtractDataType and the Extract methods with that same id. Each Extract method copies a native
 * block with Marshal.PtrToStructure into a private layout struct, whose field order and fixed
 * widths must match the native side. It then decodes each fixed byte field to text through
 * MidCommLib_15ID.ByteArrayToEncode, using the encoding CreateEncoding picks. Sample ids and
 * parameter names pass through MidCommLibConst helpers on the way out.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace   Quavito.MidCommLib
{

    /// <summary>
    /// The class has no fields. Each public method except CreateNetClient, CreateComClient and
    /// ParseLocalData takes a client id, and that id is the only link between successive calls.
    /// </summary>
    public class MidCommLib_Common
    {
        #region define

        /// <summary>
        /// Width constants used as SizeConst values in the layouts below. Because they set field
        /// widths, changing one shifts every later field offset in the structs that use it, and the
        /// native side must change to match.
        /// </summary>
        public class define
        {
            /// <summary>
            /// Each patient field built from one of these constants reserves the constant plus one
            /// byte, so PATIENTNAME_SIZE 128 gives 129-byte name fields.
            /// </summary>
            public const int PATIENTNAME_SIZE = 128;
            public const int PATIENTGENDER_SIZE = 32;
            public const int PATIENTAGETYPE_SIZE = 20;
            public const int PATIENTCHARGETYPE_SIZE = 40;
            public const int PATIENTCHARTNO_SIZE = 36;
            public const int PATIENTBEDNO_SIZE = 36;
            public const int PATIENTDEPARMENT_SIZE = 128;
            /// <summary>
            /// Sender, tester and auditor share a width of 48, which gives 49-byte fields in
            /// _PatientInfo.
            /// </summary>
            public const int PATIENTSENDER_SIZE = 48;
            public const int PATIENTTESTER_SIZE = 48;
            public const int PATIENTAUDITOR_SIZE = 48;
            public const int PATIENTREMARK_SIZE = 200;
            public const int PATIENTTYPE_SIZE = 128;
            public const int PATIENTDIAGNOSE_SIZE = 200;
            /// <summary>
            /// Width for the two mode fields of _SampleInfo, each MODE_SIZE + 1 = 41 bytes.
            /// </summary>
            public const int MODE_SIZE = 40;
            /// <summary>
            /// Fixed lengths of HistoBmp.pBuf and ScatterBmp.pBuf. CopyBmpBuffer never returns more
            /// than this many bytes, whatever nBufLen claims.
            /// </summary>
            public const int HISTOBMP_SIZE = 179254;
            public const int SCATTERBMP_SIZE = 92470;
        }

        #endregion

        #region DLL import functions

        /// <summary>
        /// No CharSet is given, so string arguments marshal as ANSI, the default for C# DllImport.
        /// Every id parameter is a plain int even though the public wrappers take UInt16, so ids
        /// widen on the way in.
        /// </summary>
        [DllImport("CommProtocol.dll")]
        private static extern int MrAddNetClient(string strProtocol, string encoding);

        [DllImport("CommProtocol.dll")]
        public static extern int MrAddComClient(string strProtocol, string encoding);

        [DllImport("CommProtocol.dll")]
        public static extern int MrSetHeartBeat(int nID);

        [DllImport("CommProtocol.dll")]
        private static extern int MrBeginNetServerComm(int nID, string strIPAddress, int nPort);

        [DllImport("CommProtocol.dll")]
        private static extern int MrEndNetServerComm(int nID);

        [DllImport("CommProtocol.dll")]
        private static extern int MrBeginNetClientComm(int nID, string strIPAddress, int nPort);

        /// <summary>
        /// This is the entry point BeginNetClientComm calls for client connections.
        /// </summary>
        [DllImport("CommProtocol.dll")]
        private static extern int MrBeginNetClientCommAnsy(int nID, string strIPAddress, int nPort);

        [DllImport("CommProtocol.dll")]
        private static extern int MrEndNetClientComm(int nID);

        [DllImport("CommProtocol.dll")]
        public static extern int MrBeginComComm(int nID, string strComNum, int nBps, int nParity, int nHand);

        [DllImport("CommProtocol.dll")]
        public static extern int MrEndComComm(int nID);

        [DllImport("CommProtocol.dll")]
        public static extern int MrReadComData(int nID);

        /// <summary>
        /// Returns a pointer to a native ANSI string. ExtractDataType converts it with
        /// PtrToStringAnsi and does not release the pointer.
        /// </summary>
        [DllImport("CommProtocol.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr MrExtractDataType(int nID);

        /// <summary>
        /// Each MrExtract function returns a pointer to a native block for the given id. The
        /// managed wrappers copy it with PtrToStructure into the matching layout struct and do not
        /// free it.
        /// </summary>
        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractPatientInfo(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractSampleInfo(int ID);

        /// <summary>
        /// Histogram and scatter blocks come in a raw (InBin) form and a bitmap (InBmp) form.
        /// ExtractPicResult queries both and treats a zero pointer as absence of that form.
        /// </summary>
        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractWbcInBin(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractRbcInBin(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractPltInBin(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractWbcInBmp(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractRbcInBmp(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractPltInBmp(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractEosInBmp(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractDiffInBin(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractBasoInBin(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractDiffInBmp(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractBasoInBmp(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractParameters(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractAbnormalAlerts(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractHistAbnormalAlerts(int id);

        /// <summary>
        /// Returns a pointer to a _RecvNakedData header whose DataBufPtr leads to the received
        /// bytes themselves.
        /// </summary>
        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractDataBuf(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractQcc(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractQcr(int ID);

        [DllImport("CommProtocol.dll")]
        public static extern IntPtr MrExtractWorkSheetQry(int ID);

        /// <summary>
        /// Takes back the same pointer MrExtractWorkSheetQry returned; ProcessWorkSheetQry passes
        /// it through without marshalling.
        /// </summary>
        [DllImport("CommProtocol.dll")]
        public static extern int MrProcessWorkSheetQry(int ID, IntPtr QryData);

        /// <summary>
        /// nDataLen is forwarded as given, so callers must keep it within databuf.Length.
        /// </summary>
        [DllImport("CommProtocol.dll")]
        public static extern int MrParseLocalData(string strProtocol, Byte[] databuf, int nDataLen);

        #endregion

        #region struct

        /// <summary>
        /// Native patient record. Sequential layout with fixed byte arrays pins each field's width
        /// and offset, so the order and sizes here must match the native structure byte for byte.
        /// Decoding to text happens later, in ExtractAndPrerocessPatientInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct _PatientInfo
        {
            /// <summary>
            /// Sample id uses a literal 50-byte width, the same as in _SampleInfo and
            /// _WorkSheetQry.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public byte[] _SampleID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTNAME_SIZE + 1)]
            public byte[] _FirstName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTNAME_SIZE + 1)]
            public byte[] _LastName;
            /// <summary>
            /// Width comes from PATIENTNAME_SIZE and gives 129 bytes, so editing PATIENTTYPE_SIZE
            /// has no effect on this field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTNAME_SIZE + 1)]
            public byte[] _PatientType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTGENDER_SIZE + 1)]
            public byte[] _Gender;
            /// <summary>
            /// Under default packing this int is aligned to four bytes. The fields before it total
            /// 50 + 3×129 + 33 = 470 bytes, so two padding bytes sit ahead of it and it starts at
            /// offset 472.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int _Age;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTAGETYPE_SIZE + 1)]
            public byte[] _AgeType;
            /// <summary>
            /// Birthday, sample source, medical care number and the four custom fields use literal
            /// widths, with no define constant and no extra byte.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] _Birthday;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTCHARGETYPE_SIZE + 1)]
            public byte[] _ChargeType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] _SampleSource;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTCHARTNO_SIZE + 1)]
            public byte[] _ChartNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTBEDNO_SIZE + 1)]
            public byte[] _BedNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public byte[] _MedicalCareNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTDEPARMENT_SIZE + 1)]
            public byte[] _Department; 
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTSENDER_SIZE + 1)]
            public byte[] _Sender;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTTESTER_SIZE + 1)]
            public byte[] _Tester;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTAUDITOR_SIZE + 1)]
            public byte[] _Auditor;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTREMARK_SIZE + 1)]
            public byte[] _Remark;
            /// <summary>
            /// Width comes from PATIENTREMARK_SIZE and gives 201 bytes; PATIENTDIAGNOSE_SIZE has
            /// the same value but is not what sizes this field.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.PATIENTREMARK_SIZE + 1)]
            public byte[] _Diagnose;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] _Custom1;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] _Custom2;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] _Custom3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] _Custom4;
        }

        /// <summary>
        /// Managed result of ExtractAndPrerocessPatientInfo. It has the same fields as _PatientInfo
        /// with bytes decoded to strings, SampleID already preprocessed, and Age possibly rescaled.
        /// </summary>
        public struct PatientInfo
        {
            public string SampleID;
            public string FirstName;
            public string LastName;
            public string PatientType;
            public string Gender;
            public int Age;
            public string AgeType;
            public string Birthday;
            public string ChargeType;
            public string SampleSource;
            public string ChartNo;
            public string BedNo;
            public string MedicalCareNo;
            public string Department;
            public string Sender;
            public string Tester;
            public string Auditor;
            public string Remark;
            public string Diagnose;
            public string Custom1;
            public string Custom2;
            public string Custom3;
            public string Custom4;
        }

        /// <summary>
        /// Native sample record of 214 bytes in total (50 + 4×20 + 2×41 + 2). All fields are bytes,
        /// so no padding is inserted.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct _SampleInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public byte[] _SampleID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] _TestTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] _SendTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] _SampleTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] _AuditTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.MODE_SIZE + 1)]
            public byte[] _Mode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.MODE_SIZE + 1)]
            public byte[] _AnalyseMode;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] _RecheckFlag;
        }

        /// <summary>
        /// Decoded counterpart returned by ExtractAndPreprocessSampleInfo; its SampleID goes
        /// through the same preprocessing as the patient record's.
        /// </summary>
        public struct SampleInfo
        {
            public string SampleID;
            public string TestTime;
            public string SendTime;
            public string SampleTime;
            public string AuditTime;
            public string Mode;
            public string AnalyseMode;
            public string RecheckFlag;
        }

        /// <summary>
        /// Aggregate returned by ExtractPicResult. The WBC, RBC, PLT and EOS histograms and the
        /// DIFF and BASO scatters each have a bContain flag and an InBmp flag. bContain says
        /// whether either form was found; the InBmp flag says which form filled the data. Only the
        /// matching raw or Bmp array is set and the other stays null.
        /// </summary>
        public struct PicResult
        {
            public bool bContainWbcHistoData;
            public bool bContainRbcHistoData;
            public bool bContainPltHistoData;
            public bool bContainEosHistoData;
            public bool bContainDiffScatterData;
            public bool bContainBasoScatterData;
            public bool bIsWbcHistoInBmp;
            public bool bIsRbcHistoInBmp;
            public bool bIsPltHistoInBmp;
            public bool bIsEosHistoInBmp;
            /// <summary>
            /// One flag serves both scatters. ExtractPicResult sets it in the DIFF block and again
            /// in the BASO block, so when both are present it reflects the BASO form.
            /// </summary>
            public bool bIsScatterInBmp;
            /// <summary>
            /// Boundary positions copied from the raw histogram headers; they stay 0 when a
            /// histogram arrived only as a bitmap.
            /// </summary>
            public int nWbcLyLeft;
            public int nWbcLyMid;
            public int nWbcGranMid;
            public int nWbcGranRight;
            public int nWbcLeft;
            public int nWbcMid;
            public int nWbcRight;
            public int nRbcLeft;
            public int nRbcRight;
            public int nEosLeft;
            public int nEosRight;
            public int nPltLeft;
            public int nPltRight;
            /// <summary>
            /// Point counts for DIFF and BASO, cast to int from the unsigned Scatter.Number.
            /// </summary>
            public int nDiffNumber;
            public int nBasoNumber;
            public int nDiffTotal;
            public int nBasoTotal;
            public int nWbcTotal;
            public int nRbcTotal;
            public int nPltTotal;
            public int nEosTotal;
            /// <summary>
            /// DataLen and MetaLen are passed on unchanged from the raw histogram structs and are
            /// zero when only a bitmap was present. The EOS pair always stays zero, because
            /// ExtractPicResult reads EOS only as a bitmap.
            /// </summary>
            public int nWbcHistoDataLen;
            public int nWbcHistoMetaDataLen;
            public int nRbcHistoDataLen;
            public int nRbcHistoMetaDataLen;
            public int nPltHistoDataLen;
            public int nPltHistoMetaDataLen;
            public int nEosHistoDataLen;
            public int nEosHistoMetaDataLen;
            public Byte[] WbcHistoData;
            public Byte[] RbcHistoData;
            public Byte[] PltHistoData;
            public Byte[] EosHistoData;
            public Byte[] DiffScatterData;
            public Byte[] BasoScatterData;
            public Byte[] WbcHistoBmpData;
            public Byte[] RbcHistoBmpData;
            public Byte[] PltHistoBmpData;
            public Byte[] EosHistoBmpData;
            public Byte[] DiffScatterBmpData;
            public Byte[] BasoScatterBmpData;
        }

        /// <summary>
        /// Raw WBC histogram block: a 1024-byte value array followed by ten four-byte ints, 1064
        /// bytes with no padding. It carries five more int fields than Histogram.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WbcHistogram
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public byte[] Value;
            [MarshalAs(UnmanagedType.I4)]
            public int LyLeft;
            [MarshalAs(UnmanagedType.I4)]
            public int LyMid;
            [MarshalAs(UnmanagedType.I4)]
            public int GranMid;
            [MarshalAs(UnmanagedType.I4)]
            public int GranRight;
            [MarshalAs(UnmanagedType.I4)]
            public int Left;
            [MarshalAs(UnmanagedType.I4)]
            public int Mid;
            [MarshalAs(UnmanagedType.I4)]
            public int Right;
            [MarshalAs(UnmanagedType.I4)]
            public int Total;
            [MarshalAs(UnmanagedType.I4)]
            public int DataLen;
            [MarshalAs(UnmanagedType.I4)]
            public int MetaLen;
        }
        
        /// <summary>
        /// Raw histogram block shared by RBC and PLT: 1024 value bytes then five ints, 1044 bytes.
        /// ExtractPicResult keeps all 1024 bytes for RBC but only the first 128 for PLT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Histogram
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
            public byte[] Value;
            [MarshalAs(UnmanagedType.I4)]
            public int Left;
            [MarshalAs(UnmanagedType.I4)]
            public int Right;
            [MarshalAs(UnmanagedType.I4)]
            public int Total;
            [MarshalAs(UnmanagedType.I4)]
            public int DataLen;
            [MarshalAs(UnmanagedType.I4)]
            public int MetaLen;
        }
        
        /// <summary>
        /// Raw scatter block: 92928 value bytes followed by an unsigned count. The whole array is
        /// handed to the caller as DiffScatterData or BasoScatterData.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct Scatter
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 92928)]
            public Byte[] Value;
            [MarshalAs(UnmanagedType.U4)]
            public UInt32 Number;
        }

        /// <summary>
        /// Bitmap form of a histogram: a fixed HISTOBMP_SIZE buffer plus the number of bytes to
        /// keep. 179254 leaves a remainder of two when divided by four, so under default packing
        /// two padding bytes precede nBufLen.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HistoBmp
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.HISTOBMP_SIZE)]
            public Byte[] pBuf;
            [MarshalAs(UnmanagedType.I4)]
            public int nBufLen;
        }
        
        /// <summary>
        /// Bitmap form of a scatter. Like HistoBmp, 92470 leaves a remainder of two, so nBufLen
        /// follows two padding bytes. Only nBufLen bytes, capped at SCATTERBMP_SIZE, are copied
        /// out.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ScatterBmp
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = define.SCATTERBMP_SIZE)]
            public Byte[] pBuf;
            [MarshalAs(UnmanagedType.I4)]
            public int nBufLen;
        }

        /// <summary>
        /// Native parameter table of exactly 33 entries of 98 bytes each (18+18+16+18+18+5×2), 3234
        /// bytes in total. Marshalling always yields a 33-element array.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct _Parameters
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
            public _Parameter[] ParaArray;
        }

        /// <summary>
        /// One native parameter entry. All fields are byte arrays, so entries pack with no padding,
        /// and the two-byte flag fields are decoded as text like the rest.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct _Parameter
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
            public byte[] _Name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
            public byte[] _Value;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] _Unit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
            public byte[] _High;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
            public byte[] _Low;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] _HighlowFlag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] _AbnormalFlag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] _ActiveEditFlag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] _PassiveEditFlag;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public byte[] _ReagentInvalidFlag;
        }

        /// <summary>
        /// Decoded parameter table, with one Parameter per native entry and names already passed
        /// through ConvertMclParaNameToLdmsParaName.
        /// </summary>
        public struct Parameters
        {
            public Parameter[] ParaArray;
        }

        public struct Parameter
        {
            public string Name;
            public string Value;
            public string Unit;
            public string High;
            public string Low;
            public string HighlowFlag;
            public string AbnormalFlag;
            public string ActiveEditFlag;
            public string PassiveEditFlag;
            public string ReagentInvalidFlag;
        }

        /// <summary>
        /// Six alert bytes that ExtractAlerts reads directly from native memory. There is no
        /// StructLayout attribute, but C# structs default to sequential layout, so the fields map
        /// to six consecutive bytes in declaration order.
        /// </summary>
        public struct AbnormalAlertByte
        {
            public byte WBC_ALERT1;
            public byte WBC_ALERT2;
            public byte WBC_ALERT3;
            public byte RBC_ALERT1;
            public byte RBC_ALERT2;
            public byte PLT_ALERT;
        }

        /// <summary>
        /// Eight one-byte flags in native order. The fields are private bytes, so the layout stays
        /// one byte per flag while callers see bools through the properties.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HistAbnormalFlag
        {
            /// <summary>
            /// Declaration order is the native byte order; reordering or adding fields shifts what
            /// ExtractHistAbnormalAlerts reads.
            /// </summary>
            private byte rm;
            private byte r1;
            private byte r2;
            private byte r3;
            private byte r4;
            
            private byte pm;
            private byte pl;
            private byte ps;

            public bool Rm
            {
                get
                {
                    return ByteToBool(this.rm);
                }
                set
                {
                    this.rm = BoolToByte(value);
                }
            }

            public bool R1
            {
                get
                {
                    return ByteToBool(this.r1);
                }
                set
                {
                    this.r1 = BoolToByte(value);
                }
            }

            public bool R2
            {
                get
                {
                    return ByteToBool(this.r2);
                }
                set
                {
                    this.r2 = BoolToByte(value);
                }
            }

            public bool R3
            {
                get
                {
                    return ByteToBool(this.r3);
                }
                set
                {
                    this.r3 = BoolToByte(value);
                }
            }

            public bool R4
            {
                get
                {
                    return ByteToBool(this.r4);
                }
                set
                {
                    this.r4 = BoolToByte(value);
                }
            }

            public bool Pm
            {
                get
                {
                    return ByteToBool(this.pm);
                }
                set
                {
                    this.pm = BoolToByte(value);
                }
            }

            public bool Pl
            {
                get
                {
                    return ByteToBool(this.pl);
                }
                set
                {
                    this.pl = BoolToByte(value);
                }
            }

            public bool Ps
            {
                get
                {
                    return ByteToBool(this.ps);
                }
                set
                {
                    this.ps = BoolToByte(value);
                }
            }
            
            /// <summary>
            /// Only the value 1 counts as set, so a native byte of 2 or 0xFF reads as false.
            /// Setters store 1 or 0, so a byte that goes through a property round trip can differ
            /// from the original.
            /// </summary>
            private static bool ByteToBool(byte value)
            {
                return value == 1;
            }
            
            private static byte BoolToByte(bool value)
            {
                if (value)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            
            /// <summary>
            /// Returns all eight flags cleared, the same bytes as default(HistAbnormalFlag).
            /// ExtractHistAbnormalAlerts returns it when the native pointer is zero.
            /// </summary>
            public static HistAbnormalFlag Empty
            {
                get
                {
                    return new HistAbnormalFlag
                    {
                      Rm = false,
                      R1 = false,
                      R2 = false,
                      R3 = false,
                      R4 = false,
                      Pm = false,
                      Pl = false,
                      Ps = false,
                    };
                }
            }
        }

        /// <summary>
        /// Header for a raw received buffer, 12 bytes in total. The buffer address arrives in a
        /// four-byte int, which ExtractNakedData casts back to IntPtr.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct _RecvNakedData
        {
            [MarshalAs(UnmanagedType.I4)]
            public int ProtocolType;
            [MarshalAs(UnmanagedType.I4)]
            public int DataBufPtr;
            [MarshalAs(UnmanagedType.I4)]
            public int nBufLen;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct _WorkSheetResponse
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public SampleInfo stSampleInfo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public PatientInfo stPatientInfo;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public String QryMsgCtrlID;
        }

        /// <summary>
        /// Native worksheet query: a 50-byte sample id followed by a 32-byte control id, 82 bytes
        /// with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct _WorkSheetQry
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
            public byte[] _SampleID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] _QryMsgCtrlID;
        }

        /// <summary>
        /// Decoded query returned by ExtractWorkSheetQry. Unlike the patient and sample records,
        /// its SampleID is not run through PreprocessSampleId.
        /// </summary>
        public struct WorkSheetQry
        {
            public String SampleID;
            public String QryMsgCtrlID;
        }

        /// <summary>
        /// Native QC control block: 66 header bytes (4+32+20+10) followed by 32 _QccField entries
        /// of 54 bytes each, 1794 bytes in total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct _Qcc
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] _FileNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] _LotNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] _ExpDate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] _Level;
            /// <summary>
            /// An embedded array of 32 nested structs; their fields are all bytes, so the entries
            /// sit back to back with no padding.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public _QccField[] _QccValue;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct _QccField
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
            public byte[] _Name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] _Unit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] _Mean;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] _Range;
        }

        /// <summary>
        /// Decoded QC control record. QccValue holds 32 entries after ExtractQcc because the native
        /// array has a fixed length, and field names are kept exactly as decoded.
        /// </summary>
        public struct Qcc
        {
            public String FileNo;
            public String LotNo;
            public String ExpDate;
            public String Level;
            public QccField[] QccValue;
        }

        public struct QccField
        {
            public String Name;
            public String Unit;
            public String Mean;
            public String Range;
        }

        /// <summary>
        /// Native QC result block: 86 header bytes (4+32+20+10+20) and 32 _QcrField entries of 64
        /// bytes (18+10+16+10+10), 2134 bytes in total.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct _Qcr
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] _FileNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] _LotNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] _ExpDate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] _Level;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] _TestTime;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public _QcrField[] QcrValue;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct _QcrField
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
            public byte[] _Name;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] _Value;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public byte[] _Unit;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] _High;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
            public byte[] _Low;
        }

        /// <summary>
        /// Decoded QC result. Unlike Qcc, each field Name has been mapped through
        /// ConvertMclParaNameToLdmsParaName.
        /// </summary>
        public struct Qcr
        {
            public String FileNo;
            public String LotNo;
            public String ExpDate;
            public String Level;
            public String TestTime;
            public QcrField[] QcrValue;
        }

        public struct QcrField
        {
            public String Name;
            public String Value;
            public String Unit;
            public String High;
            public String Low;
        }

        #endregion
        
        #region export function
        
        /// <summary>
        /// Registers a network client and returns its id. The int encoding code is turned into the
        /// string form the native call takes. In the default unchecked context the cast keeps only
        /// the low 16 bits of the native result, so -1 becomes 65535 and 65536 becomes 0.
        /// </summary>
        public static UInt16 CreateNetClient(string strProtocol, string strInstrumentName, int encoding)
        {
            var strEncoding = MidCommLibConst.LdmsEncode.TryConvertEncodeValueToStr(encoding);
            return (UInt16)MrAddNetClient(strProtocol, strEncoding);
        }
        
        /// <summary>
        /// Serial counterpart of CreateNetClient, with the same encoding conversion and the same
        /// 16-bit narrowing of the returned id.
        /// </summary>
        public static UInt16 CreateComClient(string strProtocol, string strInstrumentName, int encoding)
        {
            var strEncoding = MidCommLibConst.LdmsEncode.TryConvertEncodeValueToStr(encoding);
            return (UInt16)MrAddComClient(strProtocol, strEncoding);
        }

        public static int SetHeartBeat(UInt16 nID)
        {
            return MrSetHeartBeat(nID);
        }

        /// <summary>
        /// The supplied address is replaced by an empty string before the native call, so the
        /// caller's value is never used; only the id and port reach MrBeginNetServerComm.
        /// </summary>
        public static int BeginNetServerComm(UInt16 nID, string strIPAddress, int nPort)
        {
            strIPAddress = "";
            return MrBeginNetServerComm(nID, strIPAddress, nPort);
        }

        public static int EndNetServerComm(UInt16 nID)
        {
            return MrEndNetServerComm(nID);
        }

        /// <summary>
        /// Routes to the MrBeginNetClientCommAnsy entry point with the id widened to int.
        /// </summary>
        public static int BeginNetClientComm(UInt16 nID, string strIPAddress, int nPort)
        {
            return MrBeginNetClientCommAnsy(nID, strIPAddress, nPort);
        }

        public static int EndNetClientComm(UInt16 nID)
        {
            return MrEndNetClientComm(nID);
        }

        /// <summary>
        /// Turns bHand into 1 or 0 and widens the id to int before calling MrBeginComComm; nBps and
        /// nParity pass through unchanged.
        /// </summary>
        public static int BeginComComm(UInt16 id, string strComNum, int nBps, int nParity, bool bHand)
        {
            int hand = bHand ? 1: 0;
            int mr_id = id;
            return MrBeginComComm(mr_id, strComNum, nBps, nParity, hand);
        }

        public static int EndComComm(UInt16 id)
        {
            return MrEndComComm(id);
        }

        public static int ReadData(UInt16 nID)
        {
            return MrReadComData(nID);
        }

        /// <summary>
        /// Copies the native ANSI text into a managed string; PtrToStringAnsi gives null for a zero
        /// pointer.
        /// </summary>
        public static string ExtractDataType(UInt16 id)
        {
            string DataType = Marshal.PtrToStringAnsi(MrExtractDataType(id));
            return DataType;
        }

        /// <summary>
        /// Maps the encoding code to a .NET Encoding. 0 selects gb2312 and any other value,
        /// including negatives, selects UTF-8, so codes 1 and 65001 both decode as UTF-8.
        /// </summary>
        private static System.Text.Encoding CreateEncoding(int encode)
        {
            System.Text.Encoding encoding = null;
            if (encode == 0)
            {
                encoding = System.Text.Encoding.GetEncoding("gb2312");
            }
            else
            {
                encoding = System.Text.Encoding.GetEncoding("utf-8");
            }
            
            return encoding;
        }
        
        /// <summary>
        /// Reads the native patient block for id, decodes each byte field with one encoding,
        /// rescales one age unit, then normalises SampleID by instrument model and protocol.
        /// PatientInfo is declared without new, so the compiler requires every field to be assigned
        /// before return. A field added to the struct needs its own line here or the method no
        /// longer compiles.
        /// </summary>
        public static PatientInfo ExtractAndPrerocessPatientInfo(UInt16 id, int encode, string instrumentModel, string protocol)
        {
            _PatientInfo PatientInfoTemp = (_PatientInfo)Marshal.PtrToStructure(
                MrExtractPatientInfo(id),
                typeof(_PatientInfo));
            PatientInfo PatientInfo;
            var encoding = CreateEncoding(encode);
            
            PatientInfo.SampleID = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._SampleID, encoding);
            PatientInfo.FirstName = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._FirstName, encoding);
            PatientInfo.LastName = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._LastName, encoding);
            PatientInfo.PatientType = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._PatientType, encoding);
            PatientInfo.Gender = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Gender, encoding);
            // Age is copied as a plain int and changes only through the AgeType check below.
            PatientInfo.Age = PatientInfoTemp._Age;
            PatientInfo.AgeType = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._AgeType, encoding);
            // AgeType code "5" is rewritten as code "3" and the age is multiplied by 7, so Age 2
            // with AgeType "5" becomes Age 14 with AgeType "3". Every other code passes through
            // untouched.
            if (PatientInfo.AgeType.Equals("5"))
            {
                PatientInfo.Age = PatientInfo.Age * 7;
                PatientInfo.AgeType = "3";
            }

            PatientInfo.Birthday = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Birthday, encoding);
            PatientInfo.ChargeType = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._ChargeType, encoding);
            PatientInfo.SampleSource = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._SampleSource, encoding);
            PatientInfo.ChartNo = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._ChartNo, encoding);
            PatientInfo.BedNo = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._BedNo, encoding);
            PatientInfo.MedicalCareNo = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._MedicalCareNo, encoding);
            PatientInfo.Department = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Department, encoding);
            PatientInfo.Sender = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Sender, encoding);
            PatientInfo.Tester = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Tester, encoding);
            PatientInfo.Auditor = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Auditor, encoding);
            PatientInfo.Remark = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Remark, encoding);
            PatientInfo.Diagnose = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Diagnose, encoding);
            PatientInfo.Custom1 = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Custom1, encoding);
            PatientInfo.Custom2 = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Custom2, encoding);
            PatientInfo.Custom3 = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Custom3, encoding);
            PatientInfo.Custom4 = MidCommLib_15ID.ByteArrayToEncode(PatientInfoTemp._Custom4, encoding);
            
            // 预处理
            PatientInfo.SampleID = MidCommLibConst.PreprocessSampleId(PatientInfo.SampleID, instrumentModel, protocol);
            
            return PatientInfo;
        }
        
        /// <summary>
        /// Same pattern as the patient extractor, applied to the sample block: decode every field
        /// with one encoding, then replace SampleID with PreprocessSampleId's result. No field is
        /// rescaled and, with the local declared without new, every field must be assigned.
        /// </summary>
        public static SampleInfo ExtractAndPreprocessSampleInfo(UInt16 id, int encode, string instrumentModel, string protocol)
        {
            var encoding = CreateEncoding(encode);
            
            _SampleInfo SampleInfoTemp = (_SampleInfo)Marshal.PtrToStructure(
                MrExtractSampleInfo(id),
                typeof(_SampleInfo));
            SampleInfo SampleInfo;
            SampleInfo.SampleID = MidCommLib_15ID.ByteArrayToEncode(SampleInfoTemp._SampleID, encoding);
            SampleInfo.TestTime = MidCommLib_15ID.ByteArrayToEncode(SampleInfoTemp._TestTime, encoding);
            SampleInfo.SendTime = MidCommLib_15ID.ByteArrayToEncode(SampleInfoTemp._SendTime, encoding);
            SampleInfo.SampleTime = MidCommLib_15ID.ByteArrayToEncode(SampleInfoTemp._SampleTime, encoding);
            SampleInfo.AuditTime = MidCommLib_15ID.ByteArrayToEncode(SampleInfoTemp._AuditTime, encoding);
            SampleInfo.Mode = MidCommLib_15ID.ByteArrayToEncode(SampleInfoTemp._Mode, encoding);
            SampleInfo.AnalyseMode = MidCommLib_15ID.ByteArrayToEncode(SampleInfoTemp._AnalyseMode, encoding);
            SampleInfo.RecheckFlag = MidCommLib_15ID.ByteArrayToEncode(SampleInfoTemp._RecheckFlag, encoding);
            
            // 预处理
            SampleInfo.SampleID = MidCommLibConst.PreprocessSampleId(SampleInfo.SampleID, instrumentModel, protocol);
            
            return SampleInfo;
        }

        /// <summary>
        /// Collects histogram and scatter data for id. Every PicResult field gets a default first,
        /// because the local is declared without new and so that absent kinds stay false, zero or
        /// null. All native pointers are then fetched. Each data kind is filled from its raw block
        /// when that pointer is non-zero, and otherwise from its bitmap block.
        /// </summary>
        public static PicResult ExtractPicResult(UInt16 id)
        {   
            PicResult pr;
            pr.bContainWbcHistoData = false;
            pr.bContainRbcHistoData = false;
            pr.bContainPltHistoData = false;
            pr.bContainDiffScatterData = false;
            pr.bContainBasoScatterData = false;
            pr.bContainEosHistoData = false;
            pr.nWbcLyLeft = pr.nWbcLyMid = pr.nWbcGranMid = pr.nWbcGranRight = pr.nWbcLeft = pr.nWbcMid = pr.nWbcRight=
                pr.nRbcLeft = pr.nRbcRight = pr.nPltLeft = pr.nPltRight = pr.nEosLeft = pr.nEosRight = 0;
            pr.nDiffNumber = pr.nBasoNumber = 0 ;
            pr.bIsWbcHistoInBmp = pr.bIsRbcHistoInBmp = pr.bIsPltHistoInBmp =
                pr.bIsScatterInBmp = pr.bIsEosHistoInBmp = false;

            pr.BasoScatterBmpData = null;

            pr.WbcHistoData = pr.WbcHistoBmpData = pr.RbcHistoData = pr.RbcHistoBmpData = pr.EosHistoBmpData =
                pr.EosHistoData = pr.PltHistoData = pr.RbcHistoBmpData = 
                pr.PltHistoData = pr.PltHistoBmpData = pr.DiffScatterData =
                pr.DiffScatterBmpData = pr.BasoScatterData = null;
            pr.nDiffTotal = pr.nBasoTotal = pr.nWbcTotal = pr.nRbcTotal = pr.nPltTotal =  pr.nEosTotal = 0;
            pr.nWbcHistoDataLen = pr.nWbcHistoMetaDataLen = 0;
            pr.nRbcHistoDataLen = pr.nRbcHistoMetaDataLen = 0;
            pr.nPltHistoDataLen = pr.nPltHistoMetaDataLen = 0;
            pr.nEosHistoDataLen = pr.nEosHistoMetaDataLen = 0;

            // All extract calls run before any marshalling; a zero pointer from any of them is
            // treated as absence of that form.
            IntPtr WbcHistoBin = MrExtractWbcInBin(id);
            IntPtr RbcHistoBin = MrExtractRbcInBin(id);
            IntPtr PltHistoBin = MrExtractPltInBin(id);

            IntPtr WbcHistoBmp = MrExtractWbcInBmp(id);
            IntPtr RbcHistoBmp = MrExtractRbcInBmp(id);
            IntPtr PltHistoBmp = MrExtractPltInBmp(id);

            IntPtr DiffScatterBin = MrExtractDiffInBin(id);
            IntPtr DiffScatterBmp = MrExtractDiffInBmp(id);

            IntPtr BasoScatterBin = MrExtractBasoInBin(id);
            IntPtr BasoScatterBmp = MrExtractBasoInBmp(id);

            pr.EosHistoData = null;
            // No raw EOS call is made. The pointer is fixed at zero, so the EOS block below can
            // only take the bitmap path and EosHistoData stays null.
            IntPtr EosHistoBin = IntPtr.Zero;
            IntPtr EosHistoBmp = MrExtractEosInBmp(id);

            // Raw data wins when both forms exist. With both WBC pointers non-zero, the header
            // values and the 1024-byte array are used, the bitmap pointer is ignored, and
            // WbcHistoBmpData stays null.
            if(IntPtr.Zero != WbcHistoBin || IntPtr.Zero != WbcHistoBmp)
            {
                pr.bContainWbcHistoData = true;
                if(WbcHistoBin != IntPtr.Zero)
                {
                    WbcHistogram SMeta = (WbcHistogram)Marshal.PtrToStructure(
                        WbcHistoBin, typeof(WbcHistogram));
                    pr.nWbcLeft = SMeta.Left;
                    pr.nWbcMid = SMeta.Mid;
                    pr.nWbcRight = SMeta.Right;
                    pr.nWbcLyLeft = SMeta.LyLeft;
                    pr.nWbcLyMid = SMeta.LyMid;
                    pr.nWbcGranMid = SMeta.GranMid;
                    pr.nWbcGranRight = SMeta.GranRight;
                    // The marshalled array is stored as is, so WbcHistoData always has length 1024
                    // whatever DataLen says.
                    pr.WbcHistoData = SMeta.Value;
                    pr.bIsWbcHistoInBmp = false;
                    pr.nWbcTotal = SMeta.Total;
                    pr.nWbcHistoDataLen = SMeta.DataLen;
                    pr.nWbcHistoMetaDataLen = SMeta.MetaLen;
                }
                else
                {
                    // Bitmap path: only the bitmap bytes are kept, and the boundary, total and
                    // length fields stay 0.
                    HistoBmp SHistogram = (HistoBmp)Marshal.PtrToStructure(
                        WbcHistoBmp, typeof(HistoBmp));
                    pr.bIsWbcHistoInBmp = true;
                    pr.WbcHistoBmpData = CopyBmpBuffer(SHistogram.pBuf, SHistogram.nBufLen);
                }
            }
            
            if(IntPtr.Zero != RbcHistoBin || IntPtr.Zero != RbcHistoBmp)
            {
                pr.bContainRbcHistoData = true;

                if(RbcHistoBin != IntPtr.Zero)
                {
                    Histogram SMeta = (Histogram)Marshal.PtrToStructure(
                        RbcHistoBin, typeof(Histogram));
                    pr.nRbcLeft = SMeta.Left;
                    pr.nRbcRight = SMeta.Right;
                    pr.RbcHistoData = SMeta.Value;
                    pr.bIsRbcHistoInBmp = false;
                    pr.nRbcTotal = SMeta.Total;
                    pr.nRbcHistoDataLen = SMeta.DataLen;
                    pr.nRbcHistoMetaDataLen = SMeta.MetaLen;
                }
                else
                {
                    HistoBmp SHistogram = (HistoBmp)Marshal.PtrToStructure(
                        RbcHistoBmp, typeof(HistoBmp));
                    pr.bIsRbcHistoInBmp = true;
                    pr.RbcHistoBmpData = CopyBmpBuffer(SHistogram.pBuf, SHistogram.nBufLen);
                }
            }

            if(IntPtr.Zero != PltHistoBin || IntPtr.Zero != PltHistoBmp)
            {
                pr.bContainPltHistoData = true;

                if(PltHistoBin != IntPtr.Zero)
                {
                    Histogram SMeta = (Histogram)Marshal.PtrToStructure(
                        PltHistoBin, typeof(Histogram));
                    pr.nPltLeft = SMeta.Left;
                    pr.nPltRight = SMeta.Right;
                    // PLT keeps only the first 128 of the 1024 marshalled bytes in a fresh array,
                    // whereas WBC and RBC keep the full array; DataLen and MetaLen are still
                    // reported as sent.
                    pr.PltHistoData = new Byte[128];
                    for(long nIndex = 0; nIndex < 128; nIndex++)
                    {
                        pr.PltHistoData[nIndex] = SMeta.Value[nIndex];
                    }
                    pr.bIsPltHistoInBmp = false;
                    pr.nPltTotal = SMeta.Total;
                    pr.nPltHistoDataLen = SMeta.DataLen;
                    pr.nPltHistoMetaDataLen = SMeta.MetaLen;
                }
                else
                {
                    HistoBmp SHistogram = (HistoBmp)Marshal.PtrToStructure(
                        PltHistoBmp, typeof(HistoBmp));
                    pr.bIsPltHistoInBmp = true;
                    pr.PltHistoBmpData = CopyBmpBuffer(SHistogram.pBuf, SHistogram.nBufLen);
                }
            }

            if(IntPtr.Zero != EosHistoBin || IntPtr.Zero != EosHistoBmp)
            {
                pr.bContainEosHistoData = true;

                // Since EosHistoBin is always zero, this branch runs whenever EosHistoBmp is
                // non-zero.
                if(EosHistoBin == IntPtr.Zero)
                {
                    HistoBmp SHistogram = (HistoBmp)Marshal.PtrToStructure(
                        EosHistoBmp, typeof(HistoBmp));
                    pr.bIsEosHistoInBmp = true;
                    pr.EosHistoBmpData = CopyBmpBuffer(SHistogram.pBuf, SHistogram.nBufLen);
                }
            }

            if(IntPtr.Zero != DiffScatterBin || IntPtr.Zero != DiffScatterBmp)
            {
                pr.bContainDiffScatterData = true;

                // Raw scatter path keeps the full 92928-byte array. Number is cast from unsigned
                // to int, so a count above int.MaxValue would come out negative.
                if(DiffScatterBin != IntPtr.Zero)
                {
                    Scatter SMeta = (Scatter)Marshal.PtrToStructure(
                        DiffScatterBin, typeof(Scatter));
                    pr.DiffScatterData = SMeta.Value;
                    pr.nDiffNumber = (int)SMeta.Number;
                    pr.bIsScatterInBmp = false;
                }
                else
                {
                    ScatterBmp SScatter = (ScatterBmp)Marshal.PtrToStructure(
                        DiffScatterBmp, typeof(ScatterBmp));
                    pr.bIsScatterInBmp = true;
                    pr.DiffScatterBmpData = CopyBmpBuffer(SScatter.pBuf, SScatter.nBufLen);
                }
            }

            // Same choice as for DIFF. This block writes the shared bIsScatterInBmp again, so with
            // a raw DIFF and a bitmap BASO the flag ends true.
            if(IntPtr.Zero != BasoScatterBin || IntPtr.Zero != BasoScatterBmp)
            {
                pr.bContainBasoScatterData = true;

                if(BasoScatterBin != IntPtr.Zero)
                {
                    Scatter SMeta = (Scatter)Marshal.PtrToStructure(
                        BasoScatterBin, typeof(Scatter));
                    pr.bIsScatterInBmp = false;
                    pr.nBasoNumber = (int)SMeta.Number;
                    pr.BasoScatterData = SMeta.Value;
                }
                else
                {
                    ScatterBmp SScatter = (ScatterBmp)Marshal.PtrToStructure(
                        BasoScatterBmp, typeof(ScatterBmp));
                    pr.bIsScatterInBmp = true;
                    pr.BasoScatterBmpData = CopyBmpBuffer(SScatter.pBuf, SScatter.nBufLen);
                }
            }       

            return pr;
        }
        
        /// <summary>
        /// Copies the first nBufLen bytes of a fixed bitmap buffer, clamped to the buffer. Null
        /// gives length 0; nBufLen 200000 with a 179254-byte buffer gives 179254 bytes; a negative
        /// nBufLen such as -5 gives 0. The result is never null, so a zero or negative length
        /// yields an empty array.
        /// </summary>
        private static Byte[] CopyBmpBuffer(Byte[] buf, int nBufLen)
        {
            int len = (buf == null) ? 0 : Math.Max(0, Math.Min(nBufLen, buf.Length));
            Byte[] data = new Byte[len];
            if (len > 0)
            {
                Array.Copy(buf, data, len);
            }
            return data;
        }

        #region nakedddata
        
        /// <summary>
        /// Marshals the fixed 33-entry parameter table and decodes each entry with the chosen
        /// encoding, mapping each name through ConvertMclParaNameToLdmsParaName. The marshalled
        /// array always has 33 elements, so the length check passes and ParaArray ends up 33 long.
        /// </summary>
        public static Parameters ExtractParameters(UInt16 id, int encode)
        {
            _Parameters Parasothers = (_Parameters)Marshal.PtrToStructure(
                MrExtractParameters(id),
                typeof(_Parameters));
            Parameters Paras = new Parameters();
            Paras.ParaArray = null;
            if(Parasothers.ParaArray.Length > 0)
            {
                // The encoding is resolved once and reused for all ten fields of every entry.
                var encoding = CreateEncoding(encode);
                Paras.ParaArray = new Parameter[Parasothers.ParaArray.Length];
                
                for(int nIndex = 0; nIndex < Parasothers.ParaArray.Length; nIndex++)
                {
                    // 转换为Quavito LDMS体系的名字。如果找不到则不做转换
                    var paraName = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._Name, encoding);
                    Paras.ParaArray[nIndex].Name = MidCommLibConst.ConvertMclParaNameToLdmsParaName(paraName);
                    Paras.ParaArray[nIndex].Value = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._Value, encoding);
                    Paras.ParaArray[nIndex].Unit = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._Unit, encoding);
                    Paras.ParaArray[nIndex].High = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._High, encoding);
                    Paras.ParaArray[nIndex].Low = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._Low, encoding); 
                    Paras.ParaArray[nIndex].HighlowFlag = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._HighlowFlag, encoding);
                    Paras.ParaArray[nIndex].AbnormalFlag = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._AbnormalFlag, encoding);
                    Paras.ParaArray[nIndex].ActiveEditFlag = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._ActiveEditFlag, encoding); 
                    Paras.ParaArray[nIndex].PassiveEditFlag = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._PassiveEditFlag, encoding); 
                    Paras.ParaArray[nIndex].ReagentInvalidFlag = MidCommLib_15ID.ByteArrayToEncode(Parasothers.ParaArray[nIndex]._ReagentInvalidFlag, encoding); 
                }
            }

            return Paras;
        }

        /// <summary>
        /// Copies the six alert bytes for id straight into AbnormalAlertByte, with no decoding or
        /// mapping.
        /// </summary>
        public static AbnormalAlertByte ExtractAlerts(UInt16 id)
        {
            AbnormalAlertByte abnormalAlert =
                 (AbnormalAlertByte)Marshal.PtrToStructure(MrExtractAbnormalAlerts(id), typeof(AbnormalAlertByte));
            return abnormalAlert;
        }

        /// <summary>
        /// A zero pointer returns HistAbnormalFlag.Empty, with every flag false, instead of being
        /// marshalled. Otherwise the eight bytes are copied and read through the bool properties.
        /// </summary>
        public static HistAbnormalFlag ExtractHistAbnormalAlerts(UInt16 id)
        {
            IntPtr retPtr = MrExtractHistAbnormalAlerts(id);
            if (retPtr != IntPtr.Zero)
            {
                HistAbnormalFlag histAbnormal = (HistAbnormalFlag)Marshal.PtrToStructure(retPtr, typeof(HistAbnormalFlag));
                return histAbnormal;
            }
            
            return HistAbnormalFlag.Empty;
        }

        /// <summary>
        /// Get Raw Data.
        /// </summary>
        /// <param name="id"> identity </param>
        /// <returns>Raw Data</returns>
        public static byte[] ExtractNakedData(UInt16 id)
        {
            // The header is copied first; the data bytes themselves are reached through its
            // DataBufPtr.
            _RecvNakedData NakedData = (_RecvNakedData)Marshal.PtrToStructure(MrExtractDataBuf(id), typeof(_RecvNakedData));

            byte[] data = null;
            IntPtr DataPtr = (IntPtr)NakedData.DataBufPtr;
            // Returns null, not an empty array, when the length is zero or negative or the address
            // is zero. Otherwise exactly nBufLen bytes are copied into a new array, so nBufLen 512
            // gives a 512-byte result.
            if (NakedData.nBufLen > 0 && DataPtr != IntPtr.Zero)
            {
                data = new byte[NakedData.nBufLen];
                Marshal.Copy(DataPtr, data, 0, NakedData.nBufLen);
            }

            return data;
        }
        
        #endregion
        
        /// <summary>
        /// Decodes the QC control header and all 32 field entries with one encoding. Names are kept
        /// as decoded, with no LDMS mapping, and because the marshalled array has 32 elements
        /// QccValue is always allocated.
        /// </summary>
        public static Qcc ExtractQcc(UInt16 id, int encode)
        {
            var encoding = CreateEncoding(encode);
            _Qcc QccTemp = (_Qcc)Marshal.PtrToStructure(
                MrExtractQcc(id),
                typeof(_Qcc));
            Qcc Qcc;
            Qcc.FileNo = MidCommLib_15ID.ByteArrayToEncode(QccTemp._FileNo, encoding);
            Qcc.LotNo = MidCommLib_15ID.ByteArrayToEncode(QccTemp._LotNo, encoding);
            Qcc.ExpDate = MidCommLib_15ID.ByteArrayToEncode(QccTemp._ExpDate, encoding);
            Qcc.Level = MidCommLib_15ID.ByteArrayToEncode(QccTemp._Level, encoding);

            Qcc.QccValue = null;
            if (QccTemp._QccValue.Length > 0)
            {
                Qcc.QccValue = new QccField[QccTemp._QccValue.Length];
                for (int i = 0; i < QccTemp._QccValue.Length; ++i)
                {
                    Qcc.QccValue[i].Name = MidCommLib_15ID.ByteArrayToEncode(QccTemp._QccValue[i]._Name, encoding);
                    Qcc.QccValue[i].Mean = MidCommLib_15ID.ByteArrayToEncode(QccTemp._QccValue[i]._Mean, encoding);
                    Qcc.QccValue[i].Unit = MidCommLib_15ID.ByteArrayToEncode(QccTemp._QccValue[i]._Unit, encoding);
                    Qcc.QccValue[i].Range = MidCommLib_15ID.ByteArrayToEncode(QccTemp._QccValue[i]._Range, encoding);
                }
            }

            return Qcc;
        }
        
        /// <summary>
        /// Decodes the QC result header and its 32 field entries, mapping each field name through
        /// ConvertMclParaNameToLdmsParaName as ExtractParameters does.
        /// </summary>
        public static Qcr ExtractQcr(UInt16 id, int encode)
        {
            var encoding = CreateEncoding(encode);
            _Qcr QcrTemp = (_Qcr)Marshal.PtrToStructure(
                MrExtractQcr(id),
                typeof(_Qcr));
            Qcr Qcr;
            Qcr.FileNo = MidCommLib_15ID.ByteArrayToEncode(QcrTemp._FileNo, encoding);
            Qcr.LotNo = MidCommLib_15ID.ByteArrayToEncode(QcrTemp._LotNo, encoding);
            Qcr.ExpDate = MidCommLib_15ID.ByteArrayToEncode(QcrTemp._ExpDate, encoding);
            Qcr.Level = MidCommLib_15ID.ByteArrayToEncode(QcrTemp._Level, encoding);
            Qcr.TestTime = MidCommLib_15ID.ByteArrayToEncode(QcrTemp._TestTime, encoding);

            Qcr.QcrValue = null;
            if (QcrTemp.QcrValue.Length > 0)
            {
                Qcr.QcrValue = new QcrField[QcrTemp.QcrValue.Length];
            }
            // The loop sits outside the length check. It writes into QcrValue only when
            // QcrTemp.QcrValue has entries, and in that case the array above has already been
            // allocated with the same length.
            for (int i = 0; i < QcrTemp.QcrValue.Length; ++i)
            {
                // 转换为Quavito LDMS体系的名字。如果找不到则不做转换
                var paraName = MidCommLib_15ID.ByteArrayToEncode(QcrTemp.QcrValue[i]._Name, encoding);
                Qcr.QcrValue[i].Name = MidCommLibConst.ConvertMclParaNameToLdmsParaName(paraName);
                
                Qcr.QcrValue[i].Value = MidCommLib_15ID.ByteArrayToEncode(QcrTemp.QcrValue[i]._Value, encoding);
                Qcr.QcrValue[i].Unit = MidCommLib_15ID.ByteArrayToEncode(QcrTemp.QcrValue[i]._Unit, encoding);
                Qcr.QcrValue[i].High = MidCommLib_15ID.ByteArrayToEncode(QcrTemp.QcrValue[i]._High, encoding);
                Qcr.QcrValue[i].Low = MidCommLib_15ID.ByteArrayToEncode(QcrTemp.QcrValue[i]._Low, encoding);
            }

            return Qcr;
        }
        
        /// <summary>
        /// Workspace Query Request.
        /// </summary>
        /// <param name="id">identity</param>
        /// <returns>detail see the struct</returns>
        public static WorkSheetQry ExtractWorkSheetQry(UInt16 id, int encode)
        {
            var encoding = CreateEncoding(encode);
            
            // Copies the 82-byte query block for id; both ids are decoded with the chosen encoding
            // and returned without further processing.
            _WorkSheetQry ReqStruct = (_WorkSheetQry)Marshal.PtrToStructure(
                MrExtractWorkSheetQry(id),
                typeof(_WorkSheetQry));

            WorkSheetQry Request;
            Request.SampleID = MidCommLib_15ID.ByteArrayToEncode(ReqStruct._SampleID, encoding);
            Request.QryMsgCtrlID = MidCommLib_15ID.ByteArrayToEncode(ReqStruct._QryMsgCtrlID, encoding);

            return Request;
        }

        /// <summary>
        /// Fetches the native query pointer for id and hands it straight back to
        /// MrProcessWorkSheetQry without marshalling. On the managed side it does not depend on
        /// ExtractWorkSheetQry having been called first.
        /// </summary>
        public static int ProcessWorkSheetQry(UInt16 id)
        {
            IntPtr pIntPtr = MrExtractWorkSheetQry(id);
            return MrProcessWorkSheetQry(id, pIntPtr);
        }

        /// <summary>
        /// Analysis the Local File
        /// </summary>
        public static UInt16 ParseLocalData(string strProtocol, byte[] databuf, int nBufLen)
        {
            // Passes the buffer to the native parser and narrows the returned int to UInt16 as
            // CreateNetClient does, so -1 becomes 65535. nBufLen is forwarded as given and must
            // not exceed databuf.Length.
            return (UInt16)MrParseLocalData(strProtocol, databuf, nBufLen);
        }
        
        #endregion
    }
}
