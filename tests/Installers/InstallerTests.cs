/*
 * Tests the installers' upgrade and licence steps by calling their helper methods directly and
 * then reading the resulting files the way the LIS reads them. InstallerTests copies the shipped
 * Sample configs into a temporary target folder. It writes altered previous-version copies beside
 * them, merges those copies into the new files, and checks both the merged values and the failure
 * path. InstallerLicenceTests saves the real licence file before each test and restores it
 * afterwards. It starts a trial and then checks that a second call leaves the recorded install
 * date alone.
 */
using System;
using System.Configuration.Install;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using LabInfoSystem;
using PublicAction;
using Xunit;

namespace LIS.Tests.Installers
{
    // The installers' custom actions (002/013) through PublicAction as they call it. Their database and service
    // steps run through stubs/InstallerHost (scripts/install.sh), not here: the shared SQL Server stand-in stays as it is.
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// Prefix for the previous version's copy of each config file: the test writes Guid + "." +
        /// name beside the new file, and that pair is what the merge methods receive.
        /// </summary>
        const string Guid = "{A9D456A0-8CCA-41D2-A669-69421F3328B7}";
        /// <summary>
        /// Folder of the assembly that holds InstallUtilities; the Sample configs are copied from
        /// its Config\Sample, so the merge runs on the files the build ships.
        /// </summary>
        static readonly string Bin = Path.GetDirectoryName(typeof(InstallUtilities).Assembly.Location);
        /// <summary>
        /// xUnit creates one instance per test, so each test gets its own unique folder; Dispose
        /// deletes it recursively.
        /// </summary>
        readonly string target = Path.Combine(Path.GetTempPath(), "lis-install-" + System.Guid.NewGuid().ToString("N"));

        public void Dispose() => Directory.Delete(target, true);

        // An upgrade: the previous version's settings ({guid}.*) are merged into the new version's files, which the
        // LIS then reads as before. Settings the previous version did not have keep the new defaults; a previous file
        // that cannot be read leaves the new one as it is and goes to Setup.log.
        [Fact]
        public void UpgradeMergesPreviousSettingsIntoNewConfigFiles()
        {
            // GetAppDirectory takes the /targetdir= argument from the context and must return it
            // unchanged, trailing slash included, because the paths below are built from it by
            // plain concatenation.
            string appDir = InstallUtilities.GetAppDirectory(new InstallContext(null, new[] { "/targetdir=" + target + "/" }));
            Assert.Equal(target + "/", appDir);
            string config = Path.Combine(target, "LabInfoSystem", "Config", "Sample");
            Directory.CreateDirectory(config);
            foreach (string name in new[] { "BaseInforMation.config", "DefaultConfig.config" })
                File.Copy(Path.Combine(Bin, "Config", "Sample", name), Path.Combine(config, name));
            string oldBase = File.ReadAllText(Path.Combine(config, "BaseInforMation.config"));
            // Only the first empty DefaultValue receives a value, so after the merge row 0 should
            // read "Clinic A" while row 1 keeps the new file's empty default.
            File.WriteAllText(Path.Combine(config, Guid + ".BaseInforMation.config"), ReplaceFirst(oldBase, "<DefaultValue />", "<DefaultValue>Clinic A</DefaultValue>"));
            // The old file has a changed layout and no HighResultText element, so the merge must
            // take RightMidLeft from it and keep the new file's "H".
            string oldSys = File.ReadAllText(Path.Combine(config, "DefaultConfig.config"))
                .Replace("<InspectLayout>LeftMidRight</InspectLayout>", "<InspectLayout>RightMidLeft</InspectLayout>")
                .Replace("<HighResultText>H</HighResultText>", "");
            File.WriteAllText(Path.Combine(config, Guid + ".DefaultConfig.config"), oldSys);

            string log = appDir + "Setup.log";
            // The merged result is written over the new file in place, and any failure is appended
            // to the log file.
            InstallUtilities.TryMergeBaseConfigFile(appDir + "LabInfoSystem\\Config\\Sample\\" + Guid + ".BaseInforMation.config", appDir + "LabInfoSystem\\Config\\Sample\\BaseInforMation.config", log);
            InstallUtilities.TryMergeSysConfigfile(appDir + "LabInfoSystem\\Config\\Sample\\" + Guid + ".DefaultConfig.config", appDir + "LabInfoSystem\\Config\\Sample\\DefaultConfig.config", log);

            DataSet settings = new DataSet();
            settings.ReadXml(Path.Combine(config, "BaseInforMation.config"));
            DataTable rows = settings.Tables["BaseInformationSetting"];
            Assert.Equal("Clinic A", rows.Rows[0]["DefaultValue"]);
            Assert.Equal("", rows.Rows[1]["DefaultValue"]);
            LISConfig sys;
            using (var reader = File.OpenRead(Path.Combine(config, "DefaultConfig.config")))
                sys = (LISConfig)new XmlSerializer(typeof(LISConfig)).Deserialize(reader);
            Assert.Equal(PaneLayout.RightMidLeft, sys.InspectLayout);
            Assert.Equal("H", sys.disResultCfg.HighResultText);

            string merged = File.ReadAllText(Path.Combine(config, "DefaultConfig.config"));
            // Half of the old file is truncated XML; the merge must leave the already merged file
            // byte for byte as it was and record the XmlException in Setup.log.
            File.WriteAllText(Path.Combine(config, Guid + ".DefaultConfig.config"), oldSys.Substring(0, oldSys.Length / 2));
            InstallUtilities.TryMergeSysConfigfile(appDir + "LabInfoSystem\\Config\\Sample\\" + Guid + ".DefaultConfig.config", appDir + "LabInfoSystem\\Config\\Sample\\DefaultConfig.config", log);
            Assert.Equal(merged, File.ReadAllText(Path.Combine(config, "DefaultConfig.config")));
            Assert.Contains("XmlException", File.ReadAllText(log));

            // The update script each installer runs is the one PeldeRia runs after a restore.
            Assert.Contains("UPDATE tblVersion", InstallUtilities.GetSql("QuavitoLisUpdateEnglish.sql", log));
            Assert.Contains("UPDATE tblVersion", InstallUtilities.GetSql("QuavitoLisUpdate.sql", log));
            Assert.Null(InstallUtilities.GetSql("QuavitoLisUpdateFrench.sql", log));
        }

