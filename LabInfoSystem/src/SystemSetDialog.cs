/*
 * A modal dialog that shows system settings from App.config.sysSetCfg as checkboxes and, on
 * confirm, writes them back to memory and serializes the whole configuration to App.configFile.
 * Callers construct it and then open it through ShowWindows. ShowWindows checks the user group
 * against an access rule that the constructor sets up. The Load handler copies each setting into
 * its checkbox and remembers the blood-type option. btnSure_Click reverses that copy, saves, and
 * reports through DialogResult whether that one option changed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.AccessControl;

namespace LabInfoSystem
{
    /// <summary>
    /// System parameter settings dialog.
    /// </summary>
    public class SystemSetDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created once per dialog instance in the constructor and read only by ShowWindows.
        /// </summary>
        private IAccessControl Iaccess;
        /// <summary>
        /// Replaces the designer's default captions with localized strings. It runs after
        /// InitializeComponent, so these texts win over the designer text.
        /// </summary>
        public void InitMultiLanguage()
        {
            // Keys follow the pattern "SystemSetDialog.<control>.Text", so renaming a control here
            // also means renaming its resource key.
            groupBox2.Text = ResourceManager.GetString("SystemSetDialog.groupBox2.Text");
            chkCheckPrint.Text = ResourceManager.GetString("SystemSetDialog.chkCheckPrint.Text");
            chkNextSave.Text = ResourceManager.GetString("SystemSetDialog.chkNextSave.Text");
            groupBox4.Text = ResourceManager.GetString("SystemSetDialog.groupBox4.Text");
            chk_DoubleAduiting.Text = ResourceManager.GetString("SystemSetDialog.chk_DoubleAduiting.Text");
            chk_AutoAddSampleID.Text = ResourceManager.GetString("SystemSetDialog.chk_AutoAddSampleID.Text");
            btnSure.Text = ResourceManager.GetString("SystemSetDialog.btnSure.Text");
            btnCancel.Text = ResourceManager.GetString("SystemSetDialog.btnCancel.Text");
            this.Text = ResourceManager.GetString("SystemSetDialog.Text");
            // Hidden checkboxes (chk_IsDisplayExp, chk_ShowInputBloodType, chkReagentInvalidFlag,
            // which the designer code sets Visible = false) still get localized captions.
            chk_IsDisplayExp.Text = ResourceManager.GetString("SystemSetDialog.chk_IsDisplayExp.Text");
            chk_ShowInputBloodType.Text = ResourceManager.GetString("SystemSetDialog.chk_ShowInputBloodType.Text");
			chkEFlag.Text = ResourceManager.GetString("SystemSetDialog.chkEFlag.Text");
            chkReagentInvalidFlag.Text = ResourceManager.GetString("SystemSetDialog.chkReagentInvalidFlag.Text");
        }
        #region 控件和变量定义

        /// <summary>
        /// Each checkbox maps one-to-one to a boolean in App.config.sysSetCfg; Load reads those
        /// booleans into the boxes and btnSure_Click writes them back.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkCheckPrint;
        private System.Windows.Forms.CheckBox chkNextSave;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnCancel;
        private CheckBox chk_AutoAddSampleID;
        private CheckBox chk_DoubleAduiting;
        private CheckBox chk_ShowInputBloodType;
        /// <summary>
        /// The blood-type option as it stood when the dialog loaded; btnSure_Click compares it with
        /// the checkbox to choose OK or Yes.
        /// </summary>
        private bool preBloodSet;
        private CheckBox chk_IsDisplayExp;
        private CheckBox chkEFlag;
        private CheckBox chkReagentInvalidFlag;
        /// <summary>
        /// Nothing in InitializeComponent assigns this container, so it stays null and Dispose
        /// relies on its null check.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region 构造函数和析构函数
        public SystemSetDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Must follow InitializeComponent, because the controls whose captions it sets are
            // created there.
            InitMultiLanguage();
            
            // Access rules are keyed by this form's type. ShowWindow is granted to
            // SystemSetUpGroup here, before ShowWindows checks it.
            Iaccess = new FormAccessControl(this.GetType());

            // Only SystemSetUpGroup is adjusted here; the answer for any other group depends on
            // FormAccessControl itself.
            Iaccess.Adjust<FormAccessControl.Operation>(
                FormAccessControl.Operation.ShowWindow,
                UserGroup.SystemSetUpGroup,
                true);
        }

        #endregion
        /// <summary>
        /// Warns the user when the option is switched on. Switching it off is silent.
        /// </summary>
        private void chk_IsDisplayExp_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_IsDisplayExp.Checked)
            {
                // MDIParent.HintStr supplies the caption, which is the same one used by the other
                // message boxes in this dialog.
                string strMsg = ResourceManager.GetString("NotPrintException.Hint.Message");
                MessageBox.Show(strMsg, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Follows the same pattern as chk_IsDisplayExp_CheckedChanged: it shows a hint only when
        /// the box becomes checked, and Load attaches it rather than the designer code.
        /// </summary>
        private void chkReagentInvalidFlag_CheckedChanged(object sender, EventArgs e)
        {
            if (chkReagentInvalidFlag.Checked)
            {
                 string strMsg = ResourceManager.GetString("NotPrintReagentInvalid.Hint.Message");
                MessageBox.Show(strMsg, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #region 控件事件处理函数
        /// <summary>
        /// App.config and its sysSetCfg must be non-null here, because every line dereferences
        /// them.
        /// </summary>
        private void SystemSetForm_Load(object sender, System.EventArgs e)
        {
            // Record the value as loaded so that btnSure_Click can detect whether the user changed
            // it. This must be read before any checkbox is altered.
            preBloodSet = App.config.sysSetCfg.AllowInputBloodWithBasicInfo;

            // These assignments override the designer defaults, in which chkNextSave and
            // chkCheckPrint start checked, so the boxes show the saved configuration instead.
            chkNextSave.Checked = App.config.sysSetCfg.ClickNextBeSave;
            chkCheckPrint.Checked = App.config.sysSetCfg.ReportMustBeCheck;

            chk_IsDisplayExp.Checked = App.config.sysSetCfg.PrintNotPrintException;
			// chkEFlag has no hint handler, so toggling it shows no message.
			chkEFlag.Checked = App.config.sysSetCfg.PrintNotPrintEditFlag;
            chkReagentInvalidFlag.Checked = App.config.sysSetCfg.PrintNoPrintReagentInvalidFlag;

            chk_AutoAddSampleID.Checked = App.config.sysSetCfg.AutoAddSampleID;
            chk_DoubleAduiting.Checked = App.config.sysSetCfg.DoubleAuditChecked;

            // The designer code hides this box, so unless its Visible is changed the user cannot
            // toggle it. Its value then round-trips unchanged and equals preBloodSet on save.
            chk_ShowInputBloodType.Checked = App.config.sysSetCfg.AllowInputBloodWithBasicInfo;

            // The hint handlers are attached only after the saved values are loaded, so restoring
            // a checked box in Load does not pop up a message. Attaching them in
            // InitializeComponent or before these assignments would show the hints every time the
            // dialog opens.
            this.chk_IsDisplayExp.CheckedChanged += new System.EventHandler(this.chk_IsDisplayExp_CheckedChanged);
            // For example, if PrintNoPrintReagentInvalidFlag was saved as true, the assignment
            // above checks the box before this handler exists, so no hint appears on opening.
            this.chkReagentInvalidFlag.CheckedChanged += new EventHandler(chkReagentInvalidFlag_CheckedChanged);
        }

        /// <summary>
        /// 当点击确定按钮时的处理函数，本函数功能：
        /// 1. 根据各个复选框的选中或未选中情况，修改相应的参数值并写入到配置文件中，使得下次程序再次启动时使用；
        /// 2. 检查是否改变了是否允许基本信息输入血型的状态，如果改变则返回DialogResult.OK，否则返回DialogResult.Yes；
        /// 3. 关闭此窗口。
        /// </summary>
        private void btnSure_Click(object sender, System.EventArgs e)
        {
            // The in-memory App.config is updated before it is written, so other parts of the
            // program see the new values even if the file write fails.
            App.config.sysSetCfg.ClickNextBeSave = chkNextSave.Checked;
            // Each property receives its checkbox's Checked value, so the hidden boxes write back
            // exactly what Load put into them.
            App.config.sysSetCfg.ReportMustBeCheck = chkCheckPrint.Checked;
            App.config.sysSetCfg.PrintNotPrintException = chk_IsDisplayExp.Checked;
			App.config.sysSetCfg.PrintNotPrintEditFlag = chkEFlag.Checked;
            App.config.sysSetCfg.PrintNoPrintReagentInvalidFlag = chkReagentInvalidFlag.Checked;

            App.config.sysSetCfg.AutoAddSampleID = chk_AutoAddSampleID.Checked;
            App.config.sysSetCfg.DoubleAuditChecked = chk_DoubleAduiting.Checked;

            App.config.sysSetCfg.AllowInputBloodWithBasicInfo = chk_ShowInputBloodType.Checked;

            // XmlWriter.Create overwrites the configuration file with the whole App.config object,
            // not just the fields set above. Every value in App.config is persisted, including
            // ones this dialog does not show.
            App.writer = System.Xml.XmlWriter.Create(App.configFile);
            // App.writer and App.ser are application-wide objects, and the writer is replaced on
            // every save.
            if (App.writer != null)
            {
                App.ser.Serialize(App.writer, App.config);
                // The writer is closed only after Serialize returns. If serialization throws, the
                // writer is left open.
                App.writer.Close();
            }

            // Only a change to the blood-type option returns OK; any other save returns Yes, so
            // the caller can tell whether the data-entry layout must be rebuilt. Cancel returns
            // Cancel, because btnCancel sets DialogResult.
            if (App.config.sysSetCfg.AllowInputBloodWithBasicInfo != preBloodSet)
            {
                // Example: preBloodSet is false and the box is now checked; true != false, so the
                // result is OK.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // Covers both "nothing changed" and "only other options changed"; the result does
                // not distinguish these two cases.
                this.DialogResult = DialogResult.Yes;
            }
           

            // Close ends the ShowDialog call inside ShowWindows. ShowWindows returns void, so a
            // caller reads the outcome from this form's DialogResult property afterwards.
            this.Close();
        }
        #endregion

        /// <summary>
        /// Callers must open the dialog through this method rather than ShowDialog directly;
        /// otherwise the group check is bypassed.
        /// </summary>
        public void ShowWindows(UserGroup userGroup)
        {
            // Only the ShowWindow operation is verified; the result decides between the modal
            // dialog and the not-enough-power message.
            if (Iaccess.Verify(FormAccessControl.Operation.ShowWindow, userGroup))
            {
                this.ShowDialog();
            }
            else
            {
                // On refusal the dialog is never shown, so Load and btnSure_Click do not run and
                // DialogResult keeps its initial value of None.
                MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is false when the call comes from the finalizer; in that case only the
            // base class cleans up.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Always runs, so Form can release its own window handle and child controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemSetDialog));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkReagentInvalidFlag = new System.Windows.Forms.CheckBox();
            this.chkEFlag = new System.Windows.Forms.CheckBox();
            this.chk_IsDisplayExp = new System.Windows.Forms.CheckBox();
            this.chkCheckPrint = new System.Windows.Forms.CheckBox();
            this.chkNextSave = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chk_ShowInputBloodType = new System.Windows.Forms.CheckBox();
            this.chk_DoubleAduiting = new System.Windows.Forms.CheckBox();
            this.chk_AutoAddSampleID = new System.Windows.Forms.CheckBox();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkReagentInvalidFlag);
            this.groupBox2.Controls.Add(this.chkEFlag);
            this.groupBox2.Controls.Add(this.chk_IsDisplayExp);
            this.groupBox2.Controls.Add(this.chkCheckPrint);
            this.groupBox2.Controls.Add(this.chkNextSave);
            this.groupBox2.Location = new System.Drawing.Point(12, 23);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(511, 96);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "打印设置";
            // 
            // chkReagentInvalidFlag
            // 
            this.chkReagentInvalidFlag.AutoSize = true;
            this.chkReagentInvalidFlag.Location = new System.Drawing.Point(22, 127);
            this.chkReagentInvalidFlag.Name = "chkReagentInvalidFlag";
            this.chkReagentInvalidFlag.Size = new System.Drawing.Size(78, 16);
            this.chkReagentInvalidFlag.TabIndex = 7;
            this.chkReagentInvalidFlag.Text = "checkBox1";
            this.chkReagentInvalidFlag.UseVisualStyleBackColor = true;
            this.chkReagentInvalidFlag.Visible = false;
            // 
            // chkEFlag
            // 
            this.chkEFlag.AutoSize = true;
            this.chkEFlag.Location = new System.Drawing.Point(22, 71);
            this.chkEFlag.Name = "chkEFlag";
            this.chkEFlag.Size = new System.Drawing.Size(78, 16);
            this.chkEFlag.TabIndex = 6;
            this.chkEFlag.Text = "checkBox1";
            this.chkEFlag.UseVisualStyleBackColor = true;
            // 
            // chk_IsDisplayExp
            // 
            this.chk_IsDisplayExp.AutoSize = true;
            this.chk_IsDisplayExp.Location = new System.Drawing.Point(22, 93);
            this.chk_IsDisplayExp.Name = "chk_IsDisplayExp";
            this.chk_IsDisplayExp.Size = new System.Drawing.Size(120, 16);
            this.chk_IsDisplayExp.TabIndex = 5;
            this.chk_IsDisplayExp.Text = "打印时不打印问号";
            this.chk_IsDisplayExp.UseVisualStyleBackColor = true;
            this.chk_IsDisplayExp.Visible = false;
            // 
            // chkCheckPrint
            // 
            this.chkCheckPrint.AutoSize = true;
            this.chkCheckPrint.Checked = true;
            this.chkCheckPrint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCheckPrint.Location = new System.Drawing.Point(22, 45);
            this.chkCheckPrint.Name = "chkCheckPrint";
            this.chkCheckPrint.Size = new System.Drawing.Size(156, 16);
            this.chkCheckPrint.TabIndex = 4;
            this.chkCheckPrint.Text = "报告经过审核后才可打印";
            this.chkCheckPrint.UseVisualStyleBackColor = true;
            // 
            // chkNextSave
            // 
            this.chkNextSave.AutoSize = true;
            this.chkNextSave.Checked = true;
            this.chkNextSave.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkNextSave.Location = new System.Drawing.Point(22, 20);
            this.chkNextSave.Name = "chkNextSave";
            this.chkNextSave.Size = new System.Drawing.Size(204, 16);
            this.chkNextSave.TabIndex = 1;
            this.chkNextSave.Text = "点击审核按钮时自动打印当前标本";
            this.chkNextSave.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chk_ShowInputBloodType);
            this.groupBox4.Controls.Add(this.chk_DoubleAduiting);
            this.groupBox4.Controls.Add(this.chk_AutoAddSampleID);
            this.groupBox4.Location = new System.Drawing.Point(9, 138);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(514, 76);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "输入设置";
            // 
            // chk_ShowInputBloodType
            // 
            this.chk_ShowInputBloodType.AutoSize = true;
            this.chk_ShowInputBloodType.Location = new System.Drawing.Point(22, 78);
            this.chk_ShowInputBloodType.Name = "chk_ShowInputBloodType";
            this.chk_ShowInputBloodType.Size = new System.Drawing.Size(144, 16);
            this.chk_ShowInputBloodType.TabIndex = 4;
            this.chk_ShowInputBloodType.Text = "允许基本信息输入血型";
            this.chk_ShowInputBloodType.UseVisualStyleBackColor = true;
            this.chk_ShowInputBloodType.Visible = false;
            // 
            // chk_DoubleAduiting
            // 
            this.chk_DoubleAduiting.AutoSize = true;
            this.chk_DoubleAduiting.Location = new System.Drawing.Point(22, 22);
            this.chk_DoubleAduiting.Name = "chk_DoubleAduiting";
            this.chk_DoubleAduiting.Size = new System.Drawing.Size(84, 16);
            this.chk_DoubleAduiting.TabIndex = 3;
            this.chk_DoubleAduiting.Text = "双审核控制";
            this.chk_DoubleAduiting.UseVisualStyleBackColor = true;
            // 
            // chk_AutoAddSampleID
            // 
            this.chk_AutoAddSampleID.AutoSize = true;
            this.chk_AutoAddSampleID.Location = new System.Drawing.Point(22, 50);
            this.chk_AutoAddSampleID.Name = "chk_AutoAddSampleID";
            this.chk_AutoAddSampleID.Size = new System.Drawing.Size(102, 16);
            this.chk_AutoAddSampleID.TabIndex = 2;
            this.chk_AutoAddSampleID.Text = "标本号自动加1";
            this.chk_AutoAddSampleID.UseVisualStyleBackColor = true;
            // 
            // btnSure
            // 
            this.btnSure.Image = ((System.Drawing.Image)(resources.GetObject("btnSure.Image")));
            this.btnSure.Location = new System.Drawing.Point(90, 270);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(85, 36);
            this.btnSure.TabIndex = 4;
            this.btnSure.Text = "确定";
            this.btnSure.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(322, 270);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 36);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SystemSetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(541, 324);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SystemSetDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统参数设置";
            this.Load += new System.EventHandler(this.SystemSetForm_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
