/*
 * Wraps the native functions of htbdog.dll for one hardware key, which is picked by a cascade
 * number fixed at construction. The public wrappers pass that cascade and a password to the native
 * calls. They hand back the native status through a ref return code, and the code's own checks
 * treat 0 as success. VerifyUser runs a hardware check, then a memory read, and accepts the key by
 * one stored byte. WriteSecurityInfo turns a name into ASCII bytes and writes it into the key's
 * memory, trimmed to fit.
 */
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;         //调用非托管代码需 
// 扩展名为dll的所有的文件和函数，都称为非托管代码
// 用扩展名为cs的文件来调用dll，即为调用了非托管代码



namespace LabInfoSystem.FunctionLayer.AccessControl
{
    public class DogOperation
    {
        /// <summary>
        /// Filled by GetCurrentNoDog through the native call.
        /// </summary>
        uint DogCurrentNo;
        /// <summary>
        /// Filled with the conversion output each time ConvertDog runs.
        /// </summary>
        uint DogResult;
        ushort DogCascade;

        /// <summary>
        /// Each import takes the cascade first and, in all but GetCurrentNo_Dog, the password next;
        /// status comes back through the final ref argument, and data arrays are marshalled in and
        /// out so native writes land in the caller's array.
        /// </summary>
        [DllImport("htbdog.dll", CharSet = CharSet.Ansi)]
        public static extern void Check_Dog(ushort Cascade, uint Password, ref uint lpRet);
        [DllImport("htbdog.dll", CharSet = CharSet.Ansi)]
        public static extern void Read_Dog(ushort Cascade, uint Password, ushort addr, ushort bytes, [MarshalAs(UnmanagedType.LPArray, SizeConst = 200), In, Out] byte[] pdata, ref uint lpRet);
        [DllImport("htbdog.dll", CharSet = CharSet.Ansi)]
        public static extern void Write_Dog(ushort Cascade, uint Password, ushort addr, ushort bytes, [MarshalAs(UnmanagedType.LPArray, SizeConst = 200), In, Out] byte[] pdata, ref uint lpRet);
        [DllImport("htbdog.dll", CharSet = CharSet.Ansi)]
        public static extern void Convert_Dog(ushort Cascade, uint Password, ushort bytes, [MarshalAs(UnmanagedType.LPArray, SizeConst = 200), In, Out] byte[] pdata, ref uint pResult, ref uint lpRet);  //调用加密密钥所对应的加密算法，转换数据块，将转换后的数据返回dwResult
        [DllImport("htbdog.dll", CharSet = CharSet.Ansi)]
        public static extern void DisableShare_Dog(ushort Cascade, uint Password, ref uint lpRet);
        [DllImport("htbdog.dll", CharSet = CharSet.Ansi)]
        public static extern void SetPassword_Dog(ushort Cascade, uint Password, uint InNewPassword, ref uint lpRet);  //更改目前加密锁的Password,操作成功后用户密码为NewPasswor
        [DllImport("htbdog.dll", CharSet = CharSet.Ansi)]
        public static extern void SetCascade_Dog(ushort Cascade, uint Password, ushort NewCascade, ref uint lpRet);
        [DllImport("htbdog.dll", CharSet = CharSet.Ansi)]
        public static extern void GetCurrentNo_Dog(ushort Cascade, ref uint lpCurrentNo, ref uint lpRet);          //返回Dog的当前No，该No号可作为程序唯一识别标志

        /// <summary>
        /// Every wrapper sends this cascade; SetCascadeDog does not update it, so calls after a
        /// cascade change still use the value given here.
        /// </summary>
        public DogOperation(ushort Cascade)
        { DogCascade = Cascade; }



        //验证Dog的硬件是否通过验证
        public void CheckDog(uint Password, ref uint Retcode)
        { Check_Dog(DogCascade, Password, ref Retcode); }

        //读取指定Dog中的数据
        private void ReadDog(ushort Addr, ushort num, ref byte[] Data, uint Password, ref uint Retcode)
        {
            // A null buffer skips the native read and reports code 2 instead.
            if (Data != null)
            {
                Read_Dog(DogCascade, Password, Addr, num, Data, ref Retcode);
            }
            else
            {
                Retcode = 2;
            }
        }

