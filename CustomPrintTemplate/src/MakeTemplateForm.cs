/*
 * Runs one document window of the print-template editor, where the user lays out print objects on
 * a page-sized canvas and saves the result either as a template XML file or as a named business
 * object in the business-object XML files. The constructor reads paths from MainForm's static
 * settings, loads the print-ID file and the assistant-ID file into the static PrintID_GlobalVars
 * and IDVM_GlobalVars lists, and hosts a DrawArea inside pnlDraw. Property-grid edits enter
 * through RefreshPropertyValue: they go first to the DrawArea, then to the paper header, and every
 * size change ends in SetPageSize, which resizes the canvas, rulers and scroll bars together.
 * makeFormType decides which save path is allowed and which question is asked on close. The static
 * open-check events must have a handler attached before OpenTemplate or OpenBsObj runs, because
 * both invoke the delegates directly.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;
using GalviTor.TemplateConverter;
using GalviTor.IDManager;
using GalviTor.Common;
using Lyquidity.UtilityLibrary.Controls;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 用户新建标准模版界面
    /// </summary>
    public partial class MakeTemplateForm : Form
    {
        #region 变量定义

        /// <summary>  
        /// 打印模版工作区
        /// </summary>  
        private DrawArea drawArea;

        /// <summary>  
        /// 打印模版文档名称
        /// </summary>  
        private string docName;

        /// <summary>
        /// 打印模板头部信息
        /// </summary>
        private TplHeadInfo tplHeadInfo;

        /// <summary>
        /// 配置文件路径
        /// </summary>
        private string configFilePath;

        /// <summary>
        /// 众多头部业务对象文档名称
        /// </summary>
        private string[] headBsObjFileName;

        /// <summary>
        /// 众多体部业务对象文档名称
        /// </summary>
        private string[] bodyBsObjFileName;

        /// <summary>
        /// 众多尾部业务对象文档名称
        /// </summary>
        private string[] tailBsObjFileName;

        /// <summary>
        /// Handlers get a template file name and return true when that file is already open in some
        /// window; OpenTemplate then refuses to load it again unless told not to check.
        /// </summary>
        public delegate bool DelegateEventOpenTemplate(string name);

        /// <summary>
        /// Handlers get a business-object type name and its head, body or tail kind and return true
        /// when that object is already open; OpenBsObj then stops.
        /// </summary>
        public delegate bool DelegateEventOpenBsObj(string name, BsObjType bt);

        /// <summary>
        /// Static, so one subscription serves every MakeTemplateForm instance; when several
        /// handlers are attached, a direct call returns only the last handler's result.
        /// </summary>
        private static DelegateEventOpenTemplate openTemplateHandlers;

        private static DelegateEventOpenBsObj openBsObjHandlers;

        /// <summary>
        /// The add and remove accessors write straight into the static field, so a handler stays
        /// attached until it is removed explicitly, even after the form that used it has closed.
        /// </summary>
        public static event DelegateEventOpenTemplate EventOpenTemplate
        {
            add
            {
                openTemplateHandlers += value;
            }
            remove
            {
                openTemplateHandlers -= value;
            }
        }

        public static event DelegateEventOpenBsObj EventOpenBsObj
        {
            add
            {
                openBsObjHandlers += value;
            }
            remove
            {
                openBsObjHandlers -= value;
            }
        }

        /// <summary>
        /// 操作打印ID的管理类
        /// </summary>
        private List<PrintID> idList;

        /// <summary>
        /// IDVM文本列表
        /// </summary>
        private List<string> idvmList;

        /// <summary>
        /// 所有业务文件路径
        /// </summary>
        private string bsFilePath;

        /// <summary>
        /// 打印ID名称
        /// </summary>
        private string idFileName;

        /// <summary>
        /// IDVM名称
        /// </summary>
        private string idvmFileName;


        /// <summary>
        /// Shared by all instances and replaced by each constructor, so the most recently opened
        /// window's manager is the one every window, and the static property, works with.
        /// </summary>
        private static PrintIDManager printIDManager;

        public static PrintIDManager PrintIDManager
        {
            get { return printIDManager; }
            set { printIDManager = value; }
        }


        /// <summary>
        /// 首部，体部，尾部对象信息
        /// </summary>
        private BsObjInfo bsObjInfo;

        /// <summary>
        /// 用于保存到业务文件的对象
        /// </summary>
        private DrawBusinessObjs drawBsObj;

        /// <summary>
        /// 内容是否改变
        /// </summary>
        private bool isChanged;

        /// <summary>
        /// Template or BusinessObj: SaveTemplate and SaveAsTemplate accept only Template, the
        /// business-object saves accept only BusinessObj, and FormClosing chooses its prompt and
        /// its save call from it.
        /// </summary>
        private MakeFormType makeFormType;

        public static DrawLine DefaultLine;

        public static DrawTextRect DefaultEdit;

        public static DrawTextRect DefaultLabel;

        public static DrawTextRect DefaultTitle;

        public static DrawPicRect DefaultPicture;

        #endregion

        #region 公有属性
        /// <summary>
        /// 是否新建，可以确定新建时首次保存为任何文件名
        /// </summary>
        private bool isNew;

        /// <summary>
        /// When true, SaveTemplate asks for a target file instead of writing to docName; the
        /// private SaveTemplate sets it back to false after every write attempt, whether or not the
        /// write worked.
        /// </summary>
        public bool IsNewCreate
        {
            get { return isNew; }
            set { isNew = value; }
        }

        /// <summary>
        /// 打印区域中是否含有Table
        /// </summary>
        public bool HasTable
        {
            get
            {
                // Answered by the graphics list itself, so it reflects tables present on the
                // canvas right now, including ones pasted or inserted since the last save.
                return drawArea.GraphicsList.HasTable();
            }
        }

        /// <summary>
        /// 是否选中表格整体用于复制粘贴
        /// </summary>
        public bool SelectTableForCopy
        {
            get
            {
                return drawArea.SelectTableForCopy();
            }
        }

        #endregion


        #region 创建成员对象

        #region zoom是界面缩放级别或者说比率，宽高是模版大小

        /// <summary>
        /// zoom is a plain ratio (1 = 100%); width and height are pixel sizes and start as A4, 210
        /// x 297 mm converted to pixels, because InitDrawArea uses them before any SetPageSize call
        /// has run.
        /// </summary>
        private Single zoom = 1f;
        private int width = UnitChange.MmToPixX(210);
        private int height = UnitChange.MmToPixY(297);
        #endregion

        /// <summary>
        /// Kept for the lifetime of the form because SetIdvm and SetIdvsmByIdvs read them again
        /// each time the selection or its PrintID changes, not only once at load.
        /// </summary>
        private System.Xml.XmlDocument idvmXmlDoc = new System.Xml.XmlDocument();
        private System.Xml.XmlDocument idvsmXmlDoc = new System.Xml.XmlDocument();

        #endregion

        #region ""模版编辑 "类构造"
        public MakeTemplateForm()
        {
            // Must come first: InitDrawArea places the DrawArea inside pnlDraw, which
            // InitializeComponent creates.
            InitializeComponent();

            InitDrawArea();

            //垂直滚动条
            vScrollBar.SmallChange = 5;
            // With Maximum 100 and LargeChange 20 the highest Value reachable by dragging is 100 +
            // 1 - 20 = 81, the divisor the scroll handlers use to map Value onto ruler travel.
            vScrollBar.LargeChange = 20;
            vScrollBar.Minimum = 0;
            vScrollBar.Maximum = 100;
            vScrollBar.Value = 0;

            //鼠标滚轮时滚动
            this.MouseWheel += new MouseEventHandler(MakeTemplateForm_MouseWheel);

            //水平滚动条显示出来有问题，所以隐藏
            panelBottom.Visible = false;

            //水平滚动条
            hScrollBar.SmallChange = 5;
            hScrollBar.LargeChange = 20;
            hScrollBar.Minimum = 0;
            hScrollBar.Maximum = 100;
            hScrollBar.Value = 0;


            //垂直滚动条显示出来有问题，所以隐藏
            splitContainerRight.Visible = false;


            //是IDManager
            printIDManager = new GalviTor.IDManager.PrintIDManager();

            //表头drawTemplateHeadInfo
            tplHeadInfo = new GalviTor.TemplateManager.TplHeadInfo();
            // A new window starts as an unnamed A4 portrait template with serial printing;
            // CreateNewTemplate or OpenTemplate replace this header.
            tplHeadInfo.TemplateName = "";
            tplHeadInfo.Direction = GalviTor.TemplateManager.Direction.Vertical;
            tplHeadInfo.PaperType = PaperType.A4;
            tplHeadInfo.PrintType = GalviTor.TemplateManager.PrintType.Serial;
            tplHeadInfo.PaperSize = new Size(210, 297);

            // Index 0 is the system file and index 1 the user file: CreateNewTemplate reads only
            // index 0, saves write only index 1, and SaveBussinessObj refuses names found in index
            // 0.
            headBsObjFileName = new [] { "HeadBusinessObj.xml", "UserHeadBusinessObj.xml" };
            bodyBsObjFileName = new [] { "BodyBusinessObj.xml", "UserBodyBusinessObj.xml" };
            tailBsObjFileName = new [] { "TailBusinessObj.xml", "UserTailBusinessObj.xml" };

            // These MainForm values must be copied before LoadIDAndText and LoadAssistantID run,
            // because both build their file paths from them.
            this.configFilePath = MainForm.ConfigFilePath;
            this.bsFilePath = MainForm.BusinessObjPath;
            //外部配置文件IDDate
            this.idFileName = MainForm.IDFileName;
            //IDVM配置文件
            this.idvmFileName = MainForm.IDVMFileName;
            //设置标识ID信息
            SetIDNameForm.IdConFileName = configFilePath + "\\" + idFileName;
            // SetIDNameForm keeps these as statics, so every window overwrites the ID file and
            // root name that the dialog uses.
            SetIDNameForm.RootName = ResourceManager.GetString("PrintIDName");
            idList = new List<PrintID>();
            //list<string>中保存所有ID
            idvmList = new List<string>();
            //加载标识ID
            LoadIDAndText();
            //加载所有IDName[]
            LoadAssistantID();


            //定义类
            bsObjInfo = new BsObjInfo();
            // Starts clean; only outside callers set isChanged to true, and the successful save
            // paths set it back to false.
            isChanged = false;

            this.WindowState = FormWindowState.Maximized;
        }

        public void SetRulerTracking(bool value)
        {
            vRulerControl.MouseTrackingOn = value;
            hRulerControl.MouseTrackingOn = value;
        }

        /// <summary>
        /// 滚动鼠标滚轮的时候，垂直或者水平移动背景
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MakeTemplateForm_MouseWheel(object sender, MouseEventArgs e)
        {
            // The vertical bar wins whenever it is visible; the wheel scrolls horizontally only
            // when the page fits vertically but not horizontally.
            if (splitContainerRight.Visible)
            {
                ScrollBar_MouseWheel(vScrollBar, sender, e);
                return;
            }

            if (panelBottom.Visible)
            {
                ScrollBar_MouseWheel(hScrollBar, sender, e);
            }
        }

        private void ScrollBar_MouseWheel(ScrollBar scrBar, object sender, MouseEventArgs e)
        {
            // One wheel notch reports Delta 120, so each notch moves LargeChange units: Value 40
            // with Delta 120 gives 40 - 20 = 20, and Delta -240 gives 40 + 40 = 80.
            int newValue = (Int32)(scrBar.Value - scrBar.LargeChange * e.Delta / 120);
            if (newValue < 0)
            {
                scrBar.Value = 0;
                return;
            }

            // With the defaults, a result above 100 is set to 100 + 5 - 20 = 85, while a negative
            // result is set to 0.
            if (newValue > scrBar.Maximum)
            {
                scrBar.Value = scrBar.Maximum + scrBar.SmallChange - scrBar.LargeChange;
                return;
            }

            scrBar.Value = newValue;
        }

        /// <summary>
        /// 界面显示比例，就是"放大缩小"的比例
        /// </summary>
        public Single ZoomScale
        {
            set { zoom = value; }
            get { return zoom; }
        }


        /// <summary>  
        /// 在列表中处于最后选择的控件对象
        /// </summary>  
        public DrawObject LastSelected
        {
            get
            {
                // Null when nothing is selected; the ID, text and IDVM methods below check for
                // null before using it.
                return drawArea.GraphicsList.LastSelected;
            }
        }

        /// <summary>  
        /// 表头信息
        /// </summary>  
        public TplHeadInfo TplHeadInfo
        {
            get { return tplHeadInfo; }
            set { tplHeadInfo = value; }
        }

        /// <summary>  
        /// Gets or sets the name of the doc.文档名称
        /// </summary>  
        public string DocName
        {
            get { return docName; }
            set { docName = value; }
        }

        /// <summary>
        /// 操作业务信息
        /// </summary>
        public BsObjInfo BsObjInfo
        {
            get { return bsObjInfo; }
            set { bsObjInfo = value; }
        }

        /// <summary>
        /// 操作内容是否改变
        /// </summary>
        public bool IsChanged
        {
            get { return isChanged; }
            set { isChanged = value; }
        }

        //制作对象时是制作模版还是业务对象
        public MakeFormType MakeFormType
        {
            get { return makeFormType; }
            set { makeFormType = value; }
        }

        #endregion

        #region ID与AssistantID的初始化操作
        /// <summary>
        /// 加载ID文件，并同时取得对应的文本
        /// </summary>
        public void LoadIDAndText()
        {
            // Built from the folder and file name captured in the constructor or in
            // RefreshIDAndAssistantID.
            string IdConFileName = configFilePath + "\\" + idFileName;
            bool bLoad = printIDManager.LoadPrintId(IdConFileName);
            if (!bLoad)
            {
                // On failure idList and the global print-ID list keep their earlier contents.
                MessageBox.Show(ResourceManager.GetString("IDLoadFail"));
                return;
            }

            // The list from the manager replaces idList and is then copied into the static global
            // list by RefreshID.
            idList = printIDManager.GetIdList();

            RefreshID();
        }

        /// <summary>
        /// 加载辅助ID文件
        /// </summary>
        private void LoadAssistantID()
        {
            // A ConfigType value other than these three loads nothing and leaves the assistant-ID
            // lists as they were.
            switch (MainForm.ConfigType)
            {
                case ConfigType.GalviTor:
                    LoadGalviTorIDVM();
                    break;
                case ConfigType.Tpl3900:
                    Load3900IDVM();
                    SetIdvm();
                    break;
                case ConfigType.Tpl5500:
                    Load5500IDVSM();
                    SetIdvsmByIdvs();
                    break;
            }
        }

        /// <summary>
        /// 加载GalviTor IDVM配置
        /// </summary>
        private void LoadGalviTorIDVM()
        {
            // This configuration uses no assistant IDs: the shared list is set to null and the
            // local list emptied, so the property grid offers no IDVM choices.
            IDVM_GlobalVars.listOfIDVM = null;
            idvmList.Clear();
        }

        /// <summary>
        /// 加载3900 IDVM文件
        /// </summary>
        private void Load3900IDVM()
        {
            IDVM_GlobalVars.listOfIDVM = null;

            // A missing file only shows a message, so idvmXmlDoc keeps whatever it held before,
            // which on first load is an empty document.
            string assistantIDPath = configFilePath + "\\" + idvmFileName;
            if (!File.Exists(assistantIDPath))
            {
                MessageBox.Show(assistantIDPath + " " + ResourceManager.GetString("FileNotFound"));
                return;
            }

            try
            {
                // With no resolver, external references in the file such as a DTD are not fetched
                // while loading.
                idvmXmlDoc.XmlResolver = null;
                idvmXmlDoc.Load(assistantIDPath);
            }
            catch (System.Xml.XmlException e)
            {
                // Parse errors are only logged, so the user is not told that the IDVM file could
                // not be read.
                ExceptionLog.WriteToLogFile(e);
            }
        }

        /// <summary>
        /// 加载5500 IDVSM文件 
        /// </summary>
        private void Load5500IDVSM()
        {
            // Only the file is loaded here; SetIdvsmByIdvs picks the matching entries later, each
            // time a selection with an IDVS-type PrintID needs them.
            IDVM_GlobalVars.listOfIDVM = null;

            string assistantIDPath = configFilePath + "\\" + idvmFileName;
            if (!File.Exists(assistantIDPath))
            {
                MessageBox.Show(assistantIDPath + " " + ResourceManager.GetString("FileNotFound"));
                return;
            }

            try
            {
                idvsmXmlDoc.XmlResolver = null;
                idvsmXmlDoc.Load(assistantIDPath);
            }
            catch (System.Xml.XmlException e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }

        /// <summary>
        /// 根据传入的元素，设置对应的IDVM值
        /// </summary>
        private void SetIdvm()
        {
            // Builds the global IDVM list from the Comment attribute of each child of the root, in
            // document order: a root with three children gives a three-slot list.
            if (IDVM_GlobalVars.listOfIDVM != null)
            {
                IDVM_GlobalVars.Clear();
            }

            idvmList.Clear();

            XmlElement xe = idvmXmlDoc.DocumentElement;
            // An empty or unloaded document leaves the global list cleared or null and idvmList
            // empty.
            if (null == xe || !xe.HasChildNodes)
            {
                return;
            }

            // The root's children must all be elements, since foreach casts each child node to
            // XmlElement.
            foreach (XmlElement node in xe.ChildNodes)
            {
                idvmList.Add(node.GetAttribute("Comment"));
            }

            IDVM_GlobalVars.listOfIDVM = new string[idvmList.Count];
            IDVM_GlobalVars.Clear();

            for (int i = 0; i < idvmList.Count; i++)
            {
                IDVM_GlobalVars.SetItemValue(i, idvmList[i]);
            }
        }

        /// <summary>
        /// 根据传入的元素，设置对应的IDVSM值
        /// </summary>
        private void SetIdvsmByIdvs()
        {
            // Unlike SetIdvm, the list depends on the selected object: only a PrintID of IDVS type
            // gets choices, taken from that ID's own entry in the IDVSM file.
            if (IDVM_GlobalVars.listOfIDVM != null)
            {
                IDVM_GlobalVars.Clear();
            }

            idvmList.Clear();

            if (null == LastSelected)
            {
                return;
            }

            // Any other ID type returns with idvmList empty and the global list either cleared or
            // still null.
            if (IDType.IDVS != Tpl55Converter.GetIDType(LastSelected.PrintID))
            {
                return;
            }

            // Every element whose strID equals the selected PrintID adds the Comments of all its
            // children, so a duplicated strID adds its entries twice, in document order.
            XmlElement xe = idvsmXmlDoc.DocumentElement;
            foreach (XmlElement element in xe.ChildNodes)
            {
                if (element.GetAttribute("strID") == LastSelected.PrintID && element.HasChildNodes)
                {
                    foreach (XmlElement child in element.ChildNodes)
                    {
                        idvmList.Add(child.GetAttribute("Comment"));
                    }
                }
            }

            // A fresh array sized to the collected count; with no match it has zero slots.
            IDVM_GlobalVars.listOfIDVM = new string[idvmList.Count];
            IDVM_GlobalVars.Clear();

            for (int i = 0; i < idvmList.Count; i++)
            {
                IDVM_GlobalVars.SetItemValue(i, idvmList[i]);
            }
        }

        /// <summary>
        /// 设置配置文件和辅助
        /// </summary>
        public void RefreshIDAndAssistantID()
        {
            // Only the file names are re-read from MainForm; configFilePath stays the folder
            // captured at construction.
            idFileName = MainForm.IDFileName;
            idvmFileName = MainForm.IDVMFileName;

            SetIDNameForm.IdConFileName = configFilePath + "\\" + idFileName;
            SetIDNameForm.RootName = ResourceManager.GetString("PrintIDName");

            LoadIDAndText();
            LoadAssistantID();
        }

        /// <summary>
        /// 将list中的对象,加入
        /// </summary>
        private void RefreshID()
        {
            // A null list, for example from a dialog that returned no selection, leaves the global
            // print-ID list untouched.
            if (idList == null)
            {
                return;
            }

            // The global array is sized to idList, then each strId is passed to SetItemValue with
            // its index, in list order.
            PrintID_GlobalVars.listOfPrintID = new string[idList.Count];

            PrintID_GlobalVars.Clear();

            for (int i = 0; i < idList.Count; i++)
            {
                PrintID_GlobalVars.SetItemValue(i, idList[i].strId);
            }
        }
        #endregion

        #region 对象属性中PrintID与Name的联动

        /// <summary>
        /// 更换ID相关操作
        /// </summary>
        private void ChangeRelatedID()
        {
            // Called only after a null check on LastSelected, which the Tpl5500 branch relies on
            // when it reads LastSelected.PrintID.
            switch (MainForm.ConfigType)
            {
                case ConfigType.GalviTor:
                    LoadGalviTorIDVM();
                    break;
                case ConfigType.Tpl3900:
                    SetIdvm();
                    break;
                case ConfigType.Tpl5500:
                    SetIdvsmByIdvs();
                    // When the new PrintID is not IDVS, a stale IDVM value on the object is
                    // blanked so it cannot point into another ID's value list.
                    if (IDType.IDVS != Tpl55Converter.GetIDType(LastSelected.PrintID))
                    {
                        LastSelected.IDVM = "";
                        idvmList.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// 根据打印ID修改打印文本
        /// </summary>
        /// <param name="strId">PrintID值</param>
        public void ChangeTextByStrId(string strId)
        {
            if (null == LastSelected)
            {
                return;
            }

            // A text with no match in the manager gives an empty Name, not the previous one.
            string textStrId = printIDManager.GetTextStrId(strId);
            if (textStrId != null)
            {
                LastSelected.Name = textStrId;
            }
            else
            {
                LastSelected.Name = "";
            }

            // Keeps the assistant-ID choices in step with the new ID; Name and PrintID are set
            // directly on the object, so this does not loop back into RefreshRelatedProperty.
            ChangeRelatedID();
        }

        /// <summary>
        /// 根据打印文本,修改对应的打印ID
        /// </summary>
        /// <param name="text">打印文本</param>
        public void ChangeStrIdByText(string text)
        {
            if (null == LastSelected)
            {
                return;
            }

            // An unknown text clears PrintID, which in ChangeRelatedID also clears IDVM under the
            // Tpl5500 configuration.
            string strID = printIDManager.GetStrIdByText(text);
            if (strID != null)
            {
                LastSelected.PrintID = strID;
            }
            else
            {
                LastSelected.PrintID = "";
            }
            
            ChangeRelatedID();
        }

        #endregion

        #region 根据打印对象的Type修改文本
        /// <summary>
        /// 根据打印对象的Type修改文本
        /// </summary>
        /// <param name="str">打印对象Type文本</param>
        public void ChangeTextByType(string str)
        {
            if (null == LastSelected)
            {
                return;
            }

            // The matching is exact and case-sensitive, and the spelling "Lable" is used as
            // written; any other type string leaves the text unchanged.
            switch (str)
            {
                case "Lable":
                    (LastSelected as DrawTextRect).Text = "Lable";
                    break;
                case "Edit":
                    (LastSelected as DrawTextRect).Text = "Edit";
                    break;
                case "Title":
                    (LastSelected as DrawTextRect).Text = "Title";
                    break;
            }
        }
        #endregion

        #region 更新打印类型
        /// <summary>
        /// 更新打印类型，当打印宽度改变的时候
        /// </summary>
        /// <param name="width">宽度值</param>
        public void ChangePaperTypeByWidth(int width)
        {
            // Keeps the stored height and re-derives the paper type: width 297 with stored height
            // 297 matches nothing and gives CUSTOM.
            Size size = new Size();
            size.Width = width;
            size.Height = tplHeadInfo.PaperSize.Height;

            ChangePaperTypeBySize(size);
            SetPageSize(size.Width, size.Height);
        }

        /// <summary>
        /// 更新打印类型，当打印高度改变的时候
        /// </summary>
        /// <param name="height">高度值</param>
        public void ChangePaperTypeByHeight(int height)
        {
            Size size = new Size();
            size.Width = tplHeadInfo.PaperSize.Width;
            size.Height = height;

            ChangePaperTypeBySize(size);
            SetPageSize(size.Width, size.Height);
        }

        /// <summary>
        /// 更新打印类型，当打印尺寸改变的时候
        /// </summary>
        /// <param name="size">尺寸</param>
        public void ChangePaperTypeBySize(Size size)
        {
            // Sets only PaperType and the canvas size; tplHeadInfo.PaperSize is not written here.
            if (tplHeadInfo == null)
            {
                return;
            }

            tplHeadInfo.PaperType = GetPaperTypeBySize(size);
            SetPageSize(size.Width, size.Height);
        }

        /// <summary>
        /// 通过打印尺寸来得到打印类型
        /// </summary>
        /// <param name="size">打印尺寸</param>
        /// <returns>打印类型</returns>
        public static PaperType GetPaperTypeBySize(Size size)
        {
            // Only exact millimetre matches count, and most sizes are listed portrait, so a
            // landscape A4 of 297 x 210 returns CUSTOM; A4_Half (210 x 148) and S_220_139 are
            // listed wider than tall.
            if (297 == size.Width && 420 == size.Height)
            {
                return PaperType.A3;
            }
            else if (210 == size.Width && 297 == size.Height)
            {
                return PaperType.A4;
            }
            else if (210 == size.Width && 148 == size.Height)
            {
                return PaperType.A4_Half;
            }
            else if (148 == size.Width && 210 == size.Height)
            {
                return PaperType.A5;
            }
            else if (257 == size.Width && 364 == size.Height)// B5 
            {
                return PaperType.B4;
            }
            else if (182 == size.Width && 257 == size.Height)// B5V
            {
                return PaperType.B5;
            }
            else if (128 == size.Width && 182 == size.Height)// B6V
            {
                return PaperType.B6;
            }
            else if (220 == size.Width && 139 == size.Height)// B6
            {
                return PaperType.S_220_139;
            }
            else
            {
                return PaperType.CUSTOM;
            }
        }

        /// <summary>
        /// 根据打印尺寸来得到打印方向值
        /// </summary>
        /// <param name="size">打印尺寸</param>
        public void ChangePaperDirectionBySize(Size size)
        {
            // Direction is read from the shape of the given size, with the rule reversed for the
            // two paper types whose listed size is wider than tall.
            if (tplHeadInfo == null)
            {
                return;
            }

            // For these types a wide sheet counts as Vertical: 210 x 148 gives Vertical, 148 x 210
            // gives Horizontal.
            if (tplHeadInfo.PaperType == PaperType.S_220_139 || tplHeadInfo.PaperType == PaperType.A4_Half)
            {
                if (size.Width > size.Height)
                {
                    tplHeadInfo.Direction = Direction.Vertical;
                }
                else
                {
                    tplHeadInfo.Direction = Direction.Horizontal;
                }
            }
            else
            {
                // For every other type, wider than tall is Horizontal: 297 x 210 gives Horizontal.
                if (size.Width > size.Height)
                {
                    tplHeadInfo.Direction = Direction.Horizontal;
                }
                else
                {
                    tplHeadInfo.Direction = Direction.Vertical;
                }
            }
        }

        /// <summary>
        /// 根据打印方向值来得到打印尺寸.解决用户更改方向时页面问题
        /// </summary>
        /// <param name="dir">打印方向值</param>
        public void ChangePaperSizeByDirection(Direction dir)
        {
            if (tplHeadInfo == null)
            {
                return;
            }

            // The new direction is stored first; the size is then turned to match it according to
            // the paper type.
            tplHeadInfo.Direction = dir;
            Size size = new Size(tplHeadInfo.PaperSize.Width, tplHeadInfo.PaperSize.Height);
            // A PaperType not listed keeps its current size unchanged.
            switch (tplHeadInfo.PaperType)
            {
                case PaperType.A4_Half:
                case PaperType.S_220_139:
                    size = SpecialSizeForDir(dir);
                    break;
                case PaperType.CUSTOM:
                    size = CustomSizeForDir();
                    break;
                case PaperType.A3:
                case PaperType.A4:
                case PaperType.A5:
                case PaperType.B4:
                case PaperType.B5:
                case PaperType.B6:
                    size = NormalPaperSizeForDir(dir);
                    break;
            }

            // The canvas is resized before the header is updated, so the header size always equals
            // the last size drawn.
            SetPageSize(size.Width, size.Height);
            tplHeadInfo.PaperSize = size;
        }

        /// <summary>
        /// Swaps width and height whatever the direction, so 100 x 200 becomes 200 x 100, and a
        /// second call with the same direction swaps it back again.
        /// </summary>
        private Size CustomSizeForDir()
        {
            Size customSize = tplHeadInfo.PaperSize;
            return new Size(customSize.Height, tplHeadInfo.PaperSize.Width);
        }

        /// <summary>
        /// Swaps only when the sheet disagrees with the direction: A4 210 x 297 with Horizontal
        /// becomes 297 x 210, and is left as it is with Vertical.
        /// </summary>
        private Size NormalPaperSizeForDir(Direction dir)
        {
            Size size = new Size(tplHeadInfo.PaperSize.Width, tplHeadInfo.PaperSize.Height);
            switch (dir)
            {
                case Direction.Horizontal:
                    if (tplHeadInfo.PaperSize.Width < tplHeadInfo.PaperSize.Height)
                    {
                        size = new Size(tplHeadInfo.PaperSize.Height, tplHeadInfo.PaperSize.Width);
                    }
                    break;
                case Direction.Vertical:
                    if (tplHeadInfo.PaperSize.Width > tplHeadInfo.PaperSize.Height)
                    {
                        size = new Size(tplHeadInfo.PaperSize.Height, tplHeadInfo.PaperSize.Width);
                    }
                    break;
            }

            return size;
        }

        /// <summary>
        /// The inverse rule for wide-listed sheets: A4_Half 210 x 148 with Horizontal becomes 148 x
        /// 210, and with Vertical stays 210 x 148.
        /// </summary>
        private Size SpecialSizeForDir(Direction dir)
        {
            Size size = new Size(tplHeadInfo.PaperSize.Width, tplHeadInfo.PaperSize.Height); ;
            switch (dir)
            {
                case Direction.Horizontal:
                    if (tplHeadInfo.PaperSize.Width > tplHeadInfo.PaperSize.Height)
                    {
                        size = new Size(tplHeadInfo.PaperSize.Height, tplHeadInfo.PaperSize.Width);
                    }
                    break;
                case Direction.Vertical:
                    if (tplHeadInfo.PaperSize.Width < tplHeadInfo.PaperSize.Height)
                    {
                        size = new Size(tplHeadInfo.PaperSize.Height, tplHeadInfo.PaperSize.Width);
                    }
                    break;
            }

            return size;
        }
        #endregion

        /// <summary>
        /// 根据打印类型来得到打印尺寸
        /// </summary>
        /// <param name="type">打印类型</param>
        public void ChangePaperSizeByType(PaperType type)
        {
            // Sets the type, resizes the canvas to its listed size, stores that size, then derives
            // the direction; A4_Half gives 210 x 148 and so Vertical.
            tplHeadInfo.PaperType = type;

            Size size = new Size();
            size = GetSizeByPaperType(type);

            SetPageSize(size.Width, size.Height);
            //记录在配置头信息里
            tplHeadInfo.PaperSize = size;

            //设置打印方向
            //！！！这里需要注意B6的方向比较特别
            ChangePaperDirectionBySize(size);
        }

        /// <summary>
        /// 通过打印类型得到打印尺寸
        /// </summary>
        /// <param name="type">打印类型</param>
        /// <returns>对应的大小值</returns>
        public static Size GetSizeByPaperType(PaperType type)
        {
            // Sizes are in millimetres; CUSTOM falls back to the A4 size, and an unlisted type
            // returns 0 x 0.
            Size size = new Size();
            switch (type)
            {
                case PaperType.A3:
                    size.Width = 297;
                    size.Height = 420;
                    break;
                case PaperType.A4:
                    size.Width = 210;
                    size.Height = 297;
                    break;
                case PaperType.A4_Half:
                    size.Width = 210;
                    size.Height = 148;
                    break;
                case PaperType.A5:
                    size.Width = 148;
                    size.Height = 210;
                    break;
                case PaperType.B4:
                    size.Width = 257;
                    size.Height = 364;
                    break;
                case PaperType.B5:
                    size.Width = 182;
                    size.Height = 257;
                    break;
                case PaperType.B6:
                    size.Width = 128;
                    size.Height = 182;
                    break;
                case PaperType.S_220_139:
                    size.Width = 220;
                    size.Height = 139;
                    break;
                case PaperType.CUSTOM:
                    size.Width = 210;
                    size.Height = 297;
                    break;
            }

            return size;
        }

        /// <summary>
        /// 配置标识ID
        /// </summary>
        public void SetID()
        {
            // The dialog edits the same ID file that LoadIDAndText reads, built from the
            // constructor's folder and the current ID file name.
            IdSetViewForm frmIdCollectControl = new IdSetViewForm();
            frmIdCollectControl.IdConFileName = configFilePath + "\\" + idFileName;
            frmIdCollectControl.RootName = "打印标识ID";

            //显示对话框
            try
            {
                frmIdCollectControl.ShowDialog();
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }

            // The selection is taken even when the dialog threw and the error was only logged.
            idList = frmIdCollectControl.SelectedIdList;

            //刷新"公用"ComboBox
            RefreshID();
        }

        #region 刷新属性栏上的属性值
        /// <summary>
        /// 刷新属性栏上的值
        /// </summary>
        public void RefreshPropertyValue(PropertyValueChangedEventArgs e, string propertyFile)
        {
            // The grid's label, possibly a translated display name, is mapped back to a property
            // name; an empty or null result ignores the change.
            string changeLabel = GetPropNameByViewName(e.ChangedItem, propertyFile);
            if (null == changeLabel || changeLabel.Length == 0)
            {
                return;
            }

            // Value and OldValue are captured first, because the related-property step may need
            // the old value to roll the change back.
            object changeValue = e.ChangedItem.Value;
            object oldValue = e.OldValue;

            //调用绘图区域的改变属性方法
            drawArea.ChangeSelectObjProperty(changeLabel, changeValue, e.OldValue);

            //根据改变值修改相关的值未来防改变单一属性后属性不一致
            RefreshRelatedProperty(changeLabel, changeValue, oldValue);

            // Closes any in-place text editor that DrawArea still has open, so it does not show a
            // value from before the change.
            drawArea.RemoveTextBox();
        }

        /// <summary>
        /// 根据显示文字得到程序中属性字符串
        /// </summary>
        /// <param name="changeItem"></param>
        /// <param name="propertyFile"></param>
        /// <returns></returns>
        private static string GetPropNameByViewName(GridItem changeItem, string propertyFile)
        {
            // The property file is parsed again on every change; with no file, or no element for
            // the label, the label itself is used as the property name.
            string changeLabel = null;
            if (File.Exists(propertyFile))
            {
                PropertyNameParse p = new PropertyNameParse(propertyFile);
                PropertyElement pElement = p.GetPropertyElementByLanName(changeItem.Label);
                if (null == pElement)
                {
                    changeLabel = changeItem.Label;
                }
                else
                {
                    changeLabel = pElement.PropertyName;
                }
            }
            else
            {
                changeLabel = changeItem.Label;
            }

            return changeLabel;
        }

        /// <summary>
        /// 根据已经改变的属性，更新其它属性
        /// </summary>
        /// <param name="changeLabel">改变的属性名</param>
        /// <param name="changeValue">改变的属性值</param>
        private void RefreshRelatedProperty(string changeLabel, object changeValue, object oldValue)
        {
            string name;
            string id;
            PaperType paperType;
            Size size;
            int width;
            int height;
            string drawType;
            Direction dir;

            // Only the labels listed here have follow-up effects; every other property stops after
            // the DrawArea update.
            switch (changeLabel)
            {
                case "Name":
                    // Name and PrintID are kept paired through printIDManager: a new Name looks up
                    // its ID, and a new PrintID looks up its text.
                    name = changeValue.ToString();
                    ChangeStrIdByText(name);
                    break;
                case "PrintID":
                    id = changeValue.ToString();
                    ChangeTextByStrId(id);
                    break;
                case "PaperType":
                    ((MainForm)this.MdiParent).ZoomText = "100%";
                    // Size and direction are captured before the change, so a rollback can rebuild
                    // the earlier paper.
                    paperType = (PaperType)changeValue;
                    size = tplHeadInfo.PaperSize;
                    dir = tplHeadInfo.Direction;
                    ChangePaperSizeByType(paperType);
                    // If the new paper leaves any object outside the page, the old paper is
                    // applied again. IsOutOffRange has already shown its message by that point.
                    // Mono's PropertyGrid passes the new value as the old one: the old type is read
                    // from the size and direction kept above (a type's listed size is its vertical one).
                    if (IsOutOffRange())
                    {
                        // Example: a Horizontal A4 kept as 297 x 210 is turned to 210 x 297 for
                        // the lookup, giving A4 again, while size and direction are restored as
                        // stored.
                        tplHeadInfo.PaperType = GetPaperTypeBySize(dir == Direction.Vertical ? size : new Size(size.Height, size.Width));
                        tplHeadInfo.PaperSize = size;
                        tplHeadInfo.Direction = dir;
                        SetPageSize(size.Width, size.Height);
                    }
                    break;
                case "PaperSize":
                    // A rejected size is undone by applying the grid's old value the same way.
                    size = (Size)changeValue;
                    ChangePaperTypeBySize(size);
                    if (IsOutOffRange())
                    {
                        ChangePaperTypeBySize((Size)oldValue);
                    }
                    break;
                case "Width":
                    // The value arrives as an object and is converted through its string form; the
                    // rollback casts OldValue straight to int, so OldValue has to hold a boxed
                    // int.
                    width = Convert.ToInt32(changeValue.ToString());
                    ChangePaperTypeByWidth(width);
                    if (IsOutOffRange())
                    {
                        ChangePaperTypeByWidth((int)oldValue);
                    }
                    break;
                case "Height":
                    height = Convert.ToInt32(changeValue.ToString());
                    ChangePaperTypeByHeight(height);
                    if (IsOutOffRange())
                    {
                        ChangePaperTypeByHeight((int)oldValue);
                    }
                    break;
                case "Type":
                    drawType = changeValue.ToString();
                    ChangeTextByType(drawType);
                    break;
                case "Direction":
                    dir = (Direction)changeValue;
                    // ChangePaperSizeByDirection turns the sheet, and applying the opposite
                    // direction turns it back when objects no longer fit.
                    ChangePaperSizeByDirection(dir);
                    if (IsOutOffRange())
                    {
                        // Mono's PropertyGrid passes the new value as the old one: the old direction is the other.
                        ChangePaperSizeByDirection(dir == Direction.Horizontal ? Direction.Vertical : Direction.Horizontal);
                    }
                    break;
                case "IdvmName":
                    // Without an assistant-ID manager the IDVM code is left as it is; otherwise
                    // the chosen comment is turned back into its ID code on the selected object.
                    if (null == MainForm.AssistantIdManager)
                    {
                        return;
                    }
                    LastSelected.IDVM = MainForm.AssistantIdManager.GetStrIDByComment(LastSelected.IdvmName);
                    break;
                default:
                    return;
            }
        }
        #endregion

        #region 打印业务的处理

        /// <summary>
        /// For Head the DrawArea gets bsFilePath + "\\HeadBusinessObj.xml" and bsFilePath +
        /// "\\UserHeadBusinessObj.xml", in that order; an unknown type returns false.
        /// </summary>
        public bool AddNewBsObj(BsObjType bt)
        {
            //得到头体尾类型,添加的时候可能用到
            string[] tails = null;

            switch (bt)
            {
                case BsObjType.Head:
                    tails = new string[headBsObjFileName.Length];
                    tails = headBsObjFileName;
                    break;
                case BsObjType.Body:
                    tails = new string[bodyBsObjFileName.Length];
                    tails = bodyBsObjFileName;
                    break;
                case BsObjType.Tail:
                    tails = new string[tailBsObjFileName.Length];
                    tails = tailBsObjFileName;
                    break;
            }

            if (null == tails)
            {
                return false;
            }

            //合并文件夹和文件名
            string[] fileNames = new string[tails.Length];
            for (int i = 0; i < tails.Length; i++)
            {
                fileNames[i] = bsFilePath + "\\" + tails[i];
            }

            // The current paper type is passed along with the files.
            return drawArea.AddNewBsObj(fileNames, tplHeadInfo.PaperType);
        }

        /// <summary>
        /// 打开业务对象
        /// </summary>
        /// <returns>True--&gt;成功;False--&gt;不成功</returns>
        public bool OpenBsObj()
        {
            // Set once a business object is loaded; it is also the return value.
            bool isBreak = false;

            BsObjOpenInfoForm bsObjOpenInfoForm = new BsObjOpenInfoForm();

            // Slots 0, 1 and 2 hold the head, body and tail file pairs, each in system-then-user
            // order.
            bsObjOpenInfoForm.FileNameSet[0] = GetFilePathsByBsType(BsObjType.Head);
            bsObjOpenInfoForm.FileNameSet[1] = GetFilePathsByBsType(BsObjType.Body);
            bsObjOpenInfoForm.FileNameSet[2] = GetFilePathsByBsType(BsObjType.Tail);

            if (DialogResult.OK != bsObjOpenInfoForm.ShowDialog())
            {
                return false;
            }

            // At least one handler must be attached; a true answer means the object is already
            // open elsewhere.
            if (openBsObjHandlers(bsObjOpenInfoForm.TypeName, bsObjOpenInfoForm.BsObjType))
            {
                MessageBox.Show(ResourceManager.GetString("BusinessOpened"));
                return false;
            }

            bsObjInfo.BsType = bsObjOpenInfoForm.BsObjType;
            // Files are tried in the dialog's order and the first one that yields the named object
            // wins; its object becomes drawBsObj, which SaveBussinessObj later writes back.
            foreach (string fileName in bsObjOpenInfoForm.FileNames)
            {
                DrawBusinessObjs drawBsObjs = TemplateReader.ReadDrawBusinessObjs(fileName, bsObjOpenInfoForm.TypeName, bsObjOpenInfoForm.PaperType);
                if (null != drawBsObjs)
                {
                    bsObjInfo.Name = drawBsObjs.TypeName;
                    bsObjInfo.Paper = drawBsObjs.Paper;
                    this.Text = drawBsObjs.TypeName;
                    //用于保存修改后的业务对象
                    drawBsObj = drawBsObjs;
                    drawArea.AddNewBsObj(drawBsObjs);
                    isBreak = true;
                    break;
                }
            }

            if (!isBreak)
            {
                MessageBox.Show(ResourceManager.GetString("BusinessNotFound"));
            }

            return isBreak;
        }

        #endregion

        #region 打印模版的处理
        /// <summary>
        /// 打开打印模板
        /// </summary>
        /// <returns>True--&gt;成功;False--&gt;不成功</returns>
        public bool OpenTemplate()
        {
            // The dialog's file is checked again before loading, and the overload taking a file
            // name does the real work with the open check on.
            bool result = true;

            OpenFileDialog templateDlg = new OpenFileDialog();
            templateDlg.Filter = @"xml files (*.xml)|*.xml|All files (*.*)|*.*";
            if (DialogResult.OK != templateDlg.ShowDialog())
            {
                return false;
            }

            FileInfo fi = new FileInfo(templateDlg.FileName);
            if (fi.Exists)
            {
                result = OpenTemplate(templateDlg.FileName);
            }
            else
            {
                MessageBox.Show(ResourceManager.GetString("FileNotFound"));
                result = false;
            }

            return result;
        }

        /// <summary>
        /// 打开指定文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>True--&gt;成功;False--&gt;不成功</returns>
        public bool OpenTemplate(string fileName)
        {
            return OpenTemplate(fileName, true);
        }

        /// <summary>
        /// 打开指定文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="checkOpen">True则检查</param>
        /// <returns>True--&gt;成功;False--&gt;不成功</returns>
        public bool OpenTemplate(string fileName, bool checkOpen)
        {
            // Clears business-object state and switches to template mode before the file is
            // checked, so even a failed open leaves the form in template mode.
            bsObjInfo = null;
            drawBsObj = null;
            makeFormType = MakeFormType.Template;

            bool success = true;

            FileInfo fi = new FileInfo(fileName);

            if (fi.Exists)
            {
                // Handlers are invoked directly, so one must be attached; with checkOpen false, a
                // file reported as open is loaded anyway.
                if (true == openTemplateHandlers(fileName))
                {
                    if (checkOpen)
                    {
                        return false;
                    }
                }

                // docName is set before parsing, so after a format error it already names the
                // rejected file.
                docName = fileName;

                //读取打印模版文件
                TemplateReader mark = new TemplateReader();
                // Read must run before ReadTemplateInfo, which takes the header from the same
                // reader.
                ArrayList arp = mark.Read(fileName);

                //读取模板头部信息
                TplHeadInfo = mark.ReadTemplateInfo();
                if (null == TplHeadInfo)
                {
                    MessageBox.Show(ResourceManager.GetString("FileFormatError"));
                    return false;
                }

                //设置表头大小
                Size size = tplHeadInfo.PaperSize;
                // Sets the page at full size, then PageZoom rescales it to the current zoom.
                SetPageSize(size.Width, size.Height);
                //按当前缩放比例显示
                PageZoom(zoom);

                //将读取出的业务对象或者打印对象控件保存到相应链表
                foreach (object obj in arp)
                {
                    //是业务对象
                    if (obj is DrawBusinessObjs)
                    {
                        DrawBusinessObjs dbsobj = obj as DrawBusinessObjs;
                        if (dbsobj != null)
                        {
                            drawArea.BsObjList.Add(dbsobj);
                            drawArea.GraphicsList.Append(dbsobj);
                        }
                    }
                    else if (obj is DrawTableProperty)
                    {
                        DrawTableProperty tab = obj as DrawTableProperty;
                        if (tab != null)
                        {
                            drawArea.GraphicsList.Append(tab);
                            drawArea.TableList.Add(tab);
                        }
                    }
                    else
                    {
                        drawArea.GraphicsList.Append(obj as DrawObject);
                    }
                }

                //重画打印区域
                drawArea.Refresh();
            }
            else
            {
                success = false;
                MessageBox.Show(fileName + " " + ResourceManager.GetString("FileNotFound"));
            }

            return success;
        }

        /// <summary>
        /// 保存打印模板
        /// </summary>
        public bool SaveTemplate()
        {
            // True unless a check, the dialog or the write below fails.
            bool success = true;

            if (makeFormType != MakeFormType.Template)
            {
                MessageBox.Show(ResourceManager.GetString("BusinessSave"));//"业务对象不能以模版方式保存"
                return false;
            }

            if (null == tplHeadInfo)
            {
                return false;
            }

            if (null == drawArea)
            {
                return false;
            }

            // A new template needs a name and a target file, chosen in a dialog that starts at
            // DocName.
            if (IsNewCreate)
            {
                if (string.IsNullOrEmpty(tplHeadInfo.TemplateName))
                {
                    MessageBox.Show(ResourceManager.GetString("InputTemplataName"));
                    return false;
                }

                //设置保存路径，对非新建的文件而言，直接保存，不存在此问题。
                SaveFileDialog saveDlg = new SaveFileDialog();
                saveDlg.Filter = @"xml files (*.xml)|*.xml|All files (*.*)|*.*";
                saveDlg.FileName = DocName;
                // Cancelling the dialog returns false and keeps docName and the changed state.
                if (DialogResult.OK == saveDlg.ShowDialog())
                {
                    docName = saveDlg.FileName;

                    //保存打印模板文件
                    success = SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList, docName, tplHeadInfo);
                }
                else
                {
                    success = false;
                }
            }
            else
            {
                // A document name with no directory is saved under the startup folder, using the
                // template name plus ".xml". (Paths chosen in the file dialogs under Mono use '/'.)
                if (!docName.Contains("\\") && !docName.Contains("/"))
                {
                    string fileName = Application.StartupPath + "\\" + tplHeadInfo.TemplateName;
                    docName = fileName + ".xml";
                }

                //保存打印模板文件
                success = SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList, docName, tplHeadInfo);
            }

            return success;
        }

        /// <summary>
        /// 另存打印模板
        /// </summary>
        /// <returns>True--&gt;成功;False--&gt;不成功</returns>
        public bool SaveAsTemplate()
        {
            // Only templates can be saved this way; the target is always picked in a dialog.
            bool success = true;

            if (makeFormType != MakeFormType.Template)
            {
                MessageBox.Show(ResourceManager.GetString("BusinessSave"));
                return false;
            }

            if (null == drawArea)
            {
                return false;
            }

            //设置保存路径
            SaveFileDialog saveDlg = new SaveFileDialog();
            saveDlg.Filter = @"xml files (*.xml)|*.xml|All files (*.*)|*.*";
            if (DialogResult.OK != saveDlg.ShowDialog())
            {
                return false;
            }

            //如果要保存文件不存在
            FileInfo fi = new FileInfo(saveDlg.FileName);
            // A new target file is written, then loaded back into the canvas.
            if (!fi.Exists)
            {
                if (!SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList, saveDlg.FileName, tplHeadInfo))
                {
                    return false;
                }

                // Clearing all three lists first stops OpenTemplate from appending the reloaded
                // objects on top of the current ones.
                drawArea.GraphicsList.Clear();
                drawArea.BsObjList.ObjList.Clear();
                drawArea.TableList.Clear();
                OpenTemplate(saveDlg.FileName);

                docName = saveDlg.FileName;
            }
            else//如果文件已经存在
            {
                //提示信息
                DialogResult myResult = MessageBox.Show(ResourceManager.GetString("OverrideOrNot"), docName + " " + ResourceManager.GetString("FileExist"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                //如果放弃重写指定的文件
                if (DialogResult.OK != myResult)
                {
                    // The overwrite question defaults to its second button, so pressing Enter does
                    // not overwrite.
                    return false;
                }

                //如果文件不是只读
                if (!fi.IsReadOnly)
                {
                    //保存打印模板
                    if (!SaveTemplate(drawArea.BsObjList, drawArea.GraphicsList, saveDlg.FileName, tplHeadInfo))
                    {
                        return false;
                    }

                    // The same reload as for a new file: the canvas is rebuilt from what was just
                    // written.
                    drawArea.GraphicsList.Clear();
                    drawArea.BsObjList.ObjList.Clear();
                    drawArea.TableList.Clear();

                    OpenTemplate(saveDlg.FileName);

                    docName = saveDlg.FileName;
                    //保存的文件名,方便以后更新文件
                }
                else
                {
                    // A read-only target is not written and the method returns false.
                    MessageBox.Show(ResourceManager.GetString("FileReadOnly"));
                    success = false;
                }
            }

            return success;
        }

        /// <summary>
        /// 设置缩放比
        /// </summary>
        /// <param name="zoom">缩放比</param>
        private void PageZoom(Single zoom)
        {
            // Works in millimetres before SetPageSize converts them: width 210 at zoom 0.75 gives
            // 210 * 75 / 100 = 157 in integer arithmetic, and 297 at 1.25 gives 371.
            if (null == tplHeadInfo)
            {
                return;
            }

            Size size = tplHeadInfo.PaperSize;
            SetPageSize((int)(size.Width * Convert.ToInt32(100 * zoom) / 100), (int)(size.Height * Convert.ToInt32(100 * zoom) / 100));
        }
        #endregion

        /// <summary>
        /// 更改显示比例，按比例来绘画DrawArea
        /// </summary>
        /// <param name="zoom">传递进来的比例值</param>
        public void Zoom(Single zoom)
        {
            // The ratio is stored first so a later PageZoom from OpenTemplate uses it.
            this.zoom = zoom;

            if (null != drawArea)
            {
                // DrawArea scales its own drawing; the in-place text box is closed because its
                // position is no longer right after rescaling.
                drawArea.Zoom = zoom;
                drawArea.RemoveTextBox();
            }

            PageZoom(zoom);

            this.Refresh();
        }

        public void Zoom(string scale)
        {
            // Unlisted strings change nothing; "75%" calls Zoom(0.75f), which already stores the
            // ratio.
            switch (scale)
            {
                case "25%":
                    Zoom(0.25f);
                    zoom = 0.25f;
                    break;
                case "50%":
                    Zoom(0.5f);
                    zoom = 0.5f;
                    break;
                case "75%":
                    Zoom(0.75f);
                    zoom = 0.75f;
                    break;
                case "100%":
                    Zoom(1f);
                    zoom = 1f;
                    break;
                case "125%":
                    Zoom(1.25f);
                    zoom = 1.25f;
                    break;
                case "150%":
                    Zoom(1.5f);
                    zoom = 1.5f;
                    break;
                case "175%":
                    Zoom(1.75f);
                    zoom = 1.75f;
                    break;
                case "200%":
                    Zoom(2.0f);
                    zoom = 2.0f;
                    break;
            }
        }

        #region private变量的功能操作
        /// <summary>
        /// 设置工具栏上的工具的初始值
        /// </summary>
        /// <param name="toolType">工具类型</param>
        public void SetActiveTool(DrawToolType toolType)
        {
            // These members pass straight through to the DrawArea, which holds the selection,
            // clipboard and undo history.
            drawArea.ActiveTool = toolType;
        }

        /// <summary>
        /// 返回上一步
        /// </summary>
        public void Undo()
        {
            drawArea.Undo();
        }

        /// <summary>
        /// 取消有一次“返回上一步”
        /// </summary>
        public void Redo()
        {
            drawArea.Redo();
        }

        /// <summary>
        /// 将选择的对象放入剪切板之后,从显示区域中删除
        /// </summary>
        public void Cut()
        {
            drawArea.Cut();
        }

        /// <summary>
        /// 将选择的对象放入剪切板
        /// </summary>
        public void Copy()
        {
            drawArea.CopyObjs();
        }

        /// <summary>
        /// 将剪切板上的对象放入到工作区
        /// </summary>
        public void Paste()
        {
            drawArea.PasteObjs();
        }

        /// <summary>
        /// 删除工作区中选择的工具
        /// </summary>
        public void Delete()
        {
            drawArea.Delete();
        }

        /// <summary>
        /// 工具格式的调整
        /// </summary>
        /// <param name="format"></param>
        public void ToolFormat(DrawObjFormat format)
        {
            drawArea.ToolFormat(format);
        }
        #endregion

        #region 背景与绘制区域的联动及自适应
        /// <summary>
        /// 改变垂直标尺的改变及其联动
        /// </summary>
        private void vScrollBarValueChange()
        {
            //垂直滚动条最大值，所对应的实际值
            int distance = vRulerControl.Height - panelLeft.Height;
            // Example: ruler height 1173 and panel height 446 give a travel of 727; Value 40 with
            // divisor 100 + 1 - 20 = 81 gives 727 * 40 / 81 = 359, so the ruler moves to top -359.
            int currDis = distance * vScrollBar.Value / (vScrollBar.Maximum + 1 - vScrollBar.LargeChange);
            int oldTop = vRulerControl.Top;
            vRulerControl.Top = -currDis;

            // The drawing panel moves by exactly the ruler's change, so the marks stay aligned
            // with the page.
            pnlDraw.Top = pnlDraw.Top - (oldTop - vRulerControl.Top);
        }

        /// <summary>
        /// 为垂直滚动条定义事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vScrollBar_ValueChanged(object sender, EventArgs e)
        {
            vScrollBarValueChange();
        }

        /// <summary>
        /// 改变水平标尺的改变及其联动
        /// </summary>
        private void hScrollBarValueChange()
        {
            //水平滚动条最大值，所对应的实际值
            int distance = hRulerControl.Width - splitContainerTop.Panel2.Width;
            // The horizontal version of the same mapping, with travel taken from the ruler width
            // minus the width of the top panel.
            int currDis = distance * hScrollBar.Value / (hScrollBar.Maximum + 1 - hScrollBar.LargeChange);
            int oldleft = hRulerControl.Left;
            hRulerControl.Left = -currDis;

            pnlDraw.Left = pnlDraw.Left - (oldleft - hRulerControl.Left);
        }

        /// <summary>
        /// 为水平滚动条定义事件处理程序
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hScrollBar_ValueChanged(object sender, EventArgs e)
        {
            hScrollBarValueChange();
        }

        /// <summary>
        /// 设置打印背景的宽和高
        /// </summary>
        /// <param name="w">设置宽度值</param>
        /// <param name="h">设置高度值</param>
        public void SetPageSize(int w, int h)
        {
            // Callers pass millimetres, and PageZoom passes zoom-scaled millimetres; the pixel
            // sizes kept here drive every later control size.
            width = UnitChange.MmToPixX(w);
            height = UnitChange.MmToPixY(h);

            SetControlSize();
        }

        /// <summary>
        /// 根据当前宽和高值设置各个控件的大小
        /// </summary>
        private void SetControlSize()
        {
            //这里有一点要注意，计算出来的大小和模版填充的大小并不一样，考虑只观看绘图部分，这里取DrawArea的大小
            pnlDraw.Size = new Size(width, height);
            // The panel and the DrawArea get the same pixel size, both at the origin.
            pnlDraw.Location = new Point(0, 0);

            drawArea.Size = new Size(width, height);
            drawArea.Location = new Point(0, 0);

            // The rulers follow the new panel size before the scroll bars decide whether to show.
            ResizeRuler();

            // A bar shows only when the background is not larger than the page in that direction;
            // equal sizes still show it.
            splitContainerRight.Visible = pnlBackground.Height > pnlDraw.Height ? false : true;
            panelBottom.Visible = pnlBackground.Width > pnlDraw.Width ? false : true;

            if (!panelBottom.Visible)
            {
                // Panel2 of the right container sits below the vertical bar, level with the
                // horizontal bar; it is collapsed when that bar is hidden so the vertical bar runs
                // the full height.
                splitContainerRight.Panel2Collapsed = true;
            }
            else
            {
                splitContainerRight.Panel2Collapsed = false;
            }

            // Every resize scrolls back to the top-left corner, so earlier scroll positions are
            // not kept.
            pnlDraw.Left = 0;
            hRulerControl.Left = 0;
            hScrollBar.Value = 0;

            pnlDraw.Top = 0;
            vRulerControl.Top = 0;
            vScrollBar.Value = 0;
        }

        /// <summary>
        /// 初始化绘制区域
        /// </summary>
        private void InitDrawArea()
        {
            // Runs from the constructor, before any SetPageSize, using the A4 pixel size set in
            // the field initializers.
            pnlDraw.Size = new Size(width, height);
            pnlDraw.Location = new Point(0, 0);

            drawArea = new DrawArea();
            //这里有一点要注意，计算出来的大小和模版填充的大小并不一样，考虑只观看绘图部分，这里取DrawArea的大小
            drawArea.Location = new Point(0, 0);
            drawArea.Size = new Size(width, height);

            // Owner and Initialize come after the DrawArea has joined pnlDraw, so it starts out
            // already parented.
            drawArea.Owner = this;

            pnlDraw.Controls.Add(drawArea);

            drawArea.Initialize(this);
        }

        private void MakeTemplateForm_Load(object sender, EventArgs e)
        {
            // The form's final layout is known at load, so the rulers are sized against it.
            ResizeRuler();
        }

        /// <summary>
        /// 处理背景及其相关部分的大小联动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MakeTemplateForm_Resize(object sender, EventArgs e)
        {
            // Rulers first, then scroll bar visibility, then the ruler and page positions are
            // recalculated from the current scroll values.
            ResizeRuler();
            ResizeScroll();

            hScrollBarValueChange();
            vScrollBarValueChange();
        }

        /// <summary>
        /// 根据容器大小，调整标尺的大小;以及标尺与drawArea之间的联动设置
        /// 刚开始的时候不能用zoom来计算大小，这样会导致在更改页面大小的时候出现错误
        /// </summary>
        private void ResizeRuler()
        {
            // The left panel takes the width of the top-left corner cell, so the vertical ruler
            // lines up with where the horizontal ruler starts.
            panelLeft.Width = splitContainerTop.Panel1.Width + splitContainerTop.SplitterWidth;

            vRulerControl.Width = panelLeft.Width;
            // Both rulers are 50 pixels longer than the page, so at full scroll a strip past the
            // page edge is still marked.
            vRulerControl.Height = pnlDraw.Height + 50;

            hRulerControl.Height = splitContainerTop.Panel1.Height;
            hRulerControl.Width = pnlDraw.Width + 50;
        }

        /// <summary>
        /// 根据容器大小，调整两个scroll的大小;以及两个scroll与drawArea之间的联动设置
        /// </summary>
        private void ResizeScroll()
        {
            // The same visibility rule as in SetControlSize, run on every resize without resetting
            // the scroll positions.
            splitContainerRight.Visible = pnlBackground.Height > pnlDraw.Height ? false : true;
            panelBottom.Visible = pnlBackground.Width > pnlDraw.Width ? false : true;

            if (!panelBottom.Visible)
            {
                splitContainerRight.Panel2Collapsed = true;
            }
            else
            {
                splitContainerRight.Panel2Collapsed = false;
            }
        }

        /// <summary>
        /// 重绘时根据背景大小显示或隐藏滚动条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MakeTemplateForm_Paint(object sender, PaintEventArgs e)
        {
            // Run on every repaint, so the bars appear or disappear after layout changes that
            // raised no Resize.
            splitContainerRight.Visible = pnlBackground.Height > pnlDraw.Height ? false : true;
            panelBottom.Visible = pnlBackground.Width > pnlDraw.Width ? false : true;

            if (!panelBottom.Visible)
            {
                splitContainerRight.Panel2Collapsed = true;
            }
            else
            {
                splitContainerRight.Panel2Collapsed = false;
            }

            // When a bar disappears, its axis snaps back to zero so no part of the page stays
            // scrolled out of reach.
            if (!panelBottom.Visible)
            {
                pnlDraw.Left = 0;
                hRulerControl.Left = 0;
            }

            if (!splitContainerRight.Visible)
            {
                pnlDraw.Top = 0;
                vRulerControl.Top = 0;
            }
        }
        #endregion

        #region 超出页边界的判断
        /// <summary>
        /// 判断是否超出页边界
        /// </summary>
        /// <returns>True-&gt;超出 False-&gt;不超出</returns>
        public bool IsOutOffRange()
        {
            // Shared by the property rollbacks and by the save: every object is checked, but the
            // message is shown at most once.
            bool outoff = false;

            // The bounds use the header's PaperSize values at the origin, whatever the current
            // zoom.
            Rectangle rect = new Rectangle(0, 0, TplHeadInfo.PaperSize.Width, TplHeadInfo.PaperSize.Height);
            foreach (DrawObject drawObject in drawArea.GraphicsList.DrawList)
            {
                //表格不进行判断
                if (drawObject is DrawTableProperty)
                {
                    // Tables are skipped; their member objects are still checked one by one in the
                    // same list.
                    continue;
                }
                if (!drawObject.Contains(rect))
                {
                    outoff = true;
                }
            }

            if (outoff)
            {
                MessageBox.Show(ResourceManager.GetString("ControlOutOffRange"));
            }

            return outoff;
        }
        #endregion

        #region 模版文件保存/对象文件保存/对象文件保存为
        /// <summary>
        /// 保存打印模板到指定文件
        /// </summary>
        /// <param name="bsObjList">打印业务列表</param>
        /// <param name="gList">打印控件列表</param>
        /// <param name="docName">保存文件名</param>
        /// <param name="tplHeadInfo">打印表头驱动值</param>
        /// <returns>True-&gt;成功False-&gt;不成功</returns>
        private bool SaveTemplate(BusinessObjList bsObjList, GraphicsList gList, string docName, TplHeadInfo tplHeadInfo)
        {
            // Objects past the page edge ask for confirmation; Cancel, which is the default
            // button, stops the save.
            bool success = false;

            if (IsOutOffRange())
            {
                DialogResult myResult = MessageBox.Show(ResourceManager.GetString("SaveContinueOrNot"), ResourceManager.GetString("ControlOutOffRange"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (DialogResult.OK != myResult)
                {
                    return false;
                }
            }

            ArrayList arp = new ArrayList();

            // The order written is business objects, then tables, then all remaining plain
            // objects.
            foreach (DrawBusinessObjs drawBsObj in bsObjList.ObjList)
            {
                arp.Add(drawBsObj);
            }

            foreach (DrawTableProperty tableProp in drawArea.TableList)
            {
                // Table members deleted from the canvas are dropped from the table first, so they
                // are not written.
                DeleteObj(gList, tableProp);

                // A table left with no members after pruning is not saved.
                if (tableProp.subObjs.Count != 0)
                {
                    arp.Add(tableProp);
                }
            }

            foreach (DrawObject drawObj in gList.DrawList)
            {
                //!bsObjList.ContainDrawObj(drawObj) 因为业务对象的存储,需要在打开业务对象的时候存在链表中
                if (!(drawObj is DrawTableProperty) && !IsMemberOfTable(drawObj) && !bsObjList.ContainDrawObj(drawObj))
                {
                    arp.Add(drawObj);
                }
            }

            TemplateWriter tw = new TemplateWriter();
            success = tw.Write(arp, docName, tplHeadInfo);

            // The dirty flag and title star are cleared only after a successful write.
            if (success)
            {
                isChanged = false;
                RemoveStar();
            }

            // isNew is cleared even when the write failed, so the next Save goes to docName
            // without a dialog.
            isNew = false;

            return success;
        }

        /// <summary>
        /// 在表格界面进行删除，所以需要删除已经被删除的COntrol
        /// </summary>
        /// <param name="gList"></param>
        /// <param name="tableProp"></param>
        private static void DeleteObj(GraphicsList gList, DrawTableProperty tableProp)
        {
            // Collects first and removes afterwards, so subObjs is not changed while it is being
            // enumerated.
            List<DrawObject> temp = new List<DrawObject>();
            foreach (DrawObject obj in tableProp.subObjs)
            {
                if (!gList.DrawList.Contains(obj))
                {
                    temp.Add(obj);
                }
            }

            foreach (DrawObject obj in temp)
            {
                tableProp.subObjs.Remove(obj);
            }
        }

        private bool IsMemberOfTable(DrawObject o)
        {
            bool isMember = false;

            // Scans every table and does not stop at the first match; the answer is the same
            // either way.
            foreach (DrawTableProperty table in drawArea.TableList)
            {
                if (table.subObjs.Contains(o))
                {
                    isMember = true;
                }
            }

            return isMember;
        }

        /// <summary>
        /// 业务对象另存为
        /// </summary>
        /// <returns>True-&gt;成功False-&gt;不成功</returns>
        public bool SaveAsBussinessObj()
        {
            // Only business-object mode can use this; the type name must be new in both the system
            // and the user file.
            if (makeFormType != MakeFormType.BusinessObj)
            {
                MessageBox.Show(ResourceManager.GetString("FileSave"));
                return false;
            }

            if (string.IsNullOrEmpty(bsFilePath))
            {
                return false;
            }

            // The user file is the second entry of each file-name array; new objects are written
            // only there.
            int indexOfUserFile = 1;
            BsObjSaveInfoFrom bsObjSaveInfoForm = new BsObjSaveInfoFrom();
            if (DialogResult.OK != bsObjSaveInfoForm.ShowDialog())
            {
                return false;
            }

            if (!bsObjSaveInfoForm.Valid)
            {
                return false;
            }

            BsObjType bsType = bsObjSaveInfoForm.BsObjType;
            string typeName = bsObjSaveInfoForm.TypeName;
            PaperType paperType = bsObjSaveInfoForm.PaperType;
            bool success = true;

            if (string.IsNullOrEmpty(typeName))
            {
                MessageBox.Show(ResourceManager.GetString("TypeNameNotNull"));
                return false;
            }

            string[] fileNames = GetFilePathsByBsType(bsType);
            bool isExist = TypeNameIsExist(typeName, fileNames);
            if (!isExist)
            {
                // Only a new name sets drawBsObj, which the next Save updates.
                drawBsObj = new DrawBusinessObjs();
                drawBsObj.TypeName = typeName;
                drawBsObj.Paper = paperType;
                foreach (DrawObject drawObj in drawArea.GraphicsList.DrawList)
                {
                    drawBsObj.ObjList.Add(drawObj);
                }

                bsObjInfo.Name = drawBsObj.TypeName;
                success = WriteBsObj(drawBsObj, fileNames, indexOfUserFile);
            }
            else
            {
                MessageBox.Show(ResourceManager.GetString("BusinessExistOtherName"));
                success = false;
            }

            if (success)
            {
                isChanged = false;
                // The window title becomes the new type name, then RemoveStar sees a clean state.
                this.Text = drawBsObj.TypeName;
                RemoveStar();
            }

            return success;
        }

        /// <summary>
        /// 保存业务对象
        /// </summary>
        /// <returns>True-&gt;成功False-&gt;不成功</returns>
        public bool SaveBussinessObj()
        {
            if (makeFormType != MakeFormType.BusinessObj)
            {
                MessageBox.Show(ResourceManager.GetString("FileSave"));
                return false;
            }

            if (string.IsNullOrEmpty(bsFilePath))
            {
                return false;
            }

            // With drawBsObj set, the object is updated in place; without it, the save becomes a
            // Save As.
            bool success = true;
            int indexOfSystemFile = 0;
            int indexOfUserFile = 1;

            if (null != drawBsObj)
            {
                string[] fileNames = GetFilePathsByBsType(bsObjInfo.BsType);
                string typeName = drawBsObj.TypeName;
                // Only the system file is checked, so names found there are read-only while names
                // in the user file can be updated.
                string[] systemFileNames = new [] { fileNames[indexOfSystemFile] };

                //系统业务对象不能修改
                if (TypeNameIsExist(typeName, systemFileNames))
                {
                    MessageBox.Show(ResourceManager.GetString("BusinessCanotChange"));
                    return false;
                }

                // The business type comes from bsObjInfo, set when the object was opened.
                success = RefreshBsObj(drawBsObj, fileNames, indexOfUserFile);
            }
            else
            {
                success = SaveAsBussinessObj();
            }

            if (success)
            {
                isChanged = false;
                RemoveStar();
            }

            return success;
        }

        /// <summary>
        /// 判断业务对象类型名是否已经存在于指定文件中
        /// </summary>
        /// <param name="typeName">类型名</param>
        /// <param name="fileNames">业务文件名</param>
        /// <returns>True-&gt;存在False-&gt;不存在</returns>
        public static bool TypeNameIsExist(string typeName, string[] fileNames)
        {
            // Missing files are skipped; a type name counts as existing when any BusinessObjs
            // element carries it as TypeName, compared exactly and case-sensitively.
            bool isExist = false;

            foreach (string fileName in fileNames)
            {
                if (!File.Exists(fileName))
                {
                    continue;
                }

                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(fileName);
                XmlElement root = doc.DocumentElement;
                // Only direct children of the root named BusinessObjs are searched.
                XmlNodeList nodes = root.SelectNodes("BusinessObjs");
                if (nodes.Count == 0)
                {
                    // A readable file with no such children returns false at once, without reading
                    // the files after it.
                    return false;
                }

                foreach (XmlNode node in nodes)
                {
                    XmlElement element = node as XmlElement;
                    if (element.GetAttribute("TypeName").Equals(typeName))
                    {
                        isExist = true;
                        break;
                    }
                }
            }

            return isExist;
        }

        /// <summary>
        /// 根据业务类型得到对应的业务文件路径
        /// </summary>
        /// <param name="bt">业务类型</param>
        /// <returns>业务文件路径</returns>
        private string[] GetFilePathsByBsType(BsObjType bt)
        {
            string[] tails = null;

            switch (bt)
            {
                case BsObjType.Head:
                    tails = headBsObjFileName;
                    break;
                case BsObjType.Body:
                    tails = bodyBsObjFileName;
                    break;
                case BsObjType.Tail:
                    tails = tailBsObjFileName;
                    break;
            }

            // For Body with bsFilePath "D:\bs" this gives "D:\bs\BodyBusinessObj.xml" and
            // "D:\bs\UserBodyBusinessObj.xml".
            string[] fileNames = new string[tails.Length];
            for (int i = 0; i < tails.Length; i++)
            {
                fileNames[i] = bsFilePath + "\\" + tails[i];
            }

            return fileNames;
        }

        /// <summary>
        /// 将业务对象写入用户业务文件
        /// </summary>
        private bool WriteBsObj(DrawBusinessObjs bsObj, string[] fileNames, int indexOfUserFile)
        {
            // Loads the user file, adds the object and saves the file back in one pass.
            bool success = true;

            TemplateWriter tw = new TemplateWriter();
            if (fileNames.Length >= indexOfUserFile)
            {
                tw.Load(fileNames[indexOfUserFile]);
                tw.WriteObj(bsObj);
                tw.Save();
            }
            else
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// 更新用户业务文件中的业务对象
        /// </summary>
        private bool RefreshBsObj(DrawBusinessObjs bsObj, string[] fileNames, int indexOfUserFile)
        {
            bool success = true;

            // The same user-file pass as WriteBsObj, but it updates the existing entry instead of
            // adding one.
            TemplateWriter tw = new TemplateWriter();
            if (fileNames.Length >= indexOfUserFile)
            {
                tw.Load(fileNames[indexOfUserFile]);

                //去除已经从绘图区删除的对象
                List<DrawObject> temp = new List<DrawObject>();
                // Objects deleted from the canvas since opening are removed from the business
                // object before writing, collected first so ObjList is not changed while it is
                // enumerated.
                foreach (DrawObject obj in bsObj.ObjList)
                {
                    if (!drawArea.GraphicsList.DrawList.Contains(obj))
                    {
                        temp.Add(obj);
                    }
                }

                foreach (DrawObject obj in temp)
                {
                    bsObj.ObjList.Remove(obj);
                }

                tw.RefreshBsObj(bsObj);
                tw.Save();
            }
            else
            {
                success = false;
            }

            return success;
        }

        #endregion

        #region 打印操作
        /// <summary>
        /// 打印
        /// </summary>
        public void PrintTemplate()
        {
            // Prints the live canvas and header directly; nothing has to be saved first.
            PrintCustomTemplate printView = new PrintCustomTemplate();
            printView.LoadTemplateData(drawArea.GraphicsList);
            printView.PrintTemplate(tplHeadInfo);
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        public void PreviewTemplate()
        {
            // Same as printing, but shown as a preview.
            PrintCustomTemplate printView = new PrintCustomTemplate();
            printView.LoadTemplateData(drawArea.GraphicsList);
            printView.PreviewTemlate(tplHeadInfo);
        }
        #endregion

        public void RefreshDrawArea()
        {
            drawArea.Refresh();
        }

        #region 窗口关闭
        private void MakeTemplateForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs after closing has been accepted and drops the references held by this form and
            // its DrawArea.
            tplHeadInfo = null;
            drawArea.GraphicsList = null;
            drawArea = null;
            bsObjInfo = null;
            drawBsObj = null;
        }

        /// <summary>
        /// 关闭窗口前提示是否保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MakeTemplateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes caused by Windows shutdown, the MDI parent or code skip the save prompt
            // entirely.
            if (e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }

            DialogResult result = DialogResult.No;
            string message = null;
            string caption = null;

            switch (makeFormType)
            {
                case MakeFormType.Template:
                    message = ResourceManager.GetString("SaveTemplateOrNot");
                    caption = ResourceManager.GetString("TemplateExit");
                    break;
                case MakeFormType.BusinessObj:
                    message = ResourceManager.GetString("SaveBusinessOrNot");
                    caption = ResourceManager.GetString("BusinessExit");
                    break;
            }

            // Unchanged documents keep the default No and close without asking.
            if (isChanged)
            {
                result = MessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }

            switch (result)
            {
                case DialogResult.Yes:
                    // A failed or cancelled save keeps the window open, so unsaved work is not
                    // lost on close.
                    bool saved = makeFormType == MakeFormType.BusinessObj ? SaveBussinessObj() : SaveTemplate();
                    e.Cancel = !saved;
                    break;
                case DialogResult.No:
                    e.Cancel = false;
                    break;
                case DialogResult.Cancel:
                    // Cancel on the question itself also keeps the window open.
                    e.Cancel = true;
                    break;
            }
        }
        #endregion

        #region 格式的调整（整齐两端对齐）
        /// <summary>
        /// 横向分布
        /// </summary>
        public void HorizontalSame()
        {
            drawArea.AdjustDistance(SameDistance.Horizontal);
        }

        /// <summary>
        /// 纵向分布
        /// </summary>
        public void VerticalSame()
        {
            drawArea.AdjustDistance(SameDistance.Vertical);
        }
        #endregion

        #region 插入表格
        /// <summary>
        /// 插入表格
        /// </summary>
        /// <param name="para"></param>
        public void InsterTable(TablePara para)
        {
            drawArea.InsterTable(para);
        }
        #endregion

        #region 新建模版
        /// <summary>
        /// 根据新建文档时的信息，创建新模版
        /// </summary>
        /// <param name="info"></param>
        public void CreateNewTemplate(TemplateInfo info)
        {
            if (null == info)
            {
                return;
            }

            if (null == info.TplHeadInfo)
            {
                return;
            }

            tplHeadInfo = info.TplHeadInfo;

            //设置界面大小
            SetPageSize(tplHeadInfo.PaperSize.Width, tplHeadInfo.PaperSize.Height);

            //加载头部业务对象
            DrawBusinessObjs headBs = null;
            if (!string.IsNullOrEmpty(info.HeadBsObjName))
            {
                headBs = TemplateReader.ReadDrawBusinessObjs(bsFilePath + "\\" + headBsObjFileName[0], info.HeadBsObjName, tplHeadInfo.PaperType);
            }

            if (null != headBs)
            {
                drawArea.AddNewBsObj(headBs);
            }

            //加载体部业务对象
            DrawBusinessObjs bodyBs = null;
            if (!string.IsNullOrEmpty(info.BodyBsObjName))
            {
                bodyBs = TemplateReader.ReadDrawBusinessObjs(bsFilePath + "\\" + bodyBsObjFileName[0], info.BodyBsObjName, tplHeadInfo.PaperType);
            }

            if (null != bodyBs)
            {
                drawArea.AddNewBsObj(bodyBs);
            }

            //加载尾部业务对象
            DrawBusinessObjs tailBs = null;
            if (!string.IsNullOrEmpty(info.TailBsObjName))
            {
                tailBs = TemplateReader.ReadDrawBusinessObjs(bsFilePath + "\\" + tailBsObjFileName[0], info.TailBsObjName, tplHeadInfo.PaperType);
            }

            if (null != tailBs)
            {
                drawArea.AddNewBsObj(tailBs);
            }
        }
        #endregion

        #region 删除模版
        /// <summary>
        /// 删除打印模版
        /// </summary>
        /// <returns></returns>
        public bool DeleteTemplate()
        {
            bool success = false;

            // Yes is the default button, and only Yes leads to deleting the file.
            DialogResult myResult = MessageBox.Show(ResourceManager.GetString("SureToDelete"), ResourceManager.GetString("TemplateDelete"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

            switch (myResult)
            {
                case DialogResult.Yes:
                    return DoDelete();
                case DialogResult.No:
                    return false;
                default:
                    break;
            }

            return success;
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <returns></returns>
        private bool DoDelete()
        {
            bool bSucess = false;

            // The form is disposed before the file is deleted; a missing file still disposes the
            // form and counts as success.
            if (File.Exists(docName))
            {
                this.Dispose();
                try
                {
                    // A delete error is logged and returns false, but the form has already been
                    // disposed.
                    File.Delete(docName);
                    bSucess = true;
                }
                catch (Exception e)
                {
                    ExceptionLog.WriteToLogFile(e);
                    bSucess = false;
                }
            }
            else
            {
                this.Dispose();
                bSucess = true;
            }

            return bSucess;
        }
        #endregion

        /// <summary>
        /// 判断是否需要添加星号
        /// </summary>
        public void AddStar()
        {
            // Adds one leading star only when changed and no star is already in the title.
            if (isChanged && !this.Text.Contains("*"))
            {
                this.Text = "*" + this.Text;
            }
        }

        /// <summary>
        /// 去除退出窗口的时候添加的星号
        /// </summary>
        public void RemoveStar()
        {
            if (null == this.Text)
            {
                return;
            }

            // TrimStart removes every leading star: "**Order" becomes "Order".
            if (!isChanged && this.Text.Contains("*"))
            {
                this.Text = this.Text.TrimStart('*');
            }
        }

        /// <summary>
        /// Asks for printer settings, saves the template through Save As, then converts the saved
        /// XML into a .tpl file next to it.
        /// </summary>
        public bool Save3900()
        {
            bool bSucess = false;
            Tpl39Converter f = new Tpl39Converter();
            Tpl3900Info para = new Tpl3900Info();

            // Cancelling or an invalid entry stops before anything is saved.
            DialogResult dResult = para.ShowDialog();
            if (DialogResult.OK != dResult)
            {
                return false;
            }

            if (!para.Valid)
            {
                return false;
            }

            //配置打印机信息
            f.Device = para.Device;
             // The converter takes its printer settings only from the dialog's values.
             f.Capacity = para.Capacity;
             f.FontSize = para.FontSize;
            f.Orient = para.Orient;

            //保存文件
            if (SaveAsTemplate())
            {
                // Read after SaveAsTemplate, which has just set docName to the chosen file, so the
                // .tpl path follows that file.
                string path = GetTplDocName();
                // The first argument is the .tpl file to create and the second the XML template it
                // is built from.
                bSucess = f.TplTo3900(path, docName);
            }

            return bSucess;
        }

        public bool Save5500Plus()
        {
            bool bSucess = false;

            // Every print ID and assistant ID on the canvas must be valid for this format;
            // otherwise the canvas is redrawn and nothing is saved.
            if (!Tpl55Converter.Tpl55IdValid(drawArea.GraphicsList.DrawList, printIDManager, MainForm.AssistantIdManager))
            {
                drawArea.Refresh();
                return false;//"有不是5500标准版的标识ID"
            }

            Tpl55Converter f = new Tpl55Converter();
            HeadBottomTypeForm headBottomTypeForm = new HeadBottomTypeForm();
            // The head and bottom type is chosen before the template is saved, and cancelling
            // stops there.
            DialogResult dr = headBottomTypeForm.ShowDialog();
            if (DialogResult.OK != dr)
            {
                return false;
            }

            f.HeadBottomType = headBottomTypeForm.HeadBottomType;

            if (SaveAsTemplate())
            {
                string path = GetTplDocName();
                // The report type is always set to Count before converting.
                f.ReportType = ReportType.Count;
                 bSucess = f.TplTo5500Plus(path, docName);
            }

            return bSucess;
        }

        /// <summary>
        /// 根据当前用户打开的模版名称得到将要保存的模版tpl的名称
        /// </summary>
        /// <returns></returns>
        private string GetTplDocName()
        {
            string doc = null;
            try
            {
                // Replaces every ".xml" in the path: "D:\t\form.xml" becomes "D:\t\form.tpl",
                // while a name without ".xml" comes back unchanged, equal to docName.
                doc = docName.Replace(".xml", ".tpl");
            }
            catch (ArgumentNullException e)
            {
                ExceptionLog.WriteToLogFile(e);
                doc = docName + ".tpl";
            }
            catch (ArgumentException e)
            {
                ExceptionLog.WriteToLogFile(e);
                doc = docName + ".tpl";
            }

            return doc;
        }

        public string GetZoom()
        {
            // Rounds the ratio times 100 to an integer: 0.75 gives "75%" and 1.25 gives "125%".
            string zoomString = Convert.ToInt32(zoom * 100).ToString() + "%";

            return zoomString;
        }
    }
}
