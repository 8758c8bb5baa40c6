/*
 * Abstract base for selectable, printable shapes on a page. It holds the border style, print
 * flags, print ID and selection state that every shape shares. Selection, handle drawing and
 * hit-testing are built on HandleCount and GetHandle, which subclasses override. Subclass
 * constructors must call Initialize to get the border defaults and to turn printing on. Clone
 * implementations copy the shared fields through FillDrawObjectFields, and CopyAttribute moves
 * formatting from one object to another.
 */
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using GalviTor.Common;
using System.Drawing.Design;

namespace GalviTor.DrawObjs
{
    [DefaultProperty("Name")]//指定属性或事件的名称
    public abstract class DrawObject
    {
        private bool isSelected;//被选中标志
        private Color borderLineColor;  //控件边框颜色
        private int borderLineWidth;    //控件边框宽度
        private DashStyle borderLineStyle;//控件边框样式
        private int uniqueID;           //DrawObject的唯一ID ,加载文档后用新UniqueID分配
        private string name;            //xml中NAME属性，显示在属性名旁。
        private bool isPrint;          //是否打印
        private string printID;
        private string idvm;
        private string idvmName;
        private string scriptCode;
        private bool everyPagePrint;
        private bool pageRepeatPrint;
        /// <summary>
        /// Protected so subclasses can read and reset it directly in SetData and ClearSetData.
        /// </summary>
        protected bool hasSetData;
        private int groupIndex;

        /// <summary>
        /// Handle numbers run clockwise from the top-left corner (see DrawTextRect.HandleCount).
        /// </summary>
        public enum HandleType
        {
            HandleMiddleRight = 4,
        }

        /// <summary>
        /// When isSameUniqueID is false, the copy keeps the ID its own constructor assigned, so it
        /// can sit beside the original as a separate object.
        /// </summary>
        public abstract DrawObject Clone(bool isSameUniqueID);
        public abstract Point GetLocation();
        public string IdvmName
        {
            get
            {
                return idvmName;
            }
            set
            {
                idvmName = value;
            }
        }
        public int GroupIndex
        {
            get
            {
                return groupIndex;
            }
            set
            {
                groupIndex = value;
            }
        }
        /// <summary>
        /// Sets the string fields to empty and both page-print flags to true. isPrint and the
        /// border fields stay at their default values until Initialize runs.
        /// </summary>
        public DrawObject()
        {
            // The ID comes from the object's default hash code, so it is not guaranteed to be
            // unique; callers can replace it through UniqueID.
            uniqueID = GetHashCode();
            name = "";
            everyPagePrint = true;
            pageRepeatPrint = true;
            hasSetData = false;
            printID = "";
            idvm = "";
            idvmName = "";
            groupIndex = 0;
        }

        public bool IsSelected//设置和返回选择位
        {
            get
            {
                return isSelected;
            }
            // Each assignment, even of an unchanged value, is passed on to SelectChild, so
            // composite subclasses can pass the selection on to their parts.
            set
            {
                isSelected = value;
                SelectChild(isSelected);
            }
        }

        public Color BorderLineColor//设置和返回控件边框颜色
        {
            get
            {
                return borderLineColor;
            }
            set
            {
                borderLineColor = value;
            }
        }

        public int BorderLineWidth//设置和返回控件边框宽度
        {
            get
            {
                return borderLineWidth;
            }
            set
            {
                borderLineWidth = value;
            }
        }

        public bool EveryPagePrint//设置和返回是否每页需要打印
        {
            get
            {
                return everyPagePrint;
            }
            set
            {
                everyPagePrint = value;
            }
        }

        public bool PageRepeatPrint//设置和返回是否分页重复打印
        {
            get
            {
                return pageRepeatPrint;
            }
            set
            {
                pageRepeatPrint = value;
            }
        }

        /// <summary>
        /// Reads and writes the raw flag, while the HasSetData() method below can be overridden to
        /// report something else.
        /// </summary>
        public bool HasSetPrintData//设置和返回是否赋值
        {
            get
            {
                return hasSetData;
            }
            set
            {
                hasSetData = value;
            }
        }

