using System.Windows.Forms;
using JalleTec;
namespace LabInfoSystem
{
    partial class PatientHistoryForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;

        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnQuery;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCondition;//查询条件
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblPatientID;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.TextBox txtPatientID;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.ComboBox comboItemClass;
        private System.Windows.Forms.Label lblItemClass;
        private System.Windows.Forms.Button btnExport;
        private TableLayoutPanel tableLayoutPanelPic;//绘图区域
        private DataGridView dataGridViewList;
        private Panel panelPic;
        private PictureBox picBoxHistory;        
        private Label lblInstrumentName;
        private ComboBox comboInstrumentName;
        private Label lblCompareItems;
        private Button btnSelectCompareItems;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PatientHistoryForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.tableLayoutPanelCondition = new System.Windows.Forms.TableLayoutPanel();
            this.lblPatientID = new System.Windows.Forms.Label();
            this.txtPatientID = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblItemClass = new System.Windows.Forms.Label();
            this.comboItemClass = new System.Windows.Forms.ComboBox();
            this.lblDate = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.lblInstrumentName = new System.Windows.Forms.Label();
            this.comboInstrumentName = new System.Windows.Forms.ComboBox();
            this.lblCompareItems = new System.Windows.Forms.Label();
            this.btnSelectCompareItems = new System.Windows.Forms.Button();
            this.tableLayoutPanelPic = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewList = new System.Windows.Forms.DataGridView();
            this.panelPic = new System.Windows.Forms.Panel();
            this.picBoxHistory = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.tableLayoutPanelCondition.SuspendLayout();
            this.tableLayoutPanelPic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).BeginInit();
            this.panelPic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanelCondition, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanelPic, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1016, 738);
            this.tableLayoutPanel.TabIndex = 2;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnExport);
            this.buttonPanel.Controls.Add(this.btnExit);
            this.buttonPanel.Controls.Add(this.btnQuery);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 690);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(1010, 45);
            this.buttonPanel.TabIndex = 1;
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.Location = new System.Drawing.Point(165, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(85, 36);
            this.btnExport.TabIndex = 9;
            this.btnExport.Text = "导出";
            this.btnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnExit
            // 
            this.btnExit.AutoSize = true;
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(437, 3);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(85, 36);
            this.btnExit.TabIndex = 10;
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.AutoSize = true;
            this.btnQuery.Image = ((System.Drawing.Image)(resources.GetObject("btnQuery.Image")));
            this.btnQuery.Location = new System.Drawing.Point(63, 3);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(85, 36);
            this.btnQuery.TabIndex = 8;
            this.btnQuery.Text = "查询";
            this.btnQuery.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // tableLayoutPanelCondition
            // 
            this.tableLayoutPanelCondition.AutoScroll = true;
            this.tableLayoutPanelCondition.ColumnCount = 11;
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 98F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 175F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelCondition.Controls.Add(this.lblPatientID, 0, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.txtPatientID, 1, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblName, 0, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.txtName, 1, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblItemClass, 2, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboItemClass, 3, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblDate, 4, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerStart, 5, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblTo, 6, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerEnd, 7, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblInstrumentName, 2, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboInstrumentName, 3, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblCompareItems, 4, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.btnSelectCompareItems, 5, 1);
            this.tableLayoutPanelCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCondition.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelCondition.Name = "tableLayoutPanelCondition";
            this.tableLayoutPanelCondition.RowCount = 2;
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelCondition.Size = new System.Drawing.Size(1010, 69);
            this.tableLayoutPanelCondition.TabIndex = 0;
            // 
            // lblPatientID
            // 
            this.lblPatientID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPatientID.AutoSize = true;
            this.lblPatientID.Location = new System.Drawing.Point(36, 11);
            this.lblPatientID.Name = "lblPatientID";
            this.lblPatientID.Size = new System.Drawing.Size(41, 12);
            this.lblPatientID.TabIndex = 0;
            this.lblPatientID.Text = "病历号";
            // 
            // txtPatientID
            // 
            this.txtPatientID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPatientID.Location = new System.Drawing.Point(83, 6);
            this.txtPatientID.MaxLength = 50;
            this.txtPatientID.Name = "txtPatientID";
            this.txtPatientID.Size = new System.Drawing.Size(114, 21);
            this.txtPatientID.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(48, 45);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 12);
            this.lblName.TabIndex = 6;
            this.lblName.Text = "姓名";
            // 
            // txtName
            // 
            this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtName.Location = new System.Drawing.Point(83, 41);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(114, 21);
            this.txtName.TabIndex = 4;
            // 
            // lblItemClass
            // 
            this.lblItemClass.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblItemClass.AutoSize = true;
            this.lblItemClass.Location = new System.Drawing.Point(222, 11);
            this.lblItemClass.Name = "lblItemClass";
            this.lblItemClass.Size = new System.Drawing.Size(65, 12);
            this.lblItemClass.TabIndex = 8;
            this.lblItemClass.Text = "大项目类别";
            // 
            // comboItemClass
            // 
            this.comboItemClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboItemClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboItemClass.FormattingEnabled = true;
            this.comboItemClass.Location = new System.Drawing.Point(293, 7);
            this.comboItemClass.Name = "comboItemClass";
            this.comboItemClass.Size = new System.Drawing.Size(92, 20);
            this.comboItemClass.TabIndex = 1;
            // 
            // lblDate
            // 
            this.lblDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(424, 11);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(53, 12);
            this.lblDate.TabIndex = 2;
            this.lblDate.Text = "标本日期";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerStart.Location = new System.Drawing.Point(483, 6);
            this.dateTimePickerStart.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(114, 21);
            this.dateTimePickerStart.TabIndex = 2;
            // 
            // lblTo
            // 
            this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(607, 11);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(11, 12);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = "-";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(628, 6);
            this.dateTimePickerEnd.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(169, 21);
            this.dateTimePickerEnd.TabIndex = 3;
            // 
            // lblInstrumentName
            // 
            this.lblInstrumentName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInstrumentName.AutoSize = true;
            this.lblInstrumentName.Location = new System.Drawing.Point(234, 45);
            this.lblInstrumentName.Name = "lblInstrumentName";
            this.lblInstrumentName.Size = new System.Drawing.Size(53, 12);
            this.lblInstrumentName.TabIndex = 9;
            this.lblInstrumentName.Text = "仪器名称";
            // 
            // comboInstrumentName
            // 
            this.comboInstrumentName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboInstrumentName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstrumentName.FormattingEnabled = true;
            this.comboInstrumentName.Location = new System.Drawing.Point(293, 41);
            this.comboInstrumentName.Name = "comboInstrumentName";
            this.comboInstrumentName.Size = new System.Drawing.Size(92, 20);
            this.comboInstrumentName.TabIndex = 5;
            // 
            // lblCompareItems
            // 
            this.lblCompareItems.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblCompareItems.AutoSize = true;
            this.lblCompareItems.Location = new System.Drawing.Point(424, 45);
            this.lblCompareItems.Name = "lblCompareItems";
            this.lblCompareItems.Size = new System.Drawing.Size(53, 12);
            this.lblCompareItems.TabIndex = 11;
            this.lblCompareItems.Text = "对比项目";
            // 
            // btnSelectCompareItems
            // 
            this.btnSelectCompareItems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectCompareItems.Location = new System.Drawing.Point(483, 40);
            this.btnSelectCompareItems.Name = "btnSelectCompareItems";
            this.btnSelectCompareItems.Size = new System.Drawing.Size(114, 23);
            this.btnSelectCompareItems.TabIndex = 6;
            this.btnSelectCompareItems.Text = "选择对比项目";
            this.btnSelectCompareItems.UseVisualStyleBackColor = true;
            this.btnSelectCompareItems.Click += new System.EventHandler(this.btnSelectCompareItems_Click);
            // 
            // tableLayoutPanelPic
            // 
            this.tableLayoutPanelPic.ColumnCount = 2;
            this.tableLayoutPanelPic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.0396F));
            this.tableLayoutPanelPic.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.9604F));
            this.tableLayoutPanelPic.Controls.Add(this.dataGridViewList, 0, 0);
            this.tableLayoutPanelPic.Controls.Add(this.panelPic, 1, 0);
            this.tableLayoutPanelPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelPic.Location = new System.Drawing.Point(3, 78);
            this.tableLayoutPanelPic.Name = "tableLayoutPanelPic";
            this.tableLayoutPanelPic.RowCount = 1;
            this.tableLayoutPanelPic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelPic.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelPic.Size = new System.Drawing.Size(1010, 606);
            this.tableLayoutPanelPic.TabIndex = 2;
            // 
            // dataGridViewList
            // 
            this.dataGridViewList.AllowUserToAddRows = false;
            this.dataGridViewList.AllowUserToDeleteRows = false;
            this.dataGridViewList.AllowUserToResizeRows = false;
            this.dataGridViewList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewList.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewList.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewList.Name = "dataGridViewList";
            this.dataGridViewList.RowHeadersWidth = 4;
            this.dataGridViewList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewList.RowTemplate.Height = 23;
            this.dataGridViewList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewList.Size = new System.Drawing.Size(660, 600);
            this.dataGridViewList.TabIndex = 7;
            this.dataGridViewList.TabStop = false;
            this.dataGridViewList.SelectionChanged += new System.EventHandler(this.dataGridViewList_SelectionChanged);
            // 
            // panelPic
            // 
            this.panelPic.AutoScroll = true;
            this.panelPic.Controls.Add(this.picBoxHistory);
            this.panelPic.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPic.Location = new System.Drawing.Point(669, 3);
            this.panelPic.Name = "panelPic";
            this.panelPic.Size = new System.Drawing.Size(338, 304);
            this.panelPic.TabIndex = 7;
            // 
            // picBoxHistory
            // 
            this.picBoxHistory.Location = new System.Drawing.Point(3, 3);
            this.picBoxHistory.Name = "picBoxHistory";
            this.picBoxHistory.Size = new System.Drawing.Size(326, 284);
            this.picBoxHistory.TabIndex = 0;
            this.picBoxHistory.TabStop = false;
            // 
            // PatientHistoryForm
            // 
            this.ClientSize = new System.Drawing.Size(1016, 738);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "PatientHistoryForm";
            this.Text = "病人结果对照";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.PatientHistoryForm_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.tableLayoutPanelCondition.ResumeLayout(false);
            this.tableLayoutPanelCondition.PerformLayout();
            this.tableLayoutPanelPic.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).EndInit();
            this.panelPic.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxHistory)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
