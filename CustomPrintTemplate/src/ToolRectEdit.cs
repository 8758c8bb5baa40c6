/*
 * Tools that place a new object with a press and size it with a drag. The press creates a 1x1 mm
 * object at the pointer and adds it, and each left-button move drags one handle to the pointer.
 * Subclasses only choose the object to create and, for lines, which handle is dragged. Edit and
 * label boxes take their border and background from the user defaults; lines take their style,
 * colour and width.
 */
using System.Drawing;
using System.Windows.Forms;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 编辑域、标签和条文工具的共同部分：按下放一个1x1毫米的对象，拖动右下角定大小
    /// </summary>
    abstract class ToolRect : ToolObject
    {
        protected ToolRect()
        {
            // The cursor is read from an embedded resource named relative to ToolRect's namespace.
            this.Cursor = new Cursor(typeof(ToolRect), "Rectangle.cur");
        }

        protected abstract DrawObject CreateObject(Point mm);

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            DrawObject drawObj = CreateObject(drawArea.MouseToMm(e.Location));
            AddNewObject(drawArea, drawObj);
            drawArea.GraphicsList.LastSelected = drawObj;
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = this.Cursor;
            if (e.Button == MouseButtons.Left)
            {
                // Moves handle MoveHandle of the object at index 0 of GraphicsList, not of
                // LastSelected, to the pointer on every left-button move.
                drawArea.GraphicsList[0].MoveHandleTo(drawArea.MouseToMm(e.Location), MoveHandle);
                drawArea.Refresh();
            }
        }

        /// <summary>
        /// 拖动的控制块：矩形为右下角
        /// </summary>
        protected virtual int MoveHandle
        {
            get { return 5; }
        }

        /// <summary>
        /// 新文本框取用户默认值的边框和背景
        /// </summary>
        protected static void SetDefault(DrawRgn drawObj, DrawRgn defaultObj)
        {
            // A null default leaves the object's own initial border and background. The border
            // width is not copied here.
            if (defaultObj != null)
            {
                drawObj.BorderLineStyle = defaultObj.BorderLineStyle;
                drawObj.BorderLineColor = defaultObj.BorderLineColor;
                drawObj.BackColor = defaultObj.BackColor;
            }
        }
    }

    /// <summary>
    /// 编辑域工具
    /// </summary>
    class ToolRectEdit : ToolRect
    {
        protected override DrawObject CreateObject(Point mm)
        {
            // Starts at 1x1 mm at the press point; the following drag sets the real size.
            DrawTextRect drawObj = new DrawTextRect(mm.X, mm.Y, 1, 1, TextType.Edit);
            drawObj.Text = "Edit";
            SetDefault(drawObj, MakeTemplateForm.DefaultEdit);
            return drawObj;
        }
    }

    /// <summary>
    /// 标签工具
    /// </summary>
    class ToolRectLable : ToolRect
    {
        protected override DrawObject CreateObject(Point mm)
        {
            DrawTextRect drawObj = new DrawTextRect(mm.X, mm.Y, 1, 1, TextType.Lable);
            drawObj.Text = "Lable";
            SetDefault(drawObj, MakeTemplateForm.DefaultLabel);
            return drawObj;
        }
    }

    /// <summary>
    /// 条文工具
    /// </summary>
    class ToolRectStrip : ToolRect
    {
        protected override DrawObject CreateObject(Point mm)
        {
            // Strips take no user defaults.
            return new DrawStrip(mm.X, mm.Y, 1, 1);
        }
    }

    /// <summary>
    /// 线条工具：按下处为起点，拖动终点
    /// </summary>
    class ToolLine : ToolRect
    {
        protected override DrawObject CreateObject(Point mm)
        {
            // A line starts 1 mm long and horizontal, and the drag moves its end point. Unlike
            // SetDefault, this copies the width but not the back colour.
            DrawLine drawObj = new DrawLine(mm.X, mm.Y, mm.X + 1, mm.Y);
            if (MakeTemplateForm.DefaultLine != null)
            {
                drawObj.BorderLineStyle = MakeTemplateForm.DefaultLine.BorderLineStyle;
                drawObj.BorderLineColor = MakeTemplateForm.DefaultLine.BorderLineColor;
                drawObj.BorderLineWidth = MakeTemplateForm.DefaultLine.BorderLineWidth;
            }
            return drawObj;
        }

        protected override int MoveHandle
        {
            // Handle 2 is the end point in DrawLine, so the start stays at the press point.
            get { return 2; }
        }
    }
}
