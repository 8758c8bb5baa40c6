/*
 * Exposes the printing API for COM interop through IPrintInterface and forwards most calls to the
 * engine held in printBase. ReadTemplate reads the template head with the current engine. It then
 * swaps printBase for one of two static engines, paginal or serial, according to the head's print
 * type. It passes that engine the stored printer name and head info before loading the template.
 * Because the printer name reaches the engine only inside ReadTemplate, SetPrinter has to come
 * first, then ReadTemplate, the data setters, and finally Print or Preview. PreviewTemplate and
 * PrintTemplate bypass printBase and create a new PreviewPrintTemplate on each call.
 */
using System;
using System.Runtime.InteropServices;
using GalviTor.TemplateManager;
using GalviTor.DrawObjs;

namespace GalviTor.PrintFun
{
    /// <summary>
    /// 打印功能导出类
    /// </summary>
    [Guid("1EDA54F6-DA4C-4bc6-953A-D42F45EEAA3B"), ClassInterface(ClassInterfaceType.None)]
    public class PrintFun : IPrintInterface
    {
        /// <summary>
        /// Both engines are static, so every PrintFun instance in the process shares the same
        /// serial and paginal engine objects and whatever state they hold.
        /// </summary>
        private static PrintSerial printsl = new PrintSerial();
        private static PrintPaginal printpl = new PrintPaginal();
        /// <summary>
        /// Stays null until SetPrinter runs; the engine receives it only inside ReadTemplate, while
        /// PreviewTemplate, PrintTemplate and IsSupportsColor read it at call time.
        /// </summary>
        private string printerName = null;
        /// <summary>
        /// Starts as a plain PrintEngine that is used to read the first template head; ReadTemplate
        /// replaces it with printpl or printsl, and calls made before a head is read go to this
        /// initial engine.
        /// </summary>
        private PrintEngine printBase = new PrintEngine();

        /// <summary>
        /// 构造函数
        /// </summary>
        public PrintFun()
        {
        }

        /// <summary>
        /// 设置打印机名称
        /// </summary>
        /// <param name="name">打印机名称</param>
        public void SetPrinter(string name)
        {
            // Only stores the name; an engine already chosen by ReadTemplate keeps the printer it
            // was given until ReadTemplate runs again.
            printerName = name;
        }

        /// <summary>
        /// 读取模板
        /// </summary>
        /// <param name="name">模板名称</param>
        public bool ReadTemplate(string name)
        {
            bool bRet = true;
            // The head is read by whatever printBase currently is: the initial engine on the first
            // call, or the engine chosen by the previous ReadTemplate.
            TplHeadInfo headInfo = printBase.ReadHeadTemplate(name);
            if (null == headInfo)
            {
                // A missing head leaves printBase unchanged, so the previously selected engine
                // stays active.
                bRet = false;
            }
            else
            {
                // Only a Paginal head selects the paginal engine; every other print type falls
                // through to the serial engine.
                if (headInfo.PrintType == PrintType.Paginal)
                {
                    printBase = printpl;
                }
                else
                {
                    printBase = printsl;
                }
                // Printer and head info are handed over before the engine loads the template; the
                // engine switch stays in effect even when that load returns false.
                printBase.SetPrinter(printerName);
                printBase.SetHeadInfo(headInfo);
                bRet = printBase.ReadTemplate(name);
            }
            return bRet;
        }

        /// <summary>
        /// 设置需要显示的数据
        /// </summary>
        /// <param name="id">图元标识</param>
        /// <param name="value">需要设置的数据</param>
        /// <returns>true为成功，false为失败</returns>
        public bool SetPrintData(string id, string value)
        {
            // On the serial engine, an id whose elements all hold data adds a new copy of that
            // element's band instead of overwriting the old value.
            return printBase.SetPrintData(id, value);
        }

        /// <summary>
        /// 设置成组模板需要显示的数据
        /// </summary>
        /// <param name="groupIndex">组索引</param>
        /// <param name="id">图元标识</param>
        /// <param name="value">需要设置的数据</param>
        /// <returns>true为成功，false为失败</returns>
        public bool SetPrintData(int groupIndex, string id, string value)
        {
            // groupIndex narrows the match to elements of that group as well as the id.
            return printBase.SetPrintData(groupIndex, id, value);
        }

        /// <summary>
        /// 打印模板
        /// </summary>
        /// <returns></returns>
        public bool Print()
        {
            // The result is the engine's own success flag; the serial engine turns any exception
            // raised while preparing or sending the job into false.
            return printBase.StartPrint();
        }

        /// <summary>
        /// 预览模板
        /// </summary>
        /// <returns></returns>
        public bool Preview()
        {
            // On the serial engine this blocks in a modal dialog until the preview window is
            // closed.
            return printBase.StartPreview();
        }

