/*
 * Runs the main window of a print-template designer. It logs the user in, loads language-specific
 * config files into static converter tables and drawing defaults, and hosts one MakeTemplateForm
 * child for each open template or business object. Menu items, toolbar buttons and wizard links
 * all lead to handlers that act on curForm, the child last activated, once HasActiveForm confirms
 * that some child exists. RefreshProperty, RefreshPropertyGrid and LoadTemplate keep the property
 * grid and the template-library tree in step, and static events from DrawArea, DefaultValueForm
 * and MakeTemplateForm call back into this form. The constructor must load config before Load runs
 * the logon, the author-level lock-down and the welcome wizard.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Drawing.Printing;
using System.Xml.XPath;

using GalviTor.TemplateConverter;
using GalviTor.Common;
using GalviTor.DrawObjs;
using Quavito.PropertyPaperDock;
using GalviTor.TemplateManager;
using LabInfoSystem.UI.About;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class MainForm : Form
    {

        #region 成员变量
        /// <summary>
        /// Root folder for the language-specific config files. InitConfigFilePath rewrites it from
        /// languageType, and the XML readers below build their paths from it.
        /// </summary>
        public static string ConfigFilePath = Application.StartupPath + "\\ConfigFile\\Chinese"; 
        /// <summary>
        /// ID file name for the current config type. The per-config Init methods below reassign it
        /// together with the IDVM name.
        /// </summary>
        public static string IDFileName = "GalviTor_ID.xml";
        public static string IDVMFileName = "GalviTor_IDVM.xml";
        private const int TreeViewMaxLevel = 2;
        private const string registryPath = @"Software\Quavito\GalviTor";
        /// <summary>
        /// These two paths are computed once, from the starting value of ConfigFilePath, when the
        /// class is first used. Later changes to ConfigFilePath in InitConfigFilePath do not
        /// recompute them, so they keep that first folder.
        /// </summary>
        public static string DefaultUserSetValuePath = ConfigFilePath + "\\UserDefaultValue.xml";
        public static string DefaultValuePath = ConfigFilePath + "\\DefaultValue.xml";

        /// <summary>
        /// Created in LoadDockControls during Load. The view-menu handlers index its Floaties, so
        /// it is null until the form has loaded.
        /// </summary>
        DockExtender dockExtender = null;
        /// <summary>
        /// The child that the menu and toolbar handlers act on. It is set by
        /// MainForm_MdiChildActivate, by the MdiClient hooks in the constructor and by
        /// ToolStripMenuItemNewTemplate_Click.
        /// </summary>
        MakeTemplateForm curForm = null;
        /// <summary>
        /// Counter appended to new template names. It is only ever incremented, so the names it
        /// produces do not repeat within one run.
        /// </summary>
        uint newTemplateIndex = 0;
        /// <summary>
        /// docName of the leaf chosen in the template tree, taken from its Tag. It is null when a
        /// type node is selected, and the double-click handler reads it.
        /// </summary>
        string selectFile = null;
        /// <summary>
        /// Wraps objects for display in the property grid using PropertyName.xml. It is null when
        /// that file is missing, and the grid then shows objects as they are.
        /// </summary>
        CustomPropertyManger opm = null;
        string propNameFile = null;
        /// <summary>
        /// Sub-folder of the template library that holds the template files. It comes from the
        /// DefaultLib entry, the first library sub-folder, or the library dialog, and stays empty
        /// until one of these sets it.
        /// </summary>
        string machineType = "";
        string templateLibPath = null;
        /// <summary>
        /// Business-object folder read from TemplatePath.xml. It stays null when that file is
        /// absent, and Directory.Exists(null) then fails the checks in the save handlers.
        /// </summary>
        public static string BusinessObjPath = null;
        public static LanguageType LanguageType = LanguageType.Chinese;
        /// <summary>
        /// Last object passed to RefreshProperty. DefaultID, Default55TplPicSize and the config
        /// handler read it.
        /// </summary>
        object lastSelected = null;
        /// <summary>
        /// Instance copy of the static LanguageType, taken in the constructor. The language
        /// switches and the help menu read this copy.
        /// </summary>
        private LanguageType languageType;
        /// <summary>
        /// Starts at the default config type and is replaced from ConfigManager in the constructor
        /// and from ConfigTypeForm. Every config-dependent switch in this file reads it.
        /// </summary>
        public static ConfigType ConfigType = ConfigType.GalviTor;
        /// <summary>
        /// Built only for config types other than the default one, and kept only if its IDVM file
        /// loads.
        /// </summary>
        public static GalviTor.TemplateManager.AssistantIdManager AssistantIdManager = null;
        private MruManager mruManager;
        private ConfigManager configManger;
        /// <summary>
        /// Set by Verify from the logon result. It is false until then, and SetForAuthorLevel and
        /// Welcome read it only after Verify has returned.
        /// </summary>
        private static bool canEdit = false; 
        #endregion

        #region 属性台上的文本框控制  

        /// <summary>
        /// Exposes the zoom box text. Setting it raises TextChanged, which zooms curForm.
        /// </summary>
        public string ZoomText
        {
            get
            {
                return this.toolStripComboBoxZoom.Text;
            }
            set
            {
                this.toolStripComboBoxZoom.Text = value;
            }
        }
        #endregion 

        #region 构造函数
        /// <summary>
        /// Builds the controls, makes the form an MDI container and loads configuration before the
        /// form is shown. This way the static converter tables and defaults already exist when Load
        /// opens the logon dialog.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // Setting IsMdiContainer creates the MdiClient control. The loop below must come after
            // this line, or it finds nothing to hook.
            this.IsMdiContainer = true;
            // Mono raises MdiChildActivate when a child is shown, not when a close, maximise or restore activates
            // another child (only that child's Activated comes, and none when a minimised child is restored or the
            // focus was elsewhere): Activated runs the handler too (curForm, grid, title), and so does the client's
            // layout, which follows every change of the child in front (ActiveMdiChild; none left: curForm is null).
            foreach (Control control in this.Controls)
            {
                if (control is MdiClient)
                {
                    control.ControlAdded += delegate(object sender, ControlEventArgs e) { ((Form)e.Control).Activated += new EventHandler(MainForm_MdiChildActivate); };
                    control.Layout += delegate { if (ActiveMdiChild != curForm && (curForm = ActiveMdiChild as MakeTemplateForm) != null) MainForm_MdiChildActivate(this, EventArgs.Empty); };
                }
            }
            this.newTemplateIndex = 0;
            // Copied before InitConfig runs, because its file-path and label-filter switches read
            // this copy.
            languageType = MainForm.LanguageType;
            this.configManger= new ConfigManager();
            this.configManger.Initialize(this);
            // ConfigManager is read first so that InitConfig picks the ID files of the stored
            // config type.
            MainForm.ConfigType = this.configManger.ConfigType;
            InitConfig();
            InitUserControlDefaultValue();
            StatusShow();
        }
        #endregion 

        #region MainForm控件事件处理函数
        /// <summary>
        /// 窗体加载响应函数
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Must run before anything else here: the view-menu handlers index
            // dockExtender.Floaties in the order it attaches them.
            this.LoadDockControls();
            // These events are static, so after this the handlers keep this form referenced for
            // the life of the process.
            DrawArea.EventRefreshProperty += new DelegateEventRefreshProperty(RefreshProperty);
            DrawArea.EventRefreshDrawArea += new DelegateEventRefreshDrawArea(RefreshDrawArea);
            DefaultValueForm.EventRefreshDefault += new DelegateEventRefreshDefault(RefreshDefault);

            MakeTemplateForm.EventOpenTemplate += new MakeTemplateForm.DelegateEventOpenTemplate(IsOpenTemplate);
            MakeTemplateForm.EventOpenBsObj += new MakeTemplateForm.DelegateEventOpenBsObj(IsOpenBsObj);
            panelWizard.Visible = false;
            // Verify disposes the form when the logon is not accepted, and the IsDisposed check
            // stops Load at that point.
            Verify();          
            if (this.IsDisposed)
            {
                return;
            }
            // Needs canEdit from Verify. When editing is denied it also clears templateLibPath, so
            // LoadTemplate below finds no folder and the tree stays empty.
            SetForAuthorLevel();
            // Runs before mruManager exists. None of the paths Welcome can take (blank template,
            // wizard, from template) touch mruManager, and that has to stay true.
            Welcome();
            mruManager = new MruManager();
            mruManager.Initialize(this, toolStripMenuItemMru, ToolStripMenuItemFile, registryPath);
            
            mruManager.MruOpenEvent += new MruFileOpenEventHandler(mruManager_MruOpenEvent);
            // Sets the ID file names again from the current ConfigType, then the status label and
            // the template tree follow.
            InitConfigType();
            StatusShow();
            LoadTemplate();
        }
        /// <summary>
        /// With canEdit false, the menu bar and both toolbars are disabled, every menu item down
        /// the tree is disabled, and the library path is cleared.
        /// </summary>
        private void SetForAuthorLevel()
        {
            bool canEdit = MainForm.canEdit;
            this.menuStrip.Enabled = canEdit;
            this.toolStripStandardTools.Enabled = canEdit;
            this.toolStripDrawTools.Enabled = canEdit;
            if (!canEdit)
            {
                DisableMenuItems(this.menuStrip.Items);
                this.templateLibPath = "";
            }
        }
        /// <summary>
        /// Walks the item tree depth first, disabling each menu item and recursing into its
        /// drop-down. Separators and other items that are not menu items are skipped.
        /// </summary>
        private void DisableMenuItems(ToolStripItemCollection tsic)
        {
            int count = tsic.Count;
            for (int i = 0; i < count; i++)
            {
                if (tsic[i] is ToolStripMenuItem)
                {
                    tsic[i].Enabled = false;
                    ToolStripMenuItem item = tsic[i] as ToolStripMenuItem;
                    this.DisableMenuItems(item.DropDownItems);
                }
            }
        }

        /// <summary>
        /// Shows the start-up choice only to users who can edit. The dialog appears only when Init
        /// succeeds and ShowFrom is true; otherwise it is disposed and nothing is created.
        /// </summary>
        private void Welcome()
        {
            if (!MainForm.canEdit)
            {
                return;
            }
            WizardLogonForm   dialog = new WizardLogonForm();
            if (dialog.Init() && dialog.ShowFrom)
            { 
                dialog.ShowDialog();
            }
            else
            {
                dialog.Dispose();
                return;
            }
            // Blank goes through the same handler as File > New, with null arguments that the
            // handler never reads. Any other result creates nothing.
            switch (dialog.WizardType)
            {
                case WizardType.Blank:
                    ToolStripMenuItemNewTemplate_Click(null, null);
                    break;
                case WizardType.Wizard:
                    Wizard();
                    break;
                case WizardType.FromTpl:
                    CreateFromTpl();
                    break;
                default:
                    break;

            }
        }
        /// <summary>
        /// Opens a chosen XML file as a new, unsaved template whose name is changed so that saving
        /// does not land on the source file.
        /// </summary>
        private void CreateFromTpl()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            if (DialogResult.OK == dialog.ShowDialog())
            {
                MakeTemplateForm newFormFromTpl = new MakeTemplateForm();
                // The MDI parent is set before OpenTemplate so that the form belongs to this
                // window while it loads.
                newFormFromTpl.MdiParent = this;                
                newFormFromTpl.IsNewCreate = true;
                bool isOpenedTpl = newFormFromTpl.OpenTemplate(dialog.FileName, false);
                if (!isOpenedTpl)
                {
                    return;
                }
                // Example: D:\tpl\blood.xml becomes D:\tpl\blood1.xml. Replace removes every
                // ".xml" in the path, not only the extension.
                newFormFromTpl.DocName = dialog.FileName.Replace(".xml", "") + "1.xml";
                // Marked changed so that closing the application asks to save it under the new
                // name.
                newFormFromTpl.IsChanged = true;
                newFormFromTpl.Show();
            }
        }

        /// <summary>
        /// Shows the logon dialog. Any result other than OK disposes this form, which MainForm_Load
        /// detects through IsDisposed.
        /// </summary>
        private void Verify()
        {
            LogonForm logon = new LogonForm();
            if (DialogResult.OK != logon.ShowDialog())
            {
                this.Dispose();
                return; 
            }
            // canEdit is static, so the author level applies to the whole process.
            canEdit = logon.CanEdit;
        }

        /// <summary>
        /// When the user closes the window, asks once for each changed template child. Other close
        /// reasons, and an empty MDI area, close without any prompts.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!HasActiveForm())
            {
                e.Cancel = false;
                return;
            }
            if (e.CloseReason == CloseReason.UserClosing)
            {
                foreach (Form form in this.MdiChildren)
                {
                    // Starts at No, so unchanged children and children that are not
                    // MakeTemplateForm fall through without saving.
                    DialogResult res = DialogResult.No;
                    MakeTemplateForm mtf = form as MakeTemplateForm;                    
                    if (mtf != null)
                    {
                        if (mtf.IsChanged)
                        {
                            res = MessageBox.Show(ResourceManager.GetString("FileSaveOrNot") + " " + mtf.DocName + " ?",
                                ResourceManager.GetString("SoftExit"), MessageBoxButtons.YesNoCancel,
                                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                        }                        
                        // A failed save or Cancel sets e.Cancel; a later answer leaves it set.
                        switch (res)
                        {
                            case DialogResult.Yes:
                                // SaveTemplate returns false when the save did not happen, and
                                // this keeps the window open.
                                bool res1 = mtf.SaveTemplate();
                                if (!res1)
                                {
                                    e.Cancel = true;
                                    // continue moves on to the next child, so the user is still
                                    // asked about the remaining children before the close is
                                    // cancelled.
                                    continue;
                                }
                                break;
                            case DialogResult.No:
                                break;
                            case DialogResult.Cancel:
                                // return stops at once, and the children after this one are not
                                // asked.
                                e.Cancel = true;
                                return;
                            default:
                                break;
                        }
                    }
                }
            }
        }
        #endregion

        #region private Method 
        /// <summary>
        /// Order matters. The config folder is set first because the data-type, property-name and
        /// IDVM files are read from it, and InitConfigType sets IDVMFileName before
        /// InitAssistantIdParse uses it.
        /// </summary>
        private void InitConfig()
        {
            InitConfigFilePath();
            InitTemplatePath();
            InitConfigType();
            InitDataTypeMember();
            propNameFile = ConfigFilePath + "\\PropertyName.xml";
            InitPropName();
            InitLabelNameFilter();
            InitAssistantIdParse();
        }
        /// <summary>
        /// For the default config type, the existing manager is left as it is. For any other type a
        /// new one is built from ConfigFilePath\IDVMFileName and set back to null when Init returns
        /// false.
        /// </summary>
        private void InitAssistantIdParse()
        {
            if (MainForm.ConfigType != ConfigType.GalviTor)
            {
                MainForm.AssistantIdManager = new GalviTor.TemplateManager.AssistantIdManager();
                // Path.Combine joins folder and file name, e.g. <config folder> plus
                // "3900_IDVM.xml" under the 3900 type.
                bool readIDVM = MainForm.AssistantIdManager.Init(Path.Combine(MainForm.ConfigFilePath, MainForm.IDVMFileName));
                if (!readIDVM)
                {
                    MainForm.AssistantIdManager = null;
                }
            }
        }
        /// <summary>
        /// Reads three Path elements, chosen by their name attribute, from
        /// ConfigFile\TemplatePath.xml under the start-up folder. A missing file leaves
        /// templateLibPath and BusinessObjPath unset and machineType empty.
        /// </summary>
        private void InitTemplatePath()
        {
            string pathFile = Application.StartupPath + "\\ConfigFile\\TemplatePath.xml";
            if (!File.Exists(pathFile))
                return;
            try
            {
                
                XmlDocument pathDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched. The same setting is used for every XmlDocument in this form.
                pathDoc.XmlResolver = null;
                pathDoc.Load(pathFile);
                XmlElement pathRoot = pathDoc.DocumentElement;
                XmlElement tplLibWay = pathRoot.SelectSingleNode("descendant::Path[@name='TemplateLib']") as XmlElement;
                // Values are relative to the start-up folder, e.g. value "TemplateLib" gives
                // <startup>\TemplateLib. Fields are assigned in order, so an exception partway
                // through leaves the earlier ones set.
                templateLibPath = Application.StartupPath + "\\" + tplLibWay.GetAttribute("value");
                XmlElement businessWay = pathRoot.SelectSingleNode("descendant::Path[@name='BusinessObj']") as XmlElement;
                BusinessObjPath = Application.StartupPath + "\\" + businessWay.GetAttribute("value");
                XmlElement machineWay = pathRoot.SelectSingleNode("descendant::Path[@name='DefaultLib']") as XmlElement;
                // An empty value here makes LoadTemplate fall back to InitMachineType.
                this.machineType = machineWay.GetAttribute("value");
            }
            catch (XmlException xe)
            {
                ExceptionLog.WriteToLogFile(xe);
            }
            catch (XPathException xpe)
            {
                ExceptionLog.WriteToLogFile(xpe);
            }
        }
        /// <summary>
        /// Maps the config type to its pair of ID file names. Unknown types keep the current names.
        /// </summary>
        private void InitConfigType()
        {
            switch (MainForm.ConfigType)
            {
                case ConfigType.GalviTor:
                    InitGalviTor();
                    break;
                case ConfigType.Tpl3900:
                    Init3900();
                    break;
                case ConfigType.Tpl5500:
                    Init5500();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Languages other than the two listed leave ConfigFilePath unchanged.
        /// </summary>
        private void InitConfigFilePath()
        {
            switch (languageType)
            {
                case LanguageType.Chinese:
                    ConfigFilePath = Application.StartupPath + "\\ConfigFile\\Chinese";
                    break;
                case LanguageType.English:
                    ConfigFilePath = Application.StartupPath + "\\ConfigFile\\English";
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Sets the filter string the label-name editor uses, matching the language of the config
        /// files.
        /// </summary>
        private void InitLabelNameFilter()
        {
            switch (languageType)
            {
                case LanguageType.Chinese:
                    LabelNameEditor.LabelNameFilter = "标签";
                    break;
                case LanguageType.English:
                    LabelNameEditor.LabelNameFilter = "Label";
                    break;
                default:
                    break;
            }
        }
        private void InitGalviTor()
        {
            IDFileName = "GalviTor_ID.xml";
            IDVMFileName = "GalviTor_IDVM.xml";
        }
        private void Init3900()
        {
            IDFileName = "3900_ID.xml";
            IDVMFileName = "3900_IDVM.xml";
        }
        private void Init5500()
        {
            IDFileName = "5500_ID.xml";
            IDVMFileName = "5500_IDVSM.xml";
        }
        /// <summary>
        /// The property-name file is optional. Without it, opm is null and RefreshPropertyGrid
        /// shows raw objects.
        /// </summary>
        private void InitPropName()
        {
            if (File.Exists(propNameFile))
            {
                opm = new CustomPropertyManger(propNameFile);
            }
            else
                opm = null;
        }

        /// <summary>
        /// Fills the display-name tables of the property converters from DataTypeMember.xml. If the
        /// file cannot be loaded, a message is shown and the tables keep their previous values. If
        /// any lookup fails while parsing, the six converter tables are reset to null, while
        /// CustomPropertyManger.Common and Advance keep whatever InitCustomProperty had set.
        /// </summary>
        private void InitDataTypeMember()
        {
            string member = ConfigFilePath + "\\DataTypeMember.xml";
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(member);
            }
            catch (Exception e)
            {
                // The message text comes from the resource table, so it follows the UI language
                // rather than the config folder.
                MessageBox.Show(ResourceManager.GetString("FileError"));
                ExceptionLog.WriteToLogFile(e);
                return;
            }
            XmlElement root = xmldoc.DocumentElement;
            try
            {
                InitAligment(root);
                InitLineAligment(root);
                InitBool(root);
                InitDashStyle(root);
                InitDirection(root);
                InitPrintType(root);
                InitCustomProperty(root);
            }
            catch (Exception e)
            {
                
                // All six tables are cleared together, so no converter keeps names from a partly
                // parsed file.
                AlignmentConverter.Names = null;
                LineAlignmentConverter.Names = null;
                BoolValueConverter.Names = null;
                DashStyleConverter.Names = null;
                DirectionConverter.Names = null;
                PrintTypeConverter.Names = null;
                ExceptionLog.WriteToLogFile(e);
            }
        }
        /// <summary>
        /// Each Init method below finds a Type element by its name attribute, then reads the value
        /// attribute of named Member elements. A missing element causes a NullReferenceException,
        /// which InitDataTypeMember catches. The order of each array is fixed here.
        /// </summary>
        private static void InitPrintType(XmlElement root)
        {
            XmlElement PrintTypeElem = root.SelectSingleNode("descendant::Type[@name='PrintType']") as XmlElement;
            XmlElement PaginalElem = PrintTypeElem.SelectSingleNode("descendant::Member[@name='Paginal']") as XmlElement;
            string Paginal = PaginalElem.GetAttribute("value");
            XmlElement SerialElem = PrintTypeElem.SelectSingleNode("descendant::Member[@name='Serial']") as XmlElement;
            string Serial = SerialElem.GetAttribute("value");

            // Two entries: Paginal at index 0, Serial at index 1.
            PrintTypeConverter.Names = new string[] { Paginal, Serial };
        }
        private static void InitDirection(XmlElement root)
        {
            XmlElement DirectionTypeElem = root.SelectSingleNode("descendant::Type[@name='Direction']") as XmlElement;
            XmlElement HorizontalElem = DirectionTypeElem.SelectSingleNode("descendant::Member[@name='Horizontal']") as XmlElement;
            string Horizontal = HorizontalElem.GetAttribute("value");
            XmlElement VerticalElem = DirectionTypeElem.SelectSingleNode("descendant::Member[@name='Vertical']") as XmlElement;
            string Vertical = VerticalElem.GetAttribute("value");

            DirectionConverter.Names = new string[] { Horizontal, Vertical };
        }
        private static void InitDashStyle(XmlElement root)
        {
            XmlElement DashStyleTypeElem = root.SelectSingleNode("descendant::Type[@name='DashStyle']") as XmlElement;
            XmlElement CustomElem = DashStyleTypeElem.SelectSingleNode("descendant::Member[@name='Custom']") as XmlElement;
            string Custom = CustomElem.GetAttribute("value");
            XmlElement DashElem = DashStyleTypeElem.SelectSingleNode("descendant::Member[@name='Dash']") as XmlElement;
            string Dash = DashElem.GetAttribute("value");
            XmlElement DashDotElem = DashStyleTypeElem.SelectSingleNode("descendant::Member[@name='DashDot']") as XmlElement;
            string DashDot = DashDotElem.GetAttribute("value");
            XmlElement DashDotDotElem = DashStyleTypeElem.SelectSingleNode("descendant::Member[@name='DashDotDot']") as XmlElement;
            string DashDotDot = DashDotDotElem.GetAttribute("value");
            XmlElement DotElem = DashStyleTypeElem.SelectSingleNode("descendant::Member[@name='Dot']") as XmlElement;
            string Dot = DotElem.GetAttribute("value");
            XmlElement SolidElem = DashStyleTypeElem.SelectSingleNode("descendant::Member[@name='Solid']") as XmlElement;
            string Solid = SolidElem.GetAttribute("value");

            // Six entries, in this order: Custom, Dash, DashDot, DashDotDot, Dot, Solid.
            DashStyleConverter.Names = new string[] { Custom, Dash, DashDot, DashDotDot, Dot, Solid };
        }
        private static void InitBool(XmlElement root)
        {
            XmlElement boolTypeElem = root.SelectSingleNode("descendant::Type[@name='Bool']") as XmlElement;
            XmlElement trueElem = boolTypeElem.SelectSingleNode("descendant::Member[@name='True']") as XmlElement;
            string True = trueElem.GetAttribute("value");
            XmlElement falseElem = boolTypeElem.SelectSingleNode("descendant::Member[@name='False']") as XmlElement;
            string False = falseElem.GetAttribute("value");

            BoolValueConverter.Names = new string[] { True, False };
        }
        private static void InitAligment(XmlElement root)
        {
            XmlElement alignTypeElem = root.SelectSingleNode("descendant::Type[@name='Alignment']") as XmlElement;
            XmlElement leftElem = alignTypeElem.SelectSingleNode("descendant::Member[@name='Left']") as XmlElement;
            string Left = leftElem.GetAttribute("value");
            XmlElement midElem = alignTypeElem.SelectSingleNode("descendant::Member[@name='Mid']") as XmlElement;
            string Mid = midElem.GetAttribute("value");
            XmlElement rightElem = alignTypeElem.SelectSingleNode("descendant::Member[@name='Right']") as XmlElement;
            string Right = rightElem.GetAttribute("value");

            AlignmentConverter.Names = new string[] { Left, Mid, Right };
        }
        private static void InitLineAligment(XmlElement root)
        {
            XmlElement alignTypeElem = root.SelectSingleNode("descendant::Type[@name='LineAlignment']") as XmlElement;
            XmlElement nearElem = alignTypeElem.SelectSingleNode("descendant::Member[@name='Near']") as XmlElement;
            string Near = nearElem.GetAttribute("value");
            XmlElement centerElem = alignTypeElem.SelectSingleNode("descendant::Member[@name='Center']") as XmlElement;
            string Center = centerElem.GetAttribute("value");
            XmlElement farElem = alignTypeElem.SelectSingleNode("descendant::Member[@name='Far']") as XmlElement;
            string Far = farElem.GetAttribute("value");

            LineAlignmentConverter.Names = new string[] { Near, Center, Far };

        }
        /// <summary>
        /// Sets the category names used by CustomPropertyManger rather than a converter table, so
        /// the catch in InitDataTypeMember does not clear them.
        /// </summary>
        private static void InitCustomProperty(XmlElement root)
        {
            XmlElement alignTypeElem = root.SelectSingleNode("descendant::Type[@name='CustomProperty']") as XmlElement;
            XmlElement common = alignTypeElem.SelectSingleNode("descendant::Member[@name='Common']") as XmlElement;
            string Common = common.GetAttribute("value");
            XmlElement advance = alignTypeElem.SelectSingleNode("descendant::Member[@name='Advance']") as XmlElement;
            string Advance = advance.GetAttribute("value");
            CustomPropertyManger.Common = Common;
            CustomPropertyManger.Advance = Advance;
        }
        /// <summary>
        /// Loads the user's default drawing objects into the static defaults of MakeTemplateForm,
        /// writing the file with plain objects first if it is missing. Objects are matched by type;
        /// when the file holds two of the same kind the later one wins, and other kinds are
        /// ignored. A null or empty read leaves the defaults untouched.
        /// </summary>
        private static void InitUserControlDefaultValue()
        {
            string filePath = DefaultUserSetValuePath;
            if (!File.Exists(filePath))
            {
                // After this, the reader below always has a file to read, unless the write itself
                // fails.
                CreateDefalutFile(filePath);
            }
            TemplateReader reader = new TemplateReader();
            ArrayList objList = reader.Read(filePath);
            if (objList == null || objList.Count == 0)
            {
                return;
            }
            foreach (object obj in objList)
            {
                if (obj is DrawTextRect)
                {
                    switch (((DrawTextRect)obj).Type)
                    {
                        case TextType.Edit:
                            MakeTemplateForm.DefaultEdit = obj as DrawTextRect;
                            break;
                        case TextType.Lable:
                            MakeTemplateForm.DefaultLabel = obj as DrawTextRect;
                            break;
                        case TextType.Title:
                            MakeTemplateForm.DefaultTitle = obj as DrawTextRect;
                            break;
                        default:
                            break;
                    }
                }
                else
                    if (obj is DrawPicRect)
                    {
                        MakeTemplateForm.DefaultPicture = obj as DrawPicRect;
                    }
                    else
                        if (obj is DrawLine)
                        {
                            MakeTemplateForm.DefaultLine = obj as DrawLine;
                        }
            }
        }
        /// <summary>
        /// Writes a default-values template: A4 paper (210 x 297) in vertical direction, paginal,
        /// with one new line, edit, label, title and picture object. This gives
        /// InitUserControlDefaultValue one object of each kind to read.
        /// </summary>
        public static void CreateDefalutFile(string file)
        {
            TemplateWriter tw = new TemplateWriter();
            TplHeadInfo info = new TplHeadInfo();
            info.Direction = Direction.Vertical;
            info.IsOnePageTwoReport = false;
            // Paper size is given as a Size of 210 by 297 together with PaperType.A4.
            info.PaperSize = new Size(210, 297);
            info.PaperType = PaperType.A4;
            info.PrintType = PrintType.Paginal;
            info.TemplateName = "默认值";

            ArrayList objects = new ArrayList();
            DrawLine Line = new DrawLine();
            
            objects.Add(Line);
            DrawTextRect EditRect = new DrawTextRect();
            EditRect.Type = TextType.Edit;
            
            objects.Add(EditRect);
            DrawTextRect LabelRect = new DrawTextRect();
            LabelRect.Type = TextType.Lable;
            
            objects.Add(LabelRect);
            DrawTextRect TitleRect = new DrawTextRect();
            
            TitleRect.Type = TextType.Title;
            
            objects.Add(TitleRect);
            DrawPicRect Pic = new DrawPicRect();
            objects.Add(Pic);
            tw.Write(objects, file, info);           
            tw.Save();
        }
        /// <summary>
        /// Falls back to the first sub-folder of the template library as the machine type. Example:
        /// &lt;lib&gt;\M1 gives "M1", the text after the last separator. With no sub-folders,
        /// machineType is unchanged.
        /// </summary>
        private void InitMachineType()
        {
            if (!Directory.Exists(templateLibPath))
            {
                return;
            }
            string[] subDirectoryEntries = Directory.GetDirectories(templateLibPath);
            if (0 < subDirectoryEntries.Length)
            {
                int pos = subDirectoryEntries[0].LastIndexOfAny(new char[] { '\\', '/' }); // Mono paths use '/'
                machineType = subDirectoryEntries[0].Substring(pos + 1);
            }
        }
        #endregion
        
        #region 文件菜单
        #region 无权限区域

        /// <summary>
        /// Creates a blank template child named from the resource text plus newTemplateIndex. For
        /// example, the third new template is "&lt;NewTemplate&gt;3" with DocName
        /// "&lt;NewTemplate&gt;3.xml". It is marked changed so that closing prompts to save it.
        /// </summary>
        private void ToolStripMenuItemNewTemplate_Click(object sender, EventArgs e)
        {
            this.Text = ResourceManager.GetString("PrintTemplate");
            MakeTemplateForm form = new MakeTemplateForm();
            
            form.MdiParent = this;
            newTemplateIndex++;
            form.TplHeadInfo.TemplateName = ResourceManager.GetString("NewTemplate") + newTemplateIndex.ToString();
            form.DocName = form.TplHeadInfo.TemplateName + ".xml";
            form.Text = form.DocName;
            form.MakeFormType = MakeFormType.Template;
            form.IsChanged = true;
            form.IsNewCreate = true;
            form.AddStar();
            // Setting the zoom text raises TextChanged, which zooms curForm. At this point curForm
            // is still the previously active child, if there is one.
            toolStripComboBoxZoom.Text = form.GetZoom();
            // curForm is set before Show so that RefreshProperty(null) puts this form's header
            // info in the grid.
            curForm = form;
            RefreshProperty(null);
            form.Show();
        }
        #endregion
        /// <summary>
        /// Makes the active template child curForm and brings the title, zoom box and grid in line
        /// with it; every other child stops ruler tracking. Each inactive child also calls
        /// RefreshPropertyGrid(null), which shows curForm's header info. So the grid ends up
        /// showing the active child's selection only when that child is last in MdiChildren.
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            MakeTemplateForm tempForm = null;
            foreach (Form mtf in this.MdiChildren)
            {
                tempForm = mtf as MakeTemplateForm;
                if (tempForm != null)
                {
                    if (ActiveMdiChild == tempForm)
                    {
                        this.curForm = tempForm;
                        curForm.SetRulerTracking(true);
                        this.RefreshTitle();
                        this.toolStripComboBoxZoom.Text = curForm.GetZoom();
                        RefreshPropertyGrid(this.curForm.LastSelected);
                    }
                    else
                    {
                        tempForm.SetRulerTracking(false);
                        RefreshPropertyGrid(null);
                    }
                }
            }
        }
        /// <summary>
        /// Opens a template from a file chosen inside MakeTemplateForm.OpenTemplate. The form stays
        /// hidden until that succeeds; on failure, DocName is removed from the MRU list and the
        /// form is disposed.
        /// </summary>
        private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
            this.Text = ResourceManager.GetString("PrintTemplate");
            MakeTemplateForm form = new MakeTemplateForm();
            form.MdiParent = this;
            // Kept hidden so that a failed open never flashes an empty child.
            form.Hide();
            bool open = form.OpenTemplate();
            if (open)
            {
                // Raises TextChanged on the zoom box, which zooms curForm to 100%.
                toolStripComboBoxZoom.Text = "100%";
                form.Text = form.DocName;
                form.Show();
                mruManager.Add(form.DocName);
            }
            else
            {
                mruManager.Remove(form.DocName);
                form.Dispose();                
            }
        }

        /// <summary>
        /// Saves every child, changed or not. The cast assumes every child is a MakeTemplateForm,
        /// which holds for every child this form creates.
        /// </summary>
        private void ToolStripMenuItemSaveAll_Click(object sender, EventArgs e)
        {
            foreach (Form mtf in this.MdiChildren)
            {
                ((MakeTemplateForm)mtf).SaveTemplate();
            }
        }

        /// <summary>
        /// HasActiveForm only checks that some child exists. The save goes to curForm, and the
        /// title is refreshed only when the save succeeds.
        /// </summary>
        private void ToolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return; 
            bool saved = curForm.SaveTemplate();
            if (saved)
            {
                RefreshTitle();
            }
        }

        /// <summary>
        /// Success adds the possibly new DocName to the MRU list, and failure removes it. Either
        /// way the grid is reset to the header info.
        /// </summary>
        private void ToolStripMenuItemSaveAsTemplate_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (curForm.SaveAsTemplate())
            {
                RefreshTitle();
                mruManager.Add(curForm.DocName);
            }
            else
                mruManager.Remove(curForm.DocName);
            RefreshProperty(null);
        }
        #region 无权限区域
        /// <summary>
        /// Both checks run before printing: a child must exist, and the default printer must be
        /// valid.
        /// </summary>
        private void ToolStripMenuItemPrintTemplate_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (!HasValidPrinter()) return;
            curForm.PrintTemplate();
        }

        #endregion 无权限区域


        private void toolStripBtnID_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemIDSet_Click(sender, e);
        }
        #region 无权限区域
        private void ToolStripMenuItemPreviewTemplate_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (!HasValidPrinter()) return;
            curForm.PreviewTemplate();
        }
        #endregion
        private void ToolStripMenuItemSelect_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.SetActiveTool(DrawToolType.Pointer);
        }

        private void ToolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            Close();
        }
        #region 向导
        private void ToolStripMenuItemTemplateGuide_Click(object sender, EventArgs e)
        {
            panelWizard.Visible = true;
        }
        private void Wizard()
        {
            WizardForm wizardForm = new WizardForm();
            if (DialogResult.OK != wizardForm.ShowDialog())
            {
                return;
            }
            if (wizardForm.info == null)
            {
                return;
            }
            MakeTemplateForm createForm = new MakeTemplateForm();
            createForm.MdiParent = this;
            createForm.CreateNewTemplate(wizardForm.info);
            newTemplateIndex++;
            createForm.TplHeadInfo.TemplateName = ResourceManager.GetString("NewTemplate") + newTemplateIndex.ToString();
            createForm.DocName = createForm.TplHeadInfo.TemplateName + ".xml";
            createForm.Text = createForm.DocName;
            createForm.MakeFormType = MakeFormType.Template;
            createForm.IsChanged = true;
            createForm.IsNewCreate = true;
            createForm.AddStar();
            createForm.Show();
            RefreshProperty(null);
        }
        #endregion 向导


        /// <summary>
        /// Copies an external template file into the library folder of the current machine type,
        /// registers it under the type chosen in TplTypeForm, then reloads the tree. For example,
        /// D:\x\blood.xml with machine type M1 becomes &lt;lib&gt;\M1\blood.xml, and a Template
        /// element with docName "blood.xml" is appended under that type.
        /// </summary>
        private void toolStripMenuItemImportTemplate_Click(object sender, EventArgs e)
        {
            TplTypeForm tplForm = new TplTypeForm();
            if (!Directory.Exists(templateLibPath))
            {
                MessageBox.Show(ResourceManager.GetString("TemplatelibNotFound"));
                return;
            }
            string path = templateLibPath;
            if (!Directory.Exists(path))
            {
                return;
            }

            tplForm.TplRootDir = path;
            if (DialogResult.OK != tplForm.ShowDialog())
            {
                return;
            }
            if (string.IsNullOrEmpty(tplForm.TplTypeName))
            {
                MessageBox.Show(ResourceManager.GetString("MchineTypeCanNotNull"));
                return;
            }

            string tplTypeName = tplForm.TplTypeName;
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "xml files (*.xml)|*.xml|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The text after the last separator is the bare file name, e.g. "blood.xml".
                int pos = dialog.FileName.LastIndexOfAny(new char[] { '\\', '/' }); // Mono paths use '/'
                string name = dialog.FileName.Substring(pos + 1);
                string docName = templateLibPath + "\\" + this.machineType + "\\" + name;
                // An existing file with the same name is refused, never overwritten.
                if (File.Exists(docName))
                {
                    MessageBox.Show(docName + " " + ResourceManager.GetString("FileExist"));
                    return;
                }
                // If the copy succeeds but the config update throws, the copied file stays in
                // place and the tree is not reloaded.
                try
                {
                    File.Copy(dialog.FileName, docName);
                    WriteToConfig(tplTypeName, name);
                }
                catch (Exception err)
                {
                    ExceptionLog.WriteToLogFile(err);
                    return;
                }
                LoadTemplate();
            }
        }

        /// <summary>
        /// Appends a Template element under the child of TemplateConfig.xml whose name attribute
        /// equals tplTypeName. The loop does not stop at the first match, so with duplicate names
        /// the last match receives it.
        /// </summary>
        private void WriteToConfig(string tplTypeName, string name)
        {
            string configFile = templateLibPath + "\\TemplateConfig.xml";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(configFile);
            XmlElement docRoot = doc.DocumentElement;
            
            XmlElement parent = null;
    
            for(int i=0;i<docRoot.ChildNodes.Count;i++ )
            {
                XmlElement child = docRoot.ChildNodes[i] as XmlElement;
                if (tplTypeName == child.GetAttribute("name")) 
                {
                    parent = child;
                }
            }
            XmlElement el = doc.CreateElement("Template");
            el.SetAttribute("docName", name);
            parent.AppendChild(el);
            doc.Save(configFile);
        }

        /// <summary>
        /// Removes the Template entry whose resolved file path equals fileName. The break leaves
        /// only the inner loop, so if entries under several types match, the one found last is
        /// removed; at most one element goes.
        /// </summary>
        private void RefreshTplConfig(string fileName)
        {
            string configFile = templateLibPath + "\\TemplateConfig.xml";
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(configFile);
            XmlElement RemoveItemTypeElem = null;
            XmlElement tempItemElem = null;
            foreach(XmlElement ItemTypeElem in doc.DocumentElement.ChildNodes)
            {
                if (ItemTypeElem.HasChildNodes)
                {
                    foreach (XmlElement ItemElem in ItemTypeElem.ChildNodes)
                    {

                        string docName = ItemElem.GetAttribute("docName");
                        string fileFullName = templateLibPath + "\\" + machineType + "\\" + docName;
                        // GetFullPath normalises both paths (relative parts, separators) before
                        // the string compare, which is case-sensitive.
                        if (Path.GetFullPath(fileName) == Path.GetFullPath(fileFullName))
                        {
                            tempItemElem = ItemElem;
                            RemoveItemTypeElem = ItemTypeElem;
                            break;
                        }
                    }
                }
                   
               

            }
            if (RemoveItemTypeElem != null && tempItemElem != null)
            {
                RemoveItemTypeElem.RemoveChild(tempItemElem);
            }
            // The file is rewritten even when nothing matched.
            doc.Save(configFile);
        }

        /// <summary>
        /// Saves the active template to a new location without touching the MRU list or the title.
        /// </summary>
        private void toolStripMenuItemExportTemplate_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return; 
            curForm.SaveAsTemplate();
        }

        /// <summary>
        /// After undo, redo, cut and delete, the grid follows the child's current selection. Copy
        /// leaves the selection unchanged and skips the refresh.
        /// </summary>
        private void ToolStripMenuItemUndo_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;            
            curForm.Undo();
            RefreshProperty(curForm.LastSelected);
        }

        private void ToolStripMenuItemRedo_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Redo();
            RefreshProperty(curForm.LastSelected);
        }

        private void ToolStripMenuItemCut_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Cut();
            RefreshProperty(curForm.LastSelected);
        }

        private void ToolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Copy();
        }

        private void ToolStripMenuItemPaste_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            // A template holds at most one table, so pasting copied table content is blocked when
            // the template already has one.
            if (curForm.SelectTableForCopy && curForm.HasTable)
            {
                MessageBox.Show(ResourceManager.GetString("OnlyOneTable"));
                return;
            }
            curForm.Paste();
            RefreshProperty(curForm.LastSelected);
        }
        private void ToolStripMenuItemDel_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Delete();
            RefreshProperty(curForm.LastSelected);
        }
        

        private void ToolStripMenuItemStdTools_Click(object sender, EventArgs e)
        {            
            // Floaties are indexed in the order LoadDockControls attached them: 0 is the standard
            // toolbar, 1 the drawing toolbar, 2 the property panel.
            dockExtender.Floaties[0].Show();
        }

        private void ToolStripMenuItemDrawTools_Click(object sender, EventArgs e)
        {            
            dockExtender.Floaties[1].Show();
        }

        private void ToolStripMenuItemTemplateProperties_Click(object sender, EventArgs e)
        {            
            dockExtender.Floaties[2].Show();
        }

        private void ToolStripMenuItemStatus_Click(object sender, EventArgs e)
        {
        }

        private void btnCloseProperty_Click(object sender, EventArgs e)
        {
            dockExtender.Hide(pnlPropertyPaper);
        }
     
        /// <summary>
        /// Each zoom item zooms by a factor, then sets the zoom box text. That raises TextChanged,
        /// which zooms again from the text, so the factor and the text must agree.
        /// </summary>
        private void toolStripMenuItem25Percent_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Zoom(0.25f);
            toolStripComboBoxZoom.Text = "25%";

        }

        private void toolStripMenuItem50Percent_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Zoom(0.50f);
            toolStripComboBoxZoom.Text = "50%";
        }

        private void toolStripMenuItem75Percent_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Zoom(0.75f);
            toolStripComboBoxZoom.Text = "75%";
        }

        private void toolStripMenuItem100Percent_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Zoom(1.00f);
            toolStripComboBoxZoom.Text = "100%";
        }

        private void toolStripMenuItem125Percent_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Zoom(1.25f);
            toolStripComboBoxZoom.Text = "125%";
        }

        private void toolStripMenuItem150Percent_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Zoom(1.50f);
            toolStripComboBoxZoom.Text = "150%";
        }

        private void toolStripMenuItem175Percent_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Zoom(1.75f);
            toolStripComboBoxZoom.Text = "175%";
        }

        private void toolStripMenuItem200Percent_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.Zoom(2.00f);
            toolStripComboBoxZoom.Text = "200%";
        }

        /// <summary>
        /// Checks curForm as well, since HasActiveForm only counts children and curForm may still
        /// be null. The text, e.g. "150%", is handed to MakeTemplateForm.Zoom as a string.
        /// </summary>
        private void toolStripComboBoxZoom_TextChanged(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (curForm == null)
            {
                return;
            }            
            string text = toolStripComboBoxZoom.Text;
            
            curForm.Zoom(text);
        }
        private void ToolStripMenuItemEditText_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.SetActiveTool(DrawToolType.EditRect);
        }
        private void ToolStripMenuItemLine_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.SetActiveTool(DrawToolType.Line);
        }

        private void ToolStripMenuItemTitle_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.SetActiveTool(DrawToolType.TitleRect);
        }

        private void ToolStripMenuItemLabel_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.SetActiveTool(DrawToolType.LableRect);
        }

        private void ToolStripMenuItemPicture_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.SetActiveTool(DrawToolType.PicRect);
        }

        /// <summary>
        /// Same one-table rule as paste: the insert dialog is not shown when the template already
        /// has a table.
        /// </summary>
        private void ToolStripMenuItemTable_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (curForm.HasTable)
            {
                MessageBox.Show(ResourceManager.GetString("OnlyOneTable"));
                return;
            }
            InsterTable();
        }
        private void toolStripMenuItemStrip_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.SetActiveTool(DrawToolType.Strip);
        }

        /// <summary>
        /// Passes the template's paper width and height to the table dialog and inserts the table
        /// parameters it returns. A cancelled dialog inserts nothing.
        /// </summary>
        private void InsterTable()
        {
            if (curForm != null)
            {
                if (!HasActiveForm()) return;
                int paperWidth;
                int paperHeight;
                Size sz = curForm.TplHeadInfo.PaperSize;
                paperWidth = sz.Width;
                paperHeight = curForm.TplHeadInfo.PaperSize.Height;
                InsterTableForm tableForm = new InsterTableForm(paperWidth, paperHeight);
                if (tableForm.ShowDialog() == DialogResult.OK)
                {
                    TablePara para = tableForm.GetTablePara();

                    curForm.InsterTable(para);
                }
            }

        }
        # region 业务对象
        /// <summary>
        /// The head, body and tail items add a business object of that type to the active template.
        /// </summary>
        private void toolStripMenuItemTemplateHead_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.AddNewBsObj(BsObjType.Head);
        }
        private void ToolStripMenuItemBusiness_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.AddNewBsObj(BsObjType.Body);
        }
        private void ToolStripMenuItemTemplateTail_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.AddNewBsObj(BsObjType.Tail);
        }
        #endregion 业务对象

        #region 业务对象菜单

        /// <summary>
        /// 新建业务对象窗体
        /// </summary>
        private void ToolStripMenuItemNewBusinessObj_Click(object sender, EventArgs e)
        {
            // Creates an empty business-object child with no name counter and marks it changed so
            // that closing prompts. RefreshTitle acts on curForm and leaves the titles alone while
            // its BsObjInfo is null.
            this.Text = ResourceManager.GetString("PrintTemplate");
            MakeTemplateForm form = new MakeTemplateForm();
            
            form.Text = "";
            form.MdiParent = this;
            form.IsChanged = true;
            form.MakeFormType = MakeFormType.BusinessObj;
            form.AddStar();
            form.Show();
            RefreshTitle();
        }
        /// <summary>
        /// 保存业务对象
        /// </summary>
        private void ToolStripMenuItemSaveBusinessObj_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            // BusinessObjPath comes from TemplatePath.xml. When it is null or the folder is
            // missing, an error is shown and nothing is saved.
            if (!Directory.Exists(BusinessObjPath))
            {
                MessageBox.Show(ResourceManager.GetString("BusinessObjPathError"));
                return;
            }
            curForm.SaveBussinessObj();
        }
        
        /// <summary>
        /// 打开
        /// </summary>
        private void ToolStripMenuItemOpenBsObj_Click(object sender, EventArgs e)
        {
            this.Text = ResourceManager.GetString("Business");
            MakeTemplateForm form = new MakeTemplateForm();
            form.MdiParent = this;
            form.Hide();
            // As with templates, the form is created hidden and disposed when OpenBsObj fails. Its
            // type is set to business object only after a successful open.
            bool open = form.OpenBsObj();
            if (open)
            {
                form.MakeFormType = MakeFormType.BusinessObj;
                form.Show();
                RefreshTitle();
            }
            else
            {
                form.Dispose();
            }
        }
        /// <summary>
        /// 另存
        /// </summary>
        private void ToolStripMenuItemSaveAsBsObj_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (!Directory.Exists(BusinessObjPath))
            {
                MessageBox.Show(ResourceManager.GetString("BusinessObjPathError"));
                return;
            }
            curForm.SaveAsBussinessObj();
        }      
        #endregion //业务对象菜单       
  
        /// <summary>
        /// The alignment and sizing items pass a DrawObjFormat to ToolFormat; equal spacing uses
        /// HorizontalSame and VerticalSame instead.
        /// </summary>
        private void ToolStripMenuItemAlignLeft_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.ToolFormat(DrawObjFormat.LeftAlign);            
        }

        private void ToolStripMenuItemAlignRight_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.ToolFormat(DrawObjFormat.RightAlign);            
        }

        private void ToolStripMenuItemAlignTop_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.ToolFormat(DrawObjFormat.TopAlign);
        }

        private void ToolStripMenuItemAlignBottom_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.ToolFormat(DrawObjFormat.BottomAlign);
        }
        private void ToolStripMenuItemHEqual_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.HorizontalSame();
        }

        private void ToolStripMenuItemVEqual_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.VerticalSame();
        }
        private void ToolStripMenuItemSameHeight_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.ToolFormat(DrawObjFormat.SameHeight);
        }

        private void ToolStripMenuItemSameWidth_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.ToolFormat(DrawObjFormat.SameWidth);
        }

        private void ToolStripMenuItemSameSize_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.ToolFormat(DrawObjFormat.SameSize);
        }

        private void ToolStripMenuItemIDSet_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.SetID(); 
        }
        /// <summary>
        /// Lets the user pick another machine type under the library root and reloads the tree for
        /// it. A cancelled dialog changes nothing.
        /// </summary>
        private void ToolStripMenuItemLoadTemplateLib_Click(object sender, EventArgs e)
        {
            TplLibInfoForm tilf = new TplLibInfoForm();
            tilf.RootDir = templateLibPath;
            if (DialogResult.OK != tilf.ShowDialog())
            {
                return;
            }
            machineType = tilf.MachineTypeName;
            this.LoadTemplate();
        }

        /// <summary>
        /// InitConfig and StatusShow run even when the dialog is cancelled, so the config files are
        /// read again. Only OK changes the type, which is then also stored through ConfigManager.
        /// </summary>
        private void ToolStripMenuItemConfig_Click(object sender, EventArgs e)
        {
            ConfigTypeForm ctp = new ConfigTypeForm();
            if (DialogResult.OK == ctp.ShowDialog())
            {
                MainForm.ConfigType = ctp.ConfigType;
                this.configManger.ConfigType = MainForm.ConfigType;
            }
            InitConfig();
            StatusShow();
            if (!HasActiveForm()) return;
            // Only curForm gets its IDs refreshed here; other open children are not touched.
            curForm.RefreshIDAndAssistantID();
            RefreshProperty(lastSelected);
        }
        /// <summary>
        /// After the default-values dialog closes, the defaults are reloaded from file whatever the
        /// dialog returned.
        /// </summary>
        private void ToolStripMenuItemDefaultValue_Click(object sender, EventArgs e)
        {
            DefaultValueForm dv = new DefaultValueForm();
            dv.ShowDialog();
            InitUserControlDefaultValue();
        }
        /// <summary>
        /// Only allowed under the 3900 config type. Success adds DocName to the MRU list and
        /// failure removes it; the 5500 save below follows the same pattern.
        /// </summary>
        private void ToolStripMenuItemSave3900_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (MainForm.ConfigType != ConfigType.Tpl3900)
            {
                MessageBox.Show(ResourceManager.GetString("ConfigError"));
                return;
            }

            if (curForm.Save3900())
            {
                RefreshTitle();
                mruManager.Add(curForm.DocName);
            }
            else
                mruManager.Remove(curForm.DocName);
        }

        private void ToolStripMenuItemSave5500Plus_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (MainForm.ConfigType != ConfigType.Tpl5500)
            {
                MessageBox.Show(ResourceManager.GetString("ConfigError"));
                return;
            }

            if (curForm.Save5500Plus())
            {
                RefreshTitle();
                mruManager.Add(curForm.DocName);
            }
            else
                mruManager.Remove(curForm.DocName);
        }
        /// <summary>
        /// Resizes a selected picture under the 5500 config type. With inch = 25.4, the width is
        /// 25.4*142/72 = 50.09, giving 50. Hist pictures get height 25.4*(65+30)/72 = 33.51, giving
        /// 34; other pictures get 25.4*124/72 = 43.74, giving 44. Convert.ToInt32 rounds to the
        /// nearest integer.
        /// </summary>
        private void Default55TplPicSize()
        {
            if (MainForm.ConfigType != ConfigType.Tpl5500)
            {
                return;
            }
            if (lastSelected is DrawPicRect)
            {
                double inch = 25.4;
                int picHeight = 30; 
                int wideWidth = Convert.ToInt32(inch * 142 / 72);
                int wideHeight = Convert.ToInt32(inch * (65 + picHeight) / 72);
                int hehightWidth = Convert.ToInt32(inch * 124 / 72);
                DrawPicRect drawPic = lastSelected as DrawPicRect;
                    // The picture kind comes from the object's IDVM value through Tpl55Converter.
                    if (Tpl55Converter.GetPicType(drawPic.IDVM) == PicType.Hist)
                    {
                        drawPic.SetWidth(wideWidth);
                        drawPic.SetHeight(wideHeight);                         
                    }
                    else
                    {
                        drawPic.SetWidth(wideWidth);
                        drawPic.SetHeight(hehightWidth);
                    }
            }
        }
        /// <summary>
        /// Toolbar buttons forward to the matching menu handlers, so both share the same checks.
        /// </summary>
        private void toolStripBtnSelect_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSelect_Click(sender, e);
        }

        private void toolStripBtnLine_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemLine_Click(sender, e);
        }

        private void toolStripBtnTitleRect_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemTitle_Click(sender, e);
        }

        private void toolStripBtnLabelRect_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemLabel_Click(sender, e);
        }

        private void toolStripBtnEditRect_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemEditText_Click(sender, e);
        }

        private void toolStripBtnPic_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemPicture_Click(sender, e);
        }

        private void toolStripBtnTable_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemTable_Click(sender, e);
        }
        private void toolStripButtonStrip_Click(object sender, EventArgs e)
        {
            toolStripMenuItemStrip_Click(sender, e);
        }

        private void toolStripBtnLeft_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAlignLeft_Click(sender, e);
        }

        private void toolStripBtnRight_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAlignRight_Click(sender, e);
        }

        private void toolStripBtnTop_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAlignTop_Click(sender, e);
        }

        private void toolStripBtnBottom_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemAlignBottom_Click(sender, e);
        }

        private void toolStripBtnSameWidth_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSameWidth_Click(sender, e);
        }

        private void toolStripBtnSameHeight_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSameHeight_Click(sender, e);
        }

        private void toolStripBtnSameSize_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSameSize_Click(sender, e);
        }

        private void toolStripBtnNew_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemNewTemplate_Click(sender, e);
        }

        private void toolStripBtnOpen_Click(object sender, EventArgs e)
        {
            toolStripMenuItemOpen_Click(sender, e);
        }

        private void toolStripBtnSave_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSave_Click(sender, e);
        }

        private void toolStripBtnSaveAs_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemSaveAsTemplate_Click(sender, e);
        }

        /// <summary>
        /// Deletes the active template, reloads the tree if its tab is shown, then removes the
        /// template's entry from TemplateConfig.xml.
        /// </summary>
        private void ToolStripMenuItemDelTemplate_Click(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;            
            curForm.DeleteTemplate();
            RefreshTplLib();
            RefreshTplConfig(curForm.DocName);
        }

        private void toolStripBtnPrint_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemPrintTemplate_Click(sender, e);
        }

        private void toolStripBtnPreview_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemPreviewTemplate_Click(sender, e);
        }

        private void toolStripButtonUndo_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemUndo_Click(sender, e);
        }

        private void toolStripButtonRedo_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemRedo_Click(sender, e);
        }

        private void toolStripBtnEqualHDis_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemHEqual_Click(sender, e);
        }

        private void toolStripBtnEqualVDis_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemVEqual_Click(sender, e);
        }

        /// <summary>
        /// The toolbar delete button deletes the template file, not a selected drawing object.
        /// </summary>
        private void toolStripBtnDelete_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemDelTemplate_Click(sender, e);
        }
        #endregion

        #region 模板库

        /// <summary>
        /// Builds a two-level tree from TemplateConfig.xml: one node per type element, and under it
        /// one child per Template whose file header could be read, with the docName kept in Tag. A
        /// type node is added whenever its element has children, even if none of its files could be
        /// read. Any exception is logged and leaves the tree as far as it was filled.
        /// </summary>
        private void FillDirectoryTree(TreeView tvw, string rootDirectoryName)
        {
            tvw.Nodes.Clear();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // The config file sits in the library root, while the template files are read from
                // rootDirectoryName, the machine-type sub-folder.
                doc.Load(Path.Combine(templateLibPath, "TemplateConfig.xml"));
                if (!doc.DocumentElement.HasChildNodes)
                {
                    return;
                }
                foreach (XmlElement ItemTypeElem in doc.DocumentElement.ChildNodes)
                {
                    TreeNode node = new TreeNode(ItemTypeElem.GetAttribute("name"));
                    
                    if (ItemTypeElem.HasChildNodes)
                    {
                        foreach (XmlElement ItemElem in ItemTypeElem.ChildNodes)
                        {

                            string docName = ItemElem.GetAttribute("docName");
                            string fileFullName = Path.Combine(rootDirectoryName, docName);
                            // Only the header is read here, and its TemplateName becomes the node
                            // text. A null result leaves that entry out of the tree.
                            TplHeadInfo itemInfo = TemplateReader.ReadTemplateInfo(fileFullName);
                            if (itemInfo != null)
                            {
                                TreeNode itemNode = new TreeNode(itemInfo.TemplateName);                                
                                itemNode.Tag = docName;
                                node.Nodes.Add(itemNode);
                            }

                        }
                        tvw.Nodes.Add(node);
                    }
                    
                }
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
            }
        }
        /// <summary>
        /// Returns without touching the tree when the library folder is missing, which includes a
        /// null path or the empty path set for read-only users. Example: library C:\app\Lib with
        /// machine type M1 reads templates from C:\app\Lib\M1.
        /// </summary>
        private void LoadTemplate()
        {
            if (!Directory.Exists(templateLibPath))
                return;
            // The machine type is resolved only once; later calls keep the value found first.
            if (string.IsNullOrEmpty(machineType))
            {
                InitMachineType();
            }
            string rootDirectoryName = templateLibPath + "\\" + machineType;
            FillDirectoryTree(treeViewTemplate, rootDirectoryName);

        }
        /// <summary>
        /// Opens the leaf chosen in AfterSelect; type nodes leave selectFile null, and then nothing
        /// happens. Success adds the path to the MRU list, and failure removes it and closes the
        /// hidden form.
        /// </summary>
        private void treeViewTemplate_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                string root = templateLibPath + "\\";
                MakeTemplateForm form = new MakeTemplateForm();
                form.MdiParent = this;
                form.Hide();
                if (selectFile != null && selectFile.Length != 0)
                {
                    string dest = root + "\\" + machineType + "\\" + selectFile;
                    bool open = form.OpenTemplate(dest);
                    if (open)
                    {
                        mruManager.Add(dest);
                        form.Show();
                    }
                    else
                    {
                        mruManager.Remove(dest);
                        form.Close();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                return;
            }
        }

        /// <summary>
        /// Only leaves with a Tag set selectFile. Selecting a type node clears it, so a later
        /// double-click does nothing.
        /// </summary>
        private void treeViewTemplate_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null)
                return;
            if (e.Node.Nodes == null)
            {
                return;
            }
            selectFile = null;
            if (e.Node.Nodes.Count == 0 && e.Node.Tag != null)
            {
                selectFile = e.Node.Tag.ToString();
            }
        }
        #endregion

        #region privateMethod


        /// <summary>
        /// new PrinterSettings refers to the default printer. IsValid is false when there is none,
        /// and a message is shown instead.
        /// </summary>
        private static bool HasValidPrinter()
        {
            PrinterSettings pts = new PrinterSettings();
            if (pts.IsValid)
            {
                return true;
            }
            MessageBox.Show(ResourceManager.GetString("NoValidPrinter"));
            return false;
        }

        /// <summary>
        /// Clears the grid when there is no curForm, and shows curForm's header info when nothing
        /// is selected. With opm loaded, objects are wrapped so that the grid shows the names from
        /// PropertyName.xml, sorted by category.
        /// </summary>
        private void RefreshPropertyGrid(object o)
        {           
            if (curForm == null)
            {
                propertyGrid.SelectedObject = null;
                return;
            }
            if (o == null)
                propertyGrid.SelectedObject = opm == null ? (object)curForm.TplHeadInfo : opm.GetObjectPropertyCollection(curForm.TplHeadInfo);
            else
                propertyGrid.SelectedObject = opm == null ? o : (object)opm.GetObjectPropertyCollection(o);
            propertyGrid.PropertySort = PropertySort.Categorized;
        }

        /// <summary>
        /// Entry point for DrawArea's static selection event and for the handlers here. A selected
        /// object with a PrintID also gets its text updated through ChangeTextByStrId; any non-null
        /// o is treated as a DrawObject.
        /// </summary>
        private void RefreshProperty(object o)
        {
            lastSelected = o;
            if (lastSelected != null && !string.IsNullOrEmpty(((DrawObject)lastSelected).PrintID))
            {
                curForm.ChangeTextByStrId(((DrawObject)lastSelected).PrintID);
            }
            
            RefreshPropertyGrid(o);
        }
        /// <summary>
        /// When curForm.IsOutOffRange reports true, the last change is undone straight away.
        /// </summary>
        private void RefreshDrawArea()
        {
            if (!HasActiveForm()) return;
            if (curForm.IsOutOffRange())
            {
                this.curForm.Undo();
            }
        }

        /// <summary>
        /// Order: apply the edit, undo it if it is out of range, resize pictures under the 5500
        /// type, then mark the child changed and rebuild the grid from its current selection.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (!HasActiveForm()) return;
            curForm.RefreshPropertyValue(e, propNameFile);
            RefreshDrawArea();
            if (MainForm.ConfigType == ConfigType.Tpl5500)
            {
                Default55TplPicSize();
            }
            
            // Marking the child changed and adding the star makes the close prompt include this
            // form.
            curForm.IsChanged = true;
            curForm.AddStar();
            RefreshPropertyGrid(curForm.LastSelected);
        }

        /// <summary>
        /// Opens a recent file picked from the MRU menu. Unlike the other open paths, the main
        /// window title is set to the document name here. A failed open drops the entry from the
        /// list.
        /// </summary>
        private void mruManager_MruOpenEvent(object sender, MruFileOpenEventArgs e)
        {
            this.Text = ResourceManager.GetString("PrintTemplate");
            MakeTemplateForm form = new MakeTemplateForm();
            
            form.MdiParent = this;
            bool open = form.OpenTemplate(e.FileName);
            
            if (open)
            {
                toolStripComboBoxZoom.Text = "100%";
                this.Text = form.DocName;
                form.Show();
                mruManager.Add(e.FileName);
            }
            else              
            {
                form.Dispose();
                mruManager.Remove(e.FileName);
            }
            RefreshProperty(null);
        }
        /// <summary>
        /// Answers MakeTemplateForm's static query: returns true when an open child has a business
        /// object with the same name and type.
        /// </summary>
        public bool IsOpenBsObj(string name, BsObjType bt)
        {
            bool re = false;
            foreach (Form mtf in this.MdiChildren)
            {
                MakeTemplateForm tempForm = (MakeTemplateForm)mtf;
                if (tempForm != null && tempForm.BsObjInfo != null && tempForm.BsObjInfo.Name == name && tempForm.BsObjInfo.BsType == bt)
                {                                   
                    return true;                    
                }
            }
            return re;
        }

        /// <summary>
        /// Answers MakeTemplateForm's static query. An open child whose DocName resolves to the
        /// same full path is activated, and true is returned.
        /// </summary>
        public bool IsOpenTemplate(string name)
        {
            bool re = false;
            foreach (Form mtf in this.MdiChildren)
            {
                MakeTemplateForm tempForm = (MakeTemplateForm)mtf;
                if (tempForm != null && !string.IsNullOrEmpty(tempForm.DocName) && Path.GetFullPath(tempForm.DocName) == Path.GetFullPath(name)) 
                {
                    tempForm.Activate();
                    return true;
                }
            }
            return re;
        }
        #endregion

        /// <summary>
        /// Attaches the two toolbars and the property panel to the dock extender. The attach order
        /// fixes the Floaties indices 0 to 2 that the view menu uses, and each floaty reports
        /// docking through floaty_Docking.
        /// </summary>
        private void LoadDockControls()
        {
            dockExtender = new DockExtender(this);
            IFloaty floaty = dockExtender.Attach
            (
                toolStripStandardTools,
                toolStripStandardTools,
                null
            );
            floaty.DockOnInside = false;
            floaty.Docking += this.floaty_Docking;

            floaty = dockExtender.Attach
            (
                toolStripDrawTools,
                toolStripDrawTools,
                null
            );
            floaty.DockOnInside = false;
            floaty.Docking += this.floaty_Docking;

            floaty = dockExtender.Attach
            (
                pnlPropertyPaper,
                label,
                splitter1
            );
            floaty.Text = "";
            floaty.Docking += this.floaty_Docking;
            
        }

        /// <summary>
        /// Sending the menu and status strips to the back of the z-order makes WinForms dock them
        /// first, so they stay on the outer edges when a floaty docks again.
        /// </summary>
        private void floaty_Docking(object sender, EventArgs e)
        {
            this.menuStrip.SendToBack();
            this.statusStrip.SendToBack();
            this.BringToFront();
        }

        /// <summary>
        /// Switching tabs reloads the template tree when the library tab, index 1, is selected.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshTplLib();
        }
        private void RefreshTplLib()
        {
            if (1 == tabControl1.SelectedIndex)
            {
                LoadTemplate();
            }
        }
        /// <summary>
        /// True when at least one MDI child exists. It does not check whether curForm is set.
        /// </summary>
        private bool HasActiveForm()
        {
            if (0 < this.MdiChildren.Length)
            {
                return true; 
            }
            return false;
        }

        /// <summary>
        /// Template children show their full DocName path as title; business objects show their
        /// name, and nothing changes while BsObjInfo is null.
        /// </summary>
        private void RefreshTitle()
        {
            if (!HasActiveForm())
            {
                return;
            }
            switch (curForm.MakeFormType)
            {
                case MakeFormType.Template:
                    curForm.Text = Path.GetFullPath(curForm.DocName);
                    this.Text = ResourceManager.GetString("PrintTemplate");
                    break;
                case MakeFormType.BusinessObj:
                    if (curForm.BsObjInfo == null)
                    {
                        return;
                    }
                    curForm.Text = curForm.BsObjInfo.Name;
                    this.Text = ResourceManager.GetString("Business");
                    break;
            }
        }

        /// <summary>
        /// Under the default config, fills an empty PrintID with a common ID for lines and titles.
        /// Labels and edits, and objects that already have an ID, keep theirs.
        /// </summary>
        private void DefaultID()
        {
            DrawObject drawObj = lastSelected as DrawObject;
            if (drawObj == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(drawObj.PrintID))
            {
                return;
            }
            if (lastSelected is DrawLine)
            {
                DrawLine lineObj = lastSelected as DrawLine ;
                if (lineObj != null)
                {
                    lineObj.PrintID = "PRINTID_COMMON_LINE";
                }
            }
            if (lastSelected is DrawTextRect)
            {
                DrawTextRect textRectObj = lastSelected as DrawTextRect;
                if (textRectObj != null)
                {
                    switch (textRectObj.Type)
                    {
                        case TextType.Lable:
                        case TextType.Edit :
                            break;
                        case TextType.Title:
                            textRectObj.PrintID = "PRINTID_COMMON_TITLE";
                            break;
                        default:
                            return;

                    }
                }
            }
        }

        /// <summary>
        /// Any grid selection of a draw object marks curForm changed. The config-specific defaults
        /// then run on lastSelected.
        /// </summary>
        private void propertyGrid_SelectedObjectsChanged(object sender, EventArgs e)
        {
            if (!HasActiveForm()) return;
            if (lastSelected is GalviTor.DrawObjs.DrawObject)
            {
                curForm.IsChanged = true;
                curForm.AddStar();
            }
            if (MainForm.ConfigType == ConfigType.GalviTor)
            {
                DefaultID(); 
            }
            if (MainForm.ConfigType == ConfigType.Tpl5500)
            {
                Default55TplPicSize();
            }
        }

        /// <summary>
        /// Status bar text for the current config type. Unknown types show the config-error text.
        /// </summary>
        private void StatusShow()
        {
            switch (MainForm.ConfigType)
            {
                case ConfigType.GalviTor:
                    this.toolStripStatusLabelConfigType.Text = ResourceManager.GetString("ConfigGalviTor");
                    break;
                case ConfigType.Tpl3900:
                    this.toolStripStatusLabelConfigType.Text = ResourceManager.GetString("Config3900");
                    break;
                case ConfigType.Tpl5500:
                    this.toolStripStatusLabelConfigType.Text = ResourceManager.GetString("Config5500");
                    break;
                default:
                    this.toolStripStatusLabelConfigType.Text = ResourceManager.GetString("ConfigError");
                    break;
            }
        }

        
        private void RefreshDefault()
        {
            InitUserControlDefaultValue();            
        }
        private void btnCloseWizard_Click(object sender, EventArgs e)
        {
            panelWizard.Visible = false;
        }

        

        private void linkLblBlank_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ToolStripMenuItemNewTemplate_Click(sender, e);
        }

        private void linkLblWizard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Wizard();
        }

        private void linkLblFromTpl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CreateFromTpl();
        }

        /// <summary>
        /// Sets ShowWelcome to true in the exe's config file. When the key is absent, the indexer
        /// returns null and the resulting exception is logged.
        /// </summary>
        private void ToolStripMenuItemShowWelcome_Click(object sender, EventArgs e)
        {
            Configuration cfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            try
            {
                cfg.AppSettings.Settings["ShowWelcome"].Value = "true";
                cfg.Save();
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
            }
        }

        private void ToolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            AboutDialog dialog = new AboutDialog();
            dialog.ShowDialog();
        }

        /// <summary>
        /// English uses the -en help file. A missing file is skipped without a message.
        /// </summary>
        private void toolStripMenuItemContent_Click(object sender, EventArgs e)
        {
            string helpFile = Path.Combine(Application.StartupPath, ".\\Help\\CustomTemplateHelp.chm");
            if (LanguageType.English == this.languageType)
            {
                helpFile = Path.Combine(Application.StartupPath, ".\\Help\\CustomTemplateHelp-en.chm");
            }
            if (File.Exists(helpFile))
            {
                Help.ShowHelp(this, helpFile);
            }
        }        
    }
}