        /// <summary>
        /// Replaces only the first occurrence, e.g. ("a&lt;x/&gt;b&lt;x/&gt;", "&lt;x/&gt;", "Y")
        /// gives "aYb&lt;x/&gt;". The text must contain what; otherwise IndexOf returns -1 and
        /// Substring throws.
        /// </summary>
        static string ReplaceFirst(string text, string what, string with)
        {
            int i = text.IndexOf(what, StringComparison.Ordinal);
            return text.Substring(0, i) + with + text.Substring(i + what.Length);
        }
    }

    // The installers' last step starts the trial in the licence file the LIS reads (both in the program's folder).
    [Collection("LIS dialogs")]
    public class InstallerLicenceTests : IDisposable
    {
        /// <summary>
        /// Same path the LIS reads. Tests in the "LIS dialogs" collection run one after another, so
        /// they do not share this file at the same time.
        /// </summary>
        readonly string file = JalleTec.LicenceCheckHelper.LicenceFile;
        readonly string saved;

        /// <summary>
        /// Keeps the file's previous content, or null when there was none, so Dispose can put
        /// things back.
        /// </summary>
        public InstallerLicenceTests() => saved = File.Exists(file) ? File.ReadAllText(file) : null;

        public void Dispose()
        {
            if (saved == null) File.Delete(file);
            else File.WriteAllText(file, saved);
        }

        [Fact]
        public void InstallDateIsWhereTheTrialCountsFromAndReinstallDoesNotExtendIt()
        {
            // With no licence file present, UpdateLicenceDate starts a new trial, so the full
            // TrialDays remain.
            File.Delete(file);
            PublicAction.LicenceCheckHelper.UpdateLicenceDate();
            Assert.Equal(JalleTec.LicenceCheckHelper.TrialDays, JalleTec.LicenceCheckHelper.GetTrialDates());

            // An install date TrialDays - 1 days back leaves exactly one day; if TrialDays were
            // 30, AddDays(-29) gives that.
            string installed = "InstallDate=" + DateTime.Now.AddDays(1 - JalleTec.LicenceCheckHelper.TrialDays).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            File.WriteAllLines(file, new[] { installed, "LastRunDate=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) });
            // Running the step again over an existing file must keep the InstallDate line and
            // still leave two lines, so a reinstall gains no days.
            PublicAction.LicenceCheckHelper.UpdateLicenceDate();
            Assert.Equal(1, JalleTec.LicenceCheckHelper.GetTrialDates());
            Assert.Equal(installed, File.ReadAllLines(file)[0]);
            Assert.Equal(2, File.ReadAllLines(file).Length);
        }
    }
}
