/*
 * Collects where a business object is saved: its section (head, body or tail), its paper type and
 * a free type name, in a dialog with a fixed border and no maximize or minimize buttons. OK checks
 * both combo texts against their lists and records the result in valid, while Cancel and user
 * closes set cancel instead. FormClosing reads those two flags to let the close go ahead or keep
 * the form open, so the click handlers must run before it. Callers read Valid and the three
 * getters after the dialog returns. TemplateInfo is a separate holder for a head record and three
 * section names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GalviTor.Common;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace CustomPrintTemplate
{
    /// <summary>
    /// Save dialog for section, paper and type name; Valid is true only after OK has passed both
    /// list checks.
    /// </summary>
    public  class BsObjSaveInfoFrom : Form
    {
        /// <summary>
        /// Set by Cancel or by a user close, and lets FormClosing allow a close while valid is
        /// false. It is never reset, so it stays true if the form is shown again.
        /// </summary>
        private bool cancel;
        private bool valid;
        private IContainer components;
        private GroupBox groupBoxBsObjInfo;
        private TextBox textBoxTypeName;
        private Label lblBsObjTypeName;
        private ComboBox comboBoxPaperType;
        private Label lblPaperType;
        private ComboBox comboBoxBsObjType;
        private Label lblBsOjbType;
        private Button btnOK;
        private Button btnCancel;
        #region 属性
        /// <summary>
        /// The public setter lets a caller force valid, which FormClosing then treats like a passed
        /// OK.
        /// </summary>
        public bool Valid
        {
            get { return valid; }
            set { valid = value; }
        }

        public BsObjType BsObjType
        {
            get 
            {
                // Relies on the item order Head, Body, Tail; text matching no item (-1) also gives
                // Head.
                int i = comboBoxBsObjType.FindString(comboBoxBsObjType.Text);
                switch (i)
                {
                    case 0:
                        return BsObjType.Head;
                    case 1:
                        return BsObjType.Body;
                    case 2:
                        return BsObjType.Tail;
                    default:
                        return BsObjType.Head;
                }
            }
        }

        /// <summary>
        /// Converted from the shown text, not the index, so the resource strings of the nine paper
        /// items are what StringToPaper receives.
        /// </summary>
        public PaperType PaperType
        {
            get 
            {
                return DataTypeConverter.StringToPaper(comboBoxPaperType.Text);
            }
        }

        /// <summary>
        /// Not checked by OK, so an empty name passes.
        /// </summary>
        public string TypeName
        {
            get { return textBoxTypeName.Text; }
        }
        #endregion
        public BsObjSaveInfoFrom()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK carries DialogResult.OK, so a failed check here leaves valid false and
            // FormClosing then keeps the dialog open.
            if ( -1 == comboBoxBsObjType.FindStringExact(comboBoxBsObjType.Text))
            {
                MessageBox.Show(ResourceManager.GetString("BusinessTypeError"));
                valid = false;
                return;
            }
            if (-1 == comboBoxPaperType.FindStringExact(comboBoxPaperType.Text))
            {
                MessageBox.Show(ResourceManager.GetString("PaperError"));
                valid = false;
                return;
            }
            valid = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The cancel flag lets the close started by DialogResult.Cancel pass FormClosing.
            valid = false;
            cancel = true;
        }

        /// <summary>
        /// Close rules: a user close such as the title bar always counts as cancel; any other close
        /// goes through only after a valid OK or Cancel.
        /// </summary>
        private void BsObjSaveInfoFrom_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Mono reports UserClosing for the close that the OK button's DialogResult starts too.
            if (e.CloseReason == CloseReason.UserClosing && this.DialogResult != DialogResult.OK)
            {
                valid = false;
                cancel = true;
                e.Cancel = false;
                return;
            }

            // Reached by OK after both checks passed, or on a UserClosing close when DialogResult
            // is OK.
            if ( valid)
            {
              e.Cancel = false;
              return;
            }

            if ( cancel )
            {
              e.Cancel = false;
              return;
            }
            else
            {
                // Neither valid nor cancelled, for example OK with a failed check, so the dialog
                // stays open.
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All captions, list items and positions come from the form's resources. OK and Cancel get
        /// their DialogResult here, and that is what starts the close that FormClosing rules on.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BsObjSaveInfoFrom));
            this.groupBoxBsObjInfo = new GroupBox();
            this.textBoxTypeName = new TextBox();
            this.lblBsObjTypeName = new Label();
            this.comboBoxPaperType = new ComboBox();
            this.lblPaperType = new Label();
            this.comboBoxBsObjType = new ComboBox();
            this.lblBsOjbType = new Label();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.groupBoxBsObjInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxBsObjInfo
            // 
            this.groupBoxBsObjInfo.Controls.Add(this.textBoxTypeName);
            this.groupBoxBsObjInfo.Controls.Add(this.lblBsObjTypeName);
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxPaperType);
            this.groupBoxBsObjInfo.Controls.Add(this.lblPaperType);
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxBsObjType);
            this.groupBoxBsObjInfo.Controls.Add(this.lblBsOjbType);
            resources.ApplyResources(this.groupBoxBsObjInfo, "groupBoxBsObjInfo");
            this.groupBoxBsObjInfo.Name = "groupBoxBsObjInfo";
            this.groupBoxBsObjInfo.TabStop = false;
            // 
            // textBoxTypeName
            // 
            resources.ApplyResources(this.textBoxTypeName, "textBoxTypeName");
            this.textBoxTypeName.Name = "textBoxTypeName";
            // 
            // lblBsObjTypeName
            // 
            resources.ApplyResources(this.lblBsObjTypeName, "lblBsObjTypeName");
            this.lblBsObjTypeName.Name = "lblBsObjTypeName";
            // 
            // comboBoxPaperType
            // 
            this.comboBoxPaperType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPaperType.FormattingEnabled = true;
            this.comboBoxPaperType.Items.AddRange(new object[] {
                resources.GetString("comboBoxPaperType.Items"),
                resources.GetString("comboBoxPaperType.Items1"),
                resources.GetString("comboBoxPaperType.Items2"),
                resources.GetString("comboBoxPaperType.Items3"),
                resources.GetString("comboBoxPaperType.Items4"),
                resources.GetString("comboBoxPaperType.Items5"),
                resources.GetString("comboBoxPaperType.Items6"),
                resources.GetString("comboBoxPaperType.Items7"),
                resources.GetString("comboBoxPaperType.Items8")});
            resources.ApplyResources(this.comboBoxPaperType, "comboBoxPaperType");
            this.comboBoxPaperType.Name = "comboBoxPaperType";
            // 
            // lblPaperType
            // 
            resources.ApplyResources(this.lblPaperType, "lblPaperType");
            this.lblPaperType.Name = "lblPaperType";
            // 
            // comboBoxBsObjType
            // 
            this.comboBoxBsObjType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBsObjType.FormattingEnabled = true;
            this.comboBoxBsObjType.Items.AddRange(new object[] {
                resources.GetString("comboBoxBsObjType.Items"),
                resources.GetString("comboBoxBsObjType.Items1"),
                resources.GetString("comboBoxBsObjType.Items2")});
            resources.ApplyResources(this.comboBoxBsObjType, "comboBoxBsObjType");
            this.comboBoxBsObjType.Name = "comboBoxBsObjType";
            // 
            // lblBsOjbType
            // 
            resources.ApplyResources(this.lblBsOjbType, "lblBsOjbType");
            this.lblBsOjbType.Name = "lblBsOjbType";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // BsObjSaveInfoFrom
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBoxBsObjInfo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BsObjSaveInfoFrom";
            this.FormClosing += new FormClosingEventHandler(this.BsObjSaveInfoFrom_FormClosing);
            this.groupBoxBsObjInfo.ResumeLayout(false);
            this.groupBoxBsObjInfo.PerformLayout();
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Plain holder whose setters accept any value, including null, without checks.
    /// </summary>
    public class TemplateInfo
    {
        private TplHeadInfo  tplHeadInfo;
        private string headBsObjName;
        private string bodyBsObjName;
        private string tailBsObjName;

        public TplHeadInfo TplHeadInfo
        {
            get { return tplHeadInfo; }
            set { tplHeadInfo = value; }
        }

        public string HeadBsObjName
        {
            get { return headBsObjName; }
            set { headBsObjName = value; }
        }

        public string BodyBsObjName
        {
            get { return bodyBsObjName; }
            set { bodyBsObjName = value; }
        }

        public string TailBsObjName
        {
            get { return tailBsObjName; }
            set { tailBsObjName = value; }
        }

        /// <summary>
        /// TplHeadInfo is never null from construction; the three section names start null.
        /// </summary>
        public TemplateInfo()
        {
            tplHeadInfo = new TplHeadInfo();
        }
    }
}
