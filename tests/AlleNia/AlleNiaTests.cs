using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Text;
using System.Threading;
using Quavito.AlleNia;
using Quavito.DAL;
using Quavito.RemoteComm;
using Xunit;

namespace LIS.Tests.AlleNia
{
    // AlleNia's jobs as its main window joins them: the analyser stand-in (stubs/analyser) sends to a link
    // opened by DataGather, the reader thread saves through DataManager into the SQL Server stand-in,
    // backs the data up under Dat\, relays it on port 5000 and notifies the LIS (CommObjectLab, tcp 3003).
    // The main window is made but not shown, so its Display* calls run on the reader threads.
    public class AlleNiaFixture : IDisposable
    {
        public readonly MainForm Form;

        public AlleNiaFixture()
        {
            // The reader threads read Language from the exe configuration (here LIS.Tests.dll.config).
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            if (config.AppSettings.Settings["Language"] == null)
            {
                config.AppSettings.Settings.Add("Language", "English");
                config.Save(ConfigurationSaveMode.Minimal);
            }
            Form = new MainForm();
            DataParse.SetMainForm(Form);
            CommuncationApp.TheApp.Start();
            // As MainForm's Load does before the links start: the Dat\yyyyMM backup folder.
            DataLocalSave.SetWorkDir();
        }

        public void Dispose()
        {
            CommuncationApp.TheApp.Stop();
        }
    }

    [Collection("Remoting")]
    public class AlleNiaTests : IClassFixture<AlleNiaFixture>
    {
        static readonly string Stubs = Path.GetFullPath(Path.Combine(Directory.GetCurrentDirectory(), "../stubs/analyser"));
        readonly AlleNiaFixture app;

        public AlleNiaTests(AlleNiaFixture app)
        {
            this.app = app;
        }

        static string NewId() => "A" + Guid.NewGuid().ToString("N").Substring(0, 10);

        static int Count(string table, string id) =>
            Convert.ToInt32(DataAccess.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM " + table + " WHERE SpecimenID=@id",
                DataAccess.CreateParameter("@id", DbType.String, id)));

        static string DataFile(string name, string sampleId, int copies = 1, string lot = null)
        {
            string text = File.ReadAllText(Path.Combine(Stubs, "data", name));
            if (sampleId != null)
                text = System.Text.RegularExpressions.Regex.Replace(text, "SampleId=\\w+", "SampleId=" + sampleId);
            if (lot != null)
                text = System.Text.RegularExpressions.Regex.Replace(text, "LotNo=\\w+", "LotNo=" + lot);
            string file = Path.GetTempFileName();
            File.WriteAllText(file, string.Concat(System.Linq.Enumerable.Repeat(text + "\n", copies)));
            return file;
        }

