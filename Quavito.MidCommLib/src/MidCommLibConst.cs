/*
 * Holds the shared constants and static helpers used when data passes between this library and
 * LDMS: encoding codes, message type tags, protocol codes, and two parallel sets of parameter
 * names. The MCL names differ from the LDMS names in three places: the lymphocyte count, the
 * lymphocyte percentage and the granulocyte Y-width entry. The MCL set also has two names with no
 * LDMS counterpart. ConvertMclParaNameToLdmsParaName bridges the two sets, and IsNonCBCPara
 * expects the LDMS spelling, so names should be converted before they are tested. No helper keeps
 * any state.
 */
using System;
using System.Net.Sockets;

namespace Quavito.MidCommLib
{
    /// <summary>
    /// Quavito.MidCommLib通用常量类
    /// </summary>
    public class MidCommLibConst
    {
        //MidCommLib与Ldms之间传输的常量信息
        /// <summary>
        /// 编码枚举
        /// </summary>
        public class LdmsEncode
        {
            /// <summary>
            /// Numeric encoding codes; TryConvertEncodeValueToStr treats any value other than these
            /// two as UTF-8.
            /// </summary>
            public const int LDMSENCODE_GBK = 0;
            public const int LDMSENCODE_UTF8 = 1;

            /// <summary>
            /// 将编码的int值转换为字符串值
            /// </summary>
            /// <param name="encoding">编码值</param>
            public static String TryConvertEncodeValueToStr(int encoding)
            {
                // For example, 0 gives "GBK" and 1 gives "UTF-8". Unknown codes such as 7 or -1
                // also give "UTF-8", so the result is never null or empty.
                if (LdmsEncode.LDMSENCODE_GBK == encoding)
                    return "GBK";
                else if (LdmsEncode.LDMSENCODE_UTF8 == encoding)
                    return "UTF-8";
                else
                    return "UTF-8";
            }
        }

        /// <summary>
        /// LDMS消息类型
        /// </summary>
        public class LDMSMsgType
        {
            /// <summary>
            /// Fixed three-letter message type tags, kept as strings rather than numeric codes.
            /// </summary>
            public const String LDMSMSGTYPE_CTR = "CTR";
            public const String LDMSMSGTYPE_QCC = "QCC";
            public const String LDMSMSGTYPE_QCR = "QCR";
        }

        /// <summary>
        /// LDMS分析模式枚举
        /// </summary>
        public const String LDMS_ANAMODE_CBC = "1";

        /// <summary>
        /// 将Mcl定义的指标名称转换为LDMS定义的指标名称
        /// </summary>
        /// <param name="strParaName">指标名称</param>
        public static String ConvertMclParaNameToLdmsParaName(String strParaName)
        {
            // String == is an ordinal, case-sensitive comparison, so "lym#" is returned unchanged.
            // A null input fails every test and comes back as null.
            if (strParaName == "Lym#")
            {
                return "Lymph#";
            }

            if (strParaName == "Lym%")
            {
                return "Lymph%";
            }

            // The MCL name carries an extra leading W (see MCLPARA_GRANYW), which the LDMS name
            // drops.
            if (strParaName == "WGRAN-Y(W)")
            {
                return "GRAN-Y(W)";
            }

            // Every other name passes through unchanged, including P-LCC and P-LCR, which have no
            // LDMS constant.
            return strParaName;
        }

