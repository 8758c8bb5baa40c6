/*
 * Implements the undoable operations that DrawArea keeps in its history and replays against a
 * GraphicsList. CommandAdd removes or re-adds one object by UniqueID. CommandDelete records the
 * selected objects, their list positions and their owning business groups when it is built, and
 * removes them in Redo. CommandChangeState clones its objects before and after a change, then
 * restores state by copying public read/write properties back onto the same instances through
 * reflection. The caller performs or triggers the change and then pushes the command.
 */
using System.Collections.Generic;
using System.Reflection;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 可撤销操作的基类
    /// </summary>
    public abstract class Command
    {
        public abstract void Undo(GraphicsList list);
        public abstract void Redo(GraphicsList list);

        protected static void RemoveByID(GraphicsList list, int uniqueID)
        {
            // Iterating backwards keeps RemoveAt from shifting indexes not yet visited, and every
            // entry with the ID is removed, not just the first.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].UniqueID == uniqueID)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// 添加对象
    /// </summary>
    class CommandAdd : Command
    {
        private DrawObject drawObject;

        public CommandAdd(DrawObject drawObject)
        {
            this.drawObject = drawObject;
        }

        public override void Undo(GraphicsList list)
        {
            RemoveByID(list, drawObject.UniqueID);
        }

        public override void Redo(GraphicsList list)
        {
            // Redo puts back the very instance that Undo removed, with the selection cleared
            // first.
            list.UnselectAll();
            list.Add(drawObject);
        }
    }

    /// <summary>
    /// 删除对象（也用于剪切）；撤销时放回原来的位置，业务对象的成员也放回它的业务对象
    /// </summary>
    class CommandDelete : Command
    {
        private BusinessObjList bsObjList;
        private List<DrawObject> deleted = new List<DrawObject>();
        /// <summary>
        /// Parallel to deleted: each object's index in the graphics list at construction, in
        /// ascending order.
        /// </summary>
        private List<int> indexes = new List<int>();
        private List<DrawBusinessObjs> owners = new List<DrawBusinessObjs>();
        /// <summary>
        /// -1 marks an object with no owning business group.
        /// </summary>
        private List<int> ownerIndexes = new List<int>();

        public CommandDelete(GraphicsList list, BusinessObjList bsObjList)
        {
            this.bsObjList = bsObjList;
            // The constructor only records the selection; DrawArea calls Redo afterwards to
            // perform the actual removal.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsSelected)
                {
                    deleted.Add(list[i]);
                    indexes.Add(i);
                    DrawBusinessObjs owner = bsObjList.GetOwner(list[i]);
                    owners.Add(owner);
                    ownerIndexes.Add(owner == null ? -1 : owner.ObjList.IndexOf(list[i]));
                }
            }
        }

        public bool IsEmpty
        {
            get { return deleted.Count == 0; }
        }

        public override void Undo(GraphicsList list)
        {
            list.UnselectAll();
            for (int i = 0; i < deleted.Count; i++)
            {
                // Reinserting in ascending index order restores positions, and Min clamps an index
                // past the end. Example: with [A,B,C,D] and B(1), D(3) deleted, the list [A,C]
                // becomes [A,B,C] and then [A,B,C,D].
                list.DrawList.Insert(System.Math.Min(indexes[i], list.Count), deleted[i]);
                if (owners[i] != null)
                {
                    owners[i].ObjList.Insert(System.Math.Min(ownerIndexes[i], owners[i].ObjList.Count), deleted[i]);
                    // Redo drops a group once it is emptied, so Undo re-registers it.
                    if (!bsObjList.ObjList.Contains(owners[i]))
                    {
                        bsObjList.Add(owners[i]);
                    }
                }
            }
        }

        public override void Redo(GraphicsList list)
        {
            for (int i = 0; i < deleted.Count; i++)
            {
                // Removal is by UniqueID, so it matches entries with that ID rather than only the
                // same reference.
                RemoveByID(list, deleted[i].UniqueID);
                if (owners[i] != null)
                {
                    owners[i].ObjList.Remove(deleted[i]);
                    // 成员都删除了，业务对象也不再保存
                    if (owners[i].ObjList.Count == 0)
                    {
                        bsObjList.ObjList.Remove(owners[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 移动、改变大小、对齐和属性修改：保存操作前后的状态，撤销时把状态写回同一对象
    /// （对象本身不换，表格和业务对象仍认得它们）
    /// </summary>
    class CommandChangeState : Command
    {
        private List<DrawObject> objects = new List<DrawObject>();
        private List<DrawObject> before = new List<DrawObject>();
        private List<DrawObject> after = new List<DrawObject>();

        public CommandChangeState(List<DrawObject> objects)
        {
            foreach (DrawObject obj in objects)
            {
                this.objects.Add(obj);
                // The before snapshot is taken here, so the command must be built before the
                // change is made.
                before.Add(obj.Clone(true));
            }
        }

        public bool Covers(List<DrawObject> objs)
        {
            foreach (DrawObject obj in objs)
            {
                // True only if every given object is tracked; an empty list gives true.
                if (!objects.Contains(obj))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 操作结束后记下新状态；没有变化返回false
        /// </summary>
        public bool NewState()
        {
            bool changed = false;
            foreach (DrawObject obj in objects)
            {
                DrawObject state = obj.Clone(true);
                after.Add(state);
                // after is filled in step with objects, so after.Count - 1 is the index of the
                // current object in before.
                if (!SameState(state, before[after.Count - 1]))
                {
                    changed = true;
                }
            }
            return changed;
        }

        public override void Undo(GraphicsList list)
        {
            Restore(before);
        }

        public override void Redo(GraphicsList list)
        {
            Restore(after);
        }

        private void Restore(List<DrawObject> states)
        {
            for (int i = 0; i < objects.Count; i++)
            {
                foreach (PropertyInfo p in StateProperties(objects[i]))
                {
                    // Values are copied onto the live objects instead of swapping in the clones,
                    // so tables and business groups that reference them stay valid; states[i] is
                    // the snapshot of objects[i].
                    p.SetValue(objects[i], p.GetValue(states[i], null), null);
                }
            }
        }

        private static bool SameState(DrawObject a, DrawObject b)
        {
            foreach (PropertyInfo p in StateProperties(a))
            {
                // A single unequal property is enough to count as a change.
                if (!object.Equals(p.GetValue(a, null), p.GetValue(b, null)))
                {
                    return false;
                }
            }
            return true;
        }

        private static List<PropertyInfo> StateProperties(DrawObject obj)
        {
            List<PropertyInfo> props = new List<PropertyInfo>();
            foreach (PropertyInfo p in obj.GetType().GetProperties())
            {
                // Only readable, writable, non-indexed properties count. Selection, UniqueID,
                // RectWidth and RectHeight are left out of both comparing and restoring.
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                    && p.Name != "IsSelected" && p.Name != "UniqueID"
                    && p.Name != "RectWidth" && p.Name != "RectHeight")
                {
                    props.Add(p);
                }
            }
            return props;
        }
    }
}
