namespace LabInfoSystem
{
    partial class IncomeByDateForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IncomeByDateForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridViewList = new System.Windows.Forms.DataGridView();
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
            this.lblItemClass = new System.Windows.Forms.Label();
            this.comboItemClass = new System.Windows.Forms.ComboBox();
            this.lblTemplate = new System.Windows.Forms.Label();
            this.comboTemplate = new System.Windows.Forms.ComboBox();
            this.radioStatisticByInspectItem = new System.Windows.Forms.RadioButton();
            this.radioStatisticByCombo = new System.Windows.Forms.RadioButton();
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
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(898, 671);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // dataGridViewList
            // 
            this.dataGridViewList.AllowUserToAddRows = false;
            this.dataGridViewList.AllowUserToDeleteRows = false;
            this.dataGridViewList.AllowUserToResizeColumns = false;
            this.dataGridViewList.AllowUserToResizeRows = false;
            this.dataGridViewList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridViewList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewList.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewList.Location = new System.Drawing.Point(3, 54);
            this.dataGridViewList.Name = "dataGridViewList";
            this.dataGridViewList.RowHeadersWidth = 4;
            this.dataGridViewList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewList.RowTemplate.Height = 23;
            this.dataGridViewList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewList.Size = new System.Drawing.Size(892, 563);
            this.dataGridViewList.TabIndex = 0;
            this.dataGridViewList.TabStop = false;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btn_PrintView);
            this.buttonPanel.Controls.Add(this.btnClean);
            this.buttonPanel.Controls.Add(this.btnExit);
            this.buttonPanel.Controls.Add(this.btnPrint);
            this.buttonPanel.Controls.Add(this.btnStatistic);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 623);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(892, 45);
            this.buttonPanel.TabIndex = 1;
            // 
            // btn_PrintView
            // 
            this.btn_PrintView.Image = ((System.Drawing.Image)(resources.GetObject("btn_PrintView.Image")));
            this.btn_PrintView.Location = new System.Drawing.Point(421, 3);
            this.btn_PrintView.Name = "btn_PrintView";
            this.btn_PrintView.Size = new System.Drawing.Size(100, 36);
            this.btn_PrintView.TabIndex = 3;
            this.btn_PrintView.Text = "预览";
            this.btn_PrintView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_PrintView.UseVisualStyleBackColor = true;
            this.btn_PrintView.Click += new System.EventHandler(this.btn_PrintView_Click);
            // 
            // btnClean
            // 
            this.btnClean.Image = ((System.Drawing.Image)(resources.GetObject("btnClean.Image")));
            this.btnClean.Location = new System.Drawing.Point(159, 3);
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
            this.btnExit.Location = new System.Drawing.Point(549, 3);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(100, 36);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Location = new System.Drawing.Point(293, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(100, 36);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "打印";
            this.btnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnStatistic
            // 
            this.btnStatistic.Image = ((System.Drawing.Image)(resources.GetObject("btnStatistic.Image")));
            this.btnStatistic.Location = new System.Drawing.Point(25, 3);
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
            this.panelConditions.Size = new System.Drawing.Size(892, 45);
            this.panelConditions.TabIndex = 0;
            // 
            // tableLayoutPanelCondition
            // 
            this.tableLayoutPanelCondition.AutoScroll = true;
            this.tableLayoutPanelCondition.ColumnCount = 10;
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 138F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 126F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tableLayoutPanelCondition.Controls.Add(this.lblDate, 0, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerStart, 1, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblTo, 2, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerEnd, 3, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblItemClass, 4, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboItemClass, 5, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblTemplate, 6, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboTemplate, 7, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.radioStatisticByInspectItem, 8, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.radioStatisticByCombo, 9, 0);
            this.tableLayoutPanelCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCondition.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCondition.Name = "tableLayoutPanelCondition";
            this.tableLayoutPanelCondition.RowCount = 1;
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelCondition.Size = new System.Drawing.Size(892, 45);
            this.tableLayoutPanelCondition.TabIndex = 0;
            // 
            // lblDate
            // 
            this.lblDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(24, 16);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(53, 12);
            this.lblDate.TabIndex = 2;
            this.lblDate.Text = "标本日期";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerStart.Location = new System.Drawing.Point(83, 12);
            this.dateTimePickerStart.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(132, 21);
            this.dateTimePickerStart.TabIndex = 0;
            // 
            // lblTo
            // 
            this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(223, 16);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(11, 12);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = "-";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(243, 12);
            this.dateTimePickerEnd.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(120, 21);
            this.dateTimePickerEnd.TabIndex = 1;
            // 
            // lblItemClass
            // 
            this.lblItemClass.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblItemClass.AutoSize = true;
            this.lblItemClass.Location = new System.Drawing.Point(408, 16);
            this.lblItemClass.Name = "lblItemClass";
            this.lblItemClass.Size = new System.Drawing.Size(65, 12);
            this.lblItemClass.TabIndex = 5;
            this.lblItemClass.Text = "大项目类别";
            // 
            // comboItemClass
            // 
            this.comboItemClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboItemClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboItemClass.FormattingEnabled = true;
            this.comboItemClass.Location = new System.Drawing.Point(479, 12);
            this.comboItemClass.Name = "comboItemClass";
            this.comboItemClass.Size = new System.Drawing.Size(94, 20);
            this.comboItemClass.TabIndex = 6;
            // 
            // lblTemplate
            // 
            this.lblTemplate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblTemplate.AutoSize = true;
            this.lblTemplate.Location = new System.Drawing.Point(608, 16);
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.Size = new System.Drawing.Size(29, 12);
            this.lblTemplate.TabIndex = 7;
            this.lblTemplate.Text = "模板";
            // 
            // comboTemplate
            // 
            this.comboTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTemplate.FormattingEnabled = true;
            this.comboTemplate.Location = new System.Drawing.Point(643, 12);
            this.comboTemplate.Name = "comboTemplate";
            this.comboTemplate.Size = new System.Drawing.Size(144, 20);
            this.comboTemplate.TabIndex = 8;
            // 
            // radioStatisticByInspectItem
            // 
            this.radioStatisticByInspectItem.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioStatisticByInspectItem.AutoSize = true;
            this.radioStatisticByInspectItem.Location = new System.Drawing.Point(793, 14);
            this.radioStatisticByInspectItem.Name = "radioStatisticByInspectItem";
            this.radioStatisticByInspectItem.Size = new System.Drawing.Size(10, 16);
            this.radioStatisticByInspectItem.TabIndex = 3;
            this.radioStatisticByInspectItem.TabStop = true;
            this.radioStatisticByInspectItem.Text = "按检验项目价格统计";
            this.radioStatisticByInspectItem.UseVisualStyleBackColor = true;
            this.radioStatisticByInspectItem.Visible = false;
            // 
            // radioStatisticByCombo
            // 
            this.radioStatisticByCombo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.radioStatisticByCombo.AutoSize = true;
            this.radioStatisticByCombo.Location = new System.Drawing.Point(809, 14);
            this.radioStatisticByCombo.Name = "radioStatisticByCombo";
            this.radioStatisticByCombo.Size = new System.Drawing.Size(80, 16);
            this.radioStatisticByCombo.TabIndex = 4;
            this.radioStatisticByCombo.TabStop = true;
            this.radioStatisticByCombo.Text = "按模板组合价格统计";
            this.radioStatisticByCombo.UseVisualStyleBackColor = true;
            this.radioStatisticByCombo.Visible = false;
            // 
            // IncomeByDateForm
            // 
            this.ClientSize = new System.Drawing.Size(898, 671);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "IncomeByDateForm";
            this.Text = "按日期费用统计";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.tableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.panelConditions.ResumeLayout(false);
            this.tableLayoutPanelCondition.ResumeLayout(false);
            this.tableLayoutPanelCondition.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel panelConditions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCondition;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button btnClean;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnStatistic;
        private System.Windows.Forms.DataGridView dataGridViewList;
        private System.Windows.Forms.RadioButton radioStatisticByInspectItem;
        private System.Windows.Forms.RadioButton radioStatisticByCombo;
        private System.Windows.Forms.Button btn_PrintView;
        private System.Windows.Forms.Label lblItemClass;
        private System.Windows.Forms.ComboBox comboItemClass;
        private System.Windows.Forms.Label lblTemplate;
        private System.Windows.Forms.ComboBox comboTemplate;
    }
}
