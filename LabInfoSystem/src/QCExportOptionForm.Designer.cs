namespace LabInfoSystem
{
    partial class QCExportOptionForm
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
            this.rBtnExportAll = new System.Windows.Forms.RadioButton();
            this.rBtnExportSome = new System.Windows.Forms.RadioButton();
            this.dtPickerStart = new System.Windows.Forms.DateTimePicker();
            this.dtPickerEnd = new System.Windows.Forms.DateTimePicker();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblEnd = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rBtnExportAll
            // 
            this.rBtnExportAll.AutoSize = true;
            this.rBtnExportAll.Location = new System.Drawing.Point(60, 45);
            this.rBtnExportAll.Name = "rBtnExportAll";
            this.rBtnExportAll.Size = new System.Drawing.Size(73, 17);
            this.rBtnExportAll.TabIndex = 0;
            this.rBtnExportAll.TabStop = true;
            this.rBtnExportAll.Text = "全部导出";
            this.rBtnExportAll.UseVisualStyleBackColor = true;
            this.rBtnExportAll.CheckedChanged += new System.EventHandler(this.rBtnReplaceAll_CheckedChanged);
            // 
            // rBtnExportSome
            // 
            this.rBtnExportSome.AutoSize = true;
            this.rBtnExportSome.Location = new System.Drawing.Point(60, 87);
            this.rBtnExportSome.Name = "rBtnExportSome";
            this.rBtnExportSome.Size = new System.Drawing.Size(121, 17);
            this.rBtnExportSome.TabIndex = 1;
            this.rBtnExportSome.TabStop = true;
            this.rBtnExportSome.Text = "设置导出时间范围";
            this.rBtnExportSome.UseVisualStyleBackColor = true;
            this.rBtnExportSome.CheckedChanged += new System.EventHandler(this.rBtnReplaceSome_CheckedChanged);
            // 
            // dtPickerStart
            // 
            this.dtPickerStart.Location = new System.Drawing.Point(165, 124);
            this.dtPickerStart.Name = "dtPickerStart";
            this.dtPickerStart.Size = new System.Drawing.Size(200, 20);
            this.dtPickerStart.TabIndex = 2;
            // 
            // dtPickerEnd
            // 
            this.dtPickerEnd.Location = new System.Drawing.Point(165, 158);
            this.dtPickerEnd.Name = "dtPickerEnd";
            this.dtPickerEnd.Size = new System.Drawing.Size(200, 20);
            this.dtPickerEnd.TabIndex = 3;
            // 
            // lblStart
            // 
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(94, 124);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(55, 13);
            this.lblStart.TabIndex = 4;
            this.lblStart.Text = "开始时间";
            // 
            // lblEnd
            // 
            this.lblEnd.AutoSize = true;
            this.lblEnd.Location = new System.Drawing.Point(94, 158);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Size = new System.Drawing.Size(55, 13);
            this.lblEnd.TabIndex = 5;
            this.lblEnd.Text = "结束时间";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(209, 236);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(290, 236);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // QCExportOptionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 293);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblEnd);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.dtPickerEnd);
            this.Controls.Add(this.dtPickerStart);
            this.Controls.Add(this.rBtnExportSome);
            this.Controls.Add(this.rBtnExportAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "QCExportOptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rBtnExportAll;
        private System.Windows.Forms.RadioButton rBtnExportSome;
        private System.Windows.Forms.DateTimePicker dtPickerStart;
        private System.Windows.Forms.DateTimePicker dtPickerEnd;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
