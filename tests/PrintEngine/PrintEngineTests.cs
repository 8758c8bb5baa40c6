using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using GalviTor.DrawObjs;
using GalviTor.PrintFun;
using GalviTor.TemplateManager;
using LabInfoSystem.FunctionLayer.Print;
using Xunit;
using Forms = System.Windows.Forms;

namespace LIS.Tests.PrintEngine
{
    // The engines print to the default printer: the CUPS queue PDF (scripts/services.sh), whose
    // cups-pdf backend writes each job to /var/spool/cups-pdf/ANONYMOUS.
    [Collection("Printer")]
    public class PrintEngineTests
    {
        internal const string PdfDir = "/var/spool/cups-pdf/ANONYMOUS";

        // Title, a patient name, two labels, two result rows (item name + result) and a table with two
        // columns whose area holds four rows (cells 8 mm high from y 78 to the table bottom 110).
        static string WriteTemplate(PrintType type)
        {
            ArrayList objs = new ArrayList();
            objs.Add(Text(10, 10, 150, 10, TextType.Title, "PRINTID_COMMON_TITLE", "%s Report"));
            objs.Add(Text(10, 25, 80, 8, TextType.Edit, "PRINTID_PATIENT_NAME", ""));
            objs.Add(Text(100, 25, 40, 8, TextType.Lable, "", "Owner:"));
            objs.Add(Text(10, 33, 40, 6, TextType.Lable, "", "Results"));
            for (int i = 0; i < 2; i++)
            {
                objs.Add(Text(10, 40 + i * 8, 50, 8, TextType.Edit, "PRINTID_REPORT_ITEM_ITEMNAME", ""));
                objs.Add(Text(60, 40 + i * 8, 40, 8, TextType.Edit, "PRINTID_REPORT_ITEM_RESULT", ""));
            }
            DrawTableProperty table = new DrawTableProperty(10, 70, 120, 40, TextType.Edit);
            for (int c = 0; c < 2; c++)
            {
                table.subObjs.Add(Text(10 + c * 60, 70, 60, 8, TextType.Edit, "PRINTID_TABLE_HEAD", ""));
                table.subObjs.Add(Text(10 + c * 60, 78, 60, 8, TextType.Edit, "PRINTID_STAT_STATIS", ""));
            }
            objs.Add(table);
            TplHeadInfo head = new TplHeadInfo { TemplateName = "Test", PaperType = PaperType.A4, PaperSize = new Size(210, 297), PrintType = type, Direction = Direction.Vertical };
            string file = Path.Combine(Path.GetTempPath(), "PrintEngineTest_" + type + ".xml");
            Assert.True(new TemplateWriter().Write(objs, file, head));
            return file;
        }

        static DrawTextRect Text(int x, int y, int w, int h, TextType type, string id, string text)
        {
            DrawTextRect t = new DrawTextRect(x, y, w, h, type) { PrintID = id, Text = text };
            t.TextFont = new Font("DejaVu Sans", 9f);
            return t;
        }

        // The LIS sets values the way MainPrint does: by print ID (a repeated ID fills its slots in
        // turn), table head and cells by position.
        static void SetValues(Func<string, string, bool> data, Func<int, string, bool> head, Func<int, int, string, bool> cell, int tableRows)
        {
            Assert.True(data("PRINTID_COMMON_TITLE", "Vet Lab"));
            Assert.True(data("PRINTID_PATIENT_NAME", "Rex Miller"));
            string[] items = { "WBC", "RBC", "HGB" };
            for (int i = 0; i < items.Length; i++)
            {
                Assert.True(data("PRINTID_REPORT_ITEM_ITEMNAME", items[i]));
                Assert.True(data("PRINTID_REPORT_ITEM_RESULT", (7.5 + i).ToString("0.0")));
            }
            Assert.False(data("PRINTID_NOT_IN_TEMPLATE", "x"));
            Assert.True(head(0, "Dept"));
            Assert.True(head(1, "Count"));
            for (int r = 0; r < tableRows; r++)
            {
                Assert.True(cell(r, 0, "Dept" + r));
                Assert.True(cell(r, 1, (r * 3).ToString()));
            }
        }

