/*
 * Tests the template library: a template written by TemplateWriter and read back by
 * TemplateReader, hit-testing and handle editing of drawing objects, conversion to printer dots by
 * Tpl39Converter, and print-ID loading by PrintIDManager. Each test that needs a file writes it
 * under a unique temp name and deletes it in a finally block, even when an assertion fails. Head
 * supplies the template header; the round-trip test checks that the reader returns the same header
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;
using GalviTor.DrawObjs;
using GalviTor.IDManager;
using GalviTor.TemplateConverter;
using GalviTor.TemplateManager;
using Xunit;

namespace LIS.Tests.Print
{
    public class TemplateTests
    {
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without hyphens, and name is appended as the
        /// extension, so tests never share a file.
        /// </summary>
        static string TempFile(string name) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);

        /// <summary>
        /// Every header field is set to a value the round-trip test can check. The 182 by 257 size
        /// matches B5 in millimetres.
        /// </summary>
        static TplHeadInfo Head() => new TplHeadInfo
        {
            TemplateName = "T1", PaperType = PaperType.B5, PaperSize = new Size(182, 257),
            PrintType = PrintType.Serial, Direction = Direction.Vertical, IsOnePageTwoReport = true, EnableGroupIndex = true
        };

        [Fact]
        public void WriterAndReaderKeepEveryObjectKindAndAttribute()
        {
            // Every attribute is given a non-default value, so any attribute the writer or reader
            // drops shows up as a mismatch below.
            var text = new DrawTextRect(10, 20, 30, 8, TextType.Title)
            {
                Text = "Title %s", Align = Alignment.Mid, LineAlign = StringAlignment.Center, Angle = 90,
                TextColor = Color.Red, BackColor = Color.Yellow, IsPrintBorderLine = true, PrintID = "PRINTID_COMMON_TITLE",
                IDVM = "IDVM_A", IdvmName = "A", GroupIndex = 2, BorderLineStyle = DashStyle.Dot, BorderLineWidth = 2,
                EveryPagePrint = false, PageRepeatPrint = true, IsPrint = false, Name = "title",
                TextFont = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold | FontStyle.Italic)
            };
            var pic = new DrawPicRect(5, 6, 40, 30) { PicFileName = "logo.png", PrintID = "PIC", GroupIndex = 1 };
            var line = new DrawLine(1, 2, 100, 2) { BorderLineColor = Color.Blue, PrintID = "PRINTID_COMMON_LINE" };
            // LowValueColor is left unset here; the assertion below expects it to read back as
            // red.
            var strip = new DrawStrip(7, 8, 60, 5) { ParamValue = 70, NormalColor = Color.Green, HighValueColor = Color.Purple, RectDis = 2, ParaRectWidth = 4 };
            // One cell carries a print ID and the other carries text, so both kinds of table cell
            // must survive in their original order.
            var table = new DrawTableProperty(0, 100, 120, 20, TextType.Lable) { Text = "table" };
            table.subObjs.Add(new DrawTextRect(0, 100, 60, 10, TextType.Edit) { PrintID = "PRINTID_STAT_STATIS_1" });
            table.subObjs.Add(new DrawTextRect(60, 100, 60, 10, TextType.Lable) { Text = "cell" });
            // The group holds one object of each kind so the type sequence can be compared after
            // reading.
            var group = new DrawBusinessObjs { Paper = PaperType.A5, TypeName = "Head" };
            group.ObjList.Add(new DrawLine(0, 0, 0, 50));
            group.ObjList.Add(new DrawPicRect(1, 1, 2, 2) { PicFileName = "g.bmp" });
            group.ObjList.Add(new DrawTextRect(3, 3, 4, 4, TextType.Edit) { Text = "g" });
            group.ObjList.Add(new DrawStrip(9, 9, 30, 3));

            string file = TempFile(".xml");
            try
            {
                // The reader returns objects in written order, and the index checks below depend
                // on that order.
                Assert.True(new TemplateWriter().Write(new ArrayList { text, pic, line, strip, table, group }, file, Head()));
                var reader = new TemplateReader();
                ArrayList objs = reader.Read(file);

                Assert.Equal(6, objs.Count);
                var t = Assert.IsType<DrawTextRect>(objs[0]);
                Assert.Equal((text.Rectangle, text.Text, text.Align, text.LineAlign, text.Angle, text.Type), (t.Rectangle, t.Text, t.Align, t.LineAlign, t.Angle, t.Type));
                Assert.Equal((Color.Red.ToArgb(), Color.Yellow.ToArgb(), true, "PRINTID_COMMON_TITLE", "IDVM_A", "A", 2), (t.TextColor.ToArgb(), t.BackColor.ToArgb(), t.IsPrintBorderLine, t.PrintID, t.IDVM, t.IdvmName, t.GroupIndex));
                // UniqueID is compared with the original, so reading keeps the stored ID instead
                // of assigning a new one.
                Assert.Equal((DashStyle.Dot, 2, false, true, false, "title", text.UniqueID), (t.BorderLineStyle, t.BorderLineWidth, t.EveryPagePrint, t.PageRepeatPrint, t.IsPrint, t.Name, t.UniqueID));
                // Fonts are compared by name, size and style, because the reader builds a new Font
                // object.
                Assert.Equal((text.TextFont.Name, 12f, FontStyle.Bold | FontStyle.Italic), (t.TextFont.Name, t.TextFont.Size, t.TextFont.Style));

                var p = Assert.IsType<DrawPicRect>(objs[1]);
                Assert.Equal((pic.Rectangle, "logo.png", "PIC", 1), (p.Rectangle, p.PicFileName, p.PrintID, p.GroupIndex));
                var l = Assert.IsType<DrawLine>(objs[2]);
                Assert.Equal((new Point(1, 2), new Point(100, 2), Color.Blue.ToArgb(), "PRINTID_COMMON_LINE"), (l.StartPoint, l.EndPoint, l.BorderLineColor.ToArgb(), l.PrintID));
                var s = Assert.IsType<DrawStrip>(objs[3]);
                Assert.Equal((strip.Rectangle, 70, Color.Green.ToArgb(), Color.Purple.ToArgb(), Color.Red.ToArgb(), 2, 4),
                    (s.Rectangle, s.ParamValue, s.NormalColor.ToArgb(), s.HighValueColor.ToArgb(), s.LowValueColor.ToArgb(), s.RectDis, s.ParaRectWidth));
                var tb = Assert.IsType<DrawTableProperty>(objs[4]);
                Assert.Equal((table.Rectangle, "table", 2), (tb.Rectangle, tb.Text, tb.subObjs.Count));
                Assert.Equal("PRINTID_STAT_STATIS_1", tb.subObjs[0].PrintID);
                Assert.Equal("cell", ((DrawTextRect)tb.subObjs[1]).Text);
                var g = Assert.IsType<DrawBusinessObjs>(objs[5]);
                Assert.Equal((PaperType.A5, "Head"), (g.Paper, g.TypeName));
                Assert.Equal(new[] { typeof(DrawLine), typeof(DrawPicRect), typeof(DrawTextRect), typeof(DrawStrip) }, g.ObjList.ConvertAll(o => o.GetType()));
                Assert.Equal("g.bmp", ((DrawPicRect)g.ObjList[1]).PicFileName);

                // ReadTemplateInfo takes no path, so it relies on the earlier Read call on the
                // same reader.
                TplHeadInfo h = reader.ReadTemplateInfo();
                Assert.Equal(("T1", PaperType.B5, new Size(182, 257), PrintType.Serial, Direction.Vertical, true, true),
                    (h.TemplateName, h.PaperType, h.PaperSize, h.PrintType, h.Direction, h.IsOnePageTwoReport, h.EnableGroupIndex));
                // The static lookup finds a group in the file by its type name and paper.
                Assert.Equal("Head", TemplateReader.ReadDrawBusinessObjs(file, "Head", PaperType.A5).TypeName);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void RectangleObjectsHitMoveAndResizeByHandle()
        {
            // Both rectangle kinds must behave the same way, so the same checks run on each.
            foreach (DrawObject o in new DrawObject[] { new DrawTextRect(10, 10, 20, 10, TextType.Edit), new DrawPicRect(10, 10, 20, 10) })
            {
                Assert.Equal(0, o.HitTest(new Point(29, 15)));      // on the right middle handle: body until selected
                o.IsSelected = true;
                Assert.Equal(4, o.HitTest(new Point(29, 15)));
                Assert.Equal(0, o.HitTest(new Point(15, 15)));
                Assert.Equal(-1, o.HitTest(new Point(50, 50)));

                // Traced values: the box starts at 10,10 with its right edge at 30 and bottom at
                // 20. Handle 5 moves the corner to 40,25, giving width 30 and height 15.
                // Move(5,-5) then shifts the left edge to 15 and the top to 5.
                o.MoveHandleTo(new Point(40, 25), 5);
                o.Move(5, -5);
                Assert.Equal((15, 5, 30, 15), (o.LeftX(), o.TopY(), o.Width(), o.Height()));
                // The right edge ends at 0 while the left edge stays at 15, so the width is -15.
                // Normalize swaps the edges to left 0 and width 15.
                o.MoveHandleTo(new Point(0, 5), (int)DrawObject.HandleType.HandleMiddleRight);   // dragged past the left edge
                o.Normalize();
                Assert.Equal((0, 15), (o.LeftX(), o.Width()));
            }
        }

        [Fact]
        public void LineHitMoveAndResizeByHandle()
        {
            // The line has slope 0.5, so 50,25 lies on it. A point 1 unit off still hits, while a
            // point 5 units off misses.
            var line = new DrawLine(0, 0, 100, 50);
            Assert.Equal(0, line.HitTest(new Point(50, 25)));
            Assert.Equal(0, line.HitTest(new Point(50, 26)));
            Assert.Equal(-1, line.HitTest(new Point(50, 30)));
            Assert.Equal(-1, line.HitTest(new Point(110, 55)));   // beyond the end point
            line.IsSelected = true;
            // Handle 2 is the end point, and it only reports as a handle once the line is
            // selected.
            Assert.Equal(2, line.HitTest(new Point(100, 50)));

            // Handle 2 moves the end to 20,60. Move(10,10) then shifts both ends, giving 10,10 and
            // 30,70.
            line.MoveHandleTo(new Point(20, 60), 2);
            line.Move(10, 10);
            Assert.Equal((new Point(10, 10), new Point(30, 70)), (line.StartPoint, line.EndPoint));
            Assert.True(line.IntersectsWith(new Rectangle(25, 0, 10, 20)));   // bounding box
            // The line's box reaches y 70, beyond the 40-high rectangle, so the rectangle does not
            // contain it.
            Assert.False(line.Contains(new Rectangle(0, 0, 40, 40)));
        }

        [Fact]
        public void Converts3900TemplateInDeviceDots()
        {
            var text = new DrawTextRect(100, 20, 50, 10, TextType.Lable) { Align = Alignment.Mid, IsPrintBorderLine = true, PrintID = "IDS_NAME" };
            string src = TempFile(".xml"), des = TempFile(".xml");
            try
            {
                new TemplateWriter().Write(new ArrayList { text, new DrawLine(0, 100, 100, 100) }, src, Head());
                Assert.True(new Tpl39Converter().TplTo3900(des, src));   // printer: 72 dpi, mm * 0.0394 * 72
                var doc = new XmlDocument();
                doc.Load(des);
                var rect = (XmlElement)doc.SelectSingleNode("/template/static/rect");
                // Worked example: 100 mm * 0.0394 * 72 = 283.68, rounded to 284. Likewise 20 gives
                // 57, 150 gives 426 and 30 gives 85.
                Assert.Equal(("284", "57", "426", "85"), (rect.GetAttribute("x1"), rect.GetAttribute("y1"), rect.GetAttribute("x2"), rect.GetAttribute("y2")));
                var t = (XmlElement)doc.SelectSingleNode("/template/static/text");
                // The text is placed at the box's left edge and bottom (85). x_begin and x_end
                // span the box width from 284 to 426.
                Assert.Equal(("284", "85", "284", "426"), (t.GetAttribute("x"), t.GetAttribute("y"), t.GetAttribute("x_begin"), t.GetAttribute("x_end")));
                var l = (XmlElement)doc.SelectSingleNode("/template/static/line");
                // The line at y 100 mm becomes 284 dots, and its right end at x 100 also becomes
                // 284.
                Assert.Equal(("0", "284", "284"), (l.GetAttribute("x1"), l.GetAttribute("y1"), l.GetAttribute("x2")));
            }
            finally
            {
                File.Delete(src);
                File.Delete(des);
            }
        }

        [Fact]
        public void PrintIdManagerListsIdsAndRefusesUnknownSection()
        {
            string file = TempFile(".xml");
            // The Head section holds IDs 1000 and 1001. The Empty section has no ID entries.
            File.WriteAllText(file, "<IDs><Section name=\"Head\"><ID id=\"1000\" strId=\"A\" text=\"a\"/><ID id=\"1001\" strId=\"B\" text=\"b\"/></Section><Section name=\"Empty\"/></IDs>");
            try
            {
                var manager = new PrintIDManager();
                Assert.True(manager.LoadPrintId(file));
                Assert.Equal(new[] { "A", "B" }, manager.IdList.ConvertAll(i => i.strId));
                // An unknown section is refused.
                Assert.False(manager.AddNewId("Missing", "C", "c"));
                // A section with no existing IDs is refused as well.
                Assert.False(manager.AddNewId("Empty", "C", "c"));
                Assert.True(manager.AddNewId("Head", "C", "c"));
                // The new ID follows the section's last ID, so 1001 becomes 1002.
                Assert.Equal("1002", manager.GetIdByStr("C"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
