using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PeldeRia;
using Quavito.DbOperation;
using Xunit;

namespace LIS.Tests.PeldeRia
{
    // The PeldeRia jobs as a user runs them: MainForm's buttons, with the message boxes answered. They run against a
    // SQL Server stand-in of their own, since restore, KILL, SINGLE_USER and ClearTable would upset the other tests'
    // shared database.
    public sealed class PrivateServer : IDisposable
    {
        /// <summary>
        /// The folder above the test assembly's folder; CodeBase is a URI, so LocalPath turns it
        /// into a path.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(typeof(PrivateServer).Assembly.CodeBase).LocalPath), ".."));
        readonly Process process;
        readonly string data = Path.Combine(Path.GetTempPath(), "peldria-sql-" + Guid.NewGuid().ToString("N"));
        public readonly string ConnString;

        public PrivateServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string dll = Path.Combine(Root, "stubs/SqlServer/bin/Release/net10.0/SqlServerStandIn.dll");
            string script = Path.Combine(Root, "bin/Data/QuavitoLis.sql");
            process = new Process
            {
                StartInfo = new ProcessStartInfo("dotnet", $"\"{dll}\" --port {port} --data \"{data}\" --init \"QuavitoLis={script}\"")
                    { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }
            };
            var listening = new ManualResetEvent(false);
            var log = new StringBuilder();
            // Every output line goes into the log. A null line means the stream has closed, so the
            // wait below ends at once when the process dies, and HasExited turns that into the
            // error.
            DataReceivedEventHandler read = (s, e) =>
            {
                lock (log) log.AppendLine(e.Data);
                if (e.Data == null || e.Data.Contains("listening on")) listening.Set();
            };
            process.OutputDataReceived += read;
            process.ErrorDataReceived += read;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // The tests' own connections are unpooled, while Open gives PeldeRia a pooled version
            // of this string.
            ConnString = $"Data Source=127.0.0.1,{port};Initial Catalog=QuavitoLis;User ID=QuavitoLisUser;Password=QuavitoLis;Pooling=false";
            if (!listening.WaitOne(TimeSpan.FromMinutes(1)) || process.HasExited)
                throw new InvalidOperationException("the SQL Server stand-in did not start: " + log);
        }