        static Process Analyser(string args) =>
            Process.Start(new ProcessStartInfo(Path.Combine(Stubs, "out/analyser"), args) { UseShellExecute = false, RedirectStandardOutput = true });

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 100 && !done(); i++)
                Thread.Sleep(200);
        }

        static InstrumentInfo NetAnalyser(string name, int port) => new InstrumentInfo
        {
            name = name, itemType = "5-Part Diff", instrumModel = "BC-5000Vet", commuMode = CommuMode.NetMode, libType = "5_HL7_Net",
            encodeMode = 1, netInterfacePara = new NetPara { ipAddress = "127.0.0.1", port = port, protocol = "HL7" }
        };

        // Runs the link the way MainForm does (AddClient, StartOne), lets the analyser send, waits for `saved`,
        // then stops the link; gives the analyser's output (one "Type id: ACK" line per message).
        static string Receive(InstrumentInfo instrument, string analyserArgs, Func<bool> saved)
        {
            DataGather.AddClient(ref instrument);
            Process analyser = null;
            try
            {
                DataGather.StartOne(ref instrument);
                analyser = Analyser(analyserArgs);
                WaitFor(saved);
                Assert.True(analyser.WaitForExit(20000));
                return analyser.StandardOutput.ReadToEnd();
            }
            finally
            {
                DataGather.StopOne(ref instrument);
                DataGather.RemoveClient(ref instrument);
                if (analyser != null && !analyser.HasExited) analyser.Kill();
            }
        }

        // The Dat\yyyyMM backup of the instrument (newest file): protocol number of its header and its text.
        static (int protocol, string text) Backup(string name)
        {
            string file = null;
            WaitFor(() => (file = LastBackup(name)) != null && (File.GetAttributes(file) & FileAttributes.ReadOnly) != 0);
            byte[] bytes = File.ReadAllBytes(file);
            return (BitConverter.ToInt32(bytes, 0), Encoding.UTF8.GetString(bytes, 1000, bytes.Length - 1000));
        }

        static string LastBackup(string name)
        {
            string dir = Path.Combine("Dat", DateTime.Now.ToString("yyyyMM"));
            string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + "_*.txt") : new string[0];
            Array.Sort(files);
            return files.Length == 0 ? null : files[files.Length - 1];
        }

        // The relay's stream manager takes an environment set to none: it is left with no builder and no stream.
        [Fact]
        public void StreamManagerWithoutAnEnvironmentGivesNoStream()
        {
            using (var manager = new Quavito.AlleNia.LisServicePlatform.LisStreamManager(
                new Quavito.AlleNia.LisServicePlatform.LisEnvironment { ChannelType = Quavito.AlleNia.LisServicePlatform.LisChannel.TcpClient }))
            {
                manager.Environment = null;
                Assert.Null(manager.CreateStream(100));
            }
        }

        [Fact]
        public void NetworkCountIsSavedWithItsScatterBackedUpRelayedAndNotified()
        {
            string id = NewId();
            int port = FreePort();
            EventData notice = null;
            MessageEventHandlerLab handler = data => { if (data.SampleId == id) notice = data; };
            CommObjectLab.MessageEvent += handler;
            // The LIS end on tcp 3003. A well-known service stays registered for the process's life, so it is
            // published here as an object that is taken back afterwards (or the one registered before is used).
            CommObjectLab lab = null;
            if (Array.Find(RemotingConfiguration.GetRegisteredWellKnownServiceTypes(), t => t.ObjectUri == "RemotingCommObjLab") == null)
                RemotingServices.Marshal(lab = new CommObjectLab(), "RemotingCommObjLab");
            ChannelServices.RegisterChannel(new TcpChannel(3003), false);
            ProcessEvent.Init("127.0.0.1");
            ProcessEvent.SetEventState(true);
            ProcessEvent.StartSetEvent();
            try
            {
                using (var relay = new TcpClient("127.0.0.1", 5000))
                {
                    string output = Receive(NetAnalyser("T-Net", port), "-l " + port + " " + DataFile("bc5000vet.txt", id),
                        () => Count("tblAbnormalResult", id) > 0 && notice != null);
                    Assert.Contains("CTR " + id + ": ACK", output);
                    Assert.Equal(1, Count("tblSpecimenInfo", id));
                    Assert.Equal(1, Count("tblPicResult", id));
                    Assert.True(Count("tblTestResult", id) > 20);
                    Assert.True(Count("tblAbnormalResult", id) > 0);
                    // A flag's text is the string of its name.
                    Assert.Equal("Right Shift?", DataAccess.ExecuteScalar(CommandType.Text, "SELECT AbnormalText FROM tblAbnormalResult WHERE SpecimenID=@id AND AbnormalName='WBC_RIGHT_SHIFT_A'",
                        DataAccess.CreateParameter("@id", DbType.String, id)));
                    // The DIFF scatter comes as a picture (DiffBMP) drawn from the count's points; PicManager draws it.
                    DataTable pic = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult).SynQuery("SpecimenID=@SpecimenID",
                        DataAccess.CreateParameter("@SpecimenID", DbType.String, id));
                    PicManager.DrawPic(pic, out _, out _, out _, out _, out _, out Image diff, "Feline", false);
                    Assert.Equal(Color.FromArgb(0x1f, 0x4f, 0xd0), ((Bitmap)diff).GetPixel(56, 255 - 43));   // the first point, area 1
                    Assert.Equal(1, notice.ItemType);
                    Assert.Equal("T-Net", notice.MachineName);

                    relay.ReceiveTimeout = 5000;
                    byte[] buf = new byte[65536];
                    int n = relay.GetStream().Read(buf, 0, buf.Length);
                    Assert.Contains("SampleId=" + id, Encoding.UTF8.GetString(buf, 0, n));
                }
                var backup = Backup("T-Net");
                Assert.Equal(5, backup.protocol);
                Assert.Contains("SampleId=" + id, backup.text);
            }
            finally
            {
                ProcessEvent.StopThread();
                if (lab != null) RemotingServices.Disconnect(lab);
                CommObjectLab.MessageEvent -= handler;
                ChannelServices.UnregisterChannel(ChannelServices.GetChannel("tcp"));
            }
        }

        [Fact]
        public void QcSetupAndResultsAreSaved()
        {
            int port = FreePort();
            // A QC file (FileNo, LotNo) already known for the instrument is not set up again, so each run has its own lot.
            string lot = NewId();
            Func<string, int> rows = table => Convert.ToInt32(DataAccess.ExecuteScalar(CommandType.Text,
                "SELECT COUNT(*) FROM " + table + " WHERE Instrument='T-QC' AND LotNo=@l", DataAccess.CreateParameter("@l", DbType.String, lot)));
            string output = Receive(NetAnalyser("T-QC", port), "-l " + port + " " + DataFile("qc-setup.txt", null, lot: lot) + " " + DataFile("qc-result.txt", null, lot: lot),
                () => rows("tblQcResult") > 0);
            Assert.Equal(2, output.Split(new[] { "ACK" }, StringSplitOptions.None).Length - 1);
            Assert.True(rows("tblQcc") > 0);
            // The examples send the instrument's level code; the name of that level is stored.
            Assert.Equal("Normal", DataAccess.ExecuteScalar(CommandType.Text, "SELECT QcLevel FROM tblQcc WHERE Instrument='T-QC' AND LotNo=@l",
                DataAccess.CreateParameter("@l", DbType.String, lot)));
            Assert.True(rows("tblQcResult") > 0);
            Assert.True(rows("tblQcOutofControl") > 0);
        }

        [Fact]
        public void SerialCountIsSavedOnceWhenSentTwice()
        {
            string id = NewId();
            string dir = Path.Combine(Path.GetTempPath(), "allenia-" + id);
            Directory.CreateDirectory(dir);
            // The serial cable: a socat pty pair; the link's COM7 is the device named by LIS_COM7.
            Process cable = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + dir + "/lis pty,raw,echo=0,link=" + dir + "/analyser") { UseShellExecute = false });
            try
            {
                WaitFor(() => File.Exists(dir + "/analyser"));
                Environment.SetEnvironmentVariable("LIS_COM7", dir + "/lis");
                var instrument = new InstrumentInfo
                {
                    name = "T-Serial", itemType = "3-Part Diff", instrumModel = "BC-2800Vet", commuMode = CommuMode.ComMode, libType = "3_VetID_Com",
                    comInterfacePara = new ComPara { comNum = "COM7", protocol = "VetID", bps = 9600 }
                };
                Assert.True(app.Form.SameNoSave);
                string output = Receive(instrument, "-d " + dir + "/analyser " + DataFile("bc2800vet.txt", id, 2),
                    () => Count("tblPicResult", id) > 0);
                Assert.Equal(2, output.Split(new[] { ": ACK" }, StringSplitOptions.None).Length - 1);
                Assert.Equal(1, Count("tblSpecimenInfo", id));
                Assert.Equal(1, Count("tblPicResult", id));
                Assert.Equal(19, Count("tblTestResult", id));
                // VetID is an 8ID-family link: its backup header says 3, which re-import reads with the 8ID parser.
                Assert.Equal(3, Backup("T-Serial").protocol);
            }
            finally
            {
                cable.Kill();
                Directory.Delete(dir, true);
            }
        }

        // Values the code splits on '\n' and indexes by line (state texts, parity, item types, codes of the results).
        [Theory]
        [InlineData("AlleNia.MainForm.OverlayState", 2)]
        [InlineData("AlleNia.SetCommuParaDlg.ItemType", 2)]
        [InlineData("AlleNia.SetCommuParaDlg.Parity", 3)]
        [InlineData("AlleNia.CommStateDlg.lstvState.ComState", 2)]
        [InlineData("AlleNia.CommStateDlg.lstvState.NetState", 3)]
        [InlineData("AlleNia.CommStateDlg.lstvState.NetStateForSvr", 2)]
        [InlineData("AlleNia.CommStateDlg.lstvState.HandState", 2)]
        [InlineData("AlleNia.CommStateDlg.lstvState.Parity", 3)]
        [InlineData("AlleNia.ThreePartDiff.BloodMode", 6)]
        [InlineData("AlleNia.DataParseLocal.ThreePartDiff.BloodMode", 6)]
        [InlineData("AlleNia.FivePartDiff.BloodMode", 4)]
        [InlineData("AlleNia.DataParseLocal.FivePartDiff.BloodMode", 4)]
        [InlineData("AlleNia.FivePartDiff.Gender", 4)]
        [InlineData("AlleNia.FivePartDiff.AgeType", 5)]
        [InlineData("AlleNia.FivePartDiff.QcLevel", 3)]
        [InlineData("AlleNia.FivePartDiff.AnalysisMode", 2)]
        public void MultiLineStringsHaveTheLinesTheCodeIndexes(string key, int lines)
        {
            string[] value = new FileBaseResourceManager("AlleNia", "./MultiLanguage").GetString(key).Split('\n');
            Assert.Equal(lines, value.Length);
            Assert.DoesNotContain("", new ArraySegment<string>(value, 1, lines - 1));
        }

        [Fact]
        public void InstrumentSettingsAreSavedAndReadBack()
        {
            string file = Path.Combine(Directory.GetCurrentDirectory(), "InstrumentManager.XML");
            string kept = File.ReadAllText(file);
            try
            {
                InstrumentManager.ReadInstrumentInfo();
                var saved = new ArrayList(InstrumentManager.instrumentList);
                var added = NetAnalyser("T-Settings", 5601);
                InstrumentManager.instrumentList.Add(added);
                InstrumentManager.WriteInstrumentInfo(InstrumentManager.instrumentList);

                // Read again: the list is refilled from the file, not appended to.
                ArrayList read = InstrumentManager.ReadInstrumentInfo();
                Assert.Equal(saved.Count + 1, read.Count);
                InstrumentInfo back = null;
                string name = "T-Settings";
                Assert.True(InstrumentManager.GetByName(ref name, ref back));
                Assert.True(InstrumentManager.IsSameInstrument(ref back, ref added));
                Assert.Equal("5_HL7_Net", back.libType);
                Assert.Equal("HL7", back.Protocol);
            }
            finally
            {
                File.WriteAllText(file, kept);
                InstrumentManager.ReadInstrumentInfo();
            }
        }
    }
}
