/*
 * Carries the query text and its DbParameter values from the advanced query to the event handlers.
 */
using System;
using System.Data.Common;

namespace LabInfoSystem
{
    /// <summary>
    /// 高级查询条件：QueryInResults 为真时只在当前结果中筛选
    /// </summary>
    public class AdvancedReprotQueryEventArgs : EventArgs
    {
        public bool QueryInResults;
        public string QueryString;
        public DbParameter[] Param;
    }
}
