using System.Runtime.InteropServices;

namespace GalviTor.PrintFun
{
    /// <summary>
    /// 文本属性（与FontProperty对应）
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TextProperty
    {
        public uint PropertyFlag;   // 需要设置的属性，4：文字颜色
        public int TexTColor;       // 文字颜色 ARGB
    }
}
