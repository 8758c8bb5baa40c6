/*
 * Prints or previews the designed template as a single page. LoadTemplateData must run first to
 * fill printList. PrintTemplate or PreviewTemlate then sizes the page from the template header
 * through SetPage before Print or the preview dialog raises the print events. OnBeginPrint sets
 * the printer resolution when running on Mono, and OnPrintPage draws every stored object in pixel
 * units and ends after one page.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using GalviTor.Common;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 打印和预览设计中的模版：对象用自己的Print方法画在一页纸上，纸张大小取模版头信息。
    /// 编辑域以当前文字作为打印数据，所以打印出来和设计时看到的一样
    /// </summary>
    public class PrintCustomTemplate : PrintDocument
    {
        private List<DrawObject> printList = new List<DrawObject>();

        public void LoadTemplateData(GraphicsList list)
        {
            printList.Clear();
            // Walking backwards makes the frontmost object (index 0) print last, so it lands on
            // top. The object returned by Clone(true) is stored instead of the list item.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                DrawObject obj = list[i].Clone(true);
                DrawTextRect text = obj as DrawTextRect;
                // Tables are excluded even though they are text rectangles.
                if (text != null && text.Type == TextType.Edit && !(text is DrawTableProperty))
                {
                    text.SetData(text.Text);
                }
                printList.Add(obj);
            }
        }

        private void SetPage(TplHeadInfo info)
        {
            DocumentName = info.TemplateName;
            // 纸张大小以百分之一英寸为单位
            PaperSize paper = new PaperSize(info.PaperType.ToString(),
                (int)(info.PaperSize.Width * 100 / 25.4), (int)(info.PaperSize.Height * 100 / 25.4));
            DefaultPageSettings.PaperSize = paper;
            DefaultPageSettings.Landscape = false;
            DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
        }

        public void PrintTemplate(TplHeadInfo info)
        {
            SetPage(info);
            try
            {
                Print();
            }
            catch (InvalidPrinterException e)
            {
                // Only InvalidPrinterException is caught. It is logged and the user is told there
                // is no valid printer, and any other exception propagates.
                ExceptionLog.WriteToLogFile(e);
                MessageBox.Show(ResourceManager.GetString("NoValidPrinter"));
            }
        }

        public void PreviewTemlate(TplHeadInfo info)
        {
            SetPage(info);
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            dialog.Document = this;
            dialog.WindowState = FormWindowState.Maximized;
            dialog.ShowDialog();
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Mono: libgdiplus clips DrawString's layout rectangle in PostScript points on printer
            // graphics, so at any resolution but 72 dpi the text of the text rectangles is lost.
            if (System.Type.GetType("Mono.Runtime") != null)
            {
                PrinterResolution resolution = new PrinterResolution();
                resolution.Kind = PrinterResolutionKind.Custom;
                resolution.X = 72;
                resolution.Y = 72;
                DefaultPageSettings.PrinterResolution = resolution;
            }
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // In pixel units the coordinates each object draws with are device pixels, which on
            // Mono follow the 72 dpi set in OnBeginPrint.
            e.Graphics.PageUnit = GraphicsUnit.Pixel;
            foreach (DrawObject obj in printList)
            {
                obj.Print(e.Graphics);
            }
            // Only one page is ever printed, and nothing is continued onto a second page.
            e.HasMorePages = false;
        }
    }
}
