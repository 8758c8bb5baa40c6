using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using LabInfoSystem;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.UI.UserConfig;
using LIS.Tests.LIS;
using Quavito.DAL;
using Xunit;

namespace LIS.Tests.Dictionaries
{
    // The basic-data and system dialogs of the main window, driven through their own handlers against
    // the SQL Server stand-in; message boxes are answered by MessageBoxes.Dismiss.
    [Collection("LIS dialogs")]
    public class DictionaryTests
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly Type app = typeof(MDIParent).Assembly.GetType("LabInfoSystem.App");

        static object AppField(string name) => app.GetField(name, Any).GetValue(null);

        static T Get<T>(object form, string name)
        {
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (f != null)
                    return (T)f.GetValue(form);
            }
            throw new MissingFieldException(name);
        }

        static void Call(object form, string method)
        {
            for (Type t = form.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, Any | BindingFlags.DeclaredOnly);
                if (m != null)
                {
                    m.Invoke(form, new object[] { null, EventArgs.Empty });
                    return;
                }
            }
            throw new MissingMethodException(method);
        }

        static object Scalar(string sql, params SqlParameter[] p)
        {
            using (SqlConnection conn = new SqlConnection(DataAccess.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(p);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 6);

        static void SelectOnly(DataGridView dgv, string column, string value)
        {
            dgv.ClearSelection();
            DataGridViewRow row = dgv.Rows.Cast<DataGridViewRow>().First(r => r.Cells[column].Value.ToString() == value);
            row.Selected = true;
            dgv.CurrentCell = row.Cells[column];
        }

        [Fact]
        public void OfficeAddedRenamedAndDeletedReachesDatabaseAndComboTable()
        {
            DataSet combos = (DataSet)AppField("dsxComboBox");
            string combo = "comboDeliverOffice";
            if (!combos.Tables.Contains(combo))
                combos.Tables.Add(new DataTable(combo));
            string name = Unique("Office"), renamed = Unique("Ward");

            using (OfficeSetDialog dialog = new OfficeSetDialog())
            {
                dialog.Show();
                DataTable dt = Get<DataTable>(dialog, "dtDictionary");
                Call(dialog, "btnAdd_Click");
                dt.Rows[dt.Rows.Count - 1]["OfficeName"] = name;
                Assert.Equal(MessageBoxes.Str("Dictionary.CommomMessage.SaveComplete.Text"), MessageBoxes.Dismiss(() => Call(dialog, "btnSave_Click")));
                // Closing hands the list to the combo box.
                MessageBoxes.Dismiss(dialog.Close, DialogResult.Yes);
                Assert.True(dialog.IsReInit);
                Assert.Same(dialog.dtCombox.Rows.Cast<DataRow>().First(r => (string)r["OfficeName"] == name).Table, dialog.dtCombox);
            }
            Assert.Contains(combos.Tables[combo].Rows.Cast<DataRow>(), r => (string)r["OfficeName"] == name);
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM tblOffice WHERE OfficeName=@n", new SqlParameter("@n", name)));

            using (OfficeSetDialog dialog = new OfficeSetDialog())
            {
                dialog.Show();
                DataTable dt = Get<DataTable>(dialog, "dtDictionary");
                dt.Rows.Find(name)["OfficeName"] = renamed;
                MessageBoxes.Dismiss(() => Call(dialog, "btnSave_Click"));
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM tblOffice WHERE OfficeName=@n", new SqlParameter("@n", renamed)));

                SelectOnly(Get<DataGridView>(dialog, "dgvDictionary"), "OfficeName", renamed);
                MessageBoxes.Dismiss(() => Call(dialog, "btnDel_Click"), DialogResult.Yes);
                // Closing with the delete unsaved asks to save; Yes saves it.
                MessageBoxes.Dismiss(dialog.Close, DialogResult.Yes);
            }
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM tblOffice WHERE OfficeName IN (@n, @m)", new SqlParameter("@n", name), new SqlParameter("@m", renamed)));
            Assert.DoesNotContain(combos.Tables[combo].Rows.Cast<DataRow>(), r => (string)r["OfficeName"] == renamed);
        }

        [Fact]
        public void ResultHintSettingsAreSavedToTheConfigFile()
        {
            LISConfig config = (LISConfig)AppField("config");
            FieldInfo fileField = app.GetField("configFile", Any);
            string oldFile = (string)fileField.GetValue(null);
            DisplayedResultConfig old = config.disResultCfg;
            string file = Path.GetTempFileName();
            try
            {
                fileField.SetValue(null, file);
                config.disResultCfg = new DisplayedResultConfig();
                using (ResultDialog dialog = new ResultDialog())
                {
                    Get<TextBox[]>(dialog, "txt_Hint")[0].Text = "HH";
                    Get<Button[]>(dialog, "btn_Color")[1].BackColor = Color.Orange;
                    Call(dialog, "btnOK_Click");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                using (XmlReader reader = XmlReader.Create(file))
                {
                    LISConfig read = (LISConfig)new XmlSerializer(typeof(LISConfig)).Deserialize(reader);
                    Assert.Equal("HH", read.disResultCfg.HighResultText);
                    Assert.Equal(Color.Orange.ToArgb(), read.disResultCfg.LowColor);
                    Assert.Equal("L", read.disResultCfg.LowResultText);
                }
            }
            finally
            {
                config.disResultCfg = old;
                fileField.SetValue(null, oldFile);
                File.Delete(file);
            }
        }

        [Fact]
        public void UserAddedWithRightsRenamedAndDeleted()
        {
            string id = Unique("u"), renamed = Unique("r");
            using (UserConfig users = new UserConfig())
            {
                users.Show();
                DataTable dtUser = Get<DataTable>(users, "dtUser");
                using (NewUser add = new NewUser { IsEdit = false, dtUser = dtUser })
                {
                    add.Show();
                    Get<TextBox>(add, "txt_UserID").Text = id;
                    Get<TextBox>(add, "txt_UserName").Text = "Tester";
                    Get<ComboBox>(add, "cbo_UserType").SelectedIndex = 1;
                    Get<CheckBox>(add, "chk_SetUp").Checked = true;
                    Get<CheckBox>(add, "chk_DataM").Checked = true;
                    // No input method chosen: No goes on without one.
                    MessageBoxes.Dismiss(() => Call(add, "btn_Save_Click"), DialogResult.No);
                    Assert.Equal(DialogResult.OK, add.DialogResult);
                }
                UserGroup group = (UserGroup)(int)Scalar("SELECT UserGroup FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id));
                Assert.True(group.HasFlag(UserGroup.SystemSetUpGroup) && group.HasFlag(UserGroup.DataManageGroup) && !group.HasFlag(UserGroup.InputGroup));

                // Renaming updates the row found by the old user ID.
                using (NewUser edit = new NewUser { IsEdit = true, dtUser = dtUser, Selrow = dtUser.Rows.Find(id) })
                {
                    edit.Show();
                    Get<TextBox>(edit, "txt_UserID").Text = renamed;
                    MessageBoxes.Dismiss(() => Call(edit, "btn_Save_Click"), DialogResult.No);
                }
                Assert.Null(Scalar("SELECT UserName FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id)));
                Assert.Equal("Tester", Scalar("SELECT UserName FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", renamed)));

                SelectOnly(Get<DataGridView>(users, "dgvUser"), "UserID", renamed);
                MessageBoxes.Dismiss(() => Call(users, "btn_Delete_Click"), DialogResult.Yes);
                Assert.Null(Scalar("SELECT UserName FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", renamed)));
                // The first user cannot be deleted.
                SelectOnly(Get<DataGridView>(users, "dgvUser"), "UserID", "000");
                Assert.Equal(MessageBoxes.Str("UserConfig.CannotDelete.Message"), MessageBoxes.Dismiss(() => Call(users, "btn_Delete_Click")));
                users.Close();
            }
        }

        [Fact]
        public void PasswordChangeChecksConfirmationAndOldPassword()
        {
            string id = Unique("p");
            Scalar("INSERT INTO tblUsers (UserID, UserName, Password, UserGroup) VALUES (@id, 'P', 'old', 2)", new SqlParameter("@id", id));
            FieldInfo userField = app.GetField("userDetail", Any);
            object before = userField.GetValue(null);
            try
            {
                userField.SetValue(null, new UserDetail { userId = id, userName = "P", userGroupId = UserGroup.InputGroup });
                using (ChangePassWord dialog = new ChangePassWord())
                {
                    Get<TextBox>(dialog, "txt_NewPassword").Text = "new";
                    Get<TextBox>(dialog, "txt_PasswordChk").Text = "other";
                    Assert.Equal(MessageBoxes.Str("ChangePassWord.PasswordIsNotSame.Message"), MessageBoxes.Dismiss(() => Call(dialog, "btn_Save_Click")));
                    Get<TextBox>(dialog, "txt_PasswordChk").Text = "new";
                    Get<TextBox>(dialog, "txt_OldPassword").Text = "wrong";
                    Assert.Equal(MessageBoxes.Str("ChangePassWord.OldPasswordWrong.Message"), MessageBoxes.Dismiss(() => Call(dialog, "btn_Save_Click")));
                    Assert.Equal("old", Scalar("SELECT Password FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id)));
                    Get<TextBox>(dialog, "txt_OldPassword").Text = "old";
                    MessageBoxes.Dismiss(() => Call(dialog, "btn_Save_Click"));
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                Assert.Equal("new", Scalar("SELECT Password FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id)));
            }
            finally
            {
                userField.SetValue(null, before);
                Scalar("DELETE FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id));
            }
        }
    }
}
