/*
 * A fixed-size dialog that collects the header values for a converted template. The device and
 * orientation come from two drop-down lists, and the page capacity and default font size are typed
 * as free text. Callers prefill and read these values through four string properties that pass
 * straight through to the controls' Text. OK sets Valid only after both numbers parse in the
 * current culture, and Cancel clears it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using GalviTor.Common;

namespace GalviTor.TemplateConverter
{
    public class Tpl3900Info : Form
    {
        private IContainer components;
        private ComboBox comBoxDevice;
        private Label lblDevice;
        private Label lblDir;
        private ComboBox comBoxOrient;
        private Label lblCapacity;
        private TextBox txtCapacity;
        private Label lblTontsize;
        private TextBox txtBoxFontSize;
        private Button btnOk;
        private Button btnCanel;
        private GroupBox gpBoxTplHeadInfo;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Item texts, captions and layout come from the form's resources. OK and Cancel are also
        /// the AcceptButton and CancelButton, so Enter and Esc click them and run their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tpl3900Info));
            this.comBoxDevice = new System.Windows.Forms.ComboBox();
            this.lblDevice = new System.Windows.Forms.Label();
            this.lblDir = new System.Windows.Forms.Label();
            this.comBoxOrient = new System.Windows.Forms.ComboBox();
            this.lblCapacity = new System.Windows.Forms.Label();
            this.txtCapacity = new System.Windows.Forms.TextBox();
            this.lblTontsize = new System.Windows.Forms.Label();
            this.txtBoxFontSize = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCanel = new System.Windows.Forms.Button();
            this.gpBoxTplHeadInfo = new System.Windows.Forms.GroupBox();
            this.gpBoxTplHeadInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // comBoxDevice
            // 
            this.comBoxDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxDevice.FormattingEnabled = true;
            this.comBoxDevice.Items.AddRange(new object[] {
            resources.GetString("comBoxDevice.Items"),
            resources.GetString("comBoxDevice.Items1")});
            resources.ApplyResources(this.comBoxDevice, "comBoxDevice");
            this.comBoxDevice.Name = "comBoxDevice";
            // 
            // lblDevice
            // 
            resources.ApplyResources(this.lblDevice, "lblDevice");
            this.lblDevice.Name = "lblDevice";
            // 
            // lblDir
            // 
            resources.ApplyResources(this.lblDir, "lblDir");
            this.lblDir.Name = "lblDir";
            // 
            // comBoxOrient
            // 
            this.comBoxOrient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comBoxOrient.FormattingEnabled = true;
            this.comBoxOrient.Items.AddRange(new object[] {
            resources.GetString("comBoxOrient.Items"),
            resources.GetString("comBoxOrient.Items1")});
            resources.ApplyResources(this.comBoxOrient, "comBoxOrient");
            this.comBoxOrient.Name = "comBoxOrient";
            // 
            // lblCapacity
            // 
            resources.ApplyResources(this.lblCapacity, "lblCapacity");
            this.lblCapacity.Name = "lblCapacity";
            // 
            // txtCapacity
            // 
            resources.ApplyResources(this.txtCapacity, "txtCapacity");
            this.txtCapacity.Name = "txtCapacity";
            // 
            // lblTontsize
            // 
            resources.ApplyResources(this.lblTontsize, "lblTontsize");
            this.lblTontsize.Name = "lblTontsize";
            // 
            // txtBoxFontSize
            // 
            resources.ApplyResources(this.txtBoxFontSize, "txtBoxFontSize");
            this.txtBoxFontSize.Name = "txtBoxFontSize";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCanel
            // 
            this.btnCanel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCanel, "btnCanel");
            this.btnCanel.Name = "btnCanel";
            this.btnCanel.UseVisualStyleBackColor = true;
            this.btnCanel.Click += new System.EventHandler(this.btnCanel_Click);
            // 
            // gpBoxTplHeadInfo
            // 
            this.gpBoxTplHeadInfo.Controls.Add(this.txtBoxFontSize);
            this.gpBoxTplHeadInfo.Controls.Add(this.lblTontsize);
            this.gpBoxTplHeadInfo.Controls.Add(this.txtCapacity);
            this.gpBoxTplHeadInfo.Controls.Add(this.lblDir);
            this.gpBoxTplHeadInfo.Controls.Add(this.lblCapacity);
            this.gpBoxTplHeadInfo.Controls.Add(this.comBoxOrient);
            this.gpBoxTplHeadInfo.Controls.Add(this.lblDevice);
            this.gpBoxTplHeadInfo.Controls.Add(this.comBoxDevice);
            resources.ApplyResources(this.gpBoxTplHeadInfo, "gpBoxTplHeadInfo");
            this.gpBoxTplHeadInfo.Name = "gpBoxTplHeadInfo";
            this.gpBoxTplHeadInfo.TabStop = false;
            // 
            // Tpl3900Info
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCanel;
            this.Controls.Add(this.gpBoxTplHeadInfo);
            this.Controls.Add(this.btnCanel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Tpl3900Info";
            this.gpBoxTplHeadInfo.ResumeLayout(false);
            this.gpBoxTplHeadInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Stays false until an OK click parses both numeric fields. The parsed numbers are
        /// discarded, so callers still read the strings through Capacity and FontSize.
        /// </summary>
        private bool valid;
        public bool Valid
        {
            get { return valid; }
        }

        public string Device
        {
            get { return this.comBoxDevice.Text; }
            set { this.comBoxDevice.Text = value; }
        }
        public string Orient
        {
            get { return this.comBoxOrient.Text; }
            set { this.comBoxOrient.Text = value; }
        }
        public string Capacity
        {
            get { return this.txtCapacity.Text; }
            set { this.txtCapacity.Text = value; }
        }
        public string FontSize
        {
            get { return this.txtBoxFontSize.Text; }
            set { this.txtBoxFontSize.Text = value; }
        }

        public Tpl3900Info()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            int tmp = 0;
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, so " -5 "
            // passes; no range check follows.
            if (!Int32.TryParse(this.txtCapacity.Text, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out tmp))
            {
                MessageBox.Show(ResourceManager.GetString("CorrectNumeral"));
                this.txtCapacity.Focus();
                return;
            }
            double tmp1 = 0.0f;
            // Float also accepts a decimal separator and an exponent, so "10.5" and "1e1" both
            // pass.
            if (!double.TryParse(this.txtBoxFontSize.Text, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out tmp1))
            {
                MessageBox.Show(ResourceManager.GetString("CorrectNumeral"));
                this.txtBoxFontSize.Focus();
                return;
            }
             valid = true;
        }

        private void btnCanel_Click(object sender, EventArgs e)
        {
            valid = false;
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
