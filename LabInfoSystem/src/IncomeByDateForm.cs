/*
 * Computes income statistics over a date range and shows them in a grid. When the user asks for a
 * statistic, the form builds a WHERE fragment and a parameter list from the date pickers and the
 * two combo boxes. It then starts an asynchronous query on one of two data managers and shows a
 * modal wait dialog until the QueryCompleted handler fills the grid or the user cancels. Because
 * that handler may run off the UI thread, SetDataSource and BusyToIdle marshal themselves through
 * Invoke. The readable condition text in builder is filled during a statistic and reused later,
 * with the grid contents, as print data.
 */
using System;
using System.Threading;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quavito.Controls;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.AccessControl;
using JalleTec;
using LabInfoSystem.FunctionLayer.Print;

namespace LabInfoSystem
{
    public partial class IncomeByDateForm : QuavitoForm
    {
        /// <summary>
        /// A new dialog is created on every statistic run; BusyToIdle and SetDataSource read it, so
        /// they depend on btnStatistic_Click having run first.
        /// </summary>
        BusyWaitingDlg2 waitDlg;
        /// <summary>
        /// Cleared and refilled on each run; at most four parameters are added (StartTime, EndTime,
        /// ClassCode, TemplateName).
        /// </summary>
        List<DbParameter> paramList = new List<DbParameter>(9);
        /// <summary>
        /// Maps a class display name to its code, filled on Load from two resource lists paired by
        /// position; for a duplicated name the first value wins.
        /// </summary>
        Dictionary<string, string> classCode = new Dictionary<string, string>();
        Dictionary<string, string> reverseClassCode = new Dictionary<string, string>();
        /// <summary>
        /// Readable condition text, reset on each statistic and read by PreparePrintData; printing
        /// before any statistic yields an empty condition line.
        /// </summary>
        StringBuilder builder = new StringBuilder();
        IDataManager incomeByDateByItem;
        IDataManager incomeByDateByTemplate;
        IDataManager templateManager;
        DataTable templates;
        /// <summary>
        /// Passed by ref to Query and read by the completed handler; a fresh table is created for
        /// each run.
        /// </summary>
        DataTable incomeByDateData;
        /// <summary>
        /// Holds which user groups may open the window; ShowWindow checks against it.
        /// </summary>
        IAccessControl iAccess;

        /// <summary>
        /// InitMultiLanguage must follow InitializeComponent because it overwrites the texts the
        /// designer assigned.
        /// </summary>
        public IncomeByDateForm()
        {
            InitializeComponent();
            InitMultiLanguage();
            InitKeyEnterEvents();

            // When the culture supplies a date format, both pickers switch to it; otherwise they
            // keep the short format.
            if (!string.IsNullOrEmpty(ThreadCulture.DateFormat))
            {
                dateTimePickerStart.Format = DateTimePickerFormat.Custom;
                dateTimePickerStart.CustomFormat = ThreadCulture.DateFormat;
                dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
                dateTimePickerEnd.CustomFormat = ThreadCulture.DateFormat;
            }

            // DoubleBuffered is non-public on DataGridView, so it is set by reflection to cut
            // redraw flicker while many columns are added.
            typeof(DataGridView).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(dataGridViewList, true, null);

            // Grants ShowWindow to the administrator and data-manage groups.
            iAccess = new FormAccessControl();
            iAccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow, UserGroup.AdministratorGroup, true);
            iAccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow, UserGroup.DataManageGroup, true);

