/*
 * Groups a list of drawing objects and forwards `Draw` and `Print` to each of them, in list order.
 * Reading and writing objects do nothing in this type.
 */
using System.Drawing;
using GalviTor.Common;
using System.Collections.Generic;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// DrawBusinessObjs类用于报文表打印，继承自DrawCombineObjs类
    /// </summary>
    public class DrawBusinessObjs : DrawCombineObjs
    {
        public DrawBusinessObjs()
        {
            // The list starts empty, so `Draw` and `Print` do nothing until objects are added.
            ObjList = new List<DrawObject>();
        }
        public override void Draw(Graphics g)
        {
            foreach (DrawObject obj in ObjList)
            {
                obj.Draw(g);
            }
        }
        public override void Print(Graphics g)
        {

            foreach (DrawObject obj in ObjList)
            {
                obj.Print(g);
            }
        }

        /// <summary>
        /// This and `WriteObjes` are left empty, so loading or saving through this type has no
        /// effect.
        /// </summary>
        public override void ReadObjes(string typeName, PaperType paperType)
        {
        }

        public override void WriteObjes(string docName)
        {
        }
    }
}
