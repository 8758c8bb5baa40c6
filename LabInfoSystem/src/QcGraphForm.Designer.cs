using Quavito.Controls;

namespace LabInfoSystem
{
    partial class QcGraphForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QcGraphForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btnSetQcItemsOrder = new System.Windows.Forms.Button();
            this.btn_PrintView = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.panelConditions = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCondition = new System.Windows.Forms.TableLayoutPanel();
            this.lblInstrument = new System.Windows.Forms.Label();
            this.lblQcMonth = new System.Windows.Forms.Label();
            this.lblFileNo = new System.Windows.Forms.Label();
            this.comboFileNo = new System.Windows.Forms.ComboBox();
            this.comboLotNo = new System.Windows.Forms.ComboBox();
            this.lblLotNo = new System.Windows.Forms.Label();
            this.comboInstrument = new System.Windows.Forms.ComboBox();
            this.lblLevel = new System.Windows.Forms.Label();
            this.lblExpDate = new System.Windows.Forms.Label();
            this.txtExpDate = new TabTextBox();
            this.txtLevel = new System.Windows.Forms.TextBox();
            this.comboQcMonth = new System.Windows.Forms.ComboBox();
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainerImage = new System.Windows.Forms.SplitContainer();
            this.splitContainerTopLeft = new System.Windows.Forms.SplitContainer();
            this.picBoxTopLeft = new System.Windows.Forms.PictureBox();
            this.splitContainerTopRight = new System.Windows.Forms.SplitContainer();
            this.picBoxTopMid = new System.Windows.Forms.PictureBox();
            this.picBoxTopRight = new System.Windows.Forms.PictureBox();
            this.splitContainerBottomLeft = new System.Windows.Forms.SplitContainer();
            this.picBoxBottomLeft = new System.Windows.Forms.PictureBox();
            this.splitContainerBottomRight = new System.Windows.Forms.SplitContainer();
            this.picBoxBody = new System.Windows.Forms.PictureBox();
            this.picBoxBottomRight = new System.Windows.Forms.PictureBox();
            this.grpOutOfControl = new System.Windows.Forms.GroupBox();
            this.richTxtOutofControl = new System.Windows.Forms.RichTextBox();
            this.tableLayoutPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.panelConditions.SuspendLayout();
            this.tableLayoutPanelCondition.SuspendLayout();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            this.splitContainerImage.Panel1.SuspendLayout();
            this.splitContainerImage.Panel2.SuspendLayout();
            this.splitContainerImage.SuspendLayout();
            this.splitContainerTopLeft.Panel1.SuspendLayout();
            this.splitContainerTopLeft.Panel2.SuspendLayout();
            this.splitContainerTopLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTopLeft)).BeginInit();
            this.splitContainerTopRight.Panel1.SuspendLayout();
            this.splitContainerTopRight.Panel2.SuspendLayout();
            this.splitContainerTopRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTopMid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTopRight)).BeginInit();
            this.splitContainerBottomLeft.Panel1.SuspendLayout();
            this.splitContainerBottomLeft.Panel2.SuspendLayout();
            this.splitContainerBottomLeft.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBottomLeft)).BeginInit();
            this.splitContainerBottomRight.Panel1.SuspendLayout();
            this.splitContainerBottomRight.Panel2.SuspendLayout();
            this.splitContainerBottomRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBody)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBottomRight)).BeginInit();
            this.grpOutOfControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.panelConditions, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.splitContainerMain, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(932, 729);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnSetQcItemsOrder);
            this.buttonPanel.Controls.Add(this.btn_PrintView);
            this.buttonPanel.Controls.Add(this.btnSave);
            this.buttonPanel.Controls.Add(this.btnExit);
            this.buttonPanel.Controls.Add(this.btnPrint);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 675);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(926, 51);
            this.buttonPanel.TabIndex = 2;
            // 
            // btnSetQcItemsOrder
            // 
            this.btnSetQcItemsOrder.Image = ((System.Drawing.Image)(resources.GetObject("btnSetQcItemsOrder.Image")));
            this.btnSetQcItemsOrder.Location = new System.Drawing.Point(364, 6);
            this.btnSetQcItemsOrder.Name = "btnSetQcItemsOrder";
            this.btnSetQcItemsOrder.Size = new System.Drawing.Size(115, 36);
            this.btnSetQcItemsOrder.TabIndex = 4;
            this.btnSetQcItemsOrder.Text = "调整参数顺序";
            this.btnSetQcItemsOrder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSetQcItemsOrder.UseVisualStyleBackColor = true;
            this.btnSetQcItemsOrder.Click += new System.EventHandler(this.btnSetQcItemsOrder_Click);
            // 
            // btn_PrintView
            // 
            this.btn_PrintView.Image = ((System.Drawing.Image)(resources.GetObject("btn_PrintView.Image")));
            this.btn_PrintView.Location = new System.Drawing.Point(259, 6);
            this.btn_PrintView.Name = "btn_PrintView";
            this.btn_PrintView.Size = new System.Drawing.Size(85, 36);
            this.btn_PrintView.TabIndex = 3;
            this.btn_PrintView.Text = "预览";
            this.btn_PrintView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_PrintView.UseVisualStyleBackColor = true;
            this.btn_PrintView.Click += new System.EventHandler(this.btn_PrintView_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new System.Drawing.Point(38, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 36);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "保存";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(507, 6);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(85, 36);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Location = new System.Drawing.Point(148, 6);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(85, 36);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "打印";
            this.btnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // panelConditions
            // 
            this.panelConditions.Controls.Add(this.tableLayoutPanelCondition);
            this.panelConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelConditions.Location = new System.Drawing.Point(3, 3);
            this.panelConditions.Name = "panelConditions";
            this.panelConditions.Size = new System.Drawing.Size(926, 59);
            this.panelConditions.TabIndex = 0;
            // 
            // tableLayoutPanelCondition
            // 
            this.tableLayoutPanelCondition.ColumnCount = 9;
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 79F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanelCondition.Controls.Add(this.lblInstrument, 0, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblQcMonth, 2, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblFileNo, 4, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboFileNo, 5, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboLotNo, 7, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblLotNo, 6, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboInstrument, 1, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblLevel, 0, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblExpDate, 2, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.txtExpDate, 3, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.txtLevel, 1, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboQcMonth, 3, 0);
            this.tableLayoutPanelCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCondition.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCondition.Name = "tableLayoutPanelCondition";
            this.tableLayoutPanelCondition.RowCount = 2;
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanelCondition.Size = new System.Drawing.Size(926, 59);
            this.tableLayoutPanelCondition.TabIndex = 0;
            // 
            // lblInstrument
            // 
            this.lblInstrument.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInstrument.AutoSize = true;
            this.lblInstrument.Location = new System.Drawing.Point(36, 9);
            this.lblInstrument.Name = "lblInstrument";
            this.lblInstrument.Size = new System.Drawing.Size(53, 12);
            this.lblInstrument.TabIndex = 3;
            this.lblInstrument.Text = "仪器名称";
            // 
            // lblQcMonth
            // 
            this.lblQcMonth.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblQcMonth.AutoSize = true;
            this.lblQcMonth.Location = new System.Drawing.Point(262, 9);
            this.lblQcMonth.Name = "lblQcMonth";
            this.lblQcMonth.Size = new System.Drawing.Size(53, 12);
            this.lblQcMonth.TabIndex = 2;
            this.lblQcMonth.Text = "质控月份";
            // 
            // lblFileNo
            // 
            this.lblFileNo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFileNo.AutoSize = true;
            this.lblFileNo.Location = new System.Drawing.Point(473, 9);
            this.lblFileNo.Name = "lblFileNo";
            this.lblFileNo.Size = new System.Drawing.Size(41, 12);
            this.lblFileNo.TabIndex = 21;
            this.lblFileNo.Text = "文件号";
            // 
            // comboFileNo
            // 
            this.comboFileNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboFileNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFileNo.FormattingEnabled = true;
            this.comboFileNo.Location = new System.Drawing.Point(520, 5);
            this.comboFileNo.Name = "comboFileNo";
            this.comboFileNo.Size = new System.Drawing.Size(80, 20);
            this.comboFileNo.TabIndex = 2;
            // 
            // comboLotNo
            // 
            this.comboLotNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboLotNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLotNo.FormattingEnabled = true;
            this.comboLotNo.Location = new System.Drawing.Point(686, 5);
            this.comboLotNo.Name = "comboLotNo";
            this.comboLotNo.Size = new System.Drawing.Size(159, 20);
            this.comboLotNo.TabIndex = 3;
            // 
            // lblLotNo
            // 
            this.lblLotNo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLotNo.AutoSize = true;
            this.lblLotNo.Location = new System.Drawing.Point(651, 9);
            this.lblLotNo.Name = "lblLotNo";
            this.lblLotNo.Size = new System.Drawing.Size(29, 12);
            this.lblLotNo.TabIndex = 22;
            this.lblLotNo.Text = "批号";
            // 
            // comboInstrument
            // 
            this.comboInstrument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstrument.FormattingEnabled = true;
            this.comboInstrument.Location = new System.Drawing.Point(95, 5);
            this.comboInstrument.Name = "comboInstrument";
            this.comboInstrument.Size = new System.Drawing.Size(138, 20);
            this.comboInstrument.TabIndex = 0;
            // 
            // lblLevel
            // 
            this.lblLevel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLevel.AutoSize = true;
            this.lblLevel.Location = new System.Drawing.Point(60, 39);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.Size = new System.Drawing.Size(29, 12);
            this.lblLevel.TabIndex = 26;
            this.lblLevel.Text = "级别";
            // 
            // lblExpDate
            // 
            this.lblExpDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblExpDate.AutoSize = true;
            this.lblExpDate.Location = new System.Drawing.Point(274, 39);
            this.lblExpDate.Name = "lblExpDate";
            this.lblExpDate.Size = new System.Drawing.Size(41, 12);
            this.lblExpDate.TabIndex = 27;
            this.lblExpDate.Text = "有效期";
            // 
            // txtExpDate
            // 
            this.txtExpDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExpDate.Location = new System.Drawing.Point(321, 34);
            this.txtExpDate.Name = "txtExpDate";
            this.txtExpDate.ReadOnly = true;
            this.txtExpDate.Size = new System.Drawing.Size(114, 21);
            this.txtExpDate.TabIndex = 5;
            // 
            // txtLevel
            // 
            this.txtLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLevel.Location = new System.Drawing.Point(95, 34);
            this.txtLevel.Name = "txtLevel";
            this.txtLevel.ReadOnly = true;
            this.txtLevel.Size = new System.Drawing.Size(138, 21);
            this.txtLevel.TabIndex = 4;
            // 
            // comboQcMonth
            // 
            this.comboQcMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboQcMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboQcMonth.FormattingEnabled = true;
            this.comboQcMonth.Location = new System.Drawing.Point(321, 5);
            this.comboQcMonth.Name = "comboQcMonth";
            this.comboQcMonth.Size = new System.Drawing.Size(114, 20);
            this.comboQcMonth.TabIndex = 1;
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMain.IsSplitterFixed = true;
            this.splitContainerMain.Location = new System.Drawing.Point(3, 68);
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.AutoScroll = true;
            this.splitContainerMain.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitContainerMain.Panel1.Controls.Add(this.splitContainerImage);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.grpOutOfControl);
            this.splitContainerMain.Size = new System.Drawing.Size(926, 601);
            this.splitContainerMain.SplitterDistance = 719;
            this.splitContainerMain.TabIndex = 0;
            // 
            // splitContainerImage
            // 
            this.splitContainerImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerImage.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerImage.IsSplitterFixed = true;
            this.splitContainerImage.Location = new System.Drawing.Point(0, 0);
            this.splitContainerImage.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainerImage.Name = "splitContainerImage";
            this.splitContainerImage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerImage.Panel1
            // 
            this.splitContainerImage.Panel1.Controls.Add(this.splitContainerTopLeft);
            // 
            // splitContainerImage.Panel2
            // 
            this.splitContainerImage.Panel2.Controls.Add(this.splitContainerBottomLeft);
            this.splitContainerImage.Size = new System.Drawing.Size(719, 601);
            this.splitContainerImage.SplitterDistance = 100;
            this.splitContainerImage.SplitterWidth = 1;
            this.splitContainerImage.TabIndex = 3;
            this.splitContainerImage.TabStop = false;
            // 
            // splitContainerTopLeft
            // 
            this.splitContainerTopLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTopLeft.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerTopLeft.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTopLeft.Name = "splitContainerTopLeft";
            // 
            // splitContainerTopLeft.Panel1
            // 
            this.splitContainerTopLeft.Panel1.Controls.Add(this.picBoxTopLeft);
            // 
            // splitContainerTopLeft.Panel2
            // 
            this.splitContainerTopLeft.Panel2.Controls.Add(this.splitContainerTopRight);
            this.splitContainerTopLeft.Size = new System.Drawing.Size(719, 100);
            this.splitContainerTopLeft.SplitterDistance = 150;
            this.splitContainerTopLeft.SplitterWidth = 1;
            this.splitContainerTopLeft.TabIndex = 0;
            this.splitContainerTopLeft.TabStop = false;
            // 
            // picBoxTopLeft
            // 
            this.picBoxTopLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxTopLeft.Location = new System.Drawing.Point(0, 0);
            this.picBoxTopLeft.Name = "picBoxTopLeft";
            this.picBoxTopLeft.Size = new System.Drawing.Size(150, 100);
            this.picBoxTopLeft.TabIndex = 0;
            this.picBoxTopLeft.TabStop = false;
            // 
            // splitContainerTopRight
            // 
            this.splitContainerTopRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTopRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerTopRight.IsSplitterFixed = true;
            this.splitContainerTopRight.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTopRight.Name = "splitContainerTopRight";
            // 
            // splitContainerTopRight.Panel1
            // 
            this.splitContainerTopRight.Panel1.Controls.Add(this.picBoxTopMid);
            // 
            // splitContainerTopRight.Panel2
            // 
            this.splitContainerTopRight.Panel2.Controls.Add(this.picBoxTopRight);
            this.splitContainerTopRight.Size = new System.Drawing.Size(568, 100);
            this.splitContainerTopRight.SplitterDistance = 499;
            this.splitContainerTopRight.SplitterWidth = 1;
            this.splitContainerTopRight.TabIndex = 0;
            this.splitContainerTopRight.TabStop = false;
            // 
            // picBoxTopMid
            // 
            this.picBoxTopMid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxTopMid.Location = new System.Drawing.Point(0, 0);
            this.picBoxTopMid.Name = "picBoxTopMid";
            this.picBoxTopMid.Size = new System.Drawing.Size(499, 100);
            this.picBoxTopMid.TabIndex = 0;
            this.picBoxTopMid.TabStop = false;
            // 
            // picBoxTopRight
            // 
            this.picBoxTopRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxTopRight.Location = new System.Drawing.Point(0, 0);
            this.picBoxTopRight.Name = "picBoxTopRight";
            this.picBoxTopRight.Size = new System.Drawing.Size(68, 100);
            this.picBoxTopRight.TabIndex = 0;
            this.picBoxTopRight.TabStop = false;
            // 
            // splitContainerBottomLeft
            // 
            this.splitContainerBottomLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBottomLeft.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerBottomLeft.IsSplitterFixed = true;
            this.splitContainerBottomLeft.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBottomLeft.Name = "splitContainerBottomLeft";
            // 
            // splitContainerBottomLeft.Panel1
            // 
            this.splitContainerBottomLeft.Panel1.Controls.Add(this.picBoxBottomLeft);
            // 
            // splitContainerBottomLeft.Panel2
            // 
            this.splitContainerBottomLeft.Panel2.Controls.Add(this.splitContainerBottomRight);
            this.splitContainerBottomLeft.Size = new System.Drawing.Size(719, 500);
            this.splitContainerBottomLeft.SplitterDistance = 150;
            this.splitContainerBottomLeft.SplitterWidth = 1;
            this.splitContainerBottomLeft.TabIndex = 0;
            this.splitContainerBottomLeft.TabStop = false;
            // 
            // picBoxBottomLeft
            // 
            this.picBoxBottomLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxBottomLeft.Location = new System.Drawing.Point(0, 0);
            this.picBoxBottomLeft.Name = "picBoxBottomLeft";
            this.picBoxBottomLeft.Size = new System.Drawing.Size(150, 500);
            this.picBoxBottomLeft.TabIndex = 0;
            this.picBoxBottomLeft.TabStop = false;
            // 
            // splitContainerBottomRight
            // 
            this.splitContainerBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBottomRight.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainerBottomRight.IsSplitterFixed = true;
            this.splitContainerBottomRight.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBottomRight.Name = "splitContainerBottomRight";
            // 
            // splitContainerBottomRight.Panel1
            // 
            this.splitContainerBottomRight.Panel1.Controls.Add(this.picBoxBody);
            // 
            // splitContainerBottomRight.Panel2
            // 
            this.splitContainerBottomRight.Panel2.Controls.Add(this.picBoxBottomRight);
            this.splitContainerBottomRight.Size = new System.Drawing.Size(568, 500);
            this.splitContainerBottomRight.SplitterDistance = 499;
            this.splitContainerBottomRight.SplitterWidth = 1;
            this.splitContainerBottomRight.TabIndex = 0;
            this.splitContainerBottomRight.TabStop = false;
            // 
            // picBoxBody
            // 
            this.picBoxBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxBody.Location = new System.Drawing.Point(0, 0);
            this.picBoxBody.Name = "picBoxBody";
            this.picBoxBody.Size = new System.Drawing.Size(499, 500);
            this.picBoxBody.TabIndex = 0;
            this.picBoxBody.TabStop = false;
            // 
            // picBoxBottomRight
            // 
            this.picBoxBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxBottomRight.Location = new System.Drawing.Point(0, 0);
            this.picBoxBottomRight.Name = "picBoxBottomRight";
            this.picBoxBottomRight.Size = new System.Drawing.Size(68, 500);
            this.picBoxBottomRight.TabIndex = 0;
            this.picBoxBottomRight.TabStop = false;
            // 
            // grpOutOfControl
            // 
            this.grpOutOfControl.Controls.Add(this.richTxtOutofControl);
            this.grpOutOfControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpOutOfControl.Location = new System.Drawing.Point(0, 0);
            this.grpOutOfControl.Name = "grpOutOfControl";
            this.grpOutOfControl.Size = new System.Drawing.Size(203, 601);
            this.grpOutOfControl.TabIndex = 0;
            this.grpOutOfControl.TabStop = false;
            this.grpOutOfControl.Text = "失控处理记录";
            // 
            // richTxtOutofControl
            // 
            this.richTxtOutofControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTxtOutofControl.Location = new System.Drawing.Point(3, 17);
            this.richTxtOutofControl.MaxLength = 200;
            this.richTxtOutofControl.Name = "richTxtOutofControl";
            this.richTxtOutofControl.Size = new System.Drawing.Size(197, 581);
            this.richTxtOutofControl.TabIndex = 0;
            this.richTxtOutofControl.TabStop = false;
            this.richTxtOutofControl.Text = "";
            // 
            // QcGraphForm
            // 
            this.ClientSize = new System.Drawing.Size(932, 729);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "QcGraphForm";
            this.ShowIcon = false;
            this.Text = "多参数质控图";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.tableLayoutPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.panelConditions.ResumeLayout(false);
            this.tableLayoutPanelCondition.ResumeLayout(false);
            this.tableLayoutPanelCondition.PerformLayout();
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            this.splitContainerImage.Panel1.ResumeLayout(false);
            this.splitContainerImage.Panel2.ResumeLayout(false);
            this.splitContainerImage.ResumeLayout(false);
            this.splitContainerTopLeft.Panel1.ResumeLayout(false);
            this.splitContainerTopLeft.Panel2.ResumeLayout(false);
            this.splitContainerTopLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTopLeft)).EndInit();
            this.splitContainerTopRight.Panel1.ResumeLayout(false);
            this.splitContainerTopRight.Panel2.ResumeLayout(false);
            this.splitContainerTopRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTopMid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxTopRight)).EndInit();
            this.splitContainerBottomLeft.Panel1.ResumeLayout(false);
            this.splitContainerBottomLeft.Panel2.ResumeLayout(false);
            this.splitContainerBottomLeft.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBottomLeft)).EndInit();
            this.splitContainerBottomRight.Panel1.ResumeLayout(false);
            this.splitContainerBottomRight.Panel2.ResumeLayout(false);
            this.splitContainerBottomRight.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBody)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxBottomRight)).EndInit();
            this.grpOutOfControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Panel panelConditions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCondition;
        private System.Windows.Forms.Label lblQcMonth;
        private System.Windows.Forms.Label lblInstrument;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Label lblFileNo;
        private System.Windows.Forms.Label lblLotNo;
        private System.Windows.Forms.ComboBox comboFileNo;
        private System.Windows.Forms.ComboBox comboLotNo;
        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.ComboBox comboInstrument;
        private System.Windows.Forms.RichTextBox richTxtOutofControl;
        private System.Windows.Forms.PictureBox picBoxBody;
        private System.Windows.Forms.PictureBox picBoxTopMid;
        private System.Windows.Forms.SplitContainer splitContainerImage;
        private System.Windows.Forms.Label lblLevel;
        private System.Windows.Forms.Label lblExpDate;
        private System.Windows.Forms.TextBox txtLevel;
        private System.Windows.Forms.ComboBox comboQcMonth;
        private System.Windows.Forms.SplitContainer splitContainerTopLeft;
        private System.Windows.Forms.SplitContainer splitContainerTopRight;
        private System.Windows.Forms.SplitContainer splitContainerBottomLeft;
        private System.Windows.Forms.SplitContainer splitContainerBottomRight;
        private System.Windows.Forms.PictureBox picBoxTopLeft;
        private System.Windows.Forms.PictureBox picBoxTopRight;
        private System.Windows.Forms.PictureBox picBoxBottomLeft;
        private System.Windows.Forms.PictureBox picBoxBottomRight;
        private System.Windows.Forms.GroupBox grpOutOfControl;
        private System.Windows.Forms.Button btn_PrintView;
        private TabTextBox txtExpDate;
        private System.Windows.Forms.Button btnSetQcItemsOrder;
    }
}
