/*
 * Plain data holders passed to drawing objects: TextStyle carries alignment and two colours, and
 * LOGFONT carries size, face name and byte style flags, all as public fields with no checks.
 */
using System.Drawing;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// 文本样式：对齐方式、背景色和文字颜色（字体由 LOGFONT 单独传递）
    /// </summary>
    public class TextStyle
    {
        public Alignment align;
        public Color backColor;
        public Color textColor;
    }

    /// <summary>
    /// 字体信息：大小（pt）、样式标志（1 为有效）和字体名称
    /// </summary>
    public class LOGFONT
    {
        public float fSize;
        public byte lfBold;
        public byte lfItalic;
        public byte lfStrikeOut;
        public byte lfUnderline;
        public string lfFaceName;
    }
}
