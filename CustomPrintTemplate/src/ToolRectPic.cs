/*
 * Implements the tool that places a picture rectangle on the template canvas. A mouse press maps
 * the click to absolute coordinates, converts them to millimetres and adds a 1-by-1 picture object
 * there. A left-button drag then pulls the middle-right handle of the object at index 0 of
 * GraphicsList to the pointer, so the press must have left the new object at that index.
 */
using System.Drawing;
using System.Windows.Forms;
using GalviTor.DrawObjs;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 图片工具
    /// </summary>
    class ToolRectPic : ToolObject
    {
        public ToolRectPic()
        {
            // The cursor is read from the "Rectangle.cur" resource embedded next to this type, so
            // the resource must be present or construction fails.
            this.Cursor = new Cursor(this.GetType(), "Rectangle.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
          //Get the point that the user clicked on the image
            Point p = drawArea.BackTrackMouse(new Point(e.X, e.Y));
            DrawPicRect drawObj = new DrawPicRect(UnitChange.PixToMmX(p.X), UnitChange.PixToMmY(p.Y), 1, 1);

            // The default picture is optional; without it the new object keeps whatever style
            // DrawPicRect gives it.
            if(null != MakeTemplateForm.DefaultPicture)
            {
                drawObj.BorderLineStyle = MakeTemplateForm.DefaultPicture.BorderLineStyle;
                drawObj.BorderLineColor = MakeTemplateForm.DefaultPicture.BorderLineColor;
                drawObj.BackColor = MakeTemplateForm.DefaultPicture.BackColor;
            }
            AddNewObject(drawArea, drawObj);

            //save this to document
            drawArea.GraphicsList.LastSelected = drawObj;
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = this.Cursor;
            // Moves without the left button only update the cursor and never resize anything.
            if (e.Button == MouseButtons.Left)//鼠标左键按下的时候
            {
                //将屏幕坐标加上原来的偏移量转换为绝对坐标
                Point ptAbsCoor = drawArea.BackTrackMouse(new Point(e.X, e.Y));
                //将绝对座标单位转换为毫米计算。
                Point ptMMCoe = new Point(UnitChange.PixToMmX(ptAbsCoor.X), UnitChange.PixToMmY(ptAbsCoor.Y));
                //绝对座标位置传给对象
                drawArea.GraphicsList[0].MoveHandleTo(ptMMCoe, (int)DrawObject.HandleType.HandleMiddleRight);
                //save this to document
                drawArea.GraphicsList.LastSelected = drawArea.GraphicsList[0];

                drawArea.Refresh();
            }
        }
    }
}
