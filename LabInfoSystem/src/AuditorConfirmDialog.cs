/*
 * Shows a modal login in which a second person, the auditor, confirms an audit or an audit
 * cancellation. The caller sets IsAuditer, Inspector and IsBatchProcess before showing the dialog.
 * btnOK_Click then checks the typed credentials through CUserInfo. It refuses the inspector as
 * their own auditor when double audit is on, and asks the access rule built in the constructor
 * whether the auditor's group may go on. Only a full success sets DialogResult to OK, and the
 * caller then reads the verified account from AuditUser.
 */
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem
{
    /// <summary>
    /// 审核人复核登录对话框
    /// </summary>
    public class AuditorConfirmDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// 权限检查接口
        /// </summary>
        IAccessControl Iaccess;

        /// <summary>
        /// 审核人用户信息
        /// </summary>
        public UserDetail AuditUser;
        
        //特征字段，用于标识是审核还是取消审核登录，true：审核，false：取消审核
        public bool IsAuditer = true;

        //检验者
        public string Inspector = "";

        /// <summary>
        /// When true, the check that the auditor differs from Inspector is skipped, so in batch
        /// mode one person may both inspect and audit even with double audit on.
        /// </summary>
        public bool IsBatchProcess;

        /// <summary>
        /// These message texts are filled once from resources in the constructor and shown by
        /// btnOK_Click, one for each failed step.
        /// </summary>
        string UserIDIsNull;

        string UserNameOrPasswordWrong;

        string AuditorCannotBeCurrentUser;

        string CurrentUserHaveNoAuditPower;

        string CurrentUserHaveNoCancelAuditPower;

        #region 窗体设计器代码

        /// <summary>
        /// 构造函数
        /// </summary>
        public AuditorConfirmDialog()
        {
            // This must run first, because InitMultiLanguage and the event wiring below use the
            // controls it creates and would otherwise hit still-null fields.
            InitializeComponent();

            InitMultiLanguage();

            // btnOK_Click checks the auditor's group against the CloseWindow operation as adjusted
            // here for AuditingGroup, whatever IsAuditer says.
            Iaccess = new FormAccessControl(GetType());
            Iaccess.Adjust(FormAccessControl.Operation.CloseWindow, UserGroup.AuditingGroup, true);  

            // Enter in the user box moves focus to the password box, and Enter there clicks OK, so
            // the whole login works from the keyboard.
            txtAuditorID.KeyDown += new System.Windows.Forms.KeyEventHandler(txtAuditorID_KeyDown);
            txtAuditorPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(txtAuditorPassword_KeyDown);

            UserIDIsNull = ResourceManager.GetString("AuditorConfirmDialog.UserIDIsNull.Message");
            UserNameOrPasswordWrong = ResourceManager.GetString("AuditorConfirmDialog.UserNameOrPasswordWrong.Message");
           
            AuditorCannotBeCurrentUser = ResourceManager.GetString("AuditroConfirmDialog.AuditorCannotBeCurrentUser.Message");
            CurrentUserHaveNoAuditPower = ResourceManager.GetString("AuditroConfirmDialog.CurrentUserHaveNoAuditPower.Message");
            CurrentUserHaveNoCancelAuditPower = ResourceManager.GetString("AuditroConfirmDialog.CurrentUserHaveNoCancelAuditPower.Message");
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
				{
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtAuditorID;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAuditorPassword;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtAuditorID = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAuditorPassword = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(34, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "用户名";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtAuditorID
            // 
            this.txtAuditorID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtAuditorID.Location = new System.Drawing.Point(140, 29);
            this.txtAuditorID.MaxLength = 20;
            this.txtAuditorID.Name = "txtAuditorID";
            this.txtAuditorID.Size = new System.Drawing.Size(100, 21);
            this.txtAuditorID.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(64, 115);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(65, 24);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确认";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(184, 116);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(40, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "密  码";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtAuditorPassword
            // 
            this.txtAuditorPassword.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtAuditorPassword.Location = new System.Drawing.Point(140, 70);
            this.txtAuditorPassword.MaxLength = 12;
            this.txtAuditorPassword.Name = "txtAuditorPassword";
            this.txtAuditorPassword.PasswordChar = '*';
            this.txtAuditorPassword.Size = new System.Drawing.Size(100, 21);
            this.txtAuditorPassword.TabIndex = 1;
            // 
            // AuditorConfirmDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(315, 174);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtAuditorPassword);
            this.Controls.Add(this.txtAuditorID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuditorConfirmDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "审核登录";
            this.Load += new System.EventHandler(this.AuditorConfirmDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion	
        #endregion

        /// <summary>
        /// 密码框回车触发确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtAuditorPassword_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                // Runs the same btnOK_Click validation as a mouse click.
                btnOK.PerformClick();
            }
        }

        /// <summary>
        /// 用户名框回车跳转到密码框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtAuditorID_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                txtAuditorPassword.Focus();
            }
        }

        /// <summary>
        /// OK按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The name is trimmed, so input of only spaces counts as empty and is rejected before
            // any lookup.
            string userName = txtAuditorID.Text.Trim();
            if (string.IsNullOrEmpty(userName))
            {
                System.Windows.Forms.MessageBox.Show(UserIDIsNull, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                txtAuditorID.Focus();
                return;
            }

            // The password is trimmed too, so leading or trailing spaces never reach the lookup;
            // an empty password is not rejected here but passed on.
            string userPassword = txtAuditorPassword.Text.Trim();

            IUserInfo userInfo = new CUserInfo();

            try
            {
                //审核人身份校验
                bool UserExist = userInfo.LookupUserPower(userName, userPassword, out AuditUser);

                //用户不存在或者用户名密码错误
                if (!UserExist)
                {
                    System.Windows.Forms.MessageBox.Show(UserNameOrPasswordWrong, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    txtAuditorID.Text = "";
                    txtAuditorPassword.Text = "";
                    txtAuditorID.Focus();
                    return;
                }

                //判断审核人是否为当前用户
                if (!IsBatchProcess && AuditUser.userName == Inspector && App.config.sysSetCfg.DoubleAuditChecked)
                {
                    // Reached only outside batch mode with double audit enabled, when the
                    // looked-up name equals Inspector under exact, case-sensitive comparison: with
                    // Inspector "li", the auditor "li" is refused, while "Li" passes this check.
                    System.Windows.Forms.MessageBox.Show(AuditorCannotBeCurrentUser, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    txtAuditorID.Text = "";
                    txtAuditorPassword.Text = "";
                    txtAuditorID.Focus();
                    return;
                }

                // The group id of the account found by the lookup decides the result, so a correct
                // login without the permission still fails.
                if (Iaccess.Verify(FormAccessControl.Operation.CloseWindow, AuditUser.userGroupId))
                {
                    // Only this path closes with OK; every refusal clears the boxes and leaves the
                    // dialog open for another try.
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
                else
                {
                    // IsAuditer only picks which refusal text appears; the permission checked is
                    // the same either way.
                    if (IsAuditer)
                    {
                        System.Windows.Forms.MessageBox.Show(CurrentUserHaveNoAuditPower, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(CurrentUserHaveNoCancelAuditPower, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                    txtAuditorID.Text = "";
                    txtAuditorPassword.Text = "";
                    txtAuditorID.Focus();
                }
            }
            catch (SqlConnectionErrorException ex)
            {
                // On a connection failure the typed values are kept and the dialog stays open, so
                // the user can retry.
                System.Windows.Forms.MessageBox.Show(ex.Detail, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Load runs after the constructor, so for a cancel-audit login this title replaces the one
        /// set by InitMultiLanguage; IsAuditer must therefore be set before the dialog is shown.
        /// </summary>
        private void AuditorConfirmDialog_Load(object sender, System.EventArgs e)
        {
            if (!IsAuditer)
            {
                this.Text = ResourceManager.GetString("InspectForm.ButtonAuditedClick.Message");
            }
        }

        //初始化多语言资源
        public void InitMultiLanguage()
        {
            // Replaces the fixed captions from InitializeComponent with texts for the current
            // language; calling it again after Load would also reset the cancel-audit title.
            label1.Text = ResourceManager.GetString("AuditorConfirmDialog.label1.Text");
            btnOK.Text = ResourceManager.GetString("AuditorConfirmDialog.btnOK.Text");
            btnCancel.Text = ResourceManager.GetString("AuditorConfirmDialog.btnCancel.Text");
            label2.Text = ResourceManager.GetString("AuditorConfirmDialog.label2.Text");
            this.Text = ResourceManager.GetString("AuditorConfirmDialog.Text");
        }
    }
}
