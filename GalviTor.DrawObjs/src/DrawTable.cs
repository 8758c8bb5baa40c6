/*
 * A DrawCombineObjs whose constructor creates an empty list. It draws or prints each member in
 * list order.
 */
using System.Collections.Generic;
using System.Drawing;

namespace GalviTor.DrawObjs
{
    //继承对象(集合)类
    public class DrawTable : DrawCombineObjs
    {
        public DrawTable() : base()
        {
            ObjList = new List<DrawObject>();
        }

        public override void Draw(Graphics g)
        {
            foreach (DrawObject dro in ObjList)
            {
                dro.Draw(g);
            }
        }
        public override void Print(Graphics g)
        {
            foreach (DrawObject dro in ObjList)
            {
                dro.Print(g);
            }
        }

        /// <summary>
        /// Setting IsSelected on each member also runs that member's SelectChild.
        /// </summary>
        private void IncludeSelected()
        {
            foreach (DrawObject dro in ObjList)
            {
                dro.IsSelected = true;
            }
        }
    }
}
