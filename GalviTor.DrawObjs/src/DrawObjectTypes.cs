/*
 * Declares plain data types shared by the drawing objects. These are a sequential-layout font
 * description holding a size in points, byte style flags and a face name, plus enumerations for
 * paper sizes (ending with CUSTOM) and for the four directions of a resize.
 */
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Microsoft.Win32;
using GalviTor.Common;


namespace GalviTor.DrawObjs
{
     /// <summary>
    /// Font information
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FontProperty
    {
        public uint uiPropertyFlag;   //UI 界面的属性，见FPF_****
        public float fSize; //字体大小，pt
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfBold;
        public string lfFaceName;
    }  

    /// <summary>
    /// Paper type
    /// </summary>
    public enum PaperType
    {
        A3 = 0,
        A4 = 1,
        A4_Half = 2,
        A5 = 3,
        B4 = 4,
        B5 = 5,
        B6 = 6,
        S_220_139 = 7,
        CUSTOM = 8,
    }

    /// <summary>
    /// Resize direction
    /// </summary>
    public enum ResizeDirection
    {
        Left = 0,
        Right = 1,
        Up = 2,
        Down = 3,
    }
}