        /// <summary>
        /// 设置图元大小
        /// </summary>
        /// <param name="id">图元标识</param>
        /// <param name="width">宽度值</param>
        /// <param name="height">高度值</param>
        public bool SetPrintIDSize(string id, int index, int width, int height)
        {
            return printBase.SetPrintIDSize(id, index, width, height);
        }

        /// <summary>
        /// 获取图元大小
        /// </summary>
        /// <param name="id">图元标识</param>
        /// <param name="width">宽度值</param>
        /// <param name="height">高度值</param>
        public bool GetPrintIDSize(string id, int index, ref int width, ref int height)
        {
            // width and height are passed by ref so the engine can write the element's size back;
            // the return value tells whether it found one.
            return printBase.GetPrintIDSize(id, index, ref width, ref height);
        }

        /// <summary>
        /// 设置图元是否打印
        /// </summary>
        /// <param name="bPrint">true为打印，false为不打印</param>
        /// <param name="id">图元标识</param>
        public bool SetIDIsPrint(bool bPrint, string id, int index)
        {
            return printBase.SetIDIsPrint(bPrint, id, index);
        }

        /// <summary>
        /// 清除指定图元的数据
        /// </summary>
        /// <param name="id">图元标识</param>
        /// <returns></returns>
        public bool ClearSetData(string id, int index)
        {
            return printBase.ClearSetData(id, index);
        }

        /// <summary>
        /// The set ex print data used for info which is combo of text and format
        /// 添加对复合信息类型数据处理接口
        /// </summary>
        /// <param name="id">Print id</param>
        /// <param name="value">print info</param>
        /// <param name="property">print info text property</param>
        /// <param name="font">print info font property</param>
        /// <returns></returns>
        public bool SetExPrintData(string id, string value, TextProperty property, FontProperty font)
        {

            bool bRet = true;
            // The initial true in bRet is always replaced by the engine's result; text property
            // and font travel together so one call can set content, layout and font.
            bRet = printBase.SetExPrintData(id, value, property, font);
            return bRet;
        }

        /// <summary>
        /// Group-scoped form of the combined call; the group index is matched together with the id.
        /// </summary>
        public bool SetExPrintData(int groupIndex, string id, string value, TextProperty property, FontProperty font)
        {
            bool bRet = true;
            bRet = printBase.SetExPrintData(groupIndex, id, value, property, font);
            return bRet;
        }

        /// <summary>
        /// Text-only variant mapped to the engine's three-argument SetExPrintData; no font is set,
        /// and on the serial engine no font check is made.
        /// </summary>
        public bool SetExTextPrintData(string id, string value, TextProperty property)
        {
            bool bRet = true;
            bRet = printBase.SetExPrintData(id, value, property);
            return bRet;
        }
        
        public bool SetExTextPrintData(int groupIndex, string id, string value, TextProperty property)
        {
            bool bRet = true;
            bRet = printBase.SetExPrintData(groupIndex, id, value, property);
            return bRet;
        }

        /// <summary>
        /// Font-only variant; the serial engine rejects it before changing the template when
        /// FontValid fails.
        /// </summary>
        public bool SetExFontPrintData(string id, string value, FontProperty font)
        {
            bool bRet = true;
            bRet = printBase.SetExPrintData(id, value, font);
            return bRet;
        }

        public bool SetExFontPrintData(int groupIndex, string id, string value, FontProperty font)
        {
            bool bRet = true;
            bRet = printBase.SetExPrintData(groupIndex, id, value, font);
            return bRet;
        }

        /// <summary>
        /// 填写表格控件数据接口
        /// </summary>
        /// <param name="row">表格体第几行</param>
        /// <param name="column">表格体第几列</param>
        /// <param name="value">需要设置的数据</param>
        /// <returns></returns>
        public bool SetPrintTableData(int row, int column, string value)
        {
            bool bRet = true;
            // On the serial engine, body cells are placed only when Print or Preview runs
            // FillTableData, which reads them back by row and column.
            bRet = printBase.SetPrintTableData(row, column, value);
            return bRet;
        }

        /// <summary>
        /// 填写表格控件数据接口
        /// </summary>
        /// <param name="row">表格体第几行</param>
        /// <param name="column">表格体第几列</param>
        /// <param name="value">需要设置的数据</param>
        /// <returns></returns>
        public bool SetExPrintTableData(int row, int column, string value, TextProperty property, FontProperty font)
        {
            bool bRet = true;
            bRet = printBase.SetExPrintTableData(row, column, value, property, font);
            return bRet;
        }
        
        public bool SetExFontPrintTableData(int row, int column, string value, FontProperty font)
        {
            bool bRet = true;
            bRet = printBase.SetExPrintTableData(row, column, value, font);
            return bRet;
        }

        public bool SetExTextPrintTableData(int row, int column, string value, TextProperty property)
        {
            bool bRet = true;
            bRet = printBase.SetExPrintTableData(row, column, value, property);
            return bRet;
        }


