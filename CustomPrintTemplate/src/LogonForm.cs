/*
 * Shows a login dialog that checks the typed user name and password through an IUserVerifier,
 * which defaults to UserVerifierLdms. On success it records the verifier's edit permission and
 * sets DialogResult to OK. On failure it reports the error and keeps the dialog open with the
 * password selected for retyping.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalviTor.Common;
using UserVerify;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 登录窗口：用LIS的用户（tblUsers）验证，CanEdit为该用户能否编辑模版
    /// </summary>
    public class LogonForm : Form
    {
        private IUserVerifier verifier;
        private bool canEdit;
        private Label lblUser;
        private Label lblPassword;
        private TextBox txtUser;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        public LogonForm() : this(new UserVerifierLdms())
        {
        }

        public LogonForm(IUserVerifier verifier)
        {
            this.verifier = verifier;
            InitializeComponent();
        }

        public bool CanEdit
        {
            get { return canEdit; }
        }

        private void InitializeComponent()
        {
            lblUser = new Label();
            lblUser.Text = ResourceManager.GetString("LogonUser");
            lblUser.Location = new Point(15, 20);
            lblUser.AutoSize = true;
            txtUser = new TextBox();
            txtUser.Name = "txtUser";
            txtUser.Location = new Point(110, 17);
            txtUser.Width = 150;
            lblPassword = new Label();
            lblPassword.Text = ResourceManager.GetString("LogonPassword");
            lblPassword.Location = new Point(15, 52);
            lblPassword.AutoSize = true;
            txtPassword = new TextBox();
            txtPassword.Name = "txtPassword";
            txtPassword.Location = new Point(110, 49);
            txtPassword.Width = 150;
            txtPassword.UseSystemPasswordChar = true;
            Controls.AddRange(new Control[] { lblUser, txtUser, lblPassword, txtPassword });
            btnOK = DialogLayout.AddButton(this, "OK", 104, 88);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = DialogLayout.AddButton(this, "Cancel", 185, 88);
            DialogLayout.SetDialogStyle(this, btnOK, btnCancel, 280, 125);
            Text = ResourceManager.GetString("Logon");
            StartPosition = FormStartPosition.CenterScreen;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!verifier.IsUserValid(txtUser.Text, txtPassword.Text))
            {
                MessageBox.Show(ResourceManager.GetString("LogonFail"));
                txtPassword.SelectAll();
                txtPassword.Focus();
                return;
            }
            // The permission is asked only after a successful check, so CanEdit stays false if the
            // dialog is cancelled.
            canEdit = verifier.CanEdit();
            DialogResult = DialogResult.OK;
        }
    }
}
