using System;
using System.Globalization;
using System.IO;
using JalleTec;
using Xunit;

namespace LIS.Tests.LIS
{
    // The licence file in the application folder: the installer or the first run starts the trial,
    // App.Main and its timer record each run, RegForm registers through ValidateAuthCode/Register.
    public class LicenceTests : IDisposable
    {
        readonly string file = LicenceCheckHelper.LicenceFile;
        readonly string saved;

        public LicenceTests() => saved = File.Exists(file) ? File.ReadAllText(file) : null;

        public void Dispose()
        {
            if (saved == null) File.Delete(file);
            else File.WriteAllText(file, saved);
        }

        static string Date(int days) => DateTime.Now.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        [Fact]
        public void TrialCountsFromInstallDateOrFirstRunAndEndsAfterTrialDays()
        {
            File.Delete(file);
            LicenceCheckHelper.UpdateLastRunDate();
            Assert.Equal(LicenceCheckHelper.TrialDays, LicenceCheckHelper.GetTrialDates());

            // The date the installer wrote is kept by later runs.
            File.WriteAllLines(file, new[] { "InstallDate=" + Date(-(LicenceCheckHelper.TrialDays - 1)) });
            LicenceCheckHelper.UpdateLastRunDate();
            Assert.Equal(1, LicenceCheckHelper.GetTrialDates());

            File.WriteAllLines(file, new[] { "InstallDate=" + Date(-LicenceCheckHelper.TrialDays) });
            Assert.Equal(0, LicenceCheckHelper.GetTrialDates());
        }

        [Fact]
        public void ClockSetBackDoesNotExtendTrial()
        {
            string lastRun = "LastRunDate=" + Date(LicenceCheckHelper.TrialDays);
            File.WriteAllLines(file, new[] { "InstallDate=" + Date(-1), lastRun });
            LicenceCheckHelper.UpdateLastRunDate();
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

            File.WriteAllLines(file, new[] { "InstallDate=" + Date(-1), "MachineCode=" + machine, "AuthCode=ABCDEFGH1234" });
            Assert.False(LicenceCheckHelper.Isregisterd());
        }
    }
}
