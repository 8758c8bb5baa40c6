/*
 * A rectangular text box that the user can select, resize and move, and that can draw and print
 * itself. The rectangle is stored in model units. Draw converts it to screen pixels through
 * GetNormalizedRectangle, and Print converts it using the printer's DPI. Print data flows in
 * through SetData and is undone by ClearSetData, and the object's type decides whether the border
 * and text are printed. Handles 1 to 8 drive HitTest, GetHandleCursor and MoveHandleTo. Normalize
 * repairs a negative size left behind by a drag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using GalviTor.Common;

namespace GalviTor.DrawObjs
{
    //功能：文本显示对象
    //继承图形对象类
    public class DrawTextRect : DrawRgn
    {
        private Alignment align;
        private StringAlignment lineAlign;
        private int angle;
        private Font textFont;//字体
        private string text;//文本
        private TextType textType;//文本类型
        private Color textColor;//文字颜色
        /// <summary>
        /// Holds the title template from before "%s" was replaced, so ClearSetData can restore it.
        /// </summary>
        private string txtTile;
        /// <summary>
        /// Width and height can go negative after MoveHandleTo until Normalize is called.
        /// </summary>
        protected Rectangle rectangle;                  //矩形框大小        
        public string Text//设置和返回文本
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
            }
        }
        public Color TextColor//设置和返回文本颜色
        {
            get
            {
                return textColor;
            }
            set
            {
                textColor = value;
            }

        }


        /// <summary>
        /// Moves the top-left corner without changing the width or height.
        /// </summary>
        public Point ScrPoint//设置和返回矩形框的左上角横、纵坐标
        {
            set
            {
                rectangle.X = value.X;
                rectangle.Y = value.Y;
            }
            get
            {
                return new Point(rectangle.X, rectangle.Y);
            }
        }

        /// <summary>
        /// Convert.ToUInt32 throws OverflowException for a negative width, such as one left by a
        /// drag before Normalize. The setter throws for values above int.MaxValue.
        /// </summary>
        public uint RectWidth//设置和返回矩形框宽度
        {
            set
            {
                rectangle.Width = Convert.ToInt32(value);
            }
            get
            {
                return Convert.ToUInt32(rectangle.Width);
            }
        }

        public uint RectHeight//设置和返回矩形框高度
        {
            set
            {
                rectangle.Height = Convert.ToInt32(value);
            }
            get
            {
                return Convert.ToUInt32(rectangle.Height);
            }
        }

        public Font TextFont//设置和返回文本字体
        {
            get
            {
                return textFont;
            }
            set
            {
                textFont = value;
            }
        }

        public Alignment Align//设置和返回文字水平对齐方式
        {
            get
            {
                return align;
            }
            set
            {
                align = value;
            }
        }

        public StringAlignment LineAlign//设置和返回文字垂直对齐方式
        {
            get
            {
                return lineAlign;
            }
            set
            {
                lineAlign = value;
            }
        }

        public int Angle//设置和返回文字选装角
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
            }
        }

        public TextType Type//设置和返回类型
        {
            get
            {
                return textType;
            }
            set
            {
                textType = value;
            }
        }

        public Rectangle Rectangle//设置和返回对象的矩形框
        {
            get
            {
                return rectangle;
            }
            set
            {
                rectangle = value;
            }
        }

        /// <summary>
        /// Creates a 1x1 Edit box at the origin.
        /// </summary>
        public DrawTextRect() : this(0, 0, 1, 1, TextType.Edit)//默认文本类型为编辑文本：文本可编辑
        {
        }

        public DrawTextRect(int x, int y, int width, int height, TextType type)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
            txtTile = "";
            this.Type = type;
            textColor = Color.Black;
            this.TextFont = new System.Drawing.Font("宋体", 10.5f, System.Drawing.FontStyle.Regular,
                 System.Drawing.GraphicsUnit.Point);
            align = Alignment.Left;
            lineAlign = StringAlignment.Near;
            // Resolves to DrawRgn.Initialize, which sets a transparent background and no border
            // printing, then applies the DrawObject border and print defaults.
            base.Initialize();
        }

        /// <summary>
        /// The Font instance is shared with the original rather than rebuilt.
        /// </summary>
        public override DrawObject Clone(bool isSameUniqueID)//克隆操作
        {
            DrawTextRect drawObject = new DrawTextRect();
            drawObject.Rectangle = Rectangle;
            drawObject.Text = Text;
            drawObject.TextFont = TextFont;
            drawObject.textType = textType;
            drawObject.TextColor = TextColor;
            drawObject.Align = Align;
            drawObject.lineAlign = lineAlign;
            drawObject.Angle = Angle;
            drawObject.txtTile = txtTile;
            // Binds to DrawRgn's overload, which also copies the background colour and the
            // border-print flag.
            base.FillDrawObjectFields(drawObject, isSameUniqueID);
            return drawObject;
        }
        public override Point GetLocation()//获得矩形框的左上角坐标
        {
            return new Point(rectangle.X, rectangle.Y);
        }
        public override int LeftX()
        {
            return rectangle.X;
        }
        public override int RightX()
        {
            return rectangle.X + rectangle.Width;
        }
        public override int BottomY()
        {
            return rectangle.Y + rectangle.Height;
        }
        public override int TopY()
        {
            return rectangle.Y;
        }
        public override int Height()
        {
            return rectangle.Height;
        }
        public override int Width()
        {
            return rectangle.Width;
        }
        public override void SetHeight(int height)
        {
            rectangle.Height = height;
        }
        public override void SetWidth(int width)
        {
            rectangle.Width = width;
        }
        /// <summary>
        /// Fills the background, then strokes the border, then draws the text, all through
        /// GetNormalizedRectangle, so each rectangle is in pixels with a non-negative size. Only
        /// ArgumentNullException is caught and logged; other exceptions propagate.
        /// </summary>
        public override void Draw(Graphics g)
        {
            Brush backBush = new SolidBrush(BackColor);
            try
            {
                //使用      GetNormalizedRectangle(Rectangle); 而非 Rectangle 
                //否则图形坐标为负时，填充背景色会在治理窗口外面，视图断裂
                g.FillRectangle(backBush, GetNormalizedRectangle(Rectangle));
            }
            catch (ArgumentNullException exception)
            {
                GalviTor.Common.ExceptionLog.WriteToLogFile(exception);
            }
            Pen pen = new Pen(BorderLineColor, BorderLineWidth);
            pen.DashStyle = BorderLineStyle;
            try
            {
                //使用      GetNormalizedRectangle(rectangle); 而非 rectangle 
                //否则图形坐标为负时，画图片外框线会在治理窗口外面，视图断裂
                g.DrawRectangle(pen, GetNormalizedRectangle(rectangle));
            }
            catch (ArgumentNullException exception)
            {
                GalviTor.Common.ExceptionLog.WriteToLogFile(exception);
            }

            // With null text, only the background and border are drawn.
            if (Text != null)
            {
                using (Brush brush = new SolidBrush(textColor))
                {
                    StringFormat sf = new StringFormat();
                    sf.Alignment = AlignToStringAlign(Align);
                    // Insets the text box by one model unit on the left and top while keeping the
                    // right and bottom edges. For example, (10,20,30,5) becomes (11,21,29,4),
                    // which still ends at 40 and 25.
                    Rectangle rect = Rectangle;
                    rect.X = Rectangle.X + 1;
                    rect.Y = Rectangle.Y + 1;
                    rect.Width = Rectangle.Width - 1;
                    rect.Height = Rectangle.Height - 1;
                    sf.LineAlignment = LineAlign;
                    try
                    {
                        sf.Trimming = StringTrimming.EllipsisWord;
                        g.DrawString(Text, TextFont, brush,
                            GetNormalizedRectangle(rect), sf);
                    }
                    catch (ArgumentNullException exception)
                    {
                        GalviTor.Common.ExceptionLog.WriteToLogFile(exception);
                    }
                }
            }
            // The text brush is disposed by its using block; the background brush and pen are
            // released here.
            if (backBush != null)
            {
                backBush.Dispose();
                backBush = null;
            }

            if (pen != null)
            {
                pen.Dispose();
                pen = null;
            }
        }

        /// <summary>
        /// Nothing is output when IsPrint is false. Otherwise the background is always filled, and
        /// the border and text depend on the type check below.
        /// </summary>
        public override void Print(Graphics g)
        {
            if (IsPrint)
            {
                Rectangle destination;            //可设置图像的输出区域
                destination = new Rectangle(Rectangle.X, Rectangle.Y, Rectangle.Width, Rectangle.Height);
                // The printer DPI is rounded to an int before MmToPrintPixel scales each
                // coordinate and size.
                int _x = Convert.ToInt32(g.DpiX);
                int _y = Convert.ToInt32(g.DpiY);
                destination.X = UnitChange.MmToPrintPixel(_x, destination.X);
                destination.Y = UnitChange.MmToPrintPixel(_y, destination.Y);
                destination.Width = UnitChange.MmToPrintPixel(_x, destination.Width);
                destination.Height = UnitChange.MmToPrintPixel(_y, destination.Height);
                Brush brush = new SolidBrush(BackColor);
                try
                {
                    g.FillRectangle(brush, destination);
                }
                catch (ArgumentNullException exception)
                {
                    GalviTor.Common.ExceptionLog.WriteToLogFile(exception);
                }
                Pen pen = new Pen(BorderLineColor, BorderLineWidth);
                pen.DashStyle = BorderLineStyle;

                // && binds tighter than ||. An Edit box prints border and text only after print
                // data is set, while Lable and Title boxes always print them. Any other type
                // prints only the background.
                if (Type == TextType.Edit && HasSetData() || Type == TextType.Lable || Type == TextType.Title)
                {
                    // The border also needs its own flag, which DrawRgn.Initialize sets to false.
                    if (IsPrintBorderLine)
                    {
                        //使用destination 而非 Rectangle 为了不用单位换算
                        try
                        {
                            g.DrawRectangle(pen, destination);
                        }
                        catch (ArgumentNullException exception)
                        {
                            GalviTor.Common.ExceptionLog.WriteToLogFile(exception);
                        }
                    }

                    // Unlike Draw, the text is not inset and is placed directly in destination,
                    // which is already in printer pixels.
                    using (Brush brush2 = new SolidBrush(textColor))
                    {
                        StringFormat sf = new StringFormat();
                        sf.Alignment = AlignToStringAlign(Align);
                        sf.LineAlignment = LineAlign;
                        sf.Trimming = StringTrimming.EllipsisWord;

                        g.DrawString(Text, TextFont, brush2, destination, sf);
                    }
                }
                if (brush !=null)
                {
                    brush.Dispose();
                    brush = null;
                }
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }

            }
        }

        /// <summary>
        /// Copies the layout, alignment and font, but not the text or type, then the DrawRgn and
        /// base attributes.
        /// </summary>
        public override void CopyAttribute(DrawObject dro)
        {
            DrawTextRect DrawTextRect;
            DrawTextRect = dro as DrawTextRect;
            if (DrawTextRect != null)
            {
                this.Angle = DrawTextRect.Angle;
                this.Align = DrawTextRect.Align;
                this.LineAlign = DrawTextRect.LineAlign;
                this.RectHeight = DrawTextRect.RectHeight;
                this.RectWidth = DrawTextRect.RectWidth;
                this.ScrPoint = DrawTextRect.ScrPoint;
                this.TextColor = DrawTextRect.TextColor;
                this.TextFont = DrawTextRect.TextFont;
            }
            base.CopyAttribute(dro);
        }

        /// <summary>
        /// Left maps to Near, Mid to Center and Right to Far; any other value falls back to Near.
        /// </summary>
        private StringAlignment AlignToStringAlign(Alignment align)
        {
            StringAlignment type = StringAlignment.Near;
            switch (align)
            {
                case Alignment.Left:
                    type = StringAlignment.Near;
                    break;
                case Alignment.Mid:
                    type = StringAlignment.Center;
                    break;
                case Alignment.Right:
                    type = StringAlignment.Far;
                    break;
            }
            return type;
        }

        protected void SetRectangle(int x, int y, int width, int height)
        {
            rectangle.X = x;
            rectangle.Y = y;
            rectangle.Width = width;
            rectangle.Height = height;
        }

        /// <summary>
        /// The eight handles are the four corners and the four edge midpoints, numbered as in
        /// GetHandle.
        /// </summary>
        public override int HandleCount
        {
            get
            {
                return 8;
            }
        }

        /// <summary>
        /// Carries only the alignment, background colour and text colour; SetTextStyle applies the
        /// same three.
        /// </summary>
        public override TextStyle GetTextStyle()
        {
            TextStyle style = new TextStyle();
            style.align = Align;
            style.backColor = BackColor;
            style.textColor = TextColor;
            return style;
        }

        public override void SetTextStyle(TextStyle style)
        {
            Align = style.align;
            BackColor = style.backColor;
            TextColor = style.textColor;
        }

        /// <summary>
        /// Only a flag equal to exactly 1 turns its style on. The size is passed without a unit, so
        /// the Font constructor treats it as points.
        /// </summary>
        public override void SetFont(LOGFONT logFont)
        {
            FontFamily fFamily = new FontFamily(logFont.lfFaceName);

            FontStyle fStyle = new FontStyle();

            if (logFont.lfBold == 1)
            {
                fStyle |= FontStyle.Bold;
            }
            if (logFont.lfItalic == 1)
            {
                fStyle |= FontStyle.Italic;
            }
            if (logFont.lfStrikeOut == 1)
            {
                fStyle |= FontStyle.Strikeout;
            }
            if (logFont.lfUnderline == 1)
            {
                fStyle |= FontStyle.Underline;
            }
            Font font = new Font(fFamily, logFont.fSize, fStyle);
            TextFont = font;
        }

        /// <summary>
        /// The reverse of SetFont: each style flag becomes 1 or 0, and the size and face name come
        /// from the current font.
        /// </summary>
        public override LOGFONT GetFont()
        {
            LOGFONT LogFont = new LOGFONT();
            LogFont.fSize = TextFont.Size;
            byte one = 1;
            byte zero = 0;
            LogFont.lfBold = (TextFont.Bold) ? one : zero;
            LogFont.lfItalic = (TextFont.Italic) ? one : zero;
            LogFont.lfStrikeOut = (TextFont.Strikeout) ? one : zero;
            LogFont.lfUnderline = (TextFont.Underline) ? one : zero;
            LogFont.lfFaceName = TextFont.Name;
            return LogFont;
        }
        /// <summary>
        /// Out-of-range numbers fall through to the top-left corner.
        /// </summary>
        public override Point GetHandle(int handleNumber)//获得编号为handleNumber的控制块所在的左上角坐标（单位：mm）
        {
            int x, y;
            // The midpoints use integer division. For (10,20,31,5), xCenter = 10+15 = 25 and
            // yCenter = 20+2 = 22.
            int xCenter = rectangle.X + rectangle.Width / 2;
            int yCenter = rectangle.Y + rectangle.Height / 2;
            x = rectangle.X;
            y = rectangle.Y;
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
        /// Returns a handle number from 1 to 8, 0 for a point inside the body, or -1 for a miss.
        /// The point must be in model units, because both the handle boxes and the body test use
        /// them.
        /// </summary>
        public override int HitTest(Point point)//pt - 表示控制块的矩形是否包括（Contains）Pt点，
        {
            if (IsSelected)
            {
                // Handles are tried in order, so when boxes overlap on a tiny rectangle the lowest
                // number wins.
                for (int i = 1; i <= HandleCount; i++)
                {
                    if (GetHandlePhRectangle(i).Contains(point))
                    {
                        return i;
                    }
                }
            }
            // Reached when the object is not selected or no handle matched.
            if (PointInObject(point))
            {
                return 0;
            }
            return -1;
        }
        protected override bool PointInObject(Point point)//判断point点是否在矩形框内
        {
            return rectangle.Contains(point);
        }
        /// <summary>
        /// Opposite corners share a diagonal cursor, and opposite edge midpoints share a straight
        /// one.
        /// </summary>
        public override Cursor GetHandleCursor(int handleNumber)//获取编号为handleNumber的控制块的鼠标指针样式
        {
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
        /// Moves only the edges tied to the handle and keeps the others. The size can go negative:
        /// for (10,20,30,10), dragging handle 8 to x = 50 gives left 50 and width 40-50 = -10,
        /// which Normalize later turns into (40,20,10,10).
        /// </summary>
        public override void MoveHandleTo(Point point, int handleNumber)//移动控制块
        {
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
            // The width and height are rebuilt from the edges, so a handle dragged past the
            // opposite edge leaves a negative size.
            SetRectangle(left, top, right - left, bottom - top);
        }
        /// <summary>
        /// The parameter hides the field, so the Rectangle property is this object's own box.
        /// </summary>
        public override bool IntersectsWith(Rectangle rectangle)//判断矩形是否与矩形框相交
        {
            return Rectangle.IntersectsWith(rectangle);
        }
        /// <summary>
        /// True only when the given rectangle fully encloses this object's box, not the other way
        /// round.
        /// </summary>
        public override bool Contains(Rectangle rectangle)//判断矩形是否在矩形框内
        {
            return rectangle.Contains(Rectangle);
        }
        public override void Move(int deltaX, int deltaY)  //移动矩形
        {
            rectangle.X += deltaX;
            rectangle.Y += deltaY;
            // Writes back the values just set, so the position does not change a second time.
            ScrPoint = new Point(rectangle.X, rectangle.Y);
        }
        public override void Dump()
        {
            base.Dump();
            Trace.WriteLine("rectangle.X = " + rectangle.X.ToString(System.Globalization.CultureInfo.InvariantCulture));

            Trace.WriteLine("rectangle.Y = " + rectangle.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));

            Trace.WriteLine("rectangle.Width = " + rectangle.Width.ToString(System.Globalization.CultureInfo.InvariantCulture));

            Trace.WriteLine("rectangle.Height = " + rectangle.Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// Swaps edges so the width and height are non-negative, keeping model units.
        /// </summary>
        public override void Normalize()
        {
            rectangle = NormalizedRectNoChangeUnit(rectangle.X, rectangle.Y,
                  rectangle.X + rectangle.Width, rectangle.Y + rectangle.Height);
        }
        public override void Write(string docName)
        {
        }

        /// <summary>
        /// For a title, the current text is kept in txtTile and every "%s" is replaced. For
        /// example, "Title %s" with "A" gives "Title A". A second call saves the already-replaced
        /// text and finds no "%s" to change.
        /// </summary>
        public override void SetData(string value)//设置打印数据
        {
            if (PrintID == "PRINTID_COMMON_TITLE")//当标题文本框的打印ID为PRINTID_COMMON_TITLE时
            {
                // 如果打印编辑：标题%s  
                // 则可以替换掉%s,此时要求此对象的原始内容为  "标题%s"
                txtTile = text;
                text = text.Replace("%s", value);
            }
            else
            {
                text = value;
            }
            hasSetData = true;//设置为true
        }

        public override bool HasSetData()//是否设置了打印数据
        {
            return hasSetData;
        }

        /// <summary>
        /// A title returns to its saved template only if data was set; any other type is cleared to
        /// an empty string.
        /// </summary>
        public override void ClearSetData()//清空打印数据
        {
            if (PrintID == "PRINTID_COMMON_TITLE")
            {
                text = hasSetData ? txtTile : text;
            }
            else
            {
                text = "";
            }

            hasSetData = false;//设置为false
        }

        /// <summary>
        /// Orders the corners so x1 &lt;= x2 and y1 &lt;= y2, then converts the origin and size to
        /// pixels separately. For example, (40,20,10,25) becomes the pixel values of X 10, Y 20,
        /// width 30 and height 5.
        /// </summary>
        public static Rectangle GetNormalizedRectangle(int x1, int y1, int x2, int y2)//规格化矩形
        {
            if (x2 < x1)
            {
                int t = x2; x2 = x1; x1 = t;
            }

            if (y2 < y1)
            {
                int t = y2; y2 = y1; y1 = t;
            }

            return new Rectangle(

                UnitChange.MmToPixX(x1),
                UnitChange.MmToPixY(y1),
                UnitChange.MmToPixX(x2 - x1),
                UnitChange.MmToPixY(y2 - y1));
        }
        public static Rectangle GetNormalizedRectangle(Point p1, Point p2)
        {
            return GetNormalizedRectangle(p1.X, p1.Y, p2.X, p2.Y);
        }
        public static Rectangle GetNormalizedRectangle(Rectangle r)
        {
            return GetNormalizedRectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }

        /// <summary>
        /// The same corner ordering as GetNormalizedRectangle, but the result stays in the input
        /// units; Normalize relies on this.
        /// </summary>
        public static Rectangle NormalizedRectNoChangeUnit(int x1, int y1, int x2, int y2)//NormalizedRect 只包含矩阵信息，而不包含边框信息
        {
            if (x2 < x1)
            {
                int t = x2; x2 = x1; x1 = t;
            }

            if (y2 < y1)
            {
                int t = y2; y2 = y1; y1 = t;
            }

            return new Rectangle(
                            x1,
                            y1,
                            (x2 - x1),
                            (y2 - y1));
        }
        public static Rectangle GetNormalizedRectangleNoChangeUnit(Point p1, Point p2)
        {
            return NormalizedRectNoChangeUnit(p1.X, p1.Y, p2.X, p2.Y);
        }
    }

}
