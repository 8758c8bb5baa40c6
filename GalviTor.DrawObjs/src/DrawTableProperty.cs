/*
 * A table's text rectangle that owns a list of cell objects and stretches them when the table is
 * widened or narrowed. `MoveHandleTo` changes the rectangle and records which side moved in
 * `direction`. A later call to `ResizeSubCells` compares the new width with the `srcRet` snapshot,
 * spreads the difference over the cells, and then takes a new snapshot. That order matters:
 * calling `ResizeSubCells` twice without another drag spreads a zero difference the second time.
 * `Move` shifts only the table rectangle, not the cells.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace GalviTor.DrawObjs
{
    public class DrawTableProperty : DrawTextRect
    {
        /// <summary>
        /// Reads and writes the current `rectangle` field, not the `srcRet` snapshot.
        /// </summary>
        public Rectangle SrcRectangle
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
        /// Cell order matters: `ResizeCells` treats indexes below `Count/2` as one half and the
        /// rest as the other.
        /// </summary>
        public List<DrawObject> subObjs = new List<DrawObject>();

        /// <summary>
        /// Rectangle as of the last `ResizeSubCells` call, or construction; it is the baseline for
        /// the width difference.
        /// </summary>
        private Rectangle srcRet;
        private ResizeDirection direction;

        public DrawTableProperty(int x, int y, int width, int height, TextType type)
            : base(x, y, width, height, type)
        {
            srcRet = new Rectangle(x, y, width, height);
            rectangle = srcRet;
            subObjs.Clear();
        }

        public override void Move(int deltaX, int deltaY)
        {
            rectangle.X += deltaX;
            rectangle.Y += deltaY;
            // Keeps `ScrPoint` equal to the new top-left corner.
            ScrPoint = new Point(rectangle.X, rectangle.Y);
        }

        public override void MoveHandleTo(Point point,int handleNumber)
        {
            int cutToLeft=Rectangle.Left;
            int cutToTop = Rectangle.Top;
            int cutToRight = Rectangle.Right;
            int cutToBottom = Rectangle.Bottom;
            // Defaults to `Left`, so the top handles and unknown handles leave `Left` recorded
            // even though nothing is resized.
            direction = ResizeDirection.Left;
            switch (handleNumber)
            {
                case 4://右
                    cutToRight = point.X;
                    direction = ResizeDirection.Right;
                    break;
                case 5://右下
                    cutToRight = point.X;
                    cutToBottom = point.Y;
                    direction = ResizeDirection.Right;
                    break;
                case 6://下
                    cutToBottom = point.Y;
                    direction = ResizeDirection.Down;
                    break;
                case 7://左下
                    cutToLeft = point.X;
                    cutToBottom = point.Y;
                    direction = ResizeDirection.Left;
                    break;
                case 8://左
                    cutToLeft = point.X;
                    direction = ResizeDirection.Left;
                    break;
                case 1://左上
                case 2://上
                case 3://右上
                default:
                    break;
            }
            // The change is applied only if the result is at least 30 wide and 20 high. For
            // example, dragging the right handle so that the width would be 25 leaves the
            // rectangle unchanged.
            if ((cutToRight - cutToLeft) > 29 && (cutToBottom - cutToTop) > 19)
            {
                SetRectangle(cutToLeft, cutToTop, cutToRight - cutToLeft, cutToBottom - cutToTop);
            }
        }

        public void ResizeSubCells()
        {
            // A positive value means the table grew. For example, 200 → 230 gives +30, and 230 →
            // 200 gives -30.
            int deltaWidth = Rectangle.Width - srcRet.Width;
            ResizeCells(direction, deltaWidth);
            // Copying the new bounds here makes the next call measure only later changes.
            srcRet.X = Rectangle.X;
            srcRet.Y = Rectangle.Y;
            srcRet.Width = Rectangle.Width;
            srcRet.Height = Rectangle.Height;
        }

        /// <summary>
        /// 调整单元格位置和宽窄
        /// </summary>
        private void ResizeCells(ResizeDirection dire, int size)
        {
            // Divides by the number of cells whose PrintID contains PRINTID_STAT_STATIS; with none
            // of them the edge cell takes the whole change.
            int num = FineStatisNum();
            // With integer division, size 10 and 3 marked cells give average 3 and remainder 1.
            // Size -10 gives average -3 and remainder -1, because division truncates toward zero.
            int average = num == 0 ? 0 : size / num;//等分距离
            int remainder = size - average * num;//剩余的
            if (dire != ResizeDirection.Left)
            {
                LeftX();//表格左边
            }
        
            else
            {
                RightX();//表格右边
            }
            
            // First half, cells 0 to `Count/2-1`. In the Down direction neither branch runs, so no
            // cell moves or widens.
            for (int i = 0; i < subObjs.Count / 2; i++)
            {
                DrawTextRect tobj = subObjs[i] as DrawTextRect;
                if (tobj != null)
                {
                    if (dire ==ResizeDirection.Left)
                    {

                        // Cell i moves left by (half-i)·average and widens by average, which keeps
                        // the right edge of the last cell in place. For example, with half=3 and
                        // average=3, cells 0, 1 and 2 move -9, -6 and -3.
                        int deltaX = -(subObjs.Count / 2 - i) * average;
                        tobj.Move(deltaX, 0);
                        tobj.SetWidth(tobj.Width() + average);
                        if (i == 0)
                        {
                            // The first cell also absorbs the remainder on its left side, so the
                            // half as a whole grows by exactly `size`.
                            tobj.SetWidth(tobj.Width() + remainder);
                            tobj.Move(-1 * remainder, 0);
                        }
                    }
                    if (dire ==ResizeDirection.Right)
                    {
                        // Cell i moves right by i·average and widens by average, so the left edge
                        // of the first cell stays fixed.
                        int deltaX = i * average;
                        tobj.Move(deltaX, 0);
                        tobj.SetWidth(tobj.Width() + average);
                        // The last cell of the half takes the remainder on its right side.
                        if (i == subObjs.Count / 2 - 1)
                        {
                            tobj.SetWidth(tobj.Width() + remainder);
                        }
                    }
                }
            }
            int number = 0;
            // Second half. `number` counts only the cells that are `DrawTextRect`, so it sets the
            // offsets here, while the first loop uses `i` directly.
            for (int i = subObjs.Count / 2 + number; i < subObjs.Count; i++)
            {
                DrawTextRect tobj = subObjs[i] as DrawTextRect;
                if (tobj != null)
                {
                    if (dire == ResizeDirection.Left)
                    {
                        int deltaX = -(subObjs.Count / 2 - number) * average;
                        tobj.Move(deltaX, 0);
                        tobj.SetWidth(tobj.Width() + average);
                        // The remainder goes to the first cell of this half in the Left case, and
                        // to the last cell of the list in the Right case.
                        if (i == subObjs.Count / 2)
                        {
                            tobj.SetWidth(tobj.Width() + remainder);
                            tobj.Move(-1 * remainder, 0);
                        }
                    }
                    if (dire == ResizeDirection.Right)
                    {
                        int deltaX = number * average;
                        tobj.Move(deltaX, 0);
                        tobj.SetWidth(tobj.Width() + average);
                        if (i == subObjs.Count - 1)
                        {
                            tobj.SetWidth(tobj.Width() + remainder);
                        }
                    }
                    number++;
                }
            }
        }
        /// <summary>
        /// 确定单元格数量(需加上边1个单元格)
        /// </summary>
        private int FineStatisNum()
        {
            // Counts marked cells across both halves of `subObjs`.
            int sum = 0;
             foreach (DrawObject line in subObjs)
             {
                if (line.PrintID.Contains("PRINTID_STAT_STATIS"))
                 {
                    sum++;
                }
             }
            return sum;
        }
        public override DrawObject Clone(bool isSameUniqueID)
        {
            // The constructor sets the clone's `srcRet` to the current rectangle, so a pending
            // width change is not carried over to the clone.
            DrawTableProperty element = new DrawTableProperty(
                 Rectangle.X, Rectangle.Y,
                 Rectangle.Width, Rectangle.Height,
                 Type
                 );
            // The clone takes copies of the cells, so changing a cell in one table leaves the other.
            element.AddSubobjects(subObjs.ConvertAll(cell => cell.Clone(isSameUniqueID)));
            element.Rectangle = this.Rectangle;
            element.Text = this.Text;
            element.TextFont = this.TextFont;
            element.TextColor = this.TextColor;
            element.Align = this.Align;
            element.Angle = this.Angle;
            element.BorderLineStyle = this.BorderLineStyle;
            FillDrawObjectFields(element, isSameUniqueID);
            return element;
        }

        public override void SelectChild(bool select)
        {
            // Changes the selection of the cells only, not of the table itself.
            foreach (var obj in subObjs)
            {
                obj.IsSelected = select;
            }
        }

        public void AddSubobjects(List<DrawObject> cellObjs)
        {
            // Appends in the given order without checking for duplicates, so the cells keep the
            // half split that `ResizeCells` relies on.
            foreach (var obj in cellObjs)
            {
                subObjs.Add(obj);
            }
        }
    }

}
