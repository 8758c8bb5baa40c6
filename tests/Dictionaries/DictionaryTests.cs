/*
 * Drives the main window's dictionary and settings dialogs end to end and checks what they leave
 * in the database and in the configuration files. Each test creates a dialog, fills its private
 * controls or tables found by reflection, and invokes its private click handlers with a null
 * sender and empty event args. Scalar then queries the database directly. Tests that repoint the
 * App type's static state (config object, config file paths, current user) at temporary files or
 * values put it back in finally blocks. Names made by Unique keep new rows from colliding with
 * rows left by earlier runs.
 */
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
using LabInfoSystem.FunctionLayer.InspectReportManager;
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
        /// <summary>
        /// Public and non-public, instance and static together, so one set of flags finds private
        /// handlers, private fields and App's static fields alike.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// App is looked up by its full name in the assembly that holds MDIParent; its static
        /// fields carry the shared config, file paths, combo data and current user that the dialogs
        /// read and write.
        /// </summary>
        static readonly Type app = typeof(MDIParent).Assembly.GetType("LabInfoSystem.App");

        /// <summary>
        /// The target is null because the fields read this way are static.
        /// </summary>
        static object AppField(string name) => app.GetField(name, Any).GetValue(null);

        /// <summary>
        /// Walks from the runtime type up through each base type with DeclaredOnly, because
        /// GetField on a derived type does not return private fields declared on a base class. The
        /// first type that declares the name wins. MissingFieldException names the field when no
        /// type has it, and the cast to T throws if the field holds another type.
        /// </summary>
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

        /// <summary>
        /// Finds a method the same way as Get and calls it as an event handler, with a null sender
        /// and EventArgs.Empty. The method must take exactly those two arguments and must not
        /// depend on its sender. An exception inside the handler reaches the test wrapped in a
        /// TargetInvocationException.
        /// </summary>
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

        /// <summary>
        /// Opens a new connection for each call and returns the first column of the first row. Both
        /// a query with no rows and a statement with no result set (INSERT, UPDATE, DELETE) give
        /// null, which the tests assert for deleted rows. COUNT(*) comes back boxed as int, so
        /// Assert.Equal(1, ...) compares int with int.
        /// </summary>
        static object Scalar(string sql, params SqlParameter[] p)
        {
            using (SqlConnection conn = new SqlConnection(DataAccess.ConnectionString))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                // An SqlParameter stays owned by the collection it was added to and cannot be
                // added to another command. That is why the tests build a new parameter from the
                // same value for every query.
                cmd.Parameters.AddRange(p);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// For example, "Office" plus the first six hex digits of a new GUID gives a name like
        /// "Office3f9a1c". The random part keeps reruns from meeting rows of the same name.
        /// </summary>
        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 6);

        /// <summary>
        /// Leaves exactly one selected row, the first whose cell in column shows value, and makes
        /// that cell current, so a handler reading either the selection or the current row finds
        /// the same row. First throws when no row matches, and a null cell value throws on
        /// ToString.
        /// </summary>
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
            // The application's shared DataSet of combo-box tables. An empty office table is added
            // when missing, so the lookups at the end of the test find one.
            DataSet combos = (DataSet)AppField("dsxComboBox");
            string combo = "comboDeliverOffice";
            if (!combos.Tables.Contains(combo))
                combos.Tables.Add(new DataTable(combo));
            string name = Unique("Office"), renamed = Unique("Ward");

            using (OfficeSetDialog dialog = new OfficeSetDialog())
            {
                dialog.Show();
                // The private table behind the dialog's grid. Values written into its rows are
                // what the save handler sends to tblOffice.
                DataTable dt = Get<DataTable>(dialog, "dtDictionary");
                Call(dialog, "btnAdd_Click");
                // The add handler appends the new row last in dtDictionary, so the last row is the
                // one being named.
                dt.Rows[dt.Rows.Count - 1]["OfficeName"] = name;
                // Dismiss answers the box the save raises; its text must be the localized
                // save-complete string.
                Assert.Equal(MessageBoxes.Str("Dictionary.CommomMessage.SaveComplete.Text"), MessageBoxes.Dismiss(() => Call(dialog, "btnSave_Click")));
                // Closing hands the list to the combo box.
                MessageBoxes.Dismiss(dialog.Close, DialogResult.Yes);
                // The row holding the new name is compared by reference with dtCombox, showing the
                // name landed in that very table and not in a copy.
                Assert.True(dialog.IsReInit);
                Assert.Same(dialog.dtCombox.Rows.Cast<DataRow>().First(r => (string)r["OfficeName"] == name).Table, dialog.dtCombox);
            }
            // Once the dialog is disposed, the shared combo table lists the new office and the
            // database holds exactly one row with its name.
            Assert.Contains(combos.Tables[combo].Rows.Cast<DataRow>(), r => (string)r["OfficeName"] == name);
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM tblOffice WHERE OfficeName=@n", new SqlParameter("@n", name)));

            using (OfficeSetDialog dialog = new OfficeSetDialog())
            {
                dialog.Show();
                DataTable dt = Get<DataTable>(dialog, "dtDictionary");
                // Rows.Find needs a primary key on dtDictionary, and the office name is the key
                // value looked up here.
                dt.Rows.Find(name)["OfficeName"] = renamed;
                // The renamed row is counted under its new name before it is deleted, showing the
                // rename was written in place.
                MessageBoxes.Dismiss(() => Call(dialog, "btnSave_Click"));
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM tblOffice WHERE OfficeName=@n", new SqlParameter("@n", renamed)));

                SelectOnly(Get<DataGridView>(dialog, "dgvDictionary"), "OfficeName", renamed);
                // The delete handler asks for confirmation; Yes lets it remove the row from the
                // grid.
                MessageBoxes.Dismiss(() => Call(dialog, "btnDel_Click"), DialogResult.Yes);
                // Closing with the delete unsaved asks to save; Yes saves it.
                MessageBoxes.Dismiss(dialog.Close, DialogResult.Yes);
            }
            // Neither the first nor the renamed name is left in tblOffice, and the shared combo
            // table no longer lists the renamed office.
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM tblOffice WHERE OfficeName IN (@n, @m)", new SqlParameter("@n", name), new SqlParameter("@m", renamed)));
            Assert.DoesNotContain(combos.Tables[combo].Rows.Cast<DataRow>(), r => (string)r["OfficeName"] == renamed);
        }

        [Fact]
        public void ResultHintSettingsAreSavedToTheConfigFile()
        {
            // The live config object is changed in place. configFile is pointed at a temporary
            // file so the OK handler writes there and not to the application's own config.
            LISConfig config = (LISConfig)AppField("config");
            FieldInfo fileField = app.GetField("configFile", Any);
            string oldFile = (string)fileField.GetValue(null);
            DisplayedResultConfig old = config.disResultCfg;
            // GetTempFileName creates the empty file, which the save then overwrites.
            string file = Path.GetTempFileName();
            try
            {
                fileField.SetValue(null, file);
                // A new DisplayedResultConfig gives the dialog default texts. The assert on
                // LowResultText "L" expects the untouched low text to keep its default through the
                // save.
                config.disResultCfg = new DisplayedResultConfig();
                using (ResultDialog dialog = new ResultDialog())
                {
                    // txt_Hint and btn_Color are arrays of controls. The asserts show hint 0
                    // becomes HighResultText and colour button 1 becomes LowColor.
                    Get<TextBox[]>(dialog, "txt_Hint")[0].Text = "HH";
                    Get<Button[]>(dialog, "btn_Color")[1].BackColor = Color.Orange;
                    // ResultDialog is never shown; the OK handler saves from its controls without
                    // it.
                    Call(dialog, "btnOK_Click");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                using (XmlReader reader = XmlReader.Create(file))
                {
                    // The file is read back as a whole LISConfig. LowColor is compared with
                    // Color.Orange.ToArgb(), so the colour is stored as its ARGB integer.
                    LISConfig read = (LISConfig)new XmlSerializer(typeof(LISConfig)).Deserialize(reader);
                    Assert.Equal("HH", read.disResultCfg.HighResultText);
                    Assert.Equal(Color.Orange.ToArgb(), read.disResultCfg.LowColor);
                    Assert.Equal("L", read.disResultCfg.LowResultText);
                }
            }
            finally
            {
                // The previous result config and file path go back even when an assert failed, and
                // the temporary file is removed.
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
                // NewUser is handed the list's own dtUser, so the saved user shows up in the table
                // the list displays.
                DataTable dtUser = Get<DataTable>(users, "dtUser");
                using (NewUser add = new NewUser { IsEdit = false, dtUser = dtUser })
                {
                    add.Show();
                    Get<TextBox>(add, "txt_UserID").Text = id;
                    Get<TextBox>(add, "txt_UserName").Text = "Tester";
                    // Index 1 of the user-type list is picked; the rights asserted below come from
                    // the two ticked boxes.
                    Get<ComboBox>(add, "cbo_UserType").SelectedIndex = 1;
                    Get<CheckBox>(add, "chk_SetUp").Checked = true;
                    Get<CheckBox>(add, "chk_DataM").Checked = true;
                    // No input method chosen: No goes on without one.
                    MessageBoxes.Dismiss(() => Call(add, "btn_Save_Click"), DialogResult.No);
                    Assert.Equal(DialogResult.OK, add.DialogResult);
                }
                // The stored UserGroup integer is read as the UserGroup flags enum.
                UserGroup group = (UserGroup)(int)Scalar("SELECT UserGroup FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id));
                // The ticked SetUp and DataM boxes appear as their two flags, and the input flag
                // stays off because no input option was ticked.
                Assert.True(group.HasFlag(UserGroup.SystemSetUpGroup) && group.HasFlag(UserGroup.DataManageGroup) && !group.HasFlag(UserGroup.InputGroup));

                // Renaming updates the row found by the old user ID.
                using (NewUser edit = new NewUser { IsEdit = true, dtUser = dtUser, Selrow = dtUser.Rows.Find(id) })
                {
                    edit.Show();
                    Get<TextBox>(edit, "txt_UserID").Text = renamed;
                    MessageBoxes.Dismiss(() => Call(edit, "btn_Save_Click"), DialogResult.No);
                }
                // Nothing is left under the old ID and the name moved to the new ID, so the rename
                // changed the key rather than adding a user.
                Assert.Null(Scalar("SELECT UserName FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id)));
                Assert.Equal("Tester", Scalar("SELECT UserName FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", renamed)));

                SelectOnly(Get<DataGridView>(users, "dgvUser"), "UserID", renamed);
                MessageBoxes.Dismiss(() => Call(users, "btn_Delete_Click"), DialogResult.Yes);
                // After confirming with Yes, no row remains under the renamed ID.
                Assert.Null(Scalar("SELECT UserName FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", renamed)));
                // The first user cannot be deleted.
                SelectOnly(Get<DataGridView>(users, "dgvUser"), "UserID", "000");
                // User 000 gets the CannotDelete message instead of being removed.
                Assert.Equal(MessageBoxes.Str("UserConfig.CannotDelete.Message"), MessageBoxes.Dismiss(() => Call(users, "btn_Delete_Click")));
                users.Close();
            }
        }

        [Fact]
        public void PasswordChangeChecksConfirmationAndOldPassword()
        {
            string id = Unique("p");
            // A user row is inserted directly with a known password, giving the old-password check
            // something to compare against.
            Scalar("INSERT INTO tblUsers (UserID, UserName, Password, UserGroup) VALUES (@id, 'P', 'old', 2)", new SqlParameter("@id", id));
            FieldInfo userField = app.GetField("userDetail", Any);
            object before = userField.GetValue(null);
            try
            {
                // The dialog works on App.userDetail, so a user for the inserted row is swapped in
                // and the previous value is put back in finally.
                userField.SetValue(null, new UserDetail { userId = id, userName = "P", userGroupId = UserGroup.InputGroup });
                using (ChangePassWord dialog = new ChangePassWord())
                {
                    Get<TextBox>(dialog, "txt_NewPassword").Text = "new";
                    Get<TextBox>(dialog, "txt_PasswordChk").Text = "other";
                    // With a confirmation that does not match the new password, the refusal names
                    // the mismatch.
                    Assert.Equal(MessageBoxes.Str("ChangePassWord.PasswordIsNotSame.Message"), MessageBoxes.Dismiss(() => Call(dialog, "btn_Save_Click")));
                    Get<TextBox>(dialog, "txt_PasswordChk").Text = "new";
                    Get<TextBox>(dialog, "txt_OldPassword").Text = "wrong";
                    // With matching new passwords but a wrong old one, the refusal names the old
                    // password.
                    Assert.Equal(MessageBoxes.Str("ChangePassWord.OldPasswordWrong.Message"), MessageBoxes.Dismiss(() => Call(dialog, "btn_Save_Click")));
                    // Neither refused attempt touched the stored password.
                    Assert.Equal("old", Scalar("SELECT Password FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id)));
                    Get<TextBox>(dialog, "txt_OldPassword").Text = "old";
                    // With all three fields right, the save goes through and the dialog closes
                    // with OK.
                    MessageBoxes.Dismiss(() => Call(dialog, "btn_Save_Click"));
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                Assert.Equal("new", Scalar("SELECT Password FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id)));
            }
            finally
            {
                userField.SetValue(null, before);
                // The inserted user is removed whether or not the asserts passed.
                Scalar("DELETE FROM tblUsers WHERE UserID=@id", new SqlParameter("@id", id));
            }
        }
        [Fact]
        public void SpeciesAddedGetsReferenceGroupsAndDeletedLosesThem()
        {
            string name = Unique("Sp");
            int code;
            using (SpeciesSetDialog dialog = new SpeciesSetDialog())
            {
                dialog.Show();
                DataTable dt = Get<DataTable>(dialog, "dtSpecies");
                // The add handler appends the new species as the last row of dtSpecies.
                Call(dialog, "OnBtnAddClick");
                DataRow row = dt.Rows[dt.Rows.Count - 1];
                row["SpeciesName"] = name;
                // Save writes the species and fills SpeciesCode back into the same DataRow, which
                // is read next.
                MessageBoxes.Dismiss(() => Call(dialog, "OnBtnSaveClick"));
                // The code the database gave the new species, which its groups point at.
                code = (int)row["SpeciesCode"];
                Assert.Equal(name, Scalar("SELECT SpeciesName FROM tblSpecies WHERE SpeciesCode=@c", new SqlParameter("@c", code)));
                // Ten groups on instrument 2, the first active, with Dog's ranges copied.
                Assert.Equal(10, Scalar("SELECT COUNT(*) FROM tblRefGroup2 WHERE AnimalID=@c AND InstrumentID=2", new SqlParameter("@c", code)));
                // Of the new species' groups, the one with the active flag is named Reference1.
                Assert.Equal("Reference1", Scalar("SELECT GroupName FROM tblRefGroup2 WHERE AnimalID=@c AND Flag='True'", new SqlParameter("@c", code)));
                // Only counts are compared: the new species has as many reference values as
                // species 1 on instrument 2.
                Assert.Equal(Scalar("SELECT COUNT(*) FROM tblRefValue v JOIN tblRefGroup2 g ON v.GroupID=g.GroupID WHERE g.AnimalID=1 AND g.InstrumentID=2"),
                    Scalar("SELECT COUNT(*) FROM tblRefValue v JOIN tblRefGroup2 g ON v.GroupID=g.GroupID WHERE g.AnimalID=@c", new SqlParameter("@c", code)));

                SelectOnly(Get<DataGridView>(dialog, "dgSpeciesSet"), "SpeciesName", name);
                // Delete is confirmed with Yes and then saved explicitly, so any prompt on closing
                // is answered No.
                MessageBoxes.Dismiss(() => Call(dialog, "OnBtnDelClick"), DialogResult.Yes);
                MessageBoxes.Dismiss(() => Call(dialog, "OnBtnSaveClick"));
                MessageBoxes.Dismiss(dialog.Close, DialogResult.No);
            }
            // Both the species row and every group pointing at its code are gone.
            Assert.Null(Scalar("SELECT SpeciesName FROM tblSpecies WHERE SpeciesCode=@c", new SqlParameter("@c", code)));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM tblRefGroup2 WHERE AnimalID=@c", new SqlParameter("@c", code)));
        }

        [Fact]
        public void TemplateItemsAreSavedInPrintOrderAndAClickMakesItDefaultForCountsReceived()
        {
            // A random id from 9000 to 108999. The INSERT fails if that TemplateID is already
            // taken.
            int id = 9000 + new Random().Next(100000);
            Scalar("INSERT INTO tblTemplates (TemplateID, IsDefault, TemplateClass, ClassCode, TemplateName, Price, IsSystem) VALUES (@id, 0, N'BC-2800Vet', 0, @n, 0, 0)",
                new SqlParameter("@id", id), new SqlParameter("@n", Unique("T")));
            object moved;
            try
            {
                // The item form opens on the new template, with its class name and class code.
                using (var form = new LabInfoSystem.UI.Dictionary.TemplateItemFormEx { templateId = id, className = "BC-2800Vet", classCode = 0 })
                {
                    form.Show();
                    DataGridView items = Get<DataGridView>(form, "dgv_PrjItems");
                    items.ClearSelection();
                    // The first two available items are selected and added together to the
                    // template's list, dgv_TplItems.
                    items.Rows[0].Selected = items.Rows[1].Selected = true;
                    Call(form, "btn_Add_Click");
                    // The second item moved up keeps its place when a third is added.
                    DataGridView chosen = Get<DataGridView>(form, "dgv_TplItems");
                    // The current cell is set before ClearSelection because making a cell current
                    // also changes the selection. Row 1 is then left as the only selected row for
                    // the Up handler.
                    chosen.CurrentCell = chosen.Rows[1].Cells["ItemNameEx"];
                    chosen.ClearSelection();
                    chosen.Rows[1].Selected = true;
                    // The item ID is taken before Up moves the row, so the moved item can be found
                    // in the database later.
                    moved = chosen.Rows[1].Cells["ItemIDEx"].Value;
                    Call(form, "btn_Up_Click");
                    items.ClearSelection();
                    items.Rows[0].Selected = true;
                    // A third item is added after the move. The asserts below show the move
                    // survives the add.
                    Call(form, "btn_Add_Click");
                    MessageBoxes.Dismiss(() => Call(form, "btn_Save_Click"));
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
                // Three items are saved, numbered up to 3, and the item moved up is at PrintOrder
                // 1. Print order follows the grid order and starts at 1.
                Assert.Equal(3, Scalar("SELECT COUNT(*) FROM tblTemplateItems WHERE TemplateID=@id", new SqlParameter("@id", id)));
                Assert.Equal(3, Scalar("SELECT MAX(PrintOrder) FROM tblTemplateItems WHERE TemplateID=@id", new SqlParameter("@id", id)));
                Assert.Equal(1, Scalar("SELECT PrintOrder FROM tblTemplateItems WHERE TemplateID=@id AND ItemID=@i", new SqlParameter("@id", id), new SqlParameter("@i", moved)));

                // A click on its Default box in the template list makes it its class's default.
                Exception failed = null;
                using (var list = new LabInfoSystem.UI.Dictionary.TemplateFormEx())
                using (Timer click = new Timer { Interval = 10 })
                {
                    // ShowDialog blocks in its own message loop, so the click is made from a Timer
                    // tick that runs inside that loop. Ticks before the form is visible return and
                    // wait for the next one.
                    click.Tick += (s, e) =>
                    {
                        if (!list.Visible)
                            return;
                        // Stopped first, so only one click is made.
                        click.Stop();
                        try
                        {
                            DataGridView grid = Get<DataGridView>(list, "dgv_Templete");
                            // The cell value is a boxed int, and Equals compares it with id by
                            // value.
                            int row = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["TemplateID"].Value.Equals(id)).Index;
                            // Column 0 holds the Default box. The click lands 2 pixels inside its
                            // displayed rectangle, in grid coordinates.
                            Rectangle box = grid.GetCellDisplayRectangle(0, row, false);
                            list.GetType().GetMethod("dgv_Templete_MouseClick", Any).Invoke(list,
                                new object[] { grid, new MouseEventArgs(MouseButtons.Left, 1, box.X + 2, box.Y + 2, 0) });
                        }
                        catch (Exception error) { failed = error; }
                        // Setting DialogResult ends ShowDialog even when the click failed, so the
                        // test cannot hang on the modal list.
                        list.DialogResult = DialogResult.OK;
                    };
                    click.Start();
                    list.ShowDialog();
                }
                Assert.Null(failed);
                // IsDefault comes back as a bool. The new template became the default and template
                // 1, the previous default of the class, lost the flag.
                Assert.Equal(true, Scalar("SELECT IsDefault FROM tblTemplates WHERE TemplateID=@id", new SqlParameter("@id", id)));
                Assert.Equal(false, Scalar("SELECT IsDefault FROM tblTemplates WHERE TemplateID=1"));
                // A BC-2800Vet count received now gets it (trigger trPicResultInsert).
                string sample = DAL.Db.NewId();
                Assert.Equal(1, DAL.Db.SaveResult(sample, DAL.Db.NewDay(), "BC-2800Vet"));
                // The first report row for the sample shows the new template id in both
                // DisplayTemplate and PrintTemplate.
                Assert.Equal(id, DAL.Db.Reports(sample).Rows[0]["DisplayTemplate"]);
                Assert.Equal(id, DAL.Db.Reports(sample).Rows[0]["PrintTemplate"]);
            }
            finally
            {
                // Items are deleted before their template, and template 1 is made the default
                // again, so later tests see the seeded setup.
                Scalar("DELETE FROM tblTemplateItems WHERE TemplateID=@id; DELETE FROM tblTemplates WHERE TemplateID=@id; UPDATE tblTemplates SET IsDefault=1 WHERE TemplateID=1", new SqlParameter("@id", id));
            }
        }

        [Fact]
        public void SystemParametersAreSavedToTheConfigFile()
        {
            LISConfig config = (LISConfig)AppField("config");
            FieldInfo fileField = app.GetField("configFile", Any);
            string oldFile = (string)fileField.GetValue(null);
            // The current value is saved so the checkbox can be set to its opposite; that makes
            // sure the save has a change to write.
            bool old = config.sysSetCfg.ClickNextBeSave;
            string file = Path.GetTempFileName();
            try
            {
                fileField.SetValue(null, file);
                using (SystemSetDialog dialog = new SystemSetDialog())
                {
                    dialog.Show();
                    Get<CheckBox>(dialog, "chkNextSave").Checked = !old;
                    Call(dialog, "btnSure_Click");
                    // Only a change of the blood-type option answers OK.
                    Assert.Equal(DialogResult.Yes, dialog.DialogResult);
                }
                using (XmlReader reader = XmlReader.Create(file))
                    Assert.Equal(!old, ((LISConfig)new XmlSerializer(typeof(LISConfig)).Deserialize(reader)).sysSetCfg.ClickNextBeSave);
            }
            finally
            {
                // The in-memory option goes back to the value it had, along with the config file
                // path.
                config.sysSetCfg.ClickNextBeSave = old;
                fileField.SetValue(null, oldFile);
                File.Delete(file);
            }
        }

        // A field unticked and the Hint column turned off in the input-form settings are saved to the
        // preset's files and leave the inspect window.
        [Fact]
        public void InputSettingsAreSavedAndTheInspectWindowFollows()
        {
            // The config object that the inspect window reads through InspectForm.Lis is the one
            // restored in finally.
            LISConfig config = InspectForm.Lis.Config;
            // The shared table of input-field settings. The dialog changes it in place, so the
            // gender row is ticked again in finally.
            DataTable setting = (DataTable)AppField("TableSetting");
            FieldInfo configFile = app.GetField("configFile", Any), fieldsFile = app.GetField("InputControlsSetting", Any);
            string oldConfig = (string)configFile.GetValue(null), oldFields = (string)fieldsFile.GetValue(null);
            // A separate folder per run, holding both files the dialog writes under the names the
            // preset uses.
            string dir = Path.Combine(Path.GetTempPath(), Unique("preset"));
            Directory.CreateDirectory(dir);
            try
            {
                configFile.SetValue(null, Path.Combine(dir, "DefaultConfig.config"));
                fieldsFile.SetValue(null, Path.Combine(dir, "BaseInforMation.config"));
                using (InspectFormConfigDialog dialog = new InspectFormConfigDialog())
                {
                    dialog.Show();
                    DataGridView grid = Get<DataGridView>(dialog, "dgv_BaseInformation");
                    // The grid row is found through its bound DataRowView by ControlID, not by
                    // position, and its IsChecked cell is cleared.
                    grid.Rows.Cast<DataGridViewRow>().First(r => (int)((DataRowView)r.DataBoundItem)["ControlID"] == (int)ControlNames.comboGender).Cells["IsChecked"].Value = false;
                    Get<CheckBox>(dialog, "chkHintColumn").Checked = false;
                    Call(dialog, "btnOK_Click");
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                DataTable saved = null;
                // saved starts as null and is passed by ref, so InitSettings supplies the table
                // that ReadXml then fills from the written file.
                SystemSetting.InitSettings(ref saved);
                saved.ReadXml(Path.Combine(dir, "BaseInforMation.config"));
                // Gender is saved unticked while species stays ticked, so only the row that was
                // changed is off.
                Assert.False((bool)saved.Rows.Find(ControlNames.comboGender)["IsChecked"]);
                Assert.True((bool)saved.Rows.Find(ControlNames.comboSpecies)["IsChecked"]);
                using (XmlReader reader = XmlReader.Create(Path.Combine(dir, "DefaultConfig.config")))
                    Assert.False(((LISConfig)new XmlSerializer(typeof(LISConfig)).Deserialize(reader)).resultCfg.HintColumn);
                // A new inspect window picks up both settings: gender is not used and the Hint
                // column is hidden.
                using (LabInfoSystem.InspectForm form = new LabInfoSystem.InspectForm())
                {
                    form.Show();
                    Assert.False(form.dicControls[ControlNames.comboGender].IsUsed);
                    Assert.True(form.dicControls[ControlNames.comboSpecies].IsUsed);
                    Assert.False(Get<DataGridViewColumn>(form, "Hint").Visible);
                }
            }
            finally
            {
                // AcceptChanges leaves no pending change in the shared table for the next test to
                // save.
                setting.Rows.Find(ControlNames.comboGender)["IsChecked"] = true;
                setting.AcceptChanges();
                config.resultCfg.HintColumn = true;
                configFile.SetValue(null, oldConfig);
                fieldsFile.SetValue(null, oldFields);
                // Deletes the preset folder with both written files.
                Directory.Delete(dir, true);
            }
        }

        // An OK refused for a default value too long, then Cancel: the column turned off is on again, as the
        // preset's settings have it.
        [Fact]
        public void CancelAfterARefusedOkUndoesTheSettingsChanged()
        {
            LISConfig config = InspectForm.Lis.Config;
            // config is read through the field at the end, not from the captured object, because
            // the field may hold a different object after Cancel; finally puts the captured one
            // back.
            FieldInfo configField = app.GetField("config", Any), configFile = app.GetField("configFile", Any), fieldsFile = app.GetField("InputControlsSetting", Any);
            string oldConfig = (string)configFile.GetValue(null), oldFields = (string)fieldsFile.GetValue(null);
            try
            {
                using (InspectFormConfigDialog dialog = new InspectFormConfigDialog())
                {
                    dialog.Show();
                    Get<CheckBox>(dialog, "chkHintColumn").Checked = false;
                    ((DataTable)Get<DataGridView>(dialog, "dgv_BaseInformation").DataSource).Rows.Find(ControlNames.comboGender)["DefaultValue"] = new string('x', 11);
                    // A message is raised and the dialog stays open, so Cancel can still be
                    // clicked.
                    Assert.NotNull(MessageBoxes.Dismiss(() => Call(dialog, "btnOK_Click")));
                    Call(dialog, "btnCancel_Click");
                }
                // Cancel brought back the Hint column that was turned off, as the preset's
                // settings have it.
                Assert.True(((LISConfig)configField.GetValue(null)).resultCfg.HintColumn);
            }
            finally
            {
                config.resultCfg.HintColumn = true;
                configField.SetValue(null, config);
                configFile.SetValue(null, oldConfig);
                fieldsFile.SetValue(null, oldFields);
            }
        }

        [Fact]
        public void PrintSettingsAreWrittenToPrintInfoIni()
        {
            string dir = Path.Combine(Path.GetTempPath(), Unique("print"));
            Directory.CreateDirectory(dir);
            // The dialog writes into copies of the application's print files, so the originals
            // under Config stay untouched.
            File.Copy(Path.Combine("Config", "PrintInfo.ini"), Path.Combine(dir, "PrintInfo.ini"));
            File.Copy(Path.Combine("Config", "Print", "TemplateConfig.xml"), Path.Combine(dir, "TemplateConfig.xml"));
            Type info = typeof(LabInfoSystem.FunctionLayer.Print.PrintSetInfo);
            try
            {
                // PrintSetInfo's two static file paths are pointed at the copies, and
                // InitPrintTemplateInfo reloads from them before the dialog opens.
                PrintEngine.PrintEngineTests.SetStatic(info, "printerInfoFile", Path.Combine(dir, "PrintInfo.ini"));
                PrintEngine.PrintEngineTests.SetStatic(info, "tplConfigFile", Path.Combine(dir, "TemplateConfig.xml"));
                LabInfoSystem.FunctionLayer.Print.PrintSetInfo.InitPrintTemplateInfo();
                using (var dialog = new LabInfoSystem.UI.Print.PrintSetDialog())
                {
                    dialog.Show();
                    Get<TextBox>(dialog, "txtHospName").Text = "Greenfield Vet";
                    Get<NumericUpDown>(dialog, "numUDPrintCopiesNum").Value = 3;
                    ComboBox printer = Get<ComboBox>(dialog, "comboDefaultPrinter");
                    // The printer list must offer an entry named PDF; the default printer is then
                    // set through the combo's text.
                    Assert.Contains("PDF", printer.Items.Cast<object>().Select(o => o.ToString()));
                    printer.Text = "PDF";
                    Call(dialog, "btnSure_Click");
                }
                string ini = File.ReadAllText(Path.Combine(dir, "PrintInfo.ini"));
                // The ini file holds the hospital name, and PrintSetInfo's getters return the
                // saved copies count and name.
                Assert.Contains("HospitalName=Greenfield Vet", ini);
                Assert.Equal(3, LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetPrintCopiesNum());
                Assert.Equal("Greenfield Vet", LabInfoSystem.FunctionLayer.Print.PrintSetInfo.GetHospitalName());
            }
            finally
            {
                // Back to the application's files, as the print tests set them.
                PrintEngine.PrintEngineTests.SetStatic(info, "printerInfoFile", Path.GetFullPath(Path.Combine("Config", "PrintInfo.ini")));
                PrintEngine.PrintEngineTests.SetStatic(info, "tplConfigFile", Path.GetFullPath(Path.Combine("Config", "Print", "TemplateConfig.xml")));
                // Reloading from the application's files may raise a message, which Dismiss
                // answers.
                MessageBoxes.Dismiss(LabInfoSystem.FunctionLayer.Print.PrintSetInfo.InitPrintTemplateInfo);
                Directory.Delete(dir, true);
            }
        }
        // Runs an action that opens a file dialog over the owner and answers it with the file name.
        static void AnswerFileDialog(Form owner, string file, Action action)
        {
            // Ticks every 50 ms while action runs the modal file dialog, until the dialog is found
            // and answered.
            using (Timer answer = new Timer { Interval = 50 })
            {
                answer.Tick += (o, e) =>
                {
                    // A form other than owner that has an editable (DropDown) combo box and an
                    // accept button is taken to be the file dialog. Its combo receives the full
                    // path and its accept button is clicked.
                    foreach (Form open in Application.OpenForms)
                    {
                        ComboBox name = AllControls(open).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                        Button accept = open.AcceptButton as Button;
                        if (name != null && accept != null && open != owner)
                        {
                            answer.Stop();
                            name.Text = file;
                            accept.PerformClick();
                            // Returns at once, because clicking accept can close the form and
                            // change OpenForms, and enumerating a collection after it changes
                            // throws.
                            return;
                        }
                    }
                };
                answer.Start();
                // The timer is disposed only after action returns. If no matching form appears, it
                // keeps ticking until then.
                action();
            }
        }

        // A dictionary exported to XML, its entry deleted, and the file imported: the entry is saved again.
        [Fact]
        public void DiagnosesAreExportedToXmlAndImportedBack()
        {
            string file = Path.Combine(Path.GetTempPath(), Unique("diagnoses") + ".xml");
            // This parameter is used only by the INSERT. Later queries build new parameters from
            // its Value.
            SqlParameter name = new SqlParameter("@n", Unique("Diagnosis"));
            // The working directory is saved because the file dialogs change it; finally sets it
            // back.
            string cwd = Environment.CurrentDirectory;
            Scalar("INSERT INTO tblDiagnosis (Display, Diagnosis) VALUES (1, @n)", name);
            try
            {
                using (var dialog = new DiagnosesSetDialog())
                {
                    dialog.Show();
                    AnswerFileDialog(dialog, file, () => Call(dialog, "btnExport_Click"));
                }
                // The exported file contains the diagnosis text.
                Assert.Contains((string)name.Value, File.ReadAllText(file));
                // The row is removed, so only the import can bring it back.
                Scalar("DELETE FROM tblDiagnosis WHERE Diagnosis=@n", new SqlParameter("@n", name.Value));
                using (var dialog = new DiagnosesSetDialog())
                {
                    dialog.Show();
                    AnswerFileDialog(dialog, file, () => Call(dialog, "btnImport_Click"));
                    // The import handler only loads the file. Save then reports SaveComplete,
                    // compared as the value Dismiss returns.
                    Assert.Equal(LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.SaveComplete, MessageBoxes.Dismiss(() => Call(dialog, "btnSave_Click")));
                    // Saved: no change is left pending.
                    Assert.Null(Get<DataTable>(dialog, "dtDiagnoses").GetChanges());
                }
                // Exactly one row comes back, so the import did not write the entry twice.
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM tblDiagnosis WHERE Diagnosis=@n", new SqlParameter("@n", name.Value)));
            }
            finally
            {
                Scalar("DELETE FROM tblDiagnosis WHERE Diagnosis=@n", new SqlParameter("@n", name.Value));
                // The file dialogs set the working directory to the chosen file's folder.
                Environment.CurrentDirectory = cwd;
                File.Delete(file);
            }
        }

        [Fact]
        public void SystemLogShowsTodaysLoginAndExportsIt()
        {
            // A login writes today's log row.
            using (var login = new LabInfoSystem.Logion.Logoin())
            {
                // The login boxes are found by name among the form's direct child controls.
                login.Controls["txt_UserName"].Text = "000";
                login.Controls["txt_Password"].Text = "admin";
                Call(login, "btn_Longin_Click");
            }
            string file = Path.Combine(Path.GetTempPath(), Unique("log") + ".log");
            string cwd = Environment.CurrentDirectory;
            try
            {
                using (var log = new LabInfoSystem.Log.SystemLog())
                {
                    log.Show();
                    DataGridView grid = Get<DataGridView>(log, "dgv_SystemLog");
                    // The log grid has at least one row for today whose Operator is admin, the
                    // user that logs in as 000.
                    Assert.NotEmpty(grid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells["Operator"].Value?.ToString() == "admin"));
                    // The export's file dialog is answered with the temporary file, which must
                    // then contain the same operator.
                    AnswerFileDialog(log, file, () => Call(log, "btn_Export_Click"));
                    log.Close();
                }
                Assert.Contains("admin", File.ReadAllText(file));
            }
            finally
            {
                // The export sets the working directory to the application's folder.
                Environment.CurrentDirectory = cwd;
                File.Delete(file);
            }
        }

        // An item's common range is saved by the item editor the list opens, as group Common; the item's
        // species-group ranges stay.
        [Fact]
        public void InspectItemCommonRangeIsSavedAndSpeciesRangesStay()
        {
            using (InspectItemListForm list = new InspectItemListForm())
            {
                list.Show();
                DataGridView grid = Get<DataGridView>(list, "dgvItems");
                // The WBC row of the BC-2800Vet class, since an item code can appear under more
                // than one class.
                DataGridViewRow wbc = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells["ItemCode"].Value.Equals("WBC") && r.Cells["ClassName"].Value.Equals("BC-2800Vet"));
                // The current row is the one the edit handler opens.
                grid.CurrentCell = wbc.Cells["ItemCode"];
                SqlParameter item = new SqlParameter("@i", ((DataRowView)wbc.DataBoundItem)["ID"]);
                // Counts the item's ranges with a lower limit in groups above 5. The count is
                // taken before and after to show the edit left them alone.
                string speciesRanges = "SELECT COUNT(*) FROM tblRefValue WHERE ItemID=@i AND GroupID > 5 AND Low IS NOT NULL";
                object before = Scalar(speciesRanges, item);
                string shown = "none";
                // btnEdit_Click shows the editor modally, so the editor is filled and confirmed
                // from a timer tick inside that modal loop.
                using (Timer editor = new Timer { Interval = 10 })
                {
                    editor.Tick += (s, e) =>
                    {
                        NewInspectItemDialog dialog = Application.OpenForms.OfType<NewInspectItemDialog>().FirstOrDefault(d => d.Visible);
                        if (dialog == null)
                            return;
                        editor.Stop();
                        // Text is set through the Control base type, so the test does not depend
                        // on the exact numeric control type.
                        Get<Control>(dialog, "num_Low").Text = "4.5";
                        Get<Control>(dialog, "num_High").Text = "15.5";
                        // Dismiss gives null when the save raises no message. That value is
                        // asserted once the modal call returns.
                        shown = MessageBoxes.Dismiss(() => Call(dialog, "btnSure_Click"));
                        // Closed by hand if the save did not close it, so the modal call in
                        // btnEdit_Click returns.
                        if (dialog.Visible)
                            dialog.Close();
                    };
                    editor.Start();
                    Call(list, "btnEdit_Click");
                }
                Assert.Null(shown);
                Assert.Equal(before, Scalar(speciesRanges, new SqlParameter("@i", item.Value)));
                // High in group 5 now holds 15.5, the value typed into the editor.
                Assert.Equal(15.5, Scalar("SELECT High FROM tblRefValue WHERE ItemID=@i AND GroupID=5", new SqlParameter("@i", item.Value)));
                list.Close();
            }
        }

        // UnitConvert's tables as InitUnitSource reads them, from bin/ instead of the test host's StartupPath.
        static void ReadUnits()
        {
            // UnitConvert's static dsUnit DataSet. It is filled only while it has no tables, so
            // repeated calls read the file once.
            DataSet units = (DataSet)typeof(LabInfoSystem.FunctionLayer.SetManager.UnitConvert).GetField("dsUnit", Any).GetValue(null);
            if (units.Tables.Count == 0)
                units.ReadXml(Path.Combine("Config", "Unit.XML"), XmlReadMode.ReadSchema);
        }

        /// <summary>
        /// Lists every descendant depth first, each control followed by its own children; the
        /// parent itself is not included.
        /// </summary>
        static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        [Fact]
        public void ReferenceRangeIsSavedToItsGroupAndReadBackAndARefusedLimitKeepsItsValue()
        {
            ReadUnits();
            // original is non-null only while the lower limit is changed, and finally writes it
            // back only in that state.
            string original = null;
            try
            {
                // Returns the limit shown before 1.5 is saved, which is the value to restore
                // later.
                original = SetFirstLowerLimit("1.5");
                // A new dialog shows 1.5, so the value was saved and read back.
                Assert.Equal("1.5", SetFirstLowerLimit(null));
                // A limit emptied, or typed above the upper limit, is refused on Tab: it keeps its value, also when saved.
                SetFirstLowerLimit("", refused: "RefRangeSetDialog.MessageBoxNoNull.Text");
                SetFirstLowerLimit("99999", refused: "RefRangeSetDialog.MessageBox.Text");
                Assert.Equal("1.5", SetFirstLowerLimit(null));
                // Factory defaults put the seeded range back.
                SetFirstLowerLimit(null, true);
                Assert.Equal(original, SetFirstLowerLimit(null));
                // Cleared after the restore, so finally does not write the limit a second time.
                original = null;
            }
            finally
            {
                if (original != null)
                    SetFirstLowerLimit(original);
            }
        }

        // Choices made with the keyboard, where Mono raises no SelectionChangeCommitted: a species (the open
        // list moves the selection, Return raises DropDownClosed) is the one loaded and saved, the species
        // shown before keeps its range; a unit in the grid converts the row's limits.
        [Fact]
        public void ChoicesMadeWithTheKeyboardAreLoadedAndSaved()
        {
            // The common tail of a query on the Reference1 group's value for one item code, one
            // species (@a) and instrument 2.
            const string group = " FROM tblRefValue v JOIN tblRefGroup2 g ON g.GroupID=v.GroupID WHERE g.AnimalID=@a AND g.InstrumentID=2 AND g.GroupName=N'Reference1' AND v.ItemCode=@c";
            ReadUnits();
            using (RefRangeSetDialog dialog = new RefRangeSetDialog())
            {
                dialog.Show();
                ComboBox instrument = Get<ComboBox>(dialog, "comboInstument"), species = Get<ComboBox>(dialog, "comboSpecies");
                // Selecting by code raises no committed event, so the handler is called by hand to
                // load instrument 2's species and items.
                instrument.SelectedValue = 2;
                Call(dialog, "OnComboSelectedChangeCommitted");
                // before is the species shown first. chosen and original stay null until set, so
                // finally restores only what was reached.
                object before = species.SelectedValue, chosen = null, original = null;
                string item = Get<DataGridView>(dialog, "dgRefRangeSet").Rows[0].Cells["ItemCode"].Value.ToString();
                // Reads the stored lower limit of the first grid item for the given species.
                object Low(object animal) => Scalar("SELECT v.Low" + group, new SqlParameter("@a", animal), new SqlParameter("@c", item));
                object kept = Low(before);
                try
                {
                    species.SelectedIndex = species.Items.Count - 1;
                    // OnDropDownClosed is protected, so it is called through reflection to raise
                    // DropDownClosed as Return would.
                    typeof(ComboBox).GetMethod("OnDropDownClosed", Any).Invoke(species, new object[] { EventArgs.Empty });
                    // The last species becomes chosen, and its stored limit is kept as original
                    // for the restore.
                    original = Low(chosen = species.SelectedValue);
                    Get<DataGridView>(dialog, "dgRefRangeSet").Rows[0].Cells["LowerLimit"].Value = "0.5";
                    Assert.Equal(MessageBoxes.Str("RefRangeSetDialog.MessageBoxSave.Text"), MessageBoxes.Dismiss(() => Call(dialog, "OnBtnSaveClick")));
                    // Checked as one tuple: the chosen species now has 0.5, and the species shown
                    // first still has kept.
                    Assert.Equal((0.5, kept), (Convert.ToDouble(Low(chosen)), Low(before)));
                    // A unit chosen with the keyboard: Return commits the cell, and its limits follow (g/L to g/dL).
                    DataGridView grid = Get<DataGridView>(dialog, "dgRefRangeSet");
                    grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ItemCode"].Value == "HGB").Cells["Unit"];
                    // HGB's lower limit as shown in g/L before the unit changes.
                    double hgb = double.Parse(grid.CurrentRow.Cells["LowerLimit"].Value.ToString());
                    grid.BeginEdit(true);
                    ((ComboBox)grid.EditingControl).SelectedItem = "g/dL";
                    // EndEdit commits the unit picked in the editing combo. For example, 120 g/L
                    // becomes 12 g/dL, one tenth.
                    grid.EndEdit();
                    Assert.Equal(hgb / 10, double.Parse(grid.CurrentRow.Cells["LowerLimit"].Value.ToString()));
                }
                finally
                {
                    // Both species' limits are written back. A species still null because an
                    // earlier step failed is skipped.
                    foreach (var (animal, value) in new[] { (before, kept), (chosen, original) })
                        if (animal != null)
                            Scalar("UPDATE v SET Low=@l" + group, new SqlParameter("@l", value), new SqlParameter("@a", animal), new SqlParameter("@c", item));
                }
                MessageBoxes.Dismiss(dialog.Close);
            }
        }

        // After the factory values are restored, the grid shows each item in its default unit, and a unit chosen
        // then converts from that unit, not from the display unit saved before.
        [Fact]
        public void UnitChosenAfterARestoreConvertsFromTheDefaultUnit()
        {
            const string unit = "UPDATE tblInspectItems SET Unit=@u WHERE ItemCode=N'HGB'";
            ReadUnits();
            // HGB's display unit is set to g/dL first, so a grid showing g/L after the restore
            // proves the default unit was used.
            Scalar(unit, new SqlParameter("@u", "g/dL"));
            try
            {
                using (RefRangeSetDialog dialog = new RefRangeSetDialog())
                {
                    dialog.Show();
                    Call(dialog, "OnBtnDefaultClick");
                    DataGridView grid = Get<DataGridView>(dialog, "dgRefRangeSet");
                    grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ItemCode"].Value == "HGB").Cells["Unit"];
                    // After the restore, HGB shows its default unit, g/L.
                    Assert.Equal("g/L", grid.CurrentCell.Value);
                    double factory = double.Parse(grid.CurrentRow.Cells["LowerLimit"].Value.ToString());
                    grid.BeginEdit(true);
                    ((ComboBox)grid.EditingControl).SelectedItem = "g/dL";
                    grid.EndEdit();
                    // The conversion starts from the factory value in g/L: one tenth, not the
                    // value left from the saved g/dL unit.
                    Assert.Equal(factory / 10, double.Parse(grid.CurrentRow.Cells["LowerLimit"].Value.ToString()));
                    // The prompt on closing is answered No, so the restored values are not saved.
                    MessageBoxes.Dismiss(dialog.Close, DialogResult.No);
                }
            }
            finally
            {
                // HGB's unit in tblInspectItems is set back to g/L.
                Scalar(unit, new SqlParameter("@u", "g/L"));
            }
        }

        // An item taken out of the patient-history comparison list is saved unselected, with the success message.
        // A save on closing that fails (the item's row is gone meanwhile) says so, and the dialog stays open.
        [Fact]
        public void ComparisonItemRemovedIsSavedUnselected()
        {
            // Opens the dialog and takes the first item of its comparison list out.
            object RemoveFirst(Form form)
            {
                form.Show();
                DataGridView inUse = Get<DataGridView>(form, "dgv_Items_InUse");
                inUse.ClearSelection();
                inUse.Rows[0].Selected = true;
                // The ID is read before removal, because the row leaves this grid when removed.
                object id = inUse.Rows[0].Cells["ItemIDEx"].Value;
                Call(form, "btn_Remove_Click");
                return id;
            }

            object item = null, gone = null;
            try
            {
                using (var form = new LabInfoSystem.UI.Dictionary.PatientHistoryItemsForm(ClassCode.ThreePartDiff))
                {
                    item = RemoveFirst(form);
                    // The save shows the success message; the key checked is the one asserted.
                    Assert.Equal(MessageBoxes.Str("QcItemsOrderForm.SaveSucc.info"), MessageBoxes.Dismiss(() => Call(form, "btn_Save_Click")));
                }
                // The removed item's row still exists with IsSelected 0, so removing a comparison
                // item unselects it rather than deleting it.
                Assert.Equal(0, Scalar("SELECT IsSelected FROM tblPatientHistoryItems WHERE ClassCode=0 AND ItemID=@i", new SqlParameter("@i", item)));

                using (var form = new LabInfoSystem.UI.Dictionary.PatientHistoryItemsForm(ClassCode.ThreePartDiff))
                {
                    gone = RemoveFirst(form);
                    // The row behind the second removal is deleted from the database before
                    // saving, so the save on closing cannot update it.
                    Scalar("DELETE FROM tblPatientHistoryItems WHERE ClassCode=0 AND ItemID=@i", new SqlParameter("@i", gone));
                    // Closing asks to save, and Yes tries it. The failure is reported as
                    // SaveFailed and the form stays visible.
                    Assert.Equal(LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.SaveFailed, MessageBoxes.Dismiss(form.Close, DialogResult.Yes));
                    Assert.True(form.Visible);
                }
            }
            finally
            {
                // The first item is selected again, and the deleted row is recreated selected.
                // Deleting it first avoids a duplicate if it already exists.
                if (item != null)
                    Scalar("UPDATE tblPatientHistoryItems SET IsSelected=1 WHERE ClassCode=0 AND ItemID=@i", new SqlParameter("@i", item));
                if (gone != null)
                    Scalar("DELETE FROM tblPatientHistoryItems WHERE ClassCode=0 AND ItemID=@i; INSERT INTO tblPatientHistoryItems (ClassCode, ItemID, IsSelected) VALUES (0, @i, 1)", new SqlParameter("@i", gone));
            }
        }

        // An age band changed in the reference-group age dialog is saved; its defaults put the seeded band back.
        [Fact]
        public void ReferenceGroupAgeIsSavedAndItsDefaultRestored()
        {
            const string lowAge = "SELECT LowAge FROM tblRefGroupAge WHERE GroupName=0";
            try
            {
                using (var dialog = new LabInfoSystem.UI.Dictionary.SetRefGroupAgeDialog())
                {
                    dialog.Show();
                    // Cell 1 of the first row holds the lower age; it is set as text.
                    Get<DataGridView>(dialog, "dgv").Rows[0].Cells[1].Value = "16";
                    Call(dialog, "btnSure_Click");
                }
                // LowAge of group 0 is stored as 16.
                Assert.Equal(16, Scalar(lowAge));
            }
            finally
            {
                // The defaults are restored through the same dialog, whether or not the assert
                // passed.
                using (var dialog = new LabInfoSystem.UI.Dictionary.SetRefGroupAgeDialog())
                {
                    dialog.Show();
                    Call(dialog, "btnGetDefault_Click");
                    Call(dialog, "btnSure_Click");
                }
            }
            // Runs only when no exception was thrown above. The defaults bring back 14.
            Assert.Equal(14, Scalar(lowAge));
        }

        // Opens the reference range dialog on its first instrument, species and group, reads the first
        // item's lower limit as shown and, when given one, saves a new value or the factory defaults; returns
        // the value read. With refused (the key of the message expected), the value is typed into the cell and
        // Tab pressed: the message comes up and the cell shows the value read again.
        static string SetFirstLowerLimit(string value, bool factory = false, string refused = null)
        {
            using (RefRangeSetDialog dialog = new RefRangeSetDialog())
            {
                dialog.Show();
                DataGridView grid = Get<DataGridView>(dialog, "dgRefRangeSet");
                DataGridViewCell cell = grid.Rows[0].Cells["LowerLimit"];
                // The value shown when the dialog opens is read before any change, and that is
                // what the method returns.
                string shown = Convert.ToString(cell.Value);
                // Defaults are loaded before any typed value, so a call with factory alone saves
                // just them.
                if (factory)
                    Call(dialog, "OnBtnDefaultClick");
                if (refused != null)
                {
                    // The value is typed through the editing control, so the grid's own validation
                    // handles it as a user's entry would.
                    grid.CurrentCell = cell;
                    grid.BeginEdit(true);
                    grid.EditingControl.Text = value;
                    Assert.Equal(MessageBoxes.Str(refused), MessageBoxes.Dismiss(() =>
                        typeof(DataGridView).GetMethod("ProcessTabKey", Any).Invoke(grid, new object[] { Keys.Tab })));
                    // The refused entry is dropped and the cell shows the value read before the
                    // edit.
                    Assert.Equal(shown, Convert.ToString(cell.Value));
                }
                else if (value != null)
                    cell.Value = value;
                // The save runs only when something was set; with neither a value nor factory the
                // method just reads. A refused value is also saved, showing that the kept value is
                // what gets written.
                if (value != null || factory)
                {
                    Assert.Equal(MessageBoxes.Str("RefRangeSetDialog.MessageBoxSave.Text"), MessageBoxes.Dismiss(() => Call(dialog, "OnBtnSaveClick")));
                }
                // Any prompt on closing is answered by Dismiss before the dialog is disposed.
                MessageBoxes.Dismiss(dialog.Close);
                return shown;
            }
        }
    }
}