        /// <summary>
        /// 是否为DiffCount表中的指标
        /// </summary>
        /// <param name="strParaName">指标名称</param>
        public static bool IsNonCBCPara(String strParaName)
        {
            // Only the ten names listed here return true; they are the five differential counts
            // and their percentages in LDMS spelling. An unconverted "Lym#" returns false, as do
            // Mid#, Gran#, ALY#, LIC# and null.
            if (strParaName == "Neu#" || strParaName == "Lymph#" || strParaName == "Mon#" || strParaName == "Eos#" || strParaName == "Bas#"
                || strParaName == "Neu%" || strParaName == "Lymph%" || strParaName == "Mon%" || strParaName == "Eos%" || strParaName == "Bas%")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 对来自不同设备不同协议的
        /// 样本ID进行处理
        /// </summary>
        /// <param name="sampleId">样本ID</param>
        /// <param name="instrumentModel">设备型号</param>
        /// <param name="protocol">协议类型</param>
        public static String PreprocessSampleId(String sampleId, String instrumentModel, String protocol)
        {
            // Only the "BC-3600" model gets special handling; every other model returns the sample
            // ID as given.
            if (instrumentModel == "BC-3600")
            {
                // For example, ("Background", "BC-3600", any protocol) returns "0".
                if (sampleId == "Background")
                {
                    return "0";
                }
                else if (protocol == "8ID" && sampleId == "ckground")
                {
                    // "ckground" is the last eight characters of "Background". It maps to "0" only
                    // when the protocol string is "8ID"; under "15ID" or "HL7" it is returned as
                    // is.
                    return "0";
                }
            }

            // Reached for other models and for unmatched IDs; null is passed through.
            return sampleId;
        }

        /// <summary>
        /// 协议枚举
        /// </summary>
        public class LDMSProtocol
        {
            /// <summary>
            /// Valid protocol codes run from 1 to 5; 0 and every other value are rejected by
            /// IsProtocolValid.
            /// </summary>
            public const int LDMSPROTOCOL_5_15ID = 1;       //5.15协议
            public const int LDMSPROTOCOL_3_15ID_19 = 2;    //3.15协议
            public const int LDMSPROTOCOL_3_8ID = 3;        //3.8协议
            public const int LDMSPROTOCOL_3_15ID_20 = 4;    //3.15协议 20指标版本
            public const int LDMSPROTOCOL_HL7 = 5;          //HL7协议

            /// <summary>
            /// 判断传入协议是否有效
            /// </summary>
            /// <param name="protocol">协议枚举值</param>
            public static bool IsProtocolValid(int protocol)
            {
                // Returns true only for the five listed codes, so for example 0 or 6 returns
                // false.
                return protocol == LDMSPROTOCOL_5_15ID || protocol == LDMSPROTOCOL_3_15ID_19 || protocol == LDMSPROTOCOL_3_8ID
                    || protocol == LDMSPROTOCOL_3_15ID_20 || protocol == LDMSPROTOCOL_HL7;
            }

            /// <summary>
            /// 通讯协议枚举转为字符串
            /// </summary>
            /// <param name="protocol">协议枚举值</param>
            public static String ProtcolEnumToStr(int protocol)
            {
                // Starts empty, so an unknown code returns "" rather than null.
                string strProtocol = "";
                switch (protocol)
                {
                    case LDMSPROTOCOL_HL7:
                        strProtocol = "HL7";
                        break;
                    case LDMSPROTOCOL_3_8ID:
                        // This is the only code that yields "8ID", which is the value
                        // PreprocessSampleId compares its protocol argument against.
                        strProtocol = "8ID";
                        break;
                    // Codes 1, 2 and 4 all map to "15ID", so the returned string cannot be turned
                    // back into a single protocol code.
                    case LDMSPROTOCOL_5_15ID:
                        strProtocol = "15ID";
                        break;
                    case LDMSPROTOCOL_3_15ID_19:
                        strProtocol = "15ID";
                        break;
                    case LDMSPROTOCOL_3_15ID_20:
                        strProtocol = "15ID";
                        break;
                    default:
                        break;
                }
                return strProtocol;
            }
        }
        /// <summary>
        /// LDMS指标名称
        /// </summary>
        public class LDMSParaName
        {
            /// <summary>
            /// LDMS-side spellings. Compared with MCLParaName, the lymphocyte entries read "Lymph",
            /// GRAN-Y(W) has no leading W, and P-LCC and P-LCR are absent.
            /// </summary>
            public const String LDMSPARA_WBC = "WBC";
            public const String LDMSPARA_NEU = "Neu#";
            public const String LDMSPARA_LYMPH = "Lymph#";
            public const String LDMSPARA_MON = "Mon#";
            public const String LDMSPARA_MID = "Mid#";
            public const String LDMSPARA_GRAN = "Gran#";
            public const String LDMSPARA_EOS = "Eos#";
            public const String LDMSPARA_BAS = "Bas#";
            public const String LDMSPARA_NEUPER = "Neu%";
            public const String LDMSPARA_LYMPHPER = "Lymph%";
            public const String LDMSPARA_MONPER = "Mon%";
            public const String LDMSPARA_MIDPER = "Mid%";
            public const String LDMSPARA_GRANPER = "Gran%";
            public const String LDMSPARA_EOSPER = "Eos%";
            public const String LDMSPARA_BASPER = "Bas%";

            public const String LDMSPARA_RBC = "RBC";
            public const String LDMSPARA_HGB = "HGB";
            public const String LDMSPARA_HCT = "HCT";
            public const String LDMSPARA_MCV = "MCV";
            public const String LDMSPARA_MCH = "MCH";
            public const String LDMSPARA_MCHC = "MCHC";
            public const String LDMSPARA_RDWCV = "RDW-CV";
            public const String LDMSPARA_RDWSD = "RDW-SD";
            public const String LDMSPARA_PLT = "PLT";
            public const String LDMSPARA_MPV = "MPV";
            public const String LDMSPARA_PDW = "PDW";
            public const String LDMSPARA_PCT = "PCT";

            public const String LDMSPARA_ALY = "ALY#";                  //反应性淋巴细胞
            public const String LDMSPARA_ALYPER = "ALY%";               //反应性淋巴细胞百分比

            public const String LDMSPARA_LIC = "LIC#";
            public const String LDMSPARA_LICPER = "LIC%";

            public const String LDMSPARA_GRANX = "GRAN-X";              //NE-WX,成熟中性粒细胞跟粒细胞前体散点图细胞群X轴光散射积分，编码为GRAN-X
            public const String LDMSPARA_GRANY = "GRAN-Y";              //NE-WY,成熟中性粒细胞跟粒细胞前体散点图细胞群Y轴光散射积分，编码为GRAN-Y
            public const String LDMSPARA_GRANYW = "GRAN-Y(W)";          //成熟中性粒细胞跟粒细胞前体散点图细胞群Y轴宽度，编码为GRAN-Y(W)

            public const String LDMSPARA_WBCBAX = "WBC/BA-X";           //中性粒细胞跟淋巴细胞散点图栅格扫描子细胞群,5个绿色子细胞群X轴光散射积分,编码为WBC/BA-X
            public const String LDMSPARA_WBCBAY = "WBC/BA-Y";		   //中性粒细胞跟淋巴细胞散点图栅格扫描子细胞群,5个绿色子细胞群Y轴光散射积分,编码为WBC/BA-Y
        }

        /// <summary>
        /// MIDCOMMLib指标名称
        /// </summary>
        public class MCLParaName
        {
            /// <summary>
            /// MCL-side spellings. Pass them through ConvertMclParaNameToLdmsParaName before
            /// comparing them with LDMSParaName values or calling IsNonCBCPara.
            /// </summary>
            public const String MCLPARA_WBC = "WBC";
            public const String MCLPARA_NEU = "Neu#";
            /// <summary>
            /// "Lym#" and "Lym%" become "Lymph#" and "Lymph%" on conversion.
            /// </summary>
            public const String MCLPARA_LYMPH = "Lym#";
            public const String MCLPARA_MON = "Mon#";
            public const String MCLPARA_MID = "Mid#";
            public const String MCLPARA_GRAN = "Gran#";
            public const String MCLPARA_EOS = "Eos#";
            public const String MCLPARA_BAS = "Bas#";
            public const String MCLPARA_NEUPER = "Neu%";
            public const String MCLPARA_LYMPHPER = "Lym%";
            public const String MCLPARA_MONPER = "Mon%";
            public const String MCLPARA_MIDPER = "Mid%";
            public const String MCLPARA_GRANPER = "Gran%";
            public const String MCLPARA_EOSPER = "Eos%";
            public const String MCLPARA_BASPER = "Bas%";

            public const String MCLPARA_RBC = "RBC";
            public const String MCLPARA_HGB = "HGB";
            public const String MCLPARA_HCT = "HCT";
            public const String MCLPARA_MCV = "MCV";
            public const String MCLPARA_MCH = "MCH";
            public const String MCLPARA_MCHC = "MCHC";
            public const String MCLPARA_RDWCV = "RDW-CV";
            public const String MCLPARA_RDWSD = "RDW-SD";
            public const String MCLPARA_PLT = "PLT";
            public const String MCLPARA_MPV = "MPV";
            public const String MCLPARA_PDW = "PDW";
            public const String MCLPARA_PCT = "PCT";
            /// <summary>
            /// These two names exist only on the MCL side; conversion returns them unchanged.
            /// </summary>
            public const String MCLPARA_PLCC = "P-LCC";
            public const String MCLPARA_PLCR = "P-LCR";

            public const String MCLPARA_ALY = "ALY#";                   //反应性淋巴细胞
            public const String MCLPARA_ALYPER = "ALY%";                //反应性淋巴细胞百分比

            public const String MCLPARA_LIC = "LIC#";
            public const String MCLPARA_LICPER = "LIC%";

            public const String MCLPARA_GRANX = "GRAN-X";               //NE-WX,成熟中性粒细胞跟粒细胞前体散点图细胞群X轴光散射积分，编码为GRAN-X
            public const String MCLPARA_GRANY = "GRAN-Y";               //NE-WY,成熟中性粒细胞跟粒细胞前体散点图细胞群Y轴光散射积分，编码为GRAN-Y
            /// <summary>
            /// The leading W here is the only difference from LDMSPARA_GRANYW; conversion removes
            /// it.
            /// </summary>
            public const String MCLPARA_GRANYW = "WGRAN-Y(W)";          //成熟中性粒细胞跟粒细胞前体散点图细胞群Y轴宽度，编码为WGRAN-Y(W)

            public const String MCLPARA_WBCBAX = "WBC/BA-X";            //中性粒细胞跟淋巴细胞散点图栅格扫描子细胞群,5个绿色子细胞群X轴光散射积分,编码为WBC/BA-X
            public const String MCLPARA_WBCBAY = "WBC/BA-Y";            //中性粒细胞跟淋巴细胞散点图栅格扫描子细胞群,5个绿色子细胞群Y轴光散射积分,编码为WBC/BA-Y
        }
    }
}
