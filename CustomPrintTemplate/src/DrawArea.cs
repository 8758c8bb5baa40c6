/*
 * Template canvas that paints its GraphicsList scaled by Zoom and sends left-button mouse events
 * to the tool chosen by ActiveTool. It keeps a linear undo history of Command objects with a
 * position cursor, and tracks tables and business groups alongside the drawn objects.
 * Property-grid edits, alignment, spacing, paste, delete and in-place text editing each build a
 * command and push it through AddCommandToHistory, which also re-snapshots the selection as
 * gridState. Initialize must run first because it creates the tools and hooks the mouse and paint
 * events. The copy buffer is static and shared by every canvas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GalviTor.Common;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 模版绘图区：对象以毫米保存，按屏幕分辨率换成像素后再按缩放比例显示。
    /// 鼠标交给当前工具处理，操作记入撤销历史
    /// </summary>
    public class DrawArea : UserControl
    {
        /// <summary>
        /// 选择改变后通知属性栏；参数为最后选中的对象（没有为null）
        /// </summary>
        public static event DelegateEventRefreshProperty EventRefreshProperty;

        /// <summary>
        /// 一次操作结束后通知主窗口检查是否超出页面
        /// </summary>
        public static event DelegateEventRefreshDrawArea EventRefreshDrawArea;

        /// <summary>
        /// 复制的对象，所有窗口共用
        /// </summary>
        private static List<DrawObject> copyList = new List<DrawObject>();

        private GraphicsList graphicsList = new GraphicsList();
        private BusinessObjList bsObjList = new BusinessObjList();
        private List<DrawTableProperty> tableList = new List<DrawTableProperty>();
        /// <summary>
        /// Indexed by (int)DrawToolType and sized in Initialize to the number of enum values.
        /// </summary>
        private Tool[] tools;
        private DrawToolType activeTool;
        private float zoom = 1f;
        private MakeTemplateForm owner;
        private List<Command> history = new List<Command>();
        /// <summary>
        /// Count of commands currently applied; entries from this index onward are the ones that
        /// can be redone.
        /// </summary>
        private int historyPos;
        /// <summary>
        /// Empty means no selection box is being drawn.
        /// </summary>
        private Rectangle netRectangle = Rectangle.Empty;
        private TextBox textBox;
        private DrawTextRect editObj;
        /// <summary>
        /// Snapshot of the selection taken at each grid refresh and history step, used as the
        /// before state when the property grid changes a value.
        /// </summary>
        private CommandChangeState gridState;

        public GraphicsList GraphicsList
        {
            get { return graphicsList; }
            set { graphicsList = value; }
        }

        public BusinessObjList BsObjList
        {
            get { return bsObjList; }
        }

        public List<DrawTableProperty> TableList
        {
            get { return tableList; }
        }

        public DrawToolType ActiveTool
        {
            get { return activeTool; }
            set
            {
                activeTool = value;
                // Only switching to Pointer resets the cursor here.
                if (value == DrawToolType.Pointer)
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        public float Zoom
        {
            get { return zoom; }
            set
            {
                zoom = value;
                // Refresh repaints at once at the new scale.
                Refresh();
            }
        }

        public MakeTemplateForm Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>
        /// 选框（像素，未缩放），Pointer在框选时设置
        /// </summary>
        internal Rectangle NetRectangle
        {
            get { return netRectangle; }
            set { netRectangle = value; }
        }

        public void Initialize(MakeTemplateForm owner)
        {
            this.owner = owner;
            // Double-buffered user painting keeps repaints during drags from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
            BackColor = Color.White;
            tools = new Tool[Enum.GetValues(typeof(DrawToolType)).Length];
            tools[(int)DrawToolType.Pointer] = new ToolPointer();
            tools[(int)DrawToolType.EditRect] = new ToolRectEdit();
            tools[(int)DrawToolType.LableRect] = new ToolRectLable();
            tools[(int)DrawToolType.Line] = new ToolLine();
            tools[(int)DrawToolType.PicRect] = new ToolRectPic();
            tools[(int)DrawToolType.Strip] = new ToolRectStrip();
            tools[(int)DrawToolType.TitleRect] = new ToolRectTitle();
            ActiveTool = DrawToolType.Pointer;
            MouseDown += new MouseEventHandler(DrawArea_MouseDown);
            MouseMove += new MouseEventHandler(DrawArea_MouseMove);
            MouseUp += new MouseEventHandler(DrawArea_MouseUp);
            DoubleClick += new EventHandler(DrawArea_DoubleClick);
            Paint += new PaintEventHandler(DrawArea_Paint);
        }

        #region 绘制和鼠标
        private void DrawArea_Paint(object sender, PaintEventArgs e)
        {
            if (graphicsList == null)
            {
                return;
            }
            Graphics g = e.Graphics;
            // Scaling the Graphics lets objects and the selection box draw in unscaled pixel
            // coordinates.
            g.ScaleTransform(zoom, zoom);
            // [0]在最前面，所以从后往前画
            for (int i = graphicsList.Count - 1; i >= 0; i--)
            {
                graphicsList[i].Draw(g);
            }
            // Trackers are drawn in a second pass so they sit above every object.
            for (int i = graphicsList.Count - 1; i >= 0; i--)
            {
                graphicsList[i].DrawTracker(g);
            }
            if (!netRectangle.IsEmpty)
            {
                ControlPaint.DrawFocusRectangle(g, netRectangle, Color.Black, Color.Transparent);
            }
        }

        private void DrawArea_MouseDown(object sender, MouseEventArgs e)
        {
            // Any mouse press first commits a pending in-place text edit.
            RemoveTextBox();
            if (e.Button == MouseButtons.Left)
            {
                tools[(int)activeTool].OnMouseDown(this, e);
            }
        }

        private void DrawArea_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves are forwarded for every button state, so tools see both hovering and dragging.
            tools[(int)activeTool].OnMouseMove(this, e);
        }

        private void DrawArea_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            tools[(int)activeTool].OnMouseUp(this, e);
            // This also re-snapshots gridState after the tool's change.
            OnRefreshProperty();
            if (EventRefreshDrawArea != null)
            {
                EventRefreshDrawArea();
            }
        }

        private void OnRefreshProperty()
        {
            SaveGridState();
            if (EventRefreshProperty != null)
            {
                EventRefreshProperty(graphicsList.LastSelected);
            }
        }

        /// <summary>
        /// 把绘图区上的鼠标位置换成未缩放的像素坐标
        /// </summary>
        public Point BackTrackMouse(Point p)
        {
            // Example: at zoom 2, (100, 50) becomes (50, 25); the int cast truncates fractions.
            return new Point((int)(p.X / zoom), (int)(p.Y / zoom));
        }

        /// <summary>
        /// 鼠标位置换成毫米坐标
        /// </summary>
        public Point MouseToMm(Point p)
        {
            Point pix = BackTrackMouse(p);
            return new Point(UnitChange.PixToMmX(pix.X), UnitChange.PixToMmY(pix.Y));
        }
        #endregion

        #region 撤销历史
        public void AddCommandToHistory(Command command)
        {
            // A new command discards the redo tail. Example: with 5 commands and historyPos 3, two
            // are removed, one is added, and historyPos becomes 4.
            history.RemoveRange(historyPos, history.Count - historyPos);
            history.Add(command);
            historyPos = history.Count;
            SaveGridState();
        }

        public void Undo()
        {
            if (historyPos == 0)
            {
                return;
            }
            // Decrementing first makes historyPos point at the command being undone; Redo applies
            // that entry and then advances.
            historyPos--;
            history[historyPos].Undo(graphicsList);
            AfterHistoryStep();
        }

        public void Redo()
        {
            if (historyPos == history.Count)
            {
                return;
            }
            history[historyPos].Redo(graphicsList);
            historyPos++;
            AfterHistoryStep();
        }

        private void AfterHistoryStep()
        {
            // Undo or redo can remove the last-selected object, so the reference is cleared rather
            // than left pointing at it.
            if (graphicsList.LastSelected != null && !graphicsList.DrawList.Contains(graphicsList.LastSelected))
            {
                graphicsList.LastSelected = null;
            }
            SaveGridState();
            SetDirty();
            Refresh();
        }

        public void SetDirty()
        {
            if (owner != null)
            {
                owner.IsChanged = true;
                owner.AddStar();
            }
        }
        #endregion

        #region 业务对象
        /// <summary>
        /// 选择业务对象类型名，从业务文件中读出适合纸张的业务对象加入绘图区
        /// </summary>
        public bool AddNewBsObj(string[] fileNames, PaperType paperType)
        {
            BsObjInfoForm form = new BsObjInfoForm();
            form.FileNames = fileNames;
            // Cancelling or choosing no type name adds nothing.
            if (DialogResult.OK != form.ShowDialog() || string.IsNullOrEmpty(form.TypeName))
            {
                return false;
            }
            // Files are tried in order and the first one that yields the type wins.
            foreach (string fileName in fileNames)
            {
                DrawBusinessObjs bsObjs = TemplateReader.ReadDrawBusinessObjs(fileName, form.TypeName, paperType);
                if (bsObjs != null)
                {
                    AddNewBsObj(bsObjs);
                    SetDirty();
                    return true;
                }
            }
            MessageBox.Show(ResourceManager.GetString("BusinessNotFound"));
            return false;
        }

        public void AddNewBsObj(DrawBusinessObjs bsObjs)
        {
            // The group is registered, its members are selected, and then they are appended to the
            // drawn objects.
            bsObjList.Add(bsObjs);
            graphicsList.UnselectAll();
            foreach (DrawObject obj in bsObjs.ObjList)
            {
                obj.IsSelected = true;
            }
            graphicsList.Append(bsObjs);
            Refresh();
        }
        #endregion

        #region 编辑
        public bool SelectTableForCopy()
        {
            foreach (DrawObject obj in graphicsList.Selection)
            {
                if (obj is DrawTableProperty)
                {
                    return true;
                }
            }
            return false;
        }

        public void CopyObjs()
        {
            List<DrawObject> selection = graphicsList.Selection;
            if (selection.Count == 0)
            {
                return;
            }
            // The shared buffer is replaced only when something is selected, so an empty selection
            // keeps the previous copy.
            copyList.Clear();
            foreach (DrawObject obj in selection)
            {
                // 表格的单元格随表格一起复制
                if (IsTableCell(obj))
                {
                    continue;
                }
                copyList.Add(obj.Clone(false));
            }
        }

        public void PasteObjs()
        {
            if (copyList.Count == 0)
            {
                return;
            }
            List<DrawObject> pasteList = new List<DrawObject>();
            foreach (DrawObject obj in copyList)
            {
                // Cloning again on each paste gives fresh objects every time, so one copy can be
                // pasted repeatedly.
                pasteList.Add(obj.Clone(false));
            }
            CommandPaste command = new CommandPaste(pasteList);
            // Unselecting first means the Selection read after Redo holds only what the paste
            // selected.
            graphicsList.UnselectAll();
            command.Redo(graphicsList);
            foreach (DrawObject obj in graphicsList.Selection)
            {
                DrawTableProperty table = obj as DrawTableProperty;
                if (table != null && !tableList.Contains(table))
                {
                    tableList.Add(table);
                }
                // The last pasted object visited becomes LastSelected for the property grid.
                graphicsList.LastSelected = obj;
            }
            AddCommandToHistory(command);
            SetDirty();
            Refresh();
        }

        public void Cut()
        {
            CopyObjs();
            // Only the delete half is recorded in history; the copy just fills the buffer.
            Delete();
        }

        public void Delete()
        {
            RemoveTextBox();
            CommandDelete command = new CommandDelete(graphicsList, bsObjList);
            // Nothing selected means no removal and no history entry.
            if (command.IsEmpty)
            {
                return;
            }
            // The command has already recorded positions and owners, and Redo now performs the
            // removal.
            command.Redo(graphicsList);
            graphicsList.LastSelected = null;
            AddCommandToHistory(command);
            SetDirty();
            Refresh();
        }

        private bool IsTableCell(DrawObject obj)
        {
            foreach (DrawTableProperty table in tableList)
            {
                if (table.subObjs.Contains(obj))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 属性栏改了最后选中对象的属性：同一属性也改到其它选中的对象，并记入撤销历史
        /// </summary>
        public void ChangeSelectObjProperty(string propertyName, object value, object oldValue)
        {
            DrawObject last = graphicsList.LastSelected;
            if (last == null)
            {
                return;
            }
            System.Reflection.PropertyInfo p = last.GetType().GetProperty(propertyName);
            if (p == null || !p.CanWrite)
            {
                return;
            }
            List<DrawObject> objs = graphicsList.Selection;
            // The last-selected object must be in the list so it is both snapshotted and updated.
            if (!objs.Contains(last))
            {
                objs.Add(last);
            }
            // Mono's PropertyGrid passes the new value as the old one, so the state saved when the
            // grid was filled stands for the state before the change.
            CommandChangeState command = gridState;
            // When the saved grid state does not cover every target, the last object is set back
            // to oldValue before a fresh snapshot, so the before state predates the edit.
            if (command == null || !command.Covers(objs))
            {
                p.SetValue(last, oldValue, null);
                command = new CommandChangeState(objs);
            }
            foreach (DrawObject obj in objs)
            {
                System.Reflection.PropertyInfo op = obj.GetType().GetProperty(propertyName);
                // Only objects with a writable property of the same name and identical type
                // receive the value; the rest are skipped silently.
                if (op != null && op.CanWrite && op.PropertyType == p.PropertyType)
                {
                    op.SetValue(obj, value, null);
                }
            }
            // An edit that leaves every state property unchanged adds no history entry.
            if (command.NewState())
            {
                AddCommandToHistory(command);
            }
            // Re-snapshotting makes the next grid edit start from the current values.
            SaveGridState();
            Refresh();
        }

        /// <summary>
        /// 属性栏显示选中对象时记下它们的状态（属性修改的撤销从这里开始）
        /// </summary>
        private void SaveGridState()
        {
            List<DrawObject> objs = graphicsList.Selection;
            if (graphicsList.LastSelected != null && !objs.Contains(graphicsList.LastSelected))
            {
                objs.Add(graphicsList.LastSelected);
            }
            // The constructor clones the current state, so this is the before state for the next
            // grid edit.
            gridState = new CommandChangeState(objs);
        }

        /// <summary>
        /// 以最后选中的对象为准对齐或统一大小
        /// </summary>
        public void ToolFormat(DrawObjFormat format)
        {
            DrawObject reference = graphicsList.LastSelected;
            List<DrawObject> objs = graphicsList.Selection;
            // Needs a reference object and at least one other selected object.
            if (reference == null || objs.Count < 2)
            {
                return;
            }
            CommandChangeState command = new CommandChangeState(objs);
            foreach (DrawObject obj in objs)
            {
                switch (format)
                {
                    case DrawObjFormat.LeftAlign:
                        // The reference itself moves by zero. Example: reference LeftX 20, object
                        // LeftX 35 gives Move(-15, 0).
                        obj.Move(reference.LeftX() - obj.LeftX(), 0);
                        break;
                    case DrawObjFormat.RightAlign:
                        obj.Move(reference.RightX() - obj.RightX(), 0);
                        break;
                    case DrawObjFormat.TopAlign:
                        obj.Move(0, reference.TopY() - obj.TopY());
                        break;
                    case DrawObjFormat.BottomAlign:
                        obj.Move(0, reference.BottomY() - obj.BottomY());
                        break;
                    case DrawObjFormat.SameWidth:
                        obj.SetWidth(reference.Width());
                        break;
                    case DrawObjFormat.SameHeight:
                        obj.SetHeight(reference.Height());
                        break;
                    case DrawObjFormat.SameSize:
                        obj.SetWidth(reference.Width());
                        obj.SetHeight(reference.Height());
                        break;
                }
            }
            EndChange(command);
        }

        /// <summary>
        /// 选中的对象之间等距分布，两端的对象不动
        /// </summary>
        public void AdjustDistance(SameDistance direction)
        {
            List<DrawObject> objs = graphicsList.Selection;
            if (objs.Count < 3)
            {
                return;
            }
            bool horizontal = direction == SameDistance.Horizontal;
            // Sorting by left or top edge puts the two end objects first and last, and they stay
            // in place.
            objs.Sort(delegate(DrawObject a, DrawObject b)
            {
                return horizontal ? a.LeftX().CompareTo(b.LeftX()) : a.TopY().CompareTo(b.TopY());
            });
            CommandChangeState command = new CommandChangeState(objs);
            // Free space is the span from the first start to the last end minus every object's
            // size. Example: spans 0..100 with widths 10, 20, 10 give 60, divided over 2 gaps to
            // 30, so the middle object moves to LeftX 40.
            int space = horizontal ? objs[objs.Count - 1].RightX() - objs[0].LeftX() : objs[objs.Count - 1].BottomY() - objs[0].TopY();
            foreach (DrawObject obj in objs)
            {
                space -= horizontal ? obj.Width() : obj.Height();
            }
            // Integer division puts any remainder into the final gap before the last object.
            int gap = space / (objs.Count - 1);
            int pos = horizontal ? objs[0].RightX() : objs[0].BottomY();
            for (int i = 1; i < objs.Count - 1; i++)
            {
                DrawObject obj = objs[i];
                if (horizontal)
                {
                    obj.Move(pos + gap - obj.LeftX(), 0);
                    // Each following object is placed one gap after the end of the one before it.
                    pos = obj.RightX();
                }
                else
                {
                    obj.Move(0, pos + gap - obj.TopY());
                    pos = obj.BottomY();
                }
            }
            EndChange(command);
        }

        internal void EndChange(CommandChangeState command)
        {
            if (command.NewState())
            {
                AddCommandToHistory(command);
                // Only a real change marks the template dirty; the repaint happens either way.
                SetDirty();
            }
            Refresh();
        }

        /// <summary>
        /// 插入表格：第一行表头（PRINTID_TABLE_HEAD_n），第二行数据（PRINTID_STAT_STATIS_n）
        /// </summary>
        public void InsterTable(TablePara para)
        {
            // A null parameter or zero columns inserts nothing.
            if (para == null || para.Columns <= 0)
            {
                return;
            }
            // The table spans all columns and two rows. Example: Left 10, Top 20, 3 columns of
            // width 30 and rows of 8 give a 90×16 table.
            DrawTableProperty table = new DrawTableProperty(para.Left, para.Top, para.Columns * para.ColumnWidth, 2 * para.RowHeight, TextType.Lable);
            table.Text = "";
            List<DrawObject> cells = new List<DrawObject>();
            for (int row = 0; row < 2; row++)
            {
                for (int col = 0; col < para.Columns; col++)
                {
                    // Cell positions follow from the grid; with the example above, row 1, column 2
                    // sits at (70, 28).
                    DrawTextRect cell = new DrawTextRect(para.Left + col * para.ColumnWidth, para.Top + row * para.RowHeight,
                        para.ColumnWidth, para.RowHeight, row == 0 ? TextType.Lable : TextType.Edit);
                    // Column numbers are 1-based, so the third data cell gets
                    // PRINTID_STAT_STATIS_3.
                    cell.PrintID = (row == 0 ? "PRINTID_TABLE_HEAD_" : "PRINTID_STAT_STATIS_") + (col + 1);
                    cell.Text = row == 0 ? para.GetHeadText(col) : "";
                    cell.IsPrintBorderLine = true;
                    cells.Add(cell);
                }
            }
            table.AddSubobjects(cells);
            graphicsList.UnselectAll();
            graphicsList.Append(table);
            tableList.Add(table);
            table.IsSelected = true;
            graphicsList.LastSelected = table;
            SetDirty();
            Refresh();
            OnRefreshProperty();
        }
        #endregion

        #region 文本框中直接编辑文字
        private void DrawArea_DoubleClick(object sender, EventArgs e)
        {
            DrawTextRect text = graphicsList.LastSelected as DrawTextRect;
            // Only a non-table text rect under the Pointer tool can be edited in place.
            if (text == null || text is DrawTableProperty || activeTool != DrawToolType.Pointer)
            {
                return;
            }
            editObj = text;
            textBox = new TextBox();
            textBox.Multiline = true;
            Rectangle r = DrawTextRect.GetNormalizedRectangle(text.Rectangle);
            // The box is placed at the zoomed position with a minimum size of 40×20 px. Example: a
            // 60×20 rect at zoom 0.5 shrinks to 30×10 and is raised to 40×20.
            textBox.Bounds = new Rectangle((int)(r.X * zoom), (int)(r.Y * zoom), Math.Max((int)(r.Width * zoom), 40), Math.Max((int)(r.Height * zoom), 20));
            textBox.Text = text.Text;
            textBox.Leave += new EventHandler(textBox_Leave);
            Controls.Add(textBox);
            textBox.Focus();
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            RemoveTextBox();
        }

        /// <summary>
        /// 结束直接编辑：文字写回对象并记入撤销历史
        /// </summary>
        public void RemoveTextBox()
        {
            if (textBox == null)
            {
                return;
            }
            // The field is cleared before any work, so a nested call (such as the box's Leave
            // event while it is being removed) stops at the guard.
            TextBox box = textBox;
            textBox = null;
            if (editObj != null && editObj.Text != box.Text)
            {
                // The state is snapshotted before the text is written so the edit can be undone.
                CommandChangeState command = new CommandChangeState(new List<DrawObject>(new DrawObject[] { editObj }));
                editObj.Text = box.Text;
                if (command.NewState())
                {
                    AddCommandToHistory(command);
                    SetDirty();
                }
            }
            editObj = null;
            Controls.Remove(box);
            box.Dispose();
            Refresh();
            // The grid is refreshed and gridState re-snapshotted with the new text.
            OnRefreshProperty();
        }
        #endregion
    }
}
