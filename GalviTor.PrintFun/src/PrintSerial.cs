/*
 * Lays a template out on a single page whose height grows with the data. paperHeight starts at the
 * lowest element bottom in al. Setting data on an id whose elements are all filled moves
 * everything below that element down, clones the element's band into the gap and fills the
 * matching clone, so later calls for the band's other ids fill the remaining clones. Table rows
 * grow the page the same way when printing or preview runs FillTableData. Printing and preview
 * then size a paper to the template width by paperHeight, save the temp file and draw the page
 * file in OnPrintPage. The template list al, paperHeight and the table hashes inherited from
 * PrintEngine are the shared state every method works on.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;
using System;

namespace GalviTor.PrintFun
{
    public class PrintSerial : PrintEngine
    {
        // 以纵向连续纸为前提

        // 最初以纸张为导向，根本行不通，无法实现从小号纸张到大号纸张的切换
        // 所以无论哪种模式，都是以模板中最长者的长度为基准变易
        // 此处类似屏幕打印机的设计，假定打印机仅有一种可连续纸张，对应的宽度固定
        // 长度按照需求进行调整，该调整方案不同于应用中的纸张切换方案

        // 虽然以纸张为导向行不通，但纸张相关参数如边距等还有需求，使用中该参数由各种
        // 厂家提示，根据打印机实际情况拟定，该设计未采纳，改成加的方式，如需增加可
        // 将下面的值改大

        private int spaceLen = 2;   // 纸张边界值

        /// <summary>
        /// Only grows: by element height plus spaceLen for each cloned band and by one row height
        /// for each extra table row; SetPaper turns it into the page height.
        /// </summary>
        private int paperHeight;    // 纸张高度，根据模板内容实时变化
       
        public override void Init()
        {
            base.Init();
            // Page counters are reset to 1 because OnPrintPage reads only the file numbered
            // printPageNum.
            curPageNum = 1;
            printPageNum = 1;
            // Measured from al after base.Init, so later growth is added to it incrementally
            // rather than recomputed.
            paperHeight = GetTemplateHeight();
        }

        public override bool SetPrintData(string id, string value)
        {
            bool bRet = true;
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;
            // dro is the first unfilled match or, when every match is filled, the last filled one
            // in al; result tells which case applies.
            DrawObject dro = FindPrintObj(id, ref result, ref order);
            switch (result)
            {
                case FindIDResult.NoFind:   // 在模板中没有找到该id
                    bRet = false;
                    break;
                case FindIDResult.FindAndNoSet: // 在还没有设置数据的模板图元中找到该id
                    dro.SetData(value);
                    break;
                case FindIDResult.FindAndSet:   // 在已经设置过数据的图元中找到该id
                    // 若需设置的数据在已被设置的图元内容中，需调整纸张及模板图元位置
                    int BottomY = dro.BottomY();
                    // Example: an element from TopY 100 to BottomY 130 gives PreDisY 32; every
                    // object with TopY of 130 or more moves down 32, the paper grows 32, and the
                    // band 100..130 is cloned to 132..162, filling the opened gap with a spaceLen
                    // margin.
                    int PreDisY = dro.BottomY() - dro.TopY() + spaceLen;
                    paperHeight += PreDisY;
                    // The shift must come before cloning: objects below the band move out of the
                    // way first, and the clones are not yet in al, so they are not shifted a
                    // second time.
                    MovePrintObj(BottomY, PreDisY);
                    // Read after the move; the element's own top lies above BottomY, so
                    // MovePrintObj left it in place.
                    int TopY = dro.TopY();
                    ArrayList CopyObjs = CopyPrintObjs(TopY, BottomY);
                    int copyorder = 0;
                    // Only the clone with this id is filled; the band's other clones stay empty,
                    // so the next call for their ids finds them as FindAndNoSet.
                    DrawObject dro_copy = FindObjInCopyObs(CopyObjs, id, ref copyorder);
                    dro_copy.SetData(value);
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Same flow as the id-only form except that the search also matches GroupIndex; the clone
        /// is still located by id alone.
        /// </summary>
        public override bool SetPrintData(int groupIndex, string id, string value)
        {
            bool bRet = true;
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;
            DrawObject dro = FindPrintObj(groupIndex, id, ref result, ref order);
            switch (result)
            {
                case FindIDResult.NoFind:   // 在模板中没有找到该id
                    bRet = false;
                    break;
                case FindIDResult.FindAndNoSet: // 在还没有设置数据的模板图元中找到该id
                    dro.SetData(value);
                    break;
                case FindIDResult.FindAndSet:   // 在已经设置过数据的图元中找到该id
                    // 若需设置的数据在已被设置的图元内容中，需调整纸张及模板图元位置
                    int BottomY = dro.BottomY();
                    int PreDisY = dro.BottomY() - dro.TopY() + spaceLen;
                    paperHeight += PreDisY;
                    MovePrintObj(BottomY, PreDisY);
                    int TopY = dro.TopY();
                    ArrayList CopyObjs = CopyPrintObjs(TopY, BottomY);
                    int copyorder = 0;
                    DrawObject dro_copy = FindObjInCopyObs(CopyObjs, id, ref copyorder);
                    dro_copy.SetData(value);
                    break;
            }
            return bRet;
        }


        
        public override bool SetExPrintData(string id, string value, TextProperty property, FontProperty font)
        {
            bool bRet = true;
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;

            DrawObject dro = FindPrintObj(id, ref result, ref order);
            // Rejects the call before any layout change when the element is not a DrawTextRect; a
            // missing id also ends here, because a null dro is not a DrawTextRect.
            if (!(dro is DrawTextRect))
            {
                return false;
            }

            // An invalid font is rejected before the template is touched.
            if (!FontValid(font))
            {
                return false;
            }
            switch (result)
            {
                case FindIDResult.NoFind:   // 在模板中没有找到该id
                    bRet = false;
                    break;
                case FindIDResult.FindAndNoSet: // 在还没有设置数据的模板图元中找到该id
                    // ReserveProperty receives the element's position in al before its text and
                    // font properties are changed.
                    ReserveProperty(dro, order);
                    SetTextProperty(dro, property);
                    SetFontProperty(dro, font);
                    dro.SetData(value);
                    break;
                case FindIDResult.FindAndSet:   // 在已经设置过数据的图元中找到该id
                    // 若需设置的数据在已被设置的图元内容中，需调整纸张及模板图元位置
                    int BottomY = dro.BottomY();
                    int PreDisY = dro.BottomY() - dro.TopY() + spaceLen;
                    paperHeight += PreDisY;
                    MovePrintObj(BottomY, PreDisY);
                    int TopY = dro.TopY();
                    ArrayList CopyObjs = CopyPrintObjs(TopY, BottomY);
                    int copyorder = 0;
                    DrawObject dro_copy = FindObjInCopyObs(CopyObjs, id, ref copyorder);
                    // Clones are appended to al in CopyObjs order, so the clone's index is the new
                    // count minus the clone count plus copyorder; for example, 23 − 3 + 1 = 21.
                    order = al.Count - CopyObjs.Count + copyorder;
                    ReserveProperty(dro_copy, order);
                    SetTextProperty(dro_copy, property);
                    SetFontProperty(dro_copy, font);
                    dro_copy.SetData(value);
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Group-scoped counterpart of the combined overload; FindPrintObj also matches groupIndex.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, TextProperty property, FontProperty font)
        {
            bool bRet = true;
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;

            DrawObject dro = FindPrintObj(groupIndex, id, ref result, ref order);
            if (!(dro is DrawTextRect))
            {
                return false;
            }

            if (!FontValid(font))
            {
                return false;
            }
            switch (result)
            {
                case FindIDResult.NoFind:   // 在模板中没有找到该id
                    bRet = false;
                    break;
                case FindIDResult.FindAndNoSet: // 在还没有设置数据的模板图元中找到该id
                    ReserveProperty(dro, order);
                    SetTextProperty(dro, property);
                    SetFontProperty(dro, font);
                    dro.SetData(value);
                    break;
                case FindIDResult.FindAndSet:   // 在已经设置过数据的图元中找到该id
                    // 若需设置的数据在已被设置的图元内容中，需调整纸张及模板图元位置
                    int BottomY = dro.BottomY();
                    int PreDisY = dro.BottomY() - dro.TopY() + spaceLen;
                    paperHeight += PreDisY;
                    MovePrintObj(BottomY, PreDisY);
                    int TopY = dro.TopY();
                    ArrayList CopyObjs = CopyPrintObjs(TopY, BottomY);
                    int copyorder = 0;
                    DrawObject dro_copy = FindObjInCopyObs(CopyObjs, id, ref copyorder);
                    order = al.Count - CopyObjs.Count + copyorder;
                    ReserveProperty(dro_copy, order);
                    SetTextProperty(dro_copy, property);
                    SetFontProperty(dro_copy, font);
                    dro_copy.SetData(value);
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Text-only overload: same type check and band cloning, but no font check and no font
        /// change.
        /// </summary>
        public override bool SetExPrintData(string id, string value, TextProperty property)
        {
            bool bRet = true;
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;
            DrawObject dro = FindPrintObj(id, ref result, ref order);
            if (!(dro is DrawTextRect))
            {
                return false;
            }

            switch (result)
            {
                case FindIDResult.NoFind:   // 在模板中没有找到该id
                    bRet = false;
                    break;
                case FindIDResult.FindAndNoSet: // 在还没有设置数据的模板图元中找到该id
                    ReserveProperty(dro, order);
                    SetTextProperty(dro, property);
                    dro.SetData(value);
                    break;
                case FindIDResult.FindAndSet:   // 在已经设置过数据的图元中找到该id
                    // 若需设置的数据在已被设置的图元内容中，需调整纸张及模板图元位置
                    int BottomY = dro.BottomY();
                    int PreDisY = dro.BottomY() - dro.TopY() + spaceLen;
                    paperHeight += PreDisY;
                    MovePrintObj(BottomY, PreDisY);
                    int TopY = dro.TopY();
                    ArrayList CopyObjs = CopyPrintObjs(TopY, BottomY);
                    int copyorder = 0;
                    DrawObject dro_copy = FindObjInCopyObs(CopyObjs, id, ref copyorder);
                    order = al.Count - CopyObjs.Count + copyorder;
                    ReserveProperty(dro_copy, order);
                    SetTextProperty(dro_copy, property);
                    dro_copy.SetData(value);
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Group-scoped text-only overload with the same flow.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, TextProperty property)
        {
            bool bRet = true;
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;
            DrawObject dro = FindPrintObj(groupIndex, id, ref result, ref order);
            if (!(dro is DrawTextRect))
            {
                return false;
            }

            switch (result)
            {
                case FindIDResult.NoFind:   // 在模板中没有找到该id
                    bRet = false;
                    break;
                case FindIDResult.FindAndNoSet: // 在还没有设置数据的模板图元中找到该id
                    ReserveProperty(dro, order);
                    SetTextProperty(dro, property);
                    dro.SetData(value);
                    break;
                case FindIDResult.FindAndSet:   // 在已经设置过数据的图元中找到该id
                    // 若需设置的数据在已被设置的图元内容中，需调整纸张及模板图元位置
                    int BottomY = dro.BottomY();
                    int PreDisY = dro.BottomY() - dro.TopY() + spaceLen;
                    paperHeight += PreDisY;
                    MovePrintObj(BottomY, PreDisY);
                    int TopY = dro.TopY();
                    ArrayList CopyObjs = CopyPrintObjs(TopY, BottomY);
                    int copyorder = 0;
                    DrawObject dro_copy = FindObjInCopyObs(CopyObjs, id, ref copyorder);
                    order = al.Count - CopyObjs.Count + copyorder;
                    ReserveProperty(dro_copy, order);
                    SetTextProperty(dro_copy, property);
                    dro_copy.SetData(value);
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Font-only overload: applies FontValid and the font and leaves text properties as they
        /// are.
        /// </summary>
        public override bool SetExPrintData(string id, string value, FontProperty font)
        {
            bool bRet = true;
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;
            DrawObject dro = FindPrintObj(id, ref result, ref order);
            if (!(dro is DrawTextRect))
            {
                return false;
            }
            if (!FontValid(font))
            {
                return false;
            }
            switch (result)
            {
                case FindIDResult.NoFind:   // 在模板中没有找到该id
                    bRet = false;
                    break;
                case FindIDResult.FindAndNoSet: // 在还没有设置数据的模板图元中找到该id
                    ReserveProperty(dro, order);
                    SetFontProperty(dro, font);
                    dro.SetData(value);
                    break;
                case FindIDResult.FindAndSet:   // 在已经设置过数据的图元中找到该id
                    // 若需设置的数据在已被设置的图元内容中，需调整纸张及模板图元位置
                    int BottomY = dro.BottomY();
                    int PreDisY = dro.BottomY() - dro.TopY() + spaceLen;
                    paperHeight += PreDisY;
                    MovePrintObj(BottomY, PreDisY);
                    int TopY = dro.TopY();
                    ArrayList CopyObjs = CopyPrintObjs(TopY, BottomY);
                    int copyorder = 0;
                    DrawObject dro_copy = FindObjInCopyObs(CopyObjs, id, ref copyorder);
                    order = al.Count - CopyObjs.Count + copyorder;
                    ReserveProperty(dro_copy, order);
                    SetFontProperty(dro_copy, font);
                    dro_copy.SetData(value);
                    break;
            }
            return bRet;
        }

        /// <summary>
        /// Group-scoped font-only overload with the same flow.
        /// </summary>
        public override bool SetExPrintData(int groupIndex, string id, string value, FontProperty font)
        {
            bool bRet = true;
            int order = 0;
            FindIDResult result = FindIDResult.NoFind;
            DrawObject dro = FindPrintObj(groupIndex, id, ref result, ref order);
            if (!(dro is DrawTextRect))
            {
                return false;
            }
            if (!FontValid(font))
            {
                return false;
            }
            switch (result)
            {
                case FindIDResult.NoFind:   // 在模板中没有找到该id
                    bRet = false;
                    break;
                case FindIDResult.FindAndNoSet: // 在还没有设置数据的模板图元中找到该id
                    ReserveProperty(dro, order);
                    SetFontProperty(dro, font);
                    dro.SetData(value);
                    break;
                case FindIDResult.FindAndSet:   // 在已经设置过数据的图元中找到该id
                    // 若需设置的数据在已被设置的图元内容中，需调整纸张及模板图元位置
                    int BottomY = dro.BottomY();
                    int PreDisY = dro.BottomY() - dro.TopY() + spaceLen;
                    paperHeight += PreDisY;
                    MovePrintObj(BottomY, PreDisY);
                    int TopY = dro.TopY();
                    ArrayList CopyObjs = CopyPrintObjs(TopY, BottomY);
                    int copyorder = 0;
                    DrawObject dro_copy = FindObjInCopyObs(CopyObjs, id, ref copyorder);
                    order = al.Count - CopyObjs.Count + copyorder;
                    ReserveProperty(dro_copy, order);
                    SetFontProperty(dro_copy, font);
                    dro_copy.SetData(value);
                    break;
            }
            return bRet;
        }
        public override bool StartPrint()
        {
            bool bRet = true;
            try
            {
                // FillTableData can raise paperHeight, so it runs before SetPaper sizes the page.
                if (hasTableCtrl)
                {
                    FillTableData();
                }
                SetPaper(headInfo.PaperSize.Width, paperHeight);
                // Landscape is chosen when Direction holds its default value.
                DefaultPageSettings.Landscape = headInfo.Direction == default(Direction);
                // Called just before Print; OnPrintPage draws what it reads from printTempPath
                // rather than from al.
                SavePrintTempFile();
                // Mono: no status window from the print thread (see PrintEngine.StartPrint).
                PrintController = new StandardPrintController();
                Print();
            }
            catch (System.Exception)
            {
                // Any exception from table filling, paper setup, saving or printing becomes false;
                // nothing is rethrown.
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// 启动预览
        /// </summary>
        public override bool StartPreview()
        {
            // Same preparation as StartPrint, but only ShowDialog is inside the try, so exceptions
            // from FillTableData, SetPaper or SavePrintTempFile reach the caller.
            bool bRet = true;
            // 创建预览窗口
            PrintPreviewDialog printPreview = new PrintPreviewDialog();
            printPreview.ClientSize = new Size(400, 300);
            printPreview.Location = new Point(29, 29);
            printPreview.Name = "PrintPreview";
            printPreview.MinimumSize = new System.Drawing.Size(375, 250);
            printPreview.MinimizeBox = true;
            printPreview.UseAntiAlias = true;
	        printPreview.WindowState = FormWindowState.Maximized;
            if (hasTableCtrl)
            {
                FillTableData();
            }
            SetPaper(headInfo.PaperSize.Width, paperHeight);
            if (headInfo.Direction == default(Direction))
            {
                DefaultPageSettings.Landscape = true;
            }
            else
            {
                DefaultPageSettings.Landscape = false;
            }

            // 连接打印过程
            printPreview.Document = this;
            HookPreviewPrintButton(printPreview);
            SavePrintTempFile();
            try
            {
                // 显示预览窗口
                printPreview.ShowDialog();
            }
            catch (System.Exception)
            {
                bRet = false;
            }
            return bRet;
        }

        // 下面的实现与纸张相关，针对最大纸张实现，纸张具体参数由前面代码完成
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // 读取打印临时文件
            TemplateReader tmp = new TemplateReader();
            // Only the file named after printPageNum is drawn and e.HasMorePages is left at its
            // default false, so each job ends after this one page.
            string path = this.printTempPath + "\\" + printPageNum.ToString() + ".xml";
            // This local al, read from the file, hides the template field al of the same name.
            ArrayList al = tmp.Read(path);

            // 进行相应转变
            e.Graphics.PageUnit = GraphicsUnit.Pixel;

            // 绘制对象
            for (int i = 0; i < al.Count; i++)
            {
                if (al[i] is DrawObject)
                {
                    DrawObject drawObj = al[i] as DrawObject; 
                    SetPageData(drawObj);
                    drawObj.Print(e.Graphics);
                }
            }
        }


        /// <summary>
        /// A match without data ends the scan at once with FindAndNoSet; a filled match is
        /// remembered and the scan continues, so with only filled matches the last one in al, the
        /// newest clone since clones are appended, comes back with FindAndSet. With no match, index
        /// stays 0, the result is NoFind and null is returned.
        /// </summary>
        protected override DrawObject FindPrintObj(string id, ref FindIDResult result, ref int index)
        {
            index = 0;
            result = FindIDResult.NoFind;
            DrawObject dro = null;
            for (int i = 0; i < al.Count; i++)
            {
                DrawObject tmp = al[i] as DrawObject;
                if (tmp.PrintID == id)
                {
                    dro = tmp;
                    index = i;
                    if (tmp.HasSetData())
                    {
                        result = FindIDResult.FindAndSet;
                    }
                    else
                    {
                        result = FindIDResult.FindAndNoSet;
                        break;
                    }
                }
            }
            return dro;
        }

        /// <summary>
        /// Same search, but both PrintID and GroupIndex must match.
        /// </summary>
        protected override DrawObject FindPrintObj(int groupIndex, string id, ref FindIDResult result, ref int index)
        {
            index = 0;
            result = FindIDResult.NoFind;
            DrawObject dro = null;
            for (int i = 0; i < al.Count; i++)
            {
                DrawObject tmp = al[i] as DrawObject;
                if (tmp.PrintID == id && tmp.GroupIndex == groupIndex)
                {
                    dro = tmp;
                    index = i;
                    if (tmp.HasSetData())
                    {
                        result = FindIDResult.FindAndSet;
                    }
                    else
                    {
                        result = FindIDResult.FindAndNoSet;
                        break;
                    }
                }
            }
            return dro;
        }

        /// <summary>
        /// Shifts down by deltaY every object whose top is at or below baseLineY; objects that
        /// start above it stay put even if they reach past it, and entries that are not DrawObject
        /// are skipped.
        /// </summary>
        private void MovePrintObj(int baseLineY, int deltaY)
        {
            int count = al.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject dro = al[i] as DrawObject;
                if (dro == null)
                {
                    continue;
                }
                if (dro.TopY() >= baseLineY)
                {
                    dro.Move(0, deltaY);
                }
            }
        }

        /// <summary>
        /// Clones every object lying wholly inside top..bottom, moves each clone down by the band
        /// height plus spaceLen so it sits just under the band, clears its data, and appends it to
        /// both al and the returned list in scan order.
        /// </summary>
        private ArrayList CopyPrintObjs(int top, int bottom)
        {
            ArrayList al_pre = new ArrayList();
            // count is captured before the loop, so clones appended during it are not scanned and
            // cloned again.
            int count = al.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject dro = al[i] as DrawObject;
                if (dro == null)
                {
                    continue;
                }
                if (dro.TopY() >= top && dro.BottomY() <= bottom)
                {
                    DrawObject dro_copy = dro.Clone(false);
                    dro_copy.Move(0, bottom - top + spaceLen);
                    dro_copy.ClearSetData();
                    // hashDroToIndex is keyed by position in al; when the source has an entry, its
                    // stored text style is carried over to the clone.
                    if (hashDroToIndex.ContainsKey(i))
                    {
                        DrawObject dro_set = hashDroToIndex[i] as DrawObject;
                        dro_copy.SetTextStyle(dro_set.GetTextStyle());
                    }
                    al.Add(dro_copy);
                    al_pre.Add(dro_copy);
                }
            }
            return al_pre;
        }

        /// <summary>
        /// Fills only the first object in copyObjs with the id; later ones are left unchanged.
        /// </summary>
        private void SetDataInCopyObjs(ArrayList copyObjs, string id, string value)
        {
            int count = copyObjs.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject dro = copyObjs[i] as DrawObject;
                if (dro == null)
                {
                    continue;
                }
                if (dro.PrintID == id)
                {
                    dro.SetData(value);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the largest BottomY among DrawObjects in al, or 0 when there are none or no
        /// bottom is above 0.
        /// </summary>
        private int GetTemplateHeight()
        {
            int height = 0;
            //取出最大的高度
            int count = al.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject dro = al[i] as DrawObject;
                if (dro == null)
                {
                    continue;
                }
                if (height < dro.BottomY())
                {
                    height = dro.BottomY();
                }
            }
            return height;
        }

        private void SetPaper(int w, int h)
        {
            this.OriginAtMargins = false;
            // Both sides are multiplied by 3.937 and rounded to the nearest whole number; for
            // example, w = 80 gives (314960 + 500) / 1000 = 315. System.Drawing PaperSize reads
            // these values as hundredths of an inch.
            int width = (3937 * w + 500) / 1000;
            int height = (3937 * h + 500) / 1000;

            // Adds the default paper's unprintable height (full height minus printable-area
            // height) so the content fits the printable area; for example, 1100 full and 1050
            // printable adds 50.
            height += PrinterSettings.DefaultPageSettings.PaperSize.Height - System.Convert.ToInt32(PrinterSettings.DefaultPageSettings.PrintableArea.Height);
            bool bFind = false;
            // A listed paper that matches both dimensions through IsEquals is used as it is.
            for (int i = 0; i < PrinterSettings.PaperSizes.Count; i++)
            {
                PaperSize ps = PrinterSettings.PaperSizes[i];
                if (IsEquals(ps.Height, height) && IsEquals(ps.Width, width))
                {
                    DefaultPageSettings.PaperSize = ps;
                    bFind = true;
                    break;
                }
            }
            if (bFind == false)
            {
                // Otherwise the first Custom paper is resized in place with RawKind 0; if the
                // printer lists none, the page keeps its previous paper size.
                for (int i = 0; i < PrinterSettings.PaperSizes.Count; i++)
                {
                    PaperSize ps = PrinterSettings.PaperSizes[i];
                    if (ps.Kind == PaperKind.Custom)
                    {
                        ps.RawKind = 0;
                        ps.Height = height;
                        ps.Width = width;
                        DefaultPageSettings.PaperSize = ps;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first object with the id and its position in copyObjs, or null with order 0
        /// when there is none.
        /// </summary>
        private DrawObject FindObjInCopyObs(ArrayList copyObjs, string id, ref int order)
        {
            DrawObject dro = null;
            order = 0;
            int count = copyObjs.Count;
            for (int i = 0; i < count; i++)
            {
                DrawObject tmp = copyObjs[i] as DrawObject;
                if (tmp == null)
                {
                    continue;
                }
                if (tmp.PrintID == id)
                {
                    dro = tmp;
                    order = i;
                    break;
                }
            }
            return dro;
        }

        /// <summary>
        /// Writes table content into al just before output: header texts and header border corners
        /// first, then one row of cells for each data row from 0 to dataTableRow, filled from
        /// hashPosToValue with an optional font and text property, and finally the grid lines.
        /// </summary>
        private void FillTableData()
        {

            int columnCount = 0;
            // columnCount is dataTableColumn + 1, capped at the number of body cells; for example,
            // dataTableColumn 4 with 3 cells gives 3.
            if (dataTableColumn + 1 > tableCtrlInfo.drawCells.Count)
            {
                columnCount = tableCtrlInfo.drawCells.Count;
            }
            else
            {
                columnCount = dataTableColumn + 1;
            }

            // 填充表格数据
            int rowCount = 0;
            int columnCountTmp = 0;
            // 增加表格表头分隔线具体坐标位置
            List<Point> headModLine = new List<Point>();
            for (rowCount = 0; rowCount < tableCtrlInfo.drawHead.Count; rowCount++)
            {
                DrawTextRect dtr = tableCtrlInfo.drawHead[rowCount] as DrawTextRect;
                // rowCount here indexes header cells, not rows; headers at or beyond columnCount
                // are left unset.
                if (rowCount < columnCount)
                {
                    dtr.SetData(tableHead[rowCount]);
                    // The four corner points of each bordered header are collected and passed in
                    // one list to AddTableHeadLine.
                    if (tableCtrlInfo.headBorderLine[rowCount])
                    {
                        headModLine.Add(new Point(dtr.LeftX(), dtr.TopY()));
                        headModLine.Add(new Point(dtr.LeftX(), dtr.BottomY()));
                        headModLine.Add(new Point(dtr.RightX(), dtr.TopY()));
                        headModLine.Add(new Point(dtr.RightX(), dtr.BottomY()));
                    }
                }

            }
            AddTableHeadLine(headModLine);
            // 增加当行的区域
            List<DrawObject> al_drototal = new List<DrawObject>();

            // Rows run from 0 through dataTableRow inclusive, so dataTableRow is the index of the
            // last row.
            for (rowCount = 0; rowCount <= dataTableRow; rowCount++)
            {
                // 第一行是直接计算，第二行开始是复制第一行的然后进行移动和修改其中的内容
                if (rowCount > 0)
                {
                    // 保存排队的行
                    al_drototal.Clear();
                    DrawObject dropre = null;
                    for (int i = 0; i < tableCtrlInfo.drawCells.Count; i++)
                    {
                        dropre = tableCtrlInfo.drawCells[i].Clone(false);
                        // Each clone moves by rowCount times its own height; with cells 20 high,
                        // row 1 lands 20 below the template row and row 2 lands 40 below.
                        int gap = rowCount * dropre.Height();
                        dropre.Move(0, gap);
                        al_drototal.Add(dropre);
                    }

                    if (dropre != null)
                    {
                        // The last cloned cell's top (the old table bottom) gives the baseline;
                        // later content moves down one row height and the paper grows to match.
                        int BottomY = dropre.TopY();
                        int Yheight = dropre.Height();
                        //小于最终模版最底处的在此处移动
                        MovePrintObj(BottomY, Yheight);
                        //调高纸张高度
                        paperHeight += Yheight;
                    }

                    // Row clones are added to al after the move, so MovePrintObj does not
                    // shift them.
                    al.AddRange(al_drototal);

                }

                for (columnCountTmp = 0; columnCountTmp < tableCtrlInfo.drawCells.Count; columnCountTmp++)
                {
                    // Point holds the row in X and the column in Y, which is the key used for the
                    // value, font and text-property lookups.
                    Point ptPos = new Point(rowCount, columnCountTmp);
                    if (hashPosToValue.ContainsKey(ptPos))
                    {
                        DrawObject dro = null;
                        // Row 0 is written into the template's own rowCell objects; later rows go
                        // into this pass's clones, indexed by column.
                        if (rowCount != 0)
                        {
                            dro = al_drototal[columnCountTmp];
                        }
                        else
                        {
                            dro = this.rowCell[columnCountTmp];
                        }

                        // Font and text property are applied before SetData.
                        if (hashPosToFont.ContainsKey(ptPos))
                        {
                            FontProperty pro = (FontProperty)hashPosToFont[ptPos];
                            SetFontProperty(dro, pro);
                        }

                        if (hashPosToTxtproperty.ContainsKey(ptPos))
                        {
                            TextProperty pro = (TextProperty)hashPosToTxtproperty[ptPos];
                            SetTextProperty(dro, pro);
                        }

                        string info = hashPosToValue[ptPos] as string;
                        dro.SetData(info);
                    }

                }

            }


            // Grid lines are added once every row exists.
            AddPrintTableLine();

        }

        /// <summary>
        /// Builds the grid from rowCell[0]'s geometry: a top line, one horizontal line under each
        /// of the dataTableRow + 1 rows spaced by rowCell[0].Height(), a left edge, and a right
        /// edge for each of the first columnCount cells. For example, dataTableRow 2 with
        /// columnCount 3 gives 4 horizontal and 4 vertical lines. rowCell must hold at least
        /// columnCount cells, and columnCount must be at least 1.
        /// </summary>
        private void AddPrintTableLine()
        {

            int columnCount = 0;
            if (dataTableColumn + 1 > tableCtrlInfo.drawCells.Count)
            {
                columnCount = tableCtrlInfo.drawCells.Count;
            }
            else
            {
                columnCount = dataTableColumn + 1;
            }

            int sy = 0;
            int ey = 0;
            int sx = this.rowCell[0].LeftX();
            int ex = this.rowCell[columnCount - 1].RightX();
            sy = ey = this.rowCell[0].TopY();

            al.Add(new DrawLine(sx, sy, ex, ey));

            // 横

            for (int rowCount = 0; rowCount <= dataTableRow; rowCount++)
            {
                sy = ey = this.rowCell[0].BottomY() + rowCount * this.rowCell[0].Height();
                al.Add(new DrawLine(sx, sy, ex, ey));
            }

            //竖线
            sy = this.rowCell[0].TopY();
            // Vertical lines run from the table top down by dataTableRow + 1 row heights, to the
            // bottom of the last row.
            ey = this.rowCell[0].TopY() + (dataTableRow + 1) * this.rowCell[0].Height();

            sx = ex = this.rowCell[0].LeftX();
            al.Add(new DrawLine(sx, sy, ex, ey));

            for (int i = 0; i < columnCount; i++)
            {
                sx = ex = this.rowCell[i].RightX();
                al.Add(new DrawLine(sx, sy, ex, ey));
            }
        }

    }
}
