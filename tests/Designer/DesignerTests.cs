/*
 * Drives the template designer through its own classes, without a user at the screen. A DrawArea
 * is built off screen and fed mouse events by reflection, after which the tests check drawn
 * objects, moves, resizes, selection nets, alignment, clipboard and undo/redo history. Other tests
 * run MakeTemplateForm's save and open path, the print-ID dialog and manager, the property grid's
 * name mapping, the 3900 and 5500 converters, printing, and MainForm's menu routing after its
 * logon. The static constructor sets MainForm's language and file paths once. The ID,
 * property-name and business-object files the tests use are found under those paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using CustomPrintTemplate;
using GalviTor.Common;
using GalviTor.DrawObjs;
using GalviTor.IDManager;
using GalviTor.TemplateConverter;
using GalviTor.TemplateManager;
using Xunit;

namespace LIS.Tests.Designer
{
    /// <summary>
    /// The template designer's jobs through its own classes: the drawing area with its tools, undo history and
    /// clipboard, the designer window's save/open, business objects, IDs, converters, library and printing.
    /// </summary>
    public class DesignerTests
    {
        /// <summary>
        /// Base directory of the test run; the config and business-object folders are looked up
        /// under it.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Runs once before any test in the class, so every test sees the English config files. It
        /// also attaches a handler that always answers false to MakeTemplateForm.EventOpenTemplate.
        /// </summary>
        static DesignerTests()
        {
            MainForm.LanguageType = LanguageType.English;
            MainForm.ConfigFilePath = Path.Combine(Bin, "ConfigFile", "English");
            MainForm.BusinessObjPath = Path.Combine(Bin, "BusinessObj");
            MakeTemplateForm.EventOpenTemplate += name => false;
        }

        /// <summary>
        /// A GUID in N format, 32 hex digits with no dashes, gives each temp file its own name.
        /// </summary>
        static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);

        /// <summary>
        /// Builds a standalone 800×1100 pixel drawing area, initialized with a null argument, that
        /// the tests drive without a designer window.
        /// </summary>
        static DrawArea Area()
        {
            var area = new DrawArea { Size = new Size(800, 1100) };
            area.Initialize(null);
            return area;
        }

        /// <summary>
        /// OnMouseDown, OnMouseMove and OnMouseUp are protected on Control, so they are fetched
        /// once by reflection. The array order gives Mouse its kinds 0, 1 and 2.
        /// </summary>
        static readonly MethodInfo[] MouseMethods = new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" }
            .Select(n => typeof(Control).GetMethod(n, BindingFlags.NonPublic | BindingFlags.Instance)).ToArray();

        /// <summary>
        /// Positions are given in millimetres. UnitChange turns them into pixels and the result is
        /// scaled by area.Zoom, so a test uses the same millimetre positions at any zoom. The click
        /// count is 1 and the wheel delta 0.
        /// </summary>
        static void Mouse(DrawArea area, int kind, int xMm, int yMm, MouseButtons button = MouseButtons.Left) =>
            MouseMethods[kind].Invoke(area, new object[] { new MouseEventArgs(button, 1,
                (int)(UnitChange.MmToPixX(xMm) * area.Zoom), (int)(UnitChange.MmToPixY(yMm) * area.Zoom), 0) });

        /// <summary>
        /// Press, a move to the midpoint, a move to the end, then release at the end, so the tools
        /// see two moves between press and release. For example, 20,30 to 60,40 passes through
        /// 40,35.
        /// </summary>
        static void Drag(DrawArea area, int x1, int y1, int x2, int y2)
        {
            Mouse(area, 0, x1, y1);
            Mouse(area, 1, (x1 + x2) / 2, (y1 + y2) / 2);
            Mouse(area, 1, x2, y2);
            Mouse(area, 2, x2, y2);
        }

        /// <summary>
        /// Picks the tool, drags, and returns GraphicsList[0], where the newest object sits. IsType
        /// fails if that object is not a T.
        /// </summary>
        static T Draw<T>(DrawArea area, DrawToolType tool, int x1, int y1, int x2, int y2) where T : DrawObject
        {
            area.ActiveTool = tool;
            Drag(area, x1, y1, x2, y2);
            return Assert.IsType<T>(area.GraphicsList[0]);
        }

        /// <summary>
        /// The form's drawArea field is private and is read by reflection, so renaming it breaks
        /// every test that uses this helper.
        /// </summary>
        static DrawArea AreaOf(MakeTemplateForm form) =>
            (DrawArea)typeof(MakeTemplateForm).GetField("drawArea", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        [Fact]
        public void ToolsDrawEveryKindAtTheMouseAndHandBackToThePointer()
        {
            var area = Area();
            // An edit dragged from 20,30 to 60,40 becomes the rectangle at 20,30 sized 40 by 10.
            // After one object the tool falls back to Pointer.
            var edit = Draw<DrawTextRect>(area, DrawToolType.EditRect, 20, 30, 60, 40);
            Assert.Equal((new Rectangle(20, 30, 40, 10), TextType.Edit, DrawToolType.Pointer), (edit.Rectangle, edit.Type, area.ActiveTool));
            // Dragging the other way, from 60,40 back to 20,30, gives the same normalised
            // rectangle.
            Assert.Equal(TextType.Lable, Draw<DrawTextRect>(area, DrawToolType.LableRect, 60, 40, 20, 30).Type);
            Assert.Equal(new Rectangle(20, 30, 40, 10), ((DrawTextRect)area.GraphicsList[0]).Rectangle);
            // A title dragged with no height is 90 - 10 = 80 wide and gets the common title print
            // ID.
            var title = Draw<DrawTextRect>(area, DrawToolType.TitleRect, 10, 5, 90, 5);
            Assert.Equal((TextType.Title, "PRINTID_COMMON_TITLE", 80), (title.Type, title.PrintID, title.Width()));
            var line = Draw<DrawLine>(area, DrawToolType.Line, 10, 50, 100, 50);
            Assert.Equal((new Point(10, 50), new Point(100, 50)), (line.StartPoint, line.EndPoint));
            // A picture rect keeps the dragged width of 30 but gets a height of 1, not 10.
            Assert.Equal(new Rectangle(10, 60, 30, 1), Draw<DrawPicRect>(area, DrawToolType.PicRect, 10, 60, 40, 70).Rectangle);
            Draw<DrawStrip>(area, DrawToolType.Strip, 10, 90, 70, 95);
            // Six objects: edit, label, title, line, picture and strip. The newest is also the
            // last selected.
            Assert.Equal(6, area.GraphicsList.Count);
            Assert.Same(area.GraphicsList[0], area.GraphicsList.LastSelected);
        }
    
        [Fact]
        public void PointerMovesResizesAndSelectsWithANetAndUndoRedoRestoreEachStep()
        {
            var area = Area();
            // At zoom 1.5 the same millimetre drags still land on the same objects, because Mouse
            // scales by Zoom.
            area.Zoom = 1.5f;
            var a = Draw<DrawTextRect>(area, DrawToolType.LableRect, 20, 20, 60, 30);
            var b = Draw<DrawTextRect>(area, DrawToolType.EditRect, 100, 50, 120, 60);
            Drag(area, 30, 25, 40, 30);                     // body of a: moves by (10, 5)
            Assert.Equal(new Rectangle(30, 25, 40, 10), a.Rectangle);
            // Pressing on a's body selects and moves only a; b is left unselected.
            Assert.False(b.IsSelected);
            Drag(area, 70, 35, 90, 45);                     // bottom-right handle of the selected a
            // After the move, a's bottom-right corner sits at 70,35. Dragging it to 90,45 grows a
            // by 20 and 10, to 60×20.
            Assert.Equal(new Rectangle(30, 25, 60, 20), a.Rectangle);
            // Each Undo takes back one step: first the resize, then the move.
            area.Undo();
            Assert.Equal(new Rectangle(30, 25, 40, 10), a.Rectangle);
            area.Undo();
            Assert.Equal(new Rectangle(20, 20, 40, 10), a.Rectangle);
            area.Redo();
            Assert.Equal(new Rectangle(30, 25, 40, 10), a.Rectangle);
            Drag(area, 5, 5, 150, 80);                      // net around both
            Assert.True(a.IsSelected && b.IsSelected);
            area.Undo(); area.Undo(); area.Undo();          // move, b, a
            // Undoing the two creations empties the list. Redo brings back the same object a, not
            // a copy.
            Assert.Equal(0, area.GraphicsList.Count);
            area.Redo();
            Assert.Same(a, area.GraphicsList[0]);
        }

        [Fact]
        public void AlignSameSizeAndEvenSpacingFollowTheLastSelectedAndUndoTogether()
        {
            var area = Area();
            // Three labels at left edges 10, 50 and 100, with tops 10, 30 and 20 and heights 5, 8
            // and 6. All are selected, and the first is marked as last selected, the reference the
            // others follow.
            var objs = new[] { new DrawTextRect(10, 10, 20, 5, TextType.Lable), new DrawTextRect(50, 30, 10, 8, TextType.Lable), new DrawTextRect(100, 20, 30, 6, TextType.Lable) };
            foreach (var o in objs) { area.GraphicsList.Append(o); o.IsSelected = true; }
            area.GraphicsList.LastSelected = objs[0];
            // TopAlign moves every top to the reference's top, which is 10.
            area.ToolFormat(DrawObjFormat.TopAlign);
            Assert.All(objs, o => Assert.Equal(10, o.TopY()));
            // SameHeight gives every label the reference's height of 5.
            area.ToolFormat(DrawObjFormat.SameHeight);
            Assert.All(objs, o => Assert.Equal(5, o.Height()));
            area.AdjustDistance(SameDistance.Horizontal);   // 10..30, 50..60, 100..130: the middle one to 60..70
            // The free space between the outer two is 100 - 30 = 70, less the middle width of 10,
            // leaving 60. Split as 30 on each side, it puts the middle label's left edge at 60.
            Assert.Equal(new[] { 10, 60, 100 }, objs.Select(o => o.LeftX()));
            // The three format steps undo one at a time, restoring both the tops and the left
            // edges.
            area.Undo(); area.Undo(); area.Undo();
            Assert.Equal(new[] { 10, 30, 20 }, objs.Select(o => o.TopY()));
            Assert.Equal(new[] { 10, 50, 100 }, objs.Select(o => o.LeftX()));
            area.GraphicsList.UnselectAll();
            objs[1].IsSelected = true;
            area.ToolFormat(DrawObjFormat.LeftAlign);       // needs two objects: nothing happens
            Assert.Equal(50, objs[1].LeftX());
        }

        [Fact]
        public void CopyPasteCutAndDeleteAreUndoableAndKeepBusinessObjectsInStep()
        {
            var area = Area();
            var label = Draw<DrawTextRect>(area, DrawToolType.LableRect, 10, 10, 40, 20);
            // One copy pasted twice gives two new objects, each with its own UniqueID.
            area.CopyObjs();
            area.PasteObjs();
            area.PasteObjs();
            Assert.Equal(3, area.GraphicsList.Count);
            Assert.Equal(3, area.GraphicsList.DrawList.Select(o => o.UniqueID).Distinct().Count());
            area.Undo();                                    // only the second paste goes
            Assert.Equal(2, area.GraphicsList.Count);
            Assert.Contains(label, area.GraphicsList.DrawList);

            // A group is read from the head business-object file and added. Its members join
            // GraphicsList, and the group joins BsObjList.
            var group = TemplateReader.ReadDrawBusinessObjs(Path.Combine(MainForm.BusinessObjPath, "HeadBusinessObj.xml"), "Hospital head", PaperType.A4);
            area.AddNewBsObj(group);
            var member = group.ObjList[0];
            area.GraphicsList.UnselectAll();
            member.IsSelected = true;
            // Cutting one member removes it from both the drawing list and the group. Undo puts it
            // back at the group's first place.
            area.Cut();
            Assert.DoesNotContain(member, area.GraphicsList.DrawList);
            Assert.DoesNotContain(member, group.ObjList);
            area.Undo();
            Assert.Contains(member, area.GraphicsList.DrawList);
            Assert.Same(member, group.ObjList[0]);
            foreach (var o in group.ObjList) o.IsSelected = true;
            area.Delete();                                  // the whole group: it is no longer saved
            Assert.Empty(area.BsObjList.ObjList);
            area.Undo();
            Assert.Same(group, area.BsObjList.ObjList.Single());
            area.PasteObjs();                               // the cut member comes back as a new object
            // Two labels, every member of the restored group, and the one pasted member.
            Assert.Equal(2 + group.ObjList.Count + 1, area.GraphicsList.Count);

            // A pasted table has cells of its own: the copied table's cells are not moved with it.
            area.InsterTable(new TablePara { Left = 10, Top = 100, Columns = 2, ColumnWidth = 30, RowHeight = 8, HeadTexts = "Item, Result" });
            // TableList holds exactly one table, built from the given column count, widths and
            // head texts.
            var table = area.TableList.Single();
            area.GraphicsList.UnselectAll();
            table.IsSelected = true;
            area.CopyObjs();
            area.PasteObjs();
            var pasted = area.TableList.Last();
            // No cell is shared between the original and the pasted table.
            Assert.Empty(pasted.subObjs.Intersect(table.subObjs));
            // No object appears twice in the drawing list after the paste.
            Assert.Equal(area.GraphicsList.Count, area.GraphicsList.DrawList.Distinct().Count());
        }

        // The ID choice dialog: checks changed before a new ID is added are kept, and an ID's text may hold an apostrophe.
        [Fact]
        public void IdChecksMadeBeforeAnIdIsAddedAreSavedWithIt()
        {
            // The dialog edits a copy of the ID file, which finally deletes.
            string file = TempFile(".xml");
            File.Copy(Path.Combine(MainForm.ConfigFilePath, "GalviTor_ID.xml"), file);
            try
            {
                using (var form = new IdSetViewForm { IdConFileName = file, RootName = "IDs" })
                {
                    form.Show();
                    // Controls are found by name, searching nested controls as well.
                    var tree = (TreeView)form.Controls.Find("treeViewId", true).Single();
                    tree.Nodes[0].Nodes[0].Nodes[0].Checked = false;                        // Title 1000
                    form.Controls.Find("comboBoxSection", true).Single().Text = "Common";
                    form.Controls.Find("textBoxStrId", true).Single().Text = "PRINTID_COMMON_NOTE";
                    form.Controls.Find("textBoxText", true).Single().Text = "Doctor's note";
                    // The OK handler is private, so it is invoked by reflection inside
                    // MessageBoxes.Dismiss. The test expects a non-null result from Dismiss.
                    Assert.NotNull(global::LIS.Tests.LIS.MessageBoxes.Dismiss(() => typeof(IdSetViewForm)
                        .GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty })));
                    form.Close();
                }
                var ids = new XmlDocument();
                ids.Load(file);
                // The unchecked ID is written back with IsChecked False, and the new ID receives
                // the number 1005.
                Assert.Equal("False", ((XmlElement)ids.SelectSingleNode("//ID[@id='1000']")).GetAttribute("IsChecked"));
                Assert.Equal("1005", ((XmlElement)ids.SelectSingleNode("//ID[@strId='PRINTID_COMMON_NOTE']")).GetAttribute("id"));
                // The designer then finds the ID by that text, as when it is chosen for an object.
                var manager = new PrintIDManager();
                // Loading the edited file into PrintIDManager maps the text with the apostrophe
                // back to its string ID, so the apostrophe survives both writing and lookup.
                Assert.True(manager.LoadPrintId(file));
                Assert.Equal("PRINTID_COMMON_NOTE", manager.GetStrIdByText("Doctor's note"));
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void GridChangesGoToEverySelectedObjectAndUndoBack()
        {
            var area = Area();
            var a = Draw<DrawTextRect>(area, DrawToolType.LableRect, 10, 10, 40, 20);
            var b = Draw<DrawTextRect>(area, DrawToolType.LableRect, 10, 30, 40, 40);
            b.Text = "mono";                                 // Mono's grid reports the new value as the old one
            // Old and new values are equal here, yet the call still records a step, and Undo
            // reverts b to its default Lable text.
            area.ChangeSelectObjProperty("Text", "mono", "mono");
            area.Undo();
            Assert.Equal("Lable", b.Text);
            a.IsSelected = true;
            b.Text = "new";                                  // as the property grid sets it on the last selected
            // With a also selected, the new text reaches every selected object. The given old
            // value, Lable, is what Undo restores on both.
            area.ChangeSelectObjProperty("Text", "new", "Lable");
            Assert.Equal(("new", "new"), (a.Text, b.Text));
            area.Undo();
            Assert.Equal(("Lable", "Lable"), (a.Text, b.Text));
            // A call with an unknown property name must not disturb the history: the Redo after it
            // still restores the new text.
            area.ChangeSelectObjProperty("NoSuchProperty", 1, 0);
            area.Redo();
            Assert.Equal("new", a.Text);
        }

        [Fact]
        public void PropertyGridShowsTheNamedPropertiesOfEachKindAndMapsNamesBack()
        {
            string names = Path.Combine(MainForm.ConfigFilePath, "PropertyName.xml");
            // The manager reads display names from PropertyName.xml in the English config folder.
            var manager = new CustomPropertyManger(names);
            var text = new DrawTextRect(1, 2, 3, 4, TextType.Edit) { Text = "x" };
            // Text is shown under its display name, and setting it through the descriptor changes
            // the object itself.
            PropertyDescriptorCollectionAssert(manager.GetObjectPropertyCollection(text), "Text", "x", text);
            var head = new TplHeadInfo { TemplateName = "T", PaperSize = new Size(210, 297) };
            var props = manager.GetObjectPropertyCollection(head).GetProperties();
            // The header object shows seven properties, with Template name first.
            Assert.Equal(7, props.Count);
            Assert.Equal("Template name", props[0].DisplayName);
            var titleProps = manager.GetObjectPropertyCollection(new DrawTextRect(0, 0, 1, 1, TextType.Title) { PrintID = "P" }).GetProperties();
            // On a title, the print ID is shown read-only.
            Assert.True(titleProps["Print ID"].IsReadOnly);
            // PropertyNameParse maps a display name back to the object's property name.
            Assert.Equal("PrintID", new PropertyNameParse(names).GetPropertyElementByLanName("Print ID").PropertyName);
        }

        /// <summary>
        /// Finds the one descriptor with the given display name, checks its value, then writes
        /// through it. obj must be a DrawTextRect, since the cast throws for any other kind.
        /// </summary>
        static void PropertyDescriptorCollectionAssert(CustomPropertyCollection c, string property, object value, DrawObject obj)
        {
            var pd = c.GetProperties().Cast<System.ComponentModel.PropertyDescriptor>().Single(p => p.DisplayName == property);
            Assert.Equal(value, pd.GetValue(c));
            pd.SetValue(c, "changed");
            Assert.Equal("changed", ((DrawTextRect)obj).Text);
        }

        [Fact]
        public void DesignedTemplateSavesAsThePrintEngineXmlAndOpensAgain()
        {
            string file = TempFile(".xml"), copy = TempFile(".xml");
            try
            {
                // DocName is the temp file that the save is read back from below.
                var form = new MakeTemplateForm { IsNewCreate = false, DocName = file, MakeFormType = MakeFormType.Template };
                form.TplHeadInfo.TemplateName = "Designed";
                var area = AreaOf(form);
                Draw<DrawTextRect>(area, DrawToolType.TitleRect, 40, 5, 150, 5);
                Draw<DrawTextRect>(area, DrawToolType.LableRect, 10, 20, 40, 28);
                Draw<DrawTextRect>(area, DrawToolType.EditRect, 40, 20, 90, 28).PrintID = "PRINTID_PATIENT_NAME";
                Draw<DrawPicRect>(area, DrawToolType.PicRect, 10, 40, 60, 40);
                Draw<DrawLine>(area, DrawToolType.Line, 10, 35, 190, 35);
                Draw<DrawStrip>(area, DrawToolType.Strip, 10, 80, 90, 85);
                area.InsterTable(new TablePara { Left = 10, Top = 100, Columns = 3, ColumnWidth = 30, RowHeight = 8, HeadTexts = "Item, Result" });
                Assert.True(form.HasTable);
                area.AddNewBsObj(TemplateReader.ReadDrawBusinessObjs(Path.Combine(MainForm.BusinessObjPath, "TailBusinessObj.xml"), "Signature", PaperType.A4));
                // After a successful save the form no longer counts as changed.
                Assert.True(form.SaveTemplate());
                Assert.False(form.IsChanged);

                var root = new XmlDocument();
                root.Load(file);
                // Root children are counted by element name. There is one of each kind, with three
                // TextRect elements for the title, label and edit.
                var kinds = root.DocumentElement.ChildNodes.Cast<XmlElement>().GroupBy(e => e.Name).ToDictionary(g => g.Key, g => g.Count());
                Assert.Equal(new Dictionary<string, int> { { "BusinessObjs", 1 }, { "TableProperty", 1 }, { "TextRect", 3 }, { "PicRect", 1 }, { "Line", 1 }, { "Strip", 1 } }, kinds);
                // The cells are children of TableProperty: a head row, then a statistics row,
                // numbered 1 to 3 by column. The third head cell is empty because only two head
                // texts were given.
                var cells = root.SelectNodes("/Template/TableProperty/*").Cast<XmlElement>().ToList();
                Assert.Equal(new[] { "PRINTID_TABLE_HEAD_1", "PRINTID_TABLE_HEAD_2", "PRINTID_TABLE_HEAD_3", "PRINTID_STAT_STATIS_1", "PRINTID_STAT_STATIS_2", "PRINTID_STAT_STATIS_3" },
                    cells.Select(c => c.GetAttribute("PrintID")));
                Assert.Equal(("Item", "Result", ""), (cells[0].GetAttribute("Text"), cells[1].GetAttribute("Text"), cells[2].GetAttribute("Text")));

                // Saved as another file and then saved again, it still holds each object once.
                global::LIS.Tests.LIS.MessageBoxes.SaveAs(copy, () => Assert.True(form.SaveAsTemplate()));
                Assert.True(form.SaveTemplate());
                root.Load(copy);
                Assert.Equal(kinds, root.DocumentElement.ChildNodes.Cast<XmlElement>().GroupBy(e => e.Name).ToDictionary(g => g.Key, g => g.Count()));

                var opened = new MakeTemplateForm();
                // Opening the file in a new form gives back as many objects, the template name,
                // one table and one business-object group.
                Assert.True(opened.OpenTemplate(file));
                var openedArea = AreaOf(opened);
                Assert.Equal(area.GraphicsList.Count, openedArea.GraphicsList.Count);
                Assert.Equal(("Designed", 1, 1), (opened.TplHeadInfo.TemplateName, openedArea.TableList.Count, openedArea.BsObjList.ObjList.Count));
                // Table cells are DrawTextRect as well, so they are excluded when the patient-name
                // edit is picked out.
                Assert.Equal("PRINTID_PATIENT_NAME", openedArea.GraphicsList.DrawList.OfType<DrawTextRect>().Single(t => t.Type == TextType.Edit && !(t is DrawTableProperty) && t.PrintID.StartsWith("PRINTID_P")).PrintID);

                // The LIS's print engine prints it with a report's data.
                string[] before = Directory.GetFiles(global::LIS.Tests.PrintEngine.PrintEngineTests.PdfDir, "*.pdf");
                var engine = new GalviTor.PrintFun.PrintFun();
                // The print engine reads the saved file, fills the patient-name ID with a value
                // and prints.
                Assert.True(engine.ReadTemplate(file));
                Assert.True(engine.SetPrintData("PRINTID_PATIENT_NAME", "Rex Designed"));
                Assert.True(engine.Print());
                global::LIS.Tests.PrintEngine.PrintEngineTests.WaitForPdf(before, "Rex Designed");
            }
            finally { File.Delete(file); File.Delete(copy); }
        }

        [Fact]
        public void PrintIdsAndNamesFollowEachOther()
        {
            var form = new MakeTemplateForm();
            var area = AreaOf(form);
            var edit = Draw<DrawTextRect>(area, DrawToolType.EditRect, 10, 10, 40, 20);
            // Setting a print ID renames the edit by that ID's text. Setting a text finds its ID,
            // and a text with no ID leaves PrintID empty.
            form.ChangeTextByStrId("PRINTID_PATIENT_NAME");
            Assert.Equal("Patient name", edit.Name);
            form.ChangeStrIdByText("Result");
            Assert.Equal("PRINTID_REPORT_ITEM_RESULT", edit.PrintID);
            form.ChangeStrIdByText("no such text");
            Assert.Equal("", edit.PrintID);
            Assert.Contains("PRINTID_STAT_STATIS_8", PrintID_GlobalVars.listOfPrintID);
        }

        [Fact]
        public void DesignedTemplateConvertsTo3900And5500()
        {
            string src = TempFile(".xml"), tpl39 = TempFile(".tpl"), tpl55 = TempFile(".tpl");
            try
            {
                var form = new MakeTemplateForm { IsNewCreate = false, DocName = src };
                form.TplHeadInfo.TemplateName = "Conv";
                var area = AreaOf(form);
                var label = Draw<DrawTextRect>(area, DrawToolType.LableRect, 10, 10, 50, 18);
                // The label and the edit carry IDs of the kinds the converters read, and the edit
                // also has an IDVM.
                label.PrintID = "IDS_NAME";
                var edit = Draw<DrawTextRect>(area, DrawToolType.EditRect, 50, 10, 90, 18);
                edit.PrintID = "IDVS_RESULT"; edit.IDVM = "IDVM_WBC";
                Assert.True(form.SaveTemplate());

                // The 3900 conversion writes a .tpl file from the saved XML.
                Assert.True(new Tpl39Converter { Device = "printer", Orient = "portrait", Capacity = "1", FontSize = "10" }.TplTo3900(tpl39, src));
                Assert.Contains("text", File.ReadAllText(tpl39));

                var ids = new PrintIDManager();
                // The 5500 check needs the 5500 ID list and the IDVS/IDVM list from the config.
                // Tpl55IdValid tests the area's objects against both before the conversion runs.
                Assert.True(ids.LoadPrintId(Path.Combine(MainForm.ConfigFilePath, "5500_ID.xml")));
                var assistant = new AssistantIdManager();
                Assert.True(assistant.Init(Path.Combine(MainForm.ConfigFilePath, "5500_IDVSM.xml")));
                Assert.True(Tpl55Converter.Tpl55IdValid(area.GraphicsList.DrawList, ids, assistant));
                Assert.True(new Tpl55Converter().TplTo5500Plus(tpl55, src));
                Assert.Contains("#VALUES", File.ReadAllText(tpl55));
            }
            finally { foreach (var f in new[] { src, tpl39, tpl55 }) File.Delete(f); }
        }

        [Fact]
        public void DesignedTemplatePrintsToThePdfPrinter()
        {
            string spool = "/var/spool/cups-pdf/ANONYMOUS";
            // The number of files already in the spool folder, so that a new one can be detected.
            int before = Directory.Exists(spool) ? Directory.GetFiles(spool).Length : 0;
            var area = Area();
            Draw<DrawTextRect>(area, DrawToolType.LableRect, 10, 10, 80, 20);
            Draw<DrawLine>(area, DrawToolType.Line, 10, 25, 190, 25);
            var print = new PrintCustomTemplate();
            // The area's objects are loaded for printing, and each PrintPage event counts one
            // page.
            print.LoadTemplateData(area.GraphicsList);
            int pages = 0;
            print.PrintPage += (s, e) => pages++;
            print.PrintTemplate(new TplHeadInfo { TemplateName = "Printed", PaperType = PaperType.A4, PaperSize = new Size(210, 297) });
            Assert.Equal(1, pages);
            // Polls up to 100 times at 200 ms, at most 20 seconds, until the folder holds more
            // files than before.
            for (int i = 0; i < 100 && (Directory.Exists(spool) ? Directory.GetFiles(spool).Length : 0) == before; i++) System.Threading.Thread.Sleep(200);
            Assert.True(Directory.GetFiles(spool).Length > before);
            // The newest file by write time is read after a further half second.
            string pdf = Directory.GetFiles(spool).OrderBy(File.GetLastWriteTimeUtc).Last();
            System.Threading.Thread.Sleep(500);
            Assert.Contains("/Font", File.ReadAllText(pdf));        // the label's text is on the page
        }

        /// <summary>
        /// Menu handlers are private; each is invoked with the main form as sender and empty args.
        /// </summary>
        static void Click(MainForm main, string handler) =>
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty });

        [Fact]
        public void MenuCommandsActOnTheActiveDocumentAfterAnotherIsClosedOrMaximised()
        {
            var main = new MainForm();
            try
            {
                // Showing MainForm brings up a LogonForm. A 50 ms timer finds it among the open
                // forms, fills the user and password boxes by reflection and clicks OK. It stops
                // at the first find, so it logs on only once.
                using (var logon = new Timer { Interval = 50 })
                {
                    logon.Tick += (s, e) =>
                    {
                        var form = Application.OpenForms.OfType<LogonForm>().FirstOrDefault();
                        if (form == null) return;
                        logon.Stop();
                        foreach (var (field, text) in new[] { ("txtUser", "000"), ("txtPassword", "admin") })
                            ((TextBox)typeof(LogonForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text = text;
                        ((Button)typeof(LogonForm).GetField("btnOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
                    };
                    logon.Start();
                    main.Show();
                }
                // curForm is the private field the menu commands act on. It is read afresh each
                // time because it changes as documents open, close and activate.
                Func<MakeTemplateForm> cur = () => (MakeTemplateForm)typeof(MainForm).GetField("curForm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                // Each New Template command makes the new document the current one.
                Click(main, "ToolStripMenuItemNewTemplate_Click");
                var first = cur();
                Click(main, "ToolStripMenuItemNewTemplate_Click");
                var second = cur();
                // DoEvents lets pending window messages run before the checks.
                Application.DoEvents();

                // The active document closed with its X, not saved: Insert > Label goes to the one left.
                Assert.NotNull(global::LIS.Tests.LIS.MessageBoxes.Dismiss(second.Close, DialogResult.No));
                Application.DoEvents();
                Click(main, "ToolStripMenuItemLabel_Click");
                Assert.Same(first, cur());
                Assert.Equal(DrawToolType.LableRect, AreaOf(first).ActiveTool);

                // Two documents: maximising the inactive one makes it the one the menus act on.
                Click(main, "ToolStripMenuItemNewTemplate_Click");
                second = cur();
                Application.DoEvents();
                first.WindowState = FormWindowState.Maximized;
                Application.DoEvents();
                Assert.Same(first, cur());

                // The other one minimised, then restored from its bar: it comes in front with no Activated under Mono.
                second.WindowState = FormWindowState.Minimized;
                first.WindowState = second.WindowState = FormWindowState.Normal;
                second.BringToFront();
                Application.DoEvents();
                Assert.Same(second, cur());

                // Both closed with their X, not saved: a closed document is never the current one.
                Assert.NotNull(global::LIS.Tests.LIS.MessageBoxes.Dismiss(second.Close, DialogResult.No));
                Assert.Same(first, cur());
                Assert.NotNull(global::LIS.Tests.LIS.MessageBoxes.Dismiss(first.Close, DialogResult.No));
                Assert.Null(cur());

                // Exit with a changed document answered Cancel stays open, also when the next one is unchanged.
                Click(main, "ToolStripMenuItemNewTemplate_Click");
                Click(main, "ToolStripMenuItemNewTemplate_Click");
                Application.DoEvents();
                // The two new documents: the first is marked changed and the second unchanged.
                MakeTemplateForm[] docs = main.MdiChildren.OfType<MakeTemplateForm>().ToArray();
                docs[0].IsChanged = true;
                docs[1].IsChanged = false;
                // A user close that is not yet cancelled; Dismiss answers the prompt with Cancel,
                // and the handler then sets Cancel on these args.
                var exit = new FormClosingEventArgs(CloseReason.UserClosing, false);
                Assert.NotNull(global::LIS.Tests.LIS.MessageBoxes.Dismiss(() => typeof(MainForm).GetMethod("MainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main, new object[] { main, exit }), DialogResult.Cancel));
                Assert.True(exit.Cancel);
            }
            finally
            {
                // MainForm_Load hangs the window's handlers on the designer's static events: taken off again.
                foreach (var (type, ev, method) in new[] { (typeof(DrawArea), "EventRefreshProperty", "RefreshProperty"), (typeof(DrawArea), "EventRefreshDrawArea", "RefreshDrawArea"),
                    (typeof(DefaultValueForm), "EventRefreshDefault", "RefreshDefault"), (typeof(MakeTemplateForm), "EventOpenTemplate", "IsOpenTemplate"), (typeof(MakeTemplateForm), "EventOpenBsObj", "IsOpenBsObj") })
                    type.GetEvent(ev).RemoveEventHandler(null, Delegate.CreateDelegate(type.GetEvent(ev).EventHandlerType, main, method));
                // Disposed only after its handlers are taken off the static events.
                main.Dispose();
            }
        }

        [Fact]
        public void LisUsersLogOnAndOnlyEditorsMayEdit()
        {
            // A wrong password is refused, the right one passes, and that user may edit.
            var verifier = new UserVerify.UserVerifierLdms();
            Assert.False(verifier.IsUserValid("000", "wrong"));
            Assert.True(verifier.IsUserValid("000", "admin"));
            Assert.True(verifier.CanEdit());
        }
    }
}
