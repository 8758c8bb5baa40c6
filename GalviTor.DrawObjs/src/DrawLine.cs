/*
 * A straight line between two points in millimetres, drawn in screen pixels and printed in the
 * printer's pixels. HitTest returns a handle number, 0 for the line itself or -1 for a miss, and
 * the pointer tool uses that result to choose between resizing and moving. Its bounds come from
 * the extremes of the two points, so they hold whichever way the line runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalviTor.Common;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// 直线对象：起点和终点（单位：mm），两个控制块 1 起点、2 终点
    /// </summary>
    public class DrawLine : DrawObject
    {
        /// <summary>
        /// 距线段不超过此距离（mm）的点算击中
        /// </summary>
        private const int HIT_DISTANCE = 1;
        private Point startPoint;
        private Point endPoint;

        public Point StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        public Point EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        public DrawLine()
            : this(0, 0, 1, 0)
        {
        }

        public DrawLine(int x1, int y1, int x2, int y2)
        {
            startPoint = new Point(x1, y1);
            endPoint = new Point(x2, y2);
            Initialize();
        }

        public override DrawObject Clone(bool isSameUniqueID)
        {
            // The copy starts from the same points. FillDrawObjectFields fills in the rest, with
            // isSameUniqueID passed on.
            DrawLine drawObject = new DrawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y);
            FillDrawObjectFields(drawObject, isSameUniqueID);
            return drawObject;
        }

        public override Point GetLocation()
        {
            // Returns the start point, which need not be the top-left corner.
            return startPoint;
        }

        public override void Draw(Graphics g)
        {
            using (Pen pen = new Pen(BorderLineColor, BorderLineWidth))
            {
                pen.DashStyle = BorderLineStyle;
                g.DrawLine(pen, UnitChange.MmToPixPoint(startPoint), UnitChange.MmToPixPoint(endPoint));
            }
        }

        /// <summary>
        /// 按打印机DPI换算为打印像素
        /// </summary>
        public override void Print(Graphics g)
        {
            if (!IsPrint)
            {
                return;
            }
            // The printer's DPI, taken from the Graphics, replaces the screen DPI that Draw uses.
            int dpiX = Convert.ToInt32(g.DpiX);
            int dpiY = Convert.ToInt32(g.DpiY);
            using (Pen pen = new Pen(BorderLineColor, BorderLineWidth))
            {
                pen.DashStyle = BorderLineStyle;
                g.DrawLine(pen,
                    UnitChange.MmToPrintPixel(dpiX, startPoint.X), UnitChange.MmToPrintPixel(dpiY, startPoint.Y),
                    UnitChange.MmToPrintPixel(dpiX, endPoint.X), UnitChange.MmToPrintPixel(dpiY, endPoint.Y));
            }
        }

        public override int HandleCount
        {
            get { return 2; }
        }

        public override Point GetHandle(int handleNumber)
        {
            return handleNumber == 1 ? startPoint : endPoint;
        }

        /// <summary>
        /// Same convention as DrawTextRect: handles first while selected, then the line itself.
        /// </summary>
        public override int HitTest(Point point)
        {
            if (IsSelected)
            {
                // Handles are tried before the line, so on a selected line a press near an end
                // resizes rather than moves.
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
        /// 点到线段的距离不超过 HIT_DISTANCE
        /// </summary>
        protected override bool PointInObject(Point point)
        {
            double dx = endPoint.X - startPoint.X;
            double dy = endPoint.Y - startPoint.Y;
            double len = dx * dx + dy * dy;
            // t is the fraction along the segment of the nearest point, clamped to [0,1] so that
            // points beyond an end measure to that end. With start (0,0), end (10,0) and point
            // (5,1), t = 50/100 = 0.5 and the squared distance is 1, a hit. Point (12,0) clamps t
            // to 1 and is 2 mm from (10,0), a miss. A zero-length line measures to its start.
            double t = len == 0 ? 0 : ((point.X - startPoint.X) * dx + (point.Y - startPoint.Y) * dy) / len;
            t = Math.Max(0, Math.Min(1, t));
            double px = startPoint.X + t * dx - point.X;
            double py = startPoint.Y + t * dy - point.Y;
            return px * px + py * py <= HIT_DISTANCE * HIT_DISTANCE;
        }

        public override Cursor GetHandleCursor(int handleNumber)
        {
            // Both end handles show the move-all cursor, since an end can be dragged in any
            // direction.
            return (handleNumber == 1 || handleNumber == 2) ? Cursors.SizeAll : Cursors.Default;
        }

        public override bool IntersectsWith(Rectangle rectangle)
        {
            // The box built from the two ends is widened by HIT_DISTANCE on every side, so a band
            // passing that close to the box also selects the line.
            Rectangle bounds = DrawTextRect.GetNormalizedRectangleNoChangeUnit(startPoint, endPoint);
            bounds.Inflate(HIT_DISTANCE, HIT_DISTANCE);
            return bounds.IntersectsWith(rectangle);
        }

        public override bool Contains(Rectangle rectangle)
        {
            // Both ends lying inside the rectangle means the whole segment is inside it, because a
            // rectangle is convex.
            return rectangle.Contains(startPoint) && rectangle.Contains(endPoint);
        }

        public override void Move(int deltaX, int deltaY)
        {
            // Offset changes the stored points themselves, because these are fields and not
            // properties.
            startPoint.Offset(deltaX, deltaY);
            endPoint.Offset(deltaX, deltaY);
        }

        public override void MoveHandleTo(Point point, int handleNumber)
        {
            // Any handle number other than 1 moves the end point.
            if (handleNumber == 1)
            {
                startPoint = point;
            }
            else
            {
                endPoint = point;
            }
        }

        public override int LeftX()
        {
            // Extremes are taken over both ends, so Width and Height are never negative whatever
            // the line's direction.
            return Math.Min(startPoint.X, endPoint.X);
        }

        public override int RightX()
        {
            return Math.Max(startPoint.X, endPoint.X);
        }

        public override int TopY()
        {
            return Math.Min(startPoint.Y, endPoint.Y);
        }

        public override int BottomY()
        {
            return Math.Max(startPoint.Y, endPoint.Y);
        }

        public override int Width()
        {
            return RightX() - LeftX();
        }

        public override int Height()
        {
            return BottomY() - TopY();
        }
    }
}
