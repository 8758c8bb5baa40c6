/*
 * Handles the pointer tool's mouse gestures on the drawing area. A press chooses one of three
 * modes: resizing one selected object by a handle, moving the selection, or dragging a rubber
 * band. Later moves and the release then act in that mode. The mode, the resized object and its
 * handle, the last point in millimetres and the band's start point in pixels are kept in fields
 * across the three events. Moves and resizes build a CommandChangeState on the press and hand it
 * to EndChange on the release.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 选择工具：点选（Ctrl多选）、框选、拖动移动选中对象、拖动控制块改变大小
    /// </summary>
    class ToolPointer : Tool
    {
        private enum SelectionMode
        {
            None,
            NetSelection,
            Move,
            Size
        }

        /// <summary>
        /// Set on every mouse down and reset to None on every mouse up; OnMouseMove and OnMouseUp
        /// branch on it.
        /// </summary>
        private SelectionMode selectMode = SelectionMode.None;
        private DrawObject resizedObject;
        private int resizedObjectHandle;
        /// <summary>
        /// lastPoint is in millimetres and advances with each applied move step. startPoint is in
        /// pixels from BackTrackMouse, because the rubber band rectangle is kept in pixels.
        /// </summary>
        private Point lastPoint;
        private Point startPoint;
        /// <summary>
        /// Non-null only from the press of a Move or Size drag until its release.
        /// </summary>
        private CommandChangeState command;

        public override void OnMouseDown(DrawArea drawArea, MouseEventArgs e)
        {
            Point point = drawArea.MouseToMm(e.Location);
            selectMode = SelectionMode.None;
            command = null;
            int handle;
            DrawObject hit = drawArea.GraphicsList.HitObject(point, out handle);
            // A handle number above zero counts only on an object that is already selected.
            // Resizing then narrows the selection to that object alone, so pressing a handle of
            // one object in a group resizes just that object.
            if (hit != null && handle > 0 && hit.IsSelected)
            {
                selectMode = SelectionMode.Size;
                resizedObject = hit;
                resizedObjectHandle = handle;
                drawArea.GraphicsList.UnselectAll();
                hit.IsSelected = true;
                drawArea.GraphicsList.LastSelected = hit;
            }
            else if (hit != null)
            {
                selectMode = SelectionMode.Move;
                // Without Ctrl, pressing an unselected object replaces the selection. Pressing one
                // that is already selected keeps the whole selection, so the group moves together.
                // With Ctrl the object is added.
                if ((Control.ModifierKeys & Keys.Control) == 0 && !hit.IsSelected)
                {
                    drawArea.GraphicsList.UnselectAll();
                }
                hit.IsSelected = true;
                drawArea.GraphicsList.LastSelected = hit;
            }
            else
            {
                // Empty space starts a rubber band. Without Ctrl the old selection is dropped
                // first; with Ctrl the band adds to it.
                selectMode = SelectionMode.NetSelection;
                if ((Control.ModifierKeys & Keys.Control) == 0)
                {
                    drawArea.GraphicsList.UnselectAll();
                }
            }
            if (selectMode == SelectionMode.Move || selectMode == SelectionMode.Size)
            {
                // Built from the selection before any move or resize step has been applied.
                command = new CommandChangeState(drawArea.GraphicsList.Selection);
            }
            lastPoint = point;
            startPoint = drawArea.BackTrackMouse(e.Location);
            // Capture keeps moves and the release coming to the drawing area even when the pointer
            // leaves it during a drag.
            drawArea.Capture = true;
            drawArea.Refresh();
        }

        public override void OnMouseMove(DrawArea drawArea, MouseEventArgs e)
        {
            Point point = drawArea.MouseToMm(e.Location);
            // With no left button held, only the cursor is updated: the object's handle cursor
            // over a handle of a selected object, SizeAll over any other hit, and Default
            // elsewhere.
            if (e.Button != MouseButtons.Left)
            {
                Cursor cursor = Cursors.Default;
                int handle;
                DrawObject hit = drawArea.GraphicsList.HitObject(point, out handle);
                if (hit != null)
                {
                    cursor = handle > 0 && hit.IsSelected ? hit.GetHandleCursor(handle) : Cursors.SizeAll;
                }
                drawArea.Cursor = cursor;
                return;
            }
            switch (selectMode)
            {
                case SelectionMode.Size:
                    resizedObject.MoveHandleTo(point, resizedObjectHandle);
                    drawArea.Refresh();
                    break;
                case SelectionMode.Move:
                    // Moves are incremental in whole millimetres. From lastPoint (10,20) to
                    // (12,19), every selected object shifts by (2,-1) and lastPoint becomes
                    // (12,19). A move within the same millimetre returns without a refresh.
                    int dx = point.X - lastPoint.X;
                    int dy = point.Y - lastPoint.Y;
                    if (dx == 0 && dy == 0)
                    {
                        return;
                    }
                    foreach (DrawObject obj in drawArea.GraphicsList.Selection)
                    {
                        obj.Move(dx, dy);
                    }
                    lastPoint = point;
                    drawArea.Refresh();
                    break;
                case SelectionMode.NetSelection:
                    Point p = drawArea.BackTrackMouse(e.Location);
                    // Min and Max normalize the band so it can be dragged in any direction: start
                    // (100,80) and current (60,120) give left 60, top 80, right 100, bottom 120.
                    drawArea.NetRectangle = Rectangle.FromLTRB(System.Math.Min(startPoint.X, p.X), System.Math.Min(startPoint.Y, p.Y),
                        System.Math.Max(startPoint.X, p.X), System.Math.Max(startPoint.Y, p.Y));
                    drawArea.Refresh();
                    break;
            }
        }

        public override void OnMouseUp(DrawArea drawArea, MouseEventArgs e)
        {
            // A click with no drag leaves the rectangle empty and selects nothing more.
            if (selectMode == SelectionMode.NetSelection && !drawArea.NetRectangle.IsEmpty)
            {
                Rectangle pix = drawArea.NetRectangle;
                // The band is converted from pixels to millimetres. Every object that touches it
                // is then selected and added to any kept selection, and LastSelected ends as the
                // last such object in DrawList order.
                Rectangle mm = Rectangle.FromLTRB(GalviTor.Common.UnitChange.PixToMmX(pix.Left), GalviTor.Common.UnitChange.PixToMmY(pix.Top),
                    GalviTor.Common.UnitChange.PixToMmX(pix.Right), GalviTor.Common.UnitChange.PixToMmY(pix.Bottom));
                foreach (DrawObject obj in drawArea.GraphicsList.DrawList)
                {
                    if (obj.IntersectsWith(mm))
                    {
                        obj.IsSelected = true;
                        drawArea.GraphicsList.LastSelected = obj;
                    }
                }
            }
            // Cleared in every mode so that no band stays drawn.
            drawArea.NetRectangle = Rectangle.Empty;
            if (selectMode == SelectionMode.Size)
            {
                // After a resize the object is normalized, and a table also lays out its sub cells
                // again for its new size.
                resizedObject.Normalize();
                DrawTableProperty table = resizedObject as DrawTableProperty;
                if (table != null)
                {
                    table.ResizeSubCells();
                }
            }
            drawArea.Capture = false;
            selectMode = SelectionMode.None;
            if (command != null)
            {
                // The field is cleared before EndChange, so the tool holds no command once it is
                // handed over. Without a command, only a refresh is needed.
                CommandChangeState done = command;
                command = null;
                drawArea.EndChange(done);
            }
            else
            {
                drawArea.Refresh();
            }
        }
    }
}
