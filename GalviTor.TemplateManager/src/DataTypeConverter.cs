/*
 * Converts between strings and the drawing and template values used by templates: points, fonts,
 * sizes, rectangles, booleans, integers and several enums. The parsers mostly fall back to a fixed
 * default rather than throwing; enum parsers match exact, case-sensitive member names and return a
 * default for anything else, including null. StringToFont reads the comma-separated layout that
 * FontToString writes, using StrsToFontStyle and StringToGraphicsUnit for the style and unit
 * fields. StringToSize and StringToRect take each number after an '=' and parse it with
 * StringToInt32, which logs failures through ExceptionLog and yields 0.
 */
using System.Collections.Generic;
using GalviTor.DrawObjs;
using System.Drawing.Drawing2D;
using GalviTor.Common;

namespace GalviTor.TemplateManager
{
    /// <summary>
    /// 数据类型转换方法。
    /// </summary>
    public static class DataTypeConverter
    {
        #region "PointToString"
        /// <summary>
        /// 将Point转换为以逗号分割的字符串
        /// </summary>
        /// <param name="point">point</param>
        /// <returns>String</returns>
        public static string PointToString(System.Drawing.Point point)
        {
            // 字符之间以逗号分割  

            return point.X + "," + point.Y;
        }
        #endregion

        #region "StringToPoint"
        /// <summary>
        /// 将以逗号分割的字符串转换为Point 
        /// </summary>
        /// <param name="strPoint">以Point类型保存的字符串</param>
        /// <returns>Point</returns>
        public static System.Drawing.Point StringToPoint(string strPoint)
        {
            System.Drawing.Point ptOut = new System.Drawing.Point(0, 0);

            // Null or empty input returns (-1,-1), the same marker a non-matching string gets
            // below, so callers cannot tell the two cases apart.
            if ((strPoint == null) || (strPoint.Length == 0))
            {
                return new System.Drawing.Point(-1, -1);
            }

            // 先构造Point转换用正则表达式  
            string pattern = @"-?\d+,-?\d+";

            // The pattern is not anchored, so any text that merely contains "digits,digits" (each
            // optionally signed) passes this check.
            bool isM = System.Text.RegularExpressions.Regex.IsMatch(strPoint, pattern);

            // 如果不是Point类型的字符串，则返回   
            if (!isM)
            {
                // (-1,-1) marks a string that failed the pattern check; it is also a valid point,
                // so it only works as a marker while real points stay non-negative.
                ptOut.X = -1;
                ptOut.Y = -1;
            }
            else
            {
                // 分割字符串  
                string[] strArr = strPoint.Split(new char[] { ',' });

                // Only the first two comma fields are read; for "12,-5" the result is (12,-5). The
                // pattern guarantees at least one comma, so both indexes exist.
                ptOut.X = System.Convert.ToInt32(strArr[0]);
                ptOut.Y = System.Convert.ToInt32(strArr[1]);
            }

            return ptOut;
        }
        #endregion

        #region “FontToString”
        /// <summary>
        /// 将字体信息转换为字符串
        /// </summary>
        /// <param name="font">字体</param>
        /// <returns>字体信息字符串</returns>
        public static string FontToString(System.Drawing.Font font)
        {
            // A null font gives a null string, not an empty one; StringToFont turns both into its
            // default font.
            string strFont = null;
            if (font == null)
            {
                strFont = null;
            }
            else
            {
                // A fixed "." decimal separator keeps the size independent of the current culture,
                // e.g. 10.5 rather than "10,5", which would add a stray comma field and shift
                // every later field in StringToFont.
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";
                nfi.NumberGroupSeparator = ",";
                // The output is name, size, style, unit, charset, vertical. A combined FontStyle
                // prints as "Bold, Italic", so the style may span several comma fields;
                // StringToFont counts those fields to find the rest.
                strFont = font.FontFamily.Name + "," + font.Size.ToString(nfi) + "," + font.Style.ToString()
                    + "," + font.Unit.ToString() + "," + font.GdiCharSet.ToString() + "," + font.GdiVerticalFont;
            }
            return strFont;
        }
        #endregion

