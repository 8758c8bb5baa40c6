/*
 * A modal sign-in dialog that checks a name and password through a user-info lookup and closes
 * with an OK result only for a user the AcceptUser check lets through. The constructor builds the
 * controls, replaces their captions with localized strings, wires the Enter keys and loads two
 * error messages. The login handler rejects a blank name, calls LookupUserPower, keeps the
 * returned details in usDetail and then asks AcceptUser whether to close. A failed lookup or a
 * refused user clears both fields and puts the focus back on the name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.FunctionLayer.AccessControl;
using MessageBox = System.Windows.Forms.MessageBox;

namespace LabInfoSystem
{
    /// <summary>
    /// Subclasses change who may sign in by overriding AcceptUser; validation, lookup and the
    /// closing steps stay shared.
    /// </summary>
    public class ModifyLongin : Form
    {
        /// <summary>
        /// Holds the details from the most recent lookup, including failed ones.
        /// </summary>
        public UserDetail usDetail;

        private String UserIdIsNull;
        private String UserNameOrPasswordWrong;

        /// <summary>
        /// InitializeComponent never creates this container, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;
        private Label lbl_UserName;
        private Label lbl_Password;
        private TextBox txt_UserName;
        private TextBox txt_Password;
        private Button btn_Longin;
        private Button btn_Cancel;

        public ModifyLongin()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it writes to the controls created there and
            // overwrites their designer captions.
            InitMultiLanguage();
            // Enter in the name field moves to the password, and Enter in the password submits.
            this.txt_UserName.KeyDown += new KeyEventHandler(txt_UserName_KeyDown);
            this.txt_Password.KeyDown += new KeyEventHandler(txt_Password_KeyDown);
            // Messages are read once, when the dialog is built.
            UserIdIsNull = ResourceManager.GetString("AuditorConfirmDialog.UserIDIsNull.Message");
            UserNameOrPasswordWrong = ResourceManager.GetString("AuditorConfirmDialog.UserNameOrPasswordWrong.Message");

        }

        /// <summary>
        /// Each caption is looked up by key; calling this before the controls exist would fail on
        /// null fields.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.lbl_UserName.Text = ResourceManager.GetString("ModifyLongin.lbl_UserName.Text");
            this.lbl_Password.Text = ResourceManager.GetString("ModifyLongin.lbl_Password.Text");
            this.btn_Longin.Text = ResourceManager.GetString("ModifyLongin.btn_Longin.Text");
            this.btn_Cancel.Text = ResourceManager.GetString("ModifyLongin.btn_Cancel.Text");
            this.Text = ResourceManager.GetString("ModifyLongin.Text");
        }

        private void txt_Password_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // PerformClick runs the same click handler, so keyboard submission gets exactly
                // the same checks as a mouse click.
                this.btn_Longin.PerformClick();
            }
        }

        private void txt_UserName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the name field only moves the focus and never submits, even when the
                // password is already filled in.
                this.txt_Password.Focus();
            }
        }

     

        private void btn_Longin_Click(object sender, EventArgs e)
        {
           
            // A blank or whitespace-only name stops here. An empty password is not checked and
            // still goes to the lookup.
            if (string.IsNullOrEmpty(this.txt_UserName.Text.Trim()))
            {
                MessageBox.Show(UserIdIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                // A new lookup object is made for each attempt, so this dialog keeps nothing
                // between attempts except usDetail.
                IUserInfo userInfo = new CUserInfo();
                // Both fields are trimmed before the lookup, so spaces around the name or password
                // are ignored; usDetail is overwritten by the out parameter on every attempt.
                bool IsOk = userInfo.LookupUserPower(this.txt_UserName.Text.Trim(), this.txt_Password.Text.Trim(), out usDetail);
                if (!IsOk)
                {
                    MessageBox.Show(UserNameOrPasswordWrong, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // The name is cleared and focused before the password is cleared, so the user
                    // retypes both values from the start.
                    this.txt_UserName.Text = "";
                    this.txt_UserName.Focus();
                    this.txt_Password.Text = "";
                }
                else
                {
                    if (AcceptUser(usDetail))
                    {
                        // The OK result is how the caller learns that an authorised user signed
                        // in.
                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        // This message is read on each refusal, unlike the two messages cached in
                        // the constructor.
                        String userGroupErrorHint = ResourceManager.GetString("modification.LoginUserHasNoModifyPower.Message");
                        MessageBox.Show(userGroupErrorHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.txt_UserName.Text = "";
                        this.txt_UserName.Focus();
                        this.txt_Password.Text = "";
                    }  
                }
            }
            catch (SqlConnectionErrorException ex)
            {
                // Only connection failures are caught, and the entered values are kept so the user
                // can retry; other exceptions leave this handler.
                MessageBox.Show(ex.Detail, MDIParent.HintStr, MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
            }

        }

        /// <summary>
        /// Decides whether the user found by the lookup may go on; the login dialog derived from
        /// this one accepts every user.
        /// </summary>
        protected virtual bool AcceptUser(UserDetail user)
        {
            // userGroupId is a bit-flag set, so a user passes when either the auditing or
            // the administrator flag is set, whatever other flags it also holds.
            return ((user.userGroupId & UserGroup.AuditingGroup) == UserGroup.AuditingGroup)
                || ((user.userGroupId & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup);
        }

        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not when the finalizer runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The MaxLength values of 20 and 12 cap the raw input before trimming. The cancel button's
        /// DialogResult, together with CancelButton, lets Esc or a click close the dialog with
        /// Cancel without running any handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_UserName = new Label();
            this.lbl_Password = new Label();
            this.txt_UserName = new TextBox();
            this.txt_Password = new TextBox();
            this.btn_Longin = new Button();
            this.btn_Cancel = new Button();
            this.SuspendLayout();
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.Location = new Point(20, 40);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new Size(80, 16);
            this.lbl_UserName.TabIndex = 0;
            this.lbl_UserName.Text = "用户名";
            this.lbl_UserName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lbl_Password
            // 
            this.lbl_Password.Location = new Point(27, 78);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new Size(73, 16);
            this.lbl_Password.TabIndex = 1;
            this.lbl_Password.Text = "密 码";
            this.lbl_Password.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txt_UserName
            // 
            this.txt_UserName.ImeMode = ImeMode.Disable;
            this.txt_UserName.Location = new Point(111, 38);
            this.txt_UserName.MaxLength = 20;
            this.txt_UserName.Name = "txt_UserName";
            this.txt_UserName.Size = new Size(136, 21);
            this.txt_UserName.TabIndex = 1;
            // 
            // txt_Password
            // 
            this.txt_Password.ImeMode = ImeMode.Disable;
            this.txt_Password.Location = new Point(111, 76);
            this.txt_Password.MaxLength = 12;
            this.txt_Password.Name = "txt_Password";
            this.txt_Password.PasswordChar = '*';
            this.txt_Password.Size = new Size(136, 21);
            this.txt_Password.TabIndex = 2;
            // 
            // btn_Longin
            // 
            this.btn_Longin.Location = new Point(62, 119);
            this.btn_Longin.Name = "btn_Longin";
            this.btn_Longin.Size = new Size(65, 24);
            this.btn_Longin.TabIndex = 3;
            this.btn_Longin.Text = "确定";
            this.btn_Longin.UseVisualStyleBackColor = true;
            this.btn_Longin.Click += new EventHandler(this.btn_Longin_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.Location = new Point(196, 119);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(65, 24);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // ModifyLongin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new Size(313, 172);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Longin);
            this.Controls.Add(this.txt_Password);
            this.Controls.Add(this.txt_UserName);
            this.Controls.Add(this.lbl_Password);
            this.Controls.Add(this.lbl_UserName);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ModifyLongin";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "手工结果登录";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
