/*
 * Checks that the files LabInfoSystem reads match what its code expects: resource keys and line
 * counts, the print template config, form resources, the exe config, the preset configs and the
 * unit tables. Multi-line resource strings are loaded once into a static manager, and Lines splits
 * a resource value into its lines. Sources walks up from bin to the program's source folder and
 * yields each .cs file as a path and text pair; two tests scan those texts with regular
 * expressions. Several checks query the database through the program's data layer, so they need a
 * reachable database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using LabInfoSystem;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.FunctionLayer.SetManager;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using Quavito.DAL;
using Xunit;
using Match = System.Text.RegularExpressions.Match;

namespace LIS.Tests.LISFiles
{
    // The files LabInfoSystem reads at start and in its windows: MultiLanguage strings, form .resx
    // resources, Config\<preset>\*.config and Config\Unit.XML, read through 001's own classes.
    public class LisFilesTests
    {
        /// <summary>
        /// Initialised on first use of the class; LoadStrings asserts inside the static
        /// initialiser, so a missing resources file fails every test here with a
        /// TypeInitializationException.
        /// </summary>
        static readonly FileBaseResourceManager strings = LoadStrings();

        // The tests run in the application folder bin/ (Application.StartupPath is the test host's).
        static readonly string Bin = Directory.GetCurrentDirectory();

        static FileBaseResourceManager LoadStrings()
        {
            // A missing file would make every GetString open a message box.
            Assert.True(File.Exists("MultiLanguage/LabInfoSystem.resources"));
            // The path is relative to the current directory, which is bin.
            return new FileBaseResourceManager("LabInfoSystem", "./MultiLanguage");
        }

        /// <summary>
        /// Climbs parent folders until one holds LabInfoSystem/src, then yields every .cs file
        /// below it as a pair of path and full text.
        /// </summary>
        static IEnumerable<string[]> Sources()
        {
            DirectoryInfo dir = new DirectoryInfo(Bin);
            while (!Directory.Exists(Path.Combine(dir.FullName, "LabInfoSystem", "src")))
                dir = dir.Parent;
            foreach (string file in Directory.GetFiles(Path.Combine(dir.FullName, "LabInfoSystem", "src"), "*.cs", SearchOption.AllDirectories))
                yield return new[] { file, File.ReadAllText(file) };
        }

        /// <summary>
        /// One entry per line of a multi-line resource value; the code indexes these lines by
        /// position.
        /// </summary>
        static string[] Lines(string key) => strings.GetString(key).Split('\n');

        [Fact]
        public void EveryKeyTheSourcesReadResolves()
        {
            // Literal keys given to GetString and to the helpers that read a resource by key.
            const string key = @"@?""((?:[^""\\]|\\.)*)""";
            // Three alternatives each capture the key in their own group; for any match, only the
            // group of the alternative that matched succeeds.
            Regex call = new Regex(@"\bGetString\s*\(\s*" + key + @"\s*\)|\bInitColumnsName\s*\(\s*" + key + @"\s*,|\bInitComboBox(?:Machine)?\s*\(\s*\w+\s*,\s*" + key + @"\s*\)");
            // Skip(1) drops group 0, the whole match; the first successful group that remains is
            // the key.
            List<string> keys = Sources().SelectMany(s => call.Matches(s[1]).Cast<Match>().Select(m => m.Groups.Cast<Group>().Skip(1).First(g => g.Success).Value)).Distinct().ToList();
            // A floor on the count catches a pattern that has stopped matching; the failure
            // message shows the count found.
            Assert.True(keys.Count > 800, keys.Count.ToString());
            // An unknown key resolves to an empty string, so any key listed here has no resource.
            Assert.Empty(keys.Where(k => strings.GetString(k) == ""));
        }

        [Fact]
        public void MultiLineStringsHaveTheLinesTheCodeIndexes()
        {
            // One input control name per ControlNames value, since settings rows are indexed by
            // that enum.
            Assert.Equal(Enum.GetValues(typeof(ControlNames)).Length, SystemSetting.InputControlNames.Length);
            int events = Enum.GetValues(typeof(LogSubject)).Length;
            // One event text per LogSubject value, in enum order.
            Assert.Equal(events, Lines("SystemLog.SystemLogEvent.Text").Length);
            Assert.Equal(events, Lines("SystemLog.SystemLogEventDetail.Text").Length);
            Assert.NotEmpty(new InputReportException(InputReportError.ReportMustChekedBeforePrint).Message);
            // Rh names go into a column of 20 characters, numbered from 1 in line order.
            Assert.Equal(2, new BloodInputFunction().dtRH.Rows.Count);
            // QcGraphData reads lines 0-2.
            Assert.True(Lines("AlleNia.FivePartDiff.QcLevel").Length >= 3);
            // The status box index is cast to SpecimenStatus.
            Assert.Equal(Enum.GetValues(typeof(SpecimenStatus)).Length, Lines("InspectForm.SampleList.ComboxStatusInfo.Text").Length);
            // Fixed entries before the instruments: every MachineTypeAndName but MachineName.
            Assert.Equal(Enum.GetValues(typeof(MachineTypeAndName)).Length - 1, Lines("InspectForm.SampleList.ComboxMachineInfo.Text").Length);
            // TemplateFormEx maps line i to InstrumentType i + 1; NewInspectItemDialog line i to ClassCode i.
            Assert.Equal(InstrumentTypeHelper.GetInstrumentSize(), Lines("TemplateFormEx.ComboBox.ClassName.Text").Length);
            // Both template dialogs must show identical class lines.
            Assert.Equal(Lines("TemplateFormEx.ComboBox.ClassName.Text"), Lines("ItemTemplateForm.ComboBox.ClassName.Text"));
            // Text and Value lines are paired by index, so their counts must match.
            Assert.Equal(Lines("Global.Class.Text").Length, Lines("Global.Class.Value").Length);
            Assert.Equal(Lines("GeneralStatisticForm.StatisticItem.Text").Length, Lines("GeneralStatisticForm.StatisticItem.Value").Length);
            var counts = new Dictionary<string, int>
            {
                { "BatchProcess.ComboBox.AuditStatus.Text", 2 }, { "NewUser.ComboBox.UserType.Text", 2 },
                { "LabInfoSystem.PrinterSetDialog.PrintType", 2 }, { "LabInfoSystem.PrinterSetDialog.Pager", 11 },
                { "RefRangeSetDialog.dgv.Columns.Text", 4 }, { "AgeUnitDialog.dgv.Columns.Text", 6 },
                { "ChargeTypeDialog.dgv.Columns.Text", 6 }, { "DiagnosesSetDialog.dgv.Columns.Text", 6 },
                { "PatientDistrictDialog.dgv.Columns.Text", 6 }, { "PatientType.dgv.Columns.Text", 6 },
                { "RemarkSetDialog.dgv.Columns.Text", 6 }, { "SpeciesSetDialog.dgv.Columns.Text", 6 },
                { "SpecimenEstimateDialog.dgv.Columns.Text", 6 },
            };
            // Only the keys whose line count differs from the expected number are reported.
            Assert.Empty(counts.Where(c => Lines(c.Key).Length != c.Value));
        }

        [Fact]
        public void ReportTypesMatchThePrintTemplateConfig()
        {
            // PrintSetDialog lists the resource lines that name a configured report; MainPrint and
            // GetQcControlSize take the default template of a line.
            XmlDocument config = new XmlDocument();
            config.Load(Path.Combine(Bin, "Config", "Print", "TemplateConfig.xml"));
            List<XmlElement> templates = config.DocumentElement.ChildNodes.OfType<XmlElement>().ToList();
            string[] types = Lines("LabInfoSystem.MainPrint.ReportType");
            // Every reportName in TemplateConfig.xml must be one of the resource's report type
            // lines.
            Assert.Empty(templates.Select(t => t.GetAttribute("reportName")).Except(types));
            // The first five report types and every QC report type need a template whose isDefault
            // is "1".
            Assert.Empty(types.Take(5).Concat(Lines("LabInfoSystem.PrintSetInfo.QcReportType"))
                .Where(type => !templates.Any(t => t.GetAttribute("reportName") == type && t.GetAttribute("isDefault") == "1")));
        }

        [Fact]
        public void HeadersAndGroupingColumnsFitTheQueries()
        {
            // InitColumnsName keeps the raw names unless the line count equals the column count.
            DataTable list = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QueryResult).SynQuery("1<>1");
            Assert.Equal(list.Columns.Count, Lines("ReportQueryForm.dataGridViewList.ColumnHeaders").Length);
            // Each grouping value is put into the statistics SQL as a column.
            IDataManager statistic = DataManagerFactroy.CreateDataManager(ComplexDataEnum.GeneralStatisticByItem);
            foreach (string column in Lines("GeneralStatisticForm.StatisticItem.Value"))
            {
                // Each grouping value is passed as the @StatisticItem parameter; a non-null table
                // shows that the statistics query runs with that column.
                DbParameter p = DataAccess.CreateParameter("@StatisticItem", DbType.String, column);
                Assert.NotNull(statistic.SynQuery("1=0", p));
            }
        }

        [Fact]
        public void FormResourcesHoldEveryObjectInitializeComponentReads()
        {
            // Captures the type named in typeof; only its last segment is kept and joined with the
            // file's namespace.
            Regex manager = new Regex(@"ComponentResourceManager\(typeof\(([\w.]+)\)\)");
            List<string> missing = new List<string>();
            foreach (string[] src in Sources())
            {
                Match m = manager.Match(src[1]);
                if (!m.Success)
                    continue;
                // Takes the first namespace declaration in the file.
                string ns = Regex.Match(src[1], @"namespace\s+([\w.]+)").Groups[1].Value;
                // throwOnError true makes an unresolvable form type fail the test instead of
                // yielding null.
                Type form = typeof(MDIParent).Assembly.GetType(ns + "." + m.Groups[1].Value.Split('.').Last(), true);
                ComponentResourceManager resources = new ComponentResourceManager(form);
                foreach (Match key in Regex.Matches(src[1], @"resources\.GetObject\(""([^""]+)""\)"))
                {
                    object value = null;
                    // A key whose read throws counts as missing, the same as one that returns
                    // null.
                    try { value = resources.GetObject(key.Groups[1].Value); } catch (Exception) { }
                    if (value == null)
                        missing.Add(form.Name + ":" + key.Groups[1].Value);
                }
            }
            Assert.Empty(missing);
        }

        [Fact]
        public void ExeConfigHoldsWhatTheStartReads()
        {
            // App.Main and LookStyle.SetDefaultStyle throw before any window when a key is missing.
            Configuration config = ConfigurationManager.OpenExeConfiguration(Path.Combine(Bin, "LabInfoSystem.exe"));
            Assert.Empty(new[] { "Language", "ConfigFile", "FontSize", "EnterColor" }.Where(k => config.AppSettings.Settings[k] == null));
            // FontSize must parse as an int from 0 to 2.
            Assert.InRange(int.Parse(config.AppSettings.Settings["FontSize"].Value), 0, 2);
            // EnterColor needs three comma-separated bytes, e.g. "255,255,0"; a part above 255
            // makes byte.Parse throw.
            Assert.Equal(3, config.AppSettings.Settings["EnterColor"].Value.Split(',').Select(byte.Parse).Count());
            // ConfigFile names a preset folder under Config.
            Assert.True(Directory.Exists(Path.Combine(Bin, "Config", config.AppSettings.Settings["ConfigFile"].Value)));
            // The configured connection string must open a connection.
            using (SqlConnection connection = new SqlConnection(config.ConnectionStrings.ConnectionStrings[DataAccess.ConnectionStringName].ConnectionString))
                connection.Open();

            // The settings dialogs save this file; the kernel32 stand-in's dllmap must outlive that save.
            string copy = Path.GetTempFileName();
            File.Copy(Path.Combine(Bin, "LabInfoSystem.exe.config"), copy, true);
            Configuration saved = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = copy }, ConfigurationUserLevel.None);
            saved.AppSettings.Settings["FontSize"].Value = "2";
            saved.Save();
            // The dllmap entry for Kernel32.dll must still be in the file after a save through
            // System.Configuration.
            Assert.Contains("<dllmap dll=\"Kernel32.dll\"", File.ReadAllText(copy));
            File.Delete(copy);
        }

        [Fact]
        public void PresetConfigFilesLoadThroughTheProgramsClasses()
        {
            XmlSerializer ser = new XmlSerializer(typeof(LISConfig));
            foreach (string preset in new[] { "Sample", "Custom", "Full" })
            {
                string dir = Path.Combine(Bin, "Config", preset);
                LISConfig config;
                using (XmlReader reader = XmlReader.Create(Path.Combine(dir, "DefaultConfig.config")))
                    config = (LISConfig)ser.Deserialize(reader);
                // TemplatePage is on in Custom and Full and off in Sample.
                Assert.Equal(preset != "Sample", config.assistCfg.TemplatePage);

                DataTable setting = null;
                // InitSettings creates the table's columns before ReadXml fills it.
                SystemSetting.InitSettings(ref setting);
                setting.ReadXml(Path.Combine(dir, "BaseInforMation.config"));
                // Full has a row for every ControlNames value; the other presets have 19.
                Assert.Equal(preset == "Full" ? Enum.GetValues(typeof(ControlNames)).Length : 19, setting.Rows.Count);
                Assert.Equal(ControlNames.comboSpecies, (ControlNames)setting.Rows[2]["ControlID"]);
                Assert.Equal(SystemSetting.InputControlNames[2], setting.Rows[2]["ControlName"]);
                Assert.True((bool)setting.Rows[0]["IsRemember"]);
                // Rows are indexed by ControlNames value, so comboRemark's row is read directly by
                // that index.
                Assert.Equal(preset != "Sample", (bool)setting.Rows[(int)ControlNames.comboRemark]["IsChecked"]);
            }
        }

        [Fact]
        public void UnitTablesConvertBetweenUnits()
        {
            // InitUnitSource's read, from bin/ instead of the test host's StartupPath.
            DataSet units = (DataSet)typeof(UnitConvert).GetField("dsUnit", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            if (units.Tables.Count == 0)
                units.ReadXml(Path.Combine(Bin, "Config", "Unit.XML"), XmlReadMode.ReadSchema);
            UnitConvert convert = new UnitConvert();
            string format;
            // WBC group, five-part: 10^9/L -> 10^2/uL multiplies by ten, one decimal.
            double value = 5.25;
            // 5.25 × 10 = 52.5, formatted with one decimal.
            Assert.Equal(52.5.ToString("F1"), convert.Convert(ref value, "10^9/L", "10^2/uL", "Neu#", 1, out format));
            Assert.Equal("F1", format);
            Assert.Equal(52.5, value, 6);
            // A negative raw value is a marker: the format template is shown, the value kept.
            value = -1;
            Assert.Equal("0", convert.Convert(ref value, "g/L", "g/L", "HGB", 0, out format));
            Assert.Equal(-1, value);
            // "-" hides a unit from the other analyser class; unknown units give "".
            string display = null, formatString = null;
            // With class 0, "%" is hidden for P-LCR but shown for Mid%, where its format is F1.
            Assert.False(convert.GetFormatInfoByUnit("%", "P-LCR", 0, ref display, ref formatString));
            Assert.True(convert.GetFormatInfoByUnit("%", "Mid%", 0, ref display, ref formatString));
            Assert.Equal("F1", formatString);
            Assert.Equal("", convert.Convert(ref value, "x", "g/L", "HGB", 1, out format));
            // Every item of the database converts in its own unit (the result grids show "" otherwise).
            DataTable items = new CSqlOperation("tblInspectItems").Query(new[] { "ItemCode", "Unit", "ClassCode" }, "");
            Assert.NotEmpty(items.Rows);
            // Converting an item from its own unit to itself returns "" only when the unit has no
            // entry for that item and class; these item codes are listed.
            Assert.Empty(items.Rows.Cast<DataRow>().Where(r =>
            {
                double one = 1;
                return convert.Convert(ref one, (string)r["Unit"], (string)r["Unit"], (string)r["ItemCode"], (int)r["ClassCode"], out format) == "";
            }).Select(r => r["ItemCode"]));
            // PLT in class 1 must offer 10^3/uL among its units.
            Assert.Contains("10^3/uL", convert.UnitNames("PLT", 1));
        }
    }
}
