/*
 * Exposes printing to COM clients through a dual interface. Many of its members match
 * PrintEngine's public methods by name and parameters. There ReadTemplate clears all data from the
 * previous job, so a caller reads a template first, then sets data by print ID or table cell, then
 * prints or previews.
 */
using System.Runtime.InteropServices;
using GalviTor.DrawObjs;

namespace GalviTor.PrintFun
{
    /// <summary>
    /// 打印功能导出接口
    /// </summary>
    [Guid("6C1B8E2A-4F0D-4C35-9B7E-2D5A1F3E8C47"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPrintInterface
    {
        void SetPrinter(string name);
        bool ReadTemplate(string name);
        bool SetPrintData(string id, string value);
        bool SetPrintData(int groupIndex, string id, string value);
        bool Print();
        bool Preview();
        /// <summary>
        /// index picks the n-th object with that ID, counting from 0, as FindObjByIndex does in
        /// PrintEngine.
        /// </summary>
        bool SetPrintIDSize(string id, int index, int width, int height);
        bool GetPrintIDSize(string id, int index, ref int width, ref int height);
        bool SetIDIsPrint(bool bPrint, string id, int index);
        bool ClearSetData(string id, int index);
        bool SetExPrintData(string id, string value, TextProperty property, FontProperty font);
        bool SetExTextPrintData(string id, string value, TextProperty property);
        bool SetExFontPrintData(string id, string value, FontProperty font);
        /// <summary>
        /// row and column count from 0.
        /// </summary>
        bool SetPrintTableData(int row, int column, string value);
        bool SetExPrintTableData(int row, int column, string value, TextProperty property, FontProperty font);
        bool SetPrintTableHeadData(int index, string value);
        void ClearTempFile();
        int GetTemplateType();
        bool PreviewTemplate(string name);
        bool PrintTemplate(string name);
        bool SetTableBlankCells(int heads, int cells);
        bool SetTableRepeatCells(int heads, int cells);
        bool FindPrintCtrlID(string id, int index);
        bool PrintCtrlIDHasSetDate(string id, int index);
        bool IsSupportsColor();
    }
}
