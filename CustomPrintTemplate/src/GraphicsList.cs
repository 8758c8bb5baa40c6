/*
 * Holds the ordered list of drawing objects on the design area, with index 0 at the front. Add
 * inserts at the front while Append adds at the back, and HitObject scans from index 0, so the
 * frontmost hit wins. The list also tracks the last selected object. Clear, RemoveAt and
 * UnselectAll reset it so it cannot refer to a removed or deselected object. Selection builds a
 * new list of selected items on every read.
 */
using System.Collections.Generic;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 绘图区中的对象列表。Add放在最前面（工具把刚加入的对象当作[0]），Append放在最后
    /// </summary>
    public class GraphicsList
    {
        /// <summary>
        /// DrawList exposes this list directly, so callers can change it without lastSelected being
        /// updated.
        /// </summary>
        private List<DrawObject> drawList = new List<DrawObject>();
        private DrawObject lastSelected;

        public DrawObject this[int index]
        {
            get { return drawList[index]; }
        }

        public int Count
        {
            get { return drawList.Count; }
        }

        public List<DrawObject> DrawList
        {
            get { return drawList; }
        }

        /// <summary>
        /// 最后选中的对象，属性栏显示它
        /// </summary>
        public DrawObject LastSelected
        {
            get { return lastSelected; }
            set { lastSelected = value; }
        }

        public void Add(DrawObject obj)
        {
            // Inserting at 0 shifts every existing index up by one, so any index a caller holds is
            // stale after an Add.
            drawList.Insert(0, obj);
        }

        /// <summary>
        /// 表格连同它的单元格一起加入，单元格在表格前面（点击时先选中单元格）
        /// </summary>
        public void Append(DrawObject obj)
        {
            if (obj == null)
            {
                return;
            }
            // The table's subObjs are added before the table itself. For example, a table with
            // three cells ends up at the tail as cell, cell, cell, table.
            DrawTableProperty table = obj as DrawTableProperty;
            if (table != null)
            {
                drawList.AddRange(table.subObjs);
            }
            drawList.Add(obj);
        }

        /// <summary>
        /// 业务对象的成员逐个加入
        /// </summary>
        public void Append(DrawBusinessObjs bsObjs)
        {
            // Each member goes through Append(DrawObject), so null members are skipped and tables
            // bring their cells along.
            foreach (DrawObject obj in bsObjs.ObjList)
            {
                Append(obj);
            }
        }

        public void Clear()
        {
            drawList.Clear();
            lastSelected = null;
        }

        public bool HasTable()
        {
            foreach (DrawObject obj in drawList)
            {
                if (obj is DrawTableProperty)
                {
                    return true;
                }
            }
            return false;
        }

        public void RemoveAt(int index)
        {
            // The reference is cleared first so LastSelected never points at an object that is no
            // longer in the list. An invalid index throws at this indexer before anything changes.
            if (drawList[index] == lastSelected)
            {
                lastSelected = null;
            }
            drawList.RemoveAt(index);
        }

        public void UnselectAll()
        {
            foreach (DrawObject obj in drawList)
            {
                obj.IsSelected = false;
            }
            lastSelected = null;
        }

        public List<DrawObject> Selection
        {
            get
            {
                List<DrawObject> selection = new List<DrawObject>();
                foreach (DrawObject obj in drawList)
                {
                    if (obj.IsSelected)
                    {
                        selection.Add(obj);
                    }
                }
                return selection;
            }
        }

        /// <summary>
        /// 点（毫米）上最前面的对象；没有返回null
        /// </summary>
        public DrawObject HitObject(System.Drawing.Point point, out int handle)
        {
            foreach (DrawObject obj in drawList)
            {
                // HitTest returns a handle, and any negative value means a miss. The first
                // non-negative result decides: with overlapping objects at indices 0 and 3, index
                // 0 is returned.
                handle = obj.HitTest(point);
                if (handle >= 0)
                {
                    return obj;
                }
            }
            // The out parameter must be assigned on every path, and -1 goes together with the null
            // result.
            handle = -1;
            return null;
        }
    }
}
