namespace LabInfoSystem
{
    partial class GeneralStatisticForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnStatistic;
        private System.Windows.Forms.Panel panelConditions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCondition;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblInstrument;
        private System.Windows.Forms.Label lblPatientType;
        private System.Windows.Forms.Label lblAuditor;
        private System.Windows.Forms.Label lblRequestOffice;
        private System.Windows.Forms.Label lblGender;
        private System.Windows.Forms.Label lblInspector;
        private System.Windows.Forms.Label lblDelieverer;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.ComboBox comboInstrument;
        private System.Windows.Forms.ComboBox comboGender;
        private System.Windows.Forms.DataGridView dataGridViewList;

        private System.Windows.Forms.Button btnClean;
        private System.Windows.Forms.Label lblInspectItem;
        private System.Windows.Forms.ComboBox comboInspectItem;
        private System.Windows.Forms.ComboBox comboPatientType;
        private System.Windows.Forms.Label lblStatisticItem;
        private System.Windows.Forms.ComboBox comboStatisticItem;
        private System.Windows.Forms.RadioButton radioStatisticByInspectItem;
        private System.Windows.Forms.RadioButton radioStatisticByTemplate;
        private System.Windows.Forms.Label lblClass;
        private System.Windows.Forms.ComboBox comboClass;
        private System.Windows.Forms.Button btn_PrintView;
        private System.Windows.Forms.ComboBox comboBoxDeliverOffice;
        private System.Windows.Forms.ComboBox comboBoxInspector;
        private System.Windows.Forms.ComboBox comboBoxDelieverer;
        private System.Windows.Forms.ComboBox comboBoxAuditor;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.Label lblDistrict;
        private System.Windows.Forms.ComboBox comboDistrict;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralStatisticForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewList = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btn_PrintView = new System.Windows.Forms.Button();
            this.btnClean = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnStatistic = new System.Windows.Forms.Button();
            this.panelConditions = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCondition = new System.Windows.Forms.TableLayoutPanel();
            this.lblDate = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.lblInstrument = new System.Windows.Forms.Label();
            this.comboInstrument = new System.Windows.Forms.ComboBox();
            this.lblGender = new System.Windows.Forms.Label();
            this.comboGender = new System.Windows.Forms.ComboBox();
            this.lblInspectItem = new System.Windows.Forms.Label();
            this.comboInspectItem = new System.Windows.Forms.ComboBox();
            this.lblStatisticItem = new System.Windows.Forms.Label();
            this.radioStatisticByInspectItem = new System.Windows.Forms.RadioButton();
            this.radioStatisticByTemplate = new System.Windows.Forms.RadioButton();
            this.lblAuditor = new System.Windows.Forms.Label();
            this.lblClass = new System.Windows.Forms.Label();
            this.comboClass = new System.Windows.Forms.ComboBox();
            this.comboPatientType = new System.Windows.Forms.ComboBox();
            this.lblPatientType = new System.Windows.Forms.Label();
            this.lblRequestOffice = new System.Windows.Forms.Label();
            this.comboBoxDeliverOffice = new System.Windows.Forms.ComboBox();
            this.comboBoxAuditor = new System.Windows.Forms.ComboBox();
            this.lblDelieverer = new System.Windows.Forms.Label();
            this.comboBoxDelieverer = new System.Windows.Forms.ComboBox();
            this.lblInspector = new System.Windows.Forms.Label();
            this.comboBoxInspector = new System.Windows.Forms.ComboBox();
            this.lblDistrict = new System.Windows.Forms.Label();
            this.comboDistrict = new System.Windows.Forms.ComboBox();
            this.comboStatisticItem = new System.Windows.Forms.ComboBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.panelConditions.SuspendLayout();
            this.tableLayoutPanelCondition.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.dataGridViewList, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.panelConditions, 0, 0);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1014, 735);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // dataGridViewList
            // 
            this.dataGridViewList.AllowUserToAddRows = false;
            this.dataGridViewList.AllowUserToDeleteRows = false;
            this.dataGridViewList.AllowUserToResizeRows = false;
            this.dataGridViewList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewList.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewList.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewList.Location = new System.Drawing.Point(3, 109);
            this.dataGridViewList.Name = "dataGridViewList";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewList.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewList.RowHeadersVisible = false;
            this.dataGridViewList.RowTemplate.Height = 23;
            this.dataGridViewList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewList.Size = new System.Drawing.Size(1008, 572);
            this.dataGridViewList.TabIndex = 0;
            this.dataGridViewList.TabStop = false;
            // 
            // Column1
            // 
            this.Column1.HeaderText = "Column1";
            this.Column1.Name = "Column1";
            // 
            // Column2
            // 
            this.Column2.HeaderText = "Column2";
            this.Column2.Name = "Column2";
            // 
            // Column3
            // 
            this.Column3.HeaderText = "Column3";
            this.Column3.Name = "Column3";
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btn_PrintView);
            this.buttonPanel.Controls.Add(this.btnClean);
            this.buttonPanel.Controls.Add(this.btnExit);
            this.buttonPanel.Controls.Add(this.btnPrint);
            this.buttonPanel.Controls.Add(this.btnStatistic);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 687);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(1008, 45);
            this.buttonPanel.TabIndex = 2;
            // 
            // btn_PrintView
            // 
            this.btn_PrintView.Image = ((System.Drawing.Image)(resources.GetObject("btn_PrintView.Image")));
            this.btn_PrintView.Location = new System.Drawing.Point(416, 3);
            this.btn_PrintView.Name = "btn_PrintView";
            this.btn_PrintView.Size = new System.Drawing.Size(85, 36);
            this.btn_PrintView.TabIndex = 3;
            this.btn_PrintView.Text = "预览";
            this.btn_PrintView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_PrintView.UseVisualStyleBackColor = true;
            this.btn_PrintView.Click += new System.EventHandler(this.btn_PrintView_Click);
            // 
            // btnClean
            // 
            this.btnClean.Image = ((System.Drawing.Image)(resources.GetObject("btnClean.Image")));
            this.btnClean.Location = new System.Drawing.Point(167, 3);
            this.btnClean.Name = "btnClean";
            this.btnClean.Size = new System.Drawing.Size(106, 36);
            this.btnClean.TabIndex = 1;
            this.btnClean.Text = "清空条件";
            this.btnClean.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnClean.UseVisualStyleBackColor = true;
            this.btnClean.Click += new System.EventHandler(this.btnClean_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(530, 3);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(85, 36);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Location = new System.Drawing.Point(302, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(85, 36);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "打印";
            this.btnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnStatistic
            // 
            this.btnStatistic.Image = ((System.Drawing.Image)(resources.GetObject("btnStatistic.Image")));
            this.btnStatistic.Location = new System.Drawing.Point(32, 3);
            this.btnStatistic.Name = "btnStatistic";
            this.btnStatistic.Size = new System.Drawing.Size(106, 36);
            this.btnStatistic.TabIndex = 0;
            this.btnStatistic.Text = "统计";
            this.btnStatistic.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnStatistic.UseVisualStyleBackColor = true;
            this.btnStatistic.Click += new System.EventHandler(this.btnStatistic_Click);
            // 
            // panelConditions
            // 
            this.panelConditions.Controls.Add(this.tableLayoutPanelCondition);
            this.panelConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelConditions.Location = new System.Drawing.Point(3, 3);
            this.panelConditions.Name = "panelConditions";
            this.panelConditions.Size = new System.Drawing.Size(1008, 100);
            this.panelConditions.TabIndex = 0;
            // 
            // tableLayoutPanelCondition
            // 
            this.tableLayoutPanelCondition.AutoScroll = true;
            this.tableLayoutPanelCondition.ColumnCount = 13;
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 89F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 106F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 109F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 81F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCondition.Controls.Add(this.lblDate, 0, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerStart, 1, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblTo, 2, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerEnd, 3, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblInstrument, 4, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboInstrument, 5, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblGender, 6, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboGender, 7, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblInspectItem, 4, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboInspectItem, 5, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblStatisticItem, 0, 2);
            this.tableLayoutPanelCondition.Controls.Add(this.radioStatisticByInspectItem, 3, 2);
            this.tableLayoutPanelCondition.Controls.Add(this.radioStatisticByTemplate, 5, 2);
            this.tableLayoutPanelCondition.Controls.Add(this.lblAuditor, 10, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblClass, 0, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboClass, 1, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboPatientType, 3, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblPatientType, 2, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblRequestOffice, 8, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboBoxDeliverOffice, 9, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboBoxAuditor, 11, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblDelieverer, 6, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboBoxDelieverer, 7, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblInspector, 8, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboBoxInspector, 9, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblDistrict, 10, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboDistrict, 11, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboStatisticItem, 1, 2);
            this.tableLayoutPanelCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCondition.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCondition.Name = "tableLayoutPanelCondition";
            this.tableLayoutPanelCondition.RowCount = 3;
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanelCondition.Size = new System.Drawing.Size(1008, 100);
            this.tableLayoutPanelCondition.TabIndex = 0;
            // 
            // lblDate
            // 
            this.lblDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(3, 10);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(83, 12);
            this.lblDate.TabIndex = 2;
            this.lblDate.Text = "标本日期";
            this.lblDate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerStart.Location = new System.Drawing.Point(92, 5);
            this.dateTimePickerStart.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(100, 21);
            this.dateTimePickerStart.TabIndex = 0;
            // 
            // lblTo
            // 
            this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(220, 10);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(11, 12);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = "-";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(260, 5);
            this.dateTimePickerEnd.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(103, 21);
            this.dateTimePickerEnd.TabIndex = 1;
            // 
            // lblInstrument
            // 
            this.lblInstrument.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInstrument.AutoSize = true;
            this.lblInstrument.Location = new System.Drawing.Point(397, 10);
            this.lblInstrument.Name = "lblInstrument";
            this.lblInstrument.Size = new System.Drawing.Size(53, 12);
            this.lblInstrument.TabIndex = 0;
            this.lblInstrument.Text = "仪器名称";
            // 
            // comboInstrument
            // 
            this.comboInstrument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstrument.FormattingEnabled = true;
            this.comboInstrument.Location = new System.Drawing.Point(456, 6);
            this.comboInstrument.Name = "comboInstrument";
            this.comboInstrument.Size = new System.Drawing.Size(89, 20);
            this.comboInstrument.TabIndex = 2;
            // 
            // lblGender
            // 
            this.lblGender.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblGender.AutoSize = true;
            this.lblGender.Location = new System.Drawing.Point(591, 10);
            this.lblGender.Name = "lblGender";
            this.lblGender.Size = new System.Drawing.Size(29, 12);
            this.lblGender.TabIndex = 7;
            this.lblGender.Text = "性别";
            // 
            // comboGender
            // 
            this.comboGender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboGender.FormattingEnabled = true;
            this.comboGender.Location = new System.Drawing.Point(626, 6);
            this.comboGender.MaxLength = 10;
            this.comboGender.Name = "comboGender";
            this.comboGender.Size = new System.Drawing.Size(76, 20);
            this.comboGender.TabIndex = 3;
            // 
            // lblInspectItem
            // 
            this.lblInspectItem.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInspectItem.AutoSize = true;
            this.lblInspectItem.Location = new System.Drawing.Point(397, 42);
            this.lblInspectItem.Name = "lblInspectItem";
            this.lblInspectItem.Size = new System.Drawing.Size(53, 12);
            this.lblInspectItem.TabIndex = 25;
            this.lblInspectItem.Text = "检验项目";
            // 
            // comboInspectItem
            // 
            this.comboInspectItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboInspectItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInspectItem.FormattingEnabled = true;
            this.comboInspectItem.Location = new System.Drawing.Point(456, 38);
            this.comboInspectItem.Name = "comboInspectItem";
            this.comboInspectItem.Size = new System.Drawing.Size(89, 20);
            this.comboInspectItem.TabIndex = 8;
            // 
            // lblStatisticItem
            // 
            this.lblStatisticItem.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblStatisticItem.AutoSize = true;
            this.lblStatisticItem.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblStatisticItem.Location = new System.Drawing.Point(29, 76);
            this.lblStatisticItem.Name = "lblStatisticItem";
            this.lblStatisticItem.Size = new System.Drawing.Size(57, 12);
            this.lblStatisticItem.TabIndex = 28;
            this.lblStatisticItem.Text = "统计选项";
            // 
            // radioStatisticByInspectItem
            // 
            this.radioStatisticByInspectItem.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioStatisticByInspectItem.AutoSize = true;
            this.tableLayoutPanelCondition.SetColumnSpan(this.radioStatisticByInspectItem, 2);
            this.radioStatisticByInspectItem.Location = new System.Drawing.Point(260, 74);
            this.radioStatisticByInspectItem.Name = "radioStatisticByInspectItem";
            this.radioStatisticByInspectItem.Size = new System.Drawing.Size(131, 16);
            this.radioStatisticByInspectItem.TabIndex = 13;
            this.radioStatisticByInspectItem.TabStop = true;
            this.radioStatisticByInspectItem.Text = "按检验项目价格统计";
            this.radioStatisticByInspectItem.UseVisualStyleBackColor = true;
            this.radioStatisticByInspectItem.Visible = false;
            // 
            // radioStatisticByTemplate
            // 
            this.radioStatisticByTemplate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioStatisticByTemplate.AutoSize = true;
            this.tableLayoutPanelCondition.SetColumnSpan(this.radioStatisticByTemplate, 2);
            this.radioStatisticByTemplate.Location = new System.Drawing.Point(456, 74);
            this.radioStatisticByTemplate.Name = "radioStatisticByTemplate";
            this.radioStatisticByTemplate.Size = new System.Drawing.Size(131, 16);
            this.radioStatisticByTemplate.TabIndex = 14;
            this.radioStatisticByTemplate.TabStop = true;
            this.radioStatisticByTemplate.Text = "按模板组合价格统计";
            this.radioStatisticByTemplate.UseVisualStyleBackColor = true;
            this.radioStatisticByTemplate.Visible = false;
            // 
            // lblAuditor
            // 
            this.lblAuditor.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAuditor.AutoSize = true;
            this.lblAuditor.Location = new System.Drawing.Point(862, 42);
            this.lblAuditor.Name = "lblAuditor";
            this.lblAuditor.Size = new System.Drawing.Size(41, 12);
            this.lblAuditor.TabIndex = 5;
            this.lblAuditor.Text = "审核者";
            // 
            // lblClass
            // 
            this.lblClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblClass.AutoSize = true;
            this.lblClass.Location = new System.Drawing.Point(3, 42);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new System.Drawing.Size(83, 12);
            this.lblClass.TabIndex = 34;
            this.lblClass.Text = "大项目类别";
            this.lblClass.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboClass
            // 
            this.comboClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboClass.FormattingEnabled = true;
            this.comboClass.Location = new System.Drawing.Point(92, 38);
            this.comboClass.Name = "comboClass";
            this.comboClass.Size = new System.Drawing.Size(100, 20);
            this.comboClass.TabIndex = 6;
            // 
            // comboPatientType
            // 
            this.comboPatientType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboPatientType.FormattingEnabled = true;
            this.comboPatientType.Location = new System.Drawing.Point(260, 38);
            this.comboPatientType.MaxLength = 10;
            this.comboPatientType.Name = "comboPatientType";
            this.comboPatientType.Size = new System.Drawing.Size(103, 20);
            this.comboPatientType.TabIndex = 7;
            // 
            // lblPatientType
            // 
            this.lblPatientType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPatientType.AutoSize = true;
            this.lblPatientType.Location = new System.Drawing.Point(201, 42);
            this.lblPatientType.Name = "lblPatientType";
            this.lblPatientType.Size = new System.Drawing.Size(53, 12);
            this.lblPatientType.TabIndex = 1;
            this.lblPatientType.Text = "病人类型";
            // 
            // lblRequestOffice
            // 
            this.lblRequestOffice.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblRequestOffice.AutoSize = true;
            this.lblRequestOffice.Location = new System.Drawing.Point(727, 10);
            this.lblRequestOffice.Name = "lblRequestOffice";
            this.lblRequestOffice.Size = new System.Drawing.Size(29, 12);
            this.lblRequestOffice.TabIndex = 8;
            this.lblRequestOffice.Text = "科室";
            // 
            // comboBoxDeliverOffice
            // 
            this.comboBoxDeliverOffice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDeliverOffice.FormattingEnabled = true;
            this.comboBoxDeliverOffice.Location = new System.Drawing.Point(762, 6);
            this.comboBoxDeliverOffice.MaxLength = 20;
            this.comboBoxDeliverOffice.Name = "comboBoxDeliverOffice";
            this.comboBoxDeliverOffice.Size = new System.Drawing.Size(75, 20);
            this.comboBoxDeliverOffice.TabIndex = 4;
            // 
            // comboBoxAuditor
            // 
            this.comboBoxAuditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAuditor.FormattingEnabled = true;
            this.comboBoxAuditor.Location = new System.Drawing.Point(909, 38);
            this.comboBoxAuditor.MaxLength = 50;
            this.comboBoxAuditor.Name = "comboBoxAuditor";
            this.comboBoxAuditor.Size = new System.Drawing.Size(88, 20);
            this.comboBoxAuditor.TabIndex = 11;
            // 
            // lblDelieverer
            // 
            this.lblDelieverer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDelieverer.AutoSize = true;
            this.lblDelieverer.Location = new System.Drawing.Point(579, 42);
            this.lblDelieverer.Name = "lblDelieverer";
            this.lblDelieverer.Size = new System.Drawing.Size(41, 12);
            this.lblDelieverer.TabIndex = 9;
            this.lblDelieverer.Text = "送检者";
            // 
            // comboBoxDelieverer
            // 
            this.comboBoxDelieverer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDelieverer.FormattingEnabled = true;
            this.comboBoxDelieverer.Location = new System.Drawing.Point(626, 38);
            this.comboBoxDelieverer.MaxLength = 50;
            this.comboBoxDelieverer.Name = "comboBoxDelieverer";
            this.comboBoxDelieverer.Size = new System.Drawing.Size(76, 20);
            this.comboBoxDelieverer.TabIndex = 9;
            // 
            // lblInspector
            // 
            this.lblInspector.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInspector.AutoSize = true;
            this.lblInspector.Location = new System.Drawing.Point(715, 42);
            this.lblInspector.Name = "lblInspector";
            this.lblInspector.Size = new System.Drawing.Size(41, 12);
            this.lblInspector.TabIndex = 10;
            this.lblInspector.Text = "检验者";
            // 
            // comboBoxInspector
            // 
            this.comboBoxInspector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInspector.FormattingEnabled = true;
            this.comboBoxInspector.Location = new System.Drawing.Point(762, 38);
            this.comboBoxInspector.MaxLength = 50;
            this.comboBoxInspector.Name = "comboBoxInspector";
            this.comboBoxInspector.Size = new System.Drawing.Size(75, 20);
            this.comboBoxInspector.TabIndex = 10;
            // 
            // lblDistrict
            // 
            this.lblDistrict.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDistrict.AutoSize = true;
            this.lblDistrict.Location = new System.Drawing.Point(874, 10);
            this.lblDistrict.Name = "lblDistrict";
            this.lblDistrict.Size = new System.Drawing.Size(29, 12);
            this.lblDistrict.TabIndex = 35;
            this.lblDistrict.Text = "病区";
            // 
            // comboDistrict
            // 
            this.comboDistrict.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboDistrict.FormattingEnabled = true;
            this.comboDistrict.Location = new System.Drawing.Point(909, 6);
            this.comboDistrict.Name = "comboDistrict";
            this.comboDistrict.Size = new System.Drawing.Size(88, 20);
            this.comboDistrict.TabIndex = 5;
            // 
            // comboStatisticItem
            // 
            this.comboStatisticItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanelCondition.SetColumnSpan(this.comboStatisticItem, 2);
            this.comboStatisticItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboStatisticItem.FormattingEnabled = true;
            this.comboStatisticItem.Location = new System.Drawing.Point(92, 72);
            this.comboStatisticItem.Name = "comboStatisticItem";
            this.comboStatisticItem.Size = new System.Drawing.Size(162, 20);
            this.comboStatisticItem.TabIndex = 12;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Column1";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Width = 335;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Column2";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Width = 335;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Column3";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 335;
            // 
            // GeneralStatisticForm
            // 
            this.ClientSize = new System.Drawing.Size(1014, 735);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "GeneralStatisticForm";
            this.Text = "综合统计";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.GeneralStatisticForm_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.panelConditions.ResumeLayout(false);
            this.tableLayoutPanelCondition.ResumeLayout(false);
            this.tableLayoutPanelCondition.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
