/*
 * Draws a three-box indicator strip with a marker that shows where a value from 0 to 99 falls
 * against a normal band. The left box covers values below 33, the middle box 33 to 66 and the
 * right box above 66, and the marker takes the low, normal or high colour of that band. SetData
 * parses the value from a string, clamps it through ParamValue and decides whether Print outputs
 * the strip. Draw and Print share one layout: both split the width into three boxes and two gaps,
 * then ask GetOffSize for the marker's offset, in screen or printer pixels respectively. The
 * remaining members move, resize and hit-test the strip through eight handles.
 */
using System;
using System.Drawing;
using GalviTor.Common;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// 颜色条，用于显示段值变化情况
    /// </summary>
    public class DrawStrip : DrawRgn
    {
        /// <summary>
        /// Upper clamp for ParamValue. At 99, GetOffSize places the marker against the strip's
        /// right edge.
        /// </summary>
        private const int VALUE_LIMIT = 99;                  //上限制
        /// <summary>
        /// Values 0 to 32 are low, 33 to 66 (both limits included) are normal and 67 to 99 are
        /// high. Draw, Print and GetOffSize all test these bounds the same way.
        /// </summary>
        private const int LOW_LIMIT = 33;                    //正常值下限
        private const int HIG_LIMIT = 66;                    //正常值上限
        /// <summary>
        /// Every Draw and Print call overwrites this with two thirds of the gap in pixels, so it
        /// holds whatever the last call computed rather than a setting.
        /// </summary>
        private int rectShrink = 0;                         //两端矩形框缩进值

        /// <summary>
        /// Gap between boxes, in the rectangle's unit. It is converted to pixels by MmToPixX on
        /// screen and by MmToPrintPixel with the horizontal DPI when printing.
        /// </summary>
        private int rectDis = 1;                            //左右边框距离
        /// <summary>
        /// Marker width, in the same unit as rectDis and converted to pixels the same way.
        /// </summary>
        private int paraRectWidth = 3;                      //指针矩形框的宽度

        //段值在正常值范围之下的时候指针矩形框是红色的,正常值范围之内时是黑色的,正常值之上是蓝色的
        private Color normalColor;
        private Color lowValueColor;
        private Color highValueColor;
        /// <summary>
        /// Stays within 0..99 once set through ParamValue. The default 0 puts the marker at the
        /// left edge in the low colour.
        /// </summary>
        private int paramValue = 0;

        /// <summary>
        /// Position and size of the whole strip before any pixel conversion. Draw, Print and the
        /// handle methods all read it. After MoveHandleTo its width or height can be negative until
        /// Normalize runs.
        /// </summary>
        private System.Drawing.Rectangle rectangle;

        public int RectDis
        {
            get { return rectDis; }
            set { rectDis = value; }
        }

        public int ParaRectWidth
        {
            get { return paraRectWidth; }
            set { paraRectWidth = value; }
        }


        /// <summary>
        /// 指针正常时是黑色的，现在可以根据需要设置颜色
        /// </summary>
        public Color NormalColor
        {
            get { return normalColor; }
            set { normalColor = value; }
        }

        /// <summary>
        /// 设置指针颜色在正常值范围之下的时候是红色的
        /// </summary>
        public Color LowValueColor
        {
            get { return lowValueColor; }
            set { lowValueColor = value; }
        }


        /// <summary>
        /// 设置指针颜色在正常值范围之上的时候是蓝色的
        /// </summary>
        public Color HighValueColor
        {
            get { return highValueColor; }
            set { highValueColor = value; }
        }

        /// <summary>
        /// 通过参数值确定是否需要画指针矩形框，红色的是正常值范围之下的，蓝色的是正常值范围之上的，黑色是正常值范围之内
        /// </summary>
        public int ParamValue
        {
            get { return paramValue; }
            set
            {
                paramValue = value;
                // Out-of-range values are clamped rather than rejected: setting 150 stores 99 and
                // setting -5 stores 0.
                if (paramValue > VALUE_LIMIT)
                    paramValue = VALUE_LIMIT;
                if (paramValue < 0)
                    paramValue = 0;
            }
        }

        /// <summary>
        /// 颜色区域
        /// </summary>
        public System.Drawing.Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        /// <summary>
        /// Setting it moves the strip without changing its size. Draw converts it to pixels and
        /// uses it as the origin of the left box.
        /// </summary>
        public Point ScrPoint
        {
            get
            {
                return new Point(rectangle.X, rectangle.Y);
            }
            set
            {
                rectangle.X = value.X;
                rectangle.Y = value.Y;
            }
        }

        public uint RectWidth
        {
            get
            {
                // Convert.ToUInt32 throws OverflowException for a negative width, such as one left
                // by MoveHandleTo before Normalize.
                return Convert.ToUInt32(rectangle.Width);
            }
            set
            {
                // Convert.ToInt32 throws OverflowException for a value above int.MaxValue.
                rectangle.Width = Convert.ToInt32(value);
            }
        }

        public uint RectHeight
        {
            get
            {
                // Same conversions and OverflowException cases as RectWidth, applied to the
                // height.
                return Convert.ToUInt32(rectangle.Height);
            }
            set
            {
                rectangle.Height = Convert.ToInt32(value);
            }
        }
        #region "Construction"
        /// <summary>
        /// The 1 by 1 strip at the origin is what Clone starts from before it copies fields across.
        /// </summary>
        public DrawStrip()
            : this(0, 0, 1, 1)
        {
        }

        public DrawStrip(int x, int y, int width, int height)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
            // The colours are assigned before Initialize runs, so they already hold their defaults
            // when it is called.
            normalColor = Color.Black;
            lowValueColor = Color.Red;
            highValueColor = Color.Blue;
            Initialize();
        }
        #endregion "Construction"

        #region "Methods"

        /// <summary>
        /// Draw function
        /// </summary>
        /// <param name="g"></param>
        public override void Draw(System.Drawing.Graphics g)
        {
            // The pen and brushes are created before the try block so that the finally block
            // disposes all of them after drawing, including when an exception escapes.
            System.Drawing.Pen borderPen = new System.Drawing.Pen(BorderLineColor, (float)BorderLineWidth);
            borderPen.DashStyle = BorderLineStyle;
            System.Drawing.Brush lowValueBrush = new SolidBrush(lowValueColor);
            System.Drawing.Brush normalBrush = new SolidBrush(normalColor);
            System.Drawing.Brush backgrBrush = new SolidBrush(BackColor);
            try
            {
                // normalizedRect supplies the Width that is split into boxes and the Left, Top and
                // Bottom that place the marker below.
                Rectangle normalizedRect = DrawTextRect.GetNormalizedRectangle(Rectangle);
                int rectDisPix = UnitChange.MmToPixX(rectDis);
                // The shrink makes three boxes plus two gaps fill the width. For a width of 300
                // and a 6-pixel gap, rectShrink is 4, each box is 96 wide, and 3 * 96 + 2 * 6 =
                // 300. Integer division can make the right box end a few pixels short, e.g. a
                // width of 301 still gives 96-wide boxes.
                rectShrink = (rectDisPix * 2) / 3;
                int rectWidth = normalizedRect.Width / 3 - rectShrink;
                int rectHeight = normalizedRect.Height;
                Point scrAxis = UnitChange.MmToPixPoint(ScrPoint);
                System.Drawing.Rectangle leftRectSide = new System.Drawing.Rectangle(scrAxis, new Size(rectWidth, rectHeight));
                g.DrawRectangle(borderPen, leftRectSide);
                g.FillRectangle(backgrBrush, leftRectSide);

                // Each box starts one gap after the previous box's Right edge, so the boxes run
                // left to right from the converted ScrPoint.
                Point midRectSideOri = new Point(leftRectSide.Right + rectDisPix, scrAxis.Y);
                System.Drawing.Rectangle midRectSide = new System.Drawing.Rectangle(midRectSideOri, new Size(rectWidth, rectHeight));
                g.DrawRectangle(borderPen, midRectSide);
                g.FillRectangle(backgrBrush, midRectSide);

                Point rightRectSideOri = new Point(midRectSide.Right + rectDisPix, scrAxis.Y);
                System.Drawing.Rectangle rightRectSide = new System.Drawing.Rectangle(rightRectSideOri, new Size(rectWidth, rectHeight));
                g.DrawRectangle(borderPen, rightRectSide);
                g.FillRectangle(backgrBrush, rightRectSide);

                // The marker width goes through the same pixel conversion as the gap, so
                // GetOffSize receives the box width, marker width and gap all in pixels.
                int cursorWidth = UnitChange.MmToPixX(paraRectWidth);
                int offSize = GetOffSize(normalizedRect, rectWidth, cursorWidth, rectDisPix);

                // The marker spans the strip's full height. Its left edge is the strip's left plus
                // the offset from GetOffSize.
                int cursorLeftX = normalizedRect.Left + offSize;
                int cursorBottomY = normalizedRect.Bottom;
                int cursorRightX = cursorLeftX + cursorWidth;
                int cursorTopY = normalizedRect.Top;

                // Bottom is passed as the first y and Top as the second, so the helper swaps them
                // and returns a non-negative height.
                System.Drawing.Rectangle paraDataRect = GetNormalizedRectangleNoConvert(cursorLeftX, cursorBottomY, cursorRightX, cursorTopY);
                // These band tests mirror GetOffSize, so the marker's colour always matches the
                // box it sits in.
                if (paramValue >= LOW_LIMIT && paramValue <= HIG_LIMIT)
                {
                    g.FillRectangle(normalBrush, paraDataRect);
                }
                else if (paramValue < LOW_LIMIT)
                {
                    // The brush created earlier is disposed before it is replaced; only the last
                    // brush assigned is disposed in finally.
                    lowValueBrush.Dispose();
                    lowValueBrush = new SolidBrush(this.lowValueColor);
                    g.FillRectangle(lowValueBrush, paraDataRect);
                }
                else
                {
                    lowValueBrush.Dispose();
                    lowValueBrush = new SolidBrush(this.highValueColor);
                    g.FillRectangle(lowValueBrush, paraDataRect);
                }

            }
            catch (ArgumentNullException nullEx)
            {
                // Only ArgumentNullException is caught and logged. Any other exception propagates
                // after the finally block has disposed the pen and brushes.
                ExceptionLog.WriteToLogFile(nullEx);
            }
            finally
            {
                if (backgrBrush != null)
                {
                    backgrBrush.Dispose();
                    backgrBrush = null;
                }
                if (lowValueBrush != null)
                {
                    lowValueBrush.Dispose();
                    lowValueBrush = null;
                }
                if(normalBrush != null)
                {
                    normalBrush.Dispose();
                    normalBrush = null;
                }
                if (borderPen != null)
                {
                    borderPen.Dispose();
                    borderPen = null;
                }
            }
        }

        /// <summary>
        /// 获取指针偏移量
        /// </summary>
        /// <param name="rect">颜色条矩形区域</param>
        /// <param name="rectWidth">颜色格子宽度</param>
        /// <param name="cursorWidth">指针宽度</param>
        /// <param name="rectDisPix">左右边框距离</param>
        /// <returns>偏移像素</returns>
        private int GetOffSize(System.Drawing.Rectangle rect, int rectWidth, int cursorWidth, int rectDisPix)
        {
            // Returns the marker's distance in pixels from the strip's left edge. The value's
            // position within its band, as a fraction of 33, is scaled to one box width and added
            // to the start of that box. The result is then clamped so the marker stays inside the
            // box. Convert.ToInt32 rounds a double to the nearest integer, with halves going to
            // even.
            int iOffSize = 0;
            double offSan = 0.0;
            if (ParamValue < LOW_LIMIT)
            {
                // Low band example, with a box width of 96 and a marker width of 6: value 20 gives
                // 20/33 * 96 = 58.2, rounded to 58. Value 32 gives 93, and since 93 + 6 reaches 96
                // the offset is clamped to 90.
                offSan = paramValue / 33.0;
                iOffSize = Convert.ToInt32(rectWidth * offSan);
                if ((iOffSize + cursorWidth) >= rectWidth)
                    iOffSize = rectWidth - cursorWidth;
            }
            else if (ParamValue >= LOW_LIMIT && ParamValue <= HIG_LIMIT)
            {
                offSan = (ParamValue - LOW_LIMIT) / 33.0;
                // The middle band starts one box and one gap in. With a box of 96 and a gap of 6,
                // value 50 gives 102 + round(17/33 * 96) = 102 + 49 = 151.
                iOffSize = rectWidth + rectDisPix + Convert.ToInt32(offSan * rectWidth);
                if ((iOffSize + cursorWidth) >= (rectWidth + rectDisPix + rectWidth))
                    iOffSize = rectWidth + rectDisPix + rectWidth - cursorWidth;
                // Value 33 is pinned to the middle box's start. The formula gives the same result
                // there, because its fraction is zero.
                if (LOW_LIMIT == ParamValue)
                    iOffSize = rectWidth + rectDisPix;
            }
            else
            {
                // The high band starts two boxes and two gaps in, and is clamped against the whole
                // strip width. With a width of 300, value 99 gives 204 + 96 = 300, which is
                // clamped to 294 so the marker ends at the right edge.
                offSan = (ParamValue - HIG_LIMIT) / 33.0;
                iOffSize = 2 * (rectWidth + rectDisPix) + Convert.ToInt32(offSan * rectWidth);
                if ((iOffSize + cursorWidth) >= rect.Width)
                    iOffSize = rect.Width - cursorWidth;
                // Value 67 is pinned to the right box's start. With the numbers above, the formula
                // would give 204 + round(96/33) = 207.
                if (67 == ParamValue)
                    iOffSize = rectWidth + rectDisPix + rectWidth + rectDisPix;
            }
            return iOffSize;
        }

        /// <summary>
        /// 打印功能，按照打印机的DPI来进行显示，从程序运行初始化得到的DPI进行换算
        /// </summary>
        /// <param name="g">图形设备</param>
        public override void Print(System.Drawing.Graphics g)
        {
            // Nothing is printed until SetData has succeeded and IsPrint is true. SetData("-1")
            // clears IsPrint, so such a strip is skipped here.
            if (IsPrint && HasSetData())
            {
                System.Drawing.Rectangle tangularRect = Rectangle;
                System.Drawing.Rectangle printStripRect = new System.Drawing.Rectangle(tangularRect.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
                // Printer DPI is rounded to whole numbers. X and Width are scaled with the
                // horizontal DPI, and Y and Height with the vertical DPI. The gap and the marker
                // width later use the horizontal DPI.
                int dpix = Convert.ToInt32(g.DpiX);
                int dpiy = Convert.ToInt32(g.DpiY);
                printStripRect.X = UnitChange.MmToPrintPixel(dpix, printStripRect.X);
                printStripRect.Y = UnitChange.MmToPrintPixel(dpiy, printStripRect.Y);
                printStripRect.Width = UnitChange.MmToPrintPixel(dpix, printStripRect.Width);
                printStripRect.Height = UnitChange.MmToPrintPixel(dpiy, printStripRect.Height);

                Pen borderPen = new Pen(BorderLineColor, (float)BorderLineWidth);
                borderPen.DashStyle = BorderLineStyle;
                System.Drawing.Brush lowValueBrush = new SolidBrush(lowValueColor);
                System.Drawing.Brush normalBrush = new SolidBrush(normalColor);
                System.Drawing.Brush backgrBrush = new SolidBrush(BackColor);
                try
                {
                    int rectDisPix = UnitChange.MmToPrintPixel(dpix, this.rectDis);
                    rectShrink = (rectDisPix * 2) / 3;
                    int rectWidth = printStripRect.Width / 3 - rectShrink;
                    int rectHeight = printStripRect.Height;
                    // The boxes and the marker both measure from the converted rectangle's
                    // location, so the whole layout is in printer pixels.
                    Point scrAxis = printStripRect.Location;
                    System.Drawing.Rectangle leftRectSide = new System.Drawing.Rectangle(scrAxis, new Size(rectWidth, rectHeight));
                    g.DrawRectangle(borderPen, leftRectSide);
                    g.FillRectangle(backgrBrush, leftRectSide);

                    Point midRectSideOri = new Point(leftRectSide.Right + rectDisPix, scrAxis.Y);
                    System.Drawing.Rectangle midRectSide = new System.Drawing.Rectangle(midRectSideOri, new Size(rectWidth, rectHeight));
                    g.DrawRectangle(borderPen, midRectSide);
                    g.FillRectangle(backgrBrush, midRectSide);

                    Point rightRectSideOri = new Point(midRectSide.Right + rectDisPix, scrAxis.Y);
                    System.Drawing.Rectangle rightRectSide = new System.Drawing.Rectangle(rightRectSideOri, new Size(rectWidth, rectHeight));
                    g.DrawRectangle(borderPen, rightRectSide);
                    g.FillRectangle(backgrBrush, rightRectSide);

                    int cursorWidth = UnitChange.MmToPrintPixel(dpix, paraRectWidth);
                    // Because printStripRect is passed, the high-band clamp in GetOffSize uses the
                    // printed width.
                    int offSize = GetOffSize(printStripRect, rectWidth, cursorWidth, rectDisPix);

                    int cursorLeftX = printStripRect.Left + offSize;
                    int cursorBottomY = printStripRect.Bottom;
                    int cursorRightX = cursorLeftX + cursorWidth;
                    int cursorTopY = printStripRect.Top;


                    System.Drawing.Rectangle paraDataRect = GetNormalizedRectangleNoConvert(cursorLeftX, cursorBottomY, cursorRightX, cursorTopY);
                    // Colour selection and brush disposal follow the same steps as Draw.
                    if (paramValue >= LOW_LIMIT && paramValue <= HIG_LIMIT)
                    {
                        g.FillRectangle(normalBrush, paraDataRect);
                    }
                    else if (paramValue < LOW_LIMIT)
                    {
                        lowValueBrush.Dispose();
                        lowValueBrush = new SolidBrush(this.lowValueColor);
                        g.FillRectangle(lowValueBrush, paraDataRect);
                    }
                    else
                    {
                        lowValueBrush.Dispose();
                        lowValueBrush = new SolidBrush(this.highValueColor);
                        g.FillRectangle(lowValueBrush, paraDataRect);
                    }
                }
                catch (ArgumentNullException nullEx)
                {
                    ExceptionLog.WriteToLogFile(nullEx);
                }
                finally
                {
                    if (backgrBrush != null)
                    {
                        backgrBrush.Dispose();
                        backgrBrush = null;
                    }
                    if (lowValueBrush != null)
                    {
                        lowValueBrush.Dispose();
                        lowValueBrush = null;
                    }
                    if (normalBrush != null)
                    {
                        normalBrush.Dispose();
                        normalBrush = null;
                    }
                    if (borderPen != null)
                    {
                        borderPen.Dispose();
                        borderPen = null;
                    }
                }
            }
        }

        /// <summary>
        /// Clone function
        /// </summary>
        /// <returns>DrawObject</returns>
        public override DrawObject Clone(bool isSameUniqueID)
        {
            // The copy starts from a default strip, so any field not copied below or by
            // FillDrawObjectFields keeps its constructor value.
            DrawStrip clone = new DrawStrip();
            clone.Rectangle = Rectangle;
            // Setting it through the property re-applies the 0..99 clamp. The colours and the gap
            // and marker widths are copied as well.
            clone.ParamValue = ParamValue;
            clone.NormalColor = NormalColor;
            clone.LowValueColor = LowValueColor;
            clone.HighValueColor = HighValueColor;
            clone.RectDis = RectDis;
            clone.ParaRectWidth = ParaRectWidth;
            // Base fields are filled in by FillDrawObjectFields, with isSameUniqueID passed
            // through unchanged.
            FillDrawObjectFields(clone, isSameUniqueID);
            return clone;
        }

        /// <summary>
        /// GetLocation function
        /// </summary>
        /// <returns>Point</returns>
        public override Point GetLocation()
        {
            return new Point(rectangle.X, rectangle.Y);
        }

        /// <summary>
        /// LeftX function
        /// </summary>
        /// <returns>int</returns>
        public override int LeftX()
        {
            return rectangle.X;
        }

        /// <summary>
        /// RightX function
        /// </summary>
        /// <returns>int</returns>
        public override int RightX()
        {
            // The right and bottom edges are X plus Width and Y plus Height, so they lie left of X
            // or above Y while the size is negative.
            return rectangle.X + rectangle.Width;
        }

        /// <summary>
        /// BottomY function
        /// </summary>
        /// <returns>int</returns>
        public override int BottomY()
        {
            return rectangle.Y + rectangle.Height;
        }

        /// <summary>
        /// TopY function
        /// </summary>
        /// <returns>int</returns>
        public override int TopY()
        {
            return rectangle.Y;
        }

        /// <summary>
        /// Height function
        /// </summary>
        /// <returns>int</returns>
        public override int Height()
        {
            return rectangle.Height;
        }

        /// <summary>
        /// Width function
        /// </summary>
        /// <returns>int</returns>
        public override int Width()
        {
            return rectangle.Width;
        }

        /// <summary>
        /// SetHeight function
        /// </summary>
        /// <param name="height">int</param>
        public override void SetHeight(int height)
        {
            // Only the size changes; the top-left corner stays where it is.
            rectangle.Height = height;
        }

        /// <summary>
        /// SetWidth function
        /// </summary>
        /// <param name="width">int</param>
        public override void SetWidth(int width)
        {
            rectangle.Width = width;
        }

        /// <summary>
        /// SetRectangle protected function
        /// </summary>
        /// <param name="x">int</param>
        /// <param name="y">int</param>
        /// <param name="width">int</param>
        /// <param name="height">int</param>
        protected void SetRectangle(int x, int y, int width, int height)
        {
            // Width and height are stored as given, so MoveHandleTo can leave a negative size
            // here.
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
        }

        #region "Manual Process Procedures"
        /// <summary>
        /// 根据值设置数据
        /// </summary>
        /// <param name="value">值</param>
        public override void SetData(string value)
        {
            try
            {
                // A null string converts to 0. Text that is not an integer, or that lies outside
                // the int range, throws before ParamValue changes, so the catch keeps the old
                // value and marks no data as set.
                int iValue = Convert.ToInt32(value);
                // Out-of-range numbers are stored clamped: "150" stores 99.
                ParamValue = iValue;
                hasSetData = true;
                // The test uses the parsed number, not the clamped one. -1 is stored as 0 and
                // hides the strip from Print, while any other number, -5 included, makes it
                // printable.
                if (-1 == iValue)
                {
                    IsPrint = false;
                }
                else
                {
                    IsPrint = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                hasSetData = false;
            }
        }

        /// <summary>
        /// Is Has Set Data?
        /// </summary>
        /// <returns>bool</returns>
        public override bool HasSetData()
        {
            return hasSetData;
        }

        /// <summary>
        /// Clear Data
        /// </summary>
        public override void ClearSetData()
        {
            // Only the flag is cleared; ParamValue and IsPrint keep their values. Print skips the
            // strip until SetData succeeds again.
            hasSetData = false;
            return;
        }
        #endregion "Manual Process Procedures"

        #region "Handle Procedures"

        /// <summary>
        /// Get Handle Count
        /// </summary>
        public override int HandleCount
        {
            get
            {
                // Matches the eight cases handled by GetHandle, GetHandleCursor and MoveHandleTo;
                // HitTest loops from 1 up to this count.
                return 8;
            }
        }

        /// <summary>
        /// GetHandle Function
        /// </summary>
        /// <param name="handleNumber">int</param>
        /// <returns>Point</returns>
        public override Point GetHandle(int handleNumber)
        {
            int x, y;
            // Centres use integer division, so X 10 with width 5 gives a centre X of 12.
            int xCenter = rectangle.X + rectangle.Width / 2;
            int yCenter = rectangle.Y + rectangle.Height / 2;
            x = rectangle.X;
            y = rectangle.Y;

            // Handles are numbered clockwise from the top-left corner: 1 to 3 run along the top, 4
            // is mid-right, 5 to 7 run along the bottom from right to left, and 8 is mid-left. Any
            // other number returns the top-left corner.
            switch (handleNumber)
            {
                case 1:
                    x = rectangle.X;
                    y = rectangle.Y;
                    break;
                case 2:
                    x = xCenter;
                    y = rectangle.Y;
                    break;
                case 3:
                    x = rectangle.Right;
                    y = rectangle.Y;
                    break;
                case 4:
                    x = rectangle.Right;
                    y = yCenter;
                    break;
                case 5:
                    x = rectangle.Right;
                    y = rectangle.Bottom;
                    break;
                case 6:
                    x = xCenter;
                    y = rectangle.Bottom;
                    break;
                case 7:
                    x = rectangle.X;
                    y = rectangle.Bottom;
                    break;
                case 8:
                    x = rectangle.X;
                    y = yCenter;
                    break;
            }
            return new Point(x, y);
        }

        /// <summary>
        /// HitTest Function
        /// </summary>
        /// <param name="point">Point</param>
        /// <returns>拖拽点</returns>
        public override int HitTest(Point point)
        {
            // Handles are tested only while the strip is selected, in order 1 to 8, and the first
            // whose rectangle contains the point wins. Otherwise 0 means the point is inside the
            // body and -1 means a miss.
            if (IsSelected)
            {
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandlePhRectangle(i).Contains(point))
                    {
                        return i;
                    }
                }
            }

            if (PointInObject(point))
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// PointInObject Function
        /// </summary>
        /// <param name="point">Point</param>
        /// <returns>bool</returns>
        protected override bool PointInObject(Point point)
        {
            // The point is compared directly with the stored rectangle. Rectangle.Contains
            // includes the left and top edges but excludes the right and bottom ones.
            return rectangle.Contains(point);
        }

        /// <summary>
        /// GetHandleCursor
        /// </summary>
        /// <param name="handleNumber">int</param>
        /// <returns>Cursor</returns>
        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Corner handles get the diagonal cursor for their corner (1 and 5 NWSE, 3 and 7
            // NESW), edge handles get vertical or horizontal cursors, and unknown numbers fall
            // back to the default cursor.
            switch (handleNumber)
            {
                case 1:
                    return Cursors.SizeNWSE;
                case 2:
                    return Cursors.SizeNS;
                case 3:  
                    return Cursors.SizeNESW;     
                case 4:
                    return Cursors.SizeWE;
                case 5:
                    return Cursors.SizeNWSE;
                case 6:
                    return Cursors.SizeNS;
                case 7:
                    return Cursors.SizeNESW;
                case 8:
                    return Cursors.SizeWE;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>
        /// MoveHandleTo function
        /// </summary>
        /// <param name="point">Point</param>
        /// <param name="handleNumber">int</param>
        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Each handle moves only the edges it touches; the others stay where they are. With X
            // 10 and width 30 (right edge 40), dragging handle 4 to x 50 gives width 40. Dragging
            // handle 8 to x 60 gives left 60 and width -20, which persists until Normalize is
            // called. An unknown handle number rebuilds the rectangle unchanged.
            int left, top, right, bottom;
            left = Rectangle.Left;
            top = Rectangle.Top;
            right = Rectangle.Right;
            bottom = Rectangle.Bottom;
            switch (handleNumber)
            {
                case 1:
                    left = point.X;
                    top = point.Y;
                    break;
                case 2:
                    top = point.Y;
                    break;
                case 3:
                    right = point.X;
                    top = point.Y;
                    break;
                case 4:
                    right = point.X;
                    break;
                case 5:
                    right = point.X;
                    bottom = point.Y;
                    break;
                case 6:
                    bottom = point.Y;
                    break;
                case 7:
                    left = point.X;
                    bottom = point.Y;
                    break;
                case 8:
                    left = point.X;
                    break;
            }
            SetRectangle(left, top, right - left, bottom - top);
        }
        #endregion "Handle Procedures"

        /// <summary>
        /// IntersectsWith function
        /// </summary>
        /// <param name="rectangle">Rectangle</param>
        /// <returns>bool</returns>
        public override bool IntersectsWith(System.Drawing.Rectangle rectangle)
        {
            // The parameter shadows the field, so Rectangle (the property) is the strip and
            // rectangle is the argument.
            return Rectangle.IntersectsWith(rectangle);

        }

        /// <summary>
        /// Contains Function
        /// </summary>
        /// <param name="rectangle">Rectangle</param>
        /// <returns>bool</returns>
        public override bool Contains(System.Drawing.Rectangle rectangle)
        {
            // Tests whether the argument wholly contains the strip, not the reverse. The argument
            // is used as given.
            System.Drawing.Rectangle normalizedRect = rectangle;
            return normalizedRect.Contains(Rectangle);
        }

        /// <summary>
        /// Move function
        /// </summary>
        /// <param name="deltaX">int</param>
        /// <param name="deltaY">int</param>
        public override void Move(int deltaX, int deltaY)
        {
            rectangle.X += deltaX;
            rectangle.Y += deltaY;
            // ScrPoint is set to the already shifted X and Y, so the net effect is a shift by the
            // deltas with the size unchanged.
            ScrPoint = new Point(rectangle.X, rectangle.Y);
        }

        /// <summary>
        /// Dump function
        /// </summary>
        public override void Dump()
        {
            base.Dump();
            // The four rectangle values are traced after the base fields, formatted in the
            // invariant culture so the output does not vary with locale.
            Trace.WriteLine("rectangle.X = " + rectangle.X.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Y = " + rectangle.Y.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Width = " + rectangle.Width.ToString(CultureInfo.InvariantCulture));
            Trace.WriteLine("rectangle.Height = " + rectangle.Height.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Normalize
        /// </summary>
        public override void Normalize()
        {
            // The rectangle is passed as its two corner points, so a negative width or height from
            // MoveHandleTo arrives as corners in reverse order.
            rectangle = DrawTextRect.NormalizedRectNoChangeUnit(rectangle.X, rectangle.Y,
                rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
        }

        public static System.Drawing.Rectangle GetNormalizedRectangleNoConvert(int x1, int y1, int x2, int y2)
        {

            // The corners are swapped so the first one is top-left, and the result stays in the
            // input unit. For example, (10, 40, 16, 5) gives X 10, Y 5, width 6 and height 35.
            if (x2 < x1)
            {
                int tmp = x2;
                x2 = x1;
                x1 = tmp;
            }
            if (y2 < y1)
            {
                int tmp = y2;
                y2 = y1;
                y1 = tmp;
            }
            return new System.Drawing.Rectangle(x1, y1, x2 - x1, y2 - y1);
        }

        /// <summary>
        /// GetNormalizedRectangle function
        /// </summary>
        /// <param name="x1">int</param>
        /// <param name="y1">int</param>
        /// <param name="x2">int</param>
        /// <param name="y2">int</param>
        /// <returns>Rectangle</returns>
        public static System.Drawing.Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)
        {

            if (x2 < x1)
            {
                int tmp = x2;
                x2 = x1;
                x1 = tmp;
            }
            if (y2 < y1)
            {
                int tmp = y2;
                y2 = y1;
                y1 = tmp;
            }

            // After the same swap, the corner X and Y and the width and height are each converted
            // separately by MmToPixX and MmToPixY. The size is therefore converted from its own
            // value, not taken as the difference of converted corners.
            return new System.Drawing.Rectangle(UnitChange.MmToPixX(x1), UnitChange.MmToPixY(y1),
                UnitChange.MmToPixX(x2 - x1), UnitChange.MmToPixY(y2 - y1));
        }

        /// <summary>
        /// GetNormalizedRectangle
        /// </summary>
        /// <param name="p1">Point</param>
        /// <param name="p2">Point</param>
        /// <returns>Rectangle</returns>
        public static System.Drawing.Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// GetNormalizedRectangle
        /// </summary>
        /// <param name="r">Rectangle</param>
        /// <returns>Rectangle</returns>
        public static System.Drawing.Rectangle GetNormalizedRectangle(System.Drawing.Rectangle r)
        {
            // Forwards X plus Width and Y plus Height as the second corner, so a rectangle with a
            // negative size is normalized as well.
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
        #endregion "Methods"
    }
}
