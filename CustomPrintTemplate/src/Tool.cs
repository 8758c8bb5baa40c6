/*
 * The base for drawing-area tools: three mouse hooks that do nothing unless a subclass overrides
 * them.
 */
using System.Windows.Forms;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    abstract class Tool
    {
        public virtual void OnMouseDown(DrawArea drawArea, MouseEventArgs e) { }
        public virtual void OnMouseMove(DrawArea drawArea, MouseEventArgs e) { }
        public virtual void OnMouseUp(DrawArea drawArea, MouseEventArgs e) { }

    }
}
