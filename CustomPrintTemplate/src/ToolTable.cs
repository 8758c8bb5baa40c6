/*
 * The table tool loads "Combine.cur" as a resource next to its type, ignores mouse down and sets
 * that cursor on every move. Its mouse-up behaviour comes from ToolCombineObjs.
 */
using System.Windows.Forms;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    class ToolTable : ToolCombineObjs
    {
        public ToolTable()
        {
            Cursor = new Cursor(this.GetType(),"Combine.cur");
        }

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            drawArea.Cursor = Cursor;
        }
    }
}