        /// <summary>
        /// 表格控件表头信息数据
        /// </summary>
        /// <param name="index">表格表头第几个数据</param>
        /// <param name="value">数据信息</param>
        /// <returns></returns>
        public bool SetPrintTableHeadData(int index, string value)
        {
            bool bRet = true;
            // index is the header column; the serial engine writes a header only when its index is
            // below the used column count at fill time.
            bRet = printBase.SetPrintTableHeadData(index, value);
            return bRet;
        }

        /// <summary>
        /// 删除打印打印过程中产生临时文件
        /// </summary>
        public void ClearTempFile()
        {
            // The serial engine's OnPrintPage draws from files under its temp path, so this
            // belongs after printing or preview has finished.
            printBase.ClearTempFile();
        }

        /// <summary>
        /// 获取当前导入模板的类型
        /// </summary>
        /// <returns></returns>
        public int GetTemplateType()
        {
            return printBase.GetTemplateType();
        }

        /// <summary>
        /// 过模板名称进行模板预览
        /// </summary>
        /// <param name="name">模板名字</param>
        /// <returns></returns>
        public bool PreviewTemplate(string name)
        {
            // A new preview object per call keeps this path independent of printBase and of any
            // data set on it; only the printer name is shared.
            PreviewPrintTemplate previewTmp = new PreviewPrintTemplate();
            previewTmp.SetPrinter(printerName);
            // Returns before any window opens when the template cannot be read.
            if (!previewTmp.ReadTempleForPreview(name)) return false;
            return previewTmp.StartPreview();
        }

        /// <summary>
        /// 过模板名称进行模板打印
        /// </summary>
        /// <param name="name">模板名字</param>
        /// <returns></returns>
        public bool PrintTemplate(string name)
        {
            // Same setup as PreviewTemplate, but the template is sent to the printer instead of a
            // preview window.
            PreviewPrintTemplate previewTmp = new PreviewPrintTemplate();
            previewTmp.SetPrinter(printerName);
            if (!previewTmp.ReadTempleForPreview(name)) return false;
            return previewTmp.StartPrint();
        }
        /// <summary>
        /// 定义表格模板中空表格行
        /// </summary>
        /// <param name="heads">PrintHeadCells的数量</param>
        /// <param name="cells">PrintCells的数量</param>
        /// <returns></returns>
        public bool SetTableBlankCells(int heads, int cells)
        {
            return printBase.SetTableBlankCells(heads, cells);
        }

        /// <summary>
        /// 定义进行打印时每页的PrintCells数量
        /// </summary>
        /// <param name="heads"></param>
        /// <param name="cells"></param>
        /// <returns></returns>
        public bool SetTableRepeatCells(int heads, int cells)
        {
            return printBase.SetTableRepeatCells(heads, cells);
        }


        /// <summary>
        /// 设置是否使用表头打印
        /// </summary>
        /// <param name="bPrint"></param>
        /// <returns></returns>
        public bool SetRowPageTableHeadRepeat(bool bPrint)
        {
            // Passes the flag to the bool overload of the engine's SetTableRepeatCells.
            return printBase.SetTableRepeatCells(bPrint);
        }

        
        /// <summary>
        /// 查找模板中是否存在某个ID的控件
        /// </summary>
        /// <param name="id">控件id名称</param>
        /// <returns></returns>
        public bool FindPrintCtrlID(string id, int index)
        {
            return printBase.FindPrintCtrlID(id, index);
        }


        /// <summary>
        /// 查找模板中是否存在某个ID的控件并且其是否有存在数据
        /// </summary>
        /// <param name="id">控件id名称</param>
        /// <param name="index">控件索引值，从0开始</param>
        /// <returns>存在否</returns>
        public bool PrintCtrlIDHasSetDate(string id, int index)
        {
            return printBase.PrintCtrlIDHasSetDate(id, index);            
        }

        /// <summary>
        /// 添加分隔线 
        /// </summary>
        /// <param name="id">分隔线位置的id</param>
        /// <param name="start">分隔开始位置</param>
        /// <param name="end">分隔结束位置</param>
        public void AddCellsLine(string id, int start, int end)
        {
            printBase.AddCellsLine(id, start, end);
        }

        public bool IsOnePageDouble(string name)
        {
            return printBase.IsOnePageDouble(name);
        }

        public bool EnableGroupIndex(string name)
        {
            return printBase.EnableGroupIndex(name);
        }

        /// <summary>
        /// Binds to PrintEngine's CopyPrintObjs, not to PrintSerial's private CopyPrintObjs(top,
        /// bottom), because printBase is typed as PrintEngine and a private method cannot override.
        /// </summary>
        public bool CopyPrintObjs(int num, int total)
        {
            return printBase.CopyPrintObjs(num, total);
        }

        public bool IsSupportsColor()
        {
            // Uses the stored printer name rather than the engine's, so it reflects SetPrinter
            // even before ReadTemplate.
            return printBase.IsSupportsColor(printerName);
        }
    }
}
