namespace LabInfoSystem.UI.Print
{
    partial class PrintFormatDialog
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.grbPrintFormat = new System.Windows.Forms.GroupBox();
            this.radioList = new System.Windows.Forms.RadioButton();
            this.radioReport = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbPrintFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // grbPrintFormat
            // 
            this.grbPrintFormat.Controls.Add(this.radioList);
            this.grbPrintFormat.Controls.Add(this.radioReport);
            this.grbPrintFormat.Location = new System.Drawing.Point(12, 22);
            this.grbPrintFormat.Name = "grbPrintFormat";
            this.grbPrintFormat.Size = new System.Drawing.Size(323, 94);
            this.grbPrintFormat.TabIndex = 0;
            this.grbPrintFormat.TabStop = false;
            this.grbPrintFormat.Text = "打印格式选择";
            // 
            // radioList
            // 
            this.radioList.AutoSize = true;
            this.radioList.Location = new System.Drawing.Point(204, 46);
            this.radioList.Name = "radioList";
            this.radioList.Size = new System.Drawing.Size(49, 17);
            this.radioList.TabIndex = 0;
            this.radioList.Text = "列表";
            this.radioList.UseVisualStyleBackColor = true;
            // 
            // radioReport
            // 
            this.radioReport.AutoSize = true;
            this.radioReport.Checked = true;
            this.radioReport.Location = new System.Drawing.Point(85, 46);
            this.radioReport.Name = "radioReport";
            this.radioReport.Size = new System.Drawing.Size(61, 17);
            this.radioReport.TabIndex = 0;
            this.radioReport.TabStop = true;
            this.radioReport.Text = "报告单";
            this.radioReport.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(77, 130);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(81, 33);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(199, 130);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 33);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PrintFormatDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 187);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbPrintFormat);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(364, 221);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(364, 221);
            this.Name = "PrintFormatDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印格式";
            this.grbPrintFormat.ResumeLayout(false);
            this.grbPrintFormat.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grbPrintFormat;
        private System.Windows.Forms.RadioButton radioList;
        private System.Windows.Forms.RadioButton radioReport;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
