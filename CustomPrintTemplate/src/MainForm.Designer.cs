namespace CustomPrintTemplate
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.ToolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTemplateGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemNewTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveAsTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemImportTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExportTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemPrintTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPreviewTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMru = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaste1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemStdTools = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDrawTools = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTemplateProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem25Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem50Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem75Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem100Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem125Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem150Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem175Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem200Percent = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemInster = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemLine = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEditText = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTemplateHead = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemBusiness = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTemplateTail = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBussinessObj = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemNewBusinessObj = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOpenBsObj = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveBusinessObj = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveAsBsObj = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFormate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAlignRight = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAlignTop = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAlignBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemHEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemVEqual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemSameWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSameHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSameSize = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSet = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemIDSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLoadTemplateLib = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDefaultValue = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemShowWelcome = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEmbed = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3900 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSave3900 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem5500Plus = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSave5500Plus = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemContent = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelConfigType = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStandardTools = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnPreview = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripComboBoxZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnID = new System.Windows.Forms.ToolStripButton();
            this.toolStripDrawTools = new System.Windows.Forms.ToolStrip();
            this.toolStripBtnSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnLine = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnTitleRect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnLabelRect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnEditRect = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnPic = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStrip = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnTop = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnEqualHDis = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnEqualVDis = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnSameWidth = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSameHeight = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnSameSize = new System.Windows.Forms.ToolStripButton();
            this.pnlPropertyPaper = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.treeViewTemplate = new System.Windows.Forms.TreeView();
            this.btnCloseProperty = new System.Windows.Forms.Button();
            this.label = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolStripStatusLabelConfig = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelCongig = new System.Windows.Forms.ToolStripStatusLabel();
            this.panelWizard = new System.Windows.Forms.Panel();
            this.linkLblFromTpl = new System.Windows.Forms.LinkLabel();
            this.linkLblWizard = new System.Windows.Forms.LinkLabel();
            this.linkLblBlank = new System.Windows.Forms.LinkLabel();
            this.btnCloseWizard = new System.Windows.Forms.Button();
            this.lblWizard = new System.Windows.Forms.Label();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStripStandardTools.SuspendLayout();
            this.toolStripDrawTools.SuspendLayout();
            this.pnlPropertyPaper.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panelWizard.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            resources.ApplyResources(this.menuStrip, "menuStrip");
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemFile,
            this.ToolStripMenuItemEdit,
            this.ToolStripMenuItemView,
            this.ToolStripMenuItemInster,
            this.toolStripMenuItemBussinessObj,
            this.ToolStripMenuItemFormate,
            this.ToolStripMenuItemSet,
            this.ToolStripMenuItemEmbed,
            this.ToolStripMenuItemHelp});
            this.menuStrip.Name = "menuStrip";
            // 
            // ToolStripMenuItemFile
            // 
            resources.ApplyResources(this.ToolStripMenuItemFile, "ToolStripMenuItemFile");
            this.ToolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemTemplateGuide,
            this.toolStripSeparator1,
            this.ToolStripMenuItemNewTemplate,
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemSave,
            this.ToolStripMenuItemSaveAll,
            this.ToolStripMenuItemSaveAsTemplate,
            this.ToolStripMenuItemDelTemplate,
            this.toolStripSeparator19,
            this.toolStripMenuItemImportTemplate,
            this.toolStripMenuItemExportTemplate,
            this.toolStripSeparator2,
            this.ToolStripMenuItemPrintTemplate,
            this.ToolStripMenuItemPreviewTemplate,
            this.toolStripSeparator3,
            this.toolStripMenuItemMru,
            this.toolStripSeparator17,
            this.ToolStripMenuItemExit});
            this.ToolStripMenuItemFile.Name = "ToolStripMenuItemFile";
            // 
            // ToolStripMenuItemTemplateGuide
            // 
            resources.ApplyResources(this.ToolStripMenuItemTemplateGuide, "ToolStripMenuItemTemplateGuide");
            this.ToolStripMenuItemTemplateGuide.Name = "ToolStripMenuItemTemplateGuide";
            this.ToolStripMenuItemTemplateGuide.Click += new System.EventHandler(this.ToolStripMenuItemTemplateGuide_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // ToolStripMenuItemNewTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemNewTemplate, "ToolStripMenuItemNewTemplate");
            this.ToolStripMenuItemNewTemplate.Name = "ToolStripMenuItemNewTemplate";
            this.ToolStripMenuItemNewTemplate.Click += new System.EventHandler(this.ToolStripMenuItemNewTemplate_Click);
            // 
            // toolStripMenuItemOpen
            // 
            resources.ApplyResources(this.toolStripMenuItemOpen, "toolStripMenuItemOpen");
            this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
            this.toolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // toolStripMenuItemSave
            // 
            resources.ApplyResources(this.toolStripMenuItemSave, "toolStripMenuItemSave");
            this.toolStripMenuItemSave.Name = "toolStripMenuItemSave";
            this.toolStripMenuItemSave.Click += new System.EventHandler(this.ToolStripMenuItemSave_Click);
            // 
            // ToolStripMenuItemSaveAll
            // 
            resources.ApplyResources(this.ToolStripMenuItemSaveAll, "ToolStripMenuItemSaveAll");
            this.ToolStripMenuItemSaveAll.Name = "ToolStripMenuItemSaveAll";
            this.ToolStripMenuItemSaveAll.Click += new System.EventHandler(this.ToolStripMenuItemSaveAll_Click);
            // 
            // ToolStripMenuItemSaveAsTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemSaveAsTemplate, "ToolStripMenuItemSaveAsTemplate");
            this.ToolStripMenuItemSaveAsTemplate.Name = "ToolStripMenuItemSaveAsTemplate";
            this.ToolStripMenuItemSaveAsTemplate.Click += new System.EventHandler(this.ToolStripMenuItemSaveAsTemplate_Click);
            // 
            // ToolStripMenuItemDelTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemDelTemplate, "ToolStripMenuItemDelTemplate");
            this.ToolStripMenuItemDelTemplate.Name = "ToolStripMenuItemDelTemplate";
            this.ToolStripMenuItemDelTemplate.Click += new System.EventHandler(this.ToolStripMenuItemDelTemplate_Click);
            // 
            // toolStripSeparator19
            // 
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            // 
            // toolStripMenuItemImportTemplate
            // 
            resources.ApplyResources(this.toolStripMenuItemImportTemplate, "toolStripMenuItemImportTemplate");
            this.toolStripMenuItemImportTemplate.Name = "toolStripMenuItemImportTemplate";
            this.toolStripMenuItemImportTemplate.Click += new System.EventHandler(this.toolStripMenuItemImportTemplate_Click);
            // 
            // toolStripMenuItemExportTemplate
            // 
            resources.ApplyResources(this.toolStripMenuItemExportTemplate, "toolStripMenuItemExportTemplate");
            this.toolStripMenuItemExportTemplate.Name = "toolStripMenuItemExportTemplate";
            this.toolStripMenuItemExportTemplate.Click += new System.EventHandler(this.toolStripMenuItemExportTemplate_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // ToolStripMenuItemPrintTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemPrintTemplate, "ToolStripMenuItemPrintTemplate");
            this.ToolStripMenuItemPrintTemplate.Name = "ToolStripMenuItemPrintTemplate";
            this.ToolStripMenuItemPrintTemplate.Click += new System.EventHandler(this.ToolStripMenuItemPrintTemplate_Click);
            // 
            // ToolStripMenuItemPreviewTemplate
            // 
            resources.ApplyResources(this.ToolStripMenuItemPreviewTemplate, "ToolStripMenuItemPreviewTemplate");
            this.ToolStripMenuItemPreviewTemplate.Name = "ToolStripMenuItemPreviewTemplate";
            this.ToolStripMenuItemPreviewTemplate.Click += new System.EventHandler(this.ToolStripMenuItemPreviewTemplate_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripMenuItemMru
            // 
            resources.ApplyResources(this.toolStripMenuItemMru, "toolStripMenuItemMru");
            this.toolStripMenuItemMru.Name = "toolStripMenuItemMru";
            // 
            // toolStripSeparator17
            // 
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            // 
            // ToolStripMenuItemExit
            // 
            resources.ApplyResources(this.ToolStripMenuItemExit, "ToolStripMenuItemExit");
            this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
            this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
            // 
            // ToolStripMenuItemEdit
            // 
            resources.ApplyResources(this.ToolStripMenuItemEdit, "ToolStripMenuItemEdit");
            this.ToolStripMenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemUndo,
            this.ToolStripMenuItemRedo,
            this.toolStripSeparator4,
            this.ToolStripMenuItemCut,
            this.ToolStripMenuItemCopy,
            this.ToolStripMenuItemPaste1,
            this.ToolStripMenuItemDel});
            this.ToolStripMenuItemEdit.Name = "ToolStripMenuItemEdit";
            // 
            // ToolStripMenuItemUndo
            // 
            resources.ApplyResources(this.ToolStripMenuItemUndo, "ToolStripMenuItemUndo");
            this.ToolStripMenuItemUndo.Name = "ToolStripMenuItemUndo";
            this.ToolStripMenuItemUndo.Click += new System.EventHandler(this.ToolStripMenuItemUndo_Click);
            // 
            // ToolStripMenuItemRedo
            // 
            resources.ApplyResources(this.ToolStripMenuItemRedo, "ToolStripMenuItemRedo");
            this.ToolStripMenuItemRedo.Name = "ToolStripMenuItemRedo";
            this.ToolStripMenuItemRedo.Click += new System.EventHandler(this.ToolStripMenuItemRedo_Click);
            // 
            // toolStripSeparator4
            // 
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // ToolStripMenuItemCut
            // 
            resources.ApplyResources(this.ToolStripMenuItemCut, "ToolStripMenuItemCut");
            this.ToolStripMenuItemCut.Name = "ToolStripMenuItemCut";
            this.ToolStripMenuItemCut.Click += new System.EventHandler(this.ToolStripMenuItemCut_Click);
            // 
            // ToolStripMenuItemCopy
            // 
            resources.ApplyResources(this.ToolStripMenuItemCopy, "ToolStripMenuItemCopy");
            this.ToolStripMenuItemCopy.Name = "ToolStripMenuItemCopy";
            this.ToolStripMenuItemCopy.Click += new System.EventHandler(this.ToolStripMenuItemCopy_Click);
            // 
            // ToolStripMenuItemPaste1
            // 
            resources.ApplyResources(this.ToolStripMenuItemPaste1, "ToolStripMenuItemPaste1");
            this.ToolStripMenuItemPaste1.Name = "ToolStripMenuItemPaste1";
            this.ToolStripMenuItemPaste1.Click += new System.EventHandler(this.ToolStripMenuItemPaste_Click);
            // 
            // ToolStripMenuItemDel
            // 
            resources.ApplyResources(this.ToolStripMenuItemDel, "ToolStripMenuItemDel");
            this.ToolStripMenuItemDel.Name = "ToolStripMenuItemDel";
            this.ToolStripMenuItemDel.Click += new System.EventHandler(this.ToolStripMenuItemDel_Click);
            // 
            // ToolStripMenuItemView
            // 
            resources.ApplyResources(this.ToolStripMenuItemView, "ToolStripMenuItemView");
            this.ToolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemStdTools,
            this.ToolStripMenuItemDrawTools,
            this.ToolStripMenuItemTemplateProperties,
            this.toolStripSeparator5,
            this.ToolStripMenuItemStatus,
            this.toolStripSeparator6,
            this.toolStripMenuItem25Percent,
            this.toolStripMenuItem50Percent,
            this.toolStripMenuItem75Percent,
            this.toolStripMenuItem100Percent,
            this.toolStripMenuItem125Percent,
            this.toolStripMenuItem150Percent,
            this.toolStripMenuItem175Percent,
            this.toolStripMenuItem200Percent});
            this.ToolStripMenuItemView.Name = "ToolStripMenuItemView";
            // 
            // ToolStripMenuItemStdTools
            // 
            resources.ApplyResources(this.ToolStripMenuItemStdTools, "ToolStripMenuItemStdTools");
            this.ToolStripMenuItemStdTools.Name = "ToolStripMenuItemStdTools";
            this.ToolStripMenuItemStdTools.Click += new System.EventHandler(this.ToolStripMenuItemStdTools_Click);
            // 
            // ToolStripMenuItemDrawTools
            // 
            resources.ApplyResources(this.ToolStripMenuItemDrawTools, "ToolStripMenuItemDrawTools");
            this.ToolStripMenuItemDrawTools.Name = "ToolStripMenuItemDrawTools";
            this.ToolStripMenuItemDrawTools.Click += new System.EventHandler(this.ToolStripMenuItemDrawTools_Click);
            // 
            // ToolStripMenuItemTemplateProperties
            // 
            resources.ApplyResources(this.ToolStripMenuItemTemplateProperties, "ToolStripMenuItemTemplateProperties");
            this.ToolStripMenuItemTemplateProperties.Name = "ToolStripMenuItemTemplateProperties";
            this.ToolStripMenuItemTemplateProperties.Click += new System.EventHandler(this.ToolStripMenuItemTemplateProperties_Click);
            // 
            // toolStripSeparator5
            // 
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // ToolStripMenuItemStatus
            // 
            resources.ApplyResources(this.ToolStripMenuItemStatus, "ToolStripMenuItemStatus");
            this.ToolStripMenuItemStatus.Name = "ToolStripMenuItemStatus";
            this.ToolStripMenuItemStatus.Click += new System.EventHandler(this.ToolStripMenuItemStatus_Click);
            // 
            // toolStripSeparator6
            // 
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // toolStripMenuItem25Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem25Percent, "toolStripMenuItem25Percent");
            this.toolStripMenuItem25Percent.Name = "toolStripMenuItem25Percent";
            this.toolStripMenuItem25Percent.Click += new System.EventHandler(this.toolStripMenuItem25Percent_Click);
            // 
            // toolStripMenuItem50Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem50Percent, "toolStripMenuItem50Percent");
            this.toolStripMenuItem50Percent.Name = "toolStripMenuItem50Percent";
            this.toolStripMenuItem50Percent.Click += new System.EventHandler(this.toolStripMenuItem50Percent_Click);
            // 
            // toolStripMenuItem75Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem75Percent, "toolStripMenuItem75Percent");
            this.toolStripMenuItem75Percent.Name = "toolStripMenuItem75Percent";
            this.toolStripMenuItem75Percent.Click += new System.EventHandler(this.toolStripMenuItem75Percent_Click);
            // 
            // toolStripMenuItem100Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem100Percent, "toolStripMenuItem100Percent");
            this.toolStripMenuItem100Percent.Name = "toolStripMenuItem100Percent";
            this.toolStripMenuItem100Percent.Click += new System.EventHandler(this.toolStripMenuItem100Percent_Click);
            // 
            // toolStripMenuItem125Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem125Percent, "toolStripMenuItem125Percent");
            this.toolStripMenuItem125Percent.Name = "toolStripMenuItem125Percent";
            this.toolStripMenuItem125Percent.Click += new System.EventHandler(this.toolStripMenuItem125Percent_Click);
            // 
            // toolStripMenuItem150Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem150Percent, "toolStripMenuItem150Percent");
            this.toolStripMenuItem150Percent.Name = "toolStripMenuItem150Percent";
            this.toolStripMenuItem150Percent.Click += new System.EventHandler(this.toolStripMenuItem150Percent_Click);
            // 
            // toolStripMenuItem175Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem175Percent, "toolStripMenuItem175Percent");
            this.toolStripMenuItem175Percent.Name = "toolStripMenuItem175Percent";
            this.toolStripMenuItem175Percent.Click += new System.EventHandler(this.toolStripMenuItem175Percent_Click);
            // 
            // toolStripMenuItem200Percent
            // 
            resources.ApplyResources(this.toolStripMenuItem200Percent, "toolStripMenuItem200Percent");
            this.toolStripMenuItem200Percent.Name = "toolStripMenuItem200Percent";
            this.toolStripMenuItem200Percent.Click += new System.EventHandler(this.toolStripMenuItem200Percent_Click);
            // 
            // ToolStripMenuItemInster
            // 
            resources.ApplyResources(this.ToolStripMenuItemInster, "ToolStripMenuItemInster");
            this.ToolStripMenuItemInster.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSelect,
            this.toolStripSeparator7,
            this.ToolStripMenuItemLine,
            this.ToolStripMenuItemTitle,
            this.ToolStripMenuItemLabel,
            this.ToolStripMenuItemEditText,
            this.ToolStripMenuItemPicture,
            this.ToolStripMenuItemTable,
            this.toolStripMenuItemStrip,
            this.toolStripSeparator11,
            this.toolStripMenuItemTemplateHead,
            this.ToolStripMenuItemBusiness,
            this.ToolStripMenuItemTemplateTail});
            this.ToolStripMenuItemInster.Name = "ToolStripMenuItemInster";
            // 
            // ToolStripMenuItemSelect
            // 
            resources.ApplyResources(this.ToolStripMenuItemSelect, "ToolStripMenuItemSelect");
            this.ToolStripMenuItemSelect.Name = "ToolStripMenuItemSelect";
            this.ToolStripMenuItemSelect.Click += new System.EventHandler(this.ToolStripMenuItemSelect_Click);
            // 
            // toolStripSeparator7
            // 
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // ToolStripMenuItemLine
            // 
            resources.ApplyResources(this.ToolStripMenuItemLine, "ToolStripMenuItemLine");
            this.ToolStripMenuItemLine.Name = "ToolStripMenuItemLine";
            this.ToolStripMenuItemLine.Click += new System.EventHandler(this.ToolStripMenuItemLine_Click);
            // 
            // ToolStripMenuItemTitle
            // 
            resources.ApplyResources(this.ToolStripMenuItemTitle, "ToolStripMenuItemTitle");
            this.ToolStripMenuItemTitle.Name = "ToolStripMenuItemTitle";
            this.ToolStripMenuItemTitle.Click += new System.EventHandler(this.ToolStripMenuItemTitle_Click);
            // 
            // ToolStripMenuItemLabel
            // 
            resources.ApplyResources(this.ToolStripMenuItemLabel, "ToolStripMenuItemLabel");
            this.ToolStripMenuItemLabel.Name = "ToolStripMenuItemLabel";
            this.ToolStripMenuItemLabel.Click += new System.EventHandler(this.ToolStripMenuItemLabel_Click);
            // 
            // ToolStripMenuItemEditText
            // 
            resources.ApplyResources(this.ToolStripMenuItemEditText, "ToolStripMenuItemEditText");
            this.ToolStripMenuItemEditText.Name = "ToolStripMenuItemEditText";
            this.ToolStripMenuItemEditText.Click += new System.EventHandler(this.ToolStripMenuItemEditText_Click);
            // 
            // ToolStripMenuItemPicture
            // 
            resources.ApplyResources(this.ToolStripMenuItemPicture, "ToolStripMenuItemPicture");
            this.ToolStripMenuItemPicture.Name = "ToolStripMenuItemPicture";
            this.ToolStripMenuItemPicture.Click += new System.EventHandler(this.ToolStripMenuItemPicture_Click);
            // 
            // ToolStripMenuItemTable
            // 
            resources.ApplyResources(this.ToolStripMenuItemTable, "ToolStripMenuItemTable");
            this.ToolStripMenuItemTable.Name = "ToolStripMenuItemTable";
            this.ToolStripMenuItemTable.Click += new System.EventHandler(this.ToolStripMenuItemTable_Click);
            // 
            // toolStripMenuItemStrip
            // 
            resources.ApplyResources(this.toolStripMenuItemStrip, "toolStripMenuItemStrip");
            this.toolStripMenuItemStrip.Name = "toolStripMenuItemStrip";
            this.toolStripMenuItemStrip.Click += new System.EventHandler(this.toolStripMenuItemStrip_Click);
            // 
            // toolStripSeparator11
            // 
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // toolStripMenuItemTemplateHead
            // 
            resources.ApplyResources(this.toolStripMenuItemTemplateHead, "toolStripMenuItemTemplateHead");
            this.toolStripMenuItemTemplateHead.Name = "toolStripMenuItemTemplateHead";
            this.toolStripMenuItemTemplateHead.Click += new System.EventHandler(this.toolStripMenuItemTemplateHead_Click);
            // 
            // ToolStripMenuItemBusiness
            // 
            resources.ApplyResources(this.ToolStripMenuItemBusiness, "ToolStripMenuItemBusiness");
            this.ToolStripMenuItemBusiness.Name = "ToolStripMenuItemBusiness";
            this.ToolStripMenuItemBusiness.Click += new System.EventHandler(this.ToolStripMenuItemBusiness_Click);
            // 
            // ToolStripMenuItemTemplateTail
            // 
            resources.ApplyResources(this.ToolStripMenuItemTemplateTail, "ToolStripMenuItemTemplateTail");
            this.ToolStripMenuItemTemplateTail.Name = "ToolStripMenuItemTemplateTail";
            this.ToolStripMenuItemTemplateTail.Click += new System.EventHandler(this.ToolStripMenuItemTemplateTail_Click);
            // 
            // toolStripMenuItemBussinessObj
            // 
            resources.ApplyResources(this.toolStripMenuItemBussinessObj, "toolStripMenuItemBussinessObj");
            this.toolStripMenuItemBussinessObj.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemNewBusinessObj,
            this.ToolStripMenuItemOpenBsObj,
            this.ToolStripMenuItemSaveBusinessObj,
            this.ToolStripMenuItemSaveAsBsObj});
            this.toolStripMenuItemBussinessObj.Name = "toolStripMenuItemBussinessObj";
            // 
            // ToolStripMenuItemNewBusinessObj
            // 
            resources.ApplyResources(this.ToolStripMenuItemNewBusinessObj, "ToolStripMenuItemNewBusinessObj");
            this.ToolStripMenuItemNewBusinessObj.Name = "ToolStripMenuItemNewBusinessObj";
            this.ToolStripMenuItemNewBusinessObj.Click += new System.EventHandler(this.ToolStripMenuItemNewBusinessObj_Click);
            // 
            // ToolStripMenuItemOpenBsObj
            // 
            resources.ApplyResources(this.ToolStripMenuItemOpenBsObj, "ToolStripMenuItemOpenBsObj");
            this.ToolStripMenuItemOpenBsObj.Name = "ToolStripMenuItemOpenBsObj";
            this.ToolStripMenuItemOpenBsObj.Click += new System.EventHandler(this.ToolStripMenuItemOpenBsObj_Click);
            // 
            // ToolStripMenuItemSaveBusinessObj
            // 
            resources.ApplyResources(this.ToolStripMenuItemSaveBusinessObj, "ToolStripMenuItemSaveBusinessObj");
            this.ToolStripMenuItemSaveBusinessObj.Name = "ToolStripMenuItemSaveBusinessObj";
            this.ToolStripMenuItemSaveBusinessObj.Click += new System.EventHandler(this.ToolStripMenuItemSaveBusinessObj_Click);
            // 
            // ToolStripMenuItemSaveAsBsObj
            // 
            resources.ApplyResources(this.ToolStripMenuItemSaveAsBsObj, "ToolStripMenuItemSaveAsBsObj");
            this.ToolStripMenuItemSaveAsBsObj.Name = "ToolStripMenuItemSaveAsBsObj";
            this.ToolStripMenuItemSaveAsBsObj.Click += new System.EventHandler(this.ToolStripMenuItemSaveAsBsObj_Click);
            // 
            // ToolStripMenuItemFormate
            // 
            resources.ApplyResources(this.ToolStripMenuItemFormate, "ToolStripMenuItemFormate");
            this.ToolStripMenuItemFormate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAlignLeft,
            this.ToolStripMenuItemAlignRight,
            this.ToolStripMenuItemAlignTop,
            this.ToolStripMenuItemAlignBottom,
            this.toolStripSeparator8,
            this.ToolStripMenuItemHEqual,
            this.ToolStripMenuItemVEqual,
            this.toolStripSeparator9,
            this.ToolStripMenuItemSameWidth,
            this.ToolStripMenuItemSameHeight,
            this.ToolStripMenuItemSameSize});
            this.ToolStripMenuItemFormate.Name = "ToolStripMenuItemFormate";
            // 
            // ToolStripMenuItemAlignLeft
            // 
            resources.ApplyResources(this.ToolStripMenuItemAlignLeft, "ToolStripMenuItemAlignLeft");
            this.ToolStripMenuItemAlignLeft.Name = "ToolStripMenuItemAlignLeft";
            this.ToolStripMenuItemAlignLeft.Click += new System.EventHandler(this.ToolStripMenuItemAlignLeft_Click);
            // 
            // ToolStripMenuItemAlignRight
            // 
            resources.ApplyResources(this.ToolStripMenuItemAlignRight, "ToolStripMenuItemAlignRight");
            this.ToolStripMenuItemAlignRight.Name = "ToolStripMenuItemAlignRight";
            this.ToolStripMenuItemAlignRight.Click += new System.EventHandler(this.ToolStripMenuItemAlignRight_Click);
            // 
            // ToolStripMenuItemAlignTop
            // 
            resources.ApplyResources(this.ToolStripMenuItemAlignTop, "ToolStripMenuItemAlignTop");
            this.ToolStripMenuItemAlignTop.Name = "ToolStripMenuItemAlignTop";
            this.ToolStripMenuItemAlignTop.Click += new System.EventHandler(this.ToolStripMenuItemAlignTop_Click);
            // 
            // ToolStripMenuItemAlignBottom
            // 
            resources.ApplyResources(this.ToolStripMenuItemAlignBottom, "ToolStripMenuItemAlignBottom");
            this.ToolStripMenuItemAlignBottom.Name = "ToolStripMenuItemAlignBottom";
            this.ToolStripMenuItemAlignBottom.Click += new System.EventHandler(this.ToolStripMenuItemAlignBottom_Click);
            // 
            // toolStripSeparator8
            // 
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // ToolStripMenuItemHEqual
            // 
            resources.ApplyResources(this.ToolStripMenuItemHEqual, "ToolStripMenuItemHEqual");
            this.ToolStripMenuItemHEqual.Name = "ToolStripMenuItemHEqual";
            this.ToolStripMenuItemHEqual.Click += new System.EventHandler(this.ToolStripMenuItemHEqual_Click);
            // 
            // ToolStripMenuItemVEqual
            // 
            resources.ApplyResources(this.ToolStripMenuItemVEqual, "ToolStripMenuItemVEqual");
            this.ToolStripMenuItemVEqual.Name = "ToolStripMenuItemVEqual";
            this.ToolStripMenuItemVEqual.Click += new System.EventHandler(this.ToolStripMenuItemVEqual_Click);
            // 
            // toolStripSeparator9
            // 
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // ToolStripMenuItemSameWidth
            // 
            resources.ApplyResources(this.ToolStripMenuItemSameWidth, "ToolStripMenuItemSameWidth");
            this.ToolStripMenuItemSameWidth.Name = "ToolStripMenuItemSameWidth";
            this.ToolStripMenuItemSameWidth.Click += new System.EventHandler(this.ToolStripMenuItemSameWidth_Click);
            // 
            // ToolStripMenuItemSameHeight
            // 
            resources.ApplyResources(this.ToolStripMenuItemSameHeight, "ToolStripMenuItemSameHeight");
            this.ToolStripMenuItemSameHeight.Name = "ToolStripMenuItemSameHeight";
            this.ToolStripMenuItemSameHeight.Click += new System.EventHandler(this.ToolStripMenuItemSameHeight_Click);
            // 
            // ToolStripMenuItemSameSize
            // 
            resources.ApplyResources(this.ToolStripMenuItemSameSize, "ToolStripMenuItemSameSize");
            this.ToolStripMenuItemSameSize.Name = "ToolStripMenuItemSameSize";
            this.ToolStripMenuItemSameSize.Click += new System.EventHandler(this.ToolStripMenuItemSameSize_Click);
            // 
            // ToolStripMenuItemSet
            // 
            resources.ApplyResources(this.ToolStripMenuItemSet, "ToolStripMenuItemSet");
            this.ToolStripMenuItemSet.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemIDSet,
            this.toolStripSeparator10,
            this.ToolStripMenuItemConfig,
            this.ToolStripMenuItemLoadTemplateLib,
            this.ToolStripMenuItemDefaultValue,
            this.ToolStripMenuItemShowWelcome});
            this.ToolStripMenuItemSet.Name = "ToolStripMenuItemSet";
            // 
            // ToolStripMenuItemIDSet
            // 
            resources.ApplyResources(this.ToolStripMenuItemIDSet, "ToolStripMenuItemIDSet");
            this.ToolStripMenuItemIDSet.Name = "ToolStripMenuItemIDSet";
            this.ToolStripMenuItemIDSet.Click += new System.EventHandler(this.ToolStripMenuItemIDSet_Click);
            // 
            // toolStripSeparator10
            // 
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // ToolStripMenuItemConfig
            // 
            resources.ApplyResources(this.ToolStripMenuItemConfig, "ToolStripMenuItemConfig");
            this.ToolStripMenuItemConfig.Name = "ToolStripMenuItemConfig";
            this.ToolStripMenuItemConfig.Click += new System.EventHandler(this.ToolStripMenuItemConfig_Click);
            // 
            // ToolStripMenuItemLoadTemplateLib
            // 
            resources.ApplyResources(this.ToolStripMenuItemLoadTemplateLib, "ToolStripMenuItemLoadTemplateLib");
            this.ToolStripMenuItemLoadTemplateLib.Name = "ToolStripMenuItemLoadTemplateLib";
            this.ToolStripMenuItemLoadTemplateLib.Click += new System.EventHandler(this.ToolStripMenuItemLoadTemplateLib_Click);
            // 
            // ToolStripMenuItemDefaultValue
            // 
            resources.ApplyResources(this.ToolStripMenuItemDefaultValue, "ToolStripMenuItemDefaultValue");
            this.ToolStripMenuItemDefaultValue.Name = "ToolStripMenuItemDefaultValue";
            this.ToolStripMenuItemDefaultValue.Click += new System.EventHandler(this.ToolStripMenuItemDefaultValue_Click);
            // 
            // ToolStripMenuItemShowWelcome
            // 
            resources.ApplyResources(this.ToolStripMenuItemShowWelcome, "ToolStripMenuItemShowWelcome");
            this.ToolStripMenuItemShowWelcome.Name = "ToolStripMenuItemShowWelcome";
            this.ToolStripMenuItemShowWelcome.Click += new System.EventHandler(this.ToolStripMenuItemShowWelcome_Click);
            // 
            // ToolStripMenuItemEmbed
            // 
            resources.ApplyResources(this.ToolStripMenuItemEmbed, "ToolStripMenuItemEmbed");
            this.ToolStripMenuItemEmbed.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3900,
            this.ToolStripMenuItem5500Plus});
            this.ToolStripMenuItemEmbed.Name = "ToolStripMenuItemEmbed";
            // 
            // toolStripMenuItem3900
            // 
            resources.ApplyResources(this.toolStripMenuItem3900, "toolStripMenuItem3900");
            this.toolStripMenuItem3900.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSave3900});
            this.toolStripMenuItem3900.Name = "toolStripMenuItem3900";
            // 
            // ToolStripMenuItemSave3900
            // 
            resources.ApplyResources(this.ToolStripMenuItemSave3900, "ToolStripMenuItemSave3900");
            this.ToolStripMenuItemSave3900.Name = "ToolStripMenuItemSave3900";
            this.ToolStripMenuItemSave3900.Click += new System.EventHandler(this.ToolStripMenuItemSave3900_Click);
            // 
            // ToolStripMenuItem5500Plus
            // 
            resources.ApplyResources(this.ToolStripMenuItem5500Plus, "ToolStripMenuItem5500Plus");
            this.ToolStripMenuItem5500Plus.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemSave5500Plus});
            this.ToolStripMenuItem5500Plus.Name = "ToolStripMenuItem5500Plus";
            // 
            // ToolStripMenuItemSave5500Plus
            // 
            resources.ApplyResources(this.ToolStripMenuItemSave5500Plus, "ToolStripMenuItemSave5500Plus");
            this.ToolStripMenuItemSave5500Plus.Name = "ToolStripMenuItemSave5500Plus";
            this.ToolStripMenuItemSave5500Plus.Click += new System.EventHandler(this.ToolStripMenuItemSave5500Plus_Click);
            // 
            // ToolStripMenuItemHelp
            // 
            resources.ApplyResources(this.ToolStripMenuItemHelp, "ToolStripMenuItemHelp");
            this.ToolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemContent,
            this.ToolStripMenuItemAbout});
            this.ToolStripMenuItemHelp.Name = "ToolStripMenuItemHelp";
            // 
            // toolStripMenuItemContent
            // 
            resources.ApplyResources(this.toolStripMenuItemContent, "toolStripMenuItemContent");
            this.toolStripMenuItemContent.Name = "toolStripMenuItemContent";
            this.toolStripMenuItemContent.Click += new System.EventHandler(this.toolStripMenuItemContent_Click);
            // 
            // ToolStripMenuItemAbout
            // 
            resources.ApplyResources(this.ToolStripMenuItemAbout, "ToolStripMenuItemAbout");
            this.ToolStripMenuItemAbout.Name = "ToolStripMenuItemAbout";
            this.ToolStripMenuItemAbout.Click += new System.EventHandler(this.ToolStripMenuItemAbout_Click);
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelConfigType});
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabelConfigType
            // 
            resources.ApplyResources(this.toolStripStatusLabelConfigType, "toolStripStatusLabelConfigType");
            this.toolStripStatusLabelConfigType.Name = "toolStripStatusLabelConfigType";
            // 
            // toolStripStandardTools
            // 
            resources.ApplyResources(this.toolStripStandardTools, "toolStripStandardTools");
            this.toolStripStandardTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnNew,
            this.toolStripBtnOpen,
            this.toolStripBtnSave,
            this.toolStripBtnSaveAs,
            this.toolStripBtnDelete,
            this.toolStripSeparator12,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripSeparator20,
            this.toolStripBtnPrint,
            this.toolStripBtnPreview,
            this.toolStripSeparator13,
            this.toolStripComboBoxZoom,
            this.toolStripSeparator14,
            this.toolStripBtnID});
            this.toolStripStandardTools.Name = "toolStripStandardTools";
            this.toolStripStandardTools.Stretch = true;
            // 
            // toolStripBtnNew
            // 
            resources.ApplyResources(this.toolStripBtnNew, "toolStripBtnNew");
            this.toolStripBtnNew.Name = "toolStripBtnNew";
            this.toolStripBtnNew.Click += new System.EventHandler(this.toolStripBtnNew_Click);
            // 
            // toolStripBtnOpen
            // 
            resources.ApplyResources(this.toolStripBtnOpen, "toolStripBtnOpen");
            this.toolStripBtnOpen.Name = "toolStripBtnOpen";
            this.toolStripBtnOpen.Click += new System.EventHandler(this.toolStripBtnOpen_Click);
            // 
            // toolStripBtnSave
            // 
            resources.ApplyResources(this.toolStripBtnSave, "toolStripBtnSave");
            this.toolStripBtnSave.Name = "toolStripBtnSave";
            this.toolStripBtnSave.Click += new System.EventHandler(this.toolStripBtnSave_Click);
            // 
            // toolStripBtnSaveAs
            // 
            resources.ApplyResources(this.toolStripBtnSaveAs, "toolStripBtnSaveAs");
            this.toolStripBtnSaveAs.Name = "toolStripBtnSaveAs";
            this.toolStripBtnSaveAs.Click += new System.EventHandler(this.toolStripBtnSaveAs_Click);
            // 
            // toolStripBtnDelete
            // 
            resources.ApplyResources(this.toolStripBtnDelete, "toolStripBtnDelete");
            this.toolStripBtnDelete.Name = "toolStripBtnDelete";
            this.toolStripBtnDelete.Click += new System.EventHandler(this.toolStripBtnDelete_Click);
            // 
            // toolStripSeparator12
            // 
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // toolStripButtonUndo
            // 
            resources.ApplyResources(this.toolStripButtonUndo, "toolStripButtonUndo");
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.toolStripButtonUndo_Click);
            // 
            // toolStripButtonRedo
            // 
            resources.ApplyResources(this.toolStripButtonRedo, "toolStripButtonRedo");
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.toolStripButtonRedo_Click);
            // 
            // toolStripSeparator20
            // 
            resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            // 
            // toolStripBtnPrint
            // 
            resources.ApplyResources(this.toolStripBtnPrint, "toolStripBtnPrint");
            this.toolStripBtnPrint.Name = "toolStripBtnPrint";
            this.toolStripBtnPrint.Click += new System.EventHandler(this.toolStripBtnPrint_Click);
            // 
            // toolStripBtnPreview
            // 
            resources.ApplyResources(this.toolStripBtnPreview, "toolStripBtnPreview");
            this.toolStripBtnPreview.Name = "toolStripBtnPreview";
            this.toolStripBtnPreview.Click += new System.EventHandler(this.toolStripBtnPreview_Click);
            // 
            // toolStripSeparator13
            // 
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // toolStripComboBoxZoom
            // 
            resources.ApplyResources(this.toolStripComboBoxZoom, "toolStripComboBoxZoom");
            this.toolStripComboBoxZoom.Items.AddRange(new object[] {
            resources.GetString("toolStripComboBoxZoom.Items"),
            resources.GetString("toolStripComboBoxZoom.Items1"),
            resources.GetString("toolStripComboBoxZoom.Items2"),
            resources.GetString("toolStripComboBoxZoom.Items3"),
            resources.GetString("toolStripComboBoxZoom.Items4"),
            resources.GetString("toolStripComboBoxZoom.Items5"),
            resources.GetString("toolStripComboBoxZoom.Items6"),
            resources.GetString("toolStripComboBoxZoom.Items7")});
            this.toolStripComboBoxZoom.Name = "toolStripComboBoxZoom";
            this.toolStripComboBoxZoom.Tag = "";
            this.toolStripComboBoxZoom.TextChanged += new System.EventHandler(this.toolStripComboBoxZoom_TextChanged);
            // 
            // toolStripSeparator14
            // 
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // toolStripBtnID
            // 
            resources.ApplyResources(this.toolStripBtnID, "toolStripBtnID");
            this.toolStripBtnID.Name = "toolStripBtnID";
            this.toolStripBtnID.Click += new System.EventHandler(this.toolStripBtnID_Click);
            // 
            // toolStripDrawTools
            // 
            resources.ApplyResources(this.toolStripDrawTools, "toolStripDrawTools");
            this.toolStripDrawTools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripBtnSelect,
            this.toolStripBtnLine,
            this.toolStripBtnTitleRect,
            this.toolStripBtnLabelRect,
            this.toolStripBtnEditRect,
            this.toolStripBtnPic,
            this.toolStripBtnTable,
            this.toolStripButtonStrip,
            this.toolStripSeparator15,
            this.toolStripBtnLeft,
            this.toolStripBtnRight,
            this.toolStripBtnTop,
            this.toolStripBtnBottom,
            this.toolStripSeparator16,
            this.toolStripBtnEqualHDis,
            this.toolStripBtnEqualVDis,
            this.toolStripSeparator18,
            this.toolStripBtnSameWidth,
            this.toolStripBtnSameHeight,
            this.toolStripBtnSameSize});
            this.toolStripDrawTools.Name = "toolStripDrawTools";
            // 
            // toolStripBtnSelect
            // 
            resources.ApplyResources(this.toolStripBtnSelect, "toolStripBtnSelect");
            this.toolStripBtnSelect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSelect.Name = "toolStripBtnSelect";
            this.toolStripBtnSelect.Click += new System.EventHandler(this.toolStripBtnSelect_Click);
            // 
            // toolStripBtnLine
            // 
            resources.ApplyResources(this.toolStripBtnLine, "toolStripBtnLine");
            this.toolStripBtnLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnLine.Name = "toolStripBtnLine";
            this.toolStripBtnLine.Click += new System.EventHandler(this.toolStripBtnLine_Click);
            // 
            // toolStripBtnTitleRect
            // 
            resources.ApplyResources(this.toolStripBtnTitleRect, "toolStripBtnTitleRect");
            this.toolStripBtnTitleRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnTitleRect.Name = "toolStripBtnTitleRect";
            this.toolStripBtnTitleRect.Click += new System.EventHandler(this.toolStripBtnTitleRect_Click);
            // 
            // toolStripBtnLabelRect
            // 
            resources.ApplyResources(this.toolStripBtnLabelRect, "toolStripBtnLabelRect");
            this.toolStripBtnLabelRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnLabelRect.Name = "toolStripBtnLabelRect";
            this.toolStripBtnLabelRect.Click += new System.EventHandler(this.toolStripBtnLabelRect_Click);
            // 
            // toolStripBtnEditRect
            // 
            resources.ApplyResources(this.toolStripBtnEditRect, "toolStripBtnEditRect");
            this.toolStripBtnEditRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEditRect.Name = "toolStripBtnEditRect";
            this.toolStripBtnEditRect.Click += new System.EventHandler(this.toolStripBtnEditRect_Click);
            // 
            // toolStripBtnPic
            // 
            resources.ApplyResources(this.toolStripBtnPic, "toolStripBtnPic");
            this.toolStripBtnPic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnPic.Name = "toolStripBtnPic";
            this.toolStripBtnPic.Click += new System.EventHandler(this.toolStripBtnPic_Click);
            // 
            // toolStripBtnTable
            // 
            resources.ApplyResources(this.toolStripBtnTable, "toolStripBtnTable");
            this.toolStripBtnTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnTable.Name = "toolStripBtnTable";
            this.toolStripBtnTable.Click += new System.EventHandler(this.toolStripBtnTable_Click);
            // 
            // toolStripButtonStrip
            // 
            resources.ApplyResources(this.toolStripButtonStrip, "toolStripButtonStrip");
            this.toolStripButtonStrip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStrip.Name = "toolStripButtonStrip";
            this.toolStripButtonStrip.Click += new System.EventHandler(this.toolStripButtonStrip_Click);
            // 
            // toolStripSeparator15
            // 
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // toolStripBtnLeft
            // 
            resources.ApplyResources(this.toolStripBtnLeft, "toolStripBtnLeft");
            this.toolStripBtnLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnLeft.Name = "toolStripBtnLeft";
            this.toolStripBtnLeft.Click += new System.EventHandler(this.toolStripBtnLeft_Click);
            // 
            // toolStripBtnRight
            // 
            resources.ApplyResources(this.toolStripBtnRight, "toolStripBtnRight");
            this.toolStripBtnRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnRight.Name = "toolStripBtnRight";
            this.toolStripBtnRight.Click += new System.EventHandler(this.toolStripBtnRight_Click);
            // 
            // toolStripBtnTop
            // 
            resources.ApplyResources(this.toolStripBtnTop, "toolStripBtnTop");
            this.toolStripBtnTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnTop.Name = "toolStripBtnTop";
            this.toolStripBtnTop.Click += new System.EventHandler(this.toolStripBtnTop_Click);
            // 
            // toolStripBtnBottom
            // 
            resources.ApplyResources(this.toolStripBtnBottom, "toolStripBtnBottom");
            this.toolStripBtnBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnBottom.Name = "toolStripBtnBottom";
            this.toolStripBtnBottom.Click += new System.EventHandler(this.toolStripBtnBottom_Click);
            // 
            // toolStripSeparator16
            // 
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            // 
            // toolStripBtnEqualHDis
            // 
            resources.ApplyResources(this.toolStripBtnEqualHDis, "toolStripBtnEqualHDis");
            this.toolStripBtnEqualHDis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEqualHDis.Name = "toolStripBtnEqualHDis";
            this.toolStripBtnEqualHDis.Click += new System.EventHandler(this.toolStripBtnEqualHDis_Click);
            // 
            // toolStripBtnEqualVDis
            // 
            resources.ApplyResources(this.toolStripBtnEqualVDis, "toolStripBtnEqualVDis");
            this.toolStripBtnEqualVDis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnEqualVDis.Name = "toolStripBtnEqualVDis";
            this.toolStripBtnEqualVDis.Click += new System.EventHandler(this.toolStripBtnEqualVDis_Click);
            // 
            // toolStripSeparator18
            // 
            resources.ApplyResources(this.toolStripSeparator18, "toolStripSeparator18");
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            // 
            // toolStripBtnSameWidth
            // 
            resources.ApplyResources(this.toolStripBtnSameWidth, "toolStripBtnSameWidth");
            this.toolStripBtnSameWidth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSameWidth.Name = "toolStripBtnSameWidth";
            this.toolStripBtnSameWidth.Click += new System.EventHandler(this.toolStripBtnSameWidth_Click);
            // 
            // toolStripBtnSameHeight
            // 
            resources.ApplyResources(this.toolStripBtnSameHeight, "toolStripBtnSameHeight");
            this.toolStripBtnSameHeight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSameHeight.Name = "toolStripBtnSameHeight";
            this.toolStripBtnSameHeight.Click += new System.EventHandler(this.toolStripBtnSameHeight_Click);
            // 
            // toolStripBtnSameSize
            // 
            resources.ApplyResources(this.toolStripBtnSameSize, "toolStripBtnSameSize");
            this.toolStripBtnSameSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnSameSize.Name = "toolStripBtnSameSize";
            this.toolStripBtnSameSize.Click += new System.EventHandler(this.toolStripBtnSameSize_Click);
            // 
            // pnlPropertyPaper
            // 
            resources.ApplyResources(this.pnlPropertyPaper, "pnlPropertyPaper");
            this.pnlPropertyPaper.Controls.Add(this.tabControl1);
            this.pnlPropertyPaper.Controls.Add(this.btnCloseProperty);
            this.pnlPropertyPaper.Controls.Add(this.label);
            this.pnlPropertyPaper.Name = "pnlPropertyPaper";
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Controls.Add(this.propertyGrid);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // propertyGrid
            // 
            resources.ApplyResources(this.propertyGrid, "propertyGrid");
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.SelectedObjectsChanged += new System.EventHandler(this.propertyGrid_SelectedObjectsChanged);
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // tabPage2
            // 
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.Controls.Add(this.treeViewTemplate);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // treeViewTemplate
            // 
            resources.ApplyResources(this.treeViewTemplate, "treeViewTemplate");
            this.treeViewTemplate.Name = "treeViewTemplate";
            this.treeViewTemplate.DoubleClick += new System.EventHandler(this.treeViewTemplate_DoubleClick);
            this.treeViewTemplate.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTemplate_AfterSelect);
            // 
            // btnCloseProperty
            // 
            resources.ApplyResources(this.btnCloseProperty, "btnCloseProperty");
            this.btnCloseProperty.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnCloseProperty.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCloseProperty.Name = "btnCloseProperty";
            this.btnCloseProperty.UseVisualStyleBackColor = false;
            this.btnCloseProperty.Click += new System.EventHandler(this.btnCloseProperty_Click);
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.label.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label.Name = "label";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // toolStripStatusLabelConfig
            // 
            resources.ApplyResources(this.toolStripStatusLabelConfig, "toolStripStatusLabelConfig");
            this.toolStripStatusLabelConfig.Name = "toolStripStatusLabelConfig";
            // 
            // toolStripStatusLabelCongig
            // 
            resources.ApplyResources(this.toolStripStatusLabelCongig, "toolStripStatusLabelCongig");
            this.toolStripStatusLabelCongig.Name = "toolStripStatusLabelCongig";
            // 
            // panelWizard
            // 
            resources.ApplyResources(this.panelWizard, "panelWizard");
            this.panelWizard.Controls.Add(this.linkLblFromTpl);
            this.panelWizard.Controls.Add(this.linkLblWizard);
            this.panelWizard.Controls.Add(this.linkLblBlank);
            this.panelWizard.Controls.Add(this.btnCloseWizard);
            this.panelWizard.Controls.Add(this.lblWizard);
            this.panelWizard.Name = "panelWizard";
            // 
            // linkLblFromTpl
            // 
            resources.ApplyResources(this.linkLblFromTpl, "linkLblFromTpl");
            this.linkLblFromTpl.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLblFromTpl.Name = "linkLblFromTpl";
            this.linkLblFromTpl.TabStop = true;
            this.linkLblFromTpl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblFromTpl_LinkClicked);
            // 
            // linkLblWizard
            // 
            resources.ApplyResources(this.linkLblWizard, "linkLblWizard");
            this.linkLblWizard.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLblWizard.Name = "linkLblWizard";
            this.linkLblWizard.TabStop = true;
            this.linkLblWizard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblWizard_LinkClicked);
            // 
            // linkLblBlank
            // 
            resources.ApplyResources(this.linkLblBlank, "linkLblBlank");
            this.linkLblBlank.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLblBlank.Name = "linkLblBlank";
            this.linkLblBlank.TabStop = true;
            this.linkLblBlank.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblBlank_LinkClicked);
            // 
            // btnCloseWizard
            // 
            resources.ApplyResources(this.btnCloseWizard, "btnCloseWizard");
            this.btnCloseWizard.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btnCloseWizard.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.btnCloseWizard.Name = "btnCloseWizard";
            this.btnCloseWizard.UseVisualStyleBackColor = false;
            this.btnCloseWizard.Click += new System.EventHandler(this.btnCloseWizard_Click);
            // 
            // lblWizard
            // 
            resources.ApplyResources(this.lblWizard, "lblWizard");
            this.lblWizard.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblWizard.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.lblWizard.Name = "lblWizard";
            // 
            // splitter2
            // 
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitter2);
            this.Controls.Add(this.panelWizard);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.pnlPropertyPaper);
            this.Controls.Add(this.toolStripDrawTools);
            this.Controls.Add(this.toolStripStandardTools);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStripStandardTools.ResumeLayout(false);
            this.toolStripStandardTools.PerformLayout();
            this.toolStripDrawTools.ResumeLayout(false);
            this.toolStripDrawTools.PerformLayout();
            this.pnlPropertyPaper.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.panelWizard.ResumeLayout(false);
            this.panelWizard.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTemplateGuide;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemNewTemplate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveAll;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveAsTemplate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPrintTemplate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPreviewTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEdit;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemUndo;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCut;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPaste1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDel;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemView;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemStdTools;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDrawTools;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTemplateProperties;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem25Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem50Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem75Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem100Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem125Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem150Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem175Percent;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem200Percent;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemInster;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSelect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLine;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTitle;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLabel;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEditText;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemPicture;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTable;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTemplateHead;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemBusiness;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTemplateTail;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFormate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlignLeft;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlignRight;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlignTop;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAlignBottom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHEqual;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemVEqual;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSameWidth;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSameHeight;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSameSize;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSet;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemIDSet;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemConfig;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemHelp;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStrip toolStripStandardTools;
        private System.Windows.Forms.ToolStrip toolStripDrawTools;
        private System.Windows.Forms.Panel pnlPropertyPaper;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnCloseProperty;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ToolStripButton toolStripBtnNew;
        private System.Windows.Forms.ToolStripButton toolStripBtnSave;
        private System.Windows.Forms.ToolStripButton toolStripBtnSaveAs;
        private System.Windows.Forms.ToolStripButton toolStripBtnDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton toolStripBtnPrint;
        private System.Windows.Forms.ToolStripButton toolStripBtnPreview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxZoom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton toolStripBtnID;
        private System.Windows.Forms.ToolStripButton toolStripBtnSelect;
        private System.Windows.Forms.ToolStripButton toolStripBtnLine;
        private System.Windows.Forms.ToolStripButton toolStripBtnTitleRect;
        private System.Windows.Forms.ToolStripButton toolStripBtnLabelRect;
        private System.Windows.Forms.ToolStripButton toolStripBtnEditRect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton toolStripBtnLeft;
        private System.Windows.Forms.ToolStripButton toolStripBtnRight;
        private System.Windows.Forms.ToolStripButton toolStripBtnTop;
        private System.Windows.Forms.ToolStripButton toolStripBtnBottom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripButton toolStripBtnEqualHDis;
        private System.Windows.Forms.ToolStripButton toolStripBtnEqualVDis;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripButton toolStripBtnSameWidth;
        private System.Windows.Forms.ToolStripButton toolStripBtnSameHeight;
        private System.Windows.Forms.ToolStripButton toolStripBtnSameSize;
        private System.Windows.Forms.ToolStripButton toolStripBtnPic;
        private System.Windows.Forms.ToolStripButton toolStripBtnTable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemOpen;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemBussinessObj;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemNewBusinessObj;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveBusinessObj;
        private System.Windows.Forms.TreeView treeViewTemplate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemImportTemplate;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExportTemplate;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemLoadTemplateLib;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpenBsObj;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSaveAsBsObj;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSave;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemEmbed;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3900;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSave3900;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem5500Plus;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSave5500Plus;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConfigType;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelConfig;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelCongig;
        private System.Windows.Forms.ToolStripButton toolStripBtnOpen;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDefaultValue;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemMru;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripButton toolStripButtonUndo;
        private System.Windows.Forms.ToolStripButton toolStripButtonRedo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.Panel panelWizard;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.Button btnCloseWizard;
        private System.Windows.Forms.Label lblWizard;
        private System.Windows.Forms.LinkLabel linkLblFromTpl;
        private System.Windows.Forms.LinkLabel linkLblWizard;
        private System.Windows.Forms.LinkLabel linkLblBlank;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemShowWelcome;
        public System.Windows.Forms.ToolStripMenuItem toolStripMenuItemStrip;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAbout;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemContent;
        private System.Windows.Forms.ToolStripButton toolStripButtonStrip;
    }
}
