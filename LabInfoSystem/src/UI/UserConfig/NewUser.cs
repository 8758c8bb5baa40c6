/*
 * Dialog that creates a new user or edits an existing one, backed by the tblUsers table. The
 * caller sets IsEdit, dtUser and Selrow before showing it. The constructor localizes captions,
 * fills the two combo boxes and makes Enter act like Tab. NewUser_Load copies Selrow into the
 * inputs and turns its stored UserGroup flags back into checkboxes. On save, btn_Save_Click
 * validates the inputs, rebuilds the flags from the type combo and checkboxes, and inserts or
 * updates through Isql and the in-memory dtUser. After a successful write it stores the input
 * language and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem.UI.UserConfig
{
	/// <summary>
	/// 用户信息新建或修改界面
	/// </summary>
	public partial class NewUser : Form
	{
        /// <summary>
        /// 是否为修改模式
        /// </summary>
        public bool IsEdit;
        /// <summary>
        /// 用户信息表
        /// </summary>
        public DataTable dtUser;
        /// <summary>
        /// 选中的用户行
        /// </summary>
        public DataRow Selrow;
        /// <summary>
        /// 数据库操作
        /// </summary>
        private ISqlOperation Isql;
        /// <summary>
        /// Prompt texts loaded once in the constructor from resource keys and shown by
        /// CheckInputIsRight and InsertUserInfo.
        /// </summary>
        private string UserIdIsNull;
        private string UserNameIsNull;
        private string PasswordIsNotSame;
        private string NotSetInputLanguageMsg;
        private string NotSetInputLanguageCap;
        private string UserIDAlreadExist;

        /// <summary>
        /// 用户组
        /// </summary>
        UserGroup usgrp = UserGroup.NonePower;
        /// <summary>
        /// 用户信息操作
        /// </summary>
        IUserInfo Iuser = new CUserInfo();

		/// <summary>
		/// NewUser
		/// 构造函数
		/// </summary>
		public NewUser()
		{
			// InitializeComponent must run first because every later step touches designer-created
			// controls.
			InitializeComponent();
			this.InitMultiLanguage();
            // InitComboBox hooks SelectedIndexChanged before it selects index 0, so the handler
            // runs and disables the permission panel from the start.
            this.InitComboBox();
            Isql = new CSqlOperation("tblUsers");
            InitEnterEvent();
            this.UserIdIsNull = ResourceManager.GetString("NewUser.UserIdIsNull.Message");
            this.UserNameIsNull = ResourceManager.GetString("NewUser.UserNameIsNull.Message");
            this.PasswordIsNotSame = ResourceManager.GetString("ChangePassWord.PasswordIsNotSame.Message");
            this.NotSetInputLanguageCap = ResourceManager.GetString("NewUser.NotSetInputLanguageCap.Caption");
            this.NotSetInputLanguageMsg = ResourceManager.GetString("NewUser.NotSetInputLanguageCap.Message");
            this.UserIDAlreadExist = ResourceManager.GetString("NewUser.UserIDAlreadExist.Message");
            // Hooked last, so ticking "audit" will from now on also tick "input"; nothing is
            // ticked during construction anyway.
            this.chk_Auditing.CheckedChanged += new EventHandler(chk_Auditing_CheckedChanged);
		}

        /// <summary>
        /// Auditing implies input rights: ticking Auditing forces InputGroup on, but unticking
        /// Auditing leaves InputGroup as it is.
        /// </summary>
        private void chk_Auditing_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_Auditing.Checked == true)
            {
                chk_InputGroup.Checked = true;
            }
        }

        /// <summary>
        /// Fills the inputs only when the caller supplied Selrow; otherwise it prepares a blank
        /// non-admin entry.
        /// </summary>
        private void NewUser_Load(object sender, EventArgs e)
        {
            if (this.Selrow != null)
            {
                this.txt_UserID.Text = this.Selrow["UserID"].ToString();
                this.txt_UserName.Text = this.Selrow["UserName"].ToString();
                // The ID is the key used to find the row, so it is locked while editing.
                this.txt_UserID.Enabled = false;
                // UserGroup is a flags value, and several groups can be combined into one stored
                // integer.
                this.usgrp = (UserGroup)this.Selrow["UserGroup"];

                // The stored password is loaded into both boxes, so an unchanged edit passes the
                // match check in CheckInputIsRight.
                this.txt_PassWord.Text = this.Selrow["Password"].ToString();
                this.txt_PasswordChk.Text = this.Selrow["Password"].ToString();
                string groupName = "";
                Iuser.GetUserInputLanguage(this.Selrow["UserID"].ToString(), out groupName);
                //“000”用户，都不能修改
                if (this.Selrow["UserID"].ToString() == "000")
                {
                    // User "000" is pinned to index 0 (administrator) with the combo disabled; the
                    // flag check below may set the index again.
                    this.cbo_UserType.Enabled = false;
                    this.cbo_UserType.SelectedIndex = 0;
                }
                else if (this.Selrow["UserID"].ToString() == App.userDetail.userId)//自己不能修改类型
                {
                    // A user cannot change their own type; the combo is disabled but still gets
                    // its index from the flags below.
                    this.cbo_UserType.Enabled = false;
                }
                else
                {
                    this.cbo_UserType.Enabled = true;
                }
                if (!string.IsNullOrEmpty(groupName))
                {
                    // Only an installed layout name already in the list can be selected, because
                    // the combo is a DropDownList.
                    this.cbo_InputLanguage.Text = groupName;
                }

                // If the AdministratorGroup bits are all set, the user shows as index 0 and the
                // permission checkboxes stay disabled and cleared.
                if ((this.usgrp & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup)
                {
                    this.cbo_UserType.SelectedIndex = 0;
                }
                else
                {
                    // Index 1 fires SelectedIndexChanged, which enables the panel without clearing
                    // it. SetUserGroup then ticks the boxes, so the order of these two lines
                    // matters.
                    this.cbo_UserType.SelectedIndex = 1;
                    this.SetUserGroup();
                }
            }
            else
            {
                // New user: default to the ordinary type, which also re-enables the permission
                // panel set to disabled by the constructor.
                this.cbo_UserType.SelectedIndex = 1;
                this.txt_PassWord.Text = "";
                this.txt_PasswordChk.Text = "";
            }
        }
        /// <summary>
        /// 初始化下拉菜单
        /// </summary>
        private void InitComboBox()
        {
            // Lists the layout names of the keyboard input languages installed on this machine.
            foreach (InputLanguage lang in InputLanguage.InstalledInputLanguages)
            {
                cbo_InputLanguage.Items.Add(lang.LayoutName);
            }
            // One resource string holds every user type, separated by '\n'. Its first entry is
            // treated as administrator (index 0) and its second as ordinary user (index 1)
            // everywhere in this form.
            string valueStr = ResourceManager.GetString("NewUser.ComboBox.UserType.Text");
            string[] valueAry = valueStr.Split('\n');
            this.cbo_UserType.Items.AddRange(valueAry);
            this.cbo_UserType.SelectedIndexChanged += new EventHandler(cbo_UserType_SelectedIndexChanged);
            // Called from the constructor, before any caller can set IsEdit, so at this point the
            // field still holds its default false.
            if (this.IsEdit == false)
            {
                this.cbo_UserType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 回车键用TAB键替换
        /// </summary>
        private void InitEnterEvent()
        {
            // cbo_InputLanguage is not hooked, so Enter does nothing special there.
            this.txt_UserID.KeyDown += new KeyEventHandler(KeyDownHandle);
            this.txt_UserName.KeyDown += new KeyEventHandler(KeyDownHandle);
            this.txt_PassWord.KeyDown += new KeyEventHandler(KeyDownHandle);
            this.txt_PasswordChk.KeyDown += new KeyEventHandler(KeyDownHandle);
            this.cbo_UserType.KeyDown += new KeyEventHandler(KeyDownHandle);
        }

        /// <summary>
        /// 响应回车键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KeyDownHandle(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // SendKeys moves focus to the next control in tab order, as a real Tab press
                // would.
                SendKeys.Send("{TAB}");//相当于按下TAB键
            }
        }

        /// <summary>
        /// cbo_UserType下拉菜单响应事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cbo_UserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            //管理员，则不需要操作权限的复选框。
            if (this.cbo_UserType.SelectedIndex == 0)
            {
                // Administrators get all rights through their group, so the boxes are cleared.
                // This way GetUserGroup never sees stale ticks.
                this.splic_Input.Panel2.Enabled = false;
                this.chk_Auditing.Checked = false;
                this.chk_DataM.Checked = false;
                this.chk_InputGroup.Checked = false;
                this.chk_SetUp.Checked = false;
            }
            else//普通用户，有操作权限的复选框。
            {
                this.splic_Input.Panel2.Enabled = true;
            }
        }

        /// <summary>
        /// 检查输入
        /// </summary>
        /// <returns>输入是否正确</returns>
        private bool CheckInputIsRight()
        {
            // Checks run in order and stop at the first failure, showing a hint and focusing the
            // offending box.
            if (string.IsNullOrEmpty(this.txt_UserID.Text.Trim()))
            {
                MessageBox.Show(this.UserIdIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.txt_UserID.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(this.txt_UserName.Text.Trim()))
            {
                MessageBox.Show(this.UserNameIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.txt_UserName.Focus();
                return false;
            }
            // Both boxes are compared after trimming. Two empty boxes match, so an empty password
            // is allowed. On mismatch both boxes are cleared.
            if (this.txt_PassWord.Text.Trim() != this.txt_PasswordChk.Text.Trim())
            {
                MessageBox.Show(this.PasswordIsNotSame, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.txt_PassWord.Text = "";
                this.txt_PasswordChk.Text = "";
                this.txt_PassWord.Focus();
                return false;
            }
            //输入法没有设置，则提示，提示后用户也可以点击“是”来设置。
            if (string.IsNullOrEmpty(this.cbo_InputLanguage.Text.Trim()))
            {
                // "Yes" returns false so the user can pick a language first. "No" or "Cancel" lets
                // the save go ahead without one.
                if (MessageBox.Show(this.NotSetInputLanguageMsg,
                    this.NotSetInputLanguageCap,
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取用户操作权限
        /// </summary>
        private void GetUserGroup()
        {
            //普通用户，按复选框设置操作权限。
            if (this.cbo_UserType.SelectedIndex == 1)
            {
                // Bits are ORed into usgrp, so btn_Save_Click resets it to NonePower first.
                // Otherwise flags loaded from Selrow would survive even after their boxes were
                // unticked. Example: Auditing and Input ticked gives AuditingGroup | InputGroup.
                if (this.chk_Auditing.Checked == true)
                {
                    this.usgrp |= UserGroup.AuditingGroup;
                }
                if (this.chk_DataM.Checked == true)
                {
                    this.usgrp |= UserGroup.DataManageGroup;
                }
                if (this.chk_InputGroup.Checked == true)
                {
                    this.usgrp |= UserGroup.InputGroup;
                }
                if (this.chk_SetUp.Checked == true)
                {
                    this.usgrp |= UserGroup.SystemSetUpGroup;
                }
            }
            else//管理员组。
            {
                // An administrator is stored as AdministratorGroup alone, and any checkbox state
                // is ignored.
                this.usgrp = UserGroup.AdministratorGroup;
            }
        }

        /// <summary>
        /// 设置用户操作权限
        /// </summary>
        private void SetUserGroup()
        {
            // Each box is ticked only if all bits of its flag are present in usgrp.
            this.chk_Auditing.Checked = ((this.usgrp & UserGroup.AuditingGroup) == UserGroup.AuditingGroup);
            this.chk_DataM.Checked = ((this.usgrp & UserGroup.DataManageGroup) == UserGroup.DataManageGroup);
            this.chk_InputGroup.Checked = ((this.usgrp & UserGroup.InputGroup) == UserGroup.InputGroup);
            this.chk_SetUp.Checked = ((this.usgrp & UserGroup.SystemSetUpGroup) == UserGroup.SystemSetUpGroup);
        }

        /// <summary>
        /// 插入新用户
        /// </summary>
        /// <returns></returns>
        private bool InsertUserInfo()
        {
            // Rows.Find looks up the trimmed ID through dtUser's primary key, and it throws if the
            // table has no primary key.
            DataRow rowFound = this.dtUser.Rows.Find(this.txt_UserID.Text.Trim());
            bool ifInsert = false;
            if (rowFound == null)
            {
                DataRow newUserRow = this.dtUser.NewRow();
                newUserRow["UserID"] = this.txt_UserID.Text.Trim();
                newUserRow["UserName"] = this.txt_UserName.Text.Trim();
                if (!string.IsNullOrEmpty(this.txt_PassWord.Text.Trim()))
                {
                    newUserRow["Password"] = this.txt_PassWord.Text.Trim();
                }
                else
                {
                    // Covers a whitespace-only password, which is stored as an empty string.
                    newUserRow["Password"] = "";
                }
                newUserRow["UserGroup"] = this.usgrp;
                // UserGroupName and UserInputLanguage are set only on the in-memory row, while
                // InitUserList sends just four columns to the database.
                newUserRow["UserGroupName"] = this.cbo_UserType.Text;
                newUserRow["UserInputLanguage"] = this.cbo_InputLanguage.Text;

                List<SqlParameter> paramList = new List<SqlParameter>();
                this.InitUserList(ref paramList, newUserRow);
                // Returns the result of the database insert. When the ID already exists, no insert
                // happens and false is returned, which keeps the dialog open.
                ifInsert = this.Isql.Insert(paramList);
                this.dtUser.Rows.Add(newUserRow);
            }
            else
            {
                MessageBox.Show(this.UserIDAlreadExist, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return ifInsert;
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        /// <returns></returns>
        private bool UpDateUserInfo()
        {
            DataRow updateRow = this.Selrow;
            // The original ID is captured before the row is overwritten, so the WHERE clause
            // targets the record as it was stored.
            object oldUserID = updateRow["UserID"];
            updateRow["UserID"] = this.txt_UserID.Text.Trim();
            updateRow["UserName"] = this.txt_UserName.Text.Trim();
            if (!string.IsNullOrEmpty(this.txt_PassWord.Text.Trim()))
            {
                updateRow["Password"] = this.txt_PassWord.Text.Trim();
            }
            else
            {
                updateRow["Password"] = "";
            }
            // usgrp has already been rebuilt by btn_Save_Click at this point.
            updateRow["UserGroup"] = this.usgrp;
            updateRow["UserGroupName"] = this.cbo_UserType.Text;
            updateRow["UserInputLanguage"] = this.cbo_InputLanguage.Text;
            List<SqlParameter> paramList = new List<SqlParameter>();
            this.InitUserList(ref paramList, updateRow);
            string where = "UserID = @OldUserID";
            SqlParameter param = new SqlParameter();
            param.ParameterName = "@OldUserID";
            param.SqlDbType = SqlDbType.NVarChar;
            param.Value = oldUserID;
            // Updates the database rows whose UserID equals @OldUserID. Selrow has already been
            // changed in memory by this point.
            return this.Isql.UpDate(paramList, where, new SqlParameter[] { param });
        }

        /// <summary>
        /// 定义管理员表(tblUsers)中的列表
        /// </summary>
        /// <param name="list"></param>
        public void InitUserList(ref List<SqlParameter> list, DataRow row)
        {
            // Builds four parameters taken from the given row: UserID, UserName and Password as
            // NVarChar, and UserGroup as Int.
            SqlParameter param = new SqlParameter();
            param.ParameterName = "@UserID";
            param.SqlDbType = SqlDbType.NVarChar;
            param.Value = row["UserID"];
            list.Add(param);

            param = new SqlParameter();
            param.ParameterName = "@UserName";
            param.SqlDbType = SqlDbType.NVarChar;
            param.Value = row["UserName"];
            list.Add(param);

            param = new SqlParameter();
            param.ParameterName = "@Password";
            param.SqlDbType = SqlDbType.NVarChar;
            param.Value = row["Password"];
            list.Add(param);

            param = new SqlParameter();
            param.ParameterName = "@UserGroup";
            param.SqlDbType = SqlDbType.Int;
            param.Value = row["UserGroup"];
            list.Add(param);
        }

        /// <summary>
        /// 保存操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Nothing is written unless every input check passes.
            if (this.CheckInputIsRight() == false)
            {
                return;
            }
            bool res = false;
            // Resets usgrp before GetUserGroup ORs in the ticked flags.
            this.usgrp = UserGroup.NonePower;
            this.GetUserGroup();
            try
            {
                if (this.IsEdit == true)
                {
                    res = UpDateUserInfo();
                }
                else
                {
                    res = InsertUserInfo();
                }
            }
            catch (SqlConnectionErrorException ce)
            {
                // Only connection errors are caught here. In that case res stays false and the
                // dialog stays open; other exceptions propagate.
                MessageBox.Show(ce.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (res == true)
            {
                // The input language is saved separately, and only after a successful write and
                // only when one is chosen.
                if(!string.IsNullOrEmpty(this.cbo_InputLanguage.Text.Trim()))
                {
                    Iuser.SaveUserInputLanguage(this.txt_UserID.Text.Trim(), this.cbo_InputLanguage.Text.Trim());
                }
                // Setting DialogResult to OK tells the caller that dtUser or Selrow now holds the
                // saved values.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

		///<summary>
		/// Initialize Component
		/// 初始化界面内容
		///</summary>
		public void InitMultiLanguage()
		{
            // Replaces the designer's fixed captions with localized strings, looked up by keys of
            // the form "NewUser.<control>.Text".
            this.btn_Cancel.Text = ResourceManager.GetString("NewUser.btn_Cancel.Text");
            this.btn_Save.Text = ResourceManager.GetString("NewUser.btn_Save.Text");
            this.lbl_InputLanguage.Text = ResourceManager.GetString("NewUser.lbl_InputLanguage.Text");
            this.lbl_PassWordCheck.Text = ResourceManager.GetString("NewUser.lbl_PassWordCheck.Text");
            this.lbl_UserName.Text = ResourceManager.GetString("NewUser.lbl_UserName.Text");
            this.lbl_Password.Text = ResourceManager.GetString("NewUser.lbl_Password.Text");
            this.lbl_UserType.Text = ResourceManager.GetString("NewUser.lbl_UserType.Text");
            this.lbl_UserID.Text = ResourceManager.GetString("NewUser.lbl_UserID.Text");
            this.lbl_DataM.Text = ResourceManager.GetString("NewUser.lbl_DataM.Text");
            this.lbl_SetUp.Text = ResourceManager.GetString("NewUser.lbl_SetUp.Text");
            this.lbl_Auditing.Text = ResourceManager.GetString("NewUser.lbl_Auditing.Text");
            this.lbl_Input.Text = ResourceManager.GetString("NewUser.lbl_Input.Text");
            this.chk_DataM.Text = ResourceManager.GetString("NewUser.chk_DataM.Text");
            this.chk_SetUp.Text = ResourceManager.GetString("NewUser.chk_SetUp.Text");
            this.chk_Auditing.Text = ResourceManager.GetString("NewUser.chk_Auditing.Text");
            this.chk_InputGroup.Text = ResourceManager.GetString("NewUser.chk_InputGroup.Text");
            // The window title uses the key "NewUser.Text".
            this.Text = ResourceManager.GetString("NewUser.Text");
		}
	}
}
