namespace LabInfoSystem
{
    partial class RefRangeSetDialog
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// 设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgRefRangeSet = new System.Windows.Forms.DataGridView();
            this.Unit = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.comboInstument = new System.Windows.Forms.ComboBox();
            this.comboSpecies = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.comboRefGroup = new System.Windows.Forms.ComboBox();
            this.checkBoxSoftware = new System.Windows.Forms.RadioButton();
            this.checkBoxInstrument = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.labelRefGroup = new System.Windows.Forms.Label();
            this.labelSpecies = new System.Windows.Forms.Label();
            this.labelInstrument = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LowerLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpperLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgRefRangeSet)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgRefRangeSet
            // 
            this.dgRefRangeSet.AllowUserToAddRows = false;
            this.dgRefRangeSet.AllowUserToDeleteRows = false;
            this.dgRefRangeSet.AllowUserToResizeRows = false;
            this.dgRefRangeSet.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgRefRangeSet.BackgroundColor = System.Drawing.SystemColors.Menu;
            this.dgRefRangeSet.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgRefRangeSet.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgRefRangeSet.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgRefRangeSet.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ItemCode,
            this.LowerLimit,
            this.UpperLimit,
            this.Unit});
            this.dgRefRangeSet.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.dgRefRangeSet.Location = new System.Drawing.Point(12, 24);
            this.dgRefRangeSet.MultiSelect = false;
            this.dgRefRangeSet.Name = "dgRefRangeSet";
            this.dgRefRangeSet.RowHeadersVisible = false;
            dataGridViewCellStyle2.NullValue = null;
            this.dgRefRangeSet.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgRefRangeSet.RowTemplate.Height = 50;
            this.dgRefRangeSet.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgRefRangeSet.Size = new System.Drawing.Size(394, 365);
            this.dgRefRangeSet.TabIndex = 30;
            this.dgRefRangeSet.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.OnEditingControlShowing);
            this.dgRefRangeSet.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnDgvCellValueChanged);
            // 
            // Unit
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.Unit.DefaultCellStyle = dataGridViewCellStyle3;
            this.Unit.HeaderText = "Unit";
            this.Unit.Name = "Unit";
            // 
            // comboInstument
            // 
            this.comboInstument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstument.FormattingEnabled = true;
            this.comboInstument.Location = new System.Drawing.Point(74, 20);
            this.comboInstument.Name = "comboInstument";
            this.comboInstument.Size = new System.Drawing.Size(102, 20);
            this.comboInstument.TabIndex = 31;
            this.comboInstument.SelectionChangeCommitted += new System.EventHandler(this.OnComboSelectedChangeCommitted);
            this.comboInstument.DropDownClosed += new System.EventHandler(this.OnComboKeyboardChoice);
            this.comboInstument.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnComboKeyboardChoice);
            // 
            // comboSpecies
            // 
            this.comboSpecies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSpecies.FormattingEnabled = true;
            this.comboSpecies.Location = new System.Drawing.Point(74, 59);
            this.comboSpecies.Name = "comboSpecies";
            this.comboSpecies.Size = new System.Drawing.Size(102, 20);
            this.comboSpecies.TabIndex = 32;
            this.comboSpecies.SelectionChangeCommitted += new System.EventHandler(this.OnComboSelectedChangeCommitted);
            this.comboSpecies.DropDownClosed += new System.EventHandler(this.OnComboKeyboardChoice);
            this.comboSpecies.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnComboKeyboardChoice);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(52, 66);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 36);
            this.btnSave.TabIndex = 37;
            this.btnSave.Text = "设置保存";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.OnBtnSaveClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(52, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 36);
            this.btnCancel.TabIndex = 38;
            this.btnCancel.Text = "取消设置";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(52, 20);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(90, 36);
            this.btnDefault.TabIndex = 39;
            this.btnDefault.Text = "恢复出厂设置";
            this.btnDefault.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.OnBtnDefaultClick);
            // 
            // comboRefGroup
            // 
            this.comboRefGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboRefGroup.FormattingEnabled = true;
            this.comboRefGroup.Location = new System.Drawing.Point(74, 101);
            this.comboRefGroup.Name = "comboRefGroup";
            this.comboRefGroup.Size = new System.Drawing.Size(102, 20);
            this.comboRefGroup.TabIndex = 40;
            this.comboRefGroup.SelectionChangeCommitted += new System.EventHandler(this.OnComboSelectedChangeCommitted);
            this.comboRefGroup.DropDownClosed += new System.EventHandler(this.OnComboKeyboardChoice);
            this.comboRefGroup.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnComboKeyboardChoice);
            // 
            // checkBoxSoftware
            // 
            this.checkBoxSoftware.AutoSize = true;
            this.checkBoxSoftware.Checked = true;
            this.checkBoxSoftware.Location = new System.Drawing.Point(15, 44);
            this.checkBoxSoftware.Name = "checkBoxSoftware";
            this.checkBoxSoftware.Size = new System.Drawing.Size(131, 16);
            this.checkBoxSoftware.TabIndex = 41;
            this.checkBoxSoftware.TabStop = true;
            this.checkBoxSoftware.Text = "应用管理软件参考值";
            this.checkBoxSoftware.UseVisualStyleBackColor = true;
            this.checkBoxSoftware.Click += new System.EventHandler(this.OnCheckBoxClick);
            // 
            // checkBoxInstrument
            // 
            this.checkBoxInstrument.AutoSize = true;
            this.checkBoxInstrument.Location = new System.Drawing.Point(15, 20);
            this.checkBoxInstrument.Name = "checkBoxInstrument";
            this.checkBoxInstrument.Size = new System.Drawing.Size(119, 16);
            this.checkBoxInstrument.TabIndex = 42;
            this.checkBoxInstrument.Text = "应用仪器端参考值";
            this.checkBoxInstrument.UseVisualStyleBackColor = true;
            this.checkBoxInstrument.Click += new System.EventHandler(this.OnCheckBoxClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxInstrument);
            this.groupBox1.Controls.Add(this.checkBoxSoftware);
            this.groupBox1.Location = new System.Drawing.Point(418, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(184, 70);
            this.groupBox1.TabIndex = 43;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.labelRefGroup);
            this.groupBox2.Controls.Add(this.labelSpecies);
            this.groupBox2.Controls.Add(this.comboInstument);
            this.groupBox2.Controls.Add(this.labelInstrument);
            this.groupBox2.Controls.Add(this.comboSpecies);
            this.groupBox2.Controls.Add(this.comboRefGroup);
            this.groupBox2.Location = new System.Drawing.Point(418, 91);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(184, 137);
            this.groupBox2.TabIndex = 44;
            this.groupBox2.TabStop = false;
            // 
            // labelRefGroup
            // 
            this.labelRefGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelRefGroup.Location = new System.Drawing.Point(6, 104);
            this.labelRefGroup.Name = "labelRefGroup";
            this.labelRefGroup.Size = new System.Drawing.Size(65, 12);
            this.labelRefGroup.TabIndex = 41;
            this.labelRefGroup.Text = "参考组";
            this.labelRefGroup.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelSpecies
            // 
            this.labelSpecies.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSpecies.Location = new System.Drawing.Point(6, 62);
            this.labelSpecies.Name = "labelSpecies";
            this.labelSpecies.Size = new System.Drawing.Size(65, 12);
            this.labelSpecies.TabIndex = 42;
            this.labelSpecies.Text = "动物类型";
            this.labelSpecies.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelInstrument
            // 
            this.labelInstrument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelInstrument.Location = new System.Drawing.Point(6, 23);
            this.labelInstrument.Name = "labelInstrument";
            this.labelInstrument.Size = new System.Drawing.Size(65, 12);
            this.labelInstrument.TabIndex = 43;
            this.labelInstrument.Text = "仪器类型";
            this.labelInstrument.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnDefault);
            this.groupBox3.Controls.Add(this.btnSave);
            this.groupBox3.Controls.Add(this.btnCancel);
            this.groupBox3.Location = new System.Drawing.Point(418, 234);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(184, 160);
            this.groupBox3.TabIndex = 45;
            this.groupBox3.TabStop = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn1.HeaderText = "ItemCode";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 98;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn2.HeaderText = "LowerLimit";
            this.dataGridViewTextBoxColumn2.MaxInputLength = 7;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 98;
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.NullValue = null;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn3.HeaderText = "HighLimit";
            this.dataGridViewTextBoxColumn3.MaxInputLength = 7;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 97;
            // 
            // ItemCode
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ItemCode.DefaultCellStyle = dataGridViewCellStyle7;
            this.ItemCode.HeaderText = "ItemCode";
            this.ItemCode.Name = "ItemCode";
            this.ItemCode.ReadOnly = true;
            this.ItemCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // LowerLimit
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.NullValue = null;
            this.LowerLimit.DefaultCellStyle = dataGridViewCellStyle8;
            this.LowerLimit.HeaderText = "LowerLimit";
            this.LowerLimit.MaxInputLength = 8;
            this.LowerLimit.Name = "LowerLimit";
            this.LowerLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // UpperLimit
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.NullValue = null;
            this.UpperLimit.DefaultCellStyle = dataGridViewCellStyle9;
            this.UpperLimit.HeaderText = "UpperLimit";
            this.UpperLimit.MaxInputLength = 8;
            this.UpperLimit.Name = "UpperLimit";
            this.UpperLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // RefRangeSetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(625, 411);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dgRefRangeSet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RefRangeSetDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参考范围设置";
            this.Load += new System.EventHandler(this.OnRefRangeSetDialogLoad);
            ((System.ComponentModel.ISupportInitialize)(this.dgRefRangeSet)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgRefRangeSet;
        private System.Windows.Forms.ComboBox comboInstument;
        private System.Windows.Forms.ComboBox comboSpecies;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDefault;
        private System.Windows.Forms.ComboBox comboRefGroup;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        public System.Windows.Forms.RadioButton checkBoxSoftware;
        public System.Windows.Forms.RadioButton checkBoxInstrument;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn LowerLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpperLimit;
        private System.Windows.Forms.DataGridViewComboBoxColumn Unit;
        private System.Windows.Forms.Label labelRefGroup;
        private System.Windows.Forms.Label labelSpecies;
        private System.Windows.Forms.Label labelInstrument;
    }
}
