/*
 * Spreads a template's draw objects over several pages of the template's paper. The base class
 * keeps all objects in al, and pageStart records where each page begins in it. When a print ID
 * that repeats on the first page is set again after all its copies hold data, a cloned first page
 * is appended to al and the value goes there. When printing starts, OnBeginPrint slices al into
 * one list per page, leaving out table cells and head cells. LayTable then rebuilds the table rows
 * itself, adding continuation pages when rows overflow the table area, and OnPrintPage prints one
 * list per call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;

namespace GalviTor.PrintFun
{
    /// <summary>
    /// 分页打印引擎：纸张大小固定为模板的纸张。模板中重复出现的打印ID（如检验项目的各行）
    /// 都已设置数据时，再设置该ID会新加一页；表格的行超出模板中表格区域时续打到下一页。
    /// </summary>
    public class PrintPaginal : PrintEngine
    {
        /// <summary>
        /// Ascending, and the first entry is 0. Page p covers al[pageStart[p]] up to
        /// pageStart[p+1], and the last page runs to al.Count.
        /// </summary>
        private List<int> pageStart = new List<int>();          // 各页第一个图元在al中的序号
        /// <summary>
        /// Rebuilt on every print start. LayTable may append continuation pages that exist only
        /// here and never in al.
        /// </summary>
        private List<ArrayList> pages = new List<ArrayList>();  // 打印时各页的图元

        public override void Init()
        {
            base.Init();
            pageStart.Clear();
            // The single entry 0 means the whole of al is the first page until AddPage records
            // more starts.
            pageStart.Add(0);
        }

        /// <summary>
        /// 重复出现的id的图元都已设置数据时，先加一页，返回新页上的图元
        /// </summary>
        protected override DrawObject FindPrintObj(string id, ref FindIDResult result, ref int index)
        {
            DrawObject dro = base.FindPrintObj(id, ref result, ref index);
            // FindAndSet on an ID that occurs more than once on the first page means every row
            // copy is already filled. The search is repeated after AddPage so the value lands on
            // the new page's cleared copy. An ID that occurs only once never adds a page.
            if (result == FindIDResult.FindAndSet && IsListID(id))
            {
                AddPage();
                dro = base.FindPrintObj(id, ref result, ref index);
            }
            return dro;
        }

        protected override DrawObject FindPrintObj(int groupIndex, string id, ref FindIDResult result, ref int index)
        {
            // Same rule as the overload above, for a search limited to one group.
            DrawObject dro = base.FindPrintObj(groupIndex, id, ref result, ref index);
            if (result == FindIDResult.FindAndSet && IsListID(id))
            {
                AddPage();
                dro = base.FindPrintObj(groupIndex, id, ref result, ref index);
            }
            return dro;
        }

        /// <summary>
        /// 第一页的图元（不含表格单元格）
        /// </summary>
        private List<DrawObject> FirstPage()
        {
            List<DrawObject> objs = new List<DrawObject>();
            // The first page ends where the second begins, or at the end of al while there is only
            // one page.
            int end = pageStart.Count > 1 ? pageStart[1] : al.Count;
            for (int i = 0; i < end; i++)
            {
                DrawObject dro = al[i] as DrawObject;
                // Row cells and head cells are left out because LayTable makes its own copies of
                // them.
                if (dro != null && !rowCell.Contains(dro) && !tableCtrlInfo.drawHead.Contains(dro))
                {
                    objs.Add(dro);
                }
            }
            return objs;
        }

        private bool IsListID(string id)
        {
            // Labels and lines have no print ID: they are not a list and keep their text on a new page.
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }
            // Counts copies on the first page only. An ID on three result rows gives 3, so it is a
            // list; an ID on a single label gives 1, so setting it never adds a page.
            int count = 0;
            foreach (DrawObject dro in FirstPage())
            {
                if (dro.PrintID == id)
                {
                    count++;
                }
            }
            return count > 1;
        }

        private void AddPage()
        {
            // The clone is taken before the start is recorded. With 40 objects in al and 25
            // carried over, pageStart gains 40 and al grows to 65.
            ArrayList page = ClonePage();
            pageStart.Add(al.Count);
            al.AddRange(page);
        }

        /// <summary>
        /// 新的一页：复制第一页中每页都打印的图元；重复出现的ID的图元清除数据，恢复原来的样式
        /// </summary>
        private ArrayList ClonePage()
        {
            List<DrawObject> first = FirstPage();
            ArrayList page = new ArrayList();
            foreach (DrawObject dro in first)
            {
                // Objects not marked to print on every page appear on the first page only.
                if (!dro.EveryPagePrint)
                {
                    continue;
                }
                DrawObject copy = dro.Clone(false);
                if (IsListID(dro.PrintID))
                {
                    // List rows start the new page empty. Their style is restored from the
                    // hashDroToIndex entry stored under the first-page object's index in al, when
                    // there is one. Objects that are not lists keep their data, so header fields
                    // repeat.
                    copy.ClearSetData();
                    int index = al.IndexOf(dro);
                    if (hashDroToIndex.ContainsKey(index))
                    {
                        DrawObject saved = hashDroToIndex[index] as DrawObject;
                        copy.SetTextStyle(saved.GetTextStyle());
                    }
                }
                page.Add(copy);
            }
            return page;
        }

        /// <summary>
        /// 开始打印（或预览控制器生成预览）时排好各页的图元和表格
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // Runs for each print or preview, so pages is rebuilt from al each time rather than
            // extended.
            base.OnBeginPrint(e);
            pages.Clear();
            for (int p = 0; p < pageStart.Count; p++)
            {
                int end = p + 1 < pageStart.Count ? pageStart[p + 1] : al.Count;
                ArrayList page = new ArrayList();
                for (int i = pageStart[p]; i < end; i++)
                {
                    if (!rowCell.Contains(al[i] as DrawObject) && !tableCtrlInfo.drawHead.Contains(al[i] as DrawObject))
                    {
                        page.Add(al[i]);
                    }
                }
                pages.Add(page);
            }
            // Without a table control or any row cells, pages are printed exactly as sliced above.
            if (hasTableCtrl && rowCell.Count > 0)
            {
                LayTable();
            }
            // printPageNum is 1-based; OnPrintPage reads pages[printPageNum - 1].
            printPageNum = 1;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            PrintObjs(e.Graphics, pages[printPageNum - 1]);
            // With 3 pages, the first two calls report more pages and the third stops.
            e.HasMorePages = printPageNum < pages.Count;
            printPageNum++;
        }

        /// <summary>
        /// 表格各行依次排在模板中表格区域内，排满后续页；续页先留blankHead个空行，
        /// 再重复表格开头的repeatCell行，并在设置了表头重复时打印表头
        /// </summary>
        private void LayTable()
        {
            // dataTableColumn is used as the last column index, so adding 1 gives a count, capped
            // by the number of template cells.
            int columnCount = Math.Min(dataTableColumn + 1, tableCtrlInfo.drawCells.Count);
            int top = tableCtrlInfo.drawCells[0].TopY();
            // The first cell fixes the row height for every row. The floor of 1 keeps the slot
            // division below from dividing by zero.
            int rowHeight = Math.Max(1, tableCtrlInfo.drawCells[0].Height());
            int bottom = tableRect.Bottom;
            if (bottom < top + rowHeight)
            {
                // A table area too short for one row falls back to the larger paper side minus 10,
                // which works in either orientation.
                bottom = Math.Max(headInfo.PaperSize.Width, headInfo.PaperSize.Height) - 10;
            }
            // Rows per page. Top 200, bottom 1000 and row height 40 give 20 slots.
            int slots = Math.Max(1, (bottom - top) / rowHeight);
            // Blank rows on the first page are clipped so at least one slot remains for data.
            int blankFirst = Math.Max(0, Math.Min(tableCtrlInfo.blankCell, slots - 1));
            int repeat = Math.Max(0, tableCtrlInfo.repeatCell);
            // Repeat rows are dropped when they reach past the last data row or would fill a whole
            // page. Otherwise a continuation page could take no new rows and the loop would never
            // end.
            if (repeat > dataTableRow || repeat >= slots)
            {
                repeat = 0;
            }
            // Blanks plus repeated rows leave at least one slot, so every continuation page
            // advances next.
            int blankNext = Math.Max(0, Math.Min(tableCtrlInfo.blankHead, slots - 1 - repeat));

            int next = 0;
            // Page 0 is always laid out, even with no data rows. Example: 20 slots, 2 first
            // blanks, 1 repeat, no later blanks, rows 0-49. Page 0 takes rows 0-17. Page 1 takes
            // row 0 again plus rows 18-36. Page 2 takes row 0 plus rows 37-49, and then the loop
            // stops.
            for (int page = 0; page == 0 || next <= dataTableRow; page++)
            {
                if (page >= pages.Count)
                {
                    // Continuation pages are clones of the first page, added to pages only.
                    pages.Add(ClonePage());
                }
                List<int> rows = new List<int>();
                for (int i = 0; i < (page == 0 ? blankFirst : blankNext); i++)
                {
                    // Row -1 marks a blank slot: AddRows still draws its cells and lines but looks
                    // up values under row -1.
                    rows.Add(-1);
                }
                // Continuation pages print the first repeat data rows again, after any blanks.
                for (int i = 0; page > 0 && i < repeat; i++)
                {
                    rows.Add(i);
                }
                while (rows.Count < slots && next <= dataTableRow)
                {
                    rows.Add(next++);
                }
                // The head is always printed on the first page, and on later pages only when head
                // repeat is enabled with a positive repeatHead.
                if (page == 0 || (tableHeadRepeat && tableCtrlInfo.repeatHead > 0))
                {
                    AddHead(pages[page], columnCount);
                }
                AddRows(pages[page], rows, columnCount, top, rowHeight);
            }
        }

        private void AddHead(ArrayList page, int columnCount)
        {
            List<Point> lines = new List<Point>();
            for (int i = 0; i < tableCtrlInfo.drawHead.Count && i < columnCount; i++)
            {
                DrawObject head = tableCtrlInfo.drawHead[i].Clone(false);
                head.SetData(tableHead[i]);
                page.Add(head);
                // For a column flagged for a border, the head cell's four corners are collected
                // and passed to AddHeadLines.
                if (tableCtrlInfo.headBorderLine[i])
                {
                    lines.Add(new Point(head.LeftX(), head.TopY()));
                    lines.Add(new Point(head.LeftX(), head.BottomY()));
                    lines.Add(new Point(head.RightX(), head.TopY()));
                    lines.Add(new Point(head.RightX(), head.BottomY()));
                }
            }
            AddHeadLines(lines, page);
        }

        private void AddRows(ArrayList page, List<int> rows, int columnCount, int top, int rowHeight)
        {
            for (int slot = 0; slot < rows.Count; slot++)
            {
                for (int column = 0; column < columnCount; column++)
                {
                    DrawObject cell = tableCtrlInfo.drawCells[column].Clone(false);
                    // Position comes from the slot number, not the data row, so blank and repeated
                    // rows take space like any other row.
                    cell.Move(0, slot * rowHeight);
                    // (row, column) is the key into the value, font and text-property tables. Font
                    // and text properties are applied before the data is set.
                    Point pos = new Point(rows[slot], column);
                    if (hashPosToValue.ContainsKey(pos))
                    {
                        if (hashPosToFont.ContainsKey(pos))
                        {
                            SetFontProperty(cell, (FontProperty)hashPosToFont[pos]);
                        }
                        if (hashPosToTxtproperty.ContainsKey(pos))
                        {
                            SetTextProperty(cell, (TextProperty)hashPosToTxtproperty[pos]);
                        }
                        cell.SetData(hashPosToValue[pos] as string);
                    }
                    page.Add(cell);
                }
            }

            // 表格线
            int left = tableCtrlInfo.drawCells[0].LeftX();
            // The table's right edge is the last used column's right edge, not the last template
            // cell's.
            int right = tableCtrlInfo.drawCells[columnCount - 1].RightX();
            int end = top + rows.Count * rowHeight;
            // One horizontal line per slot boundary: 3 slots give 4 lines, from top to top + 3 *
            // rowHeight.
            for (int slot = 0; slot <= rows.Count; slot++)
            {
                page.Add(new DrawLine(left, top + slot * rowHeight, right, top + slot * rowHeight));
            }
            // One left border, then one vertical line at each column's right edge.
            page.Add(new DrawLine(left, top, left, end));
            for (int column = 0; column < columnCount; column++)
            {
                int x = tableCtrlInfo.drawCells[column].RightX();
                page.Add(new DrawLine(x, top, x, end));
            }
        }
    }
}
