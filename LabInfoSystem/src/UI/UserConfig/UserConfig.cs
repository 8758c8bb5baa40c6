/*
 * Administrator-only window that lists the users in tblUsers and lets them be added, edited and
 * deleted. On load it queries the users into dtUser, adds two display columns filled row by row,
 * sets UserID as primary key and binds the table to the grid. New and Edit both open NewUser with
 * the same shared dtUser and either no row or the selected row, and the grid is refreshed
 * afterwards so changes made to that table show. Delete removes the user in the database first,
 * and from dtUser only when at least one row was deleted.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.LogManager;

namespace LabInfoSystem.UI.UserConfig
{
    /// <summary>
    /// 用户及权限设置：列出 tblUsers，经 NewUser 新建/修改用户和所属组，删除用户。
    /// 只有管理员组能打开。
    /// </summary>
    public class UserConfig : Form
    {
        private ISqlOperation Isql = new CSqlOperation("tblUsers");
        private IUserInfo Iuser = new CUserInfo();
        /// <summary>
        /// Access check tied to this form's type, consulted by ShowWindow before the window opens.
        /// </summary>
        private IAccessControl Iaccess = new FormAccessControl(typeof(UserConfig));
        /// <summary>
        /// 用户信息表（NewUser 用的列：UserID 主键、UserName、Password、UserGroup、UserGroupName、UserInputLanguage）
        /// </summary>
        private DataTable dtUser;
        private DataGridView dgvUser = new DataGridView();
        private Button btn_New = new Button();
        private Button btn_Edit = new Button();
        private Button btn_Delete = new Button();
        private Button btn_Exit = new Button();

        public UserConfig()
        {
            InitializeComponent();
            InitMultiLanguage();
            // Data is loaded on Load, so a ShowWindow call that is refused never queries the
            // database.
            this.Load += new EventHandler(UserConfig_Load);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            DialogLayout.ListGrid(this, dgvUser, new Size(460, 300), "UserID", "UserName", "UserGroupName");
            dgvUser.CellDoubleClick += new DataGridViewCellEventHandler(dgvUser_CellDoubleClick);
            DialogLayout.ButtonRow(this, new Button[] { btn_New, btn_Edit, btn_Delete, btn_Exit },
                new EventHandler[] { btn_New_Click, btn_Edit_Click, btn_Delete_Click, btn_Exit_Click }, 325, 120, new Size(100, 30));
            DialogLayout.FixedDialog(this, 484, 367);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 有管理员权限时以模式窗口打开
        /// </summary>
        public DialogResult ShowWindow(UserGroup groupId)
        {
            // On refusal no dialog is shown, and the caller gets Cancel as if the user had closed
            // it.
            if (Iaccess.Verify(FormAccessControl.Operation.ShowWindow, groupId))
            {
                return this.ShowDialog();
            }
            MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return DialogResult.Cancel;
        }

        private void UserConfig_Load(object sender, EventArgs e)
        {
            dtUser = Isql.Query(new string[] { "UserID", "UserName", "Password", "UserGroup" }, null, "UserID");
            // A null result leaves dtUser null and the grid empty, and ShowNewUser then returns
            // without opening anything.
            if (dtUser == null)
            {
                return;
            }
            // These columns are not in the query result. They are filled here for display and for
            // NewUser.
            dtUser.Columns.Add("UserGroupName", typeof(string));
            dtUser.Columns.Add("UserInputLanguage", typeof(string));
            // The primary key lets rows be found by UserID, and adding a second row with an
            // existing UserID throws.
            dtUser.PrimaryKey = new DataColumn[] { dtUser.Columns["UserID"] };
            // One display name per line of the resource string. Index 0 is used for administrators
            // and index 1 for everyone else.
            string[] userType = ResourceManager.GetString("NewUser.ComboBox.UserType.Text").Split('\n');
            foreach (DataRow row in dtUser.Rows)
            {
                // UserGroup is treated as flags: a row counts as admin when all AdministratorGroup
                // bits are set, even if other bits are set too.
                bool admin = ((UserGroup)(int)row["UserGroup"] & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup;
                row["UserGroupName"] = userType[admin ? 0 : 1];
                string language;
                Iuser.GetUserInputLanguage(row["UserID"].ToString(), out language);
                row["UserInputLanguage"] = language;
            }
            // Marks the rows filled above as unchanged, so the added display values do not count
            // as pending edits.
            dtUser.AcceptChanges();
            dgvUser.DataSource = dtUser;
        }

        private DataRow SelectedUser()
        {
            if (dgvUser.CurrentRow == null)
            {
                return null;
            }
            // The grid is bound to a DataTable, so each bound item is a DataRowView wrapping the
            // table row.
            return ((DataRowView)dgvUser.CurrentRow.DataBoundItem).Row;
        }

        private void ShowNewUser(DataRow row)
        {
            if (dtUser == null)
            {
                return;
            }
            using (NewUser dialog = new NewUser())
            {
                // A null row means a new user, and a row means editing that user.
                dialog.IsEdit = row != null;
                dialog.dtUser = dtUser;
                dialog.Selrow = row;
                dialog.ShowDialog(this);
            }
            // Redraws the grid so values NewUser changed in the shared table appear.
            dgvUser.Refresh();
        }

        private void btn_New_Click(object sender, EventArgs e)
        {
            ShowNewUser(null);
        }

        private void btn_Edit_Click(object sender, EventArgs e)
        {
            DataRow row = SelectedUser();
            if (row != null)
            {
                ShowNewUser(row);
            }
        }

        private void dgvUser_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on the column header has RowIndex -1 and is ignored. Any other double
            // click acts like Edit on the current row.
            if (e.RowIndex >= 0)
            {
                btn_Edit_Click(sender, e);
            }
        }

        /// <summary>
        /// 删除用户：“000”和当前登录的用户不能删除
        /// </summary>
        private void btn_Delete_Click(object sender, EventArgs e)
        {
            DataRow row = SelectedUser();
            if (row == null)
            {
                return;
            }
            string userId = row["UserID"].ToString();
            // Both IDs are compared as strings. Refusing the current user's own ID keeps the
            // signed-in account from being deleted.
            if (userId == "000" || userId == App.userDetail.userId)
            {
                MessageBox.Show(ResourceManager.GetString("UserConfig.CannotDelete.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show(FunctionLayer.DictionaryManager.dgvOperation.CheckDeleteData, MDIParent.HintStr, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            // The row leaves dtUser only after the database reports a deleted row, so the grid and
            // the table stay in step.
            if (Isql.Delete("UserID = @UserID", new SqlParameter("@UserID", userId)) > 0)
            {
                dtUser.Rows.Remove(row);
            }
        }

        private void btn_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void InitMultiLanguage()
        {
            this.Text = ResourceManager.GetString("UserConfig.Text");
            btn_New.Text = ResourceManager.GetString("UserConfig.btn_New.Text");
            btn_Edit.Text = ResourceManager.GetString("UserConfig.btn_Edit.Text");
            btn_Delete.Text = ResourceManager.GetString("UserConfig.btn_Delete.Text");
            btn_Exit.Text = ResourceManager.GetString("UserConfig.btn_Exit.Text");
            // Headers map to grid columns by position. Extra headers or extra columns are left as
            // they are.
            string[] headers = ResourceManager.GetString("UserConfig.dgv.Columns.Text").Split('\n');
            for (int i = 0; i < headers.Length && i < dgvUser.Columns.Count; i++)
            {
                dgvUser.Columns[i].HeaderText = headers[i];
            }
        }
    }
}
