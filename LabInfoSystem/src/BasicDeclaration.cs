/*
 * Declares the shared export settings. ExportInfo pairs an on/off flag with an ExportCSVFormat for
 * three-part data and another for five-part data. Each format carries the column order, the
 * selected rows, the target file name and a class code. BasicInfoDgvUnit describes one basic-info
 * column by type, name, header and format string.
 */
using System;
using System.Collections.Generic;

namespace LabInfoSystem
{
    public enum ExportType//导出类型，全部导出或部分
    {
        All = 0,
        Some = 1
    }
    public enum PaneLayout
    {
        LeftMidRight = 0,
        LeftRightMid = 1,
        RightLeftMid = 2,
        RightMidLeft = 3
    }
    public class ExportInfo
    {
        public bool HasThreePartDiff;
        public ExportCSVFormat ThreePartDiff;
        public bool HasFivePartDiff;
        public ExportCSVFormat FivePartDiff;

        /// <summary>
        /// Starts with both exports switched off and no format attached, so a caller must set a Has
        /// flag and its matching format together.
        /// </summary>
        public ExportInfo()
        {
            HasThreePartDiff = false;
            ThreePartDiff = null;
            HasFivePartDiff = false;
            FivePartDiff = null;

        }
    }
    public class ExportCSVFormat
    {
        public bool IsNeedUnitConvert;
        public System.Collections.Generic.List<BasicInfoDgvUnit> BasicInfoOrder;
        public System.Collections.Generic.List<LabInfoSystem.Unit.NameUnit> ResultListOrder;
        public System.Data.DataRow[] selRows;
        public string FileName;
        public int ClassCode;
        public ExportCSVFormat()
        {
            // Unit conversion defaults to on, while ClassCode stays 0 and selRows stays null until
            // a caller fills them.
            IsNeedUnitConvert = true;
            BasicInfoOrder = new System.Collections.Generic.List<BasicInfoDgvUnit>();
            ResultListOrder = new System.Collections.Generic.List<LabInfoSystem.Unit.NameUnit>();
            selRows = null;
            FileName = "";
        }
    }
    public struct BasicInfoDgvUnit
    {
        public System.Type DataType;
        public string Name;
        public string HeaderName;
        public string Format;
    }
}
