/*
 * A start dialog offering three ways to begin: blank, wizard, or from a sample. Each link stores
 * the matching WizardType and sets DialogResult to OK, which closes the modal form; the caller
 * then reads WizardType. Init reads the ShowWelcome setting from the executable's config into
 * ShowFrom. Closing with the checkbox ticked writes ShowWelcome as false, and a user close without
 * a choice resets WizardType to None.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalviTor.Common;
using System.Configuration;

namespace CustomPrintTemplate
{
    public class WizardLogonForm : Form
    {
        /// <summary>
        /// 向导类型枚举
        /// </summary>
        private WizardType wizardType = WizardType.None;
        /// <summary>
        /// Stays None until a link is clicked, and returns to None after a user close such as the
        /// close box.
        /// </summary>
        public WizardType WizardType
        {
            get { return wizardType; }
            set { wizardType = value; }
        }
        
        /// <summary>
        /// 范例模版文件名
        /// </summary>
        private string tplDocName;
        /// <summary>
        /// Neither set nor read inside this class.
        /// </summary>
        public string TplDocName
        {
            get { return tplDocName; }
            set { tplDocName = value; }
        }

        //config文件
        Configuration appcfg = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        private System.ComponentModel.IContainer components;
        private CheckBox checkBoxNotice;
        private LinkLabel linkLblBlank;
        private LinkLabel linkLblWizard;
        private LinkLabel linkLblFromTpl;

        public WizardLogonForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false and logs the exception when reading the setting fails, for instance when
        /// the ShowWelcome key is absent. Only the exact lowercase "true" turns ShowFrom on; "True"
        /// or "yes" leaves it false.
        /// </summary>
        public bool Init()
        {
            try
            {
                string strDefault = appcfg.AppSettings.Settings["ShowWelcome"].Value;
                if ("true" == strDefault)
                {
                    this.showFrom = true;
                }
                else
                {
                    this.showFrom = false;
                }
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Defaults to false until Init sets it.
        /// </summary>
        private bool showFrom;
        public bool ShowFrom
        {
            get { return showFrom; }
            set { showFrom = value; }
        }

        /// <summary>
        /// 空白文档点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLblBlank_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The choice is stored before closing. FormClosing resets it to None only when the
            // close reason is UserClosing.
            this.wizardType = WizardType.Blank;
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 向导文档点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLblWizard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same pattern as the blank link: store the choice, then let the OK result close the
            // form.
            this.wizardType = WizardType.Wizard;
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// 按范例向导点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void linkLblFromTpl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.wizardType = WizardType.FromTpl;
            this.DialogResult = DialogResult.OK;
        }

        private void WizardLogonForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The setting is written on every close while the box is ticked, whichever link was
            // used. A save failure is only logged and the form still closes.
            if (this.checkBoxNotice.Checked == true)
            {
                //如果打开不再提示，写入配置文件
                try
                {
                    appcfg.AppSettings.Settings["ShowWelcome"].Value = "false";
                    appcfg.Save();
                }
                catch (Exception excp)
                {
                    ExceptionLog.WriteToLogFile(excp);
                }       
            }
            // Only a user close, such as the close box, counts as cancel and clears the choice. (Mono
            // reports UserClosing for a dialog that is disposed, so the links close it with OK.)
            if (e.CloseReason != CloseReason.UserClosing || this.DialogResult == DialogResult.OK)
            {
                return;
            }
            // Reached only for a user close whose DialogResult is not OK.
            this.wizardType = WizardType.None;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardLogonForm));
            this.checkBoxNotice = new System.Windows.Forms.CheckBox();
            this.linkLblBlank = new System.Windows.Forms.LinkLabel();
            this.linkLblWizard = new System.Windows.Forms.LinkLabel();
            this.linkLblFromTpl = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // checkBoxNotice
            // 
            this.checkBoxNotice.AccessibleDescription = null;
            this.checkBoxNotice.AccessibleName = null;
            resources.ApplyResources(this.checkBoxNotice, "checkBoxNotice");
            this.checkBoxNotice.BackgroundImage = null;
            this.checkBoxNotice.Font = null;
            this.checkBoxNotice.Name = "checkBoxNotice";
            this.checkBoxNotice.UseVisualStyleBackColor = true;
            // 
            // linkLblBlank
            // 
            this.linkLblBlank.AccessibleDescription = null;
            this.linkLblBlank.AccessibleName = null;
            resources.ApplyResources(this.linkLblBlank, "linkLblBlank");
            this.linkLblBlank.Font = null;
            this.linkLblBlank.Name = "linkLblBlank";
            this.linkLblBlank.TabStop = true;
            this.linkLblBlank.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblBlank_LinkClicked);
            // 
            // linkLblWizard
            // 
            this.linkLblWizard.AccessibleDescription = null;
            this.linkLblWizard.AccessibleName = null;
            resources.ApplyResources(this.linkLblWizard, "linkLblWizard");
            this.linkLblWizard.Font = null;
            this.linkLblWizard.Name = "linkLblWizard";
            this.linkLblWizard.TabStop = true;
            this.linkLblWizard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblWizard_LinkClicked);
            // 
            // linkLblFromTpl
            // 
            this.linkLblFromTpl.AccessibleDescription = null;
            this.linkLblFromTpl.AccessibleName = null;
            resources.ApplyResources(this.linkLblFromTpl, "linkLblFromTpl");
            this.linkLblFromTpl.Font = null;
            this.linkLblFromTpl.Name = "linkLblFromTpl";
            this.linkLblFromTpl.TabStop = true;
            this.linkLblFromTpl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblFromTpl_LinkClicked);
            // 
            // WizardLogonForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.linkLblFromTpl);
            this.Controls.Add(this.linkLblWizard);
            this.Controls.Add(this.linkLblBlank);
            this.Controls.Add(this.checkBoxNotice);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardLogonForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WizardLogonForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
