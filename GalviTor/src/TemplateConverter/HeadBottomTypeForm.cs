/*
 * Shows a fixed-size dialog where the user picks one of three heading or footer kinds from a
 * drop-down list whose item texts come from the form's resources. The choice is copied into the
 * HeadBottomType property only when OK is clicked, and Cancel leaves it as it was, so callers read
 * the property after the dialog closes.
 */
namespace GalviTor.TemplateConverter
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class HeadBottomTypeForm : Form
    {
        private HeadBottomType headBottomType;
        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private ComboBox comboBoxHeadBottomType;
        private GroupBox groupBoxHeadBottomInfo;
        private Label lblHeadBottomType;

        public HeadBottomTypeForm()
        {
            this.InitializeComponent();
            this.headBottomType = HeadBottomType.None;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // FindString gives the index of the first item whose text starts with the shown text,
            // so the resource item order fixes the mapping; with nothing selected it returns -1
            // and the stored value stays unchanged.
            switch (this.comboBoxHeadBottomType.FindString(this.comboBoxHeadBottomType.Text))
            {
                case 0:
                    this.headBottomType = HeadBottomType.None;
                    return;

                case 1:
                    this.headBottomType = HeadBottomType.PageNumber;
                    return;

                case 2:
                    this.headBottomType = HeadBottomType.RNumber;
                    return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HeadBottomTypeForm));
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.comboBoxHeadBottomType = new ComboBox();
            this.groupBoxHeadBottomInfo = new GroupBox();
            this.lblHeadBottomType = new Label();
            this.groupBoxHeadBottomInfo.SuspendLayout();
            base.SuspendLayout();
            this.btnOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.comboBoxHeadBottomType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxHeadBottomType.FormattingEnabled = true;
            this.comboBoxHeadBottomType.Items.AddRange(new object[] { resources.GetString("comboBoxHeadBottomType.Items"), resources.GetString("comboBoxHeadBottomType.Items1"), resources.GetString("comboBoxHeadBottomType.Items2") });
            resources.ApplyResources(this.comboBoxHeadBottomType, "comboBoxHeadBottomType");
            this.comboBoxHeadBottomType.Name = "comboBoxHeadBottomType";
            this.groupBoxHeadBottomInfo.Controls.Add(this.lblHeadBottomType);
            this.groupBoxHeadBottomInfo.Controls.Add(this.comboBoxHeadBottomType);
            resources.ApplyResources(this.groupBoxHeadBottomInfo, "groupBoxHeadBottomInfo");
            this.groupBoxHeadBottomInfo.Name = "groupBoxHeadBottomInfo";
            this.groupBoxHeadBottomInfo.TabStop = false;
            resources.ApplyResources(this.lblHeadBottomType, "lblHeadBottomType");
            this.lblHeadBottomType.Name = "lblHeadBottomType";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.groupBoxHeadBottomInfo);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "HeadBottomTypeForm";
            this.groupBoxHeadBottomInfo.ResumeLayout(false);
            this.groupBoxHeadBottomInfo.PerformLayout();
            base.ResumeLayout(false);
        }

        public HeadBottomType HeadBottomType
        {
            get
            {
                return this.headBottomType;
            }
            set
            {
                this.headBottomType = value;
            }
        }
    }
}
