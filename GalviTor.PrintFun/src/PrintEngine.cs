/*
 * Holds a template's drawing objects in al and fills them with data before printing them through
 * PrintDocument. ReadTemplate loads the header and calls Init, which resets the page counters,
 * table state and data hashtables, then rebuilds al from the template file with business objects
 * and table cells flattened. The setters find objects by print ID and group, or store table cells
 * by row and column in hashtables. Style snapshots let ClearSetData undo text and font changes.
 * StartPrint and StartPreview size the page from the header and lead to OnPrintPage, which draws
 * all of al on one page. Init, the finders and both start methods are virtual for subclasses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using GalviTor.Common;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace GalviTor.PrintFun
{
    /// <summary>
    /// 打印引擎基类：读取模板，按打印ID及表格单元设置数据，在一页纸上打印或预览模板图元。
    /// PrintSerial（连续纸）和PrintPaginal（分页）在此基础上扩展。
    /// </summary>
    public class PrintEngine : PrintDocument
    {
        /// <summary>
        /// Bit in TextProperty.PropertyFlag; SetTextProperty changes the colour only when it is
        /// set.
        /// </summary>
        private const uint SET_TEX_COLOR = 4;       // TextProperty：文字颜色

        // FontProperty.uiPropertyFlag 的各位
        private const uint FPF_FACENAME = 1;
        private const uint FPF_SIZE = 2;
        private const uint FPF_BOLD = 4;
        private const uint FPF_ITALIC = 8;
        private const uint FPF_UNDERLINE = 16;
        private const uint FPF_STRIKEOUT = 32;

        /// <summary>
        /// Matched as a substring: Init treats any table cell whose PrintID contains it as a header
        /// cell.
        /// </summary>
        private const string TABLE_HEAD_ID = "PRINTID_TABLE_HEAD";

        /// <summary>
        /// Replaced by Init; CopyPrintObjs, AddCellsLine and AddTableHeadLine append to it, and
        /// positions in it key hashDroToIndex.
        /// </summary>
        protected ArrayList al = new ArrayList();   // 模板图元（业务对象及表格已展开）
        protected int curPageNum = 1;
        protected int printPageNum = 1;
        protected TplHeadInfo headInfo;
        protected string templateName;
        protected string printerName;
        protected string printTempPath;             // 打印临时文件目录
        /// <summary>
        /// Set by Init from whether the template file could be read; ReadTemplate returns it.
        /// </summary>
        private bool templateRead;

        // 表格
        protected bool hasTableCtrl;
        /// <summary>
        /// Recreated by Init; drawHead and headBorderLine are kept parallel, one entry per header
        /// cell in left-to-right order.
        /// </summary>
        protected TableInfo tableCtrlInfo;
        protected Rectangle tableRect;              // 模板中表格的区域
        protected bool tableHeadRepeat;             // 分页时是否每页打印表头
        protected int dataTableColumn;              // 已设置数据的最大列号（从0开始）
        protected int dataTableRow;                 // 已设置数据的最大行号（从0开始）
        /// <summary>
        /// After Init it has one empty string per header cell; SetPrintTableHeadData fills or
        /// extends it.
        /// </summary>
        protected List<string> tableHead = new List<string>();
        protected List<DrawObject> rowCell = new List<DrawObject>();    // 模板中表格行的单元格（在al中）
        /// <summary>
        /// A later value for the same cell replaces the earlier one.
        /// </summary>
        protected Hashtable hashPosToValue = new Hashtable();           // Point(行,列) -> 数据
        protected Hashtable hashPosToFont = new Hashtable();            // Point(行,列) -> FontProperty
        protected Hashtable hashPosToTxtproperty = new Hashtable();     // Point(行,列) -> TextProperty

        /// <summary>
        /// al中的序号 -> 修改文字属性前保存的图元副本，复制图元时据此恢复模板原来的样式
        /// </summary>
        protected Hashtable hashDroToIndex = new Hashtable();

        /// <summary>
        /// 图片图元的UniqueID -> 设置的图片文件；临时文件只保存模板的图片名，打印时据此重新设置
        /// </summary>
        private Hashtable hashPicFile = new Hashtable();

        public PrintEngine()
        {
            // Each runtime type gets its own temp folder, e.g. a PreviewPrintTemplate path ends in
            // PrintTemp\PreviewPrintTemplate.
            printTempPath = Application.StartupPath + "\\PrintTemp\\" + GetType().Name;
        }

        #region 模板
        /// <summary>
        /// 读取模板头信息，失败返回null
        /// </summary>
        public TplHeadInfo ReadHeadTemplate(string name)
        {
            return TemplateReader.ReadTemplateInfo(name);
        }

        public void SetPrinter(string name)
        {
            printerName = name;
            // An empty name keeps the printer PrinterSettings already holds, while printerName
            // still records the empty value.
            if (!string.IsNullOrEmpty(name))
            {
                PrinterSettings.PrinterName = name;
            }
        }

        public void SetHeadInfo(TplHeadInfo info)
        {
            headInfo = info;
        }

        /// <summary>
        /// 读取模板并清除上一次打印设置的所有数据
        /// </summary>
        public bool ReadTemplate(string name)
        {
            templateName = name;
            // A header set earlier by SetHeadInfo or a previous ReadTemplate is reused as it is,
            // so the header of name is not reread in that case.
            if (headInfo == null)
            {
                headInfo = ReadHeadTemplate(name);
            }
            if (headInfo == null)
            {
                return false;
            }
            // Init runs only when a header exists; it rebuilds al and drops all data from the
            // previous job.
            Init();
            return templateRead;
        }

        /// <summary>
        /// 读入模板图元：业务对象的成员和表格的单元格都放入al，表头单元格（PRINTID_TABLE_HEAD）
        /// 记入tableCtrlInfo.drawHead，其余单元格为表格行rowCell（即drawCells，复制它们得到后面的行）
        /// </summary>
        public virtual void Init()
        {
            // Everything set before this point is dropped, so data setters called before
            // ReadTemplate are lost.
            curPageNum = 1;
            printPageNum = 1;
            hasTableCtrl = false;
            tableHeadRepeat = false;
            dataTableColumn = 0;
            dataTableRow = 0;
            tableHead.Clear();
            rowCell.Clear();
            hashPosToValue.Clear();
            hashPosToFont.Clear();
            hashPosToTxtproperty.Clear();
            hashDroToIndex.Clear();
            hashPicFile.Clear();
            tableCtrlInfo = new TableInfo();
            tableCtrlInfo.drawCells = new List<DrawObject>();
            tableCtrlInfo.drawHead = new List<DrawObject>();
            tableCtrlInfo.headBorderLine = new List<bool>();

            // A new list, so anything appended earlier, including CopyPrintObjs copies, is gone.
            al = new ArrayList();
            ArrayList objs = ReadTemplateObjs();
            templateRead = objs != null;
            // On a read failure al stays empty and ReadTemplate returns false.
            if (objs == null)
            {
                return;
            }
            foreach (object obj in objs)
            {
                DrawTableProperty table = obj as DrawTableProperty;
                if (table != null)
                {
                    hasTableCtrl = true;
                    tableRect = table.Rectangle;
                    // Cells go into al one by one, so finders and printing handle them like any
                    // other object; the table object itself is not added.
                    foreach (DrawObject cell in table.subObjs)
                    {
                        // A cell with a null PrintID counts as a row cell.
                        if (cell.PrintID != null && cell.PrintID.Contains(TABLE_HEAD_ID))
                        {
                            tableCtrlInfo.drawHead.Add(cell);
                        }
                        else
                        {
                            rowCell.Add(cell);
                        }
                        al.Add(cell);
                    }
                }
                else if (obj is DrawObject)
                {
                    al.Add(obj);
                }
            }
            // Both lists are ordered by left edge, so position i in drawHead, headBorderLine and
            // tableHead refers to the i-th header cell from the left.
            rowCell.Sort(CompareLeft);
            tableCtrlInfo.drawHead.Sort(CompareLeft);
            tableCtrlInfo.drawCells.AddRange(rowCell);
            foreach (DrawObject head in tableCtrlInfo.drawHead)
            {
                DrawRgn rgn = head as DrawRgn;
                // A header cell records a border line only if it is a DrawRgn with
                // IsPrintBorderLine set; any other type gets false.
                tableCtrlInfo.headBorderLine.Add(rgn != null && rgn.IsPrintBorderLine);
                tableHead.Add("");
            }
            // Default of one repeated header row; SetTableRepeatCells can change it after Init.
            tableCtrlInfo.repeatHead = 1;
        }

        /// <summary>
        /// 读取模板文件中的图元，业务对象展开为其成员；读取失败返回null
        /// </summary>
        protected ArrayList ReadTemplateObjs()
        {
            TemplateReader reader = new TemplateReader();
            // A fresh read on each call, so CopyPrintObjs gets objects separate from those already
            // in al.
            ArrayList objs = reader.Read(templateName);
            if (objs == null)
            {
                return null;
            }
            ArrayList list = new ArrayList();
            foreach (object obj in objs)
            {
                DrawBusinessObjs bsObjs = obj as DrawBusinessObjs;
                if (bsObjs != null)
                {
                    // Members of a business object are added in their own order; null entries are
                    // dropped.
                    list.AddRange(bsObjs.ObjList);
                }
                else if (obj != null)
                {
                    list.Add(obj);
                }
            }
            return list;
        }

        private static int CompareLeft(DrawObject a, DrawObject b)
        {
            // Ascending LeftX; List.Sort is not stable, so cells with equal left edges may come in
            // either order.
            return a.LeftX().CompareTo(b.LeftX());
        }

        /// <summary>
        /// 0：连续，1：分页；尚未读取模板时为-1
        /// </summary>
        public int GetTemplateType()
        {
            if (headInfo == null)
            {
                return -1;
            }
            return (int)headInfo.PrintType;
        }

        public bool IsOnePageDouble(string name)
        {
            // Reads the header of name afresh and leaves headInfo alone, so it works before
            // ReadTemplate; a missing template gives false.
            TplHeadInfo info = ReadHeadTemplate(name);
            return info != null && info.IsOnePageTwoReport;
        }

        public bool EnableGroupIndex(string name)
        {
            TplHeadInfo info = ReadHeadTemplate(name);
            return info != null && info.EnableGroupIndex;
        }

        /// <summary>
        /// 一页打印多份报告：把模板图元复制为第num份（共total份），排在纸张的第num段
        /// （横向模板沿纸宽，纵向沿纸长），之后设置的数据依次填入复制的图元
        /// </summary>
        public bool CopyPrintObjs(int num, int total)
        {
            // num counts from 1 and the first copy is the template already in al, so only 2
            // through total are accepted; a header from ReadTemplate or SetHeadInfo is also
            // needed.
            if (headInfo == null || total <= 0 || num <= 1 || num > total)
            {
                return false;
            }
            ArrayList objs = ReadTemplateObjs();
            if (objs == null)
            {
                return false;
            }
            // Uses the longer paper side, dividing before multiplying: a 297 mm side with total 3
            // and num 3 gives 297 / 3 * 2 = 198 mm.
            int part = Math.Max(headInfo.PaperSize.Width, headInfo.PaperSize.Height) / total * (num - 1);
            foreach (object obj in objs)
            {
                DrawObject dro = obj as DrawObject;
                if (dro == null)
                {
                    continue;
                }
                if (headInfo.Direction == Direction.Horizontal)
                {
                    // Horizontal templates are offset along x, others along y.
                    dro.Move(part, 0);
                }
                else
                {
                    dro.Move(0, part);
                }
                // Copies come after the existing objects; since FindObj takes the first object
                // without data, data for an ID fills the original first and then the copies in
                // order.
                al.Add(dro);
            }
            return true;
        }
        #endregion

        #region 设置数据
        /// <summary>
        /// Every data overload goes through SetIDData; a groupIndex of -1 matches any group.
        /// </summary>
        public virtual bool SetPrintData(string id, string value)
        {
            return SetIDData(-1, id, value, null, null);
        }

        public virtual bool SetPrintData(int groupIndex, string id, string value)
        {
            return SetIDData(groupIndex, id, value, null, null);
        }

        public virtual bool SetExPrintData(string id, string value, TextProperty property, FontProperty font)
        {
            return SetIDData(-1, id, value, property, font);
        }

        public virtual bool SetExPrintData(int groupIndex, string id, string value, TextProperty property, FontProperty font)
        {
            return SetIDData(groupIndex, id, value, property, font);
        }

        public virtual bool SetExPrintData(string id, string value, TextProperty property)
        {
            return SetIDData(-1, id, value, property, null);
        }

        public virtual bool SetExPrintData(int groupIndex, string id, string value, TextProperty property)
        {
            return SetIDData(groupIndex, id, value, property, null);
        }

        public virtual bool SetExPrintData(string id, string value, FontProperty font)
        {
            return SetIDData(-1, id, value, null, font);
        }

        public virtual bool SetExPrintData(int groupIndex, string id, string value, FontProperty font)
        {
            return SetIDData(groupIndex, id, value, null, font);
        }

        /// <summary>
        /// groupIndex小于0时不按组查找
        /// </summary>
        private bool SetIDData(int groupIndex, string id, string value, TextProperty? property, FontProperty? font)
        {
            // order receives the al position of the found object and keys the style snapshot in
            // ReserveProperty.
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;
            DrawObject dro = groupIndex < 0 ? FindPrintObj(id, ref result, ref order) : FindPrintObj(groupIndex, id, ref result, ref order);
            return SetObjData(dro, result, order, value, property, font);
        }

        /// <summary>
        /// 把数据（及文字、字体属性）设到找到的图元上；文字和字体属性只用于文本图元，
        /// 字体无效时数据也不设置。只找到已设置数据的图元时覆盖其数据。
        /// </summary>
        private bool SetObjData(DrawObject dro, FindIDResult result, int order, string value, TextProperty? property, FontProperty? font)
        {
            // When nothing matches, no data is set and false is returned.
            if (result == FindIDResult.NoFind || dro == null)
            {
                return false;
            }
            if (property != null || font != null)
            {
                // Properties need a text rectangle; for any other object or an invalid font the
                // call fails before any style or value is changed.
                if (!(dro is DrawTextRect) || (font != null && !FontValid(font.Value)))
                {
                    return false;
                }
                // The snapshot is taken before the first change, so ClearSetData can restore the
                // template's style.
                ReserveProperty(dro, order);
                if (property != null)
                {
                    SetTextProperty(dro, property.Value);
                }
                if (font != null)
                {
                    SetFontProperty(dro, font.Value);
                }
            }
            // When every match already has data, the last match is cleared and overwritten.
            if (result == FindIDResult.FindAndSet)
            {
                dro.ClearSetData();
            }
            if (dro is DrawPicRect)
            {
                // Recorded before SetData so SetPageData can reload this file at print time.
                hashPicFile[dro.UniqueID] = value;
            }
            dro.SetData(value);
            return true;
        }

        /// <summary>
        /// 返回第一个尚未设置数据的该id图元（FindAndNoSet），全部已设置时返回最后一个（FindAndSet）
        /// </summary>
        protected virtual DrawObject FindPrintObj(string id, ref FindIDResult result, ref int index)
        {
            return FindObj(id, -1, ref result, ref index);
        }

        protected virtual DrawObject FindPrintObj(int groupIndex, string id, ref FindIDResult result, ref int index)
        {
            return FindObj(id, groupIndex, ref result, ref index);
        }

        private DrawObject FindObj(string id, int groupIndex, ref FindIDResult result, ref int index)
        {
            index = 0;
            result = FindIDResult.NoFind;
            DrawObject dro = null;
            // Scans al in order: with three objects of ID A where the first two have data, the
            // third is returned as FindAndNoSet; if all three have data, the third is returned as
            // FindAndSet.
            for (int i = 0; i < al.Count; i++)
            {
                DrawObject tmp = al[i] as DrawObject;
                // Exact string equality on PrintID; a negative groupIndex skips the group test.
                if (tmp != null && tmp.PrintID == id && (groupIndex < 0 || tmp.GroupIndex == groupIndex))
                {
                    dro = tmp;
                    index = i;
                    if (!tmp.HasSetData())
                    {
                        result = FindIDResult.FindAndNoSet;
                        break;
                    }
                    result = FindIDResult.FindAndSet;
                }
            }
            return dro;
        }

        /// <summary>
        /// 模板中第index个（从0开始）打印ID为id的图元，没有时返回null
        /// </summary>
        protected DrawObject FindObjByIndex(string id, int index)
        {
            int n = 0;
            // Counts every match in al regardless of group or data, so CopyPrintObjs copies and
            // table cells with the same ID take part in the count.
            for (int i = 0; i < al.Count; i++)
            {
                DrawObject dro = al[i] as DrawObject;
                if (dro != null && dro.PrintID == id)
                {
                    if (n == index)
                    {
                        return dro;
                    }
                    n++;
                }
            }
            return null;
        }

        public bool SetPrintIDSize(string id, int index, int width, int height)
        {
            DrawObject dro = FindObjByIndex(id, index);
            if (dro == null)
            {
                return false;
            }
            // Width and height go to the object without range checks.
            dro.SetWidth(width);
            dro.SetHeight(height);
            return true;
        }

        public bool GetPrintIDSize(string id, int index, ref int width, ref int height)
        {
            DrawObject dro = FindObjByIndex(id, index);
            if (dro == null)
            {
                return false;
            }
            width = dro.Width();
            height = dro.Height();
            return true;
        }

        public bool SetIDIsPrint(bool bPrint, string id, int index)
        {
            DrawObject dro = FindObjByIndex(id, index);
            if (dro == null)
            {
                return false;
            }
            // Only the print flag changes; the object stays in al.
            dro.IsPrint = bPrint;
            return true;
        }

        /// <summary>
        /// 清除图元数据，并恢复设置文字属性前的样式
        /// </summary>
        public bool ClearSetData(string id, int index)
        {
            DrawObject dro = FindObjByIndex(id, index);
            if (dro == null)
            {
                return false;
            }
            dro.ClearSetData();
            // This al position is the same key SetObjData passed to ReserveProperty; without a
            // snapshot only the data is cleared.
            int order = al.IndexOf(dro);
            if (hashDroToIndex.ContainsKey(order))
            {
                DrawObject saved = hashDroToIndex[order] as DrawObject;
                dro.SetTextStyle(saved.GetTextStyle());
                dro.SetFont(saved.GetFont());
            }
            return true;
        }

        public bool FindPrintCtrlID(string id, int index)
        {
            return FindObjByIndex(id, index) != null;
        }

        public bool PrintCtrlIDHasSetDate(string id, int index)
        {
            DrawObject dro = FindObjByIndex(id, index);
            // True only when the index-th object exists and already holds data.
            return dro != null && dro.HasSetData();
        }

        /// <summary>
        /// 在id图元的下边沿从横坐标start到end（mm）加一条分隔线
        /// </summary>
        public void AddCellsLine(string id, int start, int end)
        {
            // Uses only the first object with that ID; if there is none, nothing is added.
            DrawObject dro = FindObjByIndex(id, 0);
            if (dro != null)
            {
                // A horizontal line at the object's BottomY.
                al.Add(new DrawLine(start, dro.BottomY(), end, dro.BottomY()));
            }
        }

        /// <summary>
        /// 修改图元文字属性之前保存其样式（每个位置只保存第一次的）
        /// </summary>
        protected void ReserveProperty(DrawObject dro, int index)
        {
            // Only the first snapshot per position is kept, so repeated style changes still
            // restore the template's original style.
            if (!hashDroToIndex.ContainsKey(index))
            {
                hashDroToIndex.Add(index, dro.Clone(true));
            }
        }

        protected void SetTextProperty(DrawObject dro, TextProperty property)
        {
            DrawTextRect text = dro as DrawTextRect;
            // Only the colour bit is honoured; other bits of PropertyFlag have no effect here.
            if (text != null && (property.PropertyFlag & SET_TEX_COLOR) != 0)
            {
                // Drawn opaque, as GDI draws a colour: the LIS passes 0 where no hint colour was set.
                text.TextColor = Color.FromArgb(255, Color.FromArgb(property.TexTColor));
            }
        }

        protected void SetFontProperty(DrawObject dro, FontProperty font)
        {
            LOGFONT logFont = dro.GetFont();
            // With no font on the object or no flag bits set, the font stays unchanged.
            if (logFont == null || font.uiPropertyFlag == 0)
            {
                return;
            }
            // Each bit copies one field: flag 6 (FPF_SIZE plus FPF_BOLD) changes only fSize and
            // lfBold.
            if ((font.uiPropertyFlag & FPF_FACENAME) != 0)
            {
                logFont.lfFaceName = font.lfFaceName;
            }
            if ((font.uiPropertyFlag & FPF_SIZE) != 0)
            {
                logFont.fSize = font.fSize;
            }
            if ((font.uiPropertyFlag & FPF_BOLD) != 0)
            {
                logFont.lfBold = font.lfBold;
            }
            if ((font.uiPropertyFlag & FPF_ITALIC) != 0)
            {
                logFont.lfItalic = font.lfItalic;
            }
            if ((font.uiPropertyFlag & FPF_UNDERLINE) != 0)
            {
                logFont.lfUnderline = font.lfUnderline;
            }
            if ((font.uiPropertyFlag & FPF_STRIKEOUT) != 0)
            {
                logFont.lfStrikeOut = font.lfStrikeOut;
            }
            // The changed LOGFONT is written back with SetFont.
            dro.SetFont(logFont);
        }

        /// <summary>
        /// 要设置的字体名不能为空，字号须大于0
        /// </summary>
        protected bool FontValid(FontProperty font)
        {
            // Only fields whose bit is set are checked: flag 2 with fSize 0 fails, while flag 0
            // always passes.
            if ((font.uiPropertyFlag & FPF_FACENAME) != 0 && string.IsNullOrEmpty(font.lfFaceName))
            {
                return false;
            }
            if ((font.uiPropertyFlag & FPF_SIZE) != 0 && font.fSize <= 0)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region 表格
        public bool SetPrintTableData(int row, int column, string value)
        {
            // Values are stored per cell, not written into objects; row and column have no upper
            // limit here, and the largest seen widen dataTableRow and dataTableColumn.
            if (!hasTableCtrl || row < 0 || column < 0)
            {
                return false;
            }
            Point pos = new Point(row, column);
            // Point X holds the row and Y the column.
            hashPosToValue[pos] = value;
            dataTableRow = Math.Max(dataTableRow, row);
            dataTableColumn = Math.Max(dataTableColumn, column);
            return true;
        }

        public bool SetExPrintTableData(int row, int column, string value, TextProperty property, FontProperty font)
        {
            // The font is checked before the value is stored, so an invalid font leaves the cell
            // without data.
            if (!FontValid(font) || !SetPrintTableData(row, column, value))
            {
                return false;
            }
            hashPosToTxtproperty[new Point(row, column)] = property;
            hashPosToFont[new Point(row, column)] = font;
            return true;
        }

        public bool SetExPrintTableData(int row, int column, string value, FontProperty font)
        {
            if (!FontValid(font) || !SetPrintTableData(row, column, value))
            {
                return false;
            }
            hashPosToFont[new Point(row, column)] = font;
            return true;
        }

        public bool SetExPrintTableData(int row, int column, string value, TextProperty property)
        {
            if (!SetPrintTableData(row, column, value))
            {
                return false;
            }
            hashPosToTxtproperty[new Point(row, column)] = property;
            return true;
        }

        public bool SetPrintTableHeadData(int index, string value)
        {
            if (!hasTableCtrl || index < 0)
            {
                return false;
            }
            // Pads with empty strings: index 3 on a one-entry list adds three, giving four
            // entries.
            while (tableHead.Count <= index)
            {
                tableHead.Add("");
            }
            tableHead[index] = value;
            return true;
        }

        /// <summary>
        /// 表格开始处（heads：续页表头之后）留出的空行数
        /// </summary>
        public bool SetTableBlankCells(int heads, int cells)
        {
            // The counts are stored even without a table; the result only reports whether the
            // template has one.
            tableCtrlInfo.blankHead = heads;
            tableCtrlInfo.blankCell = cells;
            return hasTableCtrl;
        }

        /// <summary>
        /// 续页重复打印的表头行数及表格开头的数据行数
        /// </summary>
        public bool SetTableRepeatCells(int heads, int cells)
        {
            tableCtrlInfo.repeatHead = heads;
            tableCtrlInfo.repeatCell = cells;
            return hasTableCtrl;
        }

        /// <summary>
        /// 分页时是否每页打印表头
        /// </summary>
        public bool SetTableRepeatCells(bool bPrint)
        {
            tableHeadRepeat = bPrint;
            return hasTableCtrl;
        }

        /// <summary>
        /// 表头单元格的边框线：每个单元格依次给出左上、左下、右上、右下四个点
        /// </summary>
        protected void AddTableHeadLine(List<Point> points)
        {
            AddHeadLines(points, al);
        }

        protected static void AddHeadLines(List<Point> points, IList objs)
        {
            // Works in groups of four points, adding the top (0 to 2), bottom (1 to 3), left (0 to
            // 1) and right (2 to 3) edges; fewer than four leftover points are ignored.
            for (int i = 0; i + 3 < points.Count; i += 4)
            {
                objs.Add(new DrawLine(points[i].X, points[i].Y, points[i + 2].X, points[i + 2].Y));
                objs.Add(new DrawLine(points[i + 1].X, points[i + 1].Y, points[i + 3].X, points[i + 3].Y));
                objs.Add(new DrawLine(points[i].X, points[i].Y, points[i + 1].X, points[i + 1].Y));
                objs.Add(new DrawLine(points[i + 2].X, points[i + 2].Y, points[i + 3].X, points[i + 3].Y));
            }
        }
        #endregion

        #region 打印
        /// <summary>
        /// 纸张取模板的纸张大小（mm），横向模板横向打印
        /// </summary>
        protected void SetPageSettings()
        {
            // The shorter side becomes the width and the longer the height; Landscape below turns
            // the page for horizontal templates.
            int w = Math.Min(headInfo.PaperSize.Width, headInfo.PaperSize.Height);
            int h = Math.Max(headInfo.PaperSize.Width, headInfo.PaperSize.Height);
            // Converts mm to hundredths of an inch with rounding, at 3.937 per mm: A4 210 by 297
            // gives (3937 × 210 + 500) / 1000 = 827 and 1169.
            int width = (3937 * w + 500) / 1000;
            int height = (3937 * h + 500) / 1000;
            if (width > 0 && height > 0)
            {
                PaperSize paper = new PaperSize("Custom", width, height);
                // A printer paper within the IsEquals tolerance on both sides is used instead of
                // the custom size.
                foreach (PaperSize ps in PrinterSettings.PaperSizes)
                {
                    if (IsEquals(ps.Width, width) && IsEquals(ps.Height, height))
                    {
                        paper = ps;
                        break;
                    }
                }
                DefaultPageSettings.PaperSize = paper;
            }
            DefaultPageSettings.Landscape = headInfo.Direction == Direction.Horizontal;
            OriginAtMargins = false;
        }

        /// <summary>
        /// 纸张尺寸（1/100英寸）相差不超过2视为相同
        /// </summary>
        protected bool IsEquals(int a, int b)
        {
            return Math.Abs(a - b) <= 2;
        }

        public virtual bool StartPrint()
        {
            bool bRet = true;
            try
            {
                SetPageSettings();
                // Mono: a status window shown from the print thread (MainPrint.PrintThread) and the UI
                // thread's X11 message loop block each other, and Mono's PrintPreviewControl leaves its
                // status-window preview controller on the document: print without a status window.
                PrintController = new StandardPrintController();
                Print();
            }
            catch (Exception ex)
            {
                // Any exception during setup or printing is logged and reported as false.
                ExceptionLog.WriteToLogFile(ex);
                bRet = false;
            }
            return bRet;
        }

        public virtual bool StartPreview()
        {
            bool bRet = true;
            try
            {
                SetPageSettings();
                // A new dialog on each call, with this engine as its document; ShowDialog blocks
                // until it closes.
                PrintPreviewDialog printPreview = new PrintPreviewDialog();
                printPreview.Name = "PrintPreview";
                printPreview.MinimumSize = new Size(375, 250);
                printPreview.UseAntiAlias = true;
                printPreview.WindowState = FormWindowState.Maximized;
                printPreview.Document = this;
                // Runs before ShowDialog so the handler is attached before the user can click.
                HookPreviewPrintButton(printPreview);
                printPreview.ShowDialog();
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// Mono: the Print button of PrintPreviewDialog sends no job (Mono's handler only writes
        /// "do print here"), so under Mono the button (Tag 0) prints the previewed document.
        /// </summary>
        protected void HookPreviewPrintButton(PrintPreviewDialog printPreview)
        {
            foreach (Control control in printPreview.Controls)
            {
                ToolBar toolBar = control as ToolBar;
                if (toolBar != null && Type.GetType("Mono.Runtime") != null)
                {
                    toolBar.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e)
                    {
                        if (e.Button.Tag is int && (int)e.Button.Tag == 0)
                        {
                            PrintController = new StandardPrintController();
                            Print();
                        }
                    };
                }
            }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Mono: on printer graphics libgdiplus places the clip of DrawString's layout
            // rectangle in PostScript points, so unless the printer resolution is 72 dpi the text
            // of the text rectangles is cut away.
            if (Type.GetType("Mono.Runtime") != null)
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
            // This override always ends the job after one page holding every object in al.
            PrintObjs(e.Graphics, al);
            e.HasMorePages = false;
        }

        /// <summary>
        /// 以打印机像素为单位打印图元（图元按设备DPI把mm换算为像素）
        /// </summary>
        protected void PrintObjs(Graphics g, IList objs)
        {
            g.PageUnit = GraphicsUnit.Pixel;
            foreach (object obj in objs)
            {
                DrawObject drawObj = obj as DrawObject;
                if (drawObj != null)
                {
                    // Picture data is reapplied right before each object prints.
                    SetPageData(drawObj);
                    drawObj.Print(g);
                }
            }
        }

        /// <summary>
        /// 打印前补上临时文件不保存的数据：图片图元重新载入设置给它的图片文件
        /// </summary>
        protected void SetPageData(DrawObject drawObj)
        {
            // Only pictures with a recorded file are reloaded; other objects print the data they
            // hold.
            if (drawObj is DrawPicRect && hashPicFile.ContainsKey(drawObj.UniqueID))
            {
                drawObj.SetData(hashPicFile[drawObj.UniqueID] as string);
            }
        }

        /// <summary>
        /// 把当前图元保存为打印临时文件 1.xml，打印时从中读出
        /// </summary>
        protected void SavePrintTempFile()
        {
            Directory.CreateDirectory(printTempPath);
            TplHeadInfo info = new TplHeadInfo();
            // Only paper and print settings are copied from headInfo; an empty template name
            // becomes Print.
            info.TemplateName = string.IsNullOrEmpty(headInfo.TemplateName) ? "Print" : headInfo.TemplateName;
            info.PaperType = headInfo.PaperType;
            info.PaperSize = headInfo.PaperSize;
            info.PrintType = headInfo.PrintType;
            info.Direction = headInfo.Direction;
            TemplateWriter writer = new TemplateWriter();
            // Named after printPageNum: page 2 writes 2.xml and replaces only that page's file.
            writer.Write(al, printTempPath + "\\" + printPageNum.ToString() + ".xml", info);
        }

        /// <summary>
        /// 删除打印临时文件
        /// </summary>
        public void ClearTempFile()
        {
            try
            {
                if (Directory.Exists(printTempPath))
                {
                    Directory.Delete(printTempPath, true);
                }
            }
            catch (IOException ex)
            {
                // Only IOException is caught and logged; other exceptions reach the caller.
                ExceptionLog.WriteToLogFile(ex);
            }
        }

        /// <summary>
        /// 打印机是否支持彩色打印；name为空时为默认打印机
        /// </summary>
        public bool IsSupportsColor(string name)
        {
            // A new PrinterSettings starts on the default printer; IsValid is false for a name
            // that is not installed, which gives false.
            PrinterSettings ps = new PrinterSettings();
            if (!string.IsNullOrEmpty(name))
            {
                ps.PrinterName = name;
            }
            return ps.IsValid && ps.SupportsColor;
        }
        #endregion
    }
}
