/*
 * Builds and decodes machine codes tied to this PC. GetMachineCode hashes the BIOS serial plus a
 * caller-supplied MAC string with MD5Helper and keeps 8 of the 32 hex digits. It puts a length
 * letter and the product serial in front of them and scrambles the result with MixString.
 * UnmixString reverses that scramble, and ExtractSn reads the serial back from the unscrambled
 * string. Hardware values come from WMI queries, and GetMacAddr falls back to NetworkInformation
 * when WMI is not implemented. WMI failures are logged through ExceptionLog and turned into empty
 * or null results.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;
using System.Security.Cryptography;

namespace JalleTec
{
    /// <summary>
    /// MD5静态工具类
    /// </summary>
    public class MD5Helper
    {
        /// <summary>
        /// 基于MD5加密算法的加密方法
        /// </summary>
        /// <param name="msg">要加密的明文msg</param>
        /// <returns>返回加密后的字符串型十六进制</returns>
        public static string EncryptByMd5(string msg)
        {
            // Null and empty input both return "" without hashing, so no digest is ever produced
            // for them.
            if (string.IsNullOrEmpty(msg))
            {
                return string.Empty;
            }
            //以MD5加密算法构建加密服务提供类实例
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            //采用Unicode编码集将要加密的字符串直接转换为字节序列，然后再以md5原生方式加密字节序列
            byte[] result = md5.ComputeHash(Encoding.Unicode.GetBytes(msg));
            //以防加密失败
            if (result == null)
            {
                return string.Empty;
            }
            int len = result.Length;
            string tmpStr = string.Empty;
            //逐个字符转换为字符型十六进制，以提高加密结果的可读性
            for (int i = 0; i < len; i++)
            {
                // X2 turns each of the 16 digest bytes into two uppercase hex digits, e.g. 0x0A
                // becomes "0A", giving a 32-character string. The text was hashed as UTF-16
                // (Encoding.Unicode) bytes, not UTF-8.
                tmpStr += result[i].ToString("X2");
            }
            //返回最后的加密结果
            return tmpStr;
        }
    }

    /// <summary>
    /// 计算机硬件信息静态工具类
    /// </summary>
    public class HwinfoHelper
    {
        /// <summary>
        /// 根据机器码的生成方式，构造机器码
        /// </summary>
        /// <param name="sn">产品序列号</param>
        /// <param name="mac">MAC地址</param>
        /// <returns>返回构造的MD5方式加密后机器码</returns>
        public static string GetMachineCode(string sn, string mac)
        {
            //获取BIOS号，有可能为string.Empty
            string biosCode = GetBiosSn();
            // A null BIOS serial becomes "" and surrounding whitespace is dropped, so the MAC
            // alone can still form the plain code.
            biosCode = string.IsNullOrEmpty(biosCode) ? string.Empty : biosCode.Trim();
            //生成机器码的明文
            string plainMachineCode = biosCode + mac;
            // Only when both the BIOS serial and mac are empty is there nothing to hash.
            if (string.IsNullOrEmpty(plainMachineCode))
            {
                return string.Empty;
            }
            //生成32位32字节MD5加密字符串
            string enCodeMachineCode = MD5Helper.EncryptByMd5(plainMachineCode);
            // Anything other than the 32 hex digits from EncryptByMd5 yields "" rather than a
            // shorter code.
            if (string.IsNullOrEmpty(enCodeMachineCode) || enCodeMachineCode.Length != (2 * 16))
            {
                return string.Empty;
            }
            string tmpString = string.Empty;
            //从前面生成的字符串中每隔4位取一个字符，只包含0-9|A-F字符(共8字节)
            for (int i = 0; i < 2 * 16; i = i + 4)
            {
                // Takes indices 0, 4, 8, … 28 of the digest, i.e. 8 hex digits.
                tmpString = tmpString + enCodeMachineCode[i];
            }
            //以8字节为基础，在前面添加机器码类型及产品序列号长度考虑
            string machineCodeType = string.IsNullOrEmpty(sn) ? "A" : (char)('A' + sn.Length) + sn;
            // The prefix letter encodes the serial's length: sn "XY" gives 'C' + "XY" = "CXY", and
            // an empty sn gives "A". Here the temp code is the prefix plus 8 digits, 11 characters
            // in all. ExtractSn can read back only lengths 0 to 25.
            string temp = machineCodeType + tmpString;
            //对临时机器码进行字符混淆。
            return MixString(temp);
        }

        /// <summary>
        /// 根据机器码提取产品序列号
        /// </summary>
        /// <param name="machineCode">生成好的机器码</param>
        /// <returns>返回提取的SN</returns>
        public static string ExtractSn(string machineCode)
        {

            if (string.IsNullOrEmpty(machineCode))
            {
                return string.Empty;
            }
            //获取机器码类型及产品序列号长度
            if ('A' > machineCode[0] || 'Z' < machineCode[0])
            {
                // Position 0 is read directly, so the argument must be the string as it was before
                // MixString, e.g. UnmixString's output, not the scrambled code.
                return string.Empty;
            }
            //获取产品序列号长度
            int snLen = machineCode[0] - 'A';
            int machineCodeLen = machineCode.Length;
            // Guarantees that the serial's snLen characters actually follow the prefix letter.
            if ((snLen < 0) || (snLen + 1 > machineCodeLen))
            {
                return string.Empty;
            }
            // Example: "CXY1A2B3C4D" gives snLen 2 and returns "XY"; a code starting with "A"
            // returns "".
            return machineCode.Substring(1, snLen);
        }

        /// <summary>
        /// 还原从注册码中获取的经过字符串混淆处理的字符
        /// </summary>
        /// <param name="msg">经过字符混淆的字符串</param>
        /// <returns>返回还原后的字符串</returns>
        public static string UnmixString(string msg)
        {
            if (string.IsNullOrEmpty(msg))
            {
                return string.Empty;
            }
            int strLen = msg.Length;
            // Rounding up matches MixString: for 11 characters, the first 6 came from even
            // positions and the remaining 5 from odd ones.
            int strLenDiv2 = (strLen + 1) / 2;
            char[] cBuffer = new char[strLen];
            char[] tempBuffer = new char[strLen];
            //第一次转换
            for (int i = 0; i < strLen; i++)
            {
                // Shifts each character down by one, wrapping '0' to '9', 'A' to 'Z' and 'a' to
                // 'z'. For digits and ASCII letters this undoes MixString's upward shift.
                if ('0' == msg[i])
                {
                    tempBuffer[i] = '9';
                }
                else if ('A' == msg[i])
                {
                    tempBuffer[i] = 'Z';
                }
                else if ('a' == msg[i])
                {
                    tempBuffer[i] = 'z';
                }
                else
                {
                    tempBuffer[i] = (char)(msg[i] - 1);
                }
            }
            //还原到注册码
            for (int i = 0; i < strLen; i++)
            {
                // Example: "ACB" (half 2) puts A at 0, C at 2 and B at 1, restoring "ABC".
                if (i < strLenDiv2)
                {
                    cBuffer[2 * i] = tempBuffer[i];
                }
                else
                {
                    cBuffer[2 * (i - strLenDiv2) + 1] = tempBuffer[i];
                }
            }
            return new string(cBuffer);
        }
        #region 内部函数
        /// <summary>
        /// 混淆字符串。字符混淆的方式如下：
        /// 1.为了得到相应的注册码，首先对机器码两两字符分组，对应位置交叉排序，如将"0123456789"处理为"0246813579"。
        /// 2.再将"0246813579"每个字符按ASCII码的顺序加1/大小写字母循环变换，如将'9'处理成'0'，'Z'处理成'A'，'a'处理成'b'。
        /// </summary>
        /// <param name="msg">由机器码类型、产品序列号及MD5摘要字符组成的临时机器码</param>
        /// <returns>返回经过字符混淆处理的字符串</returns>
        private static string MixString(string msg)
        {
            if (string.IsNullOrEmpty(msg))
            {
                return string.Empty;
            }

            int strLen = msg.Length;
            int strLenDiv2 = (strLen + 1) / 2;
            int index;
            char[] cBuffer = new char[strLen];
            char[] tempBuffer = new char[strLen];
            //两两分组，对应位置交叉排序
            for (int i = 0; i < strLen; i++)
            {
                // Even positions fill the first half and odd ones the rest. For "ABCDE" half is 3,
                // so A, C, E go to 0–2 and B, D to 3–4, giving "ACEBD"; the next loop shifts that
                // to "BDFCE".
                index = i / 2;
                if (i % 2 == 0)
                {
                    cBuffer[index] = msg[i];
                }
                else
                {
                    cBuffer[strLenDiv2 + index] = msg[i];
                }
            }
            //按照ASCII码的顺序加1或循环变换
            for (int j = 0; j < strLen; j++)
            {
                // Characters other than '9', 'Z' and 'z' simply take the next code point, so
                // non-alphanumeric characters move too, e.g. '-' becomes '.'.
                if ('9' == cBuffer[j])
                {
                    tempBuffer[j] = '0';
                }
                else if ('Z' == cBuffer[j])
                {
                    tempBuffer[j] = 'A';
                }
                else if ('z' == cBuffer[j])
                {
                    tempBuffer[j] = 'a';
                }
                else
                {
                    tempBuffer[j] = (char)(cBuffer[j] + 1);
                }
            }
            return new string(tempBuffer);
        }

        /// <summary>
        /// 获取BIOS中的产品序列号
        /// </summary>
        /// <returns>返回BIOS中的产品序列号</returns>
        private static string GetBiosSn()
        {
            string tmpStr;
            try
            {
                tmpStr = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_BIOS");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    // The value is overwritten on each pass, so the last Win32_BIOS instance wins.
                    // A null SerialNumber makes ToString throw, which ends in the catch below.
                    tmpStr = mo.Properties["SerialNumber"].Value.ToString();
                }
                moc = null;
                mc = null;
                return tmpStr;
            }
            catch (Exception e)
            {
                //exception, write to log file
                ExceptionLog.WriteToLogFile(e);
                // Any WMI failure is logged and turned into "", which GetMachineCode treats as a
                // missing BIOS serial.
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取PhysicalMedia中的产品序列号
        /// </summary>
        /// <returns>返回PhysicalMedia中的产品序列号</returns>
        private static string GetPhysicalMediaSn()
        {
            string tmpStr;
            try
            {
                tmpStr = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_PhysicalMedia");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    tmpStr = mo["SerialNumber"].ToString();
                    // Only the first Win32_PhysicalMedia instance is read.
                    break;
                }
                moc = null;
                mc = null;
                return tmpStr;
            }
            catch (Exception e)
            {
                //exception, write to log file
                ExceptionLog.WriteToLogFile(e);
                return string.Empty;
            }
        }
        #endregion
        /// <summary>
        /// 获取MAC
        /// </summary>
        /// <returns>返回MAC</returns>
        public static string[] GetMacAddr()
        {
            try
            {
                string macString = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    if (mo["MacAddress"] != null)
                    {
                        // Colons are removed, so "00:11:22:33:44:55" becomes "001122334455", and
                        // every address is followed by '&'.
                        macString += mo["MacAddress"].ToString().Replace(":", string.Empty);
                        macString += "&";
                    }
                }
                // The trailing '&' leaves an empty last element, e.g. {"001122334455", ""}; with
                // no adapters the result is {""}.
                return macString.Split('&');
            }
            catch (NotImplementedException)
            {
                // Mono has no WMI (ManagementClass throws NotImplementedException): the adapters' MACs,
                // in the same form, come from System.Net.NetworkInformation.
                string macString = string.Empty;
                foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    string mac = adapter.GetPhysicalAddress().ToString();
                    // Loopback interfaces and interfaces without a hardware address are left out.
                    if (adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback && mac.Length > 0)
                    {
                        macString += mac + "&";
                    }
                }
                return macString.Split('&');
            }
            catch (Exception e)
            {
                //exception, write to log file
                ExceptionLog.WriteToLogFile(e);
                // Other failures are logged and yield null, so callers must handle null as well as
                // empty entries.
                return null;
            }
        }
    }
}
