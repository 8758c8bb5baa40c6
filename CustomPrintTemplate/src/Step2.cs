/*
 * A wizard step where the user picks head, body and tail business-object type names. On Load each
 * combo is cleared and filled from the TypeName attributes of BusinessObjs elements, taken from
 * one XML file per section under MainForm.BusinessObjPath. UpdateInfo copies the three selections
 * into controller.info. Each combo's TextChanged handler keeps a validity flag; on Leave the flags
 * set Valid, and unless Cancel has focus, the first invalid section gets a message and focus.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 第2步
    /// </summary>
    public class Step2 : BaseStep
    {
        /// <summary>
        /// As a field initialiser, this reads the static path when the step is constructed, so
        /// later changes to MainForm.BusinessObjPath are not seen.
        /// </summary>
        private string bsFilePath= MainForm.BusinessObjPath;
        /// <summary>
        /// Each section takes an array, so several files can feed one combo, with names added in
        /// array order.
        /// </summary>
        private string[] headBsObjFileName = new string[] { "HeadBusinessObj.xml" };
        private string[] bodyBsObjFileName = new string[] { "BodyBusinessObj.xml" };
        private string[] tailBsObjFileName = new string[] {"TailBusinessObj.xml"};

        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxBsObj;
        private ComboBox comboBoxTail;
        private ComboBox comboBoxBody;
        private ComboBox comboBoxHead;
        private Label lblTail;
        private Label lblBody;
        private Label lblHead;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step2));
            this.groupBoxBsObj = new System.Windows.Forms.GroupBox();
            this.lblTail = new System.Windows.Forms.Label();
            this.lblBody = new System.Windows.Forms.Label();
            this.lblHead = new System.Windows.Forms.Label();
            this.comboBoxTail = new System.Windows.Forms.ComboBox();
            this.comboBoxBody = new System.Windows.Forms.ComboBox();
            this.comboBoxHead = new System.Windows.Forms.ComboBox();
            this.groupBoxBsObj.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxBsObj
            // 
            this.groupBoxBsObj.AccessibleDescription = null;
            this.groupBoxBsObj.AccessibleName = null;
            resources.ApplyResources(this.groupBoxBsObj, "groupBoxBsObj");
            this.groupBoxBsObj.BackgroundImage = null;
            this.groupBoxBsObj.Controls.Add(this.lblTail);
            this.groupBoxBsObj.Controls.Add(this.lblBody);
            this.groupBoxBsObj.Controls.Add(this.lblHead);
            this.groupBoxBsObj.Controls.Add(this.comboBoxTail);
            this.groupBoxBsObj.Controls.Add(this.comboBoxBody);
            this.groupBoxBsObj.Controls.Add(this.comboBoxHead);
            this.groupBoxBsObj.Font = null;
            this.groupBoxBsObj.Name = "groupBoxBsObj";
            this.groupBoxBsObj.TabStop = false;
            // 
            // lblTail
            // 
            this.lblTail.AccessibleDescription = null;
            this.lblTail.AccessibleName = null;
            resources.ApplyResources(this.lblTail, "lblTail");
            this.lblTail.Font = null;
            this.lblTail.Name = "lblTail";
            // 
            // lblBody
            // 
            this.lblBody.AccessibleDescription = null;
            this.lblBody.AccessibleName = null;
            resources.ApplyResources(this.lblBody, "lblBody");
            this.lblBody.Font = null;
            this.lblBody.Name = "lblBody";
            // 
            // lblHead
            // 
            this.lblHead.AccessibleDescription = null;
            this.lblHead.AccessibleName = null;
            resources.ApplyResources(this.lblHead, "lblHead");
            this.lblHead.Font = null;
            this.lblHead.Name = "lblHead";
            // 
            // comboBoxTail
            // 
            this.comboBoxTail.AccessibleDescription = null;
            this.comboBoxTail.AccessibleName = null;
            resources.ApplyResources(this.comboBoxTail, "comboBoxTail");
            this.comboBoxTail.BackgroundImage = null;
            this.comboBoxTail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTail.Font = null;
            this.comboBoxTail.FormattingEnabled = true;
            this.comboBoxTail.Name = "comboBoxTail";
            this.comboBoxTail.TextChanged += new System.EventHandler(this.comboBoxTail_TextChanged);
            // 
            // comboBoxBody
            // 
            this.comboBoxBody.AccessibleDescription = null;
            this.comboBoxBody.AccessibleName = null;
            resources.ApplyResources(this.comboBoxBody, "comboBoxBody");
            this.comboBoxBody.BackgroundImage = null;
            this.comboBoxBody.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBody.Font = null;
            this.comboBoxBody.FormattingEnabled = true;
            this.comboBoxBody.Name = "comboBoxBody";
            this.comboBoxBody.TextChanged += new System.EventHandler(this.comboBoxBody_TextChanged);
            // 
            // comboBoxHead
            // 
            this.comboBoxHead.AccessibleDescription = null;
            this.comboBoxHead.AccessibleName = null;
            resources.ApplyResources(this.comboBoxHead, "comboBoxHead");
            this.comboBoxHead.BackgroundImage = null;
            this.comboBoxHead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxHead.Font = null;
            this.comboBoxHead.FormattingEnabled = true;
            this.comboBoxHead.Name = "comboBoxHead";
            this.comboBoxHead.TextChanged += new System.EventHandler(this.comboBoxHead_TextChanged);
            // 
            // Step2
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBoxBsObj);
            this.Font = null;
            this.Name = "Step2";
            this.Load += new System.EventHandler(this.Step2_Load);
            this.Leave += new System.EventHandler(this.Step2_Leave);
            this.groupBoxBsObj.ResumeLayout(false);
            this.groupBoxBsObj.PerformLayout();
            this.ResumeLayout(false);

        }

        public Step2()
        {
            InitializeComponent();
        }

        private void Step2_Load(object sender, EventArgs e)
        {
            //load business objs
            comboBoxHead.Items.Clear();
            // Clearing first makes each list hold only what the files supply.
            comboBoxBody.Items.Clear();
            comboBoxTail.Items.Clear();
            InitBsSelection(comboBoxHead, headBsObjFileName);
            InitBsSelection(comboBoxBody, bodyBsObjFileName);
            InitBsSelection(comboBoxTail, tailBsObjFileName);
        }

        /// <summary>
        /// 更新info
        /// </summary>
        public override void UpdateInfo()
        {
            // Without a controller or its info object, nothing is written and the selections stay
            // only in the combos.
            if (this.controller == null)
            {
                return;
            }
            if (this.controller.info == null)
            {
                return;
            }
            this.controller.info.HeadBsObjName = comboBoxHead.Text;
            this.controller.info.BodyBsObjName = comboBoxBody.Text;
            this.controller.info.TailBsObjName = comboBoxTail.Text;
        }

        /// <summary>
        /// 初始化业务对象选择框
        /// </summary>
        private void InitBsSelection(ComboBox combox, string[] fileNames)
        {
            // An empty array adds nothing.
            if (fileNames.Length == 0)
            {
                return;
            }
            foreach (string fileName in fileNames)
            {
                // The folder and file name are joined with a backslash separator, and files that
                // do not exist are skipped without a message.
                string path = bsFilePath + @"\" + fileName;
                if (File.Exists(path))
                {
                    XmlDocument temp = new XmlDocument();
                    temp.XmlResolver = null;
                    try
                    {
                        temp.Load(path);
                    }
                    catch 
                    {
                        MessageBox.Show(ResourceManager.GetString("FileError"));
                        // A load failure stops reading the remaining files for this combo, and
                        // names already added stay in the list.
                        break;
                    }
                    
                    XmlElement root = temp.DocumentElement;
                    XmlNodeList nodeList = root.SelectNodes("BusinessObjs");
                    if (nodeList.Count == 0)
                    {
                        continue;
                    }
                    foreach (XmlNode childNode in nodeList)
                    {
                        // Unlike the open dialog, no paper filter applies here, so every
                        // BusinessObjs entry contributes its name.
                        XmlElement bsElement = childNode as XmlElement;
                        combox.Items.Add(bsElement.GetAttribute("TypeName"));
                    }
                }
            }
        }

        public override void CheckValid()
        {
        }
        /// <summary>
        /// The flags start true, so a step left untouched counts as valid.
        /// </summary>
        bool headValid = true;
        bool bodyValid = true;
        bool tailValid = true;
        private void Step2_Leave(object sender, EventArgs e)
        {
            this.Valid = headValid && bodyValid && tailValid;
            // This assumes the step sits two parents below a WizardForm. When Cancel has focus, no
            // message appears, but Valid has already been updated.
            if (((WizardForm)(this.Parent.Parent)).BtnCancel.ContainsFocus)
            {
                return;
            }
            // Only the first invalid section, checked in head, body, tail order, is reported and
            // focused.
            if (!this.headValid)
            {
                MessageBox.Show(ResourceManager.GetString("HeadError"));
                comboBoxHead.Focus();
                return;
            }
            if (!this.bodyValid)
            {
                MessageBox.Show(ResourceManager.GetString("BodyError"));
                comboBoxBody.Focus();
                return;
            }
            if (!this.tailValid)
            {
                MessageBox.Show(ResourceManager.GetString("TailError"));
                comboBoxTail.Focus();
            }
        }

        private void comboBoxHead_TextChanged(object sender, EventArgs e)
        {
            string text = comboBoxHead.Text;
            // Text is valid when it is empty or an existing item. For example, "" or a listed name
            // gives true, while a name absent from the list gives false.
            if (!(comboBoxHead.Items.Contains(text) || string.IsNullOrEmpty(text)))
            {
                this.headValid = false;
            }
            else
            {
                this.headValid = true;
            }
        }

        private void comboBoxBody_TextChanged(object sender, EventArgs e)
        {
            string text = comboBoxBody.Text;
            if (!(comboBoxBody.Items.Contains(text) || string.IsNullOrEmpty(text)))
            {
                this.bodyValid = false;
            }
            else
            {
                this.bodyValid = true;
            }
        }

        private void comboBoxTail_TextChanged(object sender, EventArgs e)
        {
            string text = comboBoxTail.Text;
            if (!(comboBoxTail.Items.Contains(text) || string.IsNullOrEmpty(text)))
            {
                this.tailValid = false;
            }
            else
            {
                this.tailValid = true;
            }
        }
    }
}
