/*
 * Holds the business objects (head, body, tail groups) inserted into a template, each a
 * DrawBusinessObjs with its own member list. A draw object's owning group is found by scanning
 * those member lists. BsObjInfo carries the name, paper type and business type of the object being
 * edited.
 */
using System.Collections.Generic;
using GalviTor.DrawObjs;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 模版中插入的业务对象（首部、体部、尾部）；它们的成员同时在GraphicsList中
    /// </summary>
    public class BusinessObjList
    {
        private List<DrawBusinessObjs> objList = new List<DrawBusinessObjs>();

        public List<DrawBusinessObjs> ObjList
        {
            // This is the live list: CommandDelete adds to and removes from it directly to keep
            // groups in step with undo and redo.
            get { return objList; }
        }

        public void Add(DrawBusinessObjs bsObjs)
        {
            objList.Add(bsObjs);
        }

        /// <summary>
        /// 对象是否属于某个业务对象
        /// </summary>
        public bool ContainDrawObj(DrawObject obj)
        {
            return GetOwner(obj) != null;
        }

        public DrawBusinessObjs GetOwner(DrawObject obj)
        {
            // Linear scan in insertion order, where the first group whose members contain the
            // object wins; null means it belongs to no group.
            foreach (DrawBusinessObjs bsObjs in objList)
            {
                if (bsObjs.ObjList.Contains(obj))
                {
                    return bsObjs;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// 正在编辑的业务对象的信息
    /// </summary>
    public class BsObjInfo
    {
        private string name;
        private PaperType paper;
        private BsObjType bsType;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public PaperType Paper
        {
            get { return paper; }
            set { paper = value; }
        }

        public BsObjType BsType
        {
            get { return bsType; }
            set { bsType = value; }
        }
    }
}
