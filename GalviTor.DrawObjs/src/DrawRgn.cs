/*
 * A shape with a background colour and an optional printed border, layered on DrawObject. Its
 * Initialize sets a transparent background with no border printing, and its clone and
 * attribute-copy paths add these two fields to the base ones.
 */
using System.Drawing;

namespace GalviTor.DrawObjs
{
    //继承图形对象类
    public class DrawRgn : DrawObject
    {
        private bool isPrintBorderLine;//是否打印边线
        private Color backColor;//背景颜色
        /// <summary>
        /// Declared as a separate method rather than an override, so base.Initialize() in
        /// DrawTextRect binds here. It runs DrawObject.Initialize first and then sets the
        /// background and border defaults.
        /// </summary>
        protected void Initialize()
        {
            base.Initialize();
            isPrintBorderLine = false;
            backColor = Color.Transparent;//颜色 - 透明
        }
        public bool IsPrintBorderLine//设置或返回isPrintBorderLine
        {
            set
            {
                isPrintBorderLine = value;
            }
            get
            {
                return isPrintBorderLine;
            }
        }

        public Color BackColor//设置或返回控件背景颜色
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
            }
        }

        /// <summary>
        /// Overload resolution prefers this version for DrawRgn targets, so subclass clones also
        /// copy the background colour and border flag.
        /// </summary>
        protected void FillDrawObjectFields(DrawRgn drawObject, bool isSameUniqueID)//相同drawobject的字段赋值
        {
            drawObject.isPrintBorderLine = this.isPrintBorderLine;
            drawObject.backColor = this.backColor;
            base.FillDrawObjectFields(drawObject, isSameUniqueID);
        }

        public override DrawObject Clone(bool isSameUniqueID)//克隆操作, isSameUniqueID - 是否拥有相同的DrawObject的唯一ID
        {
            DrawRgn drawObject;
            drawObject = new DrawRgn();
            drawObject.isPrintBorderLine = isPrintBorderLine;
            drawObject.backColor = backColor;
            FillDrawObjectFields(drawObject, isSameUniqueID);
            return drawObject;
        }
        public override Point GetLocation()//获得坐标
        {
            return new Point(0, 0);
        }

        /// <summary>
        /// The two own fields are copied only when the source is a DrawRgn, but the base attributes
        /// are copied from any DrawObject.
        /// </summary>
        public override void CopyAttribute(DrawObject dro)
        {
            DrawRgn drawRgn;
            drawRgn = dro as DrawRgn;//转为DrawRgn对象
            if (drawRgn != null)
            {
                this.IsPrintBorderLine = drawRgn.IsPrintBorderLine;//设置或返回是否打印边线
                this.BackColor = drawRgn.BackColor;//设置或返回背景颜色
            }
            base.CopyAttribute(dro);
        }
        public override void Write(string docName)
        {
        }
    }
}