        [Browsable(true)]  //该属性应显示在 Visual Studio 设计器中
        [TypeConverter(typeof(PrintIDConverter))]  //指定在调用转换方法时应使用的类型转换器  
        public string PrintID //设置和返回打印ID
        {
            get
            {
                return printID;
            }
            set
            {
                printID = value;
            }
        }

        public string IDVM//设置和返回地址
        {
            get
            {
                return idvm;
            }
            set
            {
                idvm = value;
            }
        }

        /// <summary>
        /// A count of 0 means DrawTracker draws nothing and a handle-based HitTest finds nothing;
        /// DrawTextRect reports 8.
        /// </summary>
        public virtual int HandleCount//获取控制块数量
        {
            get
            {
                return 0;
            }
        }

        public int UniqueID//设置和返回标识符
        {
            get
            {
                return uniqueID;
            }
            set
            {
                uniqueID = value;
            }
        }
        [Editor(typeof(NameEditor), typeof(UITypeEditor))]  //获取或设置UITypeEditor，选择或编辑属性的值。
        public string Name//设置和返回名称
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public bool IsPrint//设置和返回是否打印
        {
            get
            {
                return isPrint;
            }
            set
            {
                isPrint = value;
            }
        }
        
        public DashStyle BorderLineStyle
        {
            set
            {
                borderLineStyle = value;
            }
            get
            {
                return borderLineStyle;
            }
        }
        public virtual void Draw(Graphics g)
        {
            return;
        }
        public virtual void Print(Graphics g)
        {
            return;
        }

        public virtual void SetTextStyle(TextStyle style)
        {
        }

        public virtual TextStyle GetTextStyle()
        {
            return null;
        }

        public virtual void SetFont(LOGFONT logFont)
        {
        }

        public virtual LOGFONT GetFont()
        {
            return null;
        }

        public virtual void SelectChild(bool select)
        {
        }

        /// <summary>
        /// Copies only the properties listed below. Overrides copy their own fields and then call
        /// this method.
        /// </summary>
        public virtual void CopyAttribute(DrawObject dro)
        {
            this.BorderLineColor = dro.BorderLineColor;
            this.BorderLineStyle = dro.BorderLineStyle;
            this.BorderLineWidth = dro.BorderLineWidth;
            this.Name = dro.Name;
            this.IsPrint = dro.IsPrint;
            this.EveryPagePrint = dro.EveryPagePrint;
            this.IDVM = dro.IDVM;
            this.PageRepeatPrint = dro.PageRepeatPrint;
            this.PrintID = dro.PrintID;
            this.groupIndex = dro.GroupIndex;
        }
    

        /// <summary>
        /// Subclasses return handle positions in their own model units. GetHandleRectangle converts
        /// them to pixels, while GetHandlePhRectangle does not.
        /// </summary>
        public virtual Point GetHandle(int handleNumber)
        {
            return new Point(0, 0);
        }

        /// <summary>
        /// The value is ignored here; only the flag changes. DrawTextRect stores the value as its
        /// text.
        /// </summary>
        public virtual void SetData(string value)
        {
            hasSetData = true;//设置为true
        }

        /// <summary>
        /// The base version reports true whether or not SetData has run. DrawTextRect overrides it
        /// to return the flag.
        /// </summary>
        public virtual bool HasSetData()
        {
            return true;
        }

        public virtual void ClearSetData()
        {
            hasSetData = false;//设置为false
        }

        /// <summary>
        /// Converts the handle point to pixels and builds a 7x7 box centred on it. For a handle at
        /// pixel (100,50), the box spans 97..103 by 47..53.
        /// </summary>
        public virtual Rectangle GetHandleRectangle(int handleNumber)//获取编号为handleNumber的控制块矩形区域
        {
            Point point = GetHandle(handleNumber);
            return new Rectangle(
                UnitChange.MmToPixX(point.X) - 3,
                UnitChange.MmToPixY(point.Y) - 3, 7, 7);
        }

        /// <summary>
        /// No unit conversion, so this box stays in the same units as GetHandle. For a handle at
        /// (10,20), Contains matches x 8..10 and y 18..20, because Rectangle excludes its right and
        /// bottom edges.
        /// </summary>
        public virtual Rectangle GetHandlePhRectangle(int handleNumber)//获取编号为handleNumber的控制块矩形区域
        {
            Point point = GetHandle(handleNumber);
            return new Rectangle(point.X - 2, point.Y - 2, 3, 3);
        }

