/*
 * A dialog where the user picks a section kind (head, body or tail), a paper type and a type name
 * listed in XML files. The caller supplies FileNameSet, one array of XML file paths per section
 * kind. Changing the kind or the paper runs RefreshFileNames and then RefreshTypeNameTextItem.
 * That pair picks the active path array and refills the name list from BusinessObjs elements whose
 * PaperType attribute equals the paper text. After OK or Cancel sets DialogResult, the caller
 * reads BsObjType, TypeName and PaperType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using GalviTor.Common;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace CustomPrintTemplate
{
    public class BsObjOpenInfoForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblType;
        private ComboBox comboBoxType;
        private Label lblTypeName;
        private ComboBox comboBoxTypeName;
        private GroupBox groupBoxBsObjInfo;
        private Button btnOK;
        private Button btnCancel;
        private ComboBox comboBoxPaper;
        private Label lblPaper;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BsObjOpenInfoForm));
            this.lblType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.lblTypeName = new System.Windows.Forms.Label();
            this.comboBoxTypeName = new System.Windows.Forms.ComboBox();
            this.groupBoxBsObjInfo = new System.Windows.Forms.GroupBox();
            this.comboBoxPaper = new System.Windows.Forms.ComboBox();
            this.lblPaper = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBoxBsObjInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // comboBoxType
            // 
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            resources.GetString("comboBoxType.Items"),
            resources.GetString("comboBoxType.Items1"),
            resources.GetString("comboBoxType.Items2")});
            resources.ApplyResources(this.comboBoxType, "comboBoxType");
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.SelectedIndexChanged += new System.EventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // lblTypeName
            // 
            resources.ApplyResources(this.lblTypeName, "lblTypeName");
            this.lblTypeName.Name = "lblTypeName";
            // 
            // comboBoxTypeName
            // 
            this.comboBoxTypeName.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTypeName, "comboBoxTypeName");
            this.comboBoxTypeName.Name = "comboBoxTypeName";
            // 
            // groupBoxBsObjInfo
            // 
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxPaper);
            this.groupBoxBsObjInfo.Controls.Add(this.lblPaper);
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxTypeName);
            this.groupBoxBsObjInfo.Controls.Add(this.lblTypeName);
            this.groupBoxBsObjInfo.Controls.Add(this.comboBoxType);
            this.groupBoxBsObjInfo.Controls.Add(this.lblType);
            resources.ApplyResources(this.groupBoxBsObjInfo, "groupBoxBsObjInfo");
            this.groupBoxBsObjInfo.Name = "groupBoxBsObjInfo";
            this.groupBoxBsObjInfo.TabStop = false;
            // 
            // comboBoxPaper
            // 
            this.comboBoxPaper.FormattingEnabled = true;
            this.comboBoxPaper.Items.AddRange(new object[] {
            resources.GetString("comboBoxPaper.Items"),
            resources.GetString("comboBoxPaper.Items1"),
            resources.GetString("comboBoxPaper.Items2"),
            resources.GetString("comboBoxPaper.Items3"),
            resources.GetString("comboBoxPaper.Items4"),
            resources.GetString("comboBoxPaper.Items5"),
            resources.GetString("comboBoxPaper.Items6"),
            resources.GetString("comboBoxPaper.Items7")});
            resources.ApplyResources(this.comboBoxPaper, "comboBoxPaper");
            this.comboBoxPaper.Name = "comboBoxPaper";
            this.comboBoxPaper.SelectedIndexChanged += new System.EventHandler(this.comboBoxPaper_SelectedIndexChanged);
            // 
            // lblPaper
            // 
            resources.ApplyResources(this.lblPaper, "lblPaper");
            this.lblPaper.Name = "lblPaper";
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
            // BsObjOpenInfoForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBoxBsObjInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BsObjOpenInfoForm";
            this.Load += new System.EventHandler(this.BsObjOpenInfoForm_Load);
            this.groupBoxBsObjInfo.ResumeLayout(false);
            this.groupBoxBsObjInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        public BsObjOpenInfoForm()
        {
            InitializeComponent();
            // Default storage is three rows of two paths each. Row indexes 0, 1 and 2 match the
            // head, body and tail positions of comboBoxType in RefreshFileNames. A caller can
            // replace the rows through the setters before showing the form.
            fileNames = new string[2];
            fileNameSet = new string[3][];
            fileNameSet[0] = new string[2];
            fileNameSet[1] = new string[2];
            fileNameSet[2] = new string[2];
        }
        private BsObjType bsType;
        public BsObjType BsObjType
        {
            get { return bsType; }
        }

        public string TypeName
        {
            get { return comboBoxTypeName.Text; }
        }
        private string[][] fileNameSet;
        public string[][] FileNameSet
        {
            get { return fileNameSet; }
            set { fileNameSet = value; }
        }

        /// <summary>
        /// Points at one row of fileNameSet rather than holding its own array, so an element
        /// written through either reference shows in both.
        /// </summary>
        private string[] fileNames;
        public string[] FileNames
        {
            get { return fileNames; }
            set { fileNames = value; }
        }

        /// <summary>
        /// Converted from the paper combo's current text on every read, so it reflects whatever is
        /// shown when the dialog closes.
        /// </summary>
        public GalviTor.DrawObjs.PaperType PaperType
        {
            get { return GalviTor.TemplateManager.DataTypeConverter.StringToPaper(this.comboBoxPaper.Text); }
        }

        private void BsObjOpenInfoForm_Load(object sender, EventArgs e)
        {
            // Starts with the head row so the name list can fill before the user picks a kind.
            // bsType is not set here; only a kind change sets it.
            fileNames = fileNameSet[0];
            RefreshTypeNameTextItem();
        }

        private void RefreshFileNames()
        {
            // FindString gives the index of the first item starting with the text, or -1. For
            // example, text equal to the second item gives 1, which selects the body row.
            int index = comboBoxType.FindString(comboBoxType.Text);
            switch (index)
            {
                case 0:
                    fileNames = fileNameSet[0];
                    bsType = BsObjType.Head;
                    break;
                case 1:
                    // If FileNameSet was replaced by a shorter array, the method returns early and
                    // both fileNames and bsType keep their previous values.
                    if (fileNameSet.Length < 2)
                    {
                        return;
                    }
                    fileNames = fileNameSet[1];
                    bsType = BsObjType.Body;

                    break;
                case 2:
                    if (fileNameSet.Length < 3)
                    {
                        return;
                    }
                    fileNames = fileNameSet[2];
                    bsType = BsObjType.Tail;
                    break;
                default:
                    // With no match, fileNames becomes null, so the following refresh returns at
                    // once and the old name list stays on screen.
                    this.fileNames = null;
                    break;
            }
        }

        private void RefreshTypeNameTextItem()
        {
            // The early return leaves the current items in place rather than clearing them.
            if (fileNames == null || fileNames.Length == 0)
            {
                return;
            }
            comboBoxTypeName.Items.Clear();
            foreach (string fileName in fileNames)
            {
                XmlDocument temp = new XmlDocument();
                temp.XmlResolver = null;
                // A missing file is reported and skipped, and the remaining files are still read.
                if (!File.Exists(fileName))
                {
                    MessageBox.Show(fileName + ResourceManager.GetString("FileNotFound"));
                    continue;
                }
                temp.Load(fileName);
                XmlElement root = temp.DocumentElement;
                // Only direct children of the root named BusinessObjs are matched, not deeper
                // descendants.
                XmlNodeList nodeList = root.SelectNodes("BusinessObjs");
                if (nodeList.Count == 0)
                {
                    continue;
                }
                foreach (XmlNode childNode in nodeList)
                {
                    XmlElement bsElement = childNode as XmlElement;
                    string paperType = bsElement.GetAttribute("PaperType");
                    if (paperType == null || !paperType.Equals(comboBoxPaper.Text))
                    {
                        continue;
                    }
                    comboBoxTypeName.Items.Add(bsElement.GetAttribute("TypeName"));
                }
            }
        }

        private void RefreshItems()
        {
            // The path array must be chosen before the names are reloaded from it.
            RefreshFileNames();
            RefreshTypeNameTextItem();
        }

        /// <summary>
        /// Print Object类型
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshItems();
        }

        private void comboBoxPaper_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshItems();
        }

    }
}