        #region "StringToFont"
        /// <summary>
        /// 将字符串转换为字体
        /// </summary>
        /// <param name="strFont">字体字符串</param>
        /// <returns>Font字体</returns>
        public static System.Drawing.Font StringToFont(string strFont)
        {
            System.Drawing.Font font = null;
            if ((strFont == null) || (strFont.Length == 0))
            {
                // Null or empty input yields the same fallback font as the catch block: 10.5
                // points, regular, point units, GDI charset 1, not vertical.
                return new System.Drawing.Font("宋体", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 1, false);
            }
            // Splitting on every comma also splits a multi-flag style, so the fields after the
            // style have no fixed index.
            string[] fs = strFont.Split(new char[] { ',' });
            List<string> fss = new List<string>();
            foreach(string f in fs)
            {
                string s = f.Trim();
                // Fields are compared after trimming because a combined style leaves a leading
                // space on each flag after the first, as in " Italic".
                if(s=="Bold"||
                s=="Italic"||
                s=="Regular"||
                s=="Strikeout"||
                s=="Underline")
                {
                    // The untrimmed field is added; StrsToFontStyle trims again before matching,
                    // so the space does no harm.
                    fss.Add(f);
                }
            }
            System.Drawing.FontStyle fontStyle = StrsToFontStyle(fss.ToArray());
            // The number of style fields becomes the offset for the unit, charset and vertical
            // fields. For "Arial,9.75,Bold, Italic,Point,134,False" it is 2, so the unit is fs[4],
            // the charset fs[5] and the flag fs[6].
            int fssindex = fss.Count;
            try
            {
                string FontName = fs[0];
                float FontSize = 0;
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";
                nfi.NumberGroupSeparator = ",";
                // Parsing with "." as the decimal separator mirrors FontToString, so a size
                // written on one culture reads back the same on another.
                FontSize = System.Convert.ToSingle(fs[1],nfi);
                System.Drawing.GraphicsUnit unit = StringToGraphicsUnit(fs[2+fssindex]);
                byte iCharSet = 1;
                // Convert.ToByte throws for values outside 0–255 or for non-numeric text; the
                // catch below turns that into the default font.
                iCharSet = System.Convert.ToByte(fs[3+fssindex]);
                // StringToBool ignores case, so the "True"/"False" that FontToString writes for
                // GdiVerticalFont reads back correctly.
                bool isVertical = StringToBool(fs[4+fssindex]);
                font = new System.Drawing.Font(FontName, FontSize, fontStyle, unit, iCharSet, isVertical);
            }
            catch(System.Exception E)
            {
                // Too few fields (index out of range), bad numbers and failures of the Font
                // constructor all land here; each is logged and replaced by the fallback font.
                ExceptionLog.WriteToLogFile(E);
                return new System.Drawing.Font("宋体", 10.5f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 1, false);   
            }
            return font;
        }
        #endregion

        #region "StringToBool"
        /// <summary>
        /// 将字符串转换为Bool
        /// </summary>
        /// <param name="strBool">Bool字符串</param>
        /// <returns>Bool值</returns>
        public static bool StringToBool(string strBool)
        {
            bool b = false;
            // Null and empty input give false.
            if ((strBool == null) || (strBool.Length == 0))
            {
                return false;
            }
            // Lower-casing makes "True", "TRUE" and "true" all match; any text other than true or
            // false keeps the initial false.
            string B = strBool.ToLower();
            if (B.Equals("true"))
            {
                b = true;
            }
            else if (B.Equals("false"))
            {
                b = false;
            }
            return b;
        }
        #endregion

        #region "StringToAlign"
        /// <summary>
        /// 将字符串转换为Align枚举值
        /// </summary>
        /// <param name="strAlign">Align字符串</param>
        /// <returns>Align枚举类型</returns>
        public static GalviTor.DrawObjs.Alignment StringToAlign(string strAlign)
        {
            GalviTor.DrawObjs.Alignment align = Alignment.Left;
            // A C# switch on a null string goes to default, so null and unknown text both give
            // Left.
            switch (strAlign)
            {
                case "Left":
                    align = Alignment.Left;
                    break;
                case "Right":
                    align = Alignment.Right;
                    break;
                case "Mid":
                    align = Alignment.Mid;
                    break;
                default:
                    break;
            }
            return align;
        }
        #endregion

        #region "StringToLineAlign"
        public static System.Drawing.StringAlignment StringToLineAlign(string strAlign)
        {
            // Unknown or null text gives Near; the case labels are the StringAlignment member
            // names, so the enum's ToString output reads back.
            System.Drawing.StringAlignment align = System.Drawing.StringAlignment.Near;
            switch (strAlign)
            {
                case "Near":
                    align = System.Drawing.StringAlignment.Near;
                    break;
                case "Center":
                    align = System.Drawing.StringAlignment.Center;
                    break;
                case "Far":
                    align = System.Drawing.StringAlignment.Far;
                    break;
                default:
                    break;
            }
            return align;
        }
        #endregion

