/*
 * Event data for the end of report print-data preparation, with a public field for any preparation
 * exception.
 */
using System;

namespace LabInfoSystem
{
    public class ReportPrintPrepareCompletedEventArgs:EventArgs
    {
        #region 构造函数
        /// <summary>
        /// PrepareException stays null unless a caller sets it after construction.
        /// </summary>
        public ReportPrintPrepareCompletedEventArgs()
            : base()
        {
            
        }
        #endregion
        #region 属性
        /// <summary>
        /// 打印数据准备过程中的异常
        /// </summary>
        public Exception PrepareException = null;
        #endregion
    }
}
