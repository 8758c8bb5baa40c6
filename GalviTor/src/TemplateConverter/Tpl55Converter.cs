/*
 * Converts a 5500 XML print template into a 5500Plus text template with #HEAD, #CONSTS and #VALUES
 * sections that hold PostScript drawing commands. TplTo5500Plus drives one run: ReadTpl loads the
 * XML and header info, InitDxDy sets the per-report offset from the page layout, ConvertTpl sorts
 * the elements and builds the text in the shared template field, and Save writes it before Clear
 * empties the working lists. Each Line, TextRect and PicRect element is flipped from a top-left to
 * a bottom-left origin by TransPoint and scaled by UnitConvert; values-area coordinates carry a
 * leading "@". With two reports per page, constant elements are written inside the first FOR block
 * instead of #CONSTS. The static Tpl55IdValid runs on its own over drawing objects and reports the
 * first invalid ID in a message box.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;
using GalviTor.IDManager;
using GalviTor.Common;
using System.IO;

namespace GalviTor.TemplateConverter
{
    /// <summary>
    /// Every conversion step reads and writes the instance fields below, so one instance should run
    /// one conversion at a time.
    /// </summary>
    public class Tpl55Converter
    {
        /// <summary>
        /// Set by ReadTpl; supplies the paper height used by InitDxDy and TransPoint, and the
        /// one-or-two-reports-per-page flag.
        /// </summary>
        private TplHeadInfo headInfo;                          // 模板头

        /// <summary>
        /// Set to true by GetValuesSection the first time it moves the const elements into a FOR
        /// block on a two-report page. Clear leaves it untouched, so once true it stays true for
        /// the life of the instance.
        /// </summary>
        private bool constIsMovedToValue = false;

        /// <summary>
        /// ValuesSectionHead picks the two ID lines that open #VALUES from this value.
        /// </summary>
        private ReportType reportType = ReportType.Count;      // 进报告类型，计数还是复检
        /// <summary>
        /// Used by UnitConvert, GetLineWidth and GetFontSize; at 72, one inch maps to 72 output
        /// units.
        /// </summary>
        private int dpi = 72;                                  // 只考虑72dpi转换
        /// <summary>
        /// dx and dy are written into every FOR header. InitDxDy leaves dx at 0 and sets dy to half
        /// the converted paper height when two reports share a page.
        /// </summary>
        private int dx = 0;                                    // 偏移
        private int dy = 0;                                    // 偏移

        /// <summary>
        /// PageHeadBottom writes the matching keyword right after #CONSTS.
        /// </summary>
        private HeadBottomType headBottomType = HeadBottomType.None;       // 页首页尾类型
        /// <summary>
        /// Set by InitDxDy to 1 or 2. It decides whether const elements stay in #CONSTS, where
        /// histogram axes are written, and the MAXNUM_PERPAGE value.
        /// </summary>
        private int maxnumPage = 0;                            // 每面报告个数
        /// <summary>
        /// version and height are written as the VERSION= and HEIGHT= lines of the head section;
        /// this height is a fixed string and is separate from the local height in TextRect.
        /// </summary>
        private string version = "1.0.0";
        private string height = "0";
        /// <summary>
        /// The output text. HeadSection assigns it, ConstSection and ValuesSection append to it,
        /// InsertToConst splices into it, and Save writes it.
        /// </summary>
        private string template = "";
        /// <summary>
        /// Rendered text fragments for each section, joined into template in list order.
        /// </summary>
        private List<string> headSection;
        private List<string> constSection;
        private List<string> valuesSection;
        /// <summary>
        /// XML elements sorted by ClassifyXmlElementList; one element can sit in both the const and
        /// the values list.
        /// </summary>
        private List<XmlElement> xeHeadSection;
        private List<XmlElement> xeConstSection;
        private List<XmlElement> xeValuesSection;

        private string srcDocName;               // 源模板名

        private XmlDocument srcXmlDoc;           // 源XmlDocument
        /// <summary>
        /// Root element of the loaded document; Classify walks its children.
        /// </summary>
        private XmlNode srcRoot;                 // 源根结点

        public HeadBottomType HeadBottomType
        {
            get { return headBottomType; }
            set { headBottomType = value; }
        }

        public ReportType ReportType
        {
            get { return reportType; }
            set { reportType = value; }
        }

        /// <summary>
        /// The six lists are created once here and emptied by Clear, never replaced.
        /// </summary>
        public Tpl55Converter()
        {
            headSection = new List<string>();
            constSection = new List<string>();
            valuesSection = new List<string>();
            xeHeadSection = new List<XmlElement>();
            xeConstSection = new List<XmlElement>();
            xeValuesSection = new List<XmlElement>();
        }

        /// <summary>
        /// 将5500模板转换
        /// </summary>
        /// <param name="desDocName">转换后的文档名</param>
        /// <param name="srcDocName">原5500模板名</param>
        /// <returns>成功或失败</returns>
        public bool TplTo5500Plus(string desDocName, string srcDocName)
        {
            // The steps run in this fixed order because each needs the state left by the one
            // before: InitDxDy and TransPoint read headInfo from ReadTpl, and Save writes the
            // template built by ConvertTpl. A false result stops the chain at once.
            bool bRet = false;

            // 读5500模板
            bRet = ReadTpl(srcDocName);
            if (!bRet) return false;

            // 初始化Dx, Dy
            bRet = InitDxDy();
            if (!bRet) return false;

            // 转换成5500Plus模板
            bRet = ConvertTpl();
            if (!bRet) return false;

            // 保存
            bRet = Save(desDocName);
            // Clear runs whether or not Save succeeded; the earlier returns skip it.
            Clear();
            return bRet;
        }

        /// <summary>
        /// Empties template and the six section lists only; headInfo, dx, dy, maxnumPage and
        /// constIsMovedToValue keep their values.
        /// </summary>
        public void Clear()
        {
            template = "";

            xeHeadSection.Clear();
            xeConstSection.Clear();
            xeValuesSection.Clear();

            headSection.Clear();
            constSection.Clear();
            valuesSection.Clear();
        }

        /// <summary>
        /// Takes the text before the first underscore, so "IDVM_PLT_HIST" gives IDVM. Because the
        /// split compares the whole prefix, "IDVSM_..." matches IDVSM, not IDVS. An ID with no
        /// underscore or with an unlisted prefix falls back to IDS.
        /// </summary>
        public static IDType GetIDType(string id)
        {
            IDType idtp = IDType.IDS;
            if (id.Contains("_"))
            {
                string[] spltStr = id.Split('_');
                switch (spltStr[0])
                {
                    case "IDS":
                        idtp = IDType.IDS;
                        break;
                    case "IDVM":
                        idtp = IDType.IDVM;
                        break;
                    case "IDVS":
                        idtp = IDType.IDVS;
                        break;
                    case "IDVSM":
                        idtp = IDType.IDVSM;
                        break;
                    default:
                        break;
                }
            }

            return idtp;
        }

        /// <summary>
        /// Gives the values section only when an IDVM attribute exists and is non-empty; a missing
        /// or empty IDVM means const.
        /// </summary>
        private SectionType GetSection(XmlElement xe)
        {
            if (xe.HasAttribute("IDVM"))
            {
                string attr = xe.GetAttribute("IDVM");
                if (!string.IsNullOrEmpty(attr))
                {
                    return SectionType.ValuesSection;
                }
                else
                {
                    // PRINT_DATE11, PRINT_TIME11，没有指定IDVM属性
                    return SectionType.ConstSection;
                }
            }
            else
            {
                return SectionType.ConstSection;
            }
        }

        /// <summary>
        /// Head and const share one plain form; values coordinates get a leading "@". Any other
        /// section yields an empty string.
        /// </summary>
        private string MoveTo(int x, int y, SectionType st)
        {
            switch (st)
            {
                case SectionType.HeadSection:
                case SectionType.ConstSection:
                    return x.ToString() + "\n" + y.ToString() + "\nmoveto\n";
                case SectionType.ValuesSection:
                    return "@" + x.ToString() + "\n" + y.ToString() + "\nmoveto\n";
                default:
                    return "";
            }
        }

        private string SetLineWidth(double width)
        {
            return width.ToString() + "\nsetlinewidth\n";
        }

        /// <summary>
        /// Only the size is pushed before selectfont.
        /// </summary>
        private string SetFontSize(int size)
        {
            return size.ToString() + "\nselectfont\n";
        }

        /// <summary>
        /// Ends with stroke, so each call draws a finished segment from the current point.
        /// </summary>
        private string LineTo(int x, int y, SectionType st)
        {
            switch (st)
            {
                case SectionType.HeadSection:
                case SectionType.ConstSection:
                    return x.ToString() + "\n" + y.ToString() + "\nlineto\nstroke\n";
                case SectionType.ValuesSection:
                    return "@" + x.ToString() + "\n" + y.ToString() + "\nlineto\nstroke\n";
                default:
                    return "";
            }
        }

        /// <summary>
        /// A complete segment: move to the start, then line to the end and stroke, both in the
        /// section's form.
        /// </summary>
        private string Line(int startX, int startY, int endX, int endY, SectionType st)
        {
            return MoveTo(startX, startY, st) + LineTo(endX, endY, st);
        }

        /// <summary>
        /// Relative offsets never carry the "@" prefix, in any section.
        /// </summary>
        private string RLineTo(int dx, int dy)
        {
            return (dx.ToString() + "\n" + dy.ToString() + "\nrlineto\n");
        }

        /// <summary>
        /// Draws a closed box from its bottom-left corner with three relative moves; TextRect
        /// passes (width,0), (0,height), (-width,0), and closepath draws the fourth side. The head
        /// section and unknown sections produce an empty string, so no border is drawn there.
        /// </summary>
        private string Rect(int x, int y, int dx1, int dy1, int dx2, int dy2, int dx3, int dy3, SectionType section)
        {
            string retval = "";
            switch (section)
            {
                case SectionType.ConstSection:
                    {
                        retval += "newpath\n";
                        retval += MoveTo(x, y, section);
                        retval += RLineTo(dx1, dy1);
                        retval += RLineTo(dx2, dy2);
                        retval += RLineTo(dx3, dy3);
                        retval += "closepath stroke\n";
                        break;
                    }
                case SectionType.ValuesSection:
                    {
                        // Same output as MoveTo for the values section, written out inline.
                        retval += "newpath\n@";
                        retval += x.ToString();
                        retval += '\n';
                        retval += y.ToString();
                        retval += "\nmoveto\n";
                        retval += RLineTo(dx1, dy1);
                        retval += RLineTo(dx2, dy2);
                        retval += RLineTo(dx3, dy3);
                        retval += "closepath stroke\n";
                        break;
                    }
                case SectionType.HeadSection:
                    break;
                default:
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Head and const put the coordinates and moveto on one space-separated line; values splits
        /// them onto lines with the "@" prefix. The ID is emitted as a $-prefixed token before
        /// show. A newline is always appended, so an unlisted section returns just "\n".
        /// </summary>
        private string LeftShow(int x, int y, string id, SectionType section)
        {
            string retval = "";
            switch (section)
            {
                case SectionType.HeadSection:
                    {
                        retval += x.ToString() + " " + y.ToString() + " moveto\n$" + id + "\nshow\n";
                        break;
                    }
                case SectionType.ConstSection:
                    {
                        retval += x.ToString() + " " + y.ToString() + " moveto\n$" + id + "\nshow\n";
                        break;
                    }
                case SectionType.ValuesSection:
                    {
                        retval += "@" + x.ToString() + "\n" + y.ToString() + "\nmoveto\n$" + id + "\nshow\n";
                        break;
                    }
            }
            return retval + "\n";
        }

        private string CenterShow(int x, int y, string id, SectionType section)
        {
            // With x, y and the string on the stack: dup stringwidth pop leaves x y s w; 4 -1 roll
            // gives y s w x; exch gives y s x w; 2 div sub gives y s x-w/2; 3 -1 roll gives s
            // x-w/2 y; moveto and show then print the text centred on x.
            string sufixStr = "dup stringwidth pop 4 -1 roll exch 2 div sub 3 -1 roll moveto show\n";
            switch (section)
            {
                case SectionType.HeadSection:
                    return x.ToString() + " " + y.ToString() + "\n$" + id + "\n" + sufixStr;
                case SectionType.ConstSection:
                    return x.ToString() + " " + y.ToString() + "\n$" + id + "\n" + sufixStr;
                case SectionType.ValuesSection:
                    return "@" + x.ToString() + "\n" + y.ToString() + "\n$" + id + "\n" + sufixStr;
                default:
                    return "";
            }

        }

        private string RightShow(int x, int y, string id, SectionType section)
        {
            // Same stack steps as CenterShow without 2 div, so the move goes to x minus the full
            // string width and the text ends at x.
            string sufixStr = "dup stringwidth pop 4 -1 roll exch sub 3 -1 roll moveto show\n";
            switch (section)
            {
                case SectionType.HeadSection:
                    return x.ToString() + " " + y.ToString() + "\n$" + id + "\n" + sufixStr;
                case SectionType.ConstSection:
                    return x.ToString() + " " + y.ToString() + "\n$" + id + "\n" + sufixStr;
                case SectionType.ValuesSection:
                    return "@" + x.ToString() + "\n" + y.ToString() + "\n$" + id + "\n" + sufixStr;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Both end points are flipped to a bottom-left origin by TransPoint, then each coordinate
        /// goes through UnitConvert before the segment is emitted.
        /// </summary>
        private string Line(XmlElement xe, SectionType section)
        {
            Point scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("StartPoint"));
            Point start = TransPoint(scrPoint);

            scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("EndPoint"));
            Point end = TransPoint(scrPoint);

            // A missing attribute reads as an empty string, which Convert.ToInt32 rejects with
            // FormatException; any of the three caught parse failures is logged and the line width
            // falls back to 1.
            string tempStr = xe.GetAttribute("BorderLineWidth");
            double lineWidth = 0.0;
            try
            {
                // The raw width is scaled by UnitConvert first, then converted again by
                // GetLineWidth.
                int width = UnitConvert(Convert.ToInt32(tempStr));
                lineWidth = GetLineWidth(width);
            }
            catch (ArgumentException ae)
            {
                ExceptionLog.WriteToLogFile(ae);
                lineWidth = 1;
            }
            catch (OverflowException oe)
            {
                ExceptionLog.WriteToLogFile(oe);
                lineWidth = 1;
            }
            catch (FormatException fe)
            {
                ExceptionLog.WriteToLogFile(fe);
                lineWidth = 1;
            }

            // The line width is set before the segment so stroke uses it; a trailing blank line
            // separates this element from the next.
            string retval =
                SetLineWidth(lineWidth)
                + Line(UnitConvert(start.X), UnitConvert(start.Y),
                    UnitConvert(end.X), UnitConvert(end.Y), section)
                + "\n";
            return retval;
        }

        /// <summary>
        /// Passes the width through UnitChange.PixToMmY, then multiplies by 0.0394 (mm to inch) and
        /// dpi. If PixToMmY returns 1, the result at 72 dpi is 0.0394 × 72 = 2.8368.
        /// </summary>
        private double GetLineWidth(int width)
        {
            double inchToMm = 0.0394;
            double A = GalviTor.Common.UnitChange.PixToMmY(width) * inchToMm;                              // 模板中的线宽，mm为单位
            double lineWidth = (A) * dpi;   // 标准dpi是72
            return lineWidth;
        }

        private string TextRect(XmlElement xe, SectionType section)
        {
            // GetFontSize turns the parsed font into a size at the current dpi.
            Font textFont = DataTypeConverter.StringToFont(xe.GetAttribute("TextFont"));
            int font = GetFontSize(textFont, dpi);

            string text = xe.GetAttribute("Text");

            GalviTor.DrawObjs.Alignment align = DataTypeConverter.StringToAlign(xe.GetAttribute("Align"));
            bool isPrintBorderLine = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrintBorderLine"));

            // Which attribute supplies the ID depends on the section; see GetID.
            string id = GetID(xe, section);

            Point scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            Point startLeft = TransPoint(scrPoint);

            // An unparsable border width, width or height becomes 0 and is logged, so the
            // conversion continues with that value as zero.
            int borderLineWidth = 0;
            try
            {
                borderLineWidth = Convert.ToInt32(xe.GetAttribute("BorderLineWidth"));
            }
            catch (Exception ae)
            {
                borderLineWidth = 0;
                ExceptionLog.WriteToLogFile(ae);
            }

            int width = 0;
            try
            {
                width = Convert.ToInt32(xe.GetAttribute("Width"));
            }
            catch (Exception ae)
            {
                width = 0;
                ExceptionLog.WriteToLogFile(ae);
            }

            int height = 0;
            try
            {
                height = Convert.ToInt32(xe.GetAttribute("Height"));
            }
            catch (Exception ae)
            {
                height = 0;
                ExceptionLog.WriteToLogFile(ae);
            }

            // 5500模板的坐标系是以左上角为原点
            // 5500plus模板的坐标系是以左下角为原点
            // 模板坐标是以像素为单位
            int left = UnitConvert(startLeft.X);
            // TransPoint makes Y the top edge, so subtracting the height gives the bottom. Example
            // with paper height 297, ScrPoint (10,20) and height 15: flipped Y is 277, bottom =
            // UnitConvert(262) = 743, left = UnitConvert(10) = 28.
            int bottom = UnitConvert(startLeft.Y - height);

            int right = UnitConvert(width);
            int up = UnitConvert(height);

            // Relative moves for Rect: right along the bottom edge, up the right side, then back
            // left along the top.
            int dx1 = right;
            int dy1 = 0;
            int dx2 = 0;
            int dy2 = up;
            int dx3 = -right;
            int dy3 = 0;

            string retval = "";
            // The border width goes straight to GetLineWidth, without the UnitConvert step that
            // Line applies.
            if (isPrintBorderLine)
            {
                // 画边框线
                double lineWidth = GetLineWidth(borderLineWidth);
                retval += SetLineWidth(lineWidth);
                retval += Rect(left, bottom, dx1, dy1, dx2, dy2, dx3, dy3, section);

                // 画字符串
                retval += SetFontSize(font);
                // The text is placed at the box's bottom y, so its baseline sits on the bottom
                // edge.
                retval += ShowText(section, align, id, left, bottom, width);
            }
            else
            {
                retval += SetFontSize(font);
                retval += ShowText(section, align, id, left, bottom, width);
            }

            return retval;
        }

        /// <summary>
        /// Chooses the show variant from the alignment: Left, Mid or Right.
        /// </summary>
        private string ShowText(SectionType section, Alignment align, string id, int x, int y, int width)
        {
            string retval = "";
            switch (align)
            {
                case Alignment.Left:
                    {
                        retval += LeftShow(x, y, id, section);
                        break;
                    }
                case Alignment.Mid:
                    {
                        // the middle of the x
                        int centerX = x + UnitConvert(width) / 2;
                        // The width arrives unconverted and is scaled here: width 50 gives
                        // UnitConvert 142, and integer halving gives 71, so the text is centred at
                        // x+71.
                        retval += CenterShow(centerX, y, id, section);
                        break;
                    }
                case Alignment.Right:
                    {
                        // the end of the x
                        int endX = x + UnitConvert(width);
                        retval += RightShow(endX, y, id, section);
                        break;
                    }
                // Any other alignment emits no text at all.
                default:
                    break;
            }

            return retval;
        }

        /// <summary>
        /// Head uses IDVM and const uses PrintID. Values tries IDVM and falls back to PrintID when
        /// it is empty, which is how const elements rendered in values form still get an ID.
        /// </summary>
        private static string GetID(XmlElement xe, SectionType section)
        {
            string retval = "";
            switch (section)
            {
                case SectionType.HeadSection:
                    retval = xe.GetAttribute("IDVM");
                    break;
                case SectionType.ConstSection:
                    retval = xe.GetAttribute("PrintID");
                    break;
                case SectionType.ValuesSection:
                    retval = xe.GetAttribute("IDVM");
                    if (string.IsNullOrEmpty(retval))
                    {
                        retval = xe.GetAttribute("PrintID");
                    }
                    break;
                default:
                    break;
            }
            return retval;
        }

        /// <summary>
        /// Only a trailing "SCATTER" selects a scatter plot; every other ID, including an empty
        /// one, is treated as a histogram.
        /// </summary>
        public static PicType GetPicType(string id)
        {
            // id的格式：IDVM_PLT_HIST IDVM_RBC_SCATTERX等格式
            if (id.EndsWith("SCATTER"))
            {
                return PicType.Scatter;
            }
            else
            {
                return PicType.Hist;
            }
        }

        /// <summary>
        /// Removes every "_HIST" and then tests for a trailing "RBC": "IDVM_RBC_HIST" becomes
        /// "IDVM_RBC" and gives RBCHist; anything else gives PLTHist.
        /// </summary>
        private HistType GetHistType(string idvsm)
        {
            string xsm = null;
            try
            {
                xsm = idvsm.Replace("_HIST", "");
            }
            catch (ArgumentNullException ae)
            {
                ExceptionLog.WriteToLogFile(ae);
            }
            catch (ArgumentException ae)
            {
                ExceptionLog.WriteToLogFile(ae);
            }

            bool isRbc = false;
            try
            {
                isRbc = xsm.EndsWith("RBC");
            }
            catch (ArgumentNullException ae)
            {
                ExceptionLog.WriteToLogFile(ae);
            }

            if (isRbc)
            {
                return HistType.RBCHist;
            }
            else
            {
                return HistType.PLTHist;
            }
        }

        /// <summary>
        /// 将PicRect转成ppl
        /// </summary>
        /// <param name="xe">XmlElement源数据</param>
        /// <returns>ppl代码</returns>
        private string PicRect(XmlElement xe)
        {
            // Without an IDVM attribute the result is null; the callers that test with
            // IsNullOrEmpty drop it.
            if (!xe.HasAttribute("IDVM"))
            {
                return null;
            }

            string attr = xe.GetAttribute("IDVM");
            PicType pc = GetPicType(attr);
            switch (pc)
            {
                case PicType.Hist:
                    return HistPicProc(xe);
                case PicType.Scatter:
                    return ScatterPicProc(xe);
                default:
                    return null;
            }
        }

        /// <summary>
        /// ScrPoint is the top-left corner in source coordinates; after TransPoint its Y is the top
        /// edge, so subtracting the panel height gives the bottom-left anchor.
        /// </summary>
        private string HistPicProc(XmlElement xe)
        {
            // 计算PicRect的起始坐标位置
            Point scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            Point scrRightDown = TransPoint(scrPoint);
            int panHeight = 0;
            try
            {
                panHeight = Convert.ToInt32(xe.GetAttribute("Height"));
            }
            catch (Exception ae)
            {
                panHeight = 0;
                ExceptionLog.WriteToLogFile(ae);
            }

            int left = UnitConvert(scrRightDown.X);
            int bottom = UnitConvert(scrRightDown.Y - panHeight);

            // The horizontal scale is 120/176 + 0.12 ≈ 0.80 and the vertical scale is 0.8. Both
            // apply only between gsave and grestore, so they affect only the histogram drawn for
            // the $ token.
            int scale = 120;
            string idvsm = "";

            if (xe.HasAttribute("IDVM"))
            {
                idvsm = xe.GetAttribute("IDVM");
            }
            else
            {
                return null;
            }

            string retval = "";
            retval += "@" + left.ToString() + "\n";
            retval += bottom.ToString() + "\n";
            retval += "moveto\n";
            retval += "gsave\n";
            retval += "currentpoint translate\n";
            retval += scale.ToString() + " 176 div 0.12 add 0.8 scale\n";
            retval += "$" + idvsm + "\n";
            retval += "grestore\n";

            // The axis is not part of the return value: AddHistAxis writes it straight into
            // template or valuesSection.
            AddHistAxis(left, bottom, idvsm);

            return retval;
        }

        /// <summary>
        /// With one report per page the axis goes before the #STSNOC marker through InsertToConst.
        /// Otherwise it is appended to valuesSection. HistPicProc runs while GetValuesSection is
        /// filling a FOR block, so that append lands before the histogram's own code, inside the
        /// same block.
        /// </summary>
        private void AddHistAxis(int x, int y, string idvsm)
        {
            if (maxnumPage == 1)
            {
                // one page one report
                HistType typ = GetHistType(idvsm);
                string axisStr = HistAxisInConst(x, y, typ);
                InsertToConst(axisStr);
            }
            else
            {
                // one page two reports
                HistType typ = GetHistType(idvsm);
                string axisStr = HistAxisInValue(x, y, typ);
                valuesSection.Add(axisStr);
            }
        }

        /// <summary>
        /// Splices the text in front of the first #STSNOC. This only works after ConstSection has
        /// written the marker: if it is absent, IndexOf returns -1 and Insert throws, which
        /// ConvertTpl catches and reports as a failed conversion.
        /// </summary>
        private void InsertToConst(string axisStr)
        {
            int insetPos = template.IndexOf("#STSNOC");
            template = template.Insert(insetPos, axisStr);
        }

        private string ScatterPicProc(XmlElement xe)
        {
            // 计算PicRect的起始坐标位置
            Point scrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            Point scrRightDown = TransPoint(scrPoint);
            int panelHeight = 0;
            try
            {
                panelHeight = Convert.ToInt32(xe.GetAttribute("Height"));
            }
            catch (Exception ae)
            {
                panelHeight = 0;
                ExceptionLog.WriteToLogFile(ae);
            }

            int left = UnitConvert(scrRightDown.X);
            int bottom = UnitConvert(scrRightDown.Y - panelHeight);

            string idvsm = "";
            if (xe.HasAttribute("IDVM"))
            {
                idvsm = xe.GetAttribute("IDVM");
            }
            else
            {
                return null;
            }

            string retval = "";
            retval += "@" + left.ToString() + "\n";
            retval += bottom.ToString() + "\n";
            retval += "moveto\n";
            retval += "gsave\n";
            // Scales the unit square to 120×120. picstr is one image row: 176 pixels × 3 bytes.
            retval += "currentpoint translate 120 120 scale\n";
            retval += "/picstr 176 3 mul string def\n";
            // A 176×176 image with 8 bits per component; the matrix [176 0 0 -176 0 176] maps the
            // first data row to the top. colorimage with false and 3 reads RGB hex data from the
            // stream that follows, which is where the $ token is placed.
            retval += "176 176 8 [176 0 0 -176 0 176]\n";
            retval += "{currentfile picstr readhexstring pop} false 3 colorimage\n";
            retval += "$" + idvsm + "\n";
            retval += "176\n";
            retval += "grestore\n";

            // Unlike the histogram, the scatter axis is returned together with the picture code.
            retval += AddScatterAxis(left, bottom);

            return retval;
        }

        /// <summary>
        /// From the plot's bottom-left corner, draws an x axis 142 units to the right and a y axis
        /// 124 units up; one stroke at the end draws both subpaths.
        /// </summary>
        private string AddScatterAxis(int x, int y)
        {
            string retval = "%---scatteraxis---\n";
            retval = retval + "@" + x.ToString() + "\n" + y.ToString() + "\nmoveto\n" + "142 0\nrlineto\n";
            retval = retval + "@" + x.ToString() + "\n" + y.ToString() + "\nmoveto\n" + "0 124 rlineto stroke\n\n";
            return retval;
        }

        /// <summary>
        /// Defines x, y and dis = 22.5 as PostScript names. Draws a 142-long x axis, a 65-high y
        /// axis and seven 3-unit ticks at multiples of dis, the last at 6 × 22.5 = 135, with labels
        /// 12 units below. RBC and PLT differ only in their labels, 0–250 in steps of 50 versus
        /// 0–25 in steps of 5. The last tick gets the $IDS_UNIT_FL token instead of a number. Any
        /// other HistType gives an empty string.
        /// </summary>
        private string HistAxisInConst(int x, int y, HistType ht)
        {
            string retval = "";
            switch (ht)
            {
                case HistType.RBCHist:
                    {
                        retval += "%---histaxis---\n";
                        retval += "/x " + x.ToString() + " def " + "/y " + y.ToString() + " def ";
                        retval += "/dis 22.5 def\n";
                        retval += "x y moveto 142 0 rlineto x y moveto 0 65 rlineto\n";
                        retval += "x y moveto 0 -3 rlineto\n";
                        retval += "x dis add y moveto 0 -3 rlineto\n";
                        retval += "x dis 2 mul add y moveto 0 -3 rlineto\n";
                        retval += "x dis 3 mul add y moveto 0 -3 rlineto\n";
                        retval += "x dis 4 mul add y moveto 0 -3 rlineto\n";
                        retval += "x dis 5 mul add y moveto 0 -3 rlineto\n";
                        retval += "x dis 6 mul add y moveto 0 -3 rlineto\n";
                        retval += "stroke\n";
                        retval += "x 3 sub y 12 sub moveto (0) show\n";
                        retval += "x dis add 5 sub y 12 sub moveto (50) show\n";
                        retval += "x dis 2 mul add 8 sub y 12 sub moveto (100) show\n";
                        retval += "x dis 3 mul add 8 sub y 12 sub moveto (150) show\n";
                        retval += "x dis 4 mul add 8 sub y 12 sub moveto (200) show\n";
                        retval += "x dis 5 mul add 8 sub y 12 sub moveto (250) show\n";
                        retval += "x dis 6 mul add y 12 sub moveto\n$IDS_UNIT_FL\nshow\n";
                        break;
                    }
                case HistType.PLTHist:
                    {
                        retval += "%---histaxis---\n";
                        retval += "/x " + x.ToString() + " def " + "/y " + y.ToString() + " def ";
                        retval += "/dis 22.5 def\n";
                        retval += "x y moveto 142 0 rlineto x y moveto 0 65 rlineto\n";
                        retval += "x y moveto 0 -3 rlineto\n";
                        retval += "x dis add y moveto 0 -3 rlineto\n";
                        retval += "x dis 2 mul add y moveto 0 -3 rlineto\n";
                        retval += "x dis 3 mul add y moveto 0 -3 rlineto\n";
                        retval += "x dis 4 mul add y moveto 0 -3 rlineto\n";
                        retval += "x dis 5 mul add y moveto 0 -3 rlineto\n";
                        retval += "x dis 6 mul add y moveto 0 -3 rlineto\n";
                        retval += "stroke\n";
                        retval += "x 3 sub y 12 sub moveto (0) show\n";
                        retval += "x dis add 5 sub y 12 sub moveto (5) show\n";
                        retval += "x dis 2 mul add 8 sub y 12 sub moveto (10) show\n";
                        retval += "x dis 3 mul add 8 sub y 12 sub moveto (15) show\n";
                        retval += "x dis 4 mul add 8 sub y 12 sub moveto (20) show\n";
                        retval += "x dis 5 mul add 8 sub y 12 sub moveto (25) show\n";
                        retval += "x dis 6 mul add y 12 sub moveto\n$IDS_UNIT_FL\nshow\n";
                        break;
                    }
            }

            return retval;
        }

        /// <summary>
        /// Same layout for the values area, but with no PostScript name definitions: each
        /// coordinate is written as an "@" arithmetic expression. With dis = 21 the last tick sits
        /// at x+126 on a 130-long axis 60 high.
        /// </summary>
        private string HistAxisInValue(int x, int y, HistType ht)
        {
            const double dis = 21;

            string retval = "";
            retval = DrawHistAxis(x, y, dis);
            switch (ht)
            {
                case HistType.PLTHist:
                    retval += DrawTextInPLT(x, y, dis);
                    break;
                case HistType.RBCHist:
                    retval += DrawTextInRBC(x, y, dis);
                    break;
            }

            return retval;
        }

        private static string DrawHistAxis(int x, int y, double dis)
        {
            string retval = "";

            retval += "%---histaxis---\n";
            retval = retval + "@" + x.ToString() + "\n" + y.ToString() + "\n";
            retval += "moveto 130 0 rlineto\n";
            retval = retval + "@" + x.ToString() + "\n" + y.ToString() + "\n";
            retval += "moveto 0 60 rlineto\n";
            retval = retval + "@" + x.ToString() + "\n" + y.ToString() + "\n";
            retval += "moveto 0 -3 rlineto\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " add\n" + y.ToString() + "\n";
            retval += "moveto 0 -3 rlineto\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 2 mul add\n" + y.ToString() + "\n";
            retval += "moveto 0 -3 rlineto\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 3 mul add\n" + y.ToString() + "\n";
            retval += "moveto 0 -3 rlineto\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 4 mul add\n" + y.ToString() + "\n";
            retval += "moveto 0 -3 rlineto\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 5 mul add\n" + y.ToString() + "\n";
            retval += "moveto 0 -3 rlineto\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 6 mul add\n" + y.ToString() + "\n";
            retval += "moveto 0 -3 rlineto\n";
            retval += "stroke\n";

            return retval;
        }

        /// <summary>
        /// Labels sit 10 units below the axis. x is shifted left by 3 for the one- and two-digit
        /// labels and by 6 for three-digit ones, roughly centring each label under its tick.
        /// </summary>
        private static string DrawTextInRBC(int x, int y, double dis)
        {
            string retval = "";

            retval = retval + "@" + x.ToString() + " 3 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (0) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " add 3 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (50) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 2 mul add 6 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (100) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 3 mul add 6 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (150) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 4 mul add 6 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (200) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 5 mul add 6 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (250) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 6 mul add 6 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto\n";
            retval += "$IDS_UNIT_FL\n";
            retval += "show\n";

            return retval;
        }

        /// <summary>
        /// Same layout as DrawTextInRBC with PLT labels 0–25; the shift is 3 for "0" and "5" and 5
        /// for the two-digit labels.
        /// </summary>
        private static string DrawTextInPLT(int x, int y, double dis)
        {
            string retval = "";

            retval = retval + "@" + x.ToString() + " 3 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (0) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " add 3 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (5) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 2 mul add 5 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (10) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 3 mul add 5 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (15) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 4 mul add 5 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (20) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 5 mul add 5 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto (25) show\n";
            retval = retval + "@" + x.ToString() + " " + dis.ToString() + " 6 mul add 5 sub\n" + y.ToString() + " 10 sub\n";
            retval += "moveto\n";
            retval += "$IDS_UNIT_FL\n";
            retval += "show\n";

            return retval;
        }

        /// <summary>
        /// The header info comes from TemplateReader before the XML load. A null XmlResolver stops
        /// XmlDocument from fetching external resources such as DTDs. Only XmlException is caught
        /// here; other exceptions leave the method and TplTo5500Plus.
        /// </summary>
        private bool ReadTpl(string srcDocName)
        {
            bool bRet = false;
            this.srcDocName = srcDocName;

            srcXmlDoc = new XmlDocument();
            srcXmlDoc.XmlResolver = null;

            try
            {
                headInfo = TemplateReader.ReadTemplateInfo(srcDocName);
                srcXmlDoc.Load(srcDocName);
                bRet = true;
            }
            catch (XmlException xe)
            {
                bRet = false;
                ExceptionLog.WriteToLogFile(xe);
            }

            // Set even after a failed load, when it is null; TplTo5500Plus stops on the false
            // return before anything reads it.
            srcRoot = srcXmlDoc.DocumentElement;
            return bRet;
        }

        /// <summary>
        /// A null headInfo fails the run. Two reports per page: paper height 297 gives UnitConvert
        /// 843, and integer halving gives dy = 421, which every FOR header then carries.
        /// </summary>
        private bool InitDxDy()
        {
            if (null == headInfo) return false;

            if (headInfo.IsOnePageTwoReport)
            {
                maxnumPage = 2;
                dx = 0;
                dy = (UnitConvert(headInfo.PaperSize.Height)) / 2;
            }
            else
            {
                maxnumPage = 1;
                dx = 0;
                dy = 0;
            }

            return true;
        }

        /// <summary>
        /// Flattens the root's children and then sorts them into the const and values element
        /// lists.
        /// </summary>
        private void Classify()
        {
            XmlElement srcElement = srcRoot as XmlElement;
            List<XmlElement> xeList = GetXmlElementList(srcElement);

            ClassifyXmlElementList(xeList);
        }

        /// <summary>
        /// Flattens one level: the children of a BusinessObjs element replace it in the list, and
        /// every other child is kept as it is, in document order.
        /// </summary>
        private static List<XmlElement> GetXmlElementList(XmlElement xe)
        {
            List<XmlElement> retList = new List<XmlElement>();
            foreach (XmlElement child in xe.ChildNodes)
            {
                if ("BusinessObjs"==child.Name)
                {
                    if (child.HasChildNodes)
                    {
                        foreach (XmlElement businessElement in child.ChildNodes)
                        {
                            retList.Add(businessElement);
                        }
                    }
                }
                else
                {
                    retList.Add(child);
                }
            }

            return retList;
        }
     
        /// <summary>
        /// Every PicRect goes to the values list and nothing else. For other elements, a PrintID
        /// with the IDVS prefix adds the element to values, and a missing or empty IDVM adds it to
        /// const.
        /// </summary>
        private void ClassifyXmlElementList(List<XmlElement> xeList)
        {
            foreach (XmlElement xe in xeList)
            {
                if (xe.Name == "PicRect")
                {
                    xeValuesSection.Add(xe);
                    continue;
                }

                string printId = xe.GetAttribute("PrintID");
                string idvsm = null;
                if (xe.HasAttribute("IDVM"))
                {
                    idvsm = xe.GetAttribute("IDVM");
                }

                // Only the IDVS prefix has an effect here; IDS, IDVM and IDVSM add nothing.
                switch (GetIDType(printId))
                {
                    case IDType.IDVS:
                        xeValuesSection.Add(xe);
                        break;
                    case IDType.IDS:
                        break;
                    case IDType.IDVSM:
                    case IDType.IDVM:
                        break;
                    default:
                        break;
                }

                // This test also runs for IDVS elements, so an IDVS element with no IDVM lands in
                // both lists. An element with a non-empty IDVM whose PrintID is not IDVS lands in
                // neither.
                if (string.IsNullOrEmpty(idvsm))
                {
                    xeConstSection.Add(xe);
                }
            }

        }

        /// <summary>
        /// Rgn and unknown element names give an empty string, which most callers skip. PicRect
        /// ignores the section because pictures are only written in values form.
        /// </summary>
        private string XmlElementProc(XmlElement xe, SectionType section)
        {
            switch (xe.Name)
            {
                case "Line":
                    return Line(xe, section);
                case "Rgn":
                    return "";
                case "TextRect":
                    return TextRect(xe, section);
                case "PicRect":
                    return PicRect(xe);
                default:
                    break;
            }

            return "";
        }

        /// <summary>
        /// Puts the VERSION and HEIGHT lines first in the head list, ahead of any element groups.
        /// </summary>
        private void GetHeadSection()
        {
            string str = "";

            str += "VERSION=" + version + "\n";
            str += "HEIGHT=" + height + "\n";
            headSection.Add(str);
        }

        /// <summary>
        /// 处理Head段xml元素。
        /// </summary>
        private void DealXmlElementInHead()
        {
            // 将xeHeadSection按IDVS分类
            ForSectionManager fsm = new ForSectionManager();
            foreach (XmlElement xe in xeHeadSection)
            {
                fsm.Add(xe);
            }

            // Each group from ForSectionManager gets an "&" line with its IDVS, followed by its
            // elements in head form; empty results are skipped.
            foreach (ForSection fsh in fsm.FsList)
            {
                // 每个IDVS写个头
                HeadIdvsHead(fsh.IDVS);
                foreach (XmlElement xe in fsh.XeList)
                {
                    string proced = XmlElementProc(xe, SectionType.HeadSection);
                    if (!string.IsNullOrEmpty(proced)) headSection.Add(proced);
                }
            }
        }

        private void HeadIdvsHead(string idvs)
        {
            string retstr = "";
            retstr += "&" + idvs + "\n";
            headSection.Add(retstr);
        }

        /// <summary>
        /// Renders every const element in const form; empty results are dropped. The fragments
        /// reach the template only when ConstSection finds one report per page.
        /// </summary>
        private void GetConstSection()
        {
            foreach (XmlElement child in xeConstSection)
            {
                string proced = XmlElementProc(child, SectionType.ConstSection);
                if (!string.IsNullOrEmpty(proced))
                {
                    constSection.Add(proced);
                }
            }
        }

        /// <summary>
        /// 将写在VALUESSECTION里的作处理。DX DY确定的状态下。
        /// 1*2状态下，处理过的内容添加到valuesSection构成VALUES部分。
        /// 2*2状态下，处理过的内容是放在ValuesSection中的，变为一个一个的FORSECTION块。
        /// 状态量：constIsMovedToValues BOOL变量
        /// </summary>
        private void GetValuesSection()
        {
            // 将xeValuesSection按IDVM分类，写成FOR ROF段
            ForSectionManager fsm = new ForSectionManager();
            foreach (XmlElement xe in xeValuesSection)
            {
                fsm.Add(xe);
            }

            // Each group becomes a block "&FOR, IDVS, DX, DY ... &ROF". On a two-report page, the
            // const elements are written in values form right after the first block's header, and
            // the flag keeps later blocks, and later runs on this instance, from repeating them.
            foreach (ForSection fscn in fsm.FsList)
            {
                // 每个IDVS写个FOR
                ForSectionHead(fscn.IDVS);

                // 逻辑：在doc转模板之前，先修改dx，dy
                if (2 == maxnumPage && !constIsMovedToValue)
                {
                    // 将Const段移至此处
                    MoveConstToValue();
                    constIsMovedToValue = true;
                }

                foreach (XmlElement xe in fscn.XeList)
                {
                    string proced = XmlElementProc(xe, SectionType.ValuesSection);
                    if (!string.IsNullOrEmpty(proced)) valuesSection.Add(proced);
                }

                ForSectionTail();
            }  // end process fsm
        }

        /// <summary>
        /// With dy 421, the header ends "DX=0\nDY=421" followed by a blank line, so the block's
        /// elements begin on a fresh paragraph.
        /// </summary>
        private void ForSectionHead(string idvs)
        {
            string retstr = "";

            // 前置
            retstr += "&FOR\n";
            retstr += idvs + "\n";
            retstr += "DX=" + dx.ToString() + "\n";
            retstr += "DY=" + dy.ToString() + "\n\n";

            valuesSection.Add(retstr);
        }

        private void ForSectionTail()
        {
            // 后置
            string retstr = "&ROF\n\n";
            valuesSection.Add(retstr);
        }

        /// <summary>
        /// Runs before GetValuesSection, so these lines come first after #VALUES. Report types
        /// other than Count and Review add only the MAXNUM_PERPAGE line.
        /// </summary>
        private void ValuesSectionHead(ReportType rt)
        {
            string retstr = "";

            switch (rt)
            {
                case ReportType.Count:
                    retstr += "IDVM_PRINT_NUM_CT\n";
                    retstr += "IDVM_PRINT_POSARRAY_CT\n";
                    break;
                case ReportType.Review:
                    retstr += "IDVM_SELECTED_NUM_REVIEW\n";
                    retstr += "IDVM_SELECTED_POSARRAY_REVIEW\n";
                    break;
            }
            retstr += "MAXNUM_PERPAGE=" + maxnumPage.ToString() + "\n\n";

            valuesSection.Add(retstr); 
        }

        /// <summary>
        /// The order matters: HeadSection assigns template afresh, ConstSection writes the #STSNOC
        /// marker that InsertToConst needs, and ValuesSection appends last. Any exception is logged
        /// and turned into false, and template may then hold partial text.
        /// </summary>
        private bool ConvertTpl()
        {
            try
            {
                // 将XmlElements分类到三个不同的结点段中
                Classify();

                HeadSection();
                ConstSection();
                ValuesSection(reportType);

                // 模板结束语
                template = template + "showpage\n";

                return true;
            }
            catch (Exception ex)
            {
                GalviTor.Common.ExceptionLog.WriteToLogFile(ex);
                return false;
            }
        }

        /// <summary>
        /// GetHeadSection runs first so VERSION and HEIGHT precede the groups. Assigning template,
        /// rather than appending, discards any earlier text.
        /// </summary>
        private void HeadSection()
        {
            GetHeadSection();

            DealXmlElementInHead();

            template = "#HEAD\n";
            foreach (string str in headSection)
            {
                template += str;
            }
            template += "#DAEH\n\n";
        }

        /// <summary>
        /// The const fragments are always generated but written here only with one report per page;
        /// with two, MoveConstToValue renders the elements again for the values area.
        /// </summary>
        private void ConstSection()
        {
            GetConstSection();

            template += "#CONSTS\n";
            PageHeadBottom();
            if (1==maxnumPage) 
            {
                foreach (string str in constSection)
                {
                    template += str;
                }
            }
            template += "#STSNOC\n\n";
        }

        /// <summary>
        /// The values list already holds the header lines, the FOR blocks and any histogram axes,
        /// in the order they were added.
        /// </summary>
        private void ValuesSection(ReportType rt)
        {
            ValuesSectionHead(rt);

            GetValuesSection();

            template += "#VALUES\n";
            foreach (string str in valuesSection)
            {
                template += str;
            }
        }

        /// <summary>
        /// 将const段写到values段
        /// </summary>
        private void MoveConstToValue()
        {
            // Values form gives the coordinates an "@" prefix, and GetID falls back to PrintID.
            // Each result is added, even an empty one.
            foreach (XmlElement xe in xeConstSection)
            {
                string proced = XmlElementProc(xe, SectionType.ValuesSection);
                valuesSection.Add(proced);
            }
        }

        /// <summary>
        /// Any other HeadBottomType writes no keyword line.
        /// </summary>
        private void PageHeadBottom()
        {
            switch (headBottomType)
            {
                case HeadBottomType.None:
                    template += "NONE\n";
                    break;
                case HeadBottomType.PageNumber:
                    template += "PAGE_NUMBER\n";
                    break;
                case HeadBottomType.RNumber:
                    template += "R_NUMBER\n";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Treats the input as millimetres and converts to dpi units through inches: 100 gives 100
        /// × 0.0394 × 72 = 283.68, which Convert.ToInt32 rounds to 284. Negative inputs stay
        /// negative.
        /// </summary>
        private int UnitConvert(int mmValue)
        {
            double inchPermm = 0.0394;
            double pixValue = 0;
            double inchValue = mmValue * inchPermm;
            pixValue = inchValue * dpi;
            return Convert.ToInt32(pixValue);
        }

        /// <summary>
        /// Point sizes pass through unchanged at 72 dpi; Document units are 1/300 inch and Inch
        /// scales by dpi. Millimetre sizes are used as they are, and Pixel and World go through
        /// PixToMmY like line widths. Any other unit gives 0. Convert.ToInt32 rounds half to even,
        /// so 10.5 pt gives 10.
        /// </summary>
        public static int GetFontSize(Font font, int dpi)
        {
            double inchToMm = 0.0394;
            double fontWidth = 0;
            switch (font.Unit)
            {
                case GraphicsUnit.Document:
                    fontWidth = font.Size * dpi / 300;
                    break;
                case GraphicsUnit.Inch:
                    fontWidth = font.Size * dpi;
                    break;
                case GraphicsUnit.Millimeter:
                    fontWidth = font.Size;
                    break;
                case GraphicsUnit.Pixel:
                    fontWidth = GalviTor.Common.UnitChange.PixToMmY(Convert.ToInt32(font.Size)) * inchToMm * dpi;
                    break;
                case GraphicsUnit.Point:
                    fontWidth = font.Size * dpi / 72;
                    break;
                case GraphicsUnit.World:
                    fontWidth = GalviTor.Common.UnitChange.PixToMmY(Convert.ToInt32(font.Size)) * inchToMm * dpi;
                    break;
            }
            return Convert.ToInt32(fontWidth);
        }

        /// <summary>
        /// FileMode.Create overwrites an existing file. The template is encoded with a UTF-8
        /// encoder into a buffer written from offset 0. Only IOException is caught and gives false.
        /// </summary>
        private bool Save(string desDocName)
        {
            bool bRet = false;

            byte[] pBuffer = null;
            char[] pChars = null;

            try
            {
                FileStream fs = new FileStream(desDocName, FileMode.Create);

                pChars = template.ToCharArray();
                pBuffer = new byte[pChars.Length];
                Encoder enc = UTF8Encoding.UTF8.GetEncoder();
                enc.GetBytes(pChars, 0, pChars.Length, pBuffer, 0, true);
                fs.Seek(0, SeekOrigin.Begin);
                fs.Write(pBuffer, 0, pBuffer.Length);
                fs.Close();
            }
            catch (IOException exp)
            {
                GalviTor.Common.ExceptionLog.WriteToLogFile(exp);
                return false;
            }

            finally
            {
                if (pBuffer != null) pBuffer = null;
                if (pChars != null) pChars = null;
            }

            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Flips Y against the paper height so the origin moves from top-left to bottom-left: with
        /// height 297, (10,20) becomes (10,277). X is unchanged and no scaling happens here.
        /// </summary>
        private Point TransPoint(Point p)
        {
            Point ret = new Point(p.X, headInfo.PaperSize.Height - p.Y);
            return ret;
        }

        /// <summary>
        /// 检查模板ID是否是5500有效的SYSID。七种IDVS的AssistanIDVS是有效的PDSID。其他IDVM全部有效。
        /// </summary>
        /// <remarks>
        /// 先只考虑7种IDVS的情况。Assistant IDVS当做IDVM处理。
        /// 两种检查：IDVS，IDVM
        /// IDVS，检查是否是7种IDVS，<br />
        /// IDVM，检查是否是5500IDVM，没指定idvm属性的不检查，空串按没有idvm属性处理。<br />
        /// CheckItem中有两个Prop，是否选中了相应的项
        /// </remarks>
        public static bool Tpl55IdValid(List<DrawObject> drawList, PrintIDManager pm, AssistantIdManager am)
        {
            // Skips DrawLine objects. For each other object the checks run in order: PrintID not
            // empty; a DrawPicRect must have an IDVS PrintID; an IDVS PrintID needs a non-empty
            // IDVM; PrintID must exist in pm; am must not be null; a non-empty IDVM must pass
            // am.Is5500Idvsm. The first failure selects the object, shows its message and returns
            // false.
            foreach (DrawObject drawObj in drawList)
            {
                if (!(drawObj is DrawLine))
                {
                    if (string.IsNullOrEmpty(drawObj.PrintID))
                    {
                        drawObj.IsSelected = true;
                        MessageBox.Show(ResourceManager.GetString("IDCannotBeNull"));
                        return false;
                    }

                    if (drawObj is DrawPicRect)
                    {
                        if (IDType.IDVS != GetIDType(drawObj.PrintID))
                        {
                            drawObj.IsSelected = true;
                            MessageBox.Show(ResourceManager.GetString("PicIdMustBeIdvs"));
                            return false;
                        }
                    }

                    if (IDType.IDVS == GetIDType(drawObj.PrintID) && string.IsNullOrEmpty(drawObj.IDVM))
                    {
                        drawObj.IsSelected = true;
                        MessageBox.Show(ResourceManager.GetString("IDVSMustHaveIDVSM"));
                        return false;
                    }

                    if (!pm.StrIdIsExist(drawObj.PrintID))
                    {
                        drawObj.IsSelected = true;
                        MessageBox.Show(ResourceManager.GetString("IDMustBe55Id"));
                        return false;
                    }

                    // A null am fails without a message, but only once an object reaches this
                    // check; an empty list or one with only lines returns true without it.
                    if (null == am) return false;

                    if (!string.IsNullOrEmpty(drawObj.IDVM) && !am.Is5500Idvsm(drawObj.IDVM))
                    {
                        drawObj.IsSelected = true;
                        MessageBox.Show(ResourceManager.GetString("IDMustBe55Id"));
                        return false;
                    }
                }
            }

            return true;
        }

    }// End Tpl55Converter
}
