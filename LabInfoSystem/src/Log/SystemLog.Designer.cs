namespace LabInfoSystem.Log
{
	partial class SystemLog
	{
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Dispose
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

        #region 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemLog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.btn_Export = new System.Windows.Forms.Button();
            this.btn_Search = new System.Windows.Forms.Button();
            this.dtp_EndTime = new System.Windows.Forms.DateTimePicker();
            this.lbl_EndTime = new System.Windows.Forms.Label();
            this.dtp_StartTime = new System.Windows.Forms.DateTimePicker();
            this.lbl_StatTime = new System.Windows.Forms.Label();
            this.dgv_SystemLog = new System.Windows.Forms.DataGridView();
            this.LogType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LogTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Operator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Workstation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_SystemLog)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.btn_Export);
            this.splitContainer1.Panel1.Controls.Add(this.btn_Search);
            this.splitContainer1.Panel1.Controls.Add(this.dtp_EndTime);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_EndTime);
            this.splitContainer1.Panel1.Controls.Add(this.dtp_StartTime);
            this.splitContainer1.Panel1.Controls.Add(this.lbl_StatTime);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgv_SystemLog);
            this.splitContainer1.Size = new System.Drawing.Size(909, 432);
            this.splitContainer1.TabIndex = 0;
            // 
            // btn_Export
            // 
            this.btn_Export.Image = ((System.Drawing.Image)(resources.GetObject("btn_Export.Image")));
            this.btn_Export.Location = new System.Drawing.Point(546, 9);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(85, 36);
            this.btn_Export.TabIndex = 5;
            this.btn_Export.Text = "导出";
            this.btn_Export.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Export.UseVisualStyleBackColor = true;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // btn_Search
            // 
            this.btn_Search.Image = ((System.Drawing.Image)(resources.GetObject("btn_Search.Image")));
            this.btn_Search.Location = new System.Drawing.Point(426, 9);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(85, 36);
            this.btn_Search.TabIndex = 4;
            this.btn_Search.Text = "查询";
            this.btn_Search.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Search.UseVisualStyleBackColor = true;
            this.btn_Search.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // dtp_EndTime
            // 
            this.dtp_EndTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_EndTime.Location = new System.Drawing.Point(235, 18);
            this.dtp_EndTime.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtp_EndTime.Name = "dtp_EndTime";
            this.dtp_EndTime.Size = new System.Drawing.Size(144, 21);
            this.dtp_EndTime.TabIndex = 3;
            // 
            // lbl_EndTime
            // 
            this.lbl_EndTime.AutoSize = true;
            this.lbl_EndTime.Location = new System.Drawing.Point(212, 22);
            this.lbl_EndTime.Name = "lbl_EndTime";
            this.lbl_EndTime.Size = new System.Drawing.Size(11, 12);
            this.lbl_EndTime.TabIndex = 2;
            this.lbl_EndTime.Text = "-";
            // 
            // dtp_StartTime
            // 
            this.dtp_StartTime.CustomFormat = "";
            this.dtp_StartTime.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_StartTime.Location = new System.Drawing.Point(55, 18);
            this.dtp_StartTime.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtp_StartTime.Name = "dtp_StartTime";
            this.dtp_StartTime.Size = new System.Drawing.Size(144, 21);
            this.dtp_StartTime.TabIndex = 1;
            // 
            // lbl_StatTime
            // 
            this.lbl_StatTime.AutoSize = true;
            this.lbl_StatTime.Location = new System.Drawing.Point(6, 22);
            this.lbl_StatTime.Name = "lbl_StatTime";
            this.lbl_StatTime.Size = new System.Drawing.Size(29, 12);
            this.lbl_StatTime.TabIndex = 0;
            this.lbl_StatTime.Text = "日期";
            // 
            // dgv_SystemLog
            // 
            this.dgv_SystemLog.AllowUserToAddRows = false;
            this.dgv_SystemLog.AllowUserToDeleteRows = false;
            this.dgv_SystemLog.AllowUserToResizeRows = false;
            this.dgv_SystemLog.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_SystemLog.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_SystemLog.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_SystemLog.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_SystemLog.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.LogType,
            this.LogTime,
            this.Description,
            this.Operator,
            this.Workstation});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_SystemLog.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_SystemLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_SystemLog.Location = new System.Drawing.Point(0, 0);
            this.dgv_SystemLog.Name = "dgv_SystemLog";
            this.dgv_SystemLog.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_SystemLog.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_SystemLog.RowHeadersVisible = false;
            this.dgv_SystemLog.RowTemplate.Height = 23;
            this.dgv_SystemLog.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_SystemLog.Size = new System.Drawing.Size(909, 378);
            this.dgv_SystemLog.TabIndex = 0;
            // 
            // LogType
            // 
            dataGridViewCellStyle4.NullValue = null;
            this.LogType.DefaultCellStyle = dataGridViewCellStyle4;
            this.LogType.HeaderText = "日志类型";
            this.LogType.Name = "LogType";
            this.LogType.ReadOnly = true;
            // 
            // LogTime
            // 
            dataGridViewCellStyle5.Format = "G";
            dataGridViewCellStyle5.NullValue = null;
            this.LogTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.LogTime.HeaderText = "发生时间";
            this.LogTime.Name = "LogTime";
            this.LogTime.ReadOnly = true;
            // 
            // Description
            // 
            this.Description.HeaderText = "日志详述";
            this.Description.Name = "Description";
            this.Description.ReadOnly = true;
            // 
            // Operator
            // 
            this.Operator.HeaderText = "操作用户";
            this.Operator.Name = "Operator";
            this.Operator.ReadOnly = true;
            // 
            // Workstation
            // 
            this.Workstation.HeaderText = "工作站";
            this.Workstation.Name = "Workstation";
            this.Workstation.ReadOnly = true;
            // 
            // SystemLog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(909, 432);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = true;
            this.Name = "SystemLog";
            this.Text = "系统日志";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SystemLog_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_SystemLog)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region 数据成员
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lbl_StatTime;
        private System.Windows.Forms.DataGridView dgv_SystemLog;
        private System.Windows.Forms.Label lbl_EndTime;
        private System.Windows.Forms.DateTimePicker dtp_StartTime;
        private System.Windows.Forms.Button btn_Search;
        private System.Windows.Forms.DateTimePicker dtp_EndTime;
        private System.Windows.Forms.Button btn_Export;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogType;
        private System.Windows.Forms.DataGridViewTextBoxColumn LogTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn Operator;
        private System.Windows.Forms.DataGridViewTextBoxColumn Workstation;
        #endregion
    }
}