        #region "StrToFontstyle"
        /// <summary>
        ///  将字符串数组转换为字体样式
        /// </summary>
        /// <param name="strs">字符串数组：Bold，Italic，Regular，Strikeout，Underline</param>
        /// <returns>字体样式</returns>
        private static System.Drawing.FontStyle StrsToFontStyle(string[] strs)
        {
            // Starts from Regular, whose flag value is zero, so an empty array gives Regular and a
            // "Regular" entry adds nothing when ORed. ["Bold"," Italic"] gives Bold | Italic.
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            foreach (string fstr in strs)
            {
                string s = fstr.Trim();
                // Unknown strings map to Regular (zero) and leave the accumulated flags unchanged.
                fontStyle |= StingToFontStyle(s);
            }
            return fontStyle;
        }
        #endregion

        #region "StingToFontStyle"
        /// <summary>
        /// 将字符串换换为字体样式
        /// </summary>
        /// <param name="strFontStyle">字体样式字符串：Bold，Italic，Regular，Strikeout，Underline</param>
        /// <returns>字体样式</returns>
        private static System.Drawing.FontStyle StingToFontStyle(string strFontStyle)
        {
            // Matching is exact and case-sensitive; callers trim beforehand because a leading
            // space would make a flag fall through to Regular.
            System.Drawing.FontStyle fontStyle = System.Drawing.FontStyle.Regular;
            switch (strFontStyle)
            {
                case "Bold":
                    fontStyle = System.Drawing.FontStyle.Bold;
                    break;
                case "Italic":
                    fontStyle = System.Drawing.FontStyle.Italic;
                    break;
                case "Regular":
                    fontStyle = System.Drawing.FontStyle.Regular;
                    break;
                case "Strikeout":
                    fontStyle = System.Drawing.FontStyle.Strikeout;
                    break;
                case "Underline":
                    fontStyle = System.Drawing.FontStyle.Underline;
                    break;
                default:
                    break;
            }
            return fontStyle;
        }      
        #endregion

        #region "StringToGraphicsUnit"
        /// <summary>
        /// 将字符串转换为度量单位
        /// </summary>
        /// <param name="strGraphicsUnit">度量单位字符串：Display，Document，Inch，Millimeter，Pixel，Point，World</param>
        /// <returns>度量单位</returns>
        private static System.Drawing.GraphicsUnit StringToGraphicsUnit(string strGraphicsUnit)
        {
            // Unknown or null text gives Display, which differs from the Point unit used by the
            // fallback fonts in StringToFont.
            System.Drawing.GraphicsUnit unit = System.Drawing.GraphicsUnit.Display;
            switch (strGraphicsUnit)
            {
                case "Display":
                    unit = System.Drawing.GraphicsUnit.Display;
                    break;
                case "Document":
                    unit = System.Drawing.GraphicsUnit.Document;
                    break;
                case "Inch":
                    unit = System.Drawing.GraphicsUnit.Inch;
                    break;
                case "Millimeter":
                    unit = System.Drawing.GraphicsUnit.Millimeter;
                    break;
                case "Pixel":
                    unit = System.Drawing.GraphicsUnit.Pixel;
                    break;
                case "Point":
                    unit = System.Drawing.GraphicsUnit.Point;
                    break;
                case "World":
                    unit = System.Drawing.GraphicsUnit.World;
                    break;
                default:
                    break;
            }
            return unit;
        }
        #endregion

        #region "StingToTextType"
        /// <summary>
        ///  将介字符串换换为文本类型
        /// </summary>
        /// <param name="strTextType">文本类型字符串</param>
        /// <returns>文本类型</returns>
        public static GalviTor.DrawObjs.TextType StingToTextType(string strTextType)
        {
            // Unknown or null text gives Edit. The case labels must stay spelled exactly as the
            // TextType member names, since serialized values come from those names.
            GalviTor.DrawObjs.TextType type = TextType.Edit;
            switch (strTextType)
            {
                case "Edit":
                    type = TextType.Edit;
                    break;
                case "Lable":
                    type = TextType.Lable;
                    break;
                case "Title":
                    type = TextType.Title;
                    break;
                default:
                    break;
            }
            return type;
        }
        #endregion

        #region "StringToPenType"
        /// <summary>
        ///  将介字符串换换为画笔类型
        /// </summary>
        /// <param name="strPenType">画笔类型字符串</param>
        /// <returns>PenType</returns>
        public static System.Drawing.Drawing2D.PenType  StringToPenType(string strPenType)
        {           
            // Unknown or null text gives HatchFill; each label is the PenType member name, so enum
            // ToString output round-trips.
            System.Drawing.Drawing2D.PenType type = System.Drawing.Drawing2D.PenType.HatchFill;
            switch (strPenType)
            {
                case "HatchFill":
                    type = System.Drawing.Drawing2D.PenType.HatchFill;
                    break;
                case "LinearGradient":
                    type = System.Drawing.Drawing2D.PenType.LinearGradient;
                    break;
                case "PathGradient":
                    type = System.Drawing.Drawing2D.PenType.PathGradient;
                    break;
                case "SolidColor":
                    type = System.Drawing.Drawing2D.PenType.SolidColor;
                    break;
                case "TextureFill":
                    type = System.Drawing.Drawing2D.PenType.TextureFill;
                    break;                
                default:
                    break;
            }
            return type;
        }
        #endregion