        // Prints through PrintFun and returns the text of the PDF the printer produced.
        static string PrintToPdf(PrintType type, int tableRows)
        {
            string[] before = Directory.GetFiles(PdfDir, "*.pdf");
            PrintFun fun = new PrintFun();
            Assert.True(fun.ReadTemplate(WriteTemplate(type)));
            Assert.Equal((int)type, fun.GetTemplateType());
            SetValues(fun.SetPrintData, fun.SetPrintTableHeadData, fun.SetPrintTableData, tableRows);
            Assert.True(fun.Print());
            return WaitForPdf(before, "Rex Miller");
        }

        internal static string WaitForPdf(string[] before, string mark)
        {
            for (int wait = 0; wait < 60; wait++)
            {
                foreach (string pdf in Directory.GetFiles(PdfDir, "*.pdf").Except(before))
                {
                    string text = PdfText(pdf);
                    if (text.Contains(mark))
                    {
                        return text;
                    }
                }
                Thread.Sleep(500);
            }
            throw new TimeoutException("no PDF from the PDF printer");
        }

        static string PdfText(string pdf)
        {
            ProcessStartInfo psi = new ProcessStartInfo("pdftotext", "-layout \"" + pdf + "\" -") { RedirectStandardOutput = true, UseShellExecute = false };
            using (Process p = Process.Start(psi))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        [Fact]
        public void PaginalTemplatePrintsValuesToPdf()
        {
            // Six table rows overflow the four-row table area onto a second page, and the third
            // result overflows the two result rows: both continue on page two.
            string text = PrintToPdf(PrintType.Paginal, 6);
            foreach (string value in new[] { "Vet Lab Report", "WBC", "7.5", "HGB", "9.5", "Dept", "Count", "Dept0", "Dept5", "15" })
            {
                Assert.Contains(value, text);
            }
            // Page two repeats the patient name and the labels.
            Assert.Equal(2, text.Split('\f').Count(page => page.Contains("Rex Miller") && page.Contains("Owner:") && page.Contains("Results")));
        }

        [Fact]
        public void SerialTemplatePrintsRepeatedBlocksAndTableRows()
        {
            // Continuous paper: the third result repeats the result block below the second one,
            // and each table row is added below the last.
            string text = PrintToPdf(PrintType.Serial, 3);
            foreach (string value in new[] { "Vet Lab Report", "Rex Miller", "HGB", "9.5", "Dept0", "Dept2", "6" })
            {
                Assert.Contains(value, text);
            }
        }

        [Fact]
        public void PreviewControllerRendersEveryPage()
        {
            PrintPaginal engine = new PrintPaginal();
            Assert.True(engine.ReadTemplate(WriteTemplate(PrintType.Paginal)));
            SetValues(engine.SetPrintData, engine.SetPrintTableHeadData, engine.SetPrintTableData, 2);
            PreviewPrintController preview = new PreviewPrintController();
            engine.PrintController = preview;
            engine.Print();
            PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
            // The third result row adds a second page.
            Assert.Equal(2, pages.Length);
            Bitmap page = new Bitmap(pages[0].Image);
            bool inked = false;
            for (int x = 0; x < page.Width && !inked; x += 2)
            {
                for (int y = 0; y < page.Height / 2 && !inked; y += 2)
                {
                    inked = page.GetPixel(x, y).GetBrightness() < 0.5f;
                }
            }
            Assert.True(inked);
        }

        // The LIS print thread: the default template of the report type (Config\Print\TemplateConfig.xml),
        // print IDs of the data columns (PrintIDInfo.xml), the hospital name (PrintInfo.ini, through
        // the kernel32 stand-in), then the finished-print event. The report is first previewed on this
        // (UI) thread and sent from the preview's Print button, then previewed again and closed: the print
        // thread's job on the same shared engine still reaches the printer, with no window from that thread.
        [Fact]
        public void LisPrintThreadPrintsInspectReportOnItsTemplate()
        {
            UseBinPrintFiles();
            PrintData data = new PrintData { PrintReportType = ReportType.Three_InspectReport, SampleNo = "17", InspectDate = DateTime.Today };
            DataTable basic = new DataTable();
            basic.Columns.Add("SpecimenID");
            basic.Columns.Add("PatientName");
            basic.Rows.Add("17", "Bella Hart");
            DataTable results = new DataTable();
            foreach (string c in new[] { "ItemName", "Result", "Unit", "Hint", "HintColor", "RefValueL", "RefValueH" })
            {
                results.Columns.Add(c);
            }
            results.Rows.Add("WBC", "23.4", "10^9/L", "H", Color.Red.ToArgb(), "6.0", "17.0");
            results.Rows.Add("HGB", "131", "g/L", "", Color.Black.ToArgb(), "120", "180");
            // Low and high limits equal, and the result on them.
            results.Rows.Add("MCHC", "340", "g/L", "", Color.Black.ToArgb(), "340", "340");
            data.StringData.Add(new StrTableData { PrintTableType = TableType.Constant, StrTable = basic });
            data.StringData.Add(new StrTableData { PrintTableType = TableType.Constant, StrTable = results });

            string[] before = Directory.GetFiles(PdfDir, "*.pdf");
            Assert.Null(global::LIS.Tests.LIS.MessageBoxes.Dismiss(() => Preview(data, true)));
            Assert.Contains("23.4", WaitForPdf(before, "Bella Hart"));
            // A preview closed without printing leaves Mono's preview controller on the engine.
            Preview(data, false);

            before = Directory.GetFiles(PdfDir, "*.pdf");
            ManualResetEvent printed = new ManualResetEvent(false);
            MsgEventHandlePrint finished = (no, date) => printed.Set();
            MainPrint.MsgPrintFinish += finished;
            MainPrint.ReadyPrint();
            try
            {
                // An item whose template cannot be read is passed over, and the next one still prints.
                MainPrint.TemplatePath = Path.GetTempPath();
                PrintQueue.InQueue(data);
                for (int i = 0; i < 100 && PrintQueue.GetCount() > 0; i++)
                    Thread.Sleep(100);
                Thread.Sleep(500);
                Assert.False(printed.WaitOne(0));
                UseBinPrintFiles();
                PrintQueue.InQueue(data);
                Assert.True(printed.WaitOne(60000));
            }
            finally
            {
                MainPrint.EndPrint();
                MainPrint.MsgPrintFinish -= finished;
            }
            string text = WaitForPdf(before, "Bella Hart");
            foreach (string value in new[] { "Veterinary Laboratory", "Hematology Report", "WBC", "23.4", "10^9/L", "6.0", "17.0", "HGB", "131" })
            {
                Assert.Contains(value, text);
            }
        }

        // MainPrint's preview on this thread; the dialog's Print button (Tag 0) is clicked as the toolbar
        // raises a mouse click on it, then the dialog is closed.
        static void Preview(PrintData data, bool print)
        {
            using (Forms.Timer closer = new Forms.Timer { Interval = 200 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (Forms.PrintPreviewDialog dialog in Forms.Application.OpenForms.OfType<Forms.PrintPreviewDialog>().Where(f => !f.InvokeRequired).ToList())
                    {
                        closer.Stop();
                        if (print)
                        {
                            Forms.ToolBar bar = dialog.Controls.OfType<Forms.ToolBar>().Single();
                            typeof(Forms.ToolBar).GetMethod("OnButtonClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                                .Invoke(bar, new object[] { new Forms.ToolBarButtonClickEventArgs(bar.Buttons.Cast<Forms.ToolBarButton>().First(b => 0.Equals(b.Tag))) });
                        }
                        dialog.Close();
                    }
                };
                closer.Start();
                MainPrint.PreviewPrint(data);
            }
        }

        // The LIS names its files from Application.StartupPath, here the test host's folder: they
        // are pointed at the same files in bin/.
        internal static void UseBinPrintFiles()
        {
            string bin = Environment.CurrentDirectory;
            MainPrint.TemplatePath = Path.Combine(bin, "PrintTemplate", "English");
            MainPrint.ConfigPath = Path.Combine(bin, "Config");
            SetStatic(typeof(PrintIDInfo), "idConfigFile", Path.Combine(bin, "Config", "Print", "PrintIDInfo.xml"));
            SetStatic(typeof(PrintSetInfo), "tplConfigFile", Path.Combine(bin, "Config", "Print", "TemplateConfig.xml"));
            SetStatic(typeof(PrintSetInfo), "printerInfoFile", Path.Combine(bin, "Config", "PrintInfo.ini"));
            PrintIDInfo.InitID();
            PrintSetInfo.InitPrintTemplateInfo();
        }

        internal static void SetStatic(Type type, string field, string value)
        {
            type.GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, value);
        }

        [Fact]
        public void MissingTemplateIsNotRead()
        {
            PrintFun fun = new PrintFun();
            Assert.False(fun.ReadTemplate(Path.Combine(Path.GetTempPath(), "no-such-template.xml")));
            Assert.False(fun.SetPrintData("PRINTID_COMMON_TITLE", "x"));
        }
    }
}
