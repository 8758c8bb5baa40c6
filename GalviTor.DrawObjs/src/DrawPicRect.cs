/*
 * A picture box whose rectangle in millimetres lives in an inner text rectangle. Geometry,
 * handles, hit testing, moves and resizes are all handed to that inner rectangle, and this class
 * only paints. Painting fills the background, draws a picture and outlines the box: in screen
 * pixels on screen, and in the printer's pixels when printing. The picture comes from SetData when
 * one was loaded; otherwise it is the file named by PicFileName, read on each paint. ClearSetData
 * goes back to that file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GalviTor.Common;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// 图片对象：矩形区域（单位：mm）内显示 PicFileName 的图片；打印时 SetData 给出的图片优先
    /// </summary>
    public class DrawPicRect : DrawRgn
    {
        /// <summary>
        /// The rectangle and its handles, hit test, moves and resizes are those of a text
        /// rectangle, so they are kept in one and passed through.
        /// </summary>
        private DrawTextRect frame;
        private string picFileName;
        private Image image;

        public DrawPicRect()
            : this(0, 0, 1, 1)
        {
        }

        public DrawPicRect(int x, int y, int width, int height)
        {
            // The inner rectangle is a label-type text rectangle used only for its geometry; this
            // class never draws it.
            frame = new DrawTextRect(x, y, width, height, TextType.Lable);
            // An empty file name means no picture is shown until one is set.
            picFileName = "";
            Initialize();
        }

        public string PicFileName
        {
            get { return picFileName; }
            set { picFileName = value; }
        }

        public Point ScrPoint
        {
            get { return frame.ScrPoint; }
            set { frame.ScrPoint = value; }
        }

        public uint RectWidth
        {
            get { return frame.RectWidth; }
            set { frame.RectWidth = value; }
        }

        public uint RectHeight
        {
            get { return frame.RectHeight; }
            set { frame.RectHeight = value; }
        }

        public Rectangle Rectangle
        {
            get { return frame.Rectangle; }
            set { frame.Rectangle = value; }
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            // The copy gets a fresh frame with this rectangle, and it shares the same Image object
            // rather than a copy of it.
            DrawPicRect drawObject = new DrawPicRect();
            drawObject.Rectangle = Rectangle;
            drawObject.picFileName = picFileName;
            drawObject.image = image;
            FillDrawObjectFields(drawObject, isSameUniqueID);
            return drawObject;
        }

        public override Point GetLocation()
        {
            return frame.GetLocation();
        }

        public override void Draw(Graphics g)
        {
            // Background and picture are painted before the border, so the border stays on top.
            Rectangle rect = DrawTextRect.GetNormalizedRectangle(Rectangle);
            DrawPicture(g, rect);
            using (Pen pen = new Pen(BorderLineColor, BorderLineWidth))
            {
                pen.DashStyle = BorderLineStyle;
                g.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// 按打印机DPI换算为打印像素；边框只在 IsPrintBorderLine 时打印
        /// </summary>
        public override void Print(Graphics g)
        {
            if (!IsPrint)
            {
                return;
            }
            int dpiX = Convert.ToInt32(g.DpiX);
            int dpiY = Convert.ToInt32(g.DpiY);
            // Position and size are each converted with the printer DPI. At 600 DPI, a box at
            // (10,20) mm sized 50x30 mm becomes (236,472) with a size of 1181x709 pixels.
            Rectangle rect = new Rectangle(
                UnitChange.MmToPrintPixel(dpiX, Rectangle.X), UnitChange.MmToPrintPixel(dpiY, Rectangle.Y),
                UnitChange.MmToPrintPixel(dpiX, Rectangle.Width), UnitChange.MmToPrintPixel(dpiY, Rectangle.Height));
            DrawPicture(g, rect);
            if (IsPrintBorderLine)
            {
                using (Pen pen = new Pen(BorderLineColor, BorderLineWidth))
                {
                    pen.DashStyle = BorderLineStyle;
                    g.DrawRectangle(pen, rect);
                }
            }
        }

        /// <summary>
        /// 背景色，然后是图片：SetData 的图片，否则 PicFileName 的图片
        /// </summary>
        private void DrawPicture(Graphics g, Rectangle rect)
        {
            using (Brush brush = new SolidBrush(BackColor))
            {
                g.FillRectangle(brush, rect);
            }
            // A picture from SetData is used when present; otherwise the file is read again on
            // every call.
            Image picture = image;
            if (picture == null)
            {
                picture = LoadImage(picFileName);
            }
            if (picture != null)
            {
                // The image is stretched to fill the rectangle.
                g.DrawImage(picture, rect);
            }
        }

        /// <summary>
        /// The picture is copied so that the file is not held open (the print engine deletes its
        /// temporary pictures). A missing or unreadable file gives null.
        /// </summary>
        private static Image LoadImage(string fileName)
        {
            // Checked before loading, so a missing file gives null with no exception and no log
            // entry.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return null;
            }
            try
            {
                using (Image file = Image.FromFile(fileName))
                {
                    return new Bitmap(file);
                }
            }
            catch (Exception ex)
            {
                // Unreadable or non-image files are logged and treated as having no picture.
                ExceptionLog.WriteToLogFile(ex);
                return null;
            }
        }

        /// <summary>
        /// value is the file name of the picture to print.
        /// </summary>
        public override void SetData(string value)
        {
            // A file that fails to load leaves image null but still marks data as set, so painting
            // falls back to PicFileName.
            image = LoadImage(value);
            hasSetData = true;
        }

        public override bool HasSetData()
        {
            return hasSetData;
        }

        public override void ClearSetData()
        {
            // The next paint goes back to the PicFileName picture.
            image = null;
            hasSetData = false;
        }

        public override int HandleCount
        {
            get { return frame.HandleCount; }
        }

        public override Point GetHandle(int handleNumber)
        {
            return frame.GetHandle(handleNumber);
        }

        public override int HitTest(Point point)
        {
            // The frame's selection flag is copied from this object first, so the frame's hit test
            // sees whether this picture is selected.
            frame.IsSelected = IsSelected;
            return frame.HitTest(point);
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            return frame.GetHandleCursor(handleNumber);
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // A resize changes only the frame, and the next paint reads the new size through
            // Rectangle.
            frame.MoveHandleTo(point, handleNumber);
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            return frame.IntersectsWith(rectangle);
        }

        public override bool Contains(Rectangle rectangle)
        {
            return frame.Contains(rectangle);
        }

        public override void Move(int deltaX, int deltaY)
        {
            frame.Move(deltaX, deltaY);
        }

        public override void Normalize()
        {
            frame.Normalize();
        }

        public override void SetWidth(int width)
        {
            frame.SetWidth(width);
        }

        public override void SetHeight(int height)
        {
            frame.SetHeight(height);
        }

        public override int LeftX()
        {
            return frame.LeftX();
        }

        public override int RightX()
        {
            return frame.RightX();
        }

        public override int TopY()
        {
            return frame.TopY();
        }

        public override int BottomY()
        {
            return frame.BottomY();
        }

        public override int Width()
        {
            return frame.Width();
        }

        public override int Height()
        {
            return frame.Height();
        }
    }
}