        #region "StringToPaper"
        /// <summary>
        /// 将介字符串换换为纸张类型
        /// </summary>
        /// <param name="strPaperType">纸张类型字符串</param>
        /// <returns>纸张类型</returns>
        public static GalviTor.DrawObjs.PaperType StringToPaper(string strPaperType)
        {

            // Unknown or null text gives A4; each label is the PaperType member name, including
            // A4_Half, S_220_139 and CUSTOM.
            GalviTor.DrawObjs.PaperType paper = PaperType.A4;
            switch (strPaperType)
            {
                case "A3":
                    paper = GalviTor.DrawObjs.PaperType.A3;
                    break;
                case "A4":
                    paper = GalviTor.DrawObjs.PaperType.A4;
                    break;
                case "A4_Half":
                    paper = GalviTor.DrawObjs.PaperType.A4_Half;
                    break;
                case "A5":
                    paper = GalviTor.DrawObjs.PaperType.A5;
                    break;
                case "B4":
                    paper = GalviTor.DrawObjs.PaperType.B4;
                    break;
                case "B5":
                    paper = GalviTor.DrawObjs.PaperType.B5;
                    break;
                case "B6":
                    paper = GalviTor.DrawObjs.PaperType.B6;
                    break;
                case "S_220_139":
                    paper = GalviTor.DrawObjs.PaperType.S_220_139;
                    break;
                case "CUSTOM":
                    paper = GalviTor.DrawObjs.PaperType.CUSTOM;
                    break;
                default:
                    break;
            }
            return paper;
        }
        #endregion

        #region "StringToPrintType"
        /// <summary>
        /// 将字符串转换为PrintType
        /// </summary>
        /// <param name="str">Print类型字符串</param>
        /// <returns>Print枚举类型</returns>
        public static PrintType StringToPrintType(string str)
        {
            // The default is Paginal, not Serial, even though Serial is the enum's first member
            // and its zero value.
            PrintType type = PrintType.Paginal;
            switch (str)
            {
                case "Paginal":
                    type = PrintType.Paginal;
                    break;
                case "Serial":
                    type = PrintType.Serial;
                    break;
                default:
                    break;
            }
            return type;
        }
        #endregion

        #region "StringToSize"
        /// <summary>
        /// 将字符串转换为Size
        /// </summary>
        /// <param name="str">Size字符串</param>
        /// <returns>Size类型</returns>
        public static System.Drawing.Size StringToSize(string str)
        {
            // Null or empty input gives a zero size, the same result as a wrong field count or
            // unparsable numbers.
            if ((str == null) || (str.Length == 0))
            {
                return new System.Drawing.Size(0, 0);
            }

            System.Drawing.Size size = new System.Drawing.Size();

            // {Width={0},Height={1}}

            string sTrim = str.Trim(new char[] { '{', '}' });

            // Only the outer braces are stripped, so "{Width=10, Height=20}" splits into
            // "Width=10" and " Height=20".
            string[] arrStr = sTrim.Split(new char[] { ',' });

            // 目前为字符串包含两个参数
            if (2 != arrStr.Length)
            {
                // Any field count other than 2, for example a value containing an extra comma,
                // gives a zero size without logging.
                return new System.Drawing.Size(0, 0);
            }

            try
            {
                // If a field has no '=', IndexOf returns -1 and Substring(0) keeps the whole
                // field, so a bare "10,20" is also read as width 10 and height 20.
                int idx = arrStr[0].IndexOf('=');

                string wStr = arrStr[0].Substring(idx + 1);

                // Int32 parsing allows leading and trailing whitespace, so " 20" parses as 20;
                // failures are logged inside StringToInt32 and give 0 rather than throwing.
                size.Width = DataTypeConverter.StringToInt32(wStr);

                idx = arrStr[1].IndexOf('=');

                string hStr = arrStr[1].Substring(idx + 1);

                size.Height = DataTypeConverter.StringToInt32(hStr);
            }
            catch (System.Exception ex)
            {
                // StringToInt32 already catches its own errors, so this handler only sees failures
                // in the splitting and substring steps.
                ExceptionLog.WriteToLogFile(ex);
            }

            return size;
        }
        #endregion

