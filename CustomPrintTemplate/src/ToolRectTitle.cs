/*
 * Implements the tool that places a title text rectangle, working like the picture tool. A press
 * converts the click from pixels to millimetres and adds a 1-by-1 title object with fixed text and
 * print ID. A left-button drag then moves the middle-right handle of the object at index 0 of
 * GraphicsList to the pointer, after converting the pointer the same way.
 */
using System.Drawing;
using System.Windows.Forms;
using GalviTor.DrawObjs;
using GalviTor.Common;
namespace CustomPrintTemplate
{
    /// <summary>
    /// 标题工具
    /// </summary>
    class ToolRectTitle : ToolObject
    {
        public ToolRectTitle()
        {
            this.Cursor = new Cursor(this.GetType(), "Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            //Get the point that the user clicked on the image
            Point p = drawArea.BackTrackMouse(new Point(e.X, e.Y));
            DrawTextRect drawObj = new DrawTextRect(UnitChange.PixToMmX(p.X), UnitChange.PixToMmY(p.Y), 1, 1, TextType.Title);
            // Both strings are stored exactly as written; every new title gets the same text and
            // print ID.
            drawObj.Text = "%sTitle";
            drawObj.PrintID = "PRINTID_COMMON_TITLE";

            // White is only the fallback border colour; a configured default title overrides it a
            // few lines later.
            drawObj.BorderLineColor = Color.White;
            if(null != MakeTemplateForm.DefaultTitle)
            {
                drawObj.BorderLineStyle = MakeTemplateForm.DefaultTitle.BorderLineStyle;
                drawObj.BorderLineColor = MakeTemplateForm.DefaultTitle.BorderLineColor;
                drawObj.BackColor = MakeTemplateForm.DefaultTitle.BackColor;
            }
            AddNewObject(drawArea, drawObj);

            //save this to document
            drawArea.GraphicsList.LastSelected = drawObj;
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = this.Cursor;
            // The cursor is reset on every move, pressed or not, so it stays the tool's cursor
            // while over the canvas.
            if (e.Button == MouseButtons.Left)//鼠标左键按下的时候
            {
                //将屏幕坐标加上原来的偏移量转换为绝对坐标
                Point ptAbsCoor = drawArea.BackTrackMouse(new Point(e.X, e.Y));
                //将绝对座标单位转换为毫米计算。
                Point ptMMCoor = new Point(UnitChange.PixToMmX(ptAbsCoor.X), UnitChange.PixToMmY(ptAbsCoor.Y));

                //绝对座标位置传给对象
                drawArea.GraphicsList[0].MoveHandleTo(ptMMCoor, (int)DrawObject.HandleType.HandleMiddleRight);
                //save this to document
                drawArea.GraphicsList.LastSelected = drawArea.GraphicsList[0];

                // Refresh repaints straight away, so the resized title shows up during the drag.
                drawArea.Refresh();
            }
        }
    }
}
