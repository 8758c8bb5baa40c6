/*
 * Form that lists system log entries for a chosen date range, with a query button and an export
 * button. The constructor applies localised texts and the date format, sets up access control that
 * lets the system setup group open the window, and prepares a SQL helper for the log table and a
 * typed DataTable. On load the grid columns are bound by name to that table and a first query
 * runs. Each query replaces the table's contents with log rows between the start day and the end
 * day, inclusive.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.FunctionLayer.AccessControl;
using JalleTec;

namespace LabInfoSystem.Log
{
	public partial class SystemLog : Quavito.Controls.QuavitoForm
	{
        /// <summary>
        /// 数据记录
        /// </summary>
        private DataTable dtSource = new DataTable("SystemLog");

        /// <summary>
        /// 列名
        /// </summary>
        private string[] columns = new string[] {  
            "LogType",
            "LogTime",
            "Description",
            "Operator",
            "Workstation"
        };

        /// <summary>
        /// 列宽
        /// </summary>
        private int[] columnLength = new int[] {
            20,
            30,
            50,
            20,
            20
        };

        #region 数据成员
        /// <summary>
        /// Data access for the log table; QueryInfo reads through it.
        /// </summary>
        public ISqlOperation ISql;
        /// <summary>
        /// Permission rules that ShowWindow checks before the form is shown.
        /// </summary>
        public IAccessControl Iaccess;
        /// <summary>
        /// Localised message shown when the chosen range is longer than 30 days.
        /// </summary>
        private string DateSpanHint;
        #endregion

        public SystemLog()
		{
			InitializeComponent();

			InitMultiLanguage();
            if (!string.IsNullOrEmpty(ThreadCulture.DateFormat))
            {
                this.dtp_StartTime.Format = DateTimePickerFormat.Custom;
                this.dtp_StartTime.CustomFormat = ThreadCulture.DateFormat;
                this.dtp_EndTime.Format = DateTimePickerFormat.Custom;
                this.dtp_EndTime.CustomFormat = ThreadCulture.DateFormat;
            }
            this.Iaccess = new FormAccessControl();
            // Grants the ShowWindow operation to the system setup group. ShowWindow then lets a
            // caller in only if its group passes this check.
            this.Iaccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow, UserGroup.SystemSetUpGroup, true);

            this.ISql = new CSqlOperation("tblSysLog");

			// The DataTable gets its columns here, before Load binds the grid to it.
			InitDataTable(ref dtSource);
            this.DateSpanHint = this.ResourceManager.GetString("ModificationLogs.DateTimeSpanError.Text");
		}

        #region 方法
        public void ShowWindow(FormAccessControl.Operation opt,UserGroup groupId)
        {
            // A caller without permission gets a message, and the form is never shown.
            if (!this.Iaccess.Verify<FormAccessControl.Operation>(opt, groupId))
            {
                this.DialogResult = DialogResult.Cancel;
                MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            this.WindowState = FormWindowState.Maximized;
            this.Show();
        }
        #endregion

        /// <summary>
        /// 载入响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemLog_Load(object sender, EventArgs e)
        {
            foreach (DataGridViewColumn item in dgv_SystemLog.Columns)
            {
                // Each grid column's Name matches a DataTable column name, so binding by name
                // links them.
                item.DataPropertyName = item.Name;
            }

			this.dgv_SystemLog.DataSource = this.dtSource;

            QueryInfo();
        }

        /// <summary>
        /// 查询响应
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Search_Click(object sender, EventArgs e)
        {
            this.QueryInfo();
        }

        /// <summary>
        /// 导出日志
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Export_Click(object sender, EventArgs e)
        {
            // Exports the rows currently in the grid, using columnLength as the width of each
            // column.
            LabInfoSystem.FunctionLayer.LogManager.SystemLog.ExportToLogFile(this.dgv_SystemLog, columnLength);
        }

        /// <summary>
        /// 按条件查询，并把结果显示到界面
        /// </summary>
        private void QueryInfo()
        {
            DateTime startTime = dtp_StartTime.Value.Date;
            DateTime endTime = dtp_EndTime.Value.Date;
            TimeSpan queryDays =endTime- startTime;
            // Ranges longer than 30 days in either direction are rejected, and the current results
            // are left as they are.
            if (queryDays.Days> 30 || queryDays.Days < -30)
            {
                MessageBox.Show(this.DateSpanHint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string whereString = "(LogTime) BETWEEN @StartTime AND @EndTime";

            // For an end date before the start date, the table is cleared and no query runs, so
            // the grid shows nothing.
            dtSource.Clear();
            if (queryDays.Days < 0)
            {
                return;
            }

            // BETWEEN is inclusive and both values are at midnight, so moving the end forward one
            // day includes the whole end day. For example, start 1st and end 3rd query from the
            // 1st 00:00 through the 4th 00:00.
            endTime = endTime.AddDays(1);   //时间跨度的加一
            SqlParameter pStart = new SqlParameter();
            pStart.ParameterName = "@StartTime";
            pStart.SqlDbType = SqlDbType.DateTime;
            pStart.SqlValue = startTime;

            SqlParameter pEnd = new SqlParameter();
            pEnd.ParameterName = "@EndTime";
            pEnd.SqlDbType = SqlDbType.DateTime;
            pEnd.SqlValue = endTime;

            try
            {
                // Only the five columns listed in columns are selected. A null result leaves the
                // table empty.
                DataTable dtTemp = this.ISql.Query(columns, whereString, pStart, pEnd);
                if (dtTemp != null)
                {
                    dtSource.Merge(dtTemp);
                }
            }
            catch (SqlConnectionErrorException ex) 
            {
                MessageBox.Show(ex.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        
        #region InitTable
        /// <summary>
        /// 初始化数据表
        /// </summary>
        /// <param name="dt"></param>
        private void InitDataTable(ref DataTable dt)
        {
            // LogType
            DataColumn column1 = new DataColumn();
            // These column names must match the grid column Names and the columns array, because
            // binding and the query both use them.
            column1.ColumnName = "LogType";
            column1.DataType = typeof(string);
            dt.Columns.Add(column1);

            // LogTime
            DataColumn column2 = new DataColumn();
            column2.ColumnName = "LogTime";
            column2.DataType = typeof(DateTime);
            dt.Columns.Add(column2);

            // Description
            DataColumn column3 = new DataColumn();
            column3.ColumnName = "Description";
            column3.DataType = typeof(string);
            dt.Columns.Add(column3);

            // Operator
            DataColumn column4 = new DataColumn();
            column4.ColumnName = "Operator";
            column4.DataType = typeof(string);
            dt.Columns.Add(column4);

            // Workstation
            DataColumn column5 = new DataColumn();
            column5.ColumnName = "Workstation";
            column5.DataType = typeof(string);
            dt.Columns.Add(column5);
        }
        #endregion

		#region 多语言
		/// <summary>
		/// Replaces the designer texts with localised resource strings. The constructor calls it
		/// after InitializeComponent, so it overrides them.
		/// </summary>
		public void InitMultiLanguage()
		{
			this.btn_Export.Text = ResourceManager.GetString("SystemLog.btn_Export.Text");
			this.btn_Search.Text  = ResourceManager.GetString("SystemLog.btn_Search.Text");
			this.lbl_EndTime.Text  = ResourceManager.GetString("SystemLog.lbl_EndTime.Text");
			this.lbl_StatTime.Text  = ResourceManager.GetString("SystemLog.lbl_StatTime.Text");
			this.LogType.HeaderText = ResourceManager.GetString("SystemLog.LogType.HeaderText");
			this.LogTime.HeaderText = ResourceManager.GetString("SystemLog.LogTime.HeaderText");
			this.Description.HeaderText= ResourceManager.GetString("SystemLog.Description.HeaderText");
			this.Operator.HeaderText  = ResourceManager.GetString("SystemLog.Operator.HeaderText");
			this.Workstation.HeaderText = ResourceManager.GetString("SystemLog.Workstation.HeaderText");
			this.Text = ResourceManager.GetString("SystemLog.Text");
		}
		#endregion
	}
}