        #region "StringToDirection"
        /// <summary>
        /// 将字符串转换为布局方向
        /// </summary>
        /// <param name="str">布局方向字符串</param>
        /// <returns>布局方向类型</returns>
        public static Direction StringToDirection(string str)
        {
            Direction type = Direction.Horizontal;
            switch (str)
            {
                case "Horizontal":
                    type = Direction.Horizontal;
                    break;
                case "Vertical":
                    type = Direction.Vertical;
                    break;
                default:
                    break;
            }
            return type;
        }
        #endregion

        #region "StringToDashStyle"
        /// <summary>
        /// 将字符串转换为线性风格
        /// </summary>
        /// <param name="str">线性风格字符串</param>
        /// <returns>线性风格类型</returns>
        public static DashStyle StringToDashStyle(string str)
        {
            DashStyle type = DashStyle.Solid;
            switch (str)
            {
                case "Custom":
                    type = DashStyle.Custom;
                    break;
                case "Dash":
                    type = DashStyle.Dash;
                    break;
                case "DashDot":
                    type = DashStyle.DashDot;
                    break;
                case "DashDotDot":
                    type = DashStyle.DashDotDot;
                    break;
                case "Dot":
                    type = DashStyle.Dot;
                    break;
                case "Solid":
                    type = DashStyle.Solid;
                    break;
                default:
                    break;
            }
            return type;
        }
        #endregion

        #region "StringToInt32"
        /// <summary>
        /// 将字符串转换为Int32
        /// </summary>
        /// <param name="str">整数字符串</param>
        /// <returns>整数值，无法转换时为0</returns>
        public static int StringToInt32(string str)
        {
            int m = 0;
            // Null or empty input gives 0 without logging; only failed conversions are written to
            // the log.
            if ((str == null) || (str.Length == 0))
            {
                m = 0;
            }
            else
            {
                try
                {
                    // Convert.ToInt32 throws on non-numeric text and on values outside the Int32
                    // range; both become 0.
                    m = System.Convert.ToInt32(str);
                }
                catch(System.Exception ex)
                {
                    m = 0;
                    ExceptionLog.WriteToLogFile(ex);
                }
            }
            return m;
        }
        #endregion

        #region "StringToRect"
        /// <summary>
        /// 将字符串转换为矩形区域
        /// </summary>
        /// <param name="str">矩形区域字符串</param>
        /// <returns>矩形区域</returns>
        public static System.Drawing.Rectangle StringToRect(string str)
        {
            // {X={1900},Y={1900},Width={661},Height={288}}

            System.Drawing.Rectangle rect = new System.Drawing.Rectangle();

            // Null or empty input gives an all-zero rectangle, indistinguishable from a parsed
            // rectangle at the origin with no size.
            if ((str == null) || (str.Length == 0))
            {
                return rect;
            }

            // Only the outer braces are stripped: "{X=5,Y=6,Width=70,Height=80}" becomes the four
            // fields X=5, Y=6, Width=70 and Height=80, which parse to (5,6,70,80).
            string sTrim = str.Trim(new char[] { '{', '}' });

            string[] arrStr = sTrim.Split(new char[] { ',' });

            // Exactly four fields are required; any other count returns the zero rectangle without
            // logging.
            if (4 != arrStr.Length)
            {
                return rect;
            }

            try
            {
                // Fields are read by position, not by their names, so X, Y, Width, Height must
                // come in that order; the text before '=' is ignored.
                int idx = arrStr[0].IndexOf('=');

                string xStr = arrStr[0].Substring(idx + 1);

                // Each coordinate is parsed on its own, so an unparsable field becomes 0 while the
                // other fields keep their parsed values.
                rect.X = DataTypeConverter.StringToInt32(xStr);

                idx = arrStr[1].IndexOf('=');

                string yStr = arrStr[1].Substring(idx + 1);

                rect.Y = DataTypeConverter.StringToInt32(yStr);

                idx = arrStr[2].IndexOf('=');

                string widthStr = arrStr[2].Substring(idx + 1);

                rect.Width = DataTypeConverter.StringToInt32(widthStr);

                idx = arrStr[3].IndexOf('=');

                string heightStr = arrStr[3].Substring(idx + 1);

                rect.Height = DataTypeConverter.StringToInt32(heightStr);
            }
            catch (System.Exception ex)
            {
                // A failure here leaves the fields set so far in place; the rest stay 0.
                ExceptionLog.WriteToLogFile(ex);
            }
            return rect;
        }
        #endregion

       
    }
}