            incomeByDateByItem = DataManagerFactroy.CreateDataManager(ComplexDataEnum.IncomeByDateByItem);
            incomeByDateByTemplate = DataManagerFactroy.CreateDataManager(ComplexDataEnum.IncomeByDateByTemplate);
            templateManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.ComboItem);
            this.Load += new EventHandler(IncomeByDateForm_Load);
            // Wired before Load runs, so Load's SelectedIndex = 0 fires this handler with index 0,
            // which loads all templates without touching the still-empty classCode.
            comboItemClass.SelectedIndexChanged += new EventHandler(comboItemClass_SelectedIndexChanged);
            // Both radio buttons are hidden, so this default decides that the item-based manager
            // is the one used.
            radioStatisticByInspectItem.Checked = true;
        }

        /// <summary>
        /// Index 0 of both combo boxes is the "all" entry, meaning no filter; class names occupy
        /// indices 1 and up.
        /// </summary>
        void IncomeByDateForm_Load(object sender, EventArgs e)
        {
            comboItemClass.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboItemClass.SelectedIndex = 0;

            // The two resource strings are newline-separated lists that must have the same count;
            // a name without a matching value would index past the end of values.
            string[] names = ResourceManager.GetString("Global.Class.Text").Split('\n');
            string[] values = ResourceManager.GetString("Global.Class.Value").Split('\n');

            // A duplicated name still appears twice in the combo box, but both entries resolve to
            // the first code stored.
            comboItemClass.Items.AddRange(names);
            for (int i = 0; i < names.Length; i++)
            {
                if (!classCode.ContainsKey(names[i]))
                {
                    classCode.Add(names[i], values[i]);
                }
            }


            // On a database error the message is shown and the template combo keeps whatever the
            // class-changed handler loaded.
            try
            {
                templates = templateManager.SynQuery(string.Empty);
            }
            catch (DbException exp)
            {
                MessageBox.Show(exp.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Rebuilding the list and selecting index 0 resets the template filter to "all".
            comboTemplate.Items.Clear();
            comboTemplate.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboTemplate.SelectedIndex = 0;

            for (int i = 0; i < templates.Rows.Count; i++)
            {
                comboTemplate.Items.Add(templates.Rows[i]["TemplateName"]);
            }
        }

        /// <summary>
        /// Reloads the template list for the chosen class: index 0 queries every template, any
        /// other index filters by that class's code; any earlier template choice is dropped.
        /// </summary>
        void comboItemClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            DbParameter paramClassCode = DataAccess.CreateParameter();
            paramClassCode.DbType = DbType.String;
            paramClassCode.ParameterName = "@ClassCode";
            if (comboItemClass.SelectedIndex != 0)
            {
                paramClassCode.Value = classCode[comboItemClass.SelectedItem.ToString()];
            }

            try
            {
                if (comboItemClass.SelectedIndex == 0)
                {
                    templates = templateManager.SynQuery(string.Empty);
                }
                else
                {
                    templates = templateManager.SynQuery(" ClassCode = @ClassCode ", paramClassCode);
                }
            }
            catch (DbException exp)
            {
                MessageBox.Show(exp.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            comboTemplate.Items.Clear();
            comboTemplate.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboTemplate.SelectedIndex = 0;

            for (int i = 0; i < templates.Rows.Count; i++)
            {
                comboTemplate.Items.Add(templates.Rows[i]["TemplateName"]);
            }
        }

        /// <summary>
        /// When verification fails, the form is not shown; its DialogResult is set to Cancel, which
        /// the completed handler also checks.
        /// </summary>
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            if (iAccess.Verify<FormAccessControl.Operation>(opt, groupId))
            {
                Show();
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        void btnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Assembles the filter and parameters, then starts the asynchronous query and blocks in
        /// the wait dialog until it finishes or is cancelled.
        /// </summary>
        void btnStatistic_Click(object sender, EventArgs e)
        {
            ///条件构造
            const string spliter = "   ";
            StringBuilder sb = new StringBuilder();
            this.builder.Remove(0, this.builder.Length);

            this.paramList.Clear();

            #region 医嘱时间
            DbParameter param_fromtime = DataAccess.CreateParameter();
            param_fromtime.DbType = DbType.DateTime;
            param_fromtime.ParameterName = "@StartTime";
            param_fromtime.Value = dateTimePickerStart.Value.Date;
            this.paramList.Add(param_fromtime);

            DbParameter param_totime = DataAccess.CreateParameter();
            param_totime.DbType = DbType.DateTime;
            param_totime.ParameterName = "@EndTime";
            // Ends 100000 ticks (10 ms) before the next midnight, so picking the same day in both
            // pickers covers that day from 00:00:00 to 23:59:59.990.
            param_totime.Value = dateTimePickerEnd.Value.Date.AddDays(1).AddTicks(-100000);
            this.paramList.Add(param_totime);

            // The aliases r, p and t refer to tables in the data manager's own query, to which
            // this fragment is appended.
            sb.Append(" (r.InspectTime) between @StartTime and @EndTime");


            // Produces "label:start - end"; later conditions are appended after a three-space
            // separator.
            this.builder.Append(lblDate.Text).Append(':').Append(dateTimePickerStart.Value.ToShortDateString());
            this.builder.Append(" - ").Append(dateTimePickerEnd.Value.ToShortDateString());
            #endregion

            #region 大类

            // A class filter is added only when a specific class, not "all", is selected; its code
            // comes from classCode.
            if (comboItemClass.SelectedIndex != 0)
            {
                DbParameter paramClassCode = DataAccess.CreateParameter();
                paramClassCode.DbType = DbType.String;
                paramClassCode.ParameterName = "@ClassCode";
                paramClassCode.Value = this.classCode[this.comboItemClass.SelectedItem.ToString()];
                sb.Append(" and p.ClassCode=@ClassCode ");
                this.paramList.Add(paramClassCode);

                this.builder.Append(spliter).Append(lblItemClass.Text).Append(':').Append(this.comboItemClass.SelectedItem.ToString());
            }
            #endregion

            #region 模板
            // The template filter matches on the displayed template name.
            if (comboTemplate.SelectedIndex != 0)
            {
                DbParameter paramTemplateName = DataAccess.CreateParameter();
                paramTemplateName.DbType = DbType.String;
                paramTemplateName.ParameterName = "@TemplateName";
                paramTemplateName.Value = this.comboTemplate.SelectedItem.ToString();
                sb.Append(" and t.TemplateName= @TemplateName ");
                this.paramList.Add(paramTemplateName);

                this.builder.Append(spliter).Append(lblTemplate.Text).Append(':').Append(this.comboTemplate.SelectedItem.ToString());
            }
            #endregion

            //创建sql参数
            DbParameter[] tempParamArray = new DbParameter[this.paramList.Count];
            for (int i = 0; i < tempParamArray.Length; i++)
            {
                tempParamArray[i] = this.paramList[i];
            }

            //设置dataSource数据源
            incomeByDateData = new DataTable();

            //创建统计过程进度条
            waitDlg = new BusyWaitingDlg2();
            // Clears the previous result so the grid is empty while the query runs.
            dataGridViewList.Columns.Clear();

            // The handler is subscribed before Query so that a fast completion is still caught;
            // ShowDialog returns when BusyToIdle closes the dialog or the user cancels.
            if (radioStatisticByInspectItem.Checked)
            {
                this.incomeByDateByItem.QueryCompleted += new EventHandler<QueryCompletedEventArgs>(incomeByDate_QueryCompleted);
                this.incomeByDateByItem.Query(ref incomeByDateData, sb.ToString(), tempParamArray);
                if (DialogResult.Cancel == waitDlg.ShowDialog())
                {
                    // After a cancel the handler is detached so a late completion does not fill
                    // the grid.
                    this.incomeByDateByItem.QueryCompleted -= incomeByDate_QueryCompleted;
                    dataGridViewList.Columns.Clear();
                    return;
                }
            }
            else if (radioStatisticByCombo.Checked)
            {
                this.incomeByDateByTemplate.QueryCompleted += new EventHandler<QueryCompletedEventArgs>(incomeByDate_QueryCompleted);
                this.incomeByDateByTemplate.Query(ref incomeByDateData, sb.ToString(), tempParamArray);
                if (DialogResult.Cancel == waitDlg.ShowDialog(this))
                {
                    this.incomeByDateByTemplate.QueryCompleted -= incomeByDate_QueryCompleted;
                    dataGridViewList.Columns.Clear();
                }
            }
        }

        /// <summary>
        /// Runs when a query finishes, possibly on a worker thread; on error it closes the wait
        /// dialog and shows the message.
        /// </summary>
        void incomeByDate_QueryCompleted(object sender, QueryCompletedEventArgs e)
        {
            if (null != e.QueryException)
            {
                BusyToIdle();
                MessageBox.Show(e.QueryException.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A DialogResult set on the form, as by the Exit button whose DialogResult is Cancel
            // or by a refused ShowWindow, makes the handler skip filling the grid.
            if (DialogResult.None != DialogResult)
            {
                return;
            }

            SetDataSource(incomeByDateData);
            BusyToIdle();
        }

        delegate void BusyToIdleCallBack();
        /// <summary>
        /// Re-enters itself on the UI thread through Invoke, then detaches the handler from both
        /// managers because either may hold it, and closes the wait dialog if still shown.
        /// </summary>
        void BusyToIdle()
        {
            if (this.InvokeRequired)
            {
                BusyToIdleCallBack ds = new BusyToIdleCallBack(BusyToIdle);
                this.Invoke(ds);
                return;
            }

            this.UseWaitCursor = false;
            incomeByDateByItem.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(incomeByDate_QueryCompleted);
            incomeByDateByTemplate.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(incomeByDate_QueryCompleted);
            if (waitDlg.Visible)
            {
                waitDlg.OK_Close();
            }
        }
        delegate void SetDataSourceCallBack(DataTable dt);
        /// <summary>
        /// Pivots the result into the grid: one row per day, one column per item code, then day
        /// totals and two grand-total rows.
        /// </summary>
        void SetDataSource(DataTable dt)
        {
            string separator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Builds the zero text for the price column with the culture's decimal separator, for
            // example "0,00" under a comma culture.
            string temp = "0.00".Replace(".", separator);

            // The separator is computed before this check, so it is computed again after the hop
            // to the UI thread.
            if (this.dataGridViewList.InvokeRequired)
            {
                SetDataSourceCallBack ds = new SetDataSourceCallBack(SetDataSource);
                this.Invoke(ds, new object[] { dt });
                return;
            }
            //停止接受取消操作
            waitDlg.btnCancel.Enabled = false;
            dataGridViewList.Columns.Clear();
            // The Date column comes first and is frozen so it stays visible while the item columns
            // scroll.
            int addIndex = dataGridViewList.Columns.Add("Date", ResourceManager.GetString("IncomeByDateForm.Date"));
            dataGridViewList.Columns[addIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
            dataGridViewList.Columns[addIndex].DefaultCellStyle.Format = "d";

            dataGridViewList.Columns[addIndex].Frozen = true;//freeze date column

            // The lock on the table is held for the whole time it is read.
            lock (dt)
            {
                // First pass creates one column per distinct non-null ItemCode, in first-seen
                // order, named and captioned by the code; empty cells display "0".
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["ItemCode"] != DBNull.Value && !dataGridViewList.Columns.Contains(dr["ItemCode"].ToString()))
                    {
                        addIndex = dataGridViewList.Columns.Add(dr["ItemCode"].ToString(), dr["ItemCode"].ToString());
                        dataGridViewList.Columns[addIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
                        dataGridViewList.Columns[addIndex].DefaultCellStyle.NullValue = "0";
                    }
                }

                // Both total columns are appended after all item columns.
                addIndex = dataGridViewList.Columns.Add("TotalNumOfDay", ResourceManager.GetString("IncomeByDateForm.TotalNumOfDay"));
                dataGridViewList.Columns[addIndex].SortMode = DataGridViewColumnSortMode.NotSortable;

                addIndex = dataGridViewList.Columns.Add("TotalPriceOfDay", ResourceManager.GetString("IncomeByDateForm.TotalPriceOfDay"));
                dataGridViewList.Columns[addIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridViewList.Columns[addIndex].DefaultCellStyle.Format = "N2";
                dataGridViewList.Columns[addIndex].DefaultCellStyle.NullValue = temp;

                // rowIndex is the grid row being filled; a first row exists only when there is
                // data.
                int rowIndex = 0;

                if (dt.Rows.Count > 0)
                {
                    dataGridViewList.Rows.Add();
                }
                // Rows are read by their flags, which must be byte values: TotalOfDay 0 is an item
                // count, TotalOfDay 1 with a date is a day total, and TotalOfDay 1 with Total 1
                // and no date is the grand total. Example: X=3, Y=2, total of day A, X=1, total of
                // day B, grand total gives grid rows A, B and then the two grand-total rows.
                for (int row = 0; row < dt.Rows.Count; row++)
                {
                    if ((byte)dt.Rows[row]["TotalOfDay"] == 0)
                    {
                        // Writes the item's count into its column on the current day row; the day
                        // total that follows supplies the date.
                        dataGridViewList[dt.Rows[row]["ItemCode"].ToString(), rowIndex].Value = dt.Rows[row]["Num"];
                    }

                    if (dt.Rows[row]["Date"] != DBNull.Value
                        && dt.Rows[row]["ItemCode"] == DBNull.Value
                        && (byte)dt.Rows[row]["TotalOfDay"] == (byte)1)//each day's total number and price
                    {
                        dataGridViewList["TotalNumOfDay", rowIndex].Value = dt.Rows[row]["Num"];
                        dataGridViewList["TotalPriceOfDay", rowIndex].Value = dt.Rows[row]["Price"];
                        dataGridViewList["Date", rowIndex].Value = dt.Rows[row]["Date"];

                        // After a day's totals, a new row is opened for the next day; after the
                        // last day it becomes the grand-total count row.
                        rowIndex = dataGridViewList.Rows.Add();
                    }

                    if (dt.Rows[row]["Date"] == DBNull.Value
                        && dt.Rows[row]["ItemCode"] == DBNull.Value
                        && (byte)dt.Rows[row]["TotalOfDay"] == (byte)1
                        && (byte)dt.Rows[row]["Total"] == (byte)1)//all dates' total number and price
                    {
                        // The grand-total row reuses the open row: its Date cell holds a caption,
                        // and its price cell is left blank.
                        dataGridViewList["Date", rowIndex].Value = ResourceManager.GetString("IncomeByDateForm.TotalNumOfDay");
                        dataGridViewList["TotalNumOfDay", rowIndex].Value = dt.Rows[row]["Num"];
                        dataGridViewList["TotalPriceOfDay", rowIndex].Value = string.Empty;

                        ///sum by column
                        int colTotal = 0;
                        double rowTotal = 0;
                        #region statis total num,total price in row,it's include total in DGV,not in database
                        ///total price row
                        int rowTotalNumIndex = dataGridViewList.Rows.Add();
                        dataGridViewList["Date", rowTotalNumIndex].Value = ResourceManager.GetString("IncomeByDateForm.TotalPriceOfDay");
                        dataGridViewList["TotalPriceOfDay", rowTotalNumIndex].Value = dt.Rows[row]["Price"];


                        // For each item column, the Num values of all day rows, which must be int,
                        // are summed; the grand row itself is skipped and the price row's cell is
                        // still null at this point.
                        foreach (DataGridViewColumn column in dataGridViewList.Columns)
                        {
                            if (!column.Name.Equals("Date") && !column.Name.Equals("TotalNumOfDay") && !column.Name.Equals("TotalPriceOfDay"))
                            {
                                colTotal = 0;
                                foreach (DataGridViewRow r in dataGridViewList.Rows)
                                {
                                    if (null != r.Cells[column.Name].Value && r.Index != rowIndex)
                                    {
                                        colTotal += (int)r.Cells[column.Name].Value;
                                    }
                                }
                                dataGridViewList[column.Name, rowIndex].Value = colTotal;

                                // Quotes in the code are doubled so the Select filter expression
                                // stays valid; the Price values of every row with that code, which
                                // must be double, are summed and shown with N2 formatting.
                                DataRow[] rows = dt.Select("ItemCode='" + column.Name.Replace("'", "''") + "'");
                                rowTotal = 0;
                                foreach (DataRow r in rows)
                                {
                                    if (null != r["Price"] && DBNull.Value != r["Price"])
                                    {
                                        rowTotal += (double)r["Price"];
                                    }
                                }

                                dataGridViewList[column.Name, rowTotalNumIndex].Value = rowTotal.ToString("N2");
                            }

                        }
                        #endregion
                    }
                }
            }
        }

        /// <summary>
        /// Queues the same print data that preview uses for printing.
        /// </summary>
        void btnPrint_Click(object sender, EventArgs e)
        {
            PrintData pd = PreparePrintData();
            PrintQueue.InQueue(pd);
        }

        /// <summary>
        /// Packs two tables: a constant one-row table holding the condition text from the last
        /// statistic run, and a variable table converted from the current grid.
        /// </summary>
        PrintData PreparePrintData()
        {
            PrintData data = new PrintData();
            data.PrintReportType = ReportType.Date_Statement;
            StrTableData strTD;
            strTD = new StrTableData();
            strTD.PrintTableType = TableType.Constant;
            strTD.StrTable = new DataTable();

            DataColumn dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "StatisCondition";
            strTD.StrTable.Columns.Add(dc);

            DataRow dr = strTD.StrTable.NewRow();
            dr[0] = this.builder.ToString();//set statistic's condition
            strTD.StrTable.Rows.Add(dr);

            data.StringData.Add(strTD);

            StrTableData strVD;
            strVD = new StrTableData();
            strVD.PrintTableType = TableType.Varialble;
            strVD.StrTable = JalleTec.Convert.DgvToTable(dataGridViewList);
            data.StringData.Add(strVD);
            return data;
        }

        /// <summary>
        /// Resets the dates to today and both combos to "all"; changing the class index reloads
        /// templates, and the grid and condition text are left as they are.
        /// </summary>
        void CleanCondition()
        {
            dateTimePickerStart.Value = DateTime.Now;
            dateTimePickerEnd.Value = DateTime.Now;
            comboItemClass.SelectedIndex = 0;
            comboTemplate.SelectedIndex = 0;
            radioStatisticByInspectItem.Checked = true;

            dateTimePickerStart.Focus();
        }

        void btnClean_Click(object sender, EventArgs e)
        {
            CleanCondition();
        }

        void btn_PrintView_Click(object sender, EventArgs e)
        {
            PrintData pd = PreparePrintData();
            MainPrint.PreviewPrint(pd);
        }

        /// <summary>
        /// Each listed control gets the shared KeyDown handler that turns Enter into moving to the
        /// next field.
        /// </summary>
        void InitKeyEnterEvents()
        {
            this.dateTimePickerStart.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.dateTimePickerEnd.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.comboItemClass.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);
            this.comboTemplate.KeyDown += new KeyEventHandler(KeyEnterProcess.KeyEnterSendTab);

        }

        /// <summary>
        /// Replaces every caption and the window title with resource strings; it is public and is
        /// called by the constructor.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.btn_PrintView.Text = ResourceManager.GetString("IncomeByDateForm.btn_PrintView.Text");
            this.btnClean.Text = ResourceManager.GetString("IncomeByDateForm.btnClean.Text");
            this.btnExit.Text = ResourceManager.GetString("IncomeByDateForm.btnExit.Text");
            this.btnPrint.Text = ResourceManager.GetString("IncomeByDateForm.btnPrint.Text");
            this.btnStatistic.Text = ResourceManager.GetString("IncomeByDateForm.btnStatistic.Text");
            this.lblDate.Text = ResourceManager.GetString("IncomeByDateForm.lblDate.Text");
            this.lblTo.Text = ResourceManager.GetString("IncomeByDateForm.lblTo.Text");
            this.lblItemClass.Text = ResourceManager.GetString("IncomeByDateForm.lblItemClass.Text");
            this.lblTemplate.Text = ResourceManager.GetString("IncomeByDateForm.lblTemplate.Text");
            this.radioStatisticByInspectItem.Text = ResourceManager.GetString("IncomeByDateForm.radioStatisticByInspectItem.Text");
            this.radioStatisticByCombo.Text = ResourceManager.GetString("IncomeByDateForm.radioStatisticByCombo.Text");

            this.Text = ResourceManager.GetString("IncomeByDateForm.Text");
        }
    }
}
