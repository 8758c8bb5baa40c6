/*
 * Data starts as an empty list, so callers can add results without creating it first.
 */
using System.Collections.Generic;

namespace LabInfoSystem
{
    /// <summary>
    /// 病人历史趋势图的一行数据：项目名、项目代码与各次结果
    /// </summary>
    public class DataUnit
    {
        public string Item;
        public string ItemCode;
        public List<DataItem> Data = new List<DataItem>();
    }
}
