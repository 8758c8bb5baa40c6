/*
 * Drives the LIS quality-control forms against the database: each test saves a QC file's targets,
 * out-of-control note and runs through the DAL managers, then works a form through its private
 * handlers and fields by reflection and checks its grid, its drawn images, the rows it saved or
 * the text of the sheet it printed. Modal choosers and message boxes are answered from a Windows
 * Forms timer while the blocking call runs on the test thread. Each saved file gets a random
 * instrument name, recorded per test instance, and Dispose deletes that instrument's rows
 * afterwards.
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
using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.QC.UI;
using LIS.Tests.LIS;
using LIS.Tests.PrintEngine;
using Quavito.DAL;
using Xunit;
using static LIS.Tests.DAL.Db;

namespace LIS.Tests.QC
{
    // QC files saved as AlleNia saves them (tblQcc targets, the tblQcOutofControl row, tblQcResult runs
    // through the same DAL managers), each on its own instrument name and month.
    [Collection("LIS dialogs")]
    public class QcTests : IDisposable
    {
        /// <summary>
        /// Static, so shared by every test instance; the lock in SaveQcFile guards it because
        /// Random is not thread-safe.
        /// </summary>
        static readonly Random random = new Random();
        /// <summary>
        /// Every instrument name SaveQcFile made in this test, for Dispose to delete by.
        /// </summary>
        readonly List<string> instruments = new List<string>();

        // The QC files a test saved leave the database with it.
        public void Dispose()
        {
            // Deletes from the same three tables SaveQcFile inserts into, matched by instrument
            // only, so every file, lot and run of that instrument goes.
            foreach (string instrument in instruments)
                foreach (ComplexDataEnum table in new[] { ComplexDataEnum.TblQcc, ComplexDataEnum.TblQcEntityMgr, ComplexDataEnum.TblQcOutlierMgr })
                    DataManagerFactroy.CreateDataManager(table).SyncDelete(null, "Instrument=@I", P("@I", DbType.String, instrument));
        }

        /// <summary>
        /// Each argument is one run: element 0 is the WBC value and element 1 the HGB value. With
        /// no arguments the file has targets and a note but no runs.
        /// </summary>
        QcFileChoosedEventArgs SaveQcFile(params double[][] runs)
        {
            // Names in digits: the printed sheet is read back with pdftotext, which joins "ff" or "fi".
            QcFileChoosedEventArgs file = new QcFileChoosedEventArgs { FileNo = "7", QcLevel = "Low" };
            // Drawn under the lock so that instances created concurrently do not use the shared
            // Random at the same time.
            lock (random)
            {
                // Eight random digits give a name that no other test or earlier run is likely to
                // share, so the form's lists hold this file alone under it.
                file.Instrument = "Q" + random.Next(10000000, 99999999);
                file.LotNo = "L" + random.Next(10000000, 99999999);
                // Year 2100 to 2999, first day of the month, 08:00; runs fall on the following
                // days, so a few runs stay inside the ExpDate month that Monthly selects.
                file.ExpDate = new DateTime(2100 + random.Next(900), 1 + random.Next(12), 1, 8, 0, 0);
            }
            instruments.Add(file.Instrument);
            // FileNo, LotNo and Instrument identify the file; the same three fields start every
            // row below, and Runs queries on them.
            var key = new[] { F("FileNo", DbType.String, file.FileNo), F("LotNo", DbType.String, file.LotNo), F("Instrument", DbType.String, file.Instrument) };
            // The file starts with an empty out-of-control note, which the graph's save later
            // fills in.
            DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcOutlierMgr).SyncInsert(null, key.Concat(new[] { F("OutOfControl", DbType.String, "") }).ToList());
            // Targets for the two items, each given as mean and range. WBC 7.5 with range 0.8
            // accepts 6.7 to 8.3, and HGB 135 with range 7 accepts 128 to 142.
            foreach (var item in new[] { Tuple.Create("WBC", "10^9/L", 7.5, 0.8), Tuple.Create("HGB", "g/L", 135.0, 7.0) })
            {
                DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcc).SyncInsert(null, key.Concat(new[] {
                    F("Name", DbType.String, item.Item1), F("Unit", DbType.String, item.Item2), F("Mean", DbType.Double, item.Item3),
                    F("Range", DbType.Double, item.Item4), F("ClassCode", DbType.Int32, 0), F("QcLevel", DbType.String, file.QcLevel),
                    F("ExpDate", DbType.DateTime, file.ExpDate), F("InstrumentModel", DbType.String, "BC-2800Vet") }).ToList());
            }
            // Run i is stamped ExpDate plus i days as both QcDate and ReceiveTime; the inserted
            // run in the list test uses day 5, so it cannot collide with these.
            for (int i = 0; i < runs.Length; i++)
            {
                DateTime time = file.ExpDate.AddDays(i);
                // One row per item per run: n 0 writes WBC and n 1 writes HGB.
                for (int n = 0; n < 2; n++)
                    DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcEntityMgr).SyncInsert(null, key.Concat(new[] {
                        F("ItemCode", DbType.String, n == 0 ? "WBC" : "HGB"), F("ItemName", DbType.String, n == 0 ? "WBC" : "HGB"),
                        F("Value", DbType.Double, runs[i][n]), F("QcDate", DbType.DateTime, time), F("ReceiveTime", DbType.DateTime, time) }).ToList());
            }
            return file;
        }

        /// <summary>
        /// Reads the file's saved runs back through the QCR manager, one row per item value,
        /// filtered by instrument, file number and lot.
        /// </summary>
        static DataTable Runs(QcFileChoosedEventArgs file) =>
            DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCR).SynQuery("Instrument=@I and FileNo=@F and LotNo=@L",
                P("@I", DbType.String, file.Instrument), P("@F", DbType.String, file.FileNo), P("@L", DbType.String, file.LotNo));

        /// <summary>
        /// Finds only non-public instance methods declared on the form's runtime type; a missing
        /// name makes GetMethod return null, so the Invoke throws and the test fails.
        /// </summary>
        static object Call(object form, string method, params object[] args) =>
            form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

        static T Get<T>(object form, string field) =>
            (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Samples every second pixel in both directions and returns true at the first one with
        /// brightness below 0.5; an all-white image gives false.
        /// </summary>
        static bool Inked(Image image)
        {
            Bitmap bmp = new Bitmap(image);
            for (int x = 0; x < bmp.Width; x += 2)
                for (int y = 0; y < bmp.Height; y += 2)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
                        return true;
            return false;
        }

        // The QC file chosen as the user does: the form's button opens the chooser, where the file's
        // instrument and row are picked and OK taken.
        static void ChooseFile(Form form, QcFileChoosedEventArgs file)
        {
            // The chooser is opened and answered by calling the handlers directly with a null
            // sender. Row 0 is enough because the chosen instrument name holds only this file.
            AnswerDialog<QcFileChooserDialog>(() => Call(form, "btnChoose_Click", null, EventArgs.Empty), dlg =>
            {
                Get<ComboBox>(dlg, "comboInstrument").SelectedValue = file.Instrument;
                Call(dlg, "comboInstrument_SelectionChangeCommitted", null, EventArgs.Empty);
                Get<DataGridView>(dlg, "dataGridViewList").Rows[0].Selected = true;
                Call(dlg, "btnChoose_Click", null, EventArgs.Empty);
            });
        }

        // Runs an action that opens a modal form of the given type, closes it with OK once it is up after
        // letting set prepare it.
        static void AnswerDialog<T>(Action action, Action<T> set) where T : Form
        {
            using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                closer.Tick += (s, e) =>
                {
                    // The Visible check waits until ShowDialog has shown the form. Ticks are
                    // served by the modal loop's message pump on this thread.
                    T open = Application.OpenForms.OfType<T>().FirstOrDefault();
                    if (open != null && open.Visible)
                    {
                        set(open);
                        // Setting DialogResult on a modal form closes it, which lets the blocked
                        // action return; the timer then stops when the using block disposes it.
                        open.DialogResult = DialogResult.OK;
                    }
                };
                closer.Start();
                action();
            }
        }

        [Fact]
        public void QcListShowsRunsAgainstTargetsAndSavesAnEnteredRun()
        {
            // Two runs: run 1 is WBC 7.6 and HGB 150, run 2 is WBC 6.0 and HGB 134.
            QcFileChoosedEventArgs file = SaveQcFile(new[] { 7.6, 150.0 }, new[] { 6.0, 134.0 });
            using (QcInputForm form = new QcInputForm())
            {
                form.Show();
                ChooseFile(form, file);
                DataGridView grid = Get<DataGridView>(form, "dgvQc");
                Assert.Equal(new[] { "WBC", "HGB" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
                // Four leading columns (column 2 holds the mean) and one column per run, so the
                // two runs sit in columns 4 and 5.
                Assert.Equal(6, grid.Columns.Count);
                // WBC 7.6 within 7.5 +- 0.8; HGB 150 above 135 + 7; WBC 6.0 below 7.5 - 0.8.
                Assert.Equal(QcValueStyle.Normal, ((QCValue)grid.Rows[0].Cells[4].Value).StyleRange);
                Assert.Equal(QcValueStyle.High, ((QCValue)grid.Rows[1].Cells[4].Value).StyleRange);
                Assert.Equal(QcValueStyle.Low, ((QCValue)grid.Rows[0].Cells[5].Value).StyleRange);

                // A run inserted by hand at a chosen time, its WBC value typed into the grid, then saved.
                DateTime time = file.ExpDate.AddDays(5);
                // Inserting a run adds column 6 for it, at the time set in the dialog's picker.
                AnswerDialog<QcInsertForm>(() => Call(form, "btnInsert_Click", null, EventArgs.Empty),
                    dlg => Get<DateTimePicker>(dlg, "dateTimePicker").Value = time);
                Assert.Equal(7, grid.Columns.Count);
                DataGridViewCell cell = grid.Rows[0].Cells[6];
                grid.CurrentCell = cell;
                grid.BeginEdit(true);
                grid.EditingControl.Text = "8.9";
                grid.EndEdit();
                // 8.9 lies above 7.5 + 0.8 = 8.3, so the typed value is styled High at once,
                // before any save.
                Assert.Equal(QcValueStyle.High, ((QCValue)cell.Value).StyleRange);
                Call(form, "btnSave_Click", null, EventArgs.Empty);
                // Only WBC was typed for the inserted run, so exactly one stored row carries its
                // time.
                DataRow saved = Runs(file).Rows.Cast<DataRow>().Single(r => (DateTime)r["QcDate"] == time);
                Assert.Equal(8.9, (double)saved["Value"], 3);
                Assert.Equal("WBC", saved["ItemCode"]);

                // A deleted run leaves tblQcResult when saved.
                grid.CurrentCell = grid.Rows[0].Cells[4];
                // Column 4 is run 1, and the delete is confirmed with Yes.
                MessageBoxes.Dismiss(() => Call(form, "btnDelete_Click", null, EventArgs.Empty), DialogResult.Yes);
                Call(form, "btnSave_Click", null, EventArgs.Empty);
                // Four stored rows plus the typed one make five; the assertion expects both of run
                // 1's rows gone, leaving three.
                Assert.Equal(3, Runs(file).Rows.Count);
                form.Close();
            }
        }

        // The user's choice of instrument, month, file and lot (and item) in a QC graph; each list is
        // filled from the choice above it.
        static void ChooseInGraph(Form form, QcFileChoosedEventArgs file)
        {
            // Dismiss closes any message box that the list updates raise along the way.
            MessageBoxes.Dismiss(() =>
            {
                foreach (var step in new[] { Tuple.Create("Instrument", file.Instrument), Tuple.Create("QcMonth", ""),
                    Tuple.Create("FileNo", file.FileNo), Tuple.Create("LotNo", file.LotNo), Tuple.Create("Item", "WBC") })
                {
                    // Update methods are looked up by name, with the item list's method as
                    // UpdateItemCode; a step the form has no method for is skipped, so the same
                    // helper serves both graph forms.
                    MethodInfo update = form.GetType().GetMethod(step.Item1 == "Item" ? "UpdateItemCode" : "Update" + step.Item1, BindingFlags.NonPublic | BindingFlags.Instance);
                    if (update != null)
                    {
                        // Each list is refilled before its value is set, since its content depends
                        // on the choices above it. The item is only refreshed and never selected.
                        update.Invoke(form, null);
                        if (step.Item1 != "Item")
                            Get<ComboBox>(form, "combo" + step.Item1).SelectedValue = step.Item2;
                    }
                }
            });
        }

        [Fact]
        public void QcGraphDrawsStatisticsAndKeepsTheOutOfControlNote()
        {
            // Three runs inside both targets: WBC 7.4, 7.6, 7.5 and HGB 130, 136, 139.
            QcFileChoosedEventArgs file = SaveQcFile(new[] { 7.4, 130.0 }, new[] { 7.6, 136.0 }, new[] { 7.5, 139.0 });
            using (QcGraphForm form = new QcGraphForm())
            {
                form.Show();
                ChooseInGraph(form, file);
                Assert.Equal(file.LotNo, Get<ComboBox>(form, "comboLotNo").SelectedValue);
                // The level shown is the QcLevel that SaveQcFile stored with the targets.
                Assert.Equal("Low", Get<TextBox>(form, "txtLevel").Text);
                // Three runs within range: mean, SD and CV are written in the right strip.
                Assert.True(Inked(Get<PictureBox>(form, "picBoxBottomRight").Image));

                Get<RichTextBox>(form, "richTxtOutofControl").Text = "HGB drift, new lot opened";
                Call(form, "btnSave_Click", null, EventArgs.Empty);
                // GetQcOutliner reads the note back after the save, so the text has gone through
                // the out-of-control row.
                Assert.Equal("HGB drift, new lot opened", Call(form, "GetQcOutliner"));
                // The sheet is found by the instrument name, then checked for the lot number as
                // well.
                Assert.Contains(file.LotNo, PrintSheet(form, file.Instrument));
                form.Close();
            }
            using (SingleParamQcGraphForm single = new SingleParamQcGraphForm())
            {
                single.Show();
                ChooseInGraph(single, file);
                // Its note is read from tblQcOutofControl as the multi-parameter graph saved it.
                Assert.Equal("HGB drift, new lot opened", Call(single, "GetQcOutliner"));
                // The single-parameter form draws its graph into picBody.
                Assert.True(Inked(Get<PictureBox>(single, "picBody").Image));
                single.Close();
            }
        }

        [Fact]
        public void QcParamFormEditsTheFileTargets()
        {
            QcFileChoosedEventArgs file = SaveQcFile(new[] { 7.6, 150.0 });
            using (QcParamForm form = new QcParamForm())
            {
                form.Show();
                ChooseFile(form, file);
                DataTable targets = Get<DataTable>(form, "qccData");
                // Row 1 is HGB, the second target inserted; the new range 148 plus or minus 5
                // accepts 143 to 153.
                targets.Rows[1]["Mean"] = 148.0;
                targets.Rows[1]["Range"] = 5.0;
                Call(form, "btnSave_Click", null, EventArgs.Empty);
                form.Close();
            }
            // The QC list now shows HGB 150 within 148 +- 5.
            using (QcInputForm list = new QcInputForm())
            {
                list.Show();
                ChooseFile(list, file);
                DataGridView grid = Get<DataGridView>(list, "dgvQc");
                // Read from a fresh list form, so the value comes from the saved targets and not
                // from the editing form's table.
                Assert.Equal(148.0, grid.Rows[1].Cells[2].Value);
                // 150 was High against 135 plus or minus 7 (up to 142) and is now Normal.
                Assert.Equal(QcValueStyle.Normal, ((QCValue)grid.Rows[1].Cells[4].Value).StyleRange);
                list.Close();
            }
        }

        /// <summary>
        /// Chooses by setting the controls directly, with no handlers called; the caller disposes
        /// the returned form.
        /// </summary>
        static SingleParamQcMonthlyGraphFormForm Monthly(QcFileChoosedEventArgs file)
        {
            var form = new SingleParamQcMonthlyGraphFormForm();
            form.Show();
            Get<ComboBox>(form, "comboInstrument").SelectedValue = file.Instrument;
            // The ExpDate month, where SaveQcFile put the runs.
            Get<DateTimePicker>(form, "dtpMonth").Value = file.ExpDate;
            Get<ComboBox>(form, "comboItem").SelectedValue = "WBC";
            Get<ComboBox>(form, "comboLevel").SelectedIndex = 0;
            return form;
        }

        // A QC sheet through the LIS print thread on its report type's template; the LIS names its files
        // from StartupPath, here the test host's folder, so they are pointed at bin/.
        static string PrintSheet(Form form, string mark)
        {
            // Points the LIS's file paths at bin/ and rereads the print ID and template settings
            // before printing.
            string bin = Environment.CurrentDirectory;
            MainPrint.TemplatePath = Path.Combine(bin, "PrintTemplate", "English");
            MainPrint.ConfigPath = Path.Combine(bin, "Config");
            PrintEngineTests.SetStatic(typeof(PrintIDInfo), "idConfigFile", Path.Combine(bin, "Config", "Print", "PrintIDInfo.xml"));
            PrintEngineTests.SetStatic(typeof(PrintSetInfo), "tplConfigFile", Path.Combine(bin, "Config", "Print", "TemplateConfig.xml"));
            PrintEngineTests.SetStatic(typeof(PrintSetInfo), "printerInfoFile", Path.Combine(bin, "Config", "PrintInfo.ini"));
            PrintIDInfo.InitID();
            PrintSetInfo.InitPrintTemplateInfo();
            // PDFs already in the spool are excluded, so only a file written by this job can match
            // the mark.
            string[] before = Directory.GetFiles("/var/spool/cups-pdf/ANONYMOUS", "*.pdf");
            // Starts the print thread; EndPrint in finally stops it even when no PDF arrives and
            // WaitForPdf throws.
            MainPrint.ReadyPrint();
            try
            {
                // Dismiss returns the text of any message box it closed; null means the print
                // raised none.
                Assert.Null(MessageBoxes.Dismiss(() => Call(form, "btnPrint_Click", null, EventArgs.Empty)));
                return PrintEngineTests.WaitForPdf(before, mark);
            }
            finally
            {
                MainPrint.EndPrint();
            }
        }

        [Fact]
        public void MonthlyGraphDrawsAndPrintsItsSheet()
        {
            QcFileChoosedEventArgs file = SaveQcFile(new[] { 7.4, 130.0 }, new[] { 7.6, 136.0 }, new[] { 7.5, 139.0 });
            using (SingleParamQcMonthlyGraphFormForm form = Monthly(file))
            {
                Call(form, "btnDraw_Click", null, EventArgs.Empty);
                Assert.True(Inked(Get<PictureBox>(form, "picGraph").Image));

                string text = PrintSheet(form, file.Instrument);
                Assert.Contains(file.LotNo, text);
                Assert.Contains("WBC", text);
                form.Close();
            }
        }

        [Fact]
        public void MonthlyGraphWithoutRunsSaysSo()
        {
            // A file with targets but no runs, so the month has nothing to draw.
            QcFileChoosedEventArgs file = SaveQcFile();
            using (SingleParamQcMonthlyGraphFormForm form = Monthly(file))
            {
                Assert.Equal(MessageBoxes.Str("QcGraph.LackofData.Message"),
                    MessageBoxes.Dismiss(() => Call(form, "btnDraw_Click", null, EventArgs.Empty)));
                Assert.Null(Get<PictureBox>(form, "picGraph").Image);
                form.Close();
            }
        }
        // The graphs open the item order for the file's class: WorkList (0) lists the 3-part items,
        // OtherTest (1) the 5-part ones.
        // Runs split where the lot or file changes: a one-point run takes the stored target, the run
        // after it its own mean and SD, without the value at or above 65535 (double.MaxValue).
        [Fact]
        public void QcRunsTakeTheirOwnMeanAndShortRunsTheTarget()
        {
            // Each row gives date, value, target mean 11, range 2, a split flag that is true at
            // indexes 4 and 5, and true.
            QcGraphData data = new QcGraphData();
            double[] values = { 10, 12, 11, 13, 20, 30, 31, 29, double.MaxValue };
            for (int i = 0; i < values.Length; i++)
                Get<DataTable>(data, "qcrDataView").Rows.Add(DateTime.Today.AddDays(i), values[i], 11.0, 2.0, i == 4 || i == 5, true);
            Call(data, "CreateQcrPoints");
            DataTable points = Get<DataTable>(data, "qcrPoints");
            // Index 4 is a run of one point, so it keeps the stored mean 11 and its SD is marked
            // not valid.
            Assert.Equal((false, 11.0, 1.0), ((bool)points.Rows[4]["IsSdValid"], (double)points.Rows[4]["CalcMean"], (double)points.Rows[4]["SD"]));
            // The run from index 5 holds 30, 31, 29 and the excluded maximum: mean 30, and sample
            // SD sqrt((0 + 1 + 1) / 2) = 1.
            Assert.Equal((true, 30.0, 1.0), ((bool)points.Rows[5]["IsSdValid"], (double)points.Rows[5]["CalcMean"], (double)points.Rows[5]["SD"]));
        }

        [Fact]
        public void ItemOrderListsTheItemsOfTheFileClass()
        {
            // Each class should show its own item and lack the other one's: WorkList has Mid# but
            // not Neu#, OtherTest the reverse.
            foreach (var c in new[] { Tuple.Create(ClassCode.WorkList, "Mid#", "Neu#"), Tuple.Create(ClassCode.OtherTest, "Neu#", "Mid#") })
                using (var form = new LabInfoSystem.UI.QC.QcItemsOrderForm(c.Item1))
                {
                    form.Show();
                    var items = Get<DataTable>(form, "dtInUseItems").Rows.Cast<DataRow>().Select(r => r["ItemCode"].ToString()).ToList();
                    Assert.Contains(c.Item2, items);
                    Assert.DoesNotContain(c.Item3, items);
                    form.Close();
                }

            // A save on closing that fails (the last item's row is gone meanwhile) says so, and the form stays open.
            object gone = null, order = null;
            try
            {
                using (var form = new LabInfoSystem.UI.QC.QcItemsOrderForm(ClassCode.WorkList))
                {
                    form.Show();
                    DataGridView inUse = Get<DataGridView>(form, "dgv_QcItems_InUse");
                    inUse.ClearSelection();
                    // The last in-use item is selected, and its ID and stored order are kept so
                    // that finally can restore it.
                    inUse.Rows[inUse.Rows.Count - 1].Selected = true;
                    gone = inUse.Rows[inUse.Rows.Count - 1].Cells["ItemIDEx"].Value;
                    order = DataAccess.ExecuteScalar(CommandType.Text, "SELECT QcOrder FROM tblQcItemsOrder WHERE ClassCode=0 AND ItemID=@i", P("@i", DbType.Int32, gone));
                    Call(form, "btn_Remove_Click", null, EventArgs.Empty);
                    // Deleting the row behind the form's back after the removal makes the save on
                    // closing fail.
                    DataAccess.ExecuteNonQuery(CommandType.Text, "DELETE FROM tblQcItemsOrder WHERE ClassCode=0 AND ItemID=@i", P("@i", DbType.Int32, gone));
                    // Yes answers the save question on closing; the dismissed result is expected
                    // to be SaveFailed.
                    Assert.Equal(LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.SaveFailed, MessageBoxes.Dismiss(form.Close, DialogResult.Yes));
                    Assert.True(form.Visible);
                }
            }
            finally
            {
                // The row is put back only when its order was read, with the same order and
                // IsSelected 1, so later tests see the item list as before.
                if (order != null)
                    DataAccess.ExecuteNonQuery(CommandType.Text, "DELETE FROM tblQcItemsOrder WHERE ClassCode=0 AND ItemID=@i; INSERT INTO tblQcItemsOrder (ClassCode, ItemID, QcOrder, IsSelected) VALUES (0, @i, @o, 1)",
                        P("@i", DbType.Int32, gone), P("@o", DbType.Int32, order));
            }
        }
    }
}