        public object Scalar(string sql, params object[] values)
        {
            using (var conn = new SqlConnection(ConnString))
            using (var cmd = new SqlCommand(sql, conn))
            {
                // Values are bound by position as @p0, @p1 and so on; AddResult, for example,
                // binds inspectTime once and uses it for both times.
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void AddResult(string id, DateTime inspectTime) =>
            Scalar("INSERT INTO tblPicResult (SpecimenID, InspectTime, ReceiveTime) VALUES (@p0, @p1, @p1)", id, inspectTime);

        /// <summary>
        /// Only a name in the data folder; no file is created, so an unused name stands for a
        /// missing backup.
        /// </summary>
        public string NewBak() => Path.Combine(data, Guid.NewGuid().ToString("N") + ".bak");

        // Straight into the stand-in's SQLite file of QuavitoLis, for what T-SQL cannot do.
        public void Sqlite(string sql)
        {
            using (var conn = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + Path.Combine(data, "QuavitoLis.db") + ";Journal Mode=WAL"))
            using (var cmd = new Mono.Data.Sqlite.SqliteCommand(sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        public int Results(string id) => Convert.ToInt32(Scalar("SELECT COUNT(*) FROM tblPicResult WHERE SpecimenID = @p0", id));

        public void Dispose()
        {
            // The wait makes sure the process has exited before its data folder is deleted.
            process.Kill();
            process.WaitForExit();
            Directory.Delete(data, true);
        }
    }

    // Answers the message boxes PeldeRia shows (Mono's MessageBox.MessageBoxForm whose text begins with one of its
    // strings; other tests' boxes are left alone): OK, or the answer given where it asks Yes or No. Keeps the texts.
    sealed class MessageBoxes : IDisposable
    {
        /// <summary>
        /// The private nested MessageBoxForm type of MessageBox, compared exactly with each open
        /// form's type.
        /// </summary>
        static readonly Type BoxType = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
        /// <summary>
        /// Resource values whose keys end in Message, Failed, Hint, Warning or FindDBError followed
        /// by ".Text", leaving out caption keys. A box counts as PeldeRia's when its text starts
        /// with one of them.
        /// </summary>
        static readonly string[] Strings = new System.Resources.ResourceReader("MultiLanguage/PeldeRia.resources").Cast<System.Collections.DictionaryEntry>()
            .Where(e => System.Text.RegularExpressions.Regex.IsMatch((string)e.Key, @"(Message|Failed|Hint|Warning|FindDBError)\.Text$") && !((string)e.Key).Contains("Caption"))
            .Select(e => (string)e.Value).ToArray();
        public readonly List<string> Texts = new List<string>();
        /// <summary>
        /// A box stays in OpenForms for several polls until it closes, and this set lets each one
        /// be recorded only once.
        /// </summary>
        readonly HashSet<Form> seen = new HashSet<Form>();
        /// <summary>
        /// Volatile, so the polling thread sees the stop that Dispose sets.
        /// </summary>
        volatile bool stopped;

        static T Field<T>(Form box, string name) => (T)BoxType.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);

        public MessageBoxes(DialogResult answer)
        {
            // The background thread polls the open forms every 200 ms until it is stopped.
            new Thread(() =>
            {
                for (; !stopped; Thread.Sleep(200))
                {
                Form[] forms;
                // OpenForms can change while another thread copies it. That round is then skipped,
                // and continue still runs the loop's 200 ms sleep.
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (Form box in forms)
                    if (box.GetType() == BoxType && box.IsHandleCreated && box.Visible)
                    {
                        string text = Field<string>(box, "msgbox_text");
                        if (!Strings.Any(text.StartsWith)) continue;
                        lock (Texts) if (seen.Add(box)) Texts.Add(text);
                        // A box with only OK is answered OK, and any other box gets the answer
                        // given to the constructor.
                        var result = Field<MessageBoxButtons>(box, "msgbox_buttons") == MessageBoxButtons.OK ? DialogResult.OK : answer;
                        // The answer is set on the box's own thread through BeginInvoke, and
                        // setting a modal form's DialogResult closes it.
                        box.BeginInvoke((Action)(() => box.DialogResult = result));
                    }
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The thread ends at its next check, and boxes shown after this are no longer answered.
        /// </summary>
        public void Dispose() => stopped = true;
    }

    // One thread for all the windows of these tests (Mono's X11 driver deadlocks when test threads each make their own).
    // It runs no message loop between jobs: an idle loop takes X events that other tests' windows wait for.
    static class Ui
    {
        /// <summary>
        /// The queue and its thread are made once, on first use of Ui.
        /// </summary>
        static readonly BlockingCollection<Action> jobs = Start();

        static BlockingCollection<Action> Start()
        {
            var queue = new BlockingCollection<Action>();
            // One background thread takes the jobs in order and runs them one at a time.
            new Thread(() => { foreach (Action job in queue.GetConsumingEnumerable()) job(); }) { IsBackground = true }.Start();
            return queue;
        }

        /// <summary>
        /// Queues the work and blocks the calling test until the work is done. It returns the
        /// result or rethrows the work's exception.
        /// </summary>
        public static T Run<T>(Func<T> work)
        {
            T result = default(T);
            Exception error = null;
            var done = new ManualResetEvent(false);
            jobs.Add(() =>
            {
                try { result = work(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            // After 30 seconds the test gets a TimeoutException.
            if (!done.WaitOne(TimeSpan.FromSeconds(30)))
                throw new TimeoutException("the PeldeRia window did not finish");
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }
    }

    // Run alone, after the other tests: their windows and message boxes then do not meet these.
    [CollectionDefinition("PeldeRia", DisableParallelization = true)]
    public class PeldeRiaCollection : ICollectionFixture<PrivateServer> { }

    /// <summary>
    /// The collection gives this class the shared PrivateServer through its constructor.
    /// </summary>
    [Collection("PeldeRia")]
    public class PeldeRiaTests
    {
        /// <summary>
        /// Reads the PeldeRia resources from ./MultiLanguage, the same strings the boxes show.
        /// </summary>
        static readonly System.Resources.ResourceManager Strings =
            System.Resources.ResourceManager.CreateFileBasedResourceManager("PeldeRia", "./MultiLanguage", null);
        readonly PrivateServer db;

        public PeldeRiaTests(PrivateServer db) => this.db = db;

        /// <summary>
        /// Reads an instance field by name, public or not.
        /// </summary>
        static T Get<T>(object o, string field) =>
            (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);

        /// <summary>
        /// Unlike the LIS tests, this passes the form itself as the sender.
        /// </summary>
        static void Click(Form form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

        MainForm Open()
        {
            var form = new MainForm();
            form.Show();
            // Pooled, as in PeldeRia.exe.config.
            Get<BackUpSetting>(form, "backSetting").BaseInfo.ConnString = db.ConnString.Replace(";Pooling=false", "");
            return form;
        }

        /// <summary>
        /// Starts the box answerer before the form opens, applies the set-up and clicks the
        /// handler. Disposing then stops the answerer and closes the form.
        /// </summary>
        List<string> Run(string handler, Action<MainForm> set, DialogResult answer = DialogResult.Yes) => Ui.Run(() =>
        {
            using (var boxes = new MessageBoxes(answer))
            using (var form = Open())
            {
                set(form);
                Click(form, handler);
                return boxes.Texts;
            }
        });

        [Fact]
        public void RestoreBringsBackTheBackedUpDataAndRunsTheUpdateScript()
        {
            string kept = "PK" + Guid.NewGuid().ToString("N").Substring(0, 8), later = "PL" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string bak = db.NewBak();
            db.AddResult(kept, new DateTime(2020, 3, 1, 9, 0, 0));
            // Version is reset to 0 so that the 1 after the restore shows the update script ran.
            db.Scalar("UPDATE tblVersion SET Version = 0");

            var texts = Run("btn_BackUp_Click", f => Get<TextBox>(f, "txt_BackupPath").Text = bak);
            Assert.Contains(Strings.GetString("BusyProcess.BackUpComplate.Message.Text"), texts);
            Assert.True(File.Exists(bak));

            // After the backup, kept is deleted and later added. A restore must bring kept back
            // and drop later.
            db.Scalar("DELETE FROM tblPicResult WHERE SpecimenID = @p0", kept);
            db.AddResult(later, new DateTime(2020, 3, 2, 9, 0, 0));
            texts = Run("btn_Restore_Click", f => Get<TextBox>(f, "txt_Manual").Text = bak);
            Assert.Contains(Strings.GetString("BusyProcess.RestoreComplate.Message.Text"), texts);
            Assert.Equal(1, db.Results(kept));
            Assert.Equal(0, db.Results(later));
            Assert.Equal(1, db.Scalar("SELECT Version FROM tblVersion"));

            // At once a new backup: the restore's KILL ended PeldeRia's own pooled connection.
            texts = Run("btn_BackUp_Click", f => Get<TextBox>(f, "txt_BackupPath").Text = db.NewBak());
            Assert.Contains(Strings.GetString("BusyProcess.BackUpComplate.Message.Text"), texts);
        }

        [Fact]
        public void RestoreFromAMissingFileShowsTheFailureAndKeepsTheDatabase()
        {
            string id = "PM" + Guid.NewGuid().ToString("N").Substring(0, 8);
            db.AddResult(id, new DateTime(2020, 3, 5, 9, 0, 0));

            // A fresh NewBak name was never written, so the restore has no file.
            var texts = Run("btn_Restore_Click", f => Get<TextBox>(f, "txt_Manual").Text = db.NewBak());
            // The failure box text only has to begin with the RestoreFailed string.
            Assert.Contains(texts, t => t.StartsWith(Strings.GetString("BusyProcess.RestoreFailed.Text")));
            Assert.Equal(1, db.Results(id));
        }

        [Theory]
        [InlineData(DialogResult.Yes, 0)]
        [InlineData(DialogResult.No, 1)]
        public void BackupWithDeleteDataClearsTheResultsOnlyWhenConfirmed(DialogResult answer, int left)
        {
            string id = "PD" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string bak = db.NewBak();
            db.AddResult(id, new DateTime(2020, 4, 1, 9, 0, 0));

            var texts = Run("btn_BackUp_Click", f =>
            {
                Get<TextBox>(f, "txt_BackupPath").Text = bak;
                Get<CheckBox>(f, "chk_IsDeleteData").Checked = true;
            }, answer);
            Assert.Contains(Strings.GetString("BusyProcess.ConfirmDeleteDataBase.Message.Text"), texts);
            Assert.True(File.Exists(bak));
            Assert.Equal(left, db.Results(id));
            Assert.Equal(left, Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM tblReport WHERE SpecimenID = @p0", id)));
        }

        [Fact]
        public void ScheduleSettingsAreSavedAndReadBack()
        {
            string folder = Path.Combine(Path.GetTempPath(), "peldria-auto-" + Guid.NewGuid().ToString("N"));
            try
            {
                Run("btn_OK_Click", f =>
                {
                    Get<TextBox>(f, "txt_AutoBackUpPath").Text = folder;
                    // Only the hour and minute of both times are compared after the save.
                    Get<DateTimePicker>(f, "dtp_BackUpTime").Value = new DateTime(2020, 1, 1, 3, 25, 0);
                    Get<DateTimePicker>(f, "dtp_CleanTime").Value = new DateTime(2020, 1, 1, 4, 40, 0);
                });
                // A fresh BackUpSetting filled by InitConfigInfo shows what the OK handler saved.
                var setting = new BackUpSetting();
                CommonFunction.InitConfigInfo(ref setting);
                Assert.Equal(folder, setting.LastAutoBackUpFilePath);
                Assert.Equal((3, 25), (setting.backUpDate.Hour, setting.backUpDate.Minute));
                Assert.Equal((4, 40), (setting.cleanUpTime.Hour, setting.cleanUpTime.Minute));
                Assert.NotNull(setting.BaseInfo.ConnString);
                // A form opened afterwards shows the saved path in its box.
                Assert.Equal(folder, Ui.Run(() => { using (var form = Open()) return Get<TextBox>(form, "txt_AutoBackUpPath").Text; }));
                Assert.True(Directory.Exists(folder));
            }
            finally
            {
                // The saved config file and the folder are removed whatever the outcome.
                File.Delete(CommonFunction.ConfigFileName);
                if (Directory.Exists(folder)) Directory.Delete(folder);
            }
        }

        [Fact]
        public void ManualCleanDeletesTheResultsOfTheChosenDaysOnly()
        {
            // Three IDs that share one suffix. before is 22:00 on the day before, inside is 23:00
            // on the day and after is 10:00 the day after.
            string before = "PB" + Guid.NewGuid().ToString("N").Substring(0, 8), inside = "PI" + before.Substring(2), after = "PA" + before.Substring(2);
            var day = new DateTime(2020, 5, 10);
            db.AddResult(before, day.AddHours(-2));
            db.AddResult(inside, day.AddHours(23));
            db.AddResult(after, day.AddDays(1).AddHours(10));

            var texts = Run("btn_ManualClean_Click", f =>
            {
                Get<DateTimePicker>(f, "dtpCleanStart").Value = day;
                Get<DateTimePicker>(f, "dtpCleanEnd").Value = day;
            });
            Assert.Contains(Strings.GetString("BusyProcess.ClearResultSuccess.Message.Text"), texts);
            // A range that starts and ends on the same day covers that whole day, up to 23:00, and
            // removes only inside.
            Assert.Equal(new[] { 1, 0, 1 }, new[] { db.Results(before), db.Results(inside), db.Results(after) });
        }

        [Fact]
        public void ManualCleanRefusesMoreThan180Days()
        {
            string id = "PR" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var day = new DateTime(2020, 7, 1);
            db.AddResult(id, day.AddDays(10));

            var texts = Run("btn_ManualClean_Click", f =>
            {
                Get<DateTimePicker>(f, "dtpCleanStart").Value = day;
                // An end 180 days after the start is refused with DateTimeWrong as the only box,
                // and the row ten days in stays.
                Get<DateTimePicker>(f, "dtpCleanEnd").Value = day.AddDays(180);
            });
            Assert.Equal(new[] { Strings.GetString("BusyProcess.DateTimeWrong.Message.Text") }, texts);
            Assert.Equal(1, db.Results(id));
        }

        // Runs the check or repair to its end; the result box's text and the boxes shown.
        static (string result, List<string> boxes) Check(MainForm form, string button)
        {
            // Yes answers any question box the check or repair asks.
            using (var boxes = new MessageBoxes(DialogResult.Yes))
            {
                Click(form, button);
                var check = Get<Button>(form, "btn_Check");
                // Runs while btn_Check stays disabled, which means the job has not ended. It pumps
                // messages for at most 300 rounds of 50 ms, about 15 seconds.
                for (int i = 0; i < 300 && !check.Enabled; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.True(check.Enabled);
                // One more pump, so the last output reaches txt_CheckResult before it is read.
                Application.DoEvents();
                return (Get<RichTextBox>(form, "txt_CheckResult").Text, boxes.Texts);
            }
        }

        [Theory]
        [InlineData("btn_Check_Click")]
        [InlineData("btn_Repair_Click")]
        public void CheckAndRepairShowTheCheckMessages(string button)
        {
            Ui.Run(() =>
            {
                using (var form = Open())
                {
                    var (result, boxes) = Check(form, button);
                    Assert.Contains("CHECKDB found 0 allocation errors and 0 consistency errors in database 'QuavitoLis'", result);
                    // The first and last index match, so the CHECKDB summary appears only once.
                    Assert.Equal(result.IndexOf("CHECKDB found"), result.LastIndexOf("CHECKDB found"));
                    // The rows of QuavitoLis's tables, though the check connects through master.
                    Assert.Contains("rows in 1 pages for object \"tblPicResult\"", result);
                    Assert.DoesNotContain(Strings.GetString("MainForm.FindDBError.Text"), boxes);
                }
                // Ui.Run needs a result, so 0 is returned.
                return 0;
            });
            // Back in MULTI_USER: another connection gets in.
            Assert.Equal(1, Convert.ToInt32(db.Scalar("SELECT 1")));
        }

        // An index that no longer matches its table's rows: the check that finds it shows the error box, the repair
        // does not, and a clean check after the table is gone shows none.
        [Fact]
        public void TheErrorBoxFollowsTheCheckThatFoundErrors()
        {
            // Creates a table indexed on a, then rewrites the index definition in sqlite_master to
            // name b. With writable_schema on, the stored index entries no longer match the rows.
            db.Sqlite("CREATE TABLE tblBroken (a int, b int); CREATE INDEX ixBroken ON tblBroken (a); INSERT INTO tblBroken VALUES (1, 2);" +
                "PRAGMA writable_schema = ON; UPDATE sqlite_master SET sql = 'CREATE INDEX ixBroken ON tblBroken (b)' WHERE name = 'ixBroken'");
            string error = Strings.GetString("MainForm.FindDBError.Text");
            Ui.Run(() =>
            {
                using (var form = Open())
                {
                    var (result, boxes) = Check(form, "btn_Check_Click");
                    Assert.Contains("missing from index ixBroken", result);
                    // The first check shows the error box exactly once.
                    Assert.Equal(new[] { error }, boxes.Where(text => text == error));
                    Assert.DoesNotContain(error, Check(form, "btn_Repair_Click").boxes);
                    // The table goes while the same form stays open, so the third check runs
                    // against a clean database.
                    db.Sqlite("DROP TABLE tblBroken");
                    (result, boxes) = Check(form, "btn_Check_Click");
                    Assert.Contains("0 consistency errors", result);
                    Assert.DoesNotContain(error, boxes);
                }
                return 0;
            });
        }
    }
}
