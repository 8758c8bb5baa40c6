/*
 * Dialog that changes the signed-in user's password. Save first checks that the new password and
 * its confirmation are equal. It then issues one update on tblUsers whose condition needs both the
 * current user's ID and the typed old password, so a wrong old password shows up as an
 * unsuccessful update rather than through a separate lookup. On success the dialog closes with
 * DialogResult.OK, and Cancel closes it with DialogResult.Cancel.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.LogManager;

namespace LabInfoSystem.UI.UserConfig
{
    /// <summary>
    /// 修改当前用户密码：原密码对上时 UPDATE tblUsers SET Password
    /// </summary>
    public class ChangePassWord : Form
    {
        /// <summary>
        /// Table-bound operation object for tblUsers, used only by the save handler.
        /// </summary>
        private ISqlOperation Isql = new CSqlOperation("tblUsers");
        private TextBox txt_OldPassword = new TextBox();
        private TextBox txt_NewPassword = new TextBox();
        private TextBox txt_PasswordChk = new TextBox();
        private Label lbl_OldPassword = new Label();
        private Label lbl_NewPassword = new Label();
        private Label lbl_PasswordChk = new Label();
        private Button btn_Save = new Button();
        private Button btn_Cancel = new Button();

        public ChangePassWord()
        {
            InitializeComponent();
            InitMultiLanguage();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            Label[] labels = { lbl_OldPassword, lbl_NewPassword, lbl_PasswordChk };
            TextBox[] boxes = { txt_OldPassword, txt_NewPassword, txt_PasswordChk };
            for (int i = 0; i < boxes.Length; i++)
            {
                labels[i].Location = new Point(12, 18 + i * 34);
                labels[i].Size = new Size(120, 20);
                boxes[i].Location = new Point(140, 15 + i * 34);
                boxes[i].Size = new Size(160, 21);
                boxes[i].MaxLength = 50;
                boxes[i].PasswordChar = '*';
                this.Controls.Add(labels[i]);
                this.Controls.Add(boxes[i]);
            }
            btn_Save.Location = new Point(60, 125);
            btn_Save.Size = new Size(90, 30);
            btn_Save.Click += new EventHandler(btn_Save_Click);
            btn_Cancel.Location = new Point(180, 125);
            btn_Cancel.Size = new Size(90, 30);
            btn_Cancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(btn_Save);
            this.Controls.Add(btn_Cancel);
            this.AcceptButton = btn_Save;
            this.CancelButton = btn_Cancel;
            DialogLayout.FixedDialog(this, 320, 170);
            this.ResumeLayout(false);
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // An exact string comparison. Blank new and confirmation boxes are equal and pass this
            // check.
            if (txt_NewPassword.Text != txt_PasswordChk.Text)
            {
                MessageBox.Show(ResourceManager.GetString("ChangePassWord.PasswordIsNotSame.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txt_PasswordChk.Focus();
                return;
            }
            List<SqlParameter> list = new List<SqlParameter>();
            // @Password is the only column set. The UserID and old-password values go only into
            // the WHERE condition.
            list.Add(new SqlParameter("@Password", txt_NewPassword.Text));
            bool updated = Isql.UpDate(list, "UserID = @UserID AND Password = @OldPassword",
                new SqlParameter("@UserID", App.userDetail.userId), new SqlParameter("@OldPassword", txt_OldPassword.Text));
            // The code reads any false result from UpDate as a wrong old password, which covers
            // the case where no row matches both the user ID and the old password.
            if (!updated)
            {
                MessageBox.Show(ResourceManager.GetString("ChangePassWord.OldPasswordWrong.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                txt_OldPassword.Focus();
                return;
            }
            MessageBox.Show(ResourceManager.GetString("ChangePassWord.Succeed.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void InitMultiLanguage()
        {
            this.Text = ResourceManager.GetString("ChangePassWord.Text");
            lbl_OldPassword.Text = ResourceManager.GetString("ChangePassWord.lbl_OldPassword.Text");
            lbl_NewPassword.Text = ResourceManager.GetString("ChangePassWord.lbl_NewPassword.Text");
            // The confirmation label and both buttons reuse NewUser's resource keys, so changing
            // those strings changes both dialogs.
            lbl_PasswordChk.Text = ResourceManager.GetString("NewUser.lbl_PassWordCheck.Text");
            btn_Save.Text = ResourceManager.GetString("NewUser.btn_Save.Text");
            btn_Cancel.Text = ResourceManager.GetString("NewUser.btn_Cancel.Text");
        }
    }
}
