/*
 * Base class for tools that create drawing objects with the mouse. AddNewObject makes the new
 * object the only selected one, adds it to the area, captures the mouse and marks the area dirty.
 * OnMouseUp then normalizes the object at GraphicsList[0], records it for undo and switches back
 * to the pointer tool. It relies on the new object being at index 0.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
	/// <summary>
	/// 添加与移除图样对象工具的抽象基类
	/// </summary>
	abstract class ToolObject : Tool
	{
        private Cursor cursor;
        protected Cursor Cursor
        {
            get { return this.cursor; }
            set { this.cursor = value; }
        }

        /// <summary>
        /// 鼠标抬起
        /// </summary>
        /// <param name="drawArea">绘图区</param>
        /// <param name="e">事件参数</param>
        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.GraphicsList[0].Normalize();
            drawArea.AddCommandToHistory(new CommandAdd(drawArea.GraphicsList[0]));
            // The creation tool is used once: after one object is placed, the pointer tool becomes
            // active again.
            drawArea.ActiveTool = DrawToolType.Pointer;
            drawArea.Capture = false;
            drawArea.Refresh();
        }

        // 在绘图区中增加一个对象
        protected void AddNewObject(DrawArea drawArea, DrawObject o)
        {
            drawArea.GraphicsList.UnselectAll();
            o.IsSelected = true;
            drawArea.GraphicsList.Add(o);
            // Mouse capture keeps later mouse events coming to this area until OnMouseUp releases
            // it.
            drawArea.Capture = true;
            drawArea.Refresh();
            drawArea.SetDirty();
        }
	}
}
