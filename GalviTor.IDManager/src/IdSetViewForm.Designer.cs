namespace GalviTor.IDManager
{
    partial class IdSetViewForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IdSetViewForm));
            this.treeViewId = new System.Windows.Forms.TreeView();
            this.lblID = new System.Windows.Forms.Label();
            this.groupBoxAddID = new System.Windows.Forms.GroupBox();
            this.comboBoxSection = new System.Windows.Forms.ComboBox();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.textBoxStrId = new System.Windows.Forms.TextBox();
            this.lblText = new System.Windows.Forms.Label();
            this.lblStrID = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxAddID.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewId
            // 
            this.treeViewId.CheckBoxes = true;
            resources.ApplyResources(this.treeViewId, "treeViewId");
            this.treeViewId.Name = "treeViewId";
            this.treeViewId.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewId_AfterCheck);
            // 
            // lblID
            // 
            resources.ApplyResources(this.lblID, "lblID");
            this.lblID.Name = "lblID";
            // 
            // groupBoxAddID
            // 
            this.groupBoxAddID.Controls.Add(this.comboBoxSection);
            this.groupBoxAddID.Controls.Add(this.textBoxText);
            this.groupBoxAddID.Controls.Add(this.textBoxStrId);
            this.groupBoxAddID.Controls.Add(this.lblText);
            this.groupBoxAddID.Controls.Add(this.lblStrID);
            this.groupBoxAddID.Controls.Add(this.lblID);
            resources.ApplyResources(this.groupBoxAddID, "groupBoxAddID");
            this.groupBoxAddID.Name = "groupBoxAddID";
            this.groupBoxAddID.TabStop = false;
            // 
            // comboBoxSection
            // 
            this.comboBoxSection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSection.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSection, "comboBoxSection");
            this.comboBoxSection.Name = "comboBoxSection";
            // 
            // textBoxText
            // 
            resources.ApplyResources(this.textBoxText, "textBoxText");
            this.textBoxText.Name = "textBoxText";
            // 
            // textBoxStrId
            // 
            resources.ApplyResources(this.textBoxStrId, "textBoxStrId");
            this.textBoxStrId.Name = "textBoxStrId";
            // 
            // lblText
            // 
            resources.ApplyResources(this.lblText, "lblText");
            this.lblText.Name = "lblText";
            // 
            // lblStrID
            // 
            resources.ApplyResources(this.lblStrID, "lblStrID");
            this.lblStrID.Name = "lblStrID";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // IdSetViewForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBoxAddID);
            this.Controls.Add(this.treeViewId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IdSetViewForm";
            this.Load += new System.EventHandler(this.IdViewForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.IdViewForm_FormClosed);
            this.groupBoxAddID.ResumeLayout(false);
            this.groupBoxAddID.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TreeView treeViewId;
        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.GroupBox groupBoxAddID;
        private System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.TextBox textBoxStrId;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Label lblStrID;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox comboBoxSection;
    }
}
