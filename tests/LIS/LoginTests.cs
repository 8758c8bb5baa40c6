/*
 * Tests the login dialog against tblUsers. Each test fills the user and password boxes and invokes
 * the private login handler by reflection. It then reads App's private static userDetail to see
 * who is logged in. The successful case also queries tblSysLog directly for the row the login
 * wrote.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LabInfoSystem;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.Logion;
using Quavito.DAL;
using Xunit;

namespace LIS.Tests.LIS
{
    // The login App.Main and the logout menu open, against tblUsers of the SQL Server stand-in.
    [Collection("LIS dialogs")]
    public class LoginTests
    {
        /// <summary>
        /// App's type is looked up by name in MDIParent's assembly, and userDetail is a private
        /// static field read with a null target.
        /// </summary>
        static readonly FieldInfo userDetail =
            typeof(MDIParent).Assembly.GetType("LabInfoSystem.App").GetField("userDetail", BindingFlags.NonPublic | BindingFlags.Static);

        static void Login(Logoin form, string user, string password)
        {
            form.Controls["txt_UserName"].Text = user;
            form.Controls["txt_Password"].Text = password;
            // The handler is declared on ModifyLongin, so it is looked up there and invoked on the
            // Logoin form.
            typeof(ModifyLongin).GetMethod("btn_Longin_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void KnownUserLogsInAndTheLoginIsLogged()
        {
            // One second back, so a log row stamped within the same second as the click still
            // meets LogTime>=@Start.
            DateTime start = DateTime.Now.AddSeconds(-1);
            using (Logoin form = new Logoin())
            {
                // The ID is given with spaces round it and stored as "000", so the login trims it.
                Login(form, " 000 ", "admin");
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            UserDetail user = (UserDetail)userDetail.GetValue(null);
            Assert.Equal("000", user.userId);
            Assert.Equal("admin", user.userName);
            Assert.Equal(UserGroup.AdministratorGroup, user.userGroupId);

            // A separate connection on the program's connection string reads the log the login
            // wrote.
            using (SqlConnection conn = new SqlConnection(DataAccess.ConnectionString))
            {
                SqlDataAdapter da = new SqlDataAdapter("SELECT Description FROM tblSysLog WHERE Operator=@Operator AND LogTime>=@Start", conn);
                da.SelectCommand.Parameters.AddWithValue("@Operator", "admin");
                da.SelectCommand.Parameters.AddWithValue("@Start", start);
                DataTable dt = new DataTable();
                da.Fill(dt);
                // At least one log description for operator admin since the start must end with
                // the user ID.
                Assert.Contains(dt.Rows.Cast<DataRow>(), r => r["Description"].ToString().EndsWith("000"));
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedWithItsMessage()
        {
            // The logged-in user before the attempt, so the check at the end can show the refused
            // login changed nothing.
            UserDetail before = (UserDetail)userDetail.GetValue(null);
            using (Logoin form = new Logoin())
            {
                string shown = MessageBoxes.Dismiss(() => Login(form, "000", "wrong"));
                Assert.Equal(MessageBoxes.Str("AuditorConfirmDialog.UserNameOrPasswordWrong.Message"), shown);
                Assert.Equal(DialogResult.None, form.DialogResult);
                // The refused password is cleared from its box.
                Assert.Equal("", form.Controls["txt_Password"].Text);
            }
            Assert.Equal(before.userId, ((UserDetail)userDetail.GetValue(null)).userId);
        }
    }
}
