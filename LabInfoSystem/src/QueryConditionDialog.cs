/*
 * Advanced report query dialog that holds an AdvancedReportQuery event; OnAdvancedReportQuery
 * raises it, with this dialog as sender, when a handler is attached.
 */
using System;
using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 高级查询条件对话框（非模式）。占位：ReportQueryForm 的高级查询按钮未接到任何事件，
    /// 这里只有调用者用到的成员。
    /// </summary>
    public class QueryConditionDialog : Form
    {
        public event EventHandler<AdvancedReprotQueryEventArgs> AdvancedReportQuery;

        protected virtual void OnAdvancedReportQuery(AdvancedReprotQueryEventArgs e)
        {
            if (AdvancedReportQuery != null)
            {
                AdvancedReportQuery(this, e);
            }
        }
    }
}
