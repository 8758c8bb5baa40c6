/*
 * Tests the trial and registration rules against the real licence file. Each test writes
 * InstallDate, LastRunDate or code lines, then checks GetTrialDates and Isregisterd. The RegForm
 * tests invoke the form's private click handlers by reflection and read any message box through
 * MessageBoxes.Dismiss. The "LIS dialogs" collection keeps these tests from running in parallel
 * with the other classes that share it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using LabInfoSystem;
using JalleTec;
using Xunit;

namespace LIS.Tests.LIS
{
    // The licence file in the application folder: the installer or the first run starts the trial,
    // App.Main and its timer record each run, RegForm registers through ValidateAuthCode/Register.
    [Collection("LIS dialogs")]
    public class LicenceTests : IDisposable
    {
        readonly string file = LicenceCheckHelper.LicenceFile;
        readonly string saved;

        /// <summary>
        /// xUnit makes a new instance for each test, so the file is read before every test; null
        /// records that no file existed.
        /// </summary>
        public LicenceTests() => saved = File.Exists(file) ? File.ReadAllText(file) : null;

        public void Dispose()
        {
            // With no saved copy the file is deleted, which puts back the state of having no
            // licence file.
            if (saved == null) File.Delete(file);
            else File.WriteAllText(file, saved);
        }

        /// <summary>
        /// The date that lies the given number of days from now, in the format the file uses.
        /// Date(-1), for example, is this time yesterday.
        /// </summary>
        static string Date(int days) => DateTime.Now.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        [Fact]
        public void TrialCountsFromInstallDateOrFirstRunAndEndsAfterTrialDays()
        {
            // With no file, UpdateLastRunDate starts the trial now, so the full TrialDays remain.
            File.Delete(file);
            LicenceCheckHelper.UpdateLastRunDate();
            Assert.Equal(LicenceCheckHelper.TrialDays, LicenceCheckHelper.GetTrialDates());

            // The date the installer wrote is kept by later runs.
            File.WriteAllLines(file, new[] { "InstallDate=" + Date(-(LicenceCheckHelper.TrialDays - 1)) });
            // An install date TrialDays - 1 days back leaves one day. With TrialDays of 30, for
            // example, an install 29 days ago gives 1.
            LicenceCheckHelper.UpdateLastRunDate();
            Assert.Equal(1, LicenceCheckHelper.GetTrialDates());

            // An install exactly TrialDays back leaves 0, and the count needs no
            // UpdateLastRunDate.
            File.WriteAllLines(file, new[] { "InstallDate=" + Date(-LicenceCheckHelper.TrialDays) });
            Assert.Equal(0, LicenceCheckHelper.GetTrialDates());
        }

        [Fact]
        public void ClockSetBackDoesNotExtendTrial()
        {
            // A last run TrialDays in the future, as when the clock has since been set back.
            string lastRun = "LastRunDate=" + Date(LicenceCheckHelper.TrialDays);
            File.WriteAllLines(file, new[] { "InstallDate=" + Date(-1), lastRun });
            LicenceCheckHelper.UpdateLastRunDate();
            // The later LastRunDate line survives the run unchanged. Counting from it leaves no
            // days, although the install was only one day ago.
            Assert.Contains(lastRun, File.ReadAllLines(file));
            Assert.Equal(0, LicenceCheckHelper.GetTrialDates());
        }

        [Fact]
        public void NoCodeRegistersNorCountsAsRegistered()
        {
            // RegForm shows the machine code grouped and filters it back before checking.
            string machine = LicenceCheckHelper.FilterString(LicenceCheckHelper.SeprateString("BSN1234A5F0C9"));
            Assert.Equal("BSN1234A5F0C9", machine);

            Assert.False(LicenceCheckHelper.ValidateAuthCode("ABCD-EFGH-1234", machine));
            Assert.False(LicenceCheckHelper.Register(machine, "ABCDEFGH1234"));
            Assert.False(LicenceCheckHelper.Isregisterd());

            // Codes written into the file by hand still do not make the copy count as registered.
            File.WriteAllLines(file, new[] { "InstallDate=" + Date(-1), "MachineCode=" + machine, "AuthCode=ABCDEFGH1234" });
            Assert.False(LicenceCheckHelper.Isregisterd());
        }

        // App.Main shows RegForm to an unregistered copy; with no trial days left its trial button
        // no longer continues, and registering refuses every code.
        [Fact]
        public void ExpiredCopyOnlyRegistersAndNoCodeIsAccepted()
        {
            using (RegForm form = new RegForm())
            {
                // With IsinexpDate false the trial button leaves DialogResult at None, so the
                // dialog does not close as continued.
                form.IsinexpDate = false;
                Click(form, "btnExp_Click");
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
            using (RegForm form = new RegForm())
            {
                form.Controls["txtAuthCode"].Text = "ABCD-EFGH-1234";
                Control machine = form.Controls["grpMachineCode"];
                machine.Controls["txtInstrumentSn"].Text = "BSN1234";
                machine.Controls["txtMachineCode"].Text = LicenceCheckHelper.SeprateString("HBSN1234A5F0C9");
                // Dismiss closes the box that btnReg_Click shows and returns its text, which must
                // be the NotMatch string.
                string shown = MessageBoxes.Dismiss(() => Click(form, "btnReg_Click"));
                Assert.Equal(MessageBoxes.Str("RegForm.SerialAuth.NotMatch"), shown);
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
            Assert.False(LicenceCheckHelper.Isregisterd());
        }

        /// <summary>
        /// Calls a form's private handler with a null sender and empty EventArgs, as a click would.
        /// </summary>
        static void Click(Form form, string handler) =>
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
    }
}
