namespace CustomPrintTemplate
{
    partial class TplLibInfoForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TplLibInfoForm));
            this.groupBoxTplLib = new System.Windows.Forms.GroupBox();
            this.comboBoxMachineType = new System.Windows.Forms.ComboBox();
            this.lblMachineType = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxTplLib.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxTplLib
            // 
            this.groupBoxTplLib.Controls.Add(this.comboBoxMachineType);
            this.groupBoxTplLib.Controls.Add(this.lblMachineType);
            resources.ApplyResources(this.groupBoxTplLib, "groupBoxTplLib");
            this.groupBoxTplLib.Name = "groupBoxTplLib";
            this.groupBoxTplLib.TabStop = false;
            // 
            // comboBoxMachineType
            // 
            this.comboBoxMachineType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMachineType.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxMachineType, "comboBoxMachineType");
            this.comboBoxMachineType.Name = "comboBoxMachineType";
            // 
            // lblMachineType
            // 
            resources.ApplyResources(this.lblMachineType, "lblMachineType");
            this.lblMachineType.Name = "lblMachineType";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // TplLibInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBoxTplLib);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TplLibInfoForm";
            this.Load += new System.EventHandler(this.TplLibInfoForm_Load);
            this.groupBoxTplLib.ResumeLayout(false);
            this.groupBoxTplLib.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxTplLib;
        private System.Windows.Forms.ComboBox comboBoxMachineType;
        private System.Windows.Forms.Label lblMachineType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
