/*
 * The base for combined-object tools. It holds a cursor for subclasses and, on mouse up, switches
 * the area back to the pointer tool, releases mouse capture and repaints. AddNewObject is an empty
 * hook.
 */
using System.Windows.Forms;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    class ToolCombineObjs : Tool
    {
        private Cursor cursor;
        protected Cursor Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.ActiveTool = DrawToolType.Pointer;
            drawArea.Capture = false;

            drawArea.Refresh();
        }

        protected virtual void AddNewObject(DrawArea drawArea, DrawCombineObjs co)
        {
        }
    }
}
