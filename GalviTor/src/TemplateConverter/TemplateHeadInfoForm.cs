/*
 * A modal dialog that collects a template name and a paper type picked from a fixed drop-down
 * list, then exposes them through read-only properties. OK is the accept button and sets
 * DialogResult.OK. Its click handler clears that result when either field is empty, so the dialog
 * stays open until both are filled. After ShowDialog returns, callers read TplName, PaperType or
 * TplHeadInfo. Each getter reads the controls directly, so the values match the controls at the
 * moment of the read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using GalviTor.DrawObjs;
using GalviTor.Common;
using GalviTor.TemplateManager;

namespace GalviTor.TemplateConverter
{
    /// <summary>
    /// Collects the template name and paper type for a template header.
    /// </summary>
    public class TemplateHeadInfoForm : Form
    {
        private IContainer components;
        private Label lblName;
        private TextBox txtBoxName;
        private Label lblPaperType;
        private ComboBox comBoxPaperSize;
        private GroupBox gpBoxTplHeadInfo;
        private Button btnOk;
        private Button btnCancel;

        public string TplName
        {
            get
            {
                return txtBoxName.Text;
            }
        }

        /// <summary>
        /// Converted from the combo text on every read, not cached.
        /// </summary>
        public PaperType PaperType
        {
            get
            {
                // The combo is a DropDownList, so its Text is either empty or one of the nine
                // resource items. Read before validation, the empty text goes to the converter
                // unchanged.
                return DataTypeConverter.StringToPaper(comBoxPaperSize.Text);
            }
        }

        private TplHeadInfo tplHeadInfo = new TplHeadInfo();
        /// <summary>
        /// Each read copies the current control values into the same TplHeadInfo instance, so
        /// references returned earlier also see later edits.
        /// </summary>
        public TplHeadInfo TplHeadInfo
        {
            get
            {
                tplHeadInfo.TemplateName = txtBoxName.Text;
                tplHeadInfo.PaperType = DataTypeConverter.StringToPaper(comBoxPaperSize.Text);
                return tplHeadInfo;
            }
        }

        public TemplateHeadInfoForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows a message and keeps the form open when the name or paper type is empty.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtBoxName.Text) || string.IsNullOrEmpty(comBoxPaperSize.Text))
            {
                MessageBox.Show(ResourceManager.GetString("InputNameAndType"));
                // None stops the close that btnOk's DialogResult.OK would otherwise cause.
                // Pressing Enter, through AcceptButton, raises this same handler.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            }
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateHeadInfoForm));
            this.lblName = new System.Windows.Forms.Label();
            this.txtBoxName = new System.Windows.Forms.TextBox();
            this.lblPaperType = new System.Windows.Forms.Label();
            this.comBoxPaperSize = new System.Windows.Forms.ComboBox();
            this.gpBoxTplHeadInfo = new System.Windows.Forms.GroupBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpBoxTplHeadInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // txtBoxName
            // 
            resources.ApplyResources(this.txtBoxName, "txtBoxName");
            this.txtBoxName.Name = "txtBoxName";
            // 
            // lblPaperType
            // 
            resources.ApplyResources(this.lblPaperType, "lblPaperType");
            this.lblPaperType.Name = "lblPaperType";
            // 
            // comBoxPaperSize
            // 
            this.comBoxPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxPaperSize.FormattingEnabled = true;
            this.comBoxPaperSize.Items.AddRange(new object[] {
            resources.GetString("comBoxPaperSize.Items"),
            resources.GetString("comBoxPaperSize.Items1"),
            resources.GetString("comBoxPaperSize.Items2"),
            resources.GetString("comBoxPaperSize.Items3"),
            resources.GetString("comBoxPaperSize.Items4"),
            resources.GetString("comBoxPaperSize.Items5"),
            resources.GetString("comBoxPaperSize.Items6"),
            resources.GetString("comBoxPaperSize.Items7"),
            resources.GetString("comBoxPaperSize.Items8")});
            resources.ApplyResources(this.comBoxPaperSize, "comBoxPaperSize");
            this.comBoxPaperSize.Name = "comBoxPaperSize";
            // 
            // gpBoxTplHeadInfo
            // 
            this.gpBoxTplHeadInfo.Controls.Add(this.comBoxPaperSize);
            this.gpBoxTplHeadInfo.Controls.Add(this.lblPaperType);
            this.gpBoxTplHeadInfo.Controls.Add(this.txtBoxName);
            this.gpBoxTplHeadInfo.Controls.Add(this.lblName);
            resources.ApplyResources(this.gpBoxTplHeadInfo, "gpBoxTplHeadInfo");
            this.gpBoxTplHeadInfo.Name = "gpBoxTplHeadInfo";
            this.gpBoxTplHeadInfo.TabStop = false;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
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
            // TemplateHeadInfoForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gpBoxTplHeadInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateHeadInfoForm";
            this.gpBoxTplHeadInfo.ResumeLayout(false);
            this.gpBoxTplHeadInfo.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
