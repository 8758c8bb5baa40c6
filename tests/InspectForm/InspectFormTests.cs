/*
 * Tests drive the LIS inspect window the way a user and the AlleNia service would, reaching
 * private controls, handlers and static fields through reflection. The static Lis class prepares
 * the application once in its static constructor: it logs in, loads the field settings into App
 * and reads the unit data. Its helpers then open the window on a given day, enter and select
 * samples, write results straight into the database and send the analyser's notice from another
 * thread. Each test takes a fresh day and sample number from the statically imported Db helpers,
 * so tests do not see each other's rows. Tests that change the shared Config restore it in a
 * finally block. The print tests point the print classes at files under the working directory and
 * read the printed PDF back.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LabInfoSystem;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.FunctionLayer.SetManager;
using LabInfoSystem.Logion;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using LIS.Tests.LIS;
using Quavito.DAL;
using Quavito.RemoteComm;
using Xunit;
using static LIS.Tests.DAL.Db;
using InspectWindow = LabInfoSystem.InspectForm;

namespace LIS.Tests.InspectForm
{
    // The inspect window as App.Main leaves the LIS: admin logged in, the Full field settings read,
    // here without double audit (the seeded database has one user), each test on its own day.
    static class Lis
    {
        /// <summary>
        /// One flag set for public and non-public, instance and static members, so a single lookup
        /// finds private fields and handlers by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// App is found by its full name in the assembly that holds MDIParent, and its static
        /// fields are then read and written through reflection.
        /// </summary>
        static readonly Type app = typeof(MDIParent).Assembly.GetType("LabInfoSystem.App");
        /// <summary>
        /// The application's own static config object, read once. Tests change its settings in
        /// place so the window sees them at once, which is why each such change is undone in a
        /// finally block.
        /// </summary>
        public static readonly LISConfig Config = (LISConfig)app.GetField("config", Any).GetValue(null);

        /// <summary>
        /// Runs once, before the first use of Lis. The order matters: the login comes first, then
        /// the field settings, then the unit data.
        /// </summary>
        static Lis()
        {
            using (Logoin login = new Logoin())
            {
                login.Controls["txt_UserName"].Text = "000";
                login.Controls["txt_Password"].Text = "admin";
                // The login button's handler is invoked directly, with a null sender, after user
                // 000 and password admin are typed into the form's text boxes.
                typeof(ModifyLongin).GetMethod("btn_Longin_Click", Any).Invoke(login, new object[] { null, EventArgs.Empty });
            }
            DataTable setting = null;
            // InitSettings builds the table through the ref argument. Only after that can ReadXml
            // load the rows of the Full settings into it.
            SystemSetting.InitSettings(ref setting);
            setting.ReadXml(Path.Combine("Config", "Full", "BaseInforMation.config"));
            // Stored in App.TableSetting, the static field the window's field setup is read from.
            app.GetField("TableSetting", Any).SetValue(null, setting);
            Config.sysSetCfg.DoubleAuditChecked = false;
            // UnitConvert.InitUnitSource's read, from bin/ instead of the test host's StartupPath.
            DataSet units = (DataSet)typeof(UnitConvert).GetField("dsUnit", Any).GetValue(null);
            // The unit data set is static, so it is read only while it has no tables. A second
            // read in the same process is skipped.
            if (units.Tables.Count == 0)
                units.ReadXml(Path.Combine("Config", "Unit.XML"), XmlReadMode.ReadSchema);
        }

        /// <summary>
        /// Reads a field of any visibility by name and casts it to T. A wrong name makes GetField
        /// return null and the call throw, and a wrong T throws InvalidCastException.
        /// </summary>
        public static T Get<T>(object form, string name) => (T)form.GetType().GetField(name, Any).GetValue(form);

        public static InspectWindow Open(DateTime day)
        {
            // Show raises the form's Load before the inspect date is changed to the test's own
            // day.
            InspectWindow form = new InspectWindow();
            form.Show();
            Get<DateTimePicker>(form, "dateInspectDate").Value = day;
            return form;
        }

        /// <summary>
        /// PerformClick raises the button's Click event as a user's click would, for buttons held
        /// only in private fields.
        /// </summary>
        public static void Click(InspectWindow form, string button) => Get<Button>(form, button).PerformClick();

        /// <summary>
        /// Reads the main control of an entry in the window's dicControls map, keyed by
        /// ControlNames.
        /// </summary>
        public static string Text(InspectWindow form, ControlNames name) => form.dicControls[name].control.Text;

        public static void Enter(InspectWindow form, string id, string patient)
        {
            form.dicControls[ControlNames.numSpecimenNo].control.Text = id;
            form.dicControls[ControlNames.txtPatientName].control.Text = patient;
            // The age-type combo keeps its editable part in childControl. The first test shows
            // this "3" stored as PatientAge 3.0.
            form.dicControls[ControlNames.comboAgeType].childControl.Text = "3";
            Click(form, "btnSave");
        }

        /// <summary>
        /// Returns null when no row has the id. A row whose SpecimenID cell is null would make
        /// ToString throw.
        /// </summary>
        public static DataGridViewRow Row(InspectWindow form, string id) =>
            Get<DataGridView>(form, "dgvSampleList").Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells["SpecimenID"].Value.ToString() == id);

        public static void Select(InspectWindow form, string id)
        {
            // Clearing the selection first leaves exactly one selected row. The assert then checks
            // that the window took that row as its current sample.
            Get<DataGridView>(form, "dgvSampleList").ClearSelection();
            Row(form, id).Selected = true;
            Assert.Equal(id, form.CurrentSpecimenID);
        }

        // A result as AlleNia stores it: the picture row (tblReport follows it) and a WBC value.
        public static void StoreResult(string id, DateTime day, double wbc)
        {
            // SaveResult writes the picture row, timed at 09:00 of the day, and must report one
            // row written.
            Assert.Equal(1, SaveResult(id, day.AddHours(9), "BC-2800Vet"));
            // Inserts one WBC result row. For a day at midnight, InspectTime is 09:00:00 and
            // ReceiveTime is 09:00:05.
            Assert.Equal(1, DataManagerFactroy.CreateDataManager(ComplexDataEnum.TestResult).SyncInsert(null, new System.Collections.Generic.List<FieldValue> {
                F("SpecimenID", DbType.String, id), F("ItemCode", DbType.String, "WBC"), F("Value", DbType.Double, wbc), F("strValue", DbType.String, wbc.ToString()),
                F("Unit", DbType.String, "10^9/L"), F("ClassCode", DbType.Int32, 0), F("InspectTime", DbType.DateTime, day.AddHours(9)),
                F("ReceiveTime", DbType.DateTime, day.AddHours(9).AddSeconds(5)) }));
        }

        // AlleNia's notice of a stored result: its remote call arrives on a channel thread and waits for the window's thread.
        public static void Notify(string id, DateTime day)
        {
            // The remote call runs on its own thread. This thread pumps messages until that thread
            // ends, because the call waits for the window's thread and would otherwise never
            // return.
            Thread channel = new Thread(() => new CommObjectLab().SetMessage(new EventData
                { ItemType = 0, MachineName = "Vet-BC-2800Vet", SampleId = id, InspectDate = day.AddHours(9), ReceiveTime = day.AddHours(9).AddSeconds(5) }));
            channel.Start();
            while (channel.IsAlive)
                Application.DoEvents();
            // One more pass handles anything the window posted just before the channel thread
            // ended.
            Application.DoEvents();
        }

        /// <summary>
        /// Single throws unless exactly one result row carries the item code.
        /// </summary>
        public static DataGridViewRow Result(InspectWindow form, string item) =>
            Get<DataGridView>(form, "dgvResult").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ItemCode"].Value == item);

        /// <summary>
        /// Single throws unless the sample has exactly one report row.
        /// </summary>
        public static DataRow Report(string id) => Reports(id).Rows.Cast<DataRow>().Single();
    }

    /// <summary>
    /// Tests in one xUnit collection never run in parallel with each other, so the shared static
    /// config and the open windows are used by one test at a time.
    /// </summary>
    [Collection("LIS dialogs")]
    public class InspectFormTests
    {
        [Fact]
        public void EnteredSampleIsSavedListedAndTheNumberMovesOn()
        {
            DateTime day = NewDay();
            // Ending the number in 41 makes the expected next number end in 42.
            string id = NewId() + "41";
            using (InspectWindow form = Lis.Open(day))
            {
                Lis.Enter(form, id, "Rex");
                DataRow info = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SpecimenInfo)
                    .SynQuery("SpecimenID=@SpecimenID", P("@SpecimenID", DbType.String, id)).Rows.Cast<DataRow>().Single();
                // A tuple compares the name, the age and the date in a single assert.
                Assert.Equal(("Rex", 3.0, day), ((string)info["PatientName"], (double)info["PatientAge"], (DateTime)info["InspectDate"]));
                Assert.Equal("Rex", Lis.Row(form, id).Cells["PatientName"].Value);
                // The window moves the number on by one after a save: with NewId "X", X41 is saved
                // and X42 is shown next.
                Assert.Equal(id.Substring(0, id.Length - 2) + "42", Lis.Text(form, ControlNames.numSpecimenNo));
                Assert.Equal("", Lis.Text(form, ControlNames.txtPatientName));
            }
        }

        [Fact]
        public void ResultNoticeFromAlleNiaMeetsTheEnteredSample()
        {
            DateTime day = NewDay();
            string id = NewId();
            using (InspectWindow form = Lis.Open(day))
            {
                Lis.Enter(form, id, "Luna");
                // Right after entry the sample has no results yet.
                Assert.Equal(0, Lis.Row(form, id).Cells["ResultNum"].Value);
                // The result must be in the database before the notice arrives, because the window
                // acts on the notice by reading what is stored.
                Lis.StoreResult(id, day, 12);
                Lis.Notify(id, day);
                DataGridViewRow row = Lis.Row(form, id);
                // The notice fills the count and the instrument but keeps the patient name typed
                // at entry.
                Assert.Equal((1, "Vet-BC-2800Vet", "Luna"), (row.Cells["ResultNum"].Value, row.Cells["Instrument"].Value, row.Cells["PatientName"].Value));
                // The instrument that sent the notice is added to the machine filter.
                Assert.Contains("Vet-BC-2800Vet", Lis.Get<ComboBox>(form, "cboMachine").Items.Cast<object>());
            }
        }

        [Fact]
        public void SelectedSampleShowsItsInformationAndMarkedResults()
        {
            DateTime day = NewDay();
            string id = NewId();
            // The result is stored before the specimen information, so the information fields are
            // added to a sample that already has results.
            Lis.StoreResult(id, day, 99.5);
            // A dog in reference group 6, the first (BC-2800Vet, dog: WBC 6-17).
            Assert.True(SaveSpecimen(id, day, F("PatientName", DbType.String, "Bella"), F("Species", DbType.String, "Dog"), F("RefGroupID", DbType.Int32, 6),
                F("DrawTime", DbType.DateTime, day.AddHours(9.25)), F("DeliverTime", DbType.DateTime, day.AddHours(9.5))));
            // A sample with no information fields, used to move the selection away and back.
            string bare = NewId();
            Assert.True(SaveSpecimen(bare, day));
            using (InspectWindow form = Lis.Open(day))
            {
                Lis.Select(form, id);
                Assert.Equal(("Bella", "Dog", 6), (Lis.Text(form, ControlNames.txtPatientName), Lis.Text(form, ControlNames.comboSpecies), ((ComboBox)form.dicControls[ControlNames.comboRefGroup].control).SelectedValue));
                // 9.25 hours after midnight is 09:15 and 9.5 hours is 09:30, shown in the pickers'
                // yyyy-MM-dd HH:mm form.
                Assert.Equal((day.ToString("yyyy-MM-dd") + " 09:15", day.ToString("yyyy-MM-dd") + " 09:30"), (Lis.Text(form, ControlNames.dTPDrawTime), Lis.Text(form, ControlNames.dTPDeliverTime)));
                DataGridViewRow wbc = Lis.Result(form, "WBC");
                // StartsWith leaves room for however many decimals the grid's format adds to 99.5.
                Assert.StartsWith("99.5", wbc.Cells["Result"].Value.ToString());
                Assert.Equal(Lis.Config.disResultCfg.HighResultText, wbc.Cells["Hint"].Value);
                // 99.5 is above the dog range of 6-17, so both the hint text and the colour come
                // from the high settings in Config.
                Assert.Equal(Color.FromArgb(Lis.Config.disResultCfg.HighColor), wbc.Cells["Result"].Style.ForeColor);
                // Mono redraws a picker on a Format or Value change only: the draw time is redrawn empty for a
                // sample without one, and redrawn when the time it held comes back.
                bool redrawn = false;
                // Any Invalidated raised on the draw time picker sets the flag. It is reset before
                // each selection.
                form.dicControls[ControlNames.dTPDrawTime].control.Invalidated += (s, e) => redrawn = true;
                // The list starts on id, so bare is selected first to move away from it and id
                // second to come back.
                foreach (string sample in new[] { bare, id })
                {
                    redrawn = false;
                    Lis.Select(form, sample);
                    Assert.True(redrawn, sample);
                }
                // Mono raises no CloseUp: pressing the empty draw time fills it.
                Lis.Select(form, bare);
                Control drawTime = form.dicControls[ControlNames.dTPDrawTime].control;
                // OnMouseDown is protected and is called directly with a left press at 5,5,
                // because the test raises no real mouse input.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(drawTime, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
                Assert.False(((Quavito.Controls.RichDateTimePicker)drawTime).IsNull);
            }
        }

        [Fact]
        public void TypedSamplesShowTheirSpeciesRangesOnArrivalAndAfterASavedSpecies()
        {
            DateTime day = NewDay();
            string dog = NewId(), cat = NewId();
            using (InspectWindow form = Lis.Open(day))
            {
                Lis.Enter(form, dog, "Rex");
                Lis.Enter(form, cat, "Tom");
                Lis.Select(form, dog);
                // AlleNia saves the species the analyser sends with the count, then the count.
                Assert.True(SaveSpecimen(dog, day, F("Species", DbType.String, "Dog")));
                Assert.True(SaveSpecimen(cat, day, F("Species", DbType.String, "Feline")));
                Lis.StoreResult(dog, day, 99.5);
                Lis.Notify(dog, day);
                // On arrival the window shows the saved species, the high hint and the dog range
                // written as 6.0-17.0.
                Assert.Equal(("Dog", Lis.Config.disResultCfg.HighResultText, "6.0-17.0"), (Lis.Text(form, ControlNames.comboSpecies), Lis.Result(form, "WBC").Cells["Hint"].Value, Lis.Result(form, "WBC").Cells["ReferenceValue"].Value));
                Assert.Equal("Reference1", Lis.Text(form, ControlNames.comboRefGroup));

                // A species the dictionary does not hold has no reference group; the one chosen and saved shows at once.
                Lis.StoreResult(cat, day, 99.5);
                Lis.Notify(cat, day);
                Lis.Select(form, cat);
                // With no reference group, the range check has nothing to compare with, so the
                // hint stays empty.
                Assert.Equal(("", ""), (Lis.Text(form, ControlNames.comboRefGroup), Lis.Result(form, "WBC").Cells["Hint"].Value));
                form.dicControls[ControlNames.comboSpecies].control.Text = "Cat";
                // Text set from code never leaves focus, so the Leave handler that acts on the
                // species choice is invoked directly.
                typeof(InspectWindow).GetMethod("comboSpecies_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                Lis.Click(form, "btnSave");
                Assert.Equal(("Reference1", Lis.Config.disResultCfg.HighResultText), (Lis.Text(form, ControlNames.comboRefGroup), Lis.Result(form, "WBC").Cells["Hint"].Value));
                // The group shown in the list and the group stored on the report must agree after
                // the save.
                Assert.Equal(Lis.Row(form, cat).Cells["RefGroupID"].Value, Lis.Report(cat)["RefGroupID"]);
            }
        }

        [Fact]
        public void AuditThenCancelAuditAreStoredAndLogged()
        {
            DateTime day = NewDay();
            string id = NewId();
            Lis.StoreResult(id, day, 8);
            using (InspectWindow form = Lis.Open(day))
            {
                Lis.Select(form, id);
                Lis.Click(form, "btnAudit");
                // Both report fields are read into one string, so "True admin" checks the flag and
                // the auditor together.
                Assert.Equal("True admin", Lis.Report(id)["IsAudited"] + " " + Lis.Report(id)["Auditor"]);
                Assert.Equal(true, Lis.Row(form, id).Cells["IsAudited"].Value);
                // The status filter "Audited" of the list (line 3 of its resource).
                Lis.Get<ComboBox>(form, "cboStatus").SelectedIndex = (int)SpecimenStatus.IsAudited;
                Assert.All(Lis.Get<DataGridView>(form, "dgvSampleList").Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells["IsAudited"].Value));
                Lis.Select(form, id);
                // On an audited sample the same button cancels the audit.
                Lis.Click(form, "btnAudit");
                Assert.Equal("False", Lis.Report(id)["IsAudited"].ToString());
                Assert.Equal(false, Lis.Row(form, id).Cells["IsAudited"].Value);
            }
            // The pattern "%" plus the id matches log descriptions that end in the id. Two entries
            // are expected: one for the audit and one for its cancel.
            DataTable log = DataQuery.SyncQuery("SELECT Description FROM tblSysLog WHERE Description LIKE @Id", new[] { P("@Id", DbType.String, "%" + id) });
            Assert.Equal(2, log.Rows.Count);
        }

        [Fact]
        public void SampleWithoutResultsIsNotAudited()
        {
            DateTime day = NewDay();
            string id = NewId();
            using (InspectWindow form = Lis.Open(day))
            {
                // With automatic numbering off, the saved sample stays current instead of the
                // window moving to the next number. The finally block puts the default back for
                // later tests.
                Lis.Config.sysSetCfg.AutoAddSampleID = false;
                try
                {
                    Lis.Enter(form, id, "Max");
                }
                finally
                {
                    Lis.Config.sysSetCfg.AutoAddSampleID = true;
                }
                Assert.Equal(id, form.CurrentSpecimenID);
                // Dismiss closes the message box and returns its text. Auditing a sample that has
                // no results shows the audit-failed message.
                Assert.Equal(MessageBoxes.Str("InspectForm.AuditFailed.Message"), MessageBoxes.Dismiss(() => Lis.Click(form, "btnAudit")));
                // The save created a report row, and it stays unaudited.
                Assert.Equal("False", Lis.Report(id)["IsAudited"].ToString());
            }
        }

        [Fact]
        public void UnauditedSampleIsDeletedAfterConfirmationAndLogged()
        {
            DateTime day = NewDay();
            // Three samples numbered before+1, before+2 and before+3, so the deleted one has a
            // neighbour on each side.
            string before = NewId(), id = before + "2";
            Lis.StoreResult(before + "1", day, 8);
            Lis.StoreResult(id, day, 8);
            Lis.StoreResult(before + "3", day, 8);
            using (InspectWindow form = Lis.Open(day))
            {
                // Clicked in the list: the row in the middle becomes the current one.
                Lis.Get<DataGridView>(form, "dgvSampleList").CurrentCell = Lis.Row(form, id).Cells["SpecimenID"];
                Assert.Equal(id, form.CurrentSpecimenID);
                // The first confirmation is dismissed without Yes, and the next line checks that
                // the report is still there.
                Assert.Equal(MessageBoxes.Str("InspectFormKeyEvents.DeleteSample.Message"), MessageBoxes.Dismiss(() => Lis.Click(form, "btnDelete")));
                Assert.Single(Reports(id).Rows);
                // Answering Yes deletes the sample.
                Assert.NotNull(MessageBoxes.Dismiss(() => Lis.Click(form, "btnDelete"), DialogResult.Yes));
                Assert.Empty(Reports(id).Rows);
                Assert.Null(Lis.Row(form, id));
                // The window goes on to a new sample, with the list counted again.
                Assert.Equal("", form.CurrentSpecimenID);
                Assert.NotEqual(id, Lis.Get<Control>(form, "numSpecimenNo").Text);
                Assert.Equal(Lis.Get<DataGridView>(form, "dgvSampleList").Rows.Count.ToString(), Lis.Get<Label>(form, "lblCount").Text);
            }
            // Removing the row selects a neighbour: the log names the one deleted.
            DataTable log = DataQuery.SyncQuery("SELECT Description FROM tblSysLog WHERE Description LIKE @Id", new[] { P("@Id", DbType.String, "%" + before + "_") });
            Assert.EndsWith(id, (string)Assert.Single(log.Rows.Cast<DataRow>())[0]);
        }

        [Fact]
        public void ModifiedResultIsStoredAndLogged()
        {
            DateTime day = NewDay();
            string id = NewId();
            Lis.StoreResult(id, day, 8);
            using (InspectWindow form = Lis.Open(day))
            using (System.Windows.Forms.Timer modify = new System.Windows.Forms.Timer { Interval = 50 })
            {
                Lis.Select(form, id);
                modify.Tick += (s, e) =>
                {
                    modification dialog = Application.OpenForms.OfType<modification>().FirstOrDefault();
                    if (dialog != null && dialog.Visible)
                    {
                        // Stopped before saving, so no later tick acts on the dialog a second
                        // time.
                        modify.Stop();
                        Lis.Get<Control>(dialog, "num_NewValue").Text = "7.5";
                        dialog.GetType().GetMethod("btn_Save_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, EventArgs.Empty });
                    }
                };
                modify.Start();
                DataGridView results = Lis.Get<DataGridView>(form, "dgvResult");
                int row = results.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["ItemCode"].Value == "WBC").Index;
                // The handler gets a cell in column 3 of the WBC row, as a double-click on that
                // row's result would.
                typeof(InspectWindow).GetMethod("dgvResult_CellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { results, new DataGridViewCellEventArgs(3, row) });
                Assert.StartsWith("7.5", results.Rows[row].Cells["Result"].Value.ToString());
            }
            DataTable log = DataQuery.SyncQuery("SELECT OrignalValue, CurrentValue FROM tblModifyRecord WHERE SpecimenID = @Id", new[] { P("@Id", DbType.String, id) });
            // The record stores both values as strings. Parsed, they must be 8 before and 7.5
            // after.
            Assert.Equal((8.0, 7.5), (double.Parse((string)log.Rows[0][0]), double.Parse((string)log.Rows[0][1])));
            // The modification log window lists the day's change.
            using (var records = new LabInfoSystem.Log.ModificationLog())
            {
                records.Show();
                Assert.Contains(Lis.Get<DataGridView>(records, "dgv_Modification").Rows.Cast<DataGridViewRow>(), r => (string)r.Cells["SpecimenID"].Value == id);
            }
        }

        [Fact]
        public void BloodTypeEnteredWithTheBasicInformationIsSavedAsResults()
        {
            DateTime day = NewDay();
            string id = NewId();
            // Lets the blood type be entered with the basic information. The finally block
            // switches it back off.
            Lis.Config.sysSetCfg.AllowInputBloodWithBasicInfo = true;
            try
            {
                using (InspectWindow form = Lis.Open(day))
                using (System.Windows.Forms.Timer enter = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    // Only the number is filled in. The blood type alone makes up the saved
                    // information.
                    form.dicControls[ControlNames.numSpecimenNo].control.Text = id;
                    enter.Tick += (s, e) =>
                    {
                        Form dialog = Application.OpenForms.OfType<LabInfoSystem.UI.InspectForm.BloodTypeInput>().FirstOrDefault();
                        if (dialog != null && dialog.Visible)
                        {
                            enter.Stop();
                            MethodInfo ok = dialog.GetType().GetMethod("btn_OK_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                            Lis.Get<Control>(dialog, "combo_ABO").Text = "AB";
                            // Only a whole type name is taken.
                            Lis.Get<Control>(dialog, "combo_RH").Text = "Rh";
                            Assert.Equal(MessageBoxes.Str("RHBloodTypeInputWrong.Text"), MessageBoxes.Dismiss(() => ok.Invoke(dialog, new object[] { null, EventArgs.Empty })));
                            Lis.Get<Control>(dialog, "combo_RH").Text = "Rh negative";
                            ok.Invoke(dialog, new object[] { null, EventArgs.Empty });
                        }
                    };
                    enter.Start();
                    // A double-click on the appraise combo opens the blood type dialog that the
                    // timer fills in.
                    typeof(InspectWindow).GetMethod("comboSpecimenAppraise_DoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                    Assert.Equal("AB Rh negative", Lis.Text(form, ControlNames.comboSpecimenAppraise));
                    Lis.Click(form, "btnSave");
                }
            }
            finally
            {
                Lis.Config.sysSetCfg.AllowInputBloodWithBasicInfo = false;
            }
            DataTable blood = DataQuery.SyncQuery("SELECT ItemCode, strValue FROM tblTestResult WHERE SpecimenID = @Id ORDER BY ItemCode", new[] { P("@Id", DbType.String, id) });
            // ORDER BY ItemCode puts ABO before RH, so the joined rows read ABO=AB RH=Rh negative.
            Assert.Equal("ABO=AB RH=Rh negative", string.Join(" ", blood.Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1])));
        }

        [Fact]
        public void LayoutFollowsTheConfiguredPanes()
        {
            using (InspectWindow form = Lis.Open(NewDay()))
            {
                Lis.Config.InspectLayout = PaneLayout.RightMidLeft;
                Lis.Config.assistCfg.TemplatePage = false;
                try
                {
                    // The window is laid out again from the changed settings while it is already
                    // open.
                    form.InitConfig(true, false);
                    Assert.Same(form.collapsSplit.Panel1, Lis.Get<TabControl>(form, "tabAssistant").Parent);
                    Assert.Same(Lis.Get<SplitContainer>(form, "splitInput").Panel2, Lis.Get<TableLayoutPanel>(form, "tlpFields").Parent);
                    // With the template page turned off, the assistant tab control keeps three
                    // pages.
                    Assert.Equal(3, Lis.Get<TabControl>(form, "tabAssistant").TabPages.Count);
                }
                finally
                {
                    Lis.Config.InspectLayout = PaneLayout.LeftMidRight;
                    Lis.Config.assistCfg.TemplatePage = true;
                }
            }
        }

        // The print tests share the LIS dialog collection: the window's combo sources are global.
        // MainPrint and PrintSetInfo name their files from Application.StartupPath: pointed at bin/.
        static void UseBinFiles()
        {
            // The test host's working directory is the bin folder that holds the config and
            // template files.
            string bin = Environment.CurrentDirectory;
            MainPrint.TemplatePath = Path.Combine(bin, "PrintTemplate", "English");
            MainPrint.ConfigPath = Path.Combine(bin, "Config");
            // SetStatic overwrites the private static file paths before the print classes read
            // them.
            PrintEngine.PrintEngineTests.SetStatic(typeof(PrintIDInfo), "idConfigFile", Path.Combine(bin, "Config", "Print", "PrintIDInfo.xml"));
            PrintEngine.PrintEngineTests.SetStatic(typeof(PrintSetInfo), "tplConfigFile", Path.Combine(bin, "Config", "Print", "TemplateConfig.xml"));
            PrintEngine.PrintEngineTests.SetStatic(typeof(PrintSetInfo), "printerInfoFile", Path.Combine(bin, "Config", "PrintInfo.ini"));
            // These reads must come after the paths are set, so that they load from bin/.
            PrintIDInfo.InitID();
            PrintSetInfo.InitPrintTemplateInfo();
        }

        [Fact]
        public void EveryReportTypeFindsItsDefaultTemplate()
        {
            UseBinFiles();
            MethodInfo find = typeof(MainPrint).GetMethod("GetDefaultTemplate", BindingFlags.NonPublic | BindingFlags.Static);
            foreach (ReportType type in Enum.GetValues(typeof(ReportType)))
            {
                // Reflection copies the ref argument back into args, so args[1] holds the template
                // the method found.
                object[] args = { type, new TemplateInfo() };
                Assert.True((bool)find.Invoke(null, args), type.ToString());
                // The type's name is the failure message, which shows which report type had no
                // template file.
                Assert.True(File.Exists(Path.Combine(MainPrint.TemplatePath, ((TemplateInfo)args[1]).m_bstrTemplDocName)), type.ToString());
            }
        }

        // An audited report whose results came in without patient details still gets its print data.
        [Fact]
        public void AuditedResultsWithoutPatientDetailsArePreparedForPrinting()
        {
            DateTime day = NewDay();
            string id = NewId();
            Lis.StoreResult(id, day, 23.4);
            // The audit is set directly in the database, without patient details ever being
            // entered.
            DataAccess.ExecuteNonQuery(CommandType.Text, "UPDATE tblReport SET IsAudited = 1, Auditor = 'admin' WHERE SpecimenID = @id",
                DataAccess.CreateParameter("@id", DbType.String, id));
            PrintData data = new PrintData();
            Assert.True(new PreparePrintData().InitPrintData(ref data, id, day, false, false, false));
        }

        // A report whose display template lists no item still in the dictionary gets its results through its
        // class's default template.
        [Fact]
        public void ReportWhoseTemplateItemsAreGoneIsPreparedWithTheDefaultTemplate()
        {
            DateTime day = NewDay();
            string id = NewId();
            // Next(100000) gives 0 to 99999, so the template id falls between 9000 and 108999.
            int template = 9000 + new Random().Next(100000);
            Lis.StoreResult(id, day, 23.4);
            Func<string, int> exec = sql => DataAccess.ExecuteNonQuery(CommandType.Text, sql,
                DataAccess.CreateParameter("@t", DbType.Int32, template), DataAccess.CreateParameter("@id", DbType.String, id));
            exec("INSERT INTO tblTemplates (TemplateID, IsDefault, TemplateClass, ClassCode, TemplateName, Price, IsSystem) VALUES (@t, 0, N'BC-2800Vet', 0, @id, 0, 0)");
            try
            {
                // The template's only item, Gone, has ItemID -1 and so matches no item in the
                // dictionary.
                exec("INSERT INTO tblTemplateItems (TemplateID, ItemID, ItemName, ItemCode, PrintOrder) VALUES (@t, -1, N'Gone', N'Gone', 1)");
                exec("UPDATE tblReport SET DisplayTemplate = @t, IsAudited = 1, Auditor = 'admin' WHERE SpecimenID = @id");
                PrintData data = new PrintData();
                Assert.True(new PreparePrintData().InitPrintData(ref data, id, day, false, false, false));
                // The WBC result still reaches the printed item table through the class's default
                // template.
                Assert.Contains(data.StringData[1].StrTable.Rows.Cast<DataRow>(), r => r["ItemShortName"].ToString() == "WBC");
            }
            finally
            {
                // The items are removed before their template.
                exec("DELETE FROM tblTemplateItems WHERE TemplateID = @t");
                exec("DELETE FROM tblTemplates WHERE TemplateID = @t");
            }
        }

        [Fact]
        public void AuditedSamplePrintsItsReportAndIsMarkedPrinted()
        {
            UseBinFiles();

            DateTime day = NewDay();
            string id = NewId();
            // Digits only: pdftotext turns "ff" and "fi" into ligatures.
            string patient = "P" + new Random().Next(100000, 999999);
            Lis.StoreResult(id, day, 23.4);
            // The PDFs already in the print folder are listed, so the wait below looks only at new
            // files.
            string[] before = Directory.GetFiles("/var/spool/cups-pdf/ANONYMOUS", "*.pdf");
            using (InspectWindow form = Lis.Open(day))
            {
                Lis.Enter(form, id, patient);
                Lis.Select(form, id);
                // Unaudited reports are refused while ReportMustBeCheck is set.
                Assert.Equal(new InputReportException(InputReportError.ReportMustChekedBeforePrint).Message,
                    MessageBoxes.Dismiss(() => Lis.Click(form, "btnPrint")));
                Lis.Click(form, "btnAudit");

                // As MDIParent does when the print thread reports a finished report.
                MsgEventHandlePrint finished = (no, date) => form.InitPrintStatus(no, date);
                MainPrint.MsgPrintFinish += finished;
                // Starts the print thread. EndPrint and the unsubscribe in finally run even when
                // an assert fails.
                MainPrint.ReadyPrint();
                try
                {
                    // A null from Dismiss means no message box was shown for the print.
                    Assert.Null(MessageBoxes.Dismiss(() => Lis.Click(form, "btnPrint")));
                    Assert.Equal("True", Lis.Report(id)["IsAudited"].ToString());
                    // Polls for up to 60 seconds, pumping messages so the finish event can update
                    // the list.
                    DateTime end = DateTime.Now.AddSeconds(60);
                    while (!true.Equals(Lis.Row(form, id).Cells["IsPrinted"].Value) && DateTime.Now < end)
                        Application.DoEvents();
                    Assert.Equal(true, Lis.Row(form, id).Cells["IsPrinted"].Value);
                }
                finally
                {
                    MainPrint.EndPrint();
                    MainPrint.MsgPrintFinish -= finished;
                }
            }
            // Waits for a new PDF whose text contains the patient name, and returns that text.
            string text = PrintEngine.PrintEngineTests.WaitForPdf(before, patient);
            Assert.Contains(patient, text);
            Assert.Contains("23.4", text);
        }
    }
}