        //向指定Dog中写入数据
        
        private void WriteDog(ushort Addr, ushort num, ref byte[] Data, uint Password, ref uint Retcode)
        {
            // Same guard as ReadDog: a null buffer reports code 2 without touching the key.
            if (Data != null)
                {
                    Write_Dog(DogCascade, Password, Addr, num, Data, ref Retcode);
                }
                else
                {
                    Retcode = 2;
                }
        }
            
        
        //转换算法
        public void ConvertDog(uint Password, byte[] Data, ushort num, ref uint Retcode)
        { Convert_Dog(DogCascade, Password, num, Data, ref DogResult, ref Retcode); }

        // 让Dog禁用共享模式
        public void DisableShareDog(uint password, ref uint Retcode)
        { DisableShare_Dog(DogCascade, password, ref Retcode); }

        //设置Dog的密码
        public void SetPasswordDog(uint password, uint NewPassword, ref uint Retcode)
        { SetPassword_Dog(DogCascade, password, NewPassword, ref Retcode); }

        //设置Dog的串联号码
        public void SetCascadeDog(uint password, ushort NewCasCade, ref uint Retcode)
        { SetCascade_Dog(DogCascade, password, NewCasCade, ref Retcode); }

        //用于得到Dog的当前号码
        public void GetCurrentNoDog(ref uint Retcode)
        { GetCurrentNo_Dog(DogCascade, ref DogCurrentNo, ref Retcode); }



        //自定义加密狗操作
        public bool VerifyUser(uint password)
        {
            bool hasuser = false;
            //检查锁的硬件是否一致
            uint retCode = 1;
            // retCode starts at 1, so only a check that reports 0 leads on to the read; any
            // nonzero status ends with false.
            CheckDog(password, ref retCode);
            if (retCode == 0)
            {    //读取加密锁中当前用户名称
                // Reads key addresses 81 to 90 into a 10-byte buffer.
                ushort addr = 81;
                //要读取的数据长度
                ushort num = 10;
                //用来接收数据的数组
                byte[] data = new byte[num];
                ReadDog(addr, num, ref data, password, ref retCode);
                if (retCode == 0)
                {
                    // Buffer index 6 is key address 87 (81 + 6); only that byte decides the
                    // result, and the other nine bytes read are ignored.
                    if (data[6] == 0x4D)       //判断数据，用于验证特定的用户
                    {
                        hasuser = true;
                    }
                }
            }
            return hasuser;
        }

        //向可用加密程序中写入人员授权信息
        //参数addr 要开始写的地址；password 当前用户的使用密码； Name 用户名称
        public bool WriteSecurityInfo(string Name, ushort addr, uint password)
        {
            bool result = false;
            // A null or empty name skips the write and returns false.
            if (!string.IsNullOrEmpty(Name))
            {
                uint retCode = 5;
                byte[] data = EncodingString(Name);
                ushort num = 0;
                // Keeps the write below address 199 of a 200-byte area: with addr 81, size is 200
                // - 81 - 1 = 118.
                int size = 200 - addr - 1;//留一个字节为片值
                // With size 118, a 20-character name is written whole, while a 150-character name
                // is cut to its first 118 bytes.
                if (data.Length <= size)
                {
                    num = (ushort)data.Length;
                }
                else
                {
                    num = (ushort)size;
                }
                // The whole array is passed, but only num bytes starting at addr are requested;
                // true is returned only when the write reports 0.
                WriteDog(addr, num, ref data, password, ref retCode);
                if (retCode == 0)
                {
                    result = true;
                }
            }
            return result;
        }
            
        /// <summary>
        /// ASCII gives one byte per character, so the byte count equals the name length; .NET
        /// replaces characters outside ASCII with '?'.
        /// </summary>
        private byte[] EncodingString(string Name)
        {
            System.Text.Encoding addressFormat = System.Text.Encoding.ASCII;
            return addressFormat.GetBytes(Name);
        }

        /// <summary>
        /// Reverses EncodingString, turning ASCII bytes back into a string.
        /// </summary>
        private string DecodingString(byte[] bytes)
        {
            System.Text.Encoding addressFormat = System.Text.Encoding.ASCII;
            return addressFormat.GetString(bytes);
        }
    }
}
