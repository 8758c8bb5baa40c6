/*
 * Shows a fixed-size dialog where the user picks a category name from a drop-down list filled from
 * XML files. The caller assigns FileNames before showing the form. On Load, the form reads each
 * listed file that exists and adds the TypeName attribute of every BusinessObjs child of the root
 * element. OK and Cancel set DialogResult and are the form's accept and cancel buttons, so the
 * caller reads TypeName after the dialog returns.
 */
using System;
using System.Windows.Forms;

namespace CustomPrintTemplate
{
    public class BsObjInfoForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTypeName;
        private System.Windows.Forms.GroupBox gpBoxBsObjInfo;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cboBoxTypeName;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BsObjInfoForm));
            this.lblTypeName = new System.Windows.Forms.Label();
            this.gpBoxBsObjInfo = new System.Windows.Forms.GroupBox();
            this.cboBoxTypeName = new System.Windows.Forms.ComboBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpBoxBsObjInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTypeName
            // 
            this.lblTypeName.AccessibleDescription = null;
            this.lblTypeName.AccessibleName = null;
            resources.ApplyResources(this.lblTypeName, "lblTypeName");
            this.lblTypeName.Font = null;
            this.lblTypeName.Name = "lblTypeName";
            // 
            // gpBoxBsObjInfo
            // 
            this.gpBoxBsObjInfo.AccessibleDescription = null;
            this.gpBoxBsObjInfo.AccessibleName = null;
            resources.ApplyResources(this.gpBoxBsObjInfo, "gpBoxBsObjInfo");
            this.gpBoxBsObjInfo.BackgroundImage = null;
            this.gpBoxBsObjInfo.Controls.Add(this.cboBoxTypeName);
            this.gpBoxBsObjInfo.Controls.Add(this.lblTypeName);
            this.gpBoxBsObjInfo.Font = null;
            this.gpBoxBsObjInfo.Name = "gpBoxBsObjInfo";
            this.gpBoxBsObjInfo.TabStop = false;
            // 
            // cboBoxTypeName
            // 
            this.cboBoxTypeName.AccessibleDescription = null;
            this.cboBoxTypeName.AccessibleName = null;
            resources.ApplyResources(this.cboBoxTypeName, "cboBoxTypeName");
            this.cboBoxTypeName.BackgroundImage = null;
            this.cboBoxTypeName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBoxTypeName.Font = null;
            this.cboBoxTypeName.FormattingEnabled = true;
            this.cboBoxTypeName.Name = "cboBoxTypeName";
            // 
            // btnOk
            // 
            this.btnOk.AccessibleDescription = null;
            this.btnOk.AccessibleName = null;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.BackgroundImage = null;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Font = null;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = null;
            this.btnCancel.AccessibleName = null;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.BackgroundImage = null;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = null;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // BsObjInfoForm
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gpBoxBsObjInfo);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BsObjInfoForm";
            this.Load += new System.EventHandler(this.BsObjInfoForm_Load);
            this.gpBoxBsObjInfo.ResumeLayout(false);
            this.gpBoxBsObjInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        ///  本类别名称
        /// </summary>
        public string TypeName
        {
            // The combo box uses DropDownList style, so this is the chosen item's text, or an
            // empty string when nothing is chosen.
            get { return this.cboBoxTypeName.Text; }
        }

        //  xml文件的路径
        private string[] fileNames;
        /// <summary>
        /// Assign this before the form loads; the list is filled once in Load, and later changes
        /// are not shown.
        /// </summary>
        public string[] FileNames
        {
            get { return fileNames; }
            set { fileNames = value; }
        }

        private void IniComboTextItem()
        {
            // With no paths the list stays empty, and TypeName can then only be an empty string.
            if (fileNames == null || fileNames.Length == 0)
            {
                return;
            }

            foreach (string fileName in fileNames)
            {
                // Paths that do not exist are skipped without notice, but an existing file that is
                // not well-formed XML makes Load throw an XmlException out of the Load handler.
                if (System.IO.File.Exists(fileName))
                {
                    // 初始化xmlDoc
                    System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                    // With no resolver, external resources such as a referenced DTD are not
                    // fetched while loading.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(fileName);

                    // 根节点
                    System.Xml.XmlElement rootElement = xmlDoc.DocumentElement;

                    // 获取大类节点列表
                    System.Xml.XmlNodeList bsObjsNodeList = rootElement.SelectNodes("BusinessObjs");
                    if (bsObjsNodeList.Count != 0)
                    {
                        // 向listbox中赋本大类名称
                        foreach (System.Xml.XmlNode bsItem in bsObjsNodeList)
                        {
                            System.Xml.XmlElement bsObjsElement = bsItem as System.Xml.XmlElement;
                            // GetAttribute returns an empty string when the attribute is absent,
                            // so such a node adds a blank item, and a name found in several files
                            // is added once per occurrence.
                            this.cboBoxTypeName.Items.Add(bsObjsElement.GetAttribute("TypeName"));
                        }
                    }
                }
            }
        }

        public BsObjInfoForm()
        {
            InitializeComponent();
        }

        private void BsObjInfoForm_Load(object sender, EventArgs e)
        {
            IniComboTextItem();
        }
    }
}
