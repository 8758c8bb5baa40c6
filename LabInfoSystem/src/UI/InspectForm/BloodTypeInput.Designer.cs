namespace LabInfoSystem.UI.InspectForm
{
    partial class BloodTypeInput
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
            this.lbl_ABO = new System.Windows.Forms.Label();
            this.lbl_RH = new System.Windows.Forms.Label();
            this.combo_ABO = new Quavito.Controls.XhComboBox();
            this.combo_RH = new Quavito.Controls.XhComboBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_ABO
            // 
            this.lbl_ABO.Location = new System.Drawing.Point(19, 35);
            this.lbl_ABO.Name = "lbl_ABO";
            this.lbl_ABO.Size = new System.Drawing.Size(93, 20);
            this.lbl_ABO.TabIndex = 0;
            this.lbl_ABO.Text = "ABO血型";
            this.lbl_ABO.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_RH
            // 
            this.lbl_RH.Location = new System.Drawing.Point(12, 69);
            this.lbl_RH.Name = "lbl_RH";
            this.lbl_RH.Size = new System.Drawing.Size(100, 18);
            this.lbl_RH.TabIndex = 1;
            this.lbl_RH.Text = "Rh血型";
            this.lbl_RH.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // combo_ABO
            // 
            this.combo_ABO.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.combo_ABO.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.combo_ABO.FormattingEnabled = true;
            this.combo_ABO.Location = new System.Drawing.Point(143, 35);
            this.combo_ABO.Name = "combo_ABO";
            this.combo_ABO.Size = new System.Drawing.Size(121, 20);
            this.combo_ABO.TabIndex = 2;
            // 
            // combo_RH
            // 
            this.combo_RH.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.combo_RH.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.combo_RH.FormattingEnabled = true;
            this.combo_RH.Location = new System.Drawing.Point(143, 69);
            this.combo_RH.Name = "combo_RH";
            this.combo_RH.Size = new System.Drawing.Size(121, 20);
            this.combo_RH.TabIndex = 3;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(71, 129);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 28);
            this.btn_OK.TabIndex = 4;
            this.btn_OK.Text = "确定";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(208, 129);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 28);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // BloodTypeInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(338, 181);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.combo_RH);
            this.Controls.Add(this.combo_ABO);
            this.Controls.Add(this.lbl_RH);
            this.Controls.Add(this.lbl_ABO);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BloodTypeInput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "请输入血型";
            this.Load += new System.EventHandler(this.BloodTypeInput_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbl_ABO;
        private System.Windows.Forms.Label lbl_RH;
        private Quavito.Controls.XhComboBox combo_ABO;
        private Quavito.Controls.XhComboBox combo_RH;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
