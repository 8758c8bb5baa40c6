/*
 * Drives the query, statistics, patient-history and batch-processing forms through reflection,
 * calling their private click handlers and reading their private grids and controls as a user
 * would see them. Each test saves its own reports on a randomly chosen day, so date-filtered
 * queries find only those reports. It then shows a form, sets its date range, runs the query and
 * checks the grid, the prints and the CSV exports. Printing needs the MainPrint thread readied
 * first and ended afterwards, which Printed wraps. The static constructor sets the logged-in user
 * and unit sources once, before any test runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LabInfoSystem;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.Print;
using LIS.Tests.LIS;
using LIS.Tests.PrintEngine;
using Quavito.DAL;
using Xunit;
using static LIS.Tests.DAL.Db;

namespace LIS.Tests.QueryForms
{
    // The query and statistics forms as the menus open them, on reports saved the way AlleNia saves them.
    [Collection("LIS dialogs")]
    public class QueryFormsTests
    {
        /// <summary>
        /// Reaches private fields and handlers of the forms; without Static, static members are not
        /// found through these flags.
        /// </summary>
        const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
        static readonly Random random = new Random();

        /// <summary>
        /// Looked up by name in the assembly that holds MDIParent, then used for its static
        /// userDetail and config fields. If the name does not resolve, the static constructor
        /// throws and every test in the class fails.
        /// </summary>
        static readonly Type app = typeof(MDIParent).Assembly.GetType("LabInfoSystem.App");

        // Logged in as the administrator; the unit tables read as at start.
        static QueryFormsTests()
        {
            // The forms read the current user from this static field, so every test runs as a
            // member of the administrator group.
            app.GetField("userDetail", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new UserDetail { userId = "000", userName = "admin", userGroupId = UserGroup.AdministratorGroup });
            LabInfoSystem.FunctionLayer.SetManager.UnitConvert.InitUnitSource();
        }

        // A day of its own in the date pickers' range (they end in 2099; the DAL tests use later days).
        static DateTime Day()
        {
            // Random is not thread-safe, hence the lock. Next(24000) adds 0 to 23999 days, so the
            // latest day falls in 2095 and day + 1 still lies inside the pickers' range.
            lock (random)
                return new DateTime(2030, 1, 1).AddDays(random.Next(24000));
        }

        /// <summary>
        /// Throws NullReferenceException if the field name does not exist and InvalidCastException
        /// if the field holds another type.
        /// </summary>
        static T Get<T>(object form, string field) => (T)form.GetType().GetField(field, Any).GetValue(form);

        /// <summary>
        /// Passes a null sender and EventArgs.Empty, so it only suits handlers whose parameters
        /// accept those two values.
        /// </summary>
        static void Click(object form, string handler) =>
            form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { null, EventArgs.Empty });

        static void SetDates(Form form, DateTime start, DateTime end)
        {
            Get<DateTimePicker>(form, "dateTimePickerStart").Value = start;
            Get<DateTimePicker>(form, "dateTimePickerEnd").Value = end;
        }

        /// <summary>
        /// Polls for at most 300 × 50 ms, about 15 seconds, pumping the message loop so that work
        /// posted back to the UI thread can complete. The final assert fails if the condition is
        /// still false.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.True(done());
        }

        /// <summary>
        /// Convert.ToString turns null and DBNull into "", so empty cells compare as empty strings.
        /// </summary>
        static string[] Column(DataGridView grid, string column) =>
            grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();

        // Prints through the LIS print thread and returns the text of the PDF holding mark.
        static string Printed(string mark, Action print)
        {
            // The PDFs present beforehand are listed so that WaitForPdf looks only at new files
            // and returns the one containing mark.
            PrintEngineTests.UseBinPrintFiles();
            string[] before = Directory.GetFiles(PrintEngineTests.PdfDir, "*.pdf");
            // The print thread tells of each printed report (MDIParent then marks it printed).
            MsgEventHandlePrint finished = (no, date) => { };
            MainPrint.MsgPrintFinish += finished;
            // The thread has to be ready before print runs. EndPrint and the unsubscribe sit in
            // finally so that a failed wait does not leave the thread running or handlers piling
            // up across tests.
            MainPrint.ReadyPrint();
            try
            {
                print();
                return PrintEngineTests.WaitForPdf(before, mark);
            }
            finally
            {
                MainPrint.EndPrint();
                MainPrint.MsgPrintFinish -= finished;
            }
        }

        // A specimen with its patient and one BC-2800Vet result set (WBC, HGB) with an R1 WBC flag.
        static void SaveReport(string id, DateTime time, string patient, string wbc)
        {
            Assert.True(SaveSpecimen(id, time.Date, F("PatientID", DbType.String, patient), F("PatientName", DbType.String, "Rex"),
                F("OwnerName", DbType.String, "Miller"), F("Species", DbType.String, "Dog"), F("DeliverOffice", DbType.String, "Surgery")));
            // 256 Int32 bins of 4 bytes each, forming a triangle: bin 0 is 0, bins 127 and 128 are
            // 127, and bin 255 is 0 again.
            byte[] hist = new byte[256 * 4];
            for (int i = 0; i < 256; i++)
                BitConverter.GetBytes(i < 128 ? i : 255 - i).CopyTo(hist, i * 4);
            // The specimen row carries no time (time.Date), while the result set keeps the full
            // time; results and the flag are received 5 seconds after inspection.
            Assert.Equal(1, SaveResult(id, time, "BC-2800Vet", F("WBCHistogram", DbType.Binary, hist), F("WbcTotal", DbType.Int32, 3)));
            IDataManager results = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblTestResult);
            foreach (var r in new[] { new[] { "WBC", wbc, "10^9/L" }, new[] { "HGB", "131", "g/L" } })
                Assert.Equal(1, results.SyncInsert(null, new List<FieldValue> {
                    F("SpecimenID", DbType.String, id), F("ClassCode", DbType.Int32, 0), F("ItemCode", DbType.String, r[0]),
                    F("strValue", DbType.String, r[1]), F("Value", DbType.Double, double.Parse(r[1])), F("Unit", DbType.String, r[2]),
                    F("Low", DbType.Double, 5.0), F("High", DbType.Double, 17.0),
                    F("InspectTime", DbType.DateTime, time), F("ReceiveTime", DbType.DateTime, time.AddSeconds(5)) }));
            Assert.Equal(1, DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblResultAbnormalFlag).SyncInsert(null, new List<FieldValue> {
                F("SpecimenID", DbType.String, id), F("InspectTime", DbType.DateTime, time), F("ReceiveTime", DbType.DateTime, time.AddSeconds(5)),
                F("AbnormalKind", DbType.String, "WBC"), F("AbnormalText", DbType.String, "R1") }));
        }

        // Report a (WBC 23.4) on the first day and b (WBC 7.5) on the second, both of patient P-a.
        static void SaveTwoReports(string a, string b, DateTime first, DateTime second)
        {
            // Both reports are saved under patient P-a, at 09:00 on the first day and 10:00 on the
            // second.
            SaveReport(a, first.AddHours(9), "P-" + a, "23.4");
            SaveReport(b, second.AddHours(10), "P-" + a, "7.5");
        }

        [Fact]
        public void ReportQueryShowsTheChosenReportsResultsAndFlags()
        {
            DateTime day = Day();
            string a = NewId(), b = NewId();
            SaveTwoReports(a, b, day, day);
            // Only audited reports print (ReportMustBeCheck).
            DataAccess.ExecuteNonQuery(CommandType.Text, "UPDATE tblReport SET IsAudited = 1, Auditor = 'admin' WHERE SpecimenID = @id",
                DataAccess.CreateParameter("@id", DbType.String, a));
            using (ReportQueryForm form = new ReportQueryForm())
            {
                form.Show();
                SetDates(form, day, day);
                Click(form, "btnQuery_Click");
                DataGridView list = Get<DataGridView>(form, "dataGridViewList");
                // Compared after sorting, because the grid's row order is not asserted.
                Assert.Equal(new[] { a, b }.OrderBy(s => s), Column(list, "SpecimenID").OrderBy(s => s));

                int row = Array.IndexOf(Column(list, "SpecimenID"), a);
                list.ClearSelection();
                // The row is selected before the CellClick handler is invoked, matching the state
                // a real click would leave, and the grid is passed as the sender.
                list.Rows[row].Selected = true;
                form.GetType().GetMethod("dataGridViewList_CellClick", Any).Invoke(form, new object[] { list, new DataGridViewCellEventArgs(0, row) });
                DataGridView results = Get<DataGridView>(form, "dgvInspectResult");
                Assert.Equal(new[] { "WBC", "HGB" }, Column(results, "ItemShortName"));
                Assert.Equal(new[] { "23.4", "131" }, Column(results, "Result"));
                // "H" because 23.4 exceeds the High of 17.0 saved with the result.
                Assert.Equal("H", Column(results, "Hint")[0]);
                Assert.Equal("R1", Get<Control>(form, "txtWbcFlag").Text.Trim());
                // The mark "23.4" picks the PDF of report a among any new files.
                Assert.Contains("White Blood Cell count", Printed("23.4", () => Click(form, "btnPrint_Click")));
            }
        }

        // Each statistic over two days: one row per office / day, then the totals.
        [Fact]
        public void StatisticsGiveTheirSubtotalsAndTotalsAndPrint()
        {
            DateTime day = Day();
            SaveReport(NewId(), day.AddHours(9), "P1", "23.4");
            SaveReport(NewId(), day.AddDays(1).AddHours(10), "P2", "7.5");
            Func<Form, DataGridView> run = form =>
            {
                form.Show();
                SetDates(form, day, day.AddDays(1));
                Click(form, "btnStatistic_Click");
                return Get<DataGridView>(form, "dataGridViewList");
            };
            // Print or preview before any statistic builds an empty sheet.
            Func<Form, object> sheet = form => form.GetType().GetMethod("PreparePrintData", Any).Invoke(form, null);
            using (GeneralStatisticForm form = new GeneralStatisticForm())
            {
                form.Show();
                Assert.NotNull(sheet(form));
                DataGridView grid = run(form);
                // One row for the only office used (Surgery), then the total row.
                Assert.Equal(new[] { "Surgery", "Total" }, Column(grid, "StatisticItem"));
                Assert.Equal(new[] { "38", "38" }, Column(grid, "Num"));
            }
            using (IncomeByDateForm form = new IncomeByDateForm())
            {
                DataGridView grid = run(form);
                // Only the first two rows are dates; the rows after them are totals.
                Assert.Equal(new[] { day.ToShortDateString(), day.AddDays(1).ToShortDateString() }, grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => ((DateTime)r.Cells["Date"].Value).ToShortDateString()));
                Assert.Equal(new[] { "1", "1", "2", "0.00" }, Column(grid, "WBC"));
                Assert.Equal(new[] { "19", "19", "38", "" }, Column(grid, "TotalNumOfDay"));
            }
            using (WorkLoadForm form = new WorkLoadForm())
            {
                form.Show();
                Assert.NotNull(sheet(form));
                DataGridView grid = run(form);
                // Blank office cells are dropped before comparing.
                Assert.Equal(new[] { "Surgery", "Total" }, Column(grid, "Office").Where(o => o != "").ToArray());
                Assert.Equal("38", Column(grid, "TotalNumOfDay").Last());
                string text = Printed("Surgery", () => Click(form, "btnPrint_Click"));
                Assert.Contains("38", text);
            }
        }

        // One patient's results on two days, one column per report, and its CSV export.
        [Fact]
        public void PatientHistoryShowsEachItemOverTimeAndExportsIt()
        {
            DateTime day = Day();
            string a = NewId(), b = NewId();
            // Both reports belong to patient P-a, on consecutive days.
            SaveTwoReports(a, b, day, day.AddDays(1));
            using (PatientHistoryForm form = new PatientHistoryForm())
            {
                form.Show();
                SetDates(form, day, day.AddDays(1));
                Get<TextBox>(form, "txtPatientID").Text = "P-" + a;
                Click(form, "btnQuery_Click");
                DataGridView grid = Get<DataGridView>(form, "dataGridViewList");
                Assert.Equal(new[] { "WBC", "HGB" }, Column(grid, "ItemShortName"));
                // Cells from index 2 onward are one column per report, holding value and unit, in
                // date order.
                Assert.Equal(new[] { "23.4 10^9/L", "7.5 10^9/L" }, grid.Rows[0].Cells.Cast<DataGridViewCell>().Skip(2).Select(c => c.Value));

                string csv = Path.Combine(Path.GetTempPath(), NewId() + ".csv");
                // SaveAs answers the save dialog with the temporary path, so the export writes
                // there without a user.
                MessageBoxes.SaveAs(csv, () => Click(form, "btnExport_Click"));
                string[] lines = File.ReadAllLines(csv);
                File.Delete(csv);
                // A header line plus one line for each item (WBC and HGB).
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("\"White Blood Cell count\",\"WBC\",\"23.4 10^9/L\",\"7.5 10^9/L\"", lines[1]);
            }
        }

        // Audit, cancel audit, CSV export and delete of one day's reports, each as the batch
        // commands run it: the command, then the list queried again.
        [Fact]
        public void BatchProcessAuditsPrintsCancelsExportsAndDeletesTheDaysReports()
        {
            DateTime day = Day();
            string a = NewId(), b = NewId();
            SaveTwoReports(a, b, day, day);
            ((LISConfig)app.GetField("config", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).sysSetCfg.DoubleAuditChecked = false;
            using (BatchProcessDialog form = new BatchProcessDialog())
            {
                form.Show();
                Get<DateTimePicker>(form, "dtp_Date").Value = day;
                DataGridView grid = Get<DataGridView>(form, "dgv_SampleList");

                Label done = Get<Label>(form, "lbl_RealNumR");
                ComboBox status = Get<ComboBox>(form, "cbo_AuditStatus");
                Func<bool[]> audited = () => new[] { a, b }.Select(id => (bool)Reports(id).Rows[0]["IsAudited"]).ToArray();
                Action<int, int> list = (auditStatus, rows) =>
                {
                    // Index 1 lists both reports while they are unaudited and index 0 lists them
                    // once audited, as the steps below expect.
                    status.SelectedIndex = auditStatus;
                    Click(form, "btn_Query_Click");
                    // The query fills the grid without blocking this call, so the test pumps
                    // messages until the expected row count appears.
                    WaitFor(() => grid.Rows.Count == rows);
                };

                list(1, 2);
                Assert.Equal(MessageBoxes.Str("InspectForm.NotDoubleConfirmInAudit.Message"), MessageBoxes.Dismiss(() => Click(form, "btn_Audit_Click")));
                Assert.Equal(new[] { true, true }, audited());
                // The label shows the count the last command processed: 2 here, 0 after the
                // refused delete.
                Assert.Equal("2", done.Text);
                list(0, 2);
                Assert.Equal(new[] { "admin", "admin" }, Column(grid, "Auditor"));
                Assert.Contains("White Blood Cell count", Printed("23.4", () => Click(form, "btn_Print_Click")));
                // Audited reports are not deleted, and stay in the list.
                MessageBoxes.Dismiss(() => Click(form, "btn_Delete_Click"), DialogResult.Yes);
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("0", done.Text);

                // No dialog is dismissed here, so cancelling the audit runs without asking.
                Click(form, "btn_CancelAudit_Click");
                Assert.Equal(new[] { false, false }, audited());

                list(1, 2);
                string csv = Path.Combine(Path.GetTempPath(), NewId() + ".csv");
                MessageBoxes.SaveAs(csv, () => Click(form, "btn_Export_Click"));
                string[] lines = File.ReadAllLines(csv);
                File.Delete(csv);
                Assert.Equal(3, lines.Length);
                Assert.Contains(a, lines[1] + lines[2]);
                Assert.Contains("23.4", lines[1] + lines[2]);
                // No yes/no columns, and the inspection date as a date.
                Assert.DoesNotContain(grid.Columns["IsAudited"].HeaderText, lines[0].Split(','));
                // The inspection date is written as a quoted short date, so the time of day is
                // absent.
                Assert.Contains("\"" + day.ToString("d") + "\",", lines[1]);

                // A's box unticked by a click, its edit not yet committed: only b is deleted.
                int row = Array.IndexOf(Column(grid, "SpecimenID"), a);
                // The centre of a's Checked cell; the mouse down, up and click sequence toggles
                // the box as a real click would.
                Rectangle box = grid.GetCellDisplayRectangle(grid.Columns["Checked"].Index, row, false);
                foreach (string mouse in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(DataGridView).GetMethod(mouse, Any).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0) });
                MessageBoxes.Dismiss(() => Click(form, "btn_Delete_Click"), DialogResult.Yes);
                // b was deleted and the list queried again, leaving only a.
                Assert.Equal(new[] { a }, Column(grid, "SpecimenID"));
                Assert.Single(Reports(a).Rows);
                Assert.Empty(Reports(b).Rows);
            }
        }
    }
}
