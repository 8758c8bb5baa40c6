/*
 * Shows a patient's laboratory results over a date range as a grid with one row per test item and
 * one column per specimen receipt, and plots the selected row as a line chart. The condition
 * controls feed PatientHistoryQuery, which builds a parameterized condition string and starts an
 * asynchronous query while a modal wait dialog blocks. The completion handler hands the filled
 * DataTable to SetDataSource, which pivots it into the grid, and BusyToIdle then detaches the
 * handler and closes the dialog; both move themselves onto the UI thread when needed. Each
 * selection change rebuilds a bitmap from the selected row's cell texts and shows it in the
 * picture box. The grid can also be exported to CSV or queued for printing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Quavito.Controls;
using Quavito.DAL;
using JalleTec;

using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.FunctionLayer.SetManager;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using System.Data.Common;
using LabInfoSystem.UI.Dictionary;
namespace LabInfoSystem
{
    public partial class PatientHistoryForm : QuavitoForm
    {
        #region fields

        /// <summary>
        /// Created anew for each query in PatientHistoryQuery; SetDataSource disables its cancel
        /// button and BusyToIdle or the fill error path closes it, so it must be assigned before
        /// the completion handler runs.
        /// </summary>
        private BusyWaitingDlg2 waitDlg;
        /// <summary>
        /// Source of the history query; PatientHistoryQuery subscribes
        /// patientHistoryManager_QueryCompleted before each Query call, and BusyToIdle or a
        /// cancelled wait dialog unsubscribes it again, keeping subscriptions paired with queries.
        /// </summary>
        private IDataManager patientHistoryManager;
        /// <summary>
        /// Replaced by a fresh table before each query and filled by reference by the manager;
        /// SetDataSource locks it while reading its rows.
        /// </summary>
        private DataTable patientHistoryData;

        private IAccessControl iAccess;

        /// <summary>
        /// Maps each item class display text to its code string, built from two parallel resource
        /// lists in UpdateClassCode; RefreshQuery and SetDataSource look up the class combo's
        /// selected text here.
        /// </summary>
        private Dictionary<string, string> classCode = new Dictionary<string, string>();
        /// <summary>
        /// Inverse of classCode, code string to display text; PatientHistoryQuery uses it to select
        /// the combo entry matching the class code it filters on.
        /// </summary>
        private Dictionary<string, string> reverseClassCode = new Dictionary<string, string>();

        /// <summary>
        /// Joins SpecimenID and the formatted ReceiveTime into grid column names; SetDataSource
        /// splits on it to recover the specimen part when matching existing columns.
        /// </summary>
        private char Separator = '\r';

        #region 曲线图属性

        /// <summary>
        /// Margin in pixels around the plot: the origin sits this far from the left and bottom
        /// edges, the vertical axis stops this far from the top, and vMax is derived from the
        /// height minus twice this value.
        /// </summary>
        private readonly int shrunk = 50;
        /// <summary>
        /// Also the x step between consecutive data points, so result column j is drawn above the
        /// tick labeled j+1.
        /// </summary>
        private readonly int hMarkDis = 30;//水平刻度间距
        private readonly int vCount = 10;//垂直数值目标个数
        private readonly int markLineLen = 6;//刻度线长度
        private readonly int indent = 5;//缩进量
        private readonly int initWidth = 300;//初始状态下宽度
        private readonly int axesLineWidth = 1;//绘图区域边界宽度
        private readonly float lineWidth = 1.8f;//绘图结果宽度
        private readonly int pointWidth = 5;//数据点宽度
        /// <summary>
        /// Minimum number of horizontal ticks; rows with fewer result columns still get this many,
        /// so small histories keep the same chart width.
        /// </summary>
        private readonly int defaultCount = 10;
        private readonly int arrowheadSize = 6;
        /// <summary>
        /// Pixel height that paramMaxValue maps to; set by InitPicShow and read by GetPoints and
        /// DrawAxes, so InitPicShow must run before either.
        /// </summary>
        private int vMax;//垂直数目标最大位置
        /// <summary>
        /// Number of result columns in the selected row, that is every cell except ItemName and
        /// ItemShortName.
        /// </summary>
        private int paramCount;
        /// <summary>
        /// Tick count on the horizontal axis, chosen by GetSize and drawn by DrawAxes.
        /// </summary>
        private int hMarkCount;
        /// <summary>
        /// Largest positive value in the selected row, or 0 when there is none; the point scaling
        /// and the top axis label both use it.
        /// </summary>
        private double paramMaxValue;
        /// <summary>
        /// Bitmap rebuilt on every selection change and shown by RefreshPic.
        /// </summary>
        private Image bodyImage;
        /// <summary>
        /// Drawing surface of bodyImage, used by every Draw method.
        /// </summary>
        private Graphics grbodyImageGraphics;
        /// <summary>
        /// Selects which way DrawArrowhead points its triangle.
        /// </summary>
        enum DirectionType 
        {
            Horizontal,
            Vertical 
        }
        #endregion
        #endregion

        public PatientHistoryForm()
        {
            // Control setup must come before the data calls below: UpdateClassCode and
            // UpdateInstrumentsList fill the combos and select index 0, which RefreshQuery and
            // QuerySpecimenRelatedPatientHistory read through SelectedItem and SelectedIndex.
            InitializeComponent();
            InitMultiLanguage();
            InitKeyEnterEvents();

            // When the thread culture supplies a date format both pickers switch to that custom
            // pattern; otherwise the designer's short format stays.
            if (!string.IsNullOrEmpty(ThreadCulture.DateFormat))
            {
                dateTimePickerStart.Format = DateTimePickerFormat.Custom;
                dateTimePickerStart.CustomFormat = ThreadCulture.DateFormat;
                dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
                dateTimePickerEnd.CustomFormat = ThreadCulture.DateFormat;
            }

            patientHistoryManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.qPatientHistory);
            // The default range starts one year before today; the end picker keeps its current
            // value.
            dateTimePickerStart.Value = DateTime.Now.Date.AddYears(-1);

            UpdateClassCode();
            UpdateInstrumentsList();
        }

        /// <summary>
        /// 根据时间和标本号查询病人历史
        /// </summary>
        /// <param name="testDate">时间</param>
        /// <param name="specimenID">标本号</param>
        public bool QuerySpecimenRelatedPatientHistory(DateTime testDate, string specimenID)
        {
            // Returns false without querying or touching the controls when the test date is before
            // a fixed lower bound or the specimen ID is null or empty; otherwise it returns true
            // even when no patient was found.
            if (testDate.Date < new DateTime(1753, 1, 1) || String.IsNullOrEmpty(specimenID))
                return false;
          
            //根据特定条件获取相应的病人信息
            DbParameter dateTimeParam = DataAccess.CreateParameter();
            // The same two parameter objects are passed to both lookups below; each condition
            // compares Year, Month and Day so the time part of the stored value is ignored.
            dateTimeParam.DbType = DbType.DateTime;
            dateTimeParam.ParameterName = "@InspectDate";
            dateTimeParam.Value = testDate.Date;
            DbParameter specimenIDParam = DataAccess.CreateParameter();
            specimenIDParam.DbType = DbType.String;
            specimenIDParam.ParameterName = "@SpecimenID";
            specimenIDParam.Value = specimenID;
            DataTable dataResult = null;

            // First lookup gives patient ID and name for the specimen on that day. A DbException
            // is logged and leaves dataResult null, so the patient fields stay empty.
            IDataManager sampleManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.qPatientInSpecimen);
            StringBuilder conditionStr = new StringBuilder();
            conditionStr.Append(" Year(InspectDate)=Year(@InspectDate) and Month(InspectDate)=Month(@InspectDate) and Day(InspectDate)=Day(@InspectDate) ");
            conditionStr.Append(" and SpecimenID = @SpecimenID ");
            try
            {
                dataResult = sampleManager.SynQuery(conditionStr.ToString(), new DbParameter[] { dateTimeParam, specimenIDParam });
            }
            catch (DbException dbE)
            {
                ExceptionLog.WriteToLogFile(dbE);
            }
            //增加查询InspectTime
            DataTable inspectTimeDT = null;
            // Second lookup against another source gives the item class code of the specimen; the
            // builder is cleared and refilled because this condition compares InspectTime instead
            // of InspectDate.
            IDataManager sampleManager2 = DataManagerFactroy.CreateDataManager(ComplexDataEnum.qICDupTable);
            conditionStr.Remove(0, conditionStr.Length);
            conditionStr.Append(" Year(InspectTime)=Year(@InspectDate) and Month(InspectTime)=Month(@InspectDate) and Day(InspectTime)=Day(@InspectDate) ");
            conditionStr.Append(" and SpecimenID = @SpecimenID ");
            try
            {
                inspectTimeDT = sampleManager2.SynQuery(conditionStr.ToString(), new DbParameter[] { dateTimeParam, specimenIDParam });
            }
            catch (DbException dbE)
            {
                ExceptionLog.WriteToLogFile(dbE);
            }

            // Empty ID and name are passed on as they are; PatientHistoryQuery then adds no
            // patient filter and, with both empty, starts no query.
            string patientID = string.Empty;
            string patientName = string.Empty;
            int classCode = -1;
            // When several rows match, only the first one supplies ID and name.
            if (dataResult != null && dataResult.Rows.Count > 0)
            {
                patientID = dataResult.Rows[0]["PatientID"].ToString();
                patientName = dataResult.Rows[0]["PatientName"].ToString();
            }

            // The class code from the second lookup is used only when both lookups returned rows;
            // otherwise the fallback code below applies.
            if (inspectTimeDT != null && dataResult.Rows.Count > 0 && inspectTimeDT.Rows.Count > 0)
            {
                classCode = (int)(inspectTimeDT.Rows[0]["ClassCode"]);
            }
            else
            {
                classCode = 1;//pc常规样本为1
            }
            // Index 0 of the instrument combo is the all-instruments entry added by
            // UpdateInstrumentsList, which maps to an empty filter.
            string instrumentName = this.comboInstrumentName.SelectedIndex == 0 ? string.Empty : this.comboInstrumentName.SelectedItem.ToString();
            //在进行查询
            PatientHistoryQuery(testDate.Date.AddYears(-1), testDate.Date.AddDays(1).AddTicks(-100000), patientID, patientName, classCode, instrumentName);
            //更新界面显示
            this.txtPatientID.Text = patientID; this.txtName.Text = patientName;
            // The pickers are set after the query so a later RefreshQuery repeats the same range,
            // one year back through the test day.
            this.dateTimePickerStart.Value = testDate.Date.AddYears(-1);
            this.dateTimePickerEnd.Value = testDate.Date;
            return true;
        }

        /// <summary>
        /// 具有权限检查，记录操作日志的窗口打开方法
        /// </summary>
        /// <param name="opt"></param>
        /// <param name="groupId"></param>
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            // Shows the form non-modally, then runs the selection handler once so the chart
            // matches the current grid selection or is cleared.
            this.Show();
            dataGridViewList_SelectionChanged(null, null);
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Delegates to RefreshQuery, the same path the compare-items dialog uses after it
            // closes.
            RefreshQuery();
        }

        private void RefreshQuery()
        {
            // The selected class text is mapped to its code string; if that string does not parse,
            // TryParse leaves classCode at 0, which still counts as a filter in
            // PatientHistoryQuery because only negative codes are skipped.
            int classCode;
            int.TryParse(this.classCode[this.comboItemClass.SelectedItem.ToString()], out classCode);
            string instrumentName = this.comboInstrumentName.SelectedIndex == 0 ? string.Empty : this.comboInstrumentName.SelectedItem.ToString();
            // At least a patient ID or a name is required; with both blank only a hint box is
            // shown and no query runs.
            if (txtPatientID.Text.Trim().Length != 0 || txtName.Text.Trim().Length != 0)
            {
                // The end bound is the end picker's date plus one day minus 100000 ticks, that is
                // 10 milliseconds before the next midnight, so BETWEEN covers the whole last day.
                PatientHistoryQuery(this.dateTimePickerStart.Value.Date, this.dateTimePickerEnd.Value.Date.AddDays(1).AddTicks(-100000),
                                    this.txtPatientID.Text.Trim(), this.txtName.Text.Trim(), classCode, instrumentName);
            }
            else
            {
                MessageBox.Show(ResourceManager.GetString("PatientHistroyForm.InputPatientID.Message"),
                                ResourceManager.GetString("PatientHistroyForm.InputPatientID.Title"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
            }
            // Runs after the modal wait dialog has closed, so the chart is redrawn from the
            // rebuilt grid, or from the unchanged grid when no query ran.
            dataGridViewList_SelectionChanged(null, null);
        }

        private void PatientHistoryQuery(DateTime startTime, DateTime endTime, string patientID, string patientName, int classCode, string instrumentName)
        {
            // Null patient ID or name is rejected; empty strings are allowed and mean no filter on
            // that field.
            if (patientID == null || patientName == null)
            {
                throw new ArgumentNullException();
            }

            // The condition uses the aliases r, s and p of the query behind the manager; the start
            // and end time are always present, the other filters are appended only when set.
            List<DbParameter> paramList = new List<DbParameter>(5);
            StringBuilder conditionStr = new StringBuilder();

            DbParameter param = DataAccess.CreateParameter();
            param.DbType = DbType.DateTime;
            param.ParameterName = "@StartTime";
            param.Value = startTime;
            paramList.Add(param);

            param = DataAccess.CreateParameter();
            param.DbType = DbType.DateTime;
            param.ParameterName = "@EndTime";
            param.Value = endTime;
            paramList.Add(param);

            conditionStr.Append(" (r.InspectTime) between @StartTime and @EndTime");

            if (patientID.Length != 0)
            {
                param = DataAccess.CreateParameter();
                param.DbType = DbType.String;
                param.ParameterName = "@PatientID";
                param.Value = patientID;
                paramList.Add(param);
                conditionStr.Append(" and s.PatientID=@PatientID");
            }

            if (patientName.Length != 0)
            {
                param = DataAccess.CreateParameter();
                param.DbType = DbType.String;
                param.ParameterName = "@Name";
                param.Value = patientName;
                paramList.Add(param);
                conditionStr.Append(" and s.PatientName=@Name");
            }

            // A class code of 0 or more adds a filter and a negative one skips it. The code must
            // be a key in reverseClassCode or the dictionary lookup throws; the combo is moved to
            // that class so later reads of its selected text agree with this query.
            if (classCode >=0)
            {
                param = DataAccess.CreateParameter();
                param.DbType = DbType.Int32;
                param.ParameterName = "@ClassCode";
                param.Value = classCode;
                paramList.Add(param);
                conditionStr.Append(" and p.ClassCode=@ClassCode ");

                comboItemClass.SelectedIndex = comboItemClass.FindString(reverseClassCode[classCode.ToString()]);
            }
            //如果仪器名不为空，则进行查询，if不为空则进行查询
            if (instrumentName != string.Empty)
            {
                // An empty instrument name means all instruments and adds no condition.
                param = DataAccess.CreateParameter();
                param.DbType = DbType.String;
                param.ParameterName = "@Instrument";
                param.Value = instrumentName;
                paramList.Add(param);
                conditionStr.Append(" and p.Instrument=@Instrument ");
            }

            // The list is copied into an array because the manager's Query takes a DbParameter
            // array.
            DbParameter[] parameters = new DbParameter[paramList.Count];
            for (int i = 0; i < parameters.Length; i++)
            {
                parameters[i] = paramList[i];
            }

            // A new table each time, so rows of an earlier query never mix with the new result.
            this.patientHistoryData = new DataTable();

            // With both patient fields empty no query starts and the grid keeps its previous
            // columns.
            if (patientID.Length != 0 || patientName.Length != 0)
            {
                // The handler is attached before Query starts so a quick completion is not missed;
                // the modal wait dialog then blocks this method until BusyToIdle or the error path
                // closes it.
                patientHistoryManager.QueryCompleted += new EventHandler<QueryCompletedEventArgs>(patientHistoryManager_QueryCompleted);
                waitDlg = new BusyWaitingDlg2();
                dataGridViewList.Columns.Clear();
                this.patientHistoryManager.Query(ref this.patientHistoryData, conditionStr.ToString(), parameters);
                if (DialogResult.Cancel == waitDlg.ShowDialog())//不管是点击取消还是点击确定，都认为打开已经失败
                {
                    // Detaching here keeps a result that arrives after cancelling from reaching
                    // SetDataSource.
                    patientHistoryManager.QueryCompleted -= patientHistoryManager_QueryCompleted;
                    dataGridViewList.Columns.Clear();
                }
            }
        }

        /// <summary>
        /// On error it restores the idle state, logs and shows the message; otherwise it fills the
        /// grid first and restores idle afterwards, so the wait dialog stays open until the grid is
        /// built.
        /// </summary>
        void patientHistoryManager_QueryCompleted(object sender, QueryCompletedEventArgs e)
        {
            if (e.QueryException != null)//捕捉到异常后处理
            {
                BusyToIdle();
                ExceptionLog.WriteToLogFile(e.QueryException);
                MessageBox.Show(e.QueryException.Message);
                return;
            }
            // A result arriving after the form's DialogResult has been set is not displayed.
            if (this.DialogResult != DialogResult.None)
            {
                return;
            }

            SetDataSource(patientHistoryData);
            
            BusyToIdle();
        }

        /// <summary>
        /// Matches BusyToIdle's signature so Invoke can call it back on the UI thread.
        /// </summary>
        private delegate void BusyToIdleCallBack();
        /// <summary>
        /// Re-invokes itself on the UI thread when called from another one; there it turns off the
        /// wait cursor, detaches the completion handler and closes the wait dialog if it is still
        /// visible, which lets ShowDialog in PatientHistoryQuery return.
        /// </summary>
        private void BusyToIdle()
        {
            if (this.InvokeRequired)//控件在非主线程中
            {
                BusyToIdleCallBack callback = BusyToIdle;
                this.Invoke(callback);
            }
            else//控件在主线程中
            {
                this.UseWaitCursor = false;
                patientHistoryManager.QueryCompleted -= patientHistoryManager_QueryCompleted;
                if (waitDlg.Visible)
                {
                    waitDlg.OK_Close();
                }
            }
        }

        /// <summary>
        /// Delegate used to move SetDataSource and its table onto the UI thread.
        /// </summary>
        private delegate void SetDataSourceCallBack(DataTable dt);
        /// <summary>
        /// Pivots the query rows into the grid: one grid row per result ID holding item name and
        /// short name, and one column per specimen receipt, named SpecimenID, Separator and
        /// ReceiveTime and headed by the InspectTime text. Rows with an empty strValue are skipped.
        /// Each cell is the result text, a space and the unit, the format GetData later splits to
        /// draw the chart.
        /// </summary>
        private void SetDataSource(DataTable dt)
        {
            UnitConvert unitConvert = new UnitConvert();
            DateTime tmpDateTime;
            // tmpDateTime holds a fixed timestamp parsed from text; rows whose ReceiveTime equals
            // it get no column of their own and are matched to an existing one below.
            DateTime.TryParse("1785-11-11 23:21:08.070", out tmpDateTime);
            // Called from the completion event, possibly off the UI thread; in that case the same
            // table is passed through Invoke.
            if (this.dataGridViewList.InvokeRequired)//控件在非当前线程中
            {
                SetDataSourceCallBack enableCallBack = this.SetDataSource;
                this.Invoke(enableCallBack, new object[] { dt });
            }
            else//控件在当前线程中
            {
                // From here the user can no longer cancel the wait dialog while the grid is
                // rebuilt.
                waitDlg.btnCancel.Enabled = false;
                dataGridViewList.Columns.Clear();
                dataGridViewList.DataSource = null;

                // The two fixed columns come first, at cell index 0 and 1, which GetData and the
                // paramCount calculation depend on; freezing the short-name column keeps both
                // visible when scrolling sideways.
                int columnIndex = dataGridViewList.Columns.Add("ItemName", ResourceManager.GetString("PatientHistoryForm.dgv.InspectItem"));
                dataGridViewList.Columns[columnIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
                columnIndex = dataGridViewList.Columns.Add("ItemShortName", ResourceManager.GetString("PatientHistoryForm.dgv.ItemShortName"));
                dataGridViewList.Columns[columnIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
                dataGridViewList.Columns[columnIndex].Frozen = true;
                // Maps each result row ID to the grid row created for it, so results of the same
                // ID from different specimens share one row.
                Dictionary<int, int> rowIndexCollection = new Dictionary<int, int>();
                int rowIndex = -1;

                try
                {
                    lock (dt)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (!String.IsNullOrEmpty(dr["strValue"].ToString()))
                            {
                                string columnName = string.Empty;
                                StringBuilder rowIndexString = new StringBuilder();
                                if (!((DateTime)dr["ReceiveTime"]).Equals(tmpDateTime))
                                {
                                    // Writes ReceiveTime as zero-padded year, month, day, hour,
                                    // minute, second and millisecond joined by dashes, so two
                                    // receipts of the same specimen get different columns when
                                    // their times differ by at least a millisecond.
                                    rowIndexString.AppendFormat("{0:D4}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}-{6:D3}", (((DateTime)dr["ReceiveTime"]).Year), (((DateTime)dr["ReceiveTime"]).Month), (((DateTime)dr["ReceiveTime"]).Day), (((DateTime)dr["ReceiveTime"]).Hour), (((DateTime)dr["ReceiveTime"]).Minute), (((DateTime)dr["ReceiveTime"]).Second), (((DateTime)dr["ReceiveTime"]).Millisecond));
                                    columnName = dr["SpecimenID"].ToString() + Separator + rowIndexString.ToString();
                                    // An existing name means another item of the same receipt, so
                                    // that column is reused.
                                    if (!dataGridViewList.Columns.Contains(columnName))
                                    {
                                        columnIndex = dataGridViewList.Columns.Add(columnName, ((DataRow)dr)["InspectTime"].ToString());
                                        dataGridViewList.Columns[columnIndex].SortMode = DataGridViewColumnSortMode.NotSortable;
                                    }
                                }
                                else
                                {
                                    // Searches the columns added so far for one with the same
                                    // specimen ID whose header parses to a time on the same date
                                    // as this row's InspectTime; the last match wins, and since
                                    // only earlier rows created columns, the outcome depends on
                                    // row order in the table.
                                    foreach (DataGridViewColumn col in dataGridViewList.Columns)
                                    {
                                        DateTime dt1;
                                        DateTime.TryParse(col.HeaderText, out dt1);
                                        if (col.Name.Split(Separator)[0].Equals(dr["SpecimenID"].ToString()))
                                        {
                                            if (dt1.Date.Equals(((DateTime)dr["InspectTime"]).Date))
                                            {
                                                columnName = col.Name;
                                            }
                                        }
                                    }
                                    // Without a matching column the row is dropped.
                                    if (columnName.Equals(string.Empty)) continue;
                                }
                                int tmpClassCode;
                                // Read per row from the class combo; a text that does not parse
                                // leaves 0, which goes to the unit conversion.
                                int.TryParse(classCode[this.comboItemClass.SelectedItem.ToString()], out tmpClassCode);

                                string strResult = string.Empty;
                                double value = -1;
                                // A missing numeric value stays -1 and is the number handed to the
                                // conversion.
                                if (dr["Value"] != DBNull.Value) value = (double)dr["Value"];
                                // Only system items whose reference value is not qualitative and
                                // whose class is serum or whole get their value converted from
                                // tUnit to Unit; every other row shows strValue unchanged.
                                if ((bool)dr["IsSystem"] && !(bool)dr["QualitativeRefValue"])
                                {
                                    if ((int)dr["ClassCode"] == (int)ClassCode.Serum || (int)dr["ClassCode"] == (int)ClassCode.Whole)
                                    {
                                        string unitStringInfo;
                                        strResult = unitConvert.Convert(ref value, (string)dr["tUnit"], (string)dr["Unit"], dr["ItemCode"] as string, tmpClassCode, out unitStringInfo);
                                    }
                                    else
                                    {
                                        strResult = dr["strValue"] as string;
                                    }
                                }
                                else
                                {
                                    strResult = dr["strValue"] as string;
                                }

                                // An ID already seen only fills this column's cell; a new ID first
                                // adds a grid row and records its index.
                                if (rowIndexCollection.TryGetValue((int)dr["ID"], out rowIndex))//ID已存在，则添加此列的值
                                {
                                    dataGridViewList[columnName, rowIndex].Value = strResult + " " + dr["Unit"].ToString(); ;
                                }
                                else//ID不存在则添加ID作为下标到字典中，并且添加以项目简称为名称的一行，并添加项目名称，项目单位，此列的值
                                {
                                    rowIndex = dataGridViewList.Rows.Add();
                                    rowIndexCollection.Add((int)dr["ID"], rowIndex);

                                    dataGridViewList["ItemName", rowIndex].Value = dr["ItemName"];
                                    dataGridViewList["ItemShortName", rowIndex].Value = dr["ItemShortName"];
                                    dataGridViewList[columnName, rowIndex].Value = strResult + " " + dr["Unit"].ToString(); ;
                                }
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    // Any failure during the fill is logged, the wait dialog is closed so the
                    // modal wait ends, and the message is shown; rows added before the failure
                    // stay in the grid.
                    ExceptionLog.WriteToLogFile(ee);
                    this.waitDlg.OK_Close();
                    MessageBox.Show(ee.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Copies the grid into a string table through the shared converter and enqueues it as
            // a variable-layout table report for the print queue.
            PrintData data = new PrintData();
            data.PrintReportType = ReportType.Office_Statement;
            StrTableData std = new StrTableData();
            std.PrintTableType = TableType.Varialble;
            std.StrTable = JalleTec.Convert.DgvToTable(dataGridViewList);
            data.StringData.Add(std);

            PrintQueue.InQueue(data);
        }

        private void InitKeyEnterEvents()
        {
            // Attaches the shared Enter-key handler to the date, name, ID and class inputs; the
            // instrument combo and the compare-items button are not included.
            dateTimePickerStart.KeyDown += KeyEnterProcess.KeyEnterSendTab;
            dateTimePickerEnd.KeyDown += KeyEnterProcess.KeyEnterSendTab;
            txtName.KeyDown += KeyEnterProcess.KeyEnterSendTab;
            txtPatientID.KeyDown += KeyEnterProcess.KeyEnterSendTab;
            comboItemClass.KeyDown += KeyEnterProcess.KeyEnterSendTab;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Closes the form; the designer also gives this button a Cancel dialog result.
            this.Close();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Export is offered only when the grid has rows; the chosen path goes to
            // ExportToCSVFile.
            if (dataGridViewList.Rows.Count > 0)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "CSV(*.csv)|*.csv";
                sfd.FilterIndex = 1;
                sfd.RestoreDirectory = true;
                string fileName = "";
                if (DialogResult.OK == sfd.ShowDialog())
                {
                    fileName = sfd.FileName;
                    ExportToCSVFile(fileName);
                }
            }
        }
        
        private void ExportToCSVFile(string fileName)
        {
            try
            {
                // An existing file is deleted first; FileMode.Create below would also truncate it.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                FileStream fs = null;
                StreamWriter sw = null;
                string newLine = System.Environment.NewLine;
                try
                {
                    fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
                    sw = new StreamWriter(fs, Encoding.Default);
                    // Header line: each column's header text in double quotes followed by a comma,
                    // so each line ends with a trailing comma; the two item columns come first.
                    for (int i = 0; i < this.dataGridViewList.Columns.Count; i++)
                    {
                        sw.Write("\"");
                        sw.Write(this.dataGridViewList.Columns[i].HeaderText);
                        sw.Write("\",");
                    }
                    sw.Write(newLine);
                    
                    // Each data row writes the cells' formatted values in the same quoted,
                    // comma-terminated form.
                    for (int i = 0; i < this.dataGridViewList.Rows.Count; i++)
                    {
                        for (int j = 0; j < this.dataGridViewList.Columns.Count; j++)
                        {
                            sw.Write("\"");
                            sw.Write(this.dataGridViewList.Rows[i].Cells[j].FormattedValue);
                            sw.Write("\",");
                        }
                        sw.Write(newLine);
                    }
                }
                catch (Exception exc)
                {
                    // Write errors are shown here; the finally block still closes the writer,
                    // which also closes the underlying stream.
                    MessageBox.Show(exc.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                }
            }
            catch (Exception exc)
            {
                // The outer handler covers failures before writing starts, such as File.Delete on
                // a locked or read-only file.
                MessageBox.Show(exc.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void PatientHistoryForm_Load(object sender, EventArgs e)
        {

        }

        private void UpdateInstrumentsList()
        {
            // Fills the instrument combo with an all-instruments entry at index 0 followed by each
            // instrument from the query, then selects index 0. On a DbException the message is
            // shown and the combo is left as it was.
            IDataManager mgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.qComplex2Instrument);
            DataTable dt = null;
            try
            {
                dt = mgr.SynQuery(string.Empty, null);
            }
            catch (DbException dbe)
            {
                MessageBox.Show(dbe.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            this.comboInstrumentName.Items.Clear();
            this.comboInstrumentName.Items.Add(ResourceManager.GetString("PatientHistoryForm.lblInstrumentName.AllInstrument"));
            int i = 0;
            int count = dt.Rows.Count;
            for (i = 0; i < count; i++)
            {
                this.comboInstrumentName.Items.Add(dt.Rows[i]["Instrument"]);
            }
            if (this.comboInstrumentName.Items.Count > 0)
            {
                this.comboInstrumentName.SelectedIndex = 0;
            }
        }

        private void UpdateClassCode()
        {
            // Splits two resource strings on newline into parallel lists of class texts and code
            // strings paired by index, so the value list needs at least as many entries as the
            // text list. Duplicate texts or codes keep their first pairing in the maps, though the
            // combo still lists every text. Index 0 is selected.
            string[] str = ResourceManager.GetString("Global.Class.Text").Split('\n');
            string[] str1 = ResourceManager.GetString("Global.Class.Value").Split('\n');
            this.comboItemClass.Items.AddRange(str);

            for (int i = 0; i < str.Length; i++)
            {
                if (!this.classCode.ContainsKey(str[i]))
                {
                    this.classCode.Add(str[i], str1[i]);
                }

                if (!this.reverseClassCode.ContainsKey(str1[i]))
                {
                    this.reverseClassCode.Add(str1[i], str[i]);
                }
            }
            if (this.comboItemClass.Items.Count > 0)
            {
                this.comboItemClass.SelectedIndex = 0;
            }
        }

        private void btnSelectCompareItems_Click(object sender, EventArgs e)
        {
            // Combo index 1 opens the compare-items dialog for the serum class, any other index
            // for the whole class. Unless the dialog returns Cancel or No, the query is run again
            // so the grid reflects the chosen items.
            PatientHistoryItemsForm frm = null;

            if (1 == this.comboItemClass.SelectedIndex)
            {
                frm = new PatientHistoryItemsForm(ClassCode.Serum);
            }
            else
            {
                frm = new PatientHistoryItemsForm(ClassCode.Whole);
            }

            DialogResult res = frm.ShowDialog();
            if (DialogResult.Cancel != res && DialogResult.No != res)
            {
                RefreshQuery();
            }
        }
        #region 绘图区域
        private void InitPicShow(int width, int height)
        {
            // Creates a new bitmap and graphics of the given size and sets vMax to 80 percent of
            // the height left after the top and bottom margins. Example: height 284 gives 0.8 ×
            // (284 − 100) = 147.2, rounded to 147. The picture box takes the bitmap width, and its
            // panel scrolls when the chart is wider.
            bodyImage = new Bitmap(width, height);
            grbodyImageGraphics = Graphics.FromImage(bodyImage);
            grbodyImageGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            vMax = System.Convert.ToInt32((0.8 * (height - 2 * shrunk)));
            picBoxHistory.BackColor = Color.White;
            picBoxHistory.Width = width;
        }

        private void dataGridViewList_SelectionChanged(object sender, EventArgs e)
        {
            // Redraws for the first selected row or clears the chart when nothing is selected.
            // GetData and GetParamMaxValue supply the values, GetSize and InitPicShow set the size
            // and vMax, and only then can GetPoints scale and DrawTitle, DrawAxes and DrawPoint
            // draw before RefreshPic shows the bitmap.
            if (dataGridViewList.SelectedRows.Count == 0)
            {
                ClearPic();
            }
            else
            {
                DataGridViewRow row = dataGridViewList.SelectedRows[0];
                DataUnit du = GetData(row);
                paramMaxValue = GetParamMaxValue(du);

                int width = 0;
                int height = 0;
                // The first two cells hold item name and short name; the rest are result columns.
                paramCount = row.Cells.Count - 2;
                GetSize(paramCount, out width, out height);
                InitPicShow(width, height);

                List<Point> ptList = GetPoints(du, height);
                DrawTitle(du);
                DrawAxes(width, height);
                DrawPoint(ptList);

                RefreshPic();
            }
        }
        private void ClearPic()
        {
            this.picBoxHistory.Image = null;
        }
        private void DrawTitle(DataUnit du)
        {
            // Writes du.ItemCode, which GetData takes from the short-name cell, in the top-left
            // corner; drawing errors are logged and the font and brush are always disposed.
            Font ft = null;
            SolidBrush drawBrush = null;
            try
            {
                ft = new Font("Times New Roman", (float)12, FontStyle.Regular, GraphicsUnit.Pixel);
                drawBrush = new SolidBrush(Color.Black);
                grbodyImageGraphics.DrawString(du.ItemCode, ft, drawBrush, new PointF(2, 2));
            }
            catch (Exception eExp)
            {
                ExceptionLog.WriteToLogFile(eExp);
            }
            finally
            {
                if (ft != null)
                {
                    ft.Dispose();
                }
                if (drawBrush != null)
                {
                    drawBrush.Dispose();
                }
            }
        }
        private void GetSize(int paramCount, out int width, out int height)
        {
            // Uses at least defaultCount ticks, then makes the width the ticks plus four margins;
            // the height follows the picture box. Example: 4 results give 10 ticks and 10 × 30 + 4
            // × 50 = 500 pixels; 15 results give 15 × 30 + 200 = 650.
            if (paramCount < defaultCount)
            {
                hMarkCount = defaultCount;
            }
            else
            {
                hMarkCount = paramCount;
            }
            width = hMarkCount * hMarkDis + 4 * shrunk;//横向长度
            if (width < initWidth)
            {
                width = initWidth;
            }
            height = picBoxHistory.Height;//纵向长度
        }
        private List<Point> GetPoints(DataUnit du, int height)
        {
            // Scales each value to value / paramMaxValue × vMax, then moves it to image
            // coordinates x = shrunk + j × hMarkDis, y = height − (shrunk + scaled). Example:
            // value 5, maximum 10, vMax 147 and height 284 give 73.5, which Convert.ToInt32 rounds
            // to even as 74, so y = 284 − 124 = 160; the third result gets x = 50 + 2 × 30 = 110.
            List<Point> ptListOrig = new List<Point>();//实际测试数据
            // A zero maximum means no positive value; returning no points avoids dividing by zero,
            // and only title and axes are drawn.
            if (Math.Sign(paramMaxValue) == 0)
            {
                return ptListOrig;
            }
            int i = 0;
            foreach (DataItem dt in du.Data)
            {
                Point pt = new Point();
                pt.X = i;
                pt.Y = dt.Value < 0 ? -1 : System.Convert.ToInt32((dt.Value / paramMaxValue) * vMax);
                ptListOrig.Add(pt);
                i++;
            }

            List<Point> ptListAfterMove = new List<Point>();//移动后的坐标系中的测试数据
            for (int j = 0; j < ptListOrig.Count; j++)
            {
                Point pt = ptListOrig[j];
                pt.X = shrunk + j * hMarkDis;
                // Missing values keep y = -1 so DrawPoint can skip them; a real 0 lands on the x
                // axis at height − shrunk.
                if (0 <= pt.Y)
                {
                    pt.Y = height - (shrunk + pt.Y);
                }
                ptListAfterMove.Add(pt);
            }

            return ptListAfterMove;
        }

        /// <summary>
        /// 计算参数最大值
        /// </summary>
        /// <returns></returns>
        private double GetParamMaxValue(DataUnit du)
        {
            // Starting from 0 keeps missing values (-1) and any negatives from becoming the
            // maximum; a row with no positive value yields 0.
            double maxValue = 0;
            foreach (DataItem dt in du.Data)
            {
                if (dt.Value > maxValue)
                {
                    maxValue = dt.Value;
                }
            }
            return maxValue;
        }
        private DataUnit GetData(DataGridViewRow selectedRow)
        {
            // Turns a grid row back into a DataUnit: cell 0 becomes Item, cell 1 ItemCode, each
            // later cell a DataItem. Empty cells become -1 with no unit; otherwise the text is
            // split on spaces, the first part parsed as the value (-1 when not numeric) and the
            // second taken as the unit, the "result unit" text SetDataSource writes.
            DataUnit du = new DataUnit();
            if (selectedRow.Cells[0].Value == null)
            {
                du.Item = "";
            }
            else
            {
                du.Item = selectedRow.Cells[0].Value.ToString();
            }
            if (selectedRow.Cells[1].Value == null)
            {
                du.ItemCode = "";
            }
            else
            {
                du.ItemCode = selectedRow.Cells[1].Value.ToString();
            }

            for (int i = 2; i < selectedRow.Cells.Count; i++)
            {
                DataGridViewCell cell = selectedRow.Cells[i];
                DataItem dt = new DataItem();
                if (cell.Value == null)
                {
                    dt.Value = -1;
                    dt.Unit = "";
                    du.Data.Add(dt);
                }
                else
                {
                    string value = cell.Value.ToString();
                    string[] groups = value.Split(' ');
                    double tmpValue = 0;

                    if (double.TryParse(groups[0].Trim(), out tmpValue))
                    {
                        dt.Value = tmpValue;
                    }
                    else
                    {
                        dt.Value = -1;
                    }

                    dt.Unit = groups[1].Trim();
                    du.Data.Add(dt);
                }

            }
            return du;
        }
        private bool SelectedIsNull(DataGridViewCellCollection cells)
        {
            // Returns false as soon as any cell is empty, and true only when every cell holds a
            // value.
            foreach (DataGridViewCell cell in cells)
            {
                if (cell.Value == null)
                {
                    return false;
                }
            }
            return true;
        }
        private void RefreshPic()
        {
            // Assigning the bitmap makes the picture box show the drawing built since InitPicShow.
            this.picBoxHistory.Image = bodyImage;
        }
        private void DrawAxes(int width, int height)
        {
            // Draws both axes with arrowheads, vCount + 1 ticks on the y axis and hMarkCount ticks
            // on the x axis. The y axis runs from the origin (shrunk, height − shrunk) up to y =
            // shrunk, and the x axis ends at width − 2 × shrunk. Tick spacing is vMax / vCount, so
            // the top tick lies level with a point whose value is paramMaxValue.
            int axesWidth = width - 2 * shrunk;
            int axesHeight = height - shrunk;
            int originX = shrunk;
            int originY = axesHeight;

            Pen pn = null;
            Font ft = null;
            SolidBrush sb = null;
            try
            {
                pn = new Pen(Color.Black, axesLineWidth);//定义基本的画笔
                pn.EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor;
                int verticalArrowX = originX;
                int verticalArrowY = shrunk;
                grbodyImageGraphics.DrawLine(pn, originX, originY, verticalArrowX, verticalArrowY);//垂直方向
                DrawArrowhead(verticalArrowX, verticalArrowY, arrowheadSize, DirectionType.Vertical);

                int horiziontalArrowX = axesWidth;
                int horiziontalArrowY = axesHeight;
                grbodyImageGraphics.DrawLine(pn, originX, originY, horiziontalArrowX, horiziontalArrowY);//水平方向
                DrawArrowhead(horiziontalArrowX, horiziontalArrowY, arrowheadSize, DirectionType.Horizontal);

                ft = new Font("Times New Roman", (float)12, FontStyle.Regular, GraphicsUnit.Pixel);
                sb = new SolidBrush(Color.Black);
                // The arrow end cap is replaced before the tick marks are drawn.
                pn.EndCap = System.Drawing.Drawing2D.LineCap.Custom;
                float deltaValue = (float)vMax / (float)vCount;
                for (int i = 0; i < vCount + 1; i++)
                {
                    float x1 = originX - markLineLen;
                    float y1 = originY - i * deltaValue;
                    float x2 = originX;
                    float y2 = y1;
                    grbodyImageGraphics.DrawLine(pn, x1, y1, x2, y2);

                    // Only the bottom and top ticks are labeled, with 0 and the row maximum,
                    // starting 39 pixels left of the tick's outer end.
                    if (0 == i)
                    {
                        string str = "0";
                        grbodyImageGraphics.DrawString(str, ft, sb, new PointF(x1 - shrunk + 11, y1 - indent));
                    }
                    if (vCount == i)
                    {
                        string str = paramMaxValue.ToString();
                        grbodyImageGraphics.DrawString(str, ft, sb, new PointF(x1 - shrunk + 11, y1 - indent));
                    }
                }

                // Ticks are numbered from 1, so tick i at x = shrunk + i × hMarkDis sits under
                // result column i + 1, the same x GetPoints uses.
                for (int i = 0; i < hMarkCount; i++)
                {
                    float x1 = originX + i * hMarkDis;
                    float y1 = originY;
                    float x2 = x1;
                    float y2 = originY + markLineLen;
                    grbodyImageGraphics.DrawLine(pn, x1, y1, x2, y2);

                    string str = (i + 1).ToString();
                    int shift = markLineLen;
                    grbodyImageGraphics.DrawString(str, ft, sb, new PointF(x1 - indent, y1 + shift));
                }
            }
            catch (Exception eExp)
            {
                ExceptionLog.WriteToLogFile(eExp);
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                }
                if (ft != null)
                {
                    ft.Dispose();
                }
                if (sb != null)
                {
                    sb.Dispose();
                }
            }
        }
        private void DrawPoint(List<Point> ptList)
        {
            Pen pn = null;
            SolidBrush sb = null;
            try
            {
                // Joins each present point in red to the next later point with positive y,
                // skipping missing ones; a point with no such successor gets a zero-length line to
                // itself. Each point with positive y then gets a black square centered on it.
                pn = new Pen(Color.Red, lineWidth);
                sb = new SolidBrush(Color.Black);
                for (int i = 0; i < ptList.Count - 1; i++)
                {
                    Point p1 = ptList[i];
                    if (0 <= p1.Y)
                    {
                        Point p2 = ptList[i + 1];
                        if (0 > p2.Y)
                        {
                            for (int j = i + 1; j < ptList.Count; j++)
                            {
                                if (0 < ptList[j].Y)
                                {
                                    p2 = ptList[j];
                                    break;
                                }
                            }
                        }
                        if (0 > p2.Y)
                        {
                            p2 = p1;
                        }
                        grbodyImageGraphics.DrawLine(pn, p1, p2);
                    }
                }

                foreach (Point pt in ptList)
                {
                    if (0 < pt.Y)
                    {
                        // With pointWidth 5, deltaX is 2, so the square starts 2 pixels left of
                        // and above the point and spans 5 pixels.
                        int deltaX = pointWidth / 2;
                        grbodyImageGraphics.FillRectangle(sb, pt.X - deltaX, pt.Y - deltaX, pointWidth, pointWidth);
                    }
                }
            }
            catch (Exception eExp)
            {
                ExceptionLog.WriteToLogFile(eExp);
            }
            finally
            {
                if (pn != null)
                {
                    pn.Dispose();
                }
                if (sb != null)
                {
                    sb.Dispose();
                }
            }
        }
        private void DrawArrowhead(int x, int y, int size, DirectionType dt)
        {
            // Fills a triangle with its tip at (x, y): for the vertical axis the base lies size
            // pixels below the tip, for the horizontal axis size pixels to its left.
            Point p1 = new Point(x, y);
            Point p2 = new Point(x, y);
            Point p3 = new Point(x, y);
            switch (dt)
            {
                case DirectionType.Vertical:
                    {
                        p2 = new Point(x - size, y + size);
                        p3 = new Point(x + size, y + size);
                        break;
                    }
                case DirectionType.Horizontal:
                    {
                        p2 = new Point(x - size, y - size);
                        p3 = new Point(x - size, y + size);
                        break;
                    }
            }
            using (SolidBrush sb = new SolidBrush(Color.Black))
            {
                Point[] points = { p1, p2, p3 };
                grbodyImageGraphics.FillPolygon(sb, points);
            }
        }
        #endregion
        #region 多语言
        /// <summary>
        /// 多语言化
        /// </summary>
        public void InitMultiLanguage()
        {
            // Replaces the designer texts with resource strings of the current language; the
            // constructor calls this right after InitializeComponent, and texts created later,
            // such as the grid headers and the instrument combo's first entry, fetch their own
            // strings.
            btnExit.Text = ResourceManager.GetString("PatientHistoryForm.btnExit.Text");
            btnQuery.Text = ResourceManager.GetString("PatientHistoryForm.btnQuery.Text");
            this.lblItemClass.Text = ResourceManager.GetString("PatientHistoryForm.lblItemClass.Text");
            this.lblPatientID.Text = ResourceManager.GetString("PatientHistoryForm.lblPatientID.Text");
            this.lblDate.Text = ResourceManager.GetString("PatientHistoryForm.lblDate.Text");
            this.lblTo.Text = ResourceManager.GetString("PatientHistoryForm.lblTo.Text");
            this.lblName.Text = ResourceManager.GetString("PatientHistoryForm.lblName.Text");
            this.Text = ResourceManager.GetString("PatientHistoryForm.Text");
            this.btnExport.Text = ResourceManager.GetString("PatientHistoryForm.btnExport.Text");
            this.lblInstrumentName.Text = ResourceManager.GetString("PatientHistoryForm.lblInstrumentName.Text");
            this.lblCompareItems.Text = ResourceManager.GetString("PatientHistoryForm.lblCompareItems.Text");
            this.btnSelectCompareItems.Text = ResourceManager.GetString("PatientHistoryForm.btnSelectCompareItems.Text");
        }
        #endregion
    }
}