        /// <summary>
        /// Draws handles 1 to HandleCount in black, using the pixel boxes from GetHandleRectangle,
        /// and only while the object is selected.
        /// </summary>
        public virtual void DrawTracker(Graphics g)//画所有可能的控制块
        {
            if (IsSelected == false)
            {
                return;
            }
            SolidBrush brush = new SolidBrush(Color.Black);
            for (int i = 1; i <= HandleCount; i++)
            {
                g.FillRectangle(brush, GetHandleRectangle(i));
            }
            brush.Dispose();
        }
        /// <summary>
        /// The convention, as DrawTextRect implements it, is a handle number, 0 for the body, or -1
        /// for a miss; the base version always misses.
        /// </summary>
        public virtual int HitTest(Point point)//判断Pt点是否在控制块上
        {
            return -1;
        }
        protected virtual bool PointInObject(Point point)//pt点是否在矩形框内
        {
            return false;
        }
        public virtual Cursor GetHandleCursor(int handleNumber)//控制块的鼠标指针样式
        {
            return Cursors.Default;
        }
        public virtual bool IntersectsWith(Rectangle rectangle)//判断是否与矩形相交
        {
            return false;
        }
        public virtual bool Contains(Rectangle rectangle)//判断矩形是否在矩形区域内
        {
            return false;
        }

        public virtual void Move(int deltaX, int deltaY)
        {
        }
        
        public virtual void SetHeight(int height)
        {
        }
        public virtual void SetWidth(int width)
        {
        }

        public virtual void MoveHandleTo(Point point, int handleNumber)
        {
        }

        /// <summary>
        /// Writes to Trace with the invariant culture, so the output does not depend on the
        /// machine's locale.
        /// </summary>
        public virtual void Dump()
        {
            Trace.WriteLine(GetType().Name);
            Trace.WriteLine("Selected = " + isSelected.ToString(CultureInfo.InvariantCulture) + " ID = " + UniqueID.ToString(CultureInfo.InvariantCulture));
        }
        public virtual void Normalize()
        {
        }
        public virtual void Write(string docName)
        {}
        /// <summary>
        /// These extent methods all return 0 in the base class; DrawTextRect derives them from its
        /// rectangle.
        /// </summary>
        public virtual int LeftX()
        {
            return 0;
        }
        public virtual int TopY()
        {
            return 0;
        }
        public virtual int RightX()
        {
            return 0;
        }
        public virtual int BottomY()
        {
            return 0;
        }
        public virtual int Height()
        {
            return 0;
        }
        public virtual int Width()
        {
            return 0;
        }

        /// <summary>
        /// Not called by the base constructor, so each subclass must call it. Without it, isPrint
        /// stays false and the border width stays 0.
        /// </summary>
        protected void Initialize()
        {
            borderLineColor = System.Drawing.Color.Black;
            borderLineWidth = 1;
            borderLineStyle = DashStyle.Solid;
            isPrint = true;
        }

        /// <summary>
        /// Copies the shared state into the object being cloned. Selection is copied through the
        /// field, so SelectChild is not triggered on the copy.
        /// </summary>
        protected void FillDrawObjectFields(DrawObject drawObject, bool isSameUniqueID)
        {
            drawObject.isSelected = this.isSelected;
            drawObject.isPrint = this.isPrint;
            drawObject.borderLineColor = this.borderLineColor;
            drawObject.borderLineWidth = this.borderLineWidth;
            drawObject.borderLineStyle = this.borderLineStyle;
            drawObject.HasSetPrintData = this.HasSetPrintData;
            // Otherwise the copy keeps the hash-based ID from its own constructor.
            if (isSameUniqueID)
            {
                drawObject.UniqueID = this.UniqueID;
            }
            drawObject.Name = this.Name;
            drawObject.printID = this.printID;
            drawObject.scriptCode = this.scriptCode;
            drawObject.EveryPagePrint = EveryPagePrint;
            drawObject.PageRepeatPrint = PageRepeatPrint;
            drawObject.GroupIndex = GroupIndex;
        }
    }
}
