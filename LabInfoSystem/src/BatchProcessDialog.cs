/*
 * Lists one day's inspection reports, filtered by class, instrument, audit state, auditor,
 * inspector, office and specimen ID range, and applies batch audit, de-audit, delete, print or CSV
 * export to the ticked rows. btn_Query_Click builds SQL filter text and parameters and starts an
 * asynchronous query through IReport. IReport_QueryCompleted post-filters the rows on the worker
 * thread, then merges them into dtSource, which the grid shows through a view sorted by prefix and
 * number. Audit, de-audit and large deletes run on a worker thread behind a modal BusyWaitingDlg
 * and update each report by InspectTime and SpecimenID. They then re-run the saved query, and its
 * completion refreshes the list and counters and closes the dialog. Printing closes its dialog
 * through SetOptCount and export through CloseBusyDlg, while the cancel flags, counters,
 * OperationName and Temp are shared between the UI thread and these workers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.FunctionLayer.SetManager;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using Quavito.Controls;
using Quavito.DAL;
using JalleTec;
using LabInfoSystem.Unit;

namespace LabInfoSystem
{
    /// <summary>
    /// 批量处理窗体
    /// </summary>
    public class BatchProcessDialog : QuavitoForm
    {
        #region 内部变量

        // 数据库访问
        private IDataManager IReport = DataManagerFactroy.CreateDataManager(ComplexDataEnum.CheckReportData);

        /// <summary>
        /// Prepares print data for both print paths and result data for the result grid. One
        /// instance serves the UI thread and the print worker thread alike.
        /// </summary>
        IPreparePrintData Iprepare = new PreparePrintData();
        // 批量处理命令执行结果的计数属性
        private int properNum;
        /// <summary>
        /// Caption of the button that started the current operation. IReport_QueryCompleted
        /// compares it with the query button's caption to decide whether the counters show a plain
        /// listing or a batch command's selected and affected counts.
        /// </summary>
        private string OperationName;
        /// <summary>
        /// Number of reports a batch command actually changed. The worker writes it before
        /// re-querying, and the completion handler shows it as the second counter.
        /// </summary>
        private int effectNum;

        // 标志按钮是否处于可用状态
        private bool IsRunning;

        // 临时数据表对象,用于显示查询结果和显示执行结果
        private DataTable Temp;

        // 上次查询的SQL语句
        private string lastQueryString;
        /// <summary>
        /// Parameters saved with lastQueryString. They are null when the query had none, and every
        /// re-query then takes the parameterless Query overload, as btn_Query_Click does.
        /// </summary>
        private DbParameter[] lastparams;

        // 保存标本编号的范围和前缀长度的字段
        private int HeaderLength;
        /// <summary>
        /// Lower numeric bound of the specimen range. It stays -1 until GetSampleRegion recognises
        /// a range, and btn_Query_Click resets it before each new query.
        /// </summary>
        private int min = -1;
        /// <summary>
        /// Upper numeric bound of the specimen range. selectedDataTable removes every row whose
        /// Sort value is above it.
        /// </summary>
        private int max = -1;
        /// <summary>
        /// Maximum length of an all-digit specimen ID. It is only read when HeaderLength is -1,
        /// meaning the range had no prefix.
        /// </summary>
        private int NumLength = -1;

        // 是否选择了标本编号范围
        private bool IsSampleRegion;

        /// <summary>
        /// User name written into the Auditor column by AuditedSample. Under double audit it is
        /// also compared with each row's inspector, and matching reports are skipped.
        /// </summary>
        private string AuditedName = "";
        /// <summary>
        /// Audit conclusion text written for every report in an audit batch. btn_Audit_Click sets
        /// it from a resource list before the worker starts.
        /// </summary>
        private string AuditedConstr = "";
        /// <summary>
        /// User name written as DeAuditor and into the system log by CancelAuditedSample.
        /// btn_CancelAudit_Click sets it from the confirmed user before the worker starts.
        /// </summary>
        private string CancelAuditedName = "";
        private RefGroupSetForDataAccess refDataAccess = new RefGroupSetForDataAccess();

        /// <summary>
        /// 单线程调用时使用
        /// </summary>
        private BusyWaitingDlg busyForm;

        /// <summary>
        /// true表示要中断批量打印操作,false时继续批量打印
        /// </summary>
        private bool IsCancelPrint;

        /// <summary>
        /// true表示正在执行的批量删除命令被中断,false表示继续删除
        /// </summary>
        private bool IsCancelDelete;

        /// <summary>
        /// true表示正在执行的批量审核命令被中断,false表示继续
        /// </summary>
        private bool IsCancelAudited;

        /// <summary>
        /// true表示正在执行的批量反审核命令被中断,false表示继续
        /// </summary>
        private bool IsCancelCancelAudited;

        /// <summary>
        /// 当前选中标本的参考值组编号
        /// </summary>
        private int speciesGroupID;

        /// <summary>
        /// 窗体访问权限控制
        /// </summary>
        private IAccessControl Iacess;

        /// <summary>
        /// 避免查询命令重新查询
        /// </summary>
        private DataTable dtSource = new DataTable();

        /// <summary>
        /// 查询结果的显示格式
        /// </summary>
        /// <param name="dt"></param>
        public static void InitDataTable(ref DataTable dt)
        {
            // String comparisons in Select filters on this table are case-sensitive.
            dt.CaseSensitive = true;

            // Columns are added one by one by name. InitSampleListColumns binds every grid column
            // to the data column of the same name, so these names must match the designer's grid
            // column names exactly.
            DataColumn dc = new DataColumn();
            dc.ColumnName = "SpecimenID";
            dc.DataType = typeof(string);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // pInspectTime and InspectTime both hold DateTime values. The grid formats
            // pInspectTime with the short time pattern "t" and shows InspectTime unformatted.
            dc.ColumnName = "pInspectTime";
            dc.DataType = typeof(DateTime);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // InspectTime together with SpecimenID is the key that every audit, de-audit and
            // delete statement puts in its WHERE clause.
            dc.ColumnName = "InspectTime";
            dc.DataType = typeof(DateTime);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // A string column with an empty default gives rows created in this table an empty
            // string instead of null. A merged row takes whatever value the query returned for
            // that column.
            dc.ColumnName = "PatientType";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "PatientID";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "PatientName";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "PatientGender";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            // Age is a double and has no default, so a missing age stays null. The grid shows it
            // in G4 format.
            dc = new DataColumn();
            dc.ColumnName = "PatientAge";
            dc.DataType = typeof(double); 
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // Unlike most string columns here, AgeUnit has no default, so it stays null when no
            // value is supplied.
            dc.ColumnName = "AgeUnit";
            dc.DataType = typeof(string);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "Inspector";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // Both print paths cast IsAudited straight to bool. The default of false covers rows
            // added without a value.
            dc.ColumnName = "IsAudited";
            dc.DataType = typeof(bool);
            dc.DefaultValue = false;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "Auditor";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // IsPrinted and IsSended are boolean flags that the grid shows as check boxes. The
            // export skips boolean columns, so they never reach a CSV file.
            dc.ColumnName = "IsPrinted";
            dc.DataType = typeof(bool);
            dc.DefaultValue = false;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "IsSended";
            dc.DataType = typeof(bool);
            dc.DefaultValue = false;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // ReceiveTime has no default. A null value makes the row-click handler and the export
            // skip the result lookup for that report.
            dc.ColumnName = "ReceiveTime";
            dc.DataType = typeof(DateTime);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "HaveSpecimenInfo";
            dc.DataType = typeof(bool);
            dc.DefaultValue = false;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // AuditedSample writes true to this field in the database for each report it audits.
            dc.ColumnName = "HasSelectResult";
            dc.DataType = typeof(bool);
            dc.DefaultValue = false;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // Audit, print and export all require ResultNum > 0. With the default of 0 a report
            // counts as having no results and is left out of those commands.
            dc.ColumnName = "ResultNum";
            dc.DataType = typeof(int);
            dc.DefaultValue = 0;
            dt.Columns.Add(dc);
            
            dc = new DataColumn();
            // Species and InstrumentModel are the inputs to the reference-group lookup in
            // GetRefGroupIdForBatchProcess.
            dc.ColumnName = "Species";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // RefGroupID has no default, so an unset value is null. ToString then gives an empty
            // string, and GetRefGroupIdForBatchProcess falls back to the first group it found.
            dc.ColumnName = "RefGroupID";
            dc.DataType = typeof(int);
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // InstrumentModel is read from the selected row when the reference-group set for that
            // row is looked up.
            dc.ColumnName = "InstrumentModel";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // Instrument holds the name that the instrument filter in BuildQueryString compares
            // with the selected combo text.
            dc.ColumnName = "Instrument";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            // The default of -1 for class code and templates means unknown. Export selects only 0
            // or 1.
            dc = new DataColumn();
            dc.ColumnName = "ClassCode";
            dc.DataType = typeof(int);
            dc.DefaultValue = -1;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // DisplayTemplate is read as an int and passed by reference to InitResultData when the
            // result grid is filled.
            dc.ColumnName = "DisplayTemplate";
            dc.DataType = typeof(int);
            dc.DefaultValue = -1;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            // PrintTemplate shares the -1 default of the class code and display template.
            // InitSampleListColumns hides it like the other helper columns.
            dc.ColumnName = "PrintTemplate";
            dc.DataType = typeof(int);
            dc.DefaultValue = -1;
            dt.Columns.Add(dc);
        }

        /// <summary>
        /// 查询按钮单击事件：
        /// 定义查询命令的返回值，构造SQL语句，定义查询命令的参数
        /// 非空则执行查询
        /// 查询命令异常则在本窗体中反映
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Query_Click(object sender, EventArgs e)
        {
            // Stays null when BuildQueryString returns an empty string, because that path never
            // assigns the array.
            DbParameter[] param = null;
            // The range flag is cleared here as well, so a query without specimen bounds never
            // runs the range filter in selectedDataTable.
            IsSampleRegion = false;
            // The range fields are reset before building the query because GetSampleRegion sets
            // them only when it recognises a range. Without this reset, stale bounds from the
            // previous query would filter the new result.
            HeaderLength = 0;
            min = -1;
            max = -1;
            NumLength = -1;
            // The query text and parameters are kept in fields so that each batch command can
            // re-run exactly this query when it finishes.
            this.lastQueryString = BuildQueryString(ref param);
            this.lastparams = param;
            // OperationName is set to the query caption, so the completion handler shows the
            // listed-row count rather than batch counters.
            OperationName = this.btn_Query.Text;
            // Both grids are emptied at once, so stale rows are not shown while the asynchronous
            // query runs.
            dgv_Result.Rows.Clear();
            dtSource.Rows.Clear();
            if (this.lastQueryString != "")
            {
                // The buttons stay disabled until IReport_QueryCompleted calls EnableButtons, on
                // success and on failure.
                DisableButtons();
                // A fresh Temp receives the rows. The completion handler reads this field, not the
                // event arguments, so it must be replaced before Query is called.
                Temp = new DataTable();
                if (param == null)
                {
                    // The rows arrive later through the QueryCompleted event wired in the
                    // constructor, not as a return value of this call.
                    IReport.Query(ref Temp, lastQueryString);
                }                
                else
                {
                    IReport.Query(ref Temp, lastQueryString, param);
                }
            }
            else
            {
                // No query runs, so the counters are zeroed, the operation label shows the query
                // caption, and the list stays empty after the Clear above.
                lbl_NumR.Text = "0";
                lbl_RealNumR.Text = "0";
                lbl_Opt.Text = OperationName;
            }
        }

        /// <summary>
        /// 查询完成事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private delegate void QueryComplete(object sender, QueryCompletedEventArgs e);
        /// <summary>
        /// Can run twice for one query: first on the thread that raised the event, to filter Temp,
        /// and then on the UI thread through BeginInvoke, to refresh the list, counters, buttons
        /// and wait dialog.
        /// </summary>
        private void IReport_QueryCompleted(object sender, QueryCompletedEventArgs e)
        {
            // Once the form has a DialogResult it is closing, so a query that finishes late is
            // ignored rather than touching disposed controls.
            if (DialogResult.None != DialogResult)
            {
                return;
            }
            if (dgv_SampleList.InvokeRequired)
            {
                // The rows are filtered and given sort keys while still on the worker thread,
                // before control moves to the UI thread. When the call re-enters on the UI thread,
                // Temp is already prepared.
                selectedDataTable(ref Temp);
                QueryComplete cmpMethod = new QueryComplete(IReport_QueryCompleted);
                object[] objs = new object[2] { sender, e };
                // BeginInvoke posts the call without waiting, so the thread that raised the event
                // is released at once.
                dgv_SampleList.BeginInvoke(cmpMethod, objs);
                return;
            }
            // dtSource is cleared before merging, so the list shows only the latest result. Merged
            // rows get the Checked column default of true, so every row found starts out ticked.
            dtSource.Clear();
            dgv_Result.Rows.Clear();
            // Buttons are re-enabled before the rows are shown. EnableButtons also sets the audit,
            // de-audit and delete buttons from the current audit-status index.
            EnableButtons();
            if (e.QueryException == null)
            {
                // A null or empty result leaves the list empty after the Clear above, but the
                // counters are still updated below.
                if (Temp != null && Temp.Rows.Count > 0)
                {
                    try
                    {
                        // Merge matches columns by name. dtSource gains Sort and strSort in
                        // BatchProcessDialog_Load so that it lines up with the columns
                        // selectedDataTable adds to Temp.
                        dtSource.Merge(Temp);
                    }
                    catch (Exception)
                    {
                    }
                    // AcceptChanges leaves every merged row unchanged, so later AcceptChanges
                    // calls in CheckedRows and the tick buttons only commit tick edits.
                    dtSource.AcceptChanges();
                    // Clearing any selection means the result grid is filled only when the user
                    // clicks a row, which the click handler requires.
                    foreach (DataGridViewRow row in dgv_SampleList.SelectedRows)
                    {
                        row.Selected = false;
                    }
                }
                lbl_Opt.Text = OperationName;
                // After a plain query the first counter shows how many rows were listed. After a
                // batch command, the same completion path shows the selected count and the count
                // that took effect, both set by the command before it re-queried.
                if (OperationName == this.btn_Query.Text)
                {
                    // The bound grid has one row per merged row, so this is the number of reports
                    // found.
                    lbl_NumR.Text = dgv_SampleList.Rows.Count.ToString();
                    lbl_RealNumR.Text = "0";
                }
                else
                {
                    // properNum was set by the command's click handler before its worker started.
                    // effectNum was written by the worker just before it re-queried.
                    lbl_NumR.Text = properNum.ToString();
                    lbl_RealNumR.Text = effectNum.ToString();
                }
                // The batch commands end by re-querying. This completion is therefore what closes
                // their wait dialog and releases the ShowDialog call in the button handler.
                if (busyForm!=null)
                {
                    busyForm.Close();
                }

            }
            else
            {
                // A failed query is logged and shown. The list stays empty because dtSource was
                // cleared before this branch.
                ExceptionLog.WriteToLogFile(e.QueryException);
                MessageBox.Show(this, e.QueryException.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                EnableButtons();
                if (busyForm != null)
                {
                    busyForm.Close();
                }
            }
        }
        #endregion

        /// <summary>
        /// The ticked reports. A box just clicked is still an edit of the grid and of its row: both are
        /// committed first, so the ticks read are the ones shown.
        /// </summary>
        private DataRow[] CheckedRows()
        {
            dgv_SampleList.EndEdit();
            dtSource.AcceptChanges();
            // Select returns an empty array, never null, when nothing is ticked. Every caller
            // tests Length against 0 and returns.
            return dtSource.Select("Checked = true");
        }

        #region 反审核
        /// <summary>
        /// 反审核按钮单击事件：
        /// 初步检查与唯一性验证后改变选中标本的IsAudited与Auditor字段。
        /// 命令发送失败则在本窗体中报告
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_CancelAudit_Click(object sender, EventArgs e)
        {

            // The ticked rows are collected before any confirmation dialog, so the batch acts on
            // the ticks shown when the button was pressed.
            DataRow[] selected = CheckedRows();

            int SelectedNum = selected.Length;

            // With nothing ticked the click does nothing at all, and the counters keep their
            // previous values.
            if (SelectedNum == 0)
            {
                return;
            }
            OperationName = this.btn_CancelAudit.Text;
            UserDetail user;
            // With double audit on, the person who reverts an audit must confirm in a dialog.
            // Otherwise auditors and administrators act as themselves, and other users must name
            // an auditor.
            if (App.config.sysSetCfg.DoubleAuditChecked)
            {
                AuditorConfirmDialog auditorConfirm = new AuditorConfirmDialog();
                // IsAuditer is false here and true in the audit handler. The same dialog class
                // serves both commands.
                auditorConfirm.IsAuditer = false;
                if (auditorConfirm.ShowDialog() == DialogResult.OK)
                {
                    user = auditorConfirm.AuditUser;
                    auditorConfirm.Dispose();
                }
                else
                {   //放弃反审核 返回
                    return;
                }
            }
            else if ((App.userDetail.userGroupId & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup
                || (App.userDetail.userGroupId & UserGroup.AuditingGroup) == UserGroup.AuditingGroup)
            {
                // Auditing and administrator users act as themselves without a dialog, and their
                // own user record names the de-auditor.
                user = App.userDetail;
            }
            else
            {
                // Other users must pick an auditor in this dialog. Closing it with anything but OK
                // abandons the batch before any row changes.
                AuditorConfirmDialog dlg = new AuditorConfirmDialog();
                dlg.Inspector = "";
                dlg.IsBatchProcess = true;
                dlg.IsAuditer = false;

                if (DialogResult.OK != dlg.ShowDialog())
                {
                    return;
                }
                else
                {
                    user = dlg.AuditUser;
                }
            }

            // properNum counts every ticked row, including rows the IsAudited = 1 condition will
            // later leave unchanged.
            properNum = selected.Length;
            OperationName = this.btn_CancelAudit.Text;
            // Stored in a field because the worker reaches it only through CancelAuditedSample.
            CancelAuditedName = user.userName;
            // Cleared before the thread starts, so a cancel from an earlier batch cannot stop this
            // one.
            IsCancelCancelAudited = false;
            // Buttons stay disabled until the re-query completion calls EnableButtons.
            DisableButtons();
            ParameterizedThreadStart start = new ParameterizedThreadStart(CancelAuditedThread);
            busyForm = new BusyWaitingDlg();
            busyForm.lblWaitingNotice.Text = ResourceManager.GetString("BatchProcessButton.CancelAuditing.Message");
            Thread thread = new Thread(start);
            // The ticked rows are handed to the worker as its start argument, and the worker reads
            // their InspectTime and SpecimenID values.
            thread.Start(selected);
            // ShowDialog blocks until the re-query completes or the user cancels. On Cancel, the
            // flag is set and the worker checks it before each row. Rows already done are not
            // rolled back.
            System.Windows.Forms.DialogResult dr = busyForm.ShowDialog();
            if (DialogResult.Cancel == dr)
            {
                IsCancelCancelAudited = true;
            }

        }

        /// <summary>
        /// 改变选中标本的IsAudited与Auditor字段
        /// </summary>
        /// <param name="rows"></param>
        private int CancelAuditedSample(DataRow[] rows)
        {
            // Counts reports whose update changed exactly one row. CancelAuditedThread stores the
            // result in effectNum.
            int proper = 0;
            if (rows != null && rows.Length > 0)
            {
                // The SET list is built once before the loop. Only the two WHERE parameters are
                // created again for each report.
                List<FieldValue> lstFv = new List<FieldValue>();
                // FieldValue is a struct, so each Add stores a copy, and fv can be refilled for
                // the next column.
                FieldValue fv;

                // DeAuditor records who reverted the audit. The audit path clears it again when
                // the report is audited later.
                fv.Field = "DeAuditor";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.String;
                fv.param.ParameterName = "@DeAuditor";
                fv.param.Value = this.CancelAuditedName;
                lstFv.Add(fv);

                fv.Field = "DeAuditTime";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.DateTime;
                fv.param.ParameterName = "@DeAuditTime";
                fv.param.Value = DateTime.Now;
                lstFv.Add(fv);

                // IsAudited false returns the report to the unaudited list, where audit and delete
                // are available again.
                fv.Field = "IsAudited";
                fv.param = DataAccess.CreateParameter();
                fv.param.ParameterName = "@IsAudited";
                fv.param.DbType = DbType.Boolean;
                fv.param.Value = false;
                lstFv.Add(fv);

                // The conclusion and auditor are blanked, undoing what AuditedSample wrote when
                // the report was audited.
                fv.Field = "AuditConclusion";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.String;
                fv.param.ParameterName = "@AuditConclusion";
                fv.param.Value = "";
                lstFv.Add(fv);


                fv.Field = "Auditor";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.String;
                fv.param.ParameterName = "@Auditor";
                fv.param.Value = "";
                lstFv.Add(fv);


                fv.Field = "AuditTime";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.String;
                fv.param.ParameterName = "@AuditTime";
                fv.param.Value = System.DBNull.Value;
                lstFv.Add(fv);

                DbParameter param1 = null; ;
                DbParameter param2 = null; ;
                // Only reports currently audited are reverted. Others return 0 and are not
                // counted.
                string whereClause = "InspectTime = @InspectTime AND SpecimenID = @SpecimenID AND IsAudited = 1";
                for (int j = 0; j < rows.Length; j++)
                {
                    // The cancel flag is read once before each report, so the report in progress
                    // always finishes.
                    if (IsCancelCancelAudited)
                    {
                        break;
                    }
                    // New parameter objects are created for every report instead of reusing the
                    // previous pair.
                    param2 = DataAccess.CreateParameter();
                    param2.ParameterName = "@InspectTime";
                    param2.DbType = DbType.DateTime;
                    param2.Value = rows[j]["InspectTime"];

                    param1 = DataAccess.CreateParameter();
                    param1.ParameterName = "@SpecimenID";
                    param1.DbType = DbType.String;
                    param1.Value = rows[j]["SpecimenID"];



                    try
                    {
                        // Exactly one updated row counts as success, because InspectTime plus
                        // SpecimenID is used as the report key. The same field list is reused for
                        // every row, so all rows share one de-audit time.
                        int result = IReport.SyncUpdate(null, lstFv, whereClause, param1, param2);
                        if (result == 1)
                        {
                            proper++;
                            //在标本的修改审核事件-反审核
                            SystemLog.WriteSystemLog(LogSubject.MCancelAuditedEvent,
                                this.CancelAuditedName, rows[j]["SpecimenID"].ToString());
                        }
                    }
                    catch (SqlException ex)
                    {
                        // Invoke runs the message box on the UI thread and blocks this worker
                        // until it is dismissed. The loop then stops, and the reports already
                        // reverted stay reverted.
                        SHOWERRORMESSAGE show = new SHOWERRORMESSAGE(ShowErrorMessage);
                        object[] objs = new object[1] { ex.Message };
                        this.Invoke(show, objs);
                        break;
                    }
                }    
            }
            // Reports handled before an error or a cancel remain in the count.
            return proper;
        }
        /// <summary>
        /// 反审核线程函数
        /// </summary>
        /// <param name="param"></param>
        private void CancelAuditedThread(object param)
        {
            // param is the array passed to Thread.Start. Any other type becomes null, and nothing
            // runs.
            DataRow[] rows = param as DataRow[];
            if (rows != null && rows.Length > 0)
            {
                DateTime before = DateTime.Now;
                // CancelAuditedSample runs synchronously on this worker thread.
                int proper = CancelAuditedSample(rows);
                // effectNum is written before the re-query starts, so the completion handler shows
                // this batch's count.
                effectNum = proper;
                DateTime after = DateTime.Now;
                // If the work takes less than 150 ms, the thread pauses for 200 ms so the wait
                // dialog is visibly shown before the re-query closes it.
                if ((after - before).TotalMilliseconds < 150)
                {
                    Thread.Sleep(200);
                }

                // The command re-runs the last query with the same parameters. Its completion
                // event refreshes the list and counters and closes busyForm.
                Temp = new DataTable();

                // The same choice as in btn_Query_Click: null parameters select the parameterless
                // overload.
                if (lastparams == null)
                {
                    IReport.Query(ref Temp, lastQueryString);
                }
                else
                {
                    IReport.Query(ref Temp, lastQueryString, lastparams);
                }
            }
        }


        #endregion

        #region 审核
        /// <summary>
        /// 审核按钮单击事件：
        /// 初步检查与唯一性验证后改变选中标本的IsAudited与Auditor字段
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Audit_Click(object sender, EventArgs e)
        {
            // Ticks are read first. The rest of the handler only gathers the auditor and starts
            // the worker.
            DataRow[] selected = CheckedRows();

            int SelectedNum = selected.Length;

            if (SelectedNum == 0)
            {
                return;
            }

            OperationName = this.btn_Audit.Text;

            // properNum is every ticked row. Rows skipped by the WHERE clause or by the inspector
            // check lower only effectNum.
            properNum = SelectedNum;


            UserDetail user;
            if (App.config.sysSetCfg.DoubleAuditChecked)
            {
                // Under double audit the auditor always confirms through the dialog, even when the
                // logged-in user may audit.
                AuditorConfirmDialog auditorConfirm = new AuditorConfirmDialog();
                auditorConfirm.IsAuditer = true;
                auditorConfirm.IsBatchProcess = true;
                auditorConfirm.Inspector = "";

                if (auditorConfirm.ShowDialog() == DialogResult.OK)
                {
                    //检验者和审核者不能是同一个人
                    if (App.config.sysSetCfg.DoubleAuditChecked)
                    {
                        // The outer branch already requires double audit, so this notice appears
                        // after every confirmed double-audit batch.
                        string hint = ResourceManager.GetString("BatchProcessButton.AuditorNotIsInspector.Message");
                        MessageBox.Show(hint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // The confirmed user becomes the auditor for every report in the batch.
                    user = auditorConfirm.AuditUser;
                    auditorConfirm.Dispose();
                }
                else
                {   //放弃审核 返回
                    return;
                }
            }
            else
            {
                // Without double audit, auditing and administrator users audit as themselves, and
                // other users must choose an auditor.
                if ((App.userDetail.userGroupId & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup
                    || (App.userDetail.userGroupId & UserGroup.AuditingGroup) == UserGroup.AuditingGroup)
                {
                    user = App.userDetail;
                }
                else
                {
                    AuditorConfirmDialog dlg = new AuditorConfirmDialog();
                    dlg.Inspector = "";
                    dlg.IsBatchProcess = true;
                    dlg.IsAuditer = true;

                    if (DialogResult.OK != dlg.ShowDialog())
                    {
                        return;
                    }
                    else
                    {
                        user = dlg.AuditUser;
                    }
                }
                // Outside double audit mode, the user is always told that no second confirmation
                // is done.
                string hint = ResourceManager.GetString("InspectForm.NotDoubleConfirmInAudit.Message");
                MessageBox.Show(hint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // The resource text holds the possible audit results, one per line.
            string tempStr = ResourceManager.GetString("AuditingDialog.ComboBox.AuditResult.Text");
            // Split on newline. Only items[0] is used below, so the first line of the resource
            // decides the conclusion written.
            string[] items = tempStr.Split('\n');

            // Stored in a field because AuditedSample reads it on the worker thread, both for the
            // Auditor column and for the double-audit comparison.
            AuditedName = user.userName;
            // The audit conclusion is the first line of the resource list of audit results.
            AuditedConstr = items[0];
            // Reset before the worker starts, so a cancel from the previous audit batch does not
            // carry over.
            IsCancelAudited = false;
            ParameterizedThreadStart start = new ParameterizedThreadStart(AuditedThread);
            DisableButtons();
            busyForm = new BusyWaitingDlg();
            busyForm.lblWaitingNotice.Text = ResourceManager.GetString("BatchProcessButton.Auditing.Message");
            Thread thread = new Thread(start);
            thread.Start(selected);
            // ShowDialog blocks until the re-query completion closes busyForm or the user cancels.
            // A cancel only sets the flag, and the worker stops at its next row.
            System.Windows.Forms.DialogResult dr = busyForm.ShowDialog();
            if (DialogResult.Cancel == dr)
            {
                IsCancelAudited = true;
            }
        }

        /// <summary>
        /// 审核线程
        /// </summary>
        /// <param name="param"></param>
        private void AuditedThread(object param)
        {
            // The array given to Thread.Start. A null or empty array means no update and no
            // re-query.
            System.Data.DataRow[] rows = param as System.Data.DataRow[];
            if (rows != null && rows.Length > 0)
            {
                DateTime before = DateTime.Now;
                // AuditedSample runs synchronously here, and its count becomes effectNum before
                // the re-query.
                int proper = AuditedSample(rows);
                effectNum = proper;
                DateTime after = DateTime.Now;

                //为了能看见"请等待..."窗口
                if ((after - before).TotalMilliseconds < 150)
                {
                    Thread.Sleep(200);
                }

                // Temp is replaced on the worker before the query, because the completion handler
                // filters and merges whatever this field holds.
                Temp = new DataTable();
                if (lastparams == null)
                {
                    IReport.Query(ref Temp, lastQueryString);
                }
                else
                {
                    IReport.Query(ref Temp, lastQueryString, lastparams);
                }
            }
        }

        /// <summary>
        /// 改变选中标本的IsAudited与Auditor字段
        /// </summary>
        /// <param name="rows"></param>
        private int AuditedSample(DataRow[] rows)
        {
            // Counts reports whose update changed exactly one row.
            int proper = 0;
            if (rows != null && rows.Length > 0)
            {
                List<FieldValue> lstFv = new List<FieldValue>();
                FieldValue fv;

                // Auditor is the user chosen in btn_Audit_Click, the same for the whole batch.
                fv.Field = "Auditor";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.String;
                fv.param.ParameterName = "@Auditor";
                fv.param.Value = AuditedName;
                lstFv.Add(fv);

                fv.Field = "AuditTime";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.DateTime;
                fv.param.ParameterName = "@AuditTime";
                // The audit time is read once, before the loop, so every report in the batch gets
                // the same timestamp.
                fv.param.Value = DateTime.Now;
                lstFv.Add(fv);

                // The conclusion is the first audit-result line chosen in btn_Audit_Click.
                fv.Field = "AuditConclusion";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.String;
                fv.param.ParameterName = "@AuditConclusion";
                fv.param.Value = AuditedConstr;
                lstFv.Add(fv);

                // A de-auditor left from an earlier revert is cleared when the report is audited
                // again.
                fv.Field = "DeAuditor";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.String;
                fv.param.ParameterName = "@DeAuditor";
                fv.param.Value = "";
                lstFv.Add(fv);

                fv.Field = "IsAudited";
                fv.param = DataAccess.CreateParameter();
                fv.param.ParameterName = "@IsAudited";
                fv.param.DbType = DbType.Boolean;
                fv.param.Value = true;
                lstFv.Add(fv);

                // HasSelectResult is set to true along with the audit flag on each audited report.
                fv.Field = "HasSelectResult";
                fv.param = DataAccess.CreateParameter();
                fv.param.ParameterName = "@HasSelectResult";
                fv.param.DbType = DbType.Boolean;
                fv.param.Value = true;
                lstFv.Add(fv);

                // Holds the current row's inspector for the double-audit comparison.
                string proctor = "";

                DbParameter param1 = null; ;
                DbParameter param2 = null;

                // Only reports that are not yet audited and have at least one result are updated.
                // A row that does not match returns 0 and is not counted as affected, even though
                // it was selected.
                string whereClause = "InspectTime = @InspectTime AND SpecimenID = @SpecimenID AND IsAudited = 0 AND ResultNum > 0";
                for (int j = 0; j < rows.Length; j++ )
                {
                    if (IsCancelAudited)
                    {
                        break;
                    }

                    // With double audit on, a report whose inspector is the chosen auditor is
                    // skipped silently and left out of the affected count.
                    if (App.config.sysSetCfg.DoubleAuditChecked)
                    {
                        //检验者和审核者不能是同一个人
                        proctor = rows[j]["Inspector"].ToString();
                        // The comparison is an exact, case-sensitive match between the row's
                        // inspector text and the auditor's user name.
                        if (proctor == this.AuditedName)
                        {
                            continue;
                        }
                    }

                    // The WHERE parameters are rebuilt for each report, in the same way as in the
                    // de-audit loop.
                    param2 = DataAccess.CreateParameter();
                    param2.ParameterName = "@InspectTime";
                    param2.DbType = DbType.DateTime;
                    param2.Value = rows[j]["InspectTime"];

                    param1 = DataAccess.CreateParameter();
                    param1.ParameterName = "@SpecimenID";
                    param1.DbType = DbType.String;
                    param1.Value = rows[j]["SpecimenID"];



                    try
                    {
                        int result = IReport.SyncUpdate(null, lstFv, whereClause, param1, param2);
                        if (result == 1)
                        {
                            // Only a report that actually changed is counted and written to the
                            // system log.
                            proper++;
                            //在标本的修改审核事件-审核
                            SystemLog.WriteSystemLog(LogSubject.MAuditedEvent,
                                this.AuditedName, rows[j]["SpecimenID"].ToString());
                        }
                    }
                    catch (SqlException ex)
                    {
                        // The SQL error is shown on the UI thread through Invoke. Reports audited
                        // before the error stay audited.
                        SHOWERRORMESSAGE show = new SHOWERRORMESSAGE(ShowErrorMessage);
                        object[] objs = new object[1] { ex.Message };
                        this.Invoke(show, objs);
                        break;
                    }
                }
            }
            return proper;
        }

        #endregion

        #region 删除
        /// <summary>
        /// 删除按钮单击事件，提示用户后删除选中标本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Delete_Click(object sender, EventArgs e)
        {
            string tempStr;
            // Only auditing or administrator users may delete.
            if ((App.userDetail.userGroupId & UserGroup.AuditingGroup) != UserGroup.AuditingGroup &&
                        (App.userDetail.userGroupId & UserGroup.AdministratorGroup) != UserGroup.AdministratorGroup)
            {
                // Users without rights are warned, and nothing else changes: the ticks and
                // counters stay as they were.
                tempStr = ResourceManager.GetString("InspectFormKeyEvents.DeleteSample.Message");
                MessageBox.Show(tempStr, MDIParent.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            // Ticks are read only after the rights check passes.
            DataRow[] rows = CheckedRows();
            int rowsNum = rows.Length;
            if (rowsNum == 0)
            {
                return;
            }
            // At this point dtSource cannot be empty, because a ticked row was just found. This
            // branch therefore only sets zero counts.
            if (dtSource.Rows.Count == 0)
            {
                lbl_NumR.Text = "0";
                lbl_RealNumR.Text = "0";
                this.lbl_Opt.Text = this.btn_Delete.Text;
                return;
            }
            // The result grid is cleared before the confirmation, so it stays empty even if the
            // user answers No.
            dgv_Result.Rows.Clear();
            OperationName = this.btn_Delete.Text;
            // properNum is the ticked count shown as the first counter by either delete path.
            properNum = rowsNum;
            // effectNum is reset so that a threaded delete reports only this batch's deletions.
            effectNum = 0;
            tempStr = ResourceManager.GetString("BatchProcessDialog.DeleteSample.Message");
            // Only Yes proceeds. No and Cancel both return with nothing deleted.
            if (DialogResult.Yes != MessageBox.Show(tempStr, MDIParent.HintStr, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                return;
            }

            // Up to 57 rows are deleted directly on the UI thread with no wait dialog. Larger
            // batches go to DeleteThread, which can be cancelled.
            if (rows.Length <= 57)
            {
                // The small-batch path never re-queries. It removes deleted rows from dtSource
                // itself and sets the counters directly.
                IDataManager ISample = DataManagerFactroy.CreateDataManager(ComplexDataEnum.CheckReportData);
                DbParameter param1 = null;
                DbParameter param2 = null;
                // IsAudited = 0 means audited reports are never deleted by this command. They
                // return 0 and are not counted.
                string whereClause = "InspectTime = @InspectTime AND SpecimenID = @SpecimenID AND IsAudited = 0";
                // Count of reports actually deleted, shown as the affected count.
                int itemp = 0;
                for (int i = 0; i < rows.Length; i++)
                {
                    param1 = DataAccess.CreateParameter();
                    param1.DbType = DbType.DateTime;
                    param1.ParameterName = "@InspectTime";
                    param1.Value = rows[i]["InspectTime"];

                    param2 = DataAccess.CreateParameter();
                    param2.DbType = DbType.String;
                    param2.ParameterName = "SpecimenID";
                    param2.Value = rows[i]["SpecimenID"];
                    try
                    {
                        // A result of 1 means one report matched the key and was unaudited.
                        int result = ISample.SyncDelete(null, whereClause, param2, param1);
                        if (result == 1)
                        {
                            itemp++;
                            //在标本整体中新增操作-删除标本
                            SystemLog.WriteSystemLog(LogSubject.MDeleteSampleEvent,
                                App.userDetail.userName, rows[i]["SpecimenID"].ToString());
                            // Only a deleted report leaves the list; AcceptChanges after the loop
                            // drops it from view.
                            rows[i].Delete();
                        }
                    }
                    catch (SqlException ex)
                    {
                        // SQL Server error 1205 means this statement was chosen as a deadlock
                        // victim. The user gets a retry hint instead of the raw message, and the
                        // loop stops.
                        if (ex.Number == 1205)
                        {
                            // The deadlock hint and other SQL errors are both shown from the UI
                            // thread, because this path does not use a worker.
                            MessageBox.Show(ResourceManager.GetString("BatchProcessDialog.DeadLockRetry.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        break;
                    }
                }
                dtSource.AcceptChanges();
                // The counters are set here because no query completion follows a small-batch
                // delete.
                this.lbl_Opt.Text = this.btn_Delete.Text;
                this.lbl_NumR.Text = properNum.ToString();
                this.lbl_RealNumR.Text = itemp.ToString();
            }
            else
            {
                // Larger batches follow the audit pattern: worker thread, modal wait dialog, then
                // a re-query whose completion closes the dialog.
                DisableButtons();
                IsCancelDelete = false;
                ParameterizedThreadStart start = new ParameterizedThreadStart(DeleteThread);
                busyForm = new BusyWaitingDlg();
                busyForm.lblWaitingNotice.Text = ResourceManager.GetString("BatchProcessButton.Deleting.Message");
                Thread thread = new Thread(start);
                thread.Start(rows);
                System.Windows.Forms.DialogResult dr = busyForm.ShowDialog();
                if (DialogResult.Cancel == dr)
                {
                    // Rows deleted before the flag is read stay deleted.
                    IsCancelDelete = true;
                }
            }
        }

        /// <summary>
        /// 删除标本线程
        /// </summary>
        /// <param name="param"></param>
        private void DeleteThread(object param)
        {
            // A null argument skips the deletes but still re-queries below, unlike the audit
            // threads, which skip the re-query too.
            System.Data.DataRow[] rows = param as System.Data.DataRow[];
            if (rows != null)
            {
                // Count of reports deleted. It becomes effectNum only after the loop.
                int itemp = 0;
                IDataManager ISample = DataManagerFactroy.CreateDataManager(ComplexDataEnum.CheckReportData);

                DbParameter param1 = null; ;
                DbParameter param2 = null;
                string whereClause = "InspectTime = @InspectTime AND SpecimenID = @SpecimenID AND IsAudited = 0";
                for (int j = 0; j < rows.Length; j++)
                {
                    // The cancel flag is read before each report, so the delete in progress always
                    // finishes.
                    if (IsCancelDelete)
                    {
                        break;
                    }

                    param1 = DataAccess.CreateParameter();
                    param1.DbType = DbType.DateTime;
                    param1.ParameterName = "@InspectTime";
                    param1.Value = rows[j]["InspectTime"];

                    param2 = DataAccess.CreateParameter();
                    param2.DbType = DbType.String;
                    param2.ParameterName = "SpecimenID";
                    param2.Value = rows[j]["SpecimenID"];
                    try
                    {
                        int result = ISample.SyncDelete(null, whereClause, param1, param2);
                        if (result == 1)
                        {
                            itemp++;
                            //在标本整体中新增操作-删除标本
                            SystemLog.WriteSystemLog(LogSubject.MDeleteSampleEvent,
                                App.userDetail.userName, rows[j]["SpecimenID"].ToString());
                        }
                    }
                    catch (SqlException ex)
                    {
                        // The message is chosen here and shown on the UI thread. Error 1205 gets
                        // the same retry hint as the small-batch path.
                        string str = "";
                        if (ex.Number == 1205)
                        {
                            str = ResourceManager.GetString("BatchProcessDialog.DeadLockRetry.Message");
                        }
                        else
                        {
                            str = ex.Message;
                        }
                        SHOWERRORMESSAGE show = new SHOWERRORMESSAGE(ShowErrorMessage);
                        // Invoke blocks the worker until the message is dismissed, and the loop
                        // then stops.
                        this.Invoke(show, str);
                        break;
                    }
                }
                // effectNum must be set before the re-query, because the completion handler reads
                // it to fill the affected-count label.
                effectNum = itemp;
            }

            // Temp is replaced even when no rows were given, so the completion handler always
            // merges the latest result.
            Temp = new DataTable();

            if (lastparams == null)
            {
                IReport.Query(ref Temp, lastQueryString);
            }
            else
            {
                IReport.Query(ref Temp, lastQueryString, lastparams);
            }
        }
        #endregion

        #region 打印
        /// <summary>
        /// 打印按钮单击事件：检查报告有效性符合设置选项。如果有符合待打印报告，
        /// 则线程调用是否打印报告函数。如果没有符合待打印报告则显示提示并修
        /// 改当前操作记录条数1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Print_Click(object sender, EventArgs e)
        {
            // The ticked count is kept to compare with the filtered count further on.
            DataRow[] selectedRows = CheckedRows();
            int selectedRowsNum = selectedRows.Length;
            if (selectedRowsNum == 0)
            {
                return;
            }

            // When reports must be audited before printing, unaudited rows are filtered out here.
            // Rows with no results are always excluded. The sort makes the print order match the
            // list order.
            if (App.config.sysSetCfg.ReportMustBeCheck)
            {
                selectedRows = dtSource.Select("Checked = true AND ResultNum > 0 AND IsAudited = true", "strSort,Sort ASC");
            }
            else
            {
                selectedRows = dtSource.Select("Checked = true AND ResultNum > 0", "strSort,Sort ASC");
            }

            // The selection count is compared with the count before filtering. A difference means
            // some ticked reports will not print, and the user is told.
            if (selectedRows.Length != selectedRowsNum)
            {
                string hint = ResourceManager.GetString("BatchProcessButton.NotAuditedWillNotPrint.Message");
                MessageBox.Show(hint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // If filtering leaves nothing, the counters show zero and no print starts.
            if (selectedRows.Length == 0)
            {
                lbl_Opt.Text = btn_Print.Text;
                lbl_NumR.Text = "0";
                lbl_RealNumR.Text = "0";
                return;
            }
            // Reset before either path, so the threaded loop starts uncancelled.
            IsCancelPrint = false;
            // A local properNum hides the field here, so the print paths never change the shared
            // counter that the query completion reads.
            int properNum = 0;
            lbl_Opt.Text = btn_Print.Text;

            // Copies per report from the print settings. Each report is queued this many times.
            int printTimes = PrintSetInfo.GetPrintCopiesNum();
            // A single report is printed synchronously on the UI thread. Anything larger goes to
            // PrintThread behind the cancellable wait dialog.
            if (selectedRowsNum <= 1)
            {
                // The wait cursor marks synchronous work and is restored after the loop.
                this.Cursor = Cursors.WaitCursor;
                foreach (DataRow row in selectedRows)
                {
                    DateTime inspectTime = (DateTime)row["InspectTime"];
                    string sampleID = row["SpecimenID"].ToString();
                    // The settings are stored as "do not print X", so they are negated here into
                    // "print X" flags for InitPrintData.
                    bool ExceptionFlag = !App.config.sysSetCfg.PrintNotPrintException;
                    bool EditedFlag = !App.config.sysSetCfg.PrintNotPrintEditFlag;
                    bool ReagentInvalidFlag = !App.config.sysSetCfg.PrintNoPrintReagentInvalidFlag;
                    bool isAudited = (bool)row["IsAudited"];

                    try
                    {
                        // The audit check repeats the Select filter, so an unaudited row never
                        // reaches InitPrintData when audit is required.
                        if (App.config.sysSetCfg.ReportMustBeCheck)
                        {
                            if (isAudited)
                            {
                                PrintData printData = new PrintData();
                                // A report counts only when InitPrintData returns true. A false
                                // return skips it without an error.
                                if (Iprepare.InitPrintData(ref printData, sampleID, inspectTime, ExceptionFlag, EditedFlag, ReagentInvalidFlag))
                                {
                                    // Each report is queued once per configured copy, but
                                    // properNum counts reports, not copies. For example, 3 reports
                                    // with 2 copies queue 6 jobs and show 3.
                                    for (int i = 0; i < printTimes; ++i)
                                    {
                                        PrintQueue.InQueue(printData);
                                    }
                                    ++properNum;
                                }
                            }
                        }
                        else
                        {
                            PrintData printData = new PrintData();
                            // Here the count is raised before the copies are queued. The order
                            // does not change the result.
                            if (Iprepare.InitPrintData(ref printData, sampleID, inspectTime, ExceptionFlag, EditedFlag, ReagentInvalidFlag))
                            {
                                ++properNum;
                                for (int i = 0; i < printTimes; ++i)
                                {
                                    PrintQueue.InQueue(printData);
                                }
                            }
                        }
                    }
                    catch (SqlConnectionErrorException cce)
                    {
                        // A connection error shows its Detail text and stops the loop. Other
                        // errors are logged first and then shown.
                        MessageBox.Show(cce.Detail, MDIParent.HintStr
                            , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    }
                    catch (Exception err)
                    {
                        ExceptionLog.WriteToLogFile(err);
                        MessageBox.Show(err.Message, MDIParent.HintStr
                            , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    }
                }

                // Both counters show the number of reports queued, not the number of copies.
                this.lbl_NumR.Text = properNum.ToString();
                this.lbl_RealNumR.Text = properNum.ToString();
                this.Cursor = Cursors.Arrow;
            }
            else
            {
                // The buttons stay disabled until SetOptCount, posted from the worker, re-enables
                // them.
                DisableButtons();
                ParameterizedThreadStart start = new ParameterizedThreadStart(PrintThread);
                busyForm = new BusyWaitingDlg();
                busyForm.lblWaitingNotice.Text = ResourceManager.GetString("BatchProcessButton.Printing.Message");
                Thread thread = new Thread(start);
                thread.Start(selectedRows);
                System.Windows.Forms.DialogResult dr = busyForm.ShowDialog();
                if (DialogResult.Cancel == dr)
                {
                    IsCancelPrint = true;
                }
            }
        }

        /// <summary>
        /// 线程调用：调用打印函数打印选中的报告数据。同时更改当前操作条数值
        /// </summary>
        /// <param name="param">截取选中报告区域数据表</param>
        private void PrintThread(object param)
        {
            // The filtered, sorted rows chosen in btn_Print_Click. A null argument skips printing
            // and SetOptCount, so the dialog stays open.
            System.Data.DataRow[] rows = param as System.Data.DataRow[];
            if (rows != null)
            {
                // Local count of reports queued, passed to SetOptCount when the loop ends.
                int properNum = 0;
                int printTimes = PrintSetInfo.GetPrintCopiesNum();    //获取设置的打印份数

                foreach (DataRow row in rows)
                {
                    // The cancel flag is read before each report. Copies already queued stay
                    // queued.
                    if (IsCancelPrint)
                    {
                        break;
                    }
                    DateTime inspectTime = (DateTime)row["InspectTime"];
                    string sampleID = row["SpecimenID"].ToString();
                    bool isAudited = (bool)row["IsAudited"];
                    // The print settings are read again for each report, so a report uses the
                    // values current when it is reached.
                    bool ExceptionFlag = !App.config.sysSetCfg.PrintNotPrintException;
                    bool EditedFlag = !App.config.sysSetCfg.PrintNotPrintEditFlag;
                    bool ReagentInvalidFlag = !App.config.sysSetCfg.PrintNoPrintReagentInvalidFlag;
                    try
                    {
                        if (App.config.sysSetCfg.ReportMustBeCheck)
                        {
                            if (isAudited)
                            {
                                PrintData printData = new PrintData();
                                if (Iprepare.InitPrintData(ref printData, sampleID, inspectTime, ExceptionFlag, EditedFlag, ReagentInvalidFlag))
                                {
                                    for (int i = 0; i < printTimes; ++i)
                                    {
                                        PrintQueue.InQueue(printData);
                                    }
                                    ++properNum;
                                }
                            }
                        }
                        else
                        {
                            PrintData printData = new PrintData();
                            if (Iprepare.InitPrintData(ref printData, sampleID, inspectTime, ExceptionFlag, EditedFlag, ReagentInvalidFlag))
                            {
                                ++properNum;
                                for (int i = 0; i < printTimes; ++i)
                                {
                                    PrintQueue.InQueue(printData);
                                }
                            }
                        }
                    }
                    catch (SqlConnectionErrorException cce)
                    {
                        // Invoke waits for the message box to close before the loop breaks.
                        SHOWERRORMESSAGE errFunc = new SHOWERRORMESSAGE(ShowErrorMessage);
                        this.Invoke(errFunc, new object[] { cce.Detail });
                        break;
                    }
                    catch (Exception err)
                    {
                        // Other failures are logged before they are shown, and the loop stops
                        // after the first one.
                        ExceptionLog.WriteToLogFile(err);

                        SHOWERRORMESSAGE errFunc = new SHOWERRORMESSAGE(ShowErrorMessage);
                        this.Invoke(errFunc, new object[] { err.Message });
                        break;
                    }
                }
                // Printing does not re-query. SetOptCount itself closes the wait dialog and
                // re-enables the buttons.
                SetOptCount(properNum, true);
            }
        }
        #endregion

        #region 方法

        /// <summary>
        /// 设置批量处理界面中提示的报告数显示
        /// </summary>
        /// <param name="count"></param>
        private delegate void SetPrintCountProc(int count, bool IsPrint);
        /// <summary>
        /// Posts the final print count to the counters, closes the wait dialog and re-enables the
        /// buttons, always on the UI thread. IsPrint true also sets the first counter.
        /// </summary>
        private void SetOptCount(int count, bool IsPrint)
        {
            // When called from the worker thread, this re-posts itself to the UI thread with
            // BeginInvoke and returns at once, without waiting.
            if (lbl_RealNumR.InvokeRequired)
            {
                // The delegate wraps this same method, so the posted call takes the UI-thread
                // branch.
                SetPrintCountProc surrogate = new SetPrintCountProc(SetOptCount);
                object[] objs = new object[] { count, IsPrint };
                this.BeginInvoke(surrogate, objs);
            }
            else
            {
                // The dialog is closed only if it is still open. After a user cancel it already
                // has a result and must not be closed again.
                if (busyForm != null && DialogResult.None == busyForm.DialogResult)
                {
                    busyForm.Close();
                }
                // For a print job both counters show the printed count. Otherwise only the
                // affected count changes.
                if (IsPrint)
                {
                    this.lbl_NumR.Text = count.ToString();
                }
                this.lbl_RealNumR.Text = count.ToString();
                // Buttons are re-enabled here because a print batch has no query completion to do
                // it.
                EnableButtons();
            }
        }

        /// <summary>
        /// 显示SQL命令执行异常信息，并把BusyWaiting载体窗口的关闭按钮迁移到SQL命令执行异常信息提示窗体上
        /// </summary>
        /// <param name="errMsg"></param>     
        private delegate void SHOWERRORMESSAGE(string errMsg);
        /// <summary>
        /// ActiveForm is normally the wait dialog, so the message box is owned by it and stays on
        /// top.
        /// </summary>
        private void ShowErrorMessage(string errMsg)
        {
            //通过被激活的窗口获得执行异常处理的等待窗口
            Form form = ActiveForm;

            //定义与等待窗口相同的变量
            BusyWaitingDlg dlg = form as BusyWaitingDlg;

            //取消等待窗口的关闭按钮
            if (dlg != null)
            {
                // While the error is shown, the wait dialog's cancel controls are disabled,
                // because the worker stops after this message anyway.
                dlg.btnCancel.Enabled = false;
                dlg.pictureBox1.Enabled = false;
            }

            //在等待窗口上显示异常信息
            MessageBox.Show(form, errMsg, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 动态构造查询SQL语句
        /// </summary>
        /// <returns>SQL语句</returns>
        private string BuildQueryString(ref DbParameter[] Dbparams)
        {
            // The text is a filter that begins with the date condition. It refers to the aliases
            // r, p and s, so it only works inside a query that defines them.
            StringBuilder sb = new StringBuilder();
            
            // Parameters are collected in the order their clauses are appended.
            List<DbParameter> lstParam = new List<DbParameter>();
            DbParameter param = null;

            // The date comes from a string builder, not a parameter, so only the date part of the
            // picker is matched.
            sb.Append("r.InspectTime = ");
            // BuildDateString formats the date for direct inclusion in the SQL text.
            string tempDateStr = InputManagerFunction.BuildDateString(this.dtp_Date.Value.Date);
            sb.Append(tempDateStr);

            // Index 0 applies no class filter. Index 1 selects class code 0 and index 2 selects
            // class code 1, the same codes export uses for three-part and five-part reports.
            switch (this.cbo_Project.SelectedIndex)
            {
                case 1:
                    sb.Append(" AND p.ClassCode = 0 ");
                    break;
                case 2:
                    sb.Append(" AND p.ClassCode = 1 ");
                    break;
                default:
                    break;
            }

            // Index 0 is the "All" entry added in InitComboBox, so no instrument filter is
            // applied. The office box below follows the same rule.
            if (this.cbo_MachineName.SelectedIndex != 0)
            {
                // The instrument clause is added only when a specific instrument is chosen, and
                // its parameter holds the trimmed combo text.
                sb.Append(" AND p.Instrument = @Instrument");

                param = DataAccess.CreateParameter();
                param.ParameterName = "@Instrument";
                param.DbType = DbType.String;
                param.Value = this.cbo_MachineName.Text.Trim();
                lstParam.Add(param); 
            }
            // Index 0 selects audited reports. Any other index selects unaudited ones.
            // EnableButtons and the audit-status handler rely on the same mapping.
            if (this.cbo_AuditStatus.SelectedIndex == 0)
            {
                // The audit-state clause is always present, so every query lists either audited or
                // unaudited reports, never both.
                sb.Append(" AND r.IsAudited = 1 ");
            }
            else
            {
                sb.Append(" AND r.IsAudited = 0 ");
            }
            // The auditor and inspector filters apply only when the box holds non-blank text, and
            // the value is trimmed before it is matched.
            if (!string.IsNullOrEmpty(this.txt_Auditor.Text.Trim()))
            {
                sb.Append(" AND r.Auditor = @Auditor");

                param = DataAccess.CreateParameter();
                param.ParameterName = "@Auditor";
                param.DbType = DbType.String;
                param.Value = this.txt_Auditor.Text.Trim();
                lstParam.Add(param);
            }

            if (!string.IsNullOrEmpty(this.txt_Inspector.Text.Trim()))
            {
                sb.Append(" AND s.Inspector = @Inspector");

                param = DataAccess.CreateParameter();
                param.ParameterName = "@Inspector";
                param.DbType = DbType.String;
                param.Value = this.txt_Inspector.Text.Trim();
                lstParam.Add(param);
            }
            // Index 0 is the "All" entry, so the office clause is added only for a named office.
            if (this.cbo_Office.SelectedIndex != 0)
            {
                sb.Append(" AND s.DeliverOffice = @DeliverOffice");

                param = DataAccess.CreateParameter();
                param.ParameterName = "@DeliverOffice";
                param.DbType = DbType.String;
                param.Value = this.cbo_Office.Text.Trim();
                lstParam.Add(param);
            }

            // With both specimen boxes empty, no range filter is built and IsSampleRegion stays
            // false.
            if (string.IsNullOrEmpty(this.txt_LSpecimenID.Text.Trim()) && string.IsNullOrEmpty(this.txt_HSpecimenID.Text.Trim()))
            {
                Dbparams = ListToParamArry(lstParam);
                return sb.ToString();
            }

            // The database only narrows rows by prefix through LIKE 'prefix%'. The numeric bounds
            // are applied afterwards in selectedDataTable, on the rows already fetched.
            string tempsuffix = GetSampleRegion();
            // A non-empty prefix means a prefixed range was recognised, and the numeric bounds are
            // already stored.
            if (tempsuffix != "")
            {
                sb.Append(" AND r.SpecimenID like @SampleID");

                param = DataAccess.CreateParameter();
                param.ParameterName = "@SampleID";
                param.DbType = DbType.String;
                param.Value = tempsuffix + "%";
                lstParam.Add(param);

                Dbparams = ListToParamArry(lstParam);
                return sb.ToString();
            }
            else if (this.HeaderLength == -1) //如果标本编号为纯数字则输入不加前缀的标本编号
            {
                // An all-digit range adds no SQL clause, because a LIKE match cannot express
                // numeric bounds. All filtering happens in selectedDataTable.
                Dbparams = ListToParamArry(lstParam);
                return sb.ToString();
            }
            else
            {
                // An empty string tells btn_Query_Click not to run the query at all and to show
                // zero counts instead.
                return "";
            }
        }

        /// <summary>
        /// Copies the list into an array for the parameterised Query overload.
        /// </summary>
        private DbParameter[] ListToParamArry(List<DbParameter> list)
        {
            // An empty list returns null, and callers then use the query overload without
            // parameters.
            if (list.Count == 0)
            {
                return null;
            }
            DbParameter[] temp = new DbParameter[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                temp[i] = list[i];
            }
            return temp;
        }

        /// <summary>
        /// 设置样本列表中的列
        /// </summary>
        private void InitSampleListColumns()
        {
            // These helper columns are hidden. The export writes only visible columns, so they
            // never appear in a CSV file.
            dgv_SampleList.Columns["ReceiveTime"].Visible = false;
            dgv_SampleList.Columns["HaveSpecimenInfo"].Visible = false;
            dgv_SampleList.Columns["HasSelectResult"].Visible = false;
            dgv_SampleList.Columns["ResultNum"].Visible = false;
            dgv_SampleList.Columns["ClassCode"].Visible = false;
            dgv_SampleList.Columns["DisplayTemplate"].Visible = false;
            dgv_SampleList.Columns["PrintTemplate"].Visible = false;

            foreach (DataGridViewColumn column in dgv_SampleList.Columns)
            {
                // Grid columns bind to data columns with the same name. Renaming either side
                // breaks the binding.
                column.DataPropertyName = column.Name;
                // Mono leaves ValueType null on a bound designer column; the export reads it for yes/no and time columns
                column.ValueType = dtSource.Columns[column.Name].DataType;
                // Every column is first made read-only, and the next line then opens only the tick
                // column.
                column.ReadOnly = true;
            }
            // Checked is the first column in the designer's column list, so index 0 is the tick
            // box.
            dgv_SampleList.Columns[0].ReadOnly = false;
        }

        /// <summary>
        /// 检查标本号的区域表示是否合法并返回键值
        /// </summary>
        /// <returns></returns>
        private string GetSampleRegion()
        {
            // Both ends are trimmed before parsing.
            string L = this.txt_LSpecimenID.Text.Trim();
            string H = this.txt_HSpecimenID.Text.Trim();
            string prefix = "";  //真正用于查询所需的ID前缀
            IsSampleRegion = false;
            // A range needs both ends. With one box empty, HeaderLength keeps the 0 set by
            // btn_Query_Click, so BuildQueryString returns an empty string and no query runs.
            if (!string.IsNullOrEmpty(L) && !string.IsNullOrEmpty(H))
            {
                //取得两个标本号中的不含前缀数字
                int i = L.Length - 1;
                // The scan stops at the last non-digit. i ends at its index, or at -1 when every
                // character is a digit.
                for (; i >= 0; i--)
                {
                    if (!char.IsDigit(L[i]))
                    {
                        break;
                    }
                }
                string Lprefix = "";
                string Lsuffix = "";
                // The count L.Length - i is the number of trailing digits plus one, so any run of
                // 7 or more digits keeps only the last 7 as the number. The rest joins the prefix.
                // For example, "1234567890" has i = -1 and 11 > 7, giving prefix "123" and suffix
                // "4567890". "A00123" has i = 0 and 6 ≤ 7, giving prefix "A" and suffix "00123".
                if (L.Length - i > 7)
                {
                    Lprefix = L.Substring(0, L.Length - 7);
                    Lsuffix = L.Substring(L.Length - 7, 7);
                }
                else
                {
                    Lprefix = L.Substring(0, i + 1);
                    Lsuffix = L.Substring(i + 1);
                }

                // The upper end is split by the same rule as the lower end.
                i = H.Length - 1;
                for (; i >= 0; i--)
                {
                    if (!char.IsDigit(H[i]))
                    {
                        break;
                    }
                }
                string Hprefix = "";
                string Hsuffix = "";
                if (H.Length - i > 7)
                {
                    Hprefix = H.Substring(0, H.Length - 7);
                    Hsuffix = H.Substring(H.Length - 7, 7);
                }
                else
                {
                    Hprefix = H.Substring(0, i + 1);
                    Hsuffix = H.Substring(i + 1);
                }
                // A range is recognised only when both ends carry the same prefix. If the prefixes
                // differ, IsSampleRegion stays false and an empty prefix is returned.
                // BuildQueryString then returns "" and the query is skipped.
                if (Hprefix == Lprefix && Lsuffix.Length < 8 && Hsuffix.Length < 8)
                {
                    // min and max are kept for the client-side filter in selectedDataTable.
                    // Leading zeros are lost here, so "A00123" and "A123" both give 123.
                    min = int.Parse(Lsuffix);
                    max = int.Parse(Hsuffix);
                    // HeaderLength is how many characters selectedDataTable cuts off each ID
                    // before parsing the number.
                    HeaderLength = Hprefix.Length;
                    IsSampleRegion = true;
                    // With both ends all digits, the prefix is empty and nothing is returned for a
                    // LIKE clause.
                    if (Hprefix == "")
                    {
                        // A header length of -1 marks an all-digit range. NumLength is taken from
                        // the upper bound, and later only IDs no longer than that are kept. For
                        // example, with "1" to "250", NumLength is 3, so "1000" is dropped.
                        HeaderLength = -1;
                        NumLength = Hsuffix.Length;
                    }
                    else
                    {
                        // Only a non-empty prefix is returned, and BuildQueryString appends % to
                        // it for a LIKE match.
                        prefix = Hprefix;
                    }
                }
            }
            else
            {
                // Also reached when one end is empty. min and max then keep their reset values of
                // -1.
                IsSampleRegion = false;
            }
            return prefix;
        }

        /// <summary>
        /// 选出区域数据
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        private void selectedDataTable(ref DataTable dt)
        {
            // Runs on the thread that raised QueryCompleted, before the rows reach the UI.
            if (IsSampleRegion)
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    //添加排序列
                    DataColumn col = new DataColumn("Sort");
                    // The Sort and strSort types and defaults match those given to dtSource in
                    // Load, so Merge can copy them.
                    col.DataType = typeof(int);
                    col.DefaultValue = -1;
                    dt.Columns.Add(col);

                    //添加字符排序列
                    col = new DataColumn("strSort");
                    col.DataType = typeof(string);
                    col.DefaultValue = "";
                    dt.Columns.Add(col);

                    #region 选出数据
                    foreach (DataRow dr in dt.Rows)
                    {
                        // HeaderLength -1 selects the all-digit branch below. Any other value is a
                        // prefix length.
                        if (HeaderLength != -1)
                        {
                            // In prefix mode the number is whatever follows the first HeaderLength
                            // characters. Rows with more than 7 trailing characters, or with
                            // non-numeric ones, are dropped. For example, with prefix "AB",
                            // "AB0042" gets Sort 42 and "ABX42" is deleted.
                            string numStr = dr["SpecimenID"].ToString().Substring(HeaderLength);
                            int num = -1;
                            if (numStr.Length <= 7 && int.TryParse(numStr, out num))
                            {
                                dr["Sort"] = num;
                            }
                            else
                            {
                                dr.Delete();
                            }
                        }
                        else
                        {
                            //检查标本号是否符合纯数字的格式
                            if (dr["SpecimenID"].ToString().Length > NumLength)
                            {
                                dr.Delete();
                            }
                            else
                            {
                                string numStr = dr["SpecimenID"].ToString();
                                int num = -1;
                                if (int.TryParse(numStr, out num))
                                {
                                    dr["Sort"] = num;
                                }
                                else
                                {
                                    dr.Delete();
                                }
                            }
                        }
                    }
                    #endregion

                    //检查查出数据
                    string select = "Sort < " + min.ToString() + " OR Sort > " + max.ToString();
                    // Select skips rows already deleted, so only rows kept so far are tested. For
                    // example, with bounds 5 and 20, "AB0003" gets Sort 3 and is deleted, while
                    // "AB0012" is kept.
                    DataRow[] rows = dt.Select(select);
                    foreach (DataRow dr in rows)
                    {
                        dr.Delete();
                    }
                    // AcceptChanges turns the deletions into real removals, so the rows never
                    // reach dtSource through Merge.
                    dt.AcceptChanges();
                    // strSort stays empty in range mode, so the view orders these rows by number
                    // only.
                    return;
                }
            }
            else //反之，则分离字符串前缀和排序的数字
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    //添加排序列
                    DataColumn col = new DataColumn("Sort");
                    col.DataType = typeof(int);
                    col.DefaultValue = -1;
                    dt.Columns.Add(col);

                    //添加字符排序列
                    col = new DataColumn("strSort");
                    col.DataType = typeof(string);
                    col.DefaultValue = "";
                    dt.Columns.Add(col);

                    // Without a range, every row is kept and only gets its prefix and number, so
                    // the "strSort,Sort ASC" order groups IDs by prefix and then orders them
                    // numerically.
                    foreach (DataRow dr in dt.Rows)
                    {
                        string sampleID = dr["SpecimenID"].ToString();
                        int num = -1;
                        string header = "";

                        // num and header start as -1 and an empty string, and GetSortString
                        // overwrites them only when it finds a header or parses a number.
                        GetSortString(sampleID, ref num, ref header);

                        dr["Sort"] = num;
                        dr["strSort"] = header;
                    }
                }
            }
        }

        /// <summary>
        /// 返回标本号的前缀和编号
        /// </summary>
        /// <param name="SampleID"></param>
        /// <param name="num">编号</param>
        /// <param name="header">前缀</param>
        private void GetSortString(string SampleID, ref int num, ref string header)
        {
            // last is the index of the final character. An empty ID gives -1, so neither loop
            // runs.
            int last = SampleID.Length - 1;
            int i = last;
            // For IDs of 9 or more characters, the scan stops after at most 7 digits. For example,
            // "123456789" gives header "12" and num 3456789. Shorter IDs are scanned to the first
            // non-digit.
            if (last > 7)
            {
                //编号最多取末尾7位数字
                for (; i > last - 7; i--)
                {
                    if (!char.IsDigit(SampleID[i]))
                    {
                        break;
                    }
                }
            }
            else
            {
                for (; i >= 0; i--)
                {
                    if (!char.IsDigit(SampleID[i]))
                    {
                        break;
                    }
                }
            }
            // If every character is a digit, i ends at -1 and the header stays "". A trailing
            // non-digit leaves numStr empty, so the parse fails, num stays -1, and the failure is
            // only logged.
            if (i >= 0)
            {
                // The header is everything before the numeric tail.
                header = SampleID.Substring(0, i + 1);
            }
            string numStr = SampleID.Substring(i + 1);
            try
            {
                // int.Parse throws on an empty or non-numeric tail. The exception is caught and
                // logged, and num keeps the caller's -1.
                num = int.Parse(numStr);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }

        }

        /// <summary>
        /// 禁用按钮
        /// </summary>
        private void DisableButtons()
        {
            // The export and tick buttons are not disabled, so they stay usable while a batch
            // runs.
            btn_Audit.Enabled = false;
            btn_CancelAudit.Enabled = false;
            btn_Cancel.Enabled = false;
            btn_Delete.Enabled = false;
            btn_Query.Enabled = false;
            btn_Print.Enabled = false;
            // IsRunning is read by the audit-status handler, which leaves the buttons alone while
            // it is true.
            IsRunning = true;
        }

        /// <summary>
        /// 批量处理窗体启用按钮
        /// </summary>
        private void EnableButtons()
        {
            // The buttons that are always re-enabled come first. The audit-state branch below then
            // decides audit, de-audit and delete.
            btn_Cancel.Enabled = true;
            btn_Delete.Enabled = true;
            btn_Query.Enabled = true;
            btn_Print.Enabled = true;
            // Index 1 is the unaudited filter (see BuildQueryString): audit and delete are
            // allowed, and de-audit is not. Index 0 lists audited reports, so only de-audit is
            // allowed.
            if (cbo_AuditStatus.SelectedIndex == 1)
            {
                btn_Audit.Enabled = true;
                btn_CancelAudit.Enabled = false;
                btn_Delete.Enabled = true;
            }
            else
            {
                btn_CancelAudit.Enabled = true;
                btn_Audit.Enabled = false;
                btn_Delete.Enabled = false;
            }
            // Cleared last, after every button state is final.
            IsRunning = false;
        }
        #endregion

        #region 构造及初始化
        /// <summary>
        /// Holds the operation label's text as it stood after Load.
        /// </summary>
        private string org_Operation = "";

        /// <summary>
        /// 负责导入与导出批量处理索引里的标本
        /// </summary>
        IInputMangerEx IInput = new InputManagerEx();
        IPreparePrintData Iprint = new PreparePrintData();

        /// <summary>
        /// 构造函数：
        /// 初始化数据库代理等
        /// </summary>
        public BatchProcessDialog()
        {
            InitializeComponent();
            // Resource strings replace the designer captions, so the button captions that
            // OperationName is compared with are the localised ones.
            this.InitMultiLanguage();

            #region 非英文环境替换日期控件格式
            // A configured culture date format overrides the picker's short format.
            if (!string.IsNullOrEmpty(ThreadCulture.DateFormat))
            {               
            	dtp_Date.Format = DateTimePickerFormat.Custom;
                dtp_Date.CustomFormat = ThreadCulture.DateFormat;
            }
            #endregion

            // Access rules are keyed to this form's type, and ShowWindow checks them.
            Iacess = new FormAccessControl(GetType());
            // Input, auditing and administrator groups may open the window. ShowWindow checks the
            // caller's group against this list.
            Iacess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.InputGroup, true);
            Iacess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.AuditingGroup, true);
            Iacess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.AdministratorGroup, true);
            
            DataColumn col = new DataColumn();
            col.DataType = typeof(bool);
            col.ColumnName = "Checked";
            // New rows start ticked, so every report returned by a query is included in the next
            // batch unless unticked.
            col.DefaultValue = true;
            dtSource.Columns.Add(col);

            // One handler serves both plain queries and the re-queries after batch commands. It
            // tells them apart by OperationName.
            IReport.QueryCompleted += new EventHandler<QueryCompletedEventArgs>(IReport_QueryCompleted);
            // The click handler is wired to MouseClick, so results appear on a single click
            // despite the method's name.
            dgv_SampleList.MouseClick += new MouseEventHandler(dgv_SampleList_MouseDoubleClick);
            // Up and down keys are swallowed by this handler.
            dgv_SampleList.KeyDown += new KeyEventHandler(dgv_SampleList_KeyDown);
            cbo_AuditStatus.SelectedIndexChanged += new EventHandler(cbo_AuditStatus_SelectedIndexChanged);
            this.FormClosing += new FormClosingEventHandler(BatchProcessDialog_FormClosing);

            // Enter moves through the filter fields, so a user can fill them and reach the query
            // button by keyboard.
            InitEnterEvent();
        }

        /// <summary>
        /// 关闭窗体时通知主窗体刷新检验界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BatchProcessDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // On close, the inspection form in the main window is refreshed, so audit, delete or
            // print changes made here show there.
            if (this.MdiParent != null)
            {
                // Only an MDI parent of the MDIParent type is refreshed.
                MDIParent parent = this.MdiParent as MDIParent;
                if (parent != null)
                {
                    parent.UpDateInspectForm();
                }
            }
        }

        private void dgv_SampleList_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys are swallowed so keyboard moves do not change the selected row without a
            // click that loads results.
            if (e.KeyCode == Keys.Up||e.KeyCode == Keys.Down)
            	e.Handled=true;
        }

        /// <summary>
        /// Every filter field except the office box gets the Enter-as-Tab handler.
        /// </summary>
        private void InitEnterEvent()
        {
            dtp_Date.KeyDown += new KeyEventHandler(KeyDownHandle);
            cbo_AuditStatus.KeyDown += new KeyEventHandler(KeyDownHandle);
            cbo_MachineName.KeyDown += new KeyEventHandler(KeyDownHandle);
            cbo_Project.KeyDown += new KeyEventHandler(KeyDownHandle);
            txt_Inspector.KeyDown += new KeyEventHandler(KeyDownHandle);
            txt_LSpecimenID.KeyDown += new KeyEventHandler(KeyDownHandle);
            txt_HSpecimenID.KeyDown += new KeyEventHandler(KeyDownHandle);
            txt_Auditor.KeyDown += new KeyEventHandler(KeyDownHandle);
            this.cbo_Office.KeyDown += new KeyEventHandler(cbo_Office_KeyDown);
        }

        private void cbo_Office_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Only focus moves. The query does not run until the button is pressed.
                this.btn_Query.Focus();
            }
        }
        private void KeyDownHandle(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter moves to the next filter field as Tab would. The office box is last, and
                // Enter there focuses the query button instead.
                SendKeys.Send("{TAB}");
            }
        }

        #endregion

        #region 事件响应函数

        private void cbo_AuditStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This does not run while a batch is running, because EnableButtons sets the buttons
            // when the batch ends. Button states change only when the list is empty, so listed
            // rows keep the buttons of the query that produced them.
            if (!IsRunning)
            {
                // Index 0 lists audited reports, and only there can the auditor filter match
                // anything.
                if (cbo_AuditStatus.SelectedIndex == 0)
                {
                    txt_Auditor.Enabled = true;
                    if (dgv_SampleList.Rows.Count == 0)
                    {
                        btn_Audit.Enabled = false;
                        btn_Delete.Enabled = false;
                        btn_CancelAudit.Enabled = true;
                    }
                }
                else
                {
                    // Unaudited reports have no auditor, so the auditor filter is cleared and
                    // disabled rather than left to match nothing.
                    txt_Auditor.Text = "";
                    txt_Auditor.Enabled = false;
                    if (dgv_SampleList.Rows.Count == 0)
                    {
                        btn_CancelAudit.Enabled = false;
                        btn_Audit.Enabled = true;
                        btn_Delete.Enabled = true;
                    }
                }
            }

        }
        /// <summary>
        /// 鼠标单击标本报告列表时在结果列表显示其对应的结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_SampleList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The list allows only one selected row. Results are shown only when the click lands
            // on that row, not on headers or empty space.
            if (dgv_SampleList.SelectedRows.Count != 1)
            {
                return;
            }
            // HitTest maps the click point to a row index, which is -1 on headers or empty space.
            DataGridView.HitTestInfo hitInfo = dgv_SampleList.HitTest(e.X, e.Y);
            if (dgv_SampleList.SelectedRows[0].Index != hitInfo.RowIndex)
            {
                return;
            }

            //切换检验时间后整列无法正常显示问题
            //解决方案：定位一个初值 如下语句
            dgv_SampleList.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);

            dgv_Result.Rows.Clear();
            // SpecimenID and InspectTime identify the report whose results are loaded.
            string sampleID = dgv_SampleList.SelectedRows[0].Cells["SpecimenID"].Value.ToString();
            DateTime inspectTime = (DateTime)dgv_SampleList.SelectedRows[0].Cells["InspectTime"].Value;
            // Reports with no receive time have no result lookup, so the result grid is left
            // empty.
            if (dgv_SampleList.SelectedRows[0].Cells["ReceiveTime"].Value != System.DBNull.Value)
            {
                DateTime receiveTime = (DateTime)dgv_SampleList.SelectedRows[0].Cells["ReceiveTime"].Value;
                // The group number, which may be -1, is cast to AgeUnitState and passed to
                // InitResultData.
                speciesGroupID = GetRefGroupIdForBatchProcess();
                // ClassCode and DisplayTemplate are cast straight to int. Their -1 defaults give
                // them a value in rows created in this table.
                int displayTemplateCode = (int)dgv_SampleList.SelectedRows[0].Cells["DisplayTemplate"].Value;
                int classCode = (int)dgv_SampleList.SelectedRows[0].Cells["ClassCode"].Value;
                DataTable dataTable = null;
                DataTable extData = null;
                Iprepare.InitResultData(sampleID, inspectTime, receiveTime, ref displayTemplateCode, classCode, (AgeUnitState)speciesGroupID, ref dataTable, ref extData);
                if (dataTable != null)
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Each result row becomes one grid row, in the order InitResultData
                        // returned them.
                        int rowInex = dgv_Result.Rows.Add();
                        dgv_Result.Rows[rowInex].Cells["Result"].Value = row["Result"].ToString();
                        dgv_Result.Rows[rowInex].Cells["Unit"].Value = row["Unit"].ToString();
                        dgv_Result.Rows[rowInex].Cells["ProjectShortName"].Value = row["ItemShortName"];
                        dgv_Result.Rows[rowInex].Cells["Hint"].Value = row["Hint"];
                        dgv_Result.Rows[rowInex].Cells["AlarmFlag"].Value = row["AlarmFlag"];
                        // HintColor is cast straight to int, so the result table must supply an
                        // integer here.
                        int colID = (int)row["HintColor"];
                        // A hint colour of -1 means the default style. Other values are ARGB
                        // integers.
                        if (colID !=-1)
                        {
                            DataGridViewCellStyle style = new DataGridViewCellStyle();
                            // Opaque, as Windows GDI draws it: Mono draws the alpha, and 0 (no colour set) was invisible.
                            style.ForeColor = Color.FromArgb(255, Color.FromArgb(colID));
                            dgv_Result.Rows[rowInex].Cells["Result"].Style = style;
                        }
                    }
                }
            }
        } 
        #endregion

        #region 获得refGroupID
        /// <summary>
        /// The row's own reference group wins. Otherwise the first group returned for the species
        /// and instrument model is used. -1 means no group could be resolved.
        /// </summary>
        private int GetRefGroupIdForBatchProcess()
        {
            DataTable dt = new DataTable();

            // All three values come from the single selected row.
            string Species = dgv_SampleList.SelectedRows[0].Cells["Species"].Value.ToString();
            string InstruModel = dgv_SampleList.SelectedRows[0].Cells["InstrumentModel"].Value.ToString();
            string RefGroupID = dgv_SampleList.SelectedRows[0].Cells["RefGroupID"].Value.ToString();

            //获取该仪器默认(仪器通道组)参考值组编号 
            int index;
            int downX;
            RefGroupSetForDataAccess refDataAccess = new RefGroupSetForDataAccess();
            // index and downX come back as out values, and only their -1 state is tested here.
            dt = refDataAccess.QueryRefGroupForInitComboBox(Species, InstruModel, out index, out downX);
            // Either index being -1 means no group set exists for this species and model, so no
            // group is used even if the row has one.
            if (-1 == index || -1 == downX)
            {
                return -1;
            }
            if (!string.IsNullOrEmpty(RefGroupID))
            {
                // The column is typed int, so its text parses back to the same number.
                return int.Parse(RefGroupID);
            }
            else
            {
                // The first GroupID returned is the fallback when the row has none.
                return int.Parse(dt.Rows[0]["GroupID"].ToString());
            }
        }
        #endregion

        /// <summary>
        /// Shows the form modelessly only when the given user group may open it. Otherwise a
        /// message appears and DialogResult becomes Cancel.
        /// </summary>
        public void ShowWindow(UserGroup userGroup)
        {
            if (!Iacess.Verify(FormAccessControl.Operation.ShowWindow, userGroup))
            {
                MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Without enough rights, the form is marked cancelled instead of shown. A late
                // query completion is then ignored because DialogResult is no longer None.
                DialogResult = DialogResult.Cancel;
                return;
            }
            base.Show();
        }

        private void BatchProcessDialog_Load(object sender, EventArgs e)
        {
            // InitComboBox sets the audit-status index to 1, which raises the handler wired in the
            // constructor. With an empty list, that enables audit and delete, disables de-audit,
            // and clears and disables the auditor box.
            InitComboBox();
            // The layout built in InitDataTable is added after the Checked column from the
            // constructor, so Checked stays first. InitSampleListColumns makes column 0 the only
            // editable column.
            InitDataTable(ref dtSource);
            // Column types and defaults match those in selectedDataTable, so Merge copies the
            // values without a type mismatch.
            DataColumn col = new DataColumn("Sort");
            col.DataType = typeof(int);
            col.DefaultValue = -1;
            dtSource.Columns.Add(col);

            //添加字符排序列
            col = new DataColumn("strSort");
            col.DataType = typeof(string);
            col.DefaultValue = "";
            dtSource.Columns.Add(col);

            DataView view = dtSource.DefaultView;
            // The default view sorts by prefix and then number, so the grid order matches the
            // order used for print and export.
            view.Sort = "strSort,Sort ASC";

            InitSampleListColumns();
            // Binding happens after all columns exist. A DataTable binds through its default view,
            // so the grid shows the sorted order.
            dgv_SampleList.DataSource = dtSource;
            // Captured after binding, once all localised texts are set.
            org_Operation = lbl_Opt.Text;
        }

        private void InitComboBox()
        {
            string all = ResourceManager.GetString("Global.All");
            this.cbo_Project.Items.Clear();
            string header = ResourceManager.GetString("InspectForm.SampleList.ComboxMachineInfo.Text");
            // Project entries come from a newline-separated resource. Index 0 applies no class
            // filter in BuildQueryString.
            string[] items = header.Split('\n');
            this.cbo_Project.Items.AddRange(items);
            this.cbo_Project.SelectedIndex = 0;

            this.cbo_AuditStatus.Items.Clear();
            header = ResourceManager.GetString("BatchProcess.ComboBox.AuditStatus.Text");
            items = header.Split('\n');
            // The audit-status entries also come from a newline-separated resource. The code
            // relies only on index 0 meaning audited and index 1 unaudited.
            this.cbo_AuditStatus.Items.AddRange(items);
            // The window opens on unaudited reports.
            this.cbo_AuditStatus.SelectedIndex = 1;

            cbo_Office.Items.Clear();
            // The "All" entry is always index 0, whether or not the office list loads.
            cbo_Office.Items.Add(all);
            LabInfoSystem.FunctionLayer.LogManager.ISqlOperation SqlOperation = 
                new LabInfoSystem.FunctionLayer.LogManager.CSqlOperation("tblOffice");
            try
            {
                // Only OfficeName is requested, with an empty condition string.
                DataTable tempdt = SqlOperation.Query(new string[1] { "OfficeName" }, "");
                if (tempdt != null)
                {
                    foreach (DataRow dr in tempdt.Rows)
                    {
                        cbo_Office.Items.Add(dr["OfficeName"]);
                    }
                }
            }
            catch (Exception e)
            {
                // If offices cannot be loaded, only "All" remains, which applies no office filter.
                SqlOperation = null;
            }
            cbo_Office.SelectedIndex = 0;


            cbo_MachineName.Items.Clear();
            // The instrument box follows the same pattern: "All" first, then each configured
            // instrument.
            cbo_MachineName.Items.Add(all);
            try
            {
                IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.EquipmentCombineDataManager);
                DataTable tempdt = manager.SynQuery(null);
                if (tempdt != null && tempdt.Rows.Count > 0)
                {
                    foreach (DataRow dr in tempdt.Rows)
                    {
                        cbo_MachineName.Items.Add(dr["Instrument"]);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged, and the box keeps only "All".
                ExceptionLog.WriteToLogFile(ex);
            }
            cbo_MachineName.SelectedIndex = 0;

            try
            {
                // Both boxes are refilled from the user table on each load.
                txt_Auditor.Items.Clear();
                txt_Inspector.Items.Clear();
                ISqlOperation ISqlOper =
                    new LabInfoSystem.FunctionLayer.LogManager.CSqlOperation("tblUsers");
                string[] colsName = { "UserID", "UserName", "UserGroup" };
                DataTable tempdt = ISqlOper.Query(colsName, "");
                if (tempdt != null)
                {
                    foreach (DataRow dr in tempdt.Rows)
                    {
                        // The stored group is a bit set, so one user may belong to several groups.
                        UserGroup ug = (UserGroup)dr["UserGroup"];
                        // The auditor list holds users in the auditing or administrator group. The
                        // inspector list holds input or administrator users. One user may appear
                        // in both.
                        if ((ug & UserGroup.AuditingGroup) == UserGroup.AuditingGroup
                            || (ug & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup)
                        {
                            txt_Auditor.Items.Add(dr["UserName"]);
                        }

                        if ((ug & UserGroup.InputGroup) == UserGroup.InputGroup
                            || (ug & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup)
                        {
                            txt_Inspector.Items.Add(dr["UserName"]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        private void btn_CheckAll_Click(object sender, EventArgs e)
        {
            // Pending edits, such as a checkbox still being edited, are committed before every row
            // is ticked or unticked.
            dtSource.AcceptChanges();
            foreach (DataRow row in dtSource.Rows)
            {
                // Every row, including rows outside the visible range, is ticked.
                row["Checked"] = true;
            }
            // Only the Checked column is redrawn, because only its values changed.
            dgv_SampleList.InvalidateColumn(dgv_SampleList.Columns["Checked"].Index);
        }

        private void btn_CancelCheck_Click(object sender, EventArgs e)
        {
            dtSource.AcceptChanges();
            foreach (DataRow row in dtSource.Rows)
            {
                // Unticking every row leaves the batch commands with no rows, so they return at
                // once.
                row["Checked"] = false;
            }
            dgv_SampleList.InvalidateColumn(dgv_SampleList.Columns["Checked"].Index);
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            // Closing raises FormClosing, which refreshes the main window's inspection form.
            this.Close();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>   
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BatchProcessDialog));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.lbl_Date = new System.Windows.Forms.Label();
            this.dtp_Date = new System.Windows.Forms.DateTimePicker();
            this.lbl_Project = new System.Windows.Forms.Label();
            this.cbo_Project = new System.Windows.Forms.ComboBox();
            this.grpb_CMD = new System.Windows.Forms.GroupBox();
            this.btn_Export = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Print = new System.Windows.Forms.Button();
            this.btn_CancelAudit = new System.Windows.Forms.Button();
            this.btn_Delete = new System.Windows.Forms.Button();
            this.btn_Audit = new System.Windows.Forms.Button();
            this.btn_Query = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabLyt_BatchProcess = new System.Windows.Forms.TableLayoutPanel();
            this.cbo_Office = new System.Windows.Forms.ComboBox();
            this.cbo_MachineName = new System.Windows.Forms.ComboBox();
            this.lbl_Auditor = new System.Windows.Forms.Label();
            this.cbo_AuditStatus = new System.Windows.Forms.ComboBox();
            this.lbl_Office = new System.Windows.Forms.Label();
            this.lbl_SpecimenID = new System.Windows.Forms.Label();
            this.txt_Inspector = new Quavito.Controls.XhComboBox();
            this.lbl_AuditStatus = new System.Windows.Forms.Label();
            this.txt_LSpecimenID = new System.Windows.Forms.TextBox();
            this.lbl_Inspector = new System.Windows.Forms.Label();
            this.lbl_TO = new System.Windows.Forms.Label();
            this.txt_HSpecimenID = new System.Windows.Forms.TextBox();
            this.lbl_Machine = new System.Windows.Forms.Label();
            this.txt_Auditor = new Quavito.Controls.XhComboBox();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.dgv_SampleList = new System.Windows.Forms.DataGridView();
            this.Checked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SpecimenID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pInspectTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InspectTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatientName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatientGender = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatientAge = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AgeUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PatientID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsAudited = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Inspector = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Instrument = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Auditor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ResultNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsPrinted = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.PatientType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSended = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ReceiveTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HaveSpecimenInfo = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.HasSelectResult = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ClassCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DisplayTemplate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PrintTemplate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.strSort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpb_Check = new System.Windows.Forms.GroupBox();
            this.lbl_RealNumR = new System.Windows.Forms.Label();
            this.lbl_RealNum = new System.Windows.Forms.Label();
            this.lbl_NumR = new System.Windows.Forms.Label();
            this.lbl_Num = new System.Windows.Forms.Label();
            this.lbl_Opt = new System.Windows.Forms.Label();
            this.btn_CancelCheck = new System.Windows.Forms.Button();
            this.btn_CheckAll = new System.Windows.Forms.Button();
            this.dgv_Result = new System.Windows.Forms.DataGridView();
            this.ProjectShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Hint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AlarmFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpb_CMD.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabLyt_BatchProcess.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_SampleList)).BeginInit();
            this.grpb_Check.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Result)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_Date
            // 
            this.lbl_Date.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Date.AutoSize = true;
            this.lbl_Date.Location = new System.Drawing.Point(26, 12);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(55, 13);
            this.lbl_Date.TabIndex = 0;
            this.lbl_Date.Text = "检验日期";
            // 
            // dtp_Date
            // 
            this.dtp_Date.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tabLyt_BatchProcess.SetColumnSpan(this.dtp_Date, 3);
            this.dtp_Date.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtp_Date.Location = new System.Drawing.Point(87, 8);
            this.dtp_Date.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtp_Date.Name = "dtp_Date";
            this.dtp_Date.Size = new System.Drawing.Size(135, 20);
            this.dtp_Date.TabIndex = 0;
            // 
            // lbl_Project
            // 
            this.lbl_Project.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Project.AutoSize = true;
            this.lbl_Project.Location = new System.Drawing.Point(377, 12);
            this.lbl_Project.Name = "lbl_Project";
            this.lbl_Project.Size = new System.Drawing.Size(67, 13);
            this.lbl_Project.TabIndex = 2;
            this.lbl_Project.Text = "大项目类别";
            // 
            // cbo_Project
            // 
            this.cbo_Project.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbo_Project.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Project.FormattingEnabled = true;
            this.cbo_Project.Location = new System.Drawing.Point(450, 8);
            this.cbo_Project.Name = "cbo_Project";
            this.cbo_Project.Size = new System.Drawing.Size(121, 21);
            this.cbo_Project.TabIndex = 1;
            // 
            // grpb_CMD
            // 
            this.grpb_CMD.Controls.Add(this.btn_Export);
            this.grpb_CMD.Controls.Add(this.btn_Cancel);
            this.grpb_CMD.Controls.Add(this.btn_Print);
            this.grpb_CMD.Controls.Add(this.btn_CancelAudit);
            this.grpb_CMD.Controls.Add(this.btn_Delete);
            this.grpb_CMD.Controls.Add(this.btn_Audit);
            this.grpb_CMD.Controls.Add(this.btn_Query);
            this.grpb_CMD.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpb_CMD.Location = new System.Drawing.Point(0, 685);
            this.grpb_CMD.Name = "grpb_CMD";
            this.grpb_CMD.Size = new System.Drawing.Size(1016, 53);
            this.grpb_CMD.TabIndex = 6;
            this.grpb_CMD.TabStop = false;
            // 
            // btn_Export
            // 
            this.btn_Export.Image = ((System.Drawing.Image)(resources.GetObject("btn_Export.Image")));
            this.btn_Export.Location = new System.Drawing.Point(523, 11);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(94, 36);
            this.btn_Export.TabIndex = 15;
            this.btn_Export.Text = "批量导出";
            this.btn_Export.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Export.UseVisualStyleBackColor = true;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
            this.btn_Cancel.Location = new System.Drawing.Point(625, 11);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(85, 36);
            this.btn_Cancel.TabIndex = 14;
            this.btn_Cancel.Text = "退出";
            this.btn_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Print
            // 
            this.btn_Print.Image = ((System.Drawing.Image)(resources.GetObject("btn_Print.Image")));
            this.btn_Print.Location = new System.Drawing.Point(421, 12);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(94, 36);
            this.btn_Print.TabIndex = 13;
            this.btn_Print.Text = "批量打印";
            this.btn_Print.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // btn_CancelAudit
            // 
            this.btn_CancelAudit.Image = ((System.Drawing.Image)(resources.GetObject("btn_CancelAudit.Image")));
            this.btn_CancelAudit.Location = new System.Drawing.Point(208, 13);
            this.btn_CancelAudit.Name = "btn_CancelAudit";
            this.btn_CancelAudit.Size = new System.Drawing.Size(103, 36);
            this.btn_CancelAudit.TabIndex = 11;
            this.btn_CancelAudit.Text = "批量反审核";
            this.btn_CancelAudit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_CancelAudit.UseVisualStyleBackColor = true;
            this.btn_CancelAudit.Click += new System.EventHandler(this.btn_CancelAudit_Click);
            // 
            // btn_Delete
            // 
            this.btn_Delete.Image = ((System.Drawing.Image)(resources.GetObject("btn_Delete.Image")));
            this.btn_Delete.Location = new System.Drawing.Point(319, 12);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(94, 36);
            this.btn_Delete.TabIndex = 12;
            this.btn_Delete.Text = "批量删除";
            this.btn_Delete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Delete.UseVisualStyleBackColor = true;
            this.btn_Delete.Click += new System.EventHandler(this.btn_Delete_Click);
            // 
            // btn_Audit
            // 
            this.btn_Audit.Image = ((System.Drawing.Image)(resources.GetObject("btn_Audit.Image")));
            this.btn_Audit.Location = new System.Drawing.Point(106, 12);
            this.btn_Audit.Name = "btn_Audit";
            this.btn_Audit.Size = new System.Drawing.Size(94, 36);
            this.btn_Audit.TabIndex = 10;
            this.btn_Audit.Text = "批量审核";
            this.btn_Audit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Audit.UseVisualStyleBackColor = true;
            this.btn_Audit.Click += new System.EventHandler(this.btn_Audit_Click);
            // 
            // btn_Query
            // 
            this.btn_Query.Image = ((System.Drawing.Image)(resources.GetObject("btn_Query.Image")));
            this.btn_Query.Location = new System.Drawing.Point(13, 12);
            this.btn_Query.Name = "btn_Query";
            this.btn_Query.Size = new System.Drawing.Size(85, 36);
            this.btn_Query.TabIndex = 9;
            this.btn_Query.Text = "查询";
            this.btn_Query.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Query.UseVisualStyleBackColor = true;
            this.btn_Query.Click += new System.EventHandler(this.btn_Query_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.tabLyt_BatchProcess);
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(1016, 685);
            this.splitContainer1.SplitterDistance = 74;
            this.splitContainer1.TabIndex = 5;
            this.splitContainer1.TabStop = false;
            // 
            // tabLyt_BatchProcess
            // 
            this.tabLyt_BatchProcess.ColumnCount = 10;
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 109F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 129F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 143F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tabLyt_BatchProcess.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tabLyt_BatchProcess.Controls.Add(this.cbo_Office, 9, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_Date, 0, 0);
            this.tabLyt_BatchProcess.Controls.Add(this.cbo_MachineName, 5, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_Auditor, 6, 0);
            this.tabLyt_BatchProcess.Controls.Add(this.cbo_AuditStatus, 9, 0);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_Office, 8, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_SpecimenID, 0, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.txt_Inspector, 7, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_AuditStatus, 8, 0);
            this.tabLyt_BatchProcess.Controls.Add(this.txt_LSpecimenID, 1, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_Inspector, 6, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_TO, 2, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.dtp_Date, 1, 0);
            this.tabLyt_BatchProcess.Controls.Add(this.txt_HSpecimenID, 3, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_Project, 4, 0);
            this.tabLyt_BatchProcess.Controls.Add(this.cbo_Project, 5, 0);
            this.tabLyt_BatchProcess.Controls.Add(this.lbl_Machine, 4, 1);
            this.tabLyt_BatchProcess.Controls.Add(this.txt_Auditor, 7, 0);
            this.tabLyt_BatchProcess.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLyt_BatchProcess.Location = new System.Drawing.Point(0, 0);
            this.tabLyt_BatchProcess.Name = "tabLyt_BatchProcess";
            this.tabLyt_BatchProcess.RowCount = 2;
            this.tabLyt_BatchProcess.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tabLyt_BatchProcess.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tabLyt_BatchProcess.Size = new System.Drawing.Size(1016, 74);
            this.tabLyt_BatchProcess.TabIndex = 0;
            // 
            // cbo_Office
            // 
            this.cbo_Office.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbo_Office.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Office.FormattingEnabled = true;
            this.cbo_Office.Location = new System.Drawing.Point(856, 45);
            this.cbo_Office.Name = "cbo_Office";
            this.cbo_Office.Size = new System.Drawing.Size(121, 21);
            this.cbo_Office.TabIndex = 8;
            // 
            // cbo_MachineName
            // 
            this.cbo_MachineName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbo_MachineName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_MachineName.FormattingEnabled = true;
            this.cbo_MachineName.Location = new System.Drawing.Point(450, 45);
            this.cbo_MachineName.Name = "cbo_MachineName";
            this.cbo_MachineName.Size = new System.Drawing.Size(121, 21);
            this.cbo_MachineName.TabIndex = 6;
            // 
            // lbl_Auditor
            // 
            this.lbl_Auditor.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Auditor.AutoSize = true;
            this.lbl_Auditor.Location = new System.Drawing.Point(619, 12);
            this.lbl_Auditor.Name = "lbl_Auditor";
            this.lbl_Auditor.Size = new System.Drawing.Size(43, 13);
            this.lbl_Auditor.TabIndex = 12;
            this.lbl_Auditor.Text = "审核者";
            // 
            // cbo_AuditStatus
            // 
            this.cbo_AuditStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cbo_AuditStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_AuditStatus.FormattingEnabled = true;
            this.cbo_AuditStatus.Location = new System.Drawing.Point(856, 8);
            this.cbo_AuditStatus.Name = "cbo_AuditStatus";
            this.cbo_AuditStatus.Size = new System.Drawing.Size(121, 21);
            this.cbo_AuditStatus.TabIndex = 3;
            // 
            // lbl_Office
            // 
            this.lbl_Office.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Office.AutoSize = true;
            this.lbl_Office.Location = new System.Drawing.Point(819, 49);
            this.lbl_Office.Name = "lbl_Office";
            this.lbl_Office.Size = new System.Drawing.Size(31, 13);
            this.lbl_Office.TabIndex = 15;
            this.lbl_Office.Text = "科室";
            // 
            // lbl_SpecimenID
            // 
            this.lbl_SpecimenID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_SpecimenID.AutoSize = true;
            this.lbl_SpecimenID.Location = new System.Drawing.Point(38, 49);
            this.lbl_SpecimenID.Name = "lbl_SpecimenID";
            this.lbl_SpecimenID.Size = new System.Drawing.Size(43, 13);
            this.lbl_SpecimenID.TabIndex = 8;
            this.lbl_SpecimenID.Text = "标本号";
            // 
            // txt_Inspector
            // 
            this.txt_Inspector.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_Inspector.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txt_Inspector.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txt_Inspector.Location = new System.Drawing.Point(668, 45);
            this.txt_Inspector.MaxLength = 20;
            this.txt_Inspector.Name = "txt_Inspector";
            this.txt_Inspector.Size = new System.Drawing.Size(100, 21);
            this.txt_Inspector.TabIndex = 7;
            // 
            // lbl_AuditStatus
            // 
            this.lbl_AuditStatus.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_AuditStatus.AutoSize = true;
            this.lbl_AuditStatus.Location = new System.Drawing.Point(807, 5);
            this.lbl_AuditStatus.Name = "lbl_AuditStatus";
            this.lbl_AuditStatus.Size = new System.Drawing.Size(43, 26);
            this.lbl_AuditStatus.TabIndex = 6;
            this.lbl_AuditStatus.Text = "审核状态";
            // 
            // txt_LSpecimenID
            // 
            this.txt_LSpecimenID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_LSpecimenID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_LSpecimenID.Location = new System.Drawing.Point(87, 45);
            this.txt_LSpecimenID.MaxLength = 20;
            this.txt_LSpecimenID.Name = "txt_LSpecimenID";
            this.txt_LSpecimenID.Size = new System.Drawing.Size(96, 20);
            this.txt_LSpecimenID.TabIndex = 4;
            // 
            // lbl_Inspector
            // 
            this.lbl_Inspector.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Inspector.AutoSize = true;
            this.lbl_Inspector.Location = new System.Drawing.Point(619, 49);
            this.lbl_Inspector.Name = "lbl_Inspector";
            this.lbl_Inspector.Size = new System.Drawing.Size(43, 13);
            this.lbl_Inspector.TabIndex = 2;
            this.lbl_Inspector.Text = "检验者";
            // 
            // lbl_TO
            // 
            this.lbl_TO.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbl_TO.AutoSize = true;
            this.lbl_TO.Location = new System.Drawing.Point(196, 49);
            this.lbl_TO.Name = "lbl_TO";
            this.lbl_TO.Size = new System.Drawing.Size(13, 13);
            this.lbl_TO.TabIndex = 10;
            this.lbl_TO.Text = "--";
            // 
            // txt_HSpecimenID
            // 
            this.txt_HSpecimenID.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_HSpecimenID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_HSpecimenID.Location = new System.Drawing.Point(220, 45);
            this.txt_HSpecimenID.MaxLength = 20;
            this.txt_HSpecimenID.Name = "txt_HSpecimenID";
            this.txt_HSpecimenID.Size = new System.Drawing.Size(95, 20);
            this.txt_HSpecimenID.TabIndex = 5;
            // 
            // lbl_Machine
            // 
            this.lbl_Machine.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Machine.AutoSize = true;
            this.lbl_Machine.Location = new System.Drawing.Point(389, 49);
            this.lbl_Machine.Name = "lbl_Machine";
            this.lbl_Machine.Size = new System.Drawing.Size(55, 13);
            this.lbl_Machine.TabIndex = 4;
            this.lbl_Machine.Text = "仪器名称";
            // 
            // txt_Auditor
            // 
            this.txt_Auditor.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txt_Auditor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.txt_Auditor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txt_Auditor.Location = new System.Drawing.Point(668, 8);
            this.txt_Auditor.MaxLength = 20;
            this.txt_Auditor.Name = "txt_Auditor";
            this.txt_Auditor.Size = new System.Drawing.Size(100, 21);
            this.txt_Auditor.TabIndex = 2;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.IsSplitterFixed = true;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.dgv_SampleList);
            this.splitContainer2.Panel1.Controls.Add(this.grpb_Check);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.dgv_Result);
            this.splitContainer2.Size = new System.Drawing.Size(1016, 607);
            this.splitContainer2.SplitterDistance = 749;
            this.splitContainer2.TabIndex = 0;
            // 
            // dgv_SampleList
            // 
            this.dgv_SampleList.AllowUserToAddRows = false;
            this.dgv_SampleList.AllowUserToDeleteRows = false;
            this.dgv_SampleList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells;
            this.dgv_SampleList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_SampleList.ColumnHeadersHeight = 25;
            this.dgv_SampleList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_SampleList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Checked,
            this.SpecimenID,
            this.pInspectTime,
            this.InspectTime,
            this.PatientName,
            this.PatientGender,
            this.PatientAge,
            this.AgeUnit,
            this.PatientID,
            this.IsAudited,
            this.Inspector,
            this.Instrument,
            this.Auditor,
            this.ResultNum,
            this.IsPrinted,
            this.PatientType,
            this.IsSended,
            this.ReceiveTime,
            this.HaveSpecimenInfo,
            this.HasSelectResult,
            this.ClassCode,
            this.DisplayTemplate,
            this.PrintTemplate,
            this.Sort,
            this.strSort});
            this.dgv_SampleList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_SampleList.Location = new System.Drawing.Point(0, 0);
            this.dgv_SampleList.MultiSelect = false;
            this.dgv_SampleList.Name = "dgv_SampleList";
            this.dgv_SampleList.RowHeadersWidth = 4;
            this.dgv_SampleList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_SampleList.RowTemplate.Height = 23;
            this.dgv_SampleList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_SampleList.Size = new System.Drawing.Size(749, 559);
            this.dgv_SampleList.TabIndex = 1;
            this.dgv_SampleList.TabStop = false;
            // 
            // Checked
            // 
            this.Checked.HeaderText = "选中";
            this.Checked.Name = "Checked";
            this.Checked.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Checked.Width = 37;
            // 
            // SpecimenID
            // 
            this.SpecimenID.HeaderText = "标本号";
            this.SpecimenID.Name = "SpecimenID";
            this.SpecimenID.Width = 68;
            // 
            // pInspectTime
            // 
            dataGridViewCellStyle1.Format = "t";
            dataGridViewCellStyle1.NullValue = null;
            this.pInspectTime.DefaultCellStyle = dataGridViewCellStyle1;
            this.pInspectTime.HeaderText = "检验时间";
            this.pInspectTime.Name = "pInspectTime";
            this.pInspectTime.Width = 80;
            // 
            // InspectTime
            // 
            this.InspectTime.HeaderText = "检验日期";
            this.InspectTime.Name = "InspectTime";
            this.InspectTime.Width = 80;
            // 
            // PatientName
            // 
            this.PatientName.HeaderText = "姓名";
            this.PatientName.Name = "PatientName";
            this.PatientName.Width = 56;
            // 
            // PatientGender
            // 
            this.PatientGender.HeaderText = "性别";
            this.PatientGender.Name = "PatientGender";
            this.PatientGender.Width = 56;
            // 
            // PatientAge
            // 
            dataGridViewCellStyle2.Format = "G4";
            dataGridViewCellStyle2.NullValue = null;
            this.PatientAge.DefaultCellStyle = dataGridViewCellStyle2;
            this.PatientAge.HeaderText = "年龄";
            this.PatientAge.Name = "PatientAge";
            this.PatientAge.Width = 56;
            // 
            // AgeUnit
            // 
            this.AgeUnit.HeaderText = "年龄单位";
            this.AgeUnit.Name = "AgeUnit";
            this.AgeUnit.Width = 80;
            // 
            // PatientID
            // 
            this.PatientID.HeaderText = "病历号";
            this.PatientID.Name = "PatientID";
            this.PatientID.Width = 68;
            // 
            // IsAudited
            // 
            this.IsAudited.HeaderText = "审核";
            this.IsAudited.Name = "IsAudited";
            this.IsAudited.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsAudited.Width = 37;
            // 
            // Inspector
            // 
            this.Inspector.HeaderText = "检验者";
            this.Inspector.Name = "Inspector";
            this.Inspector.Width = 68;
            // 
            // Instrument
            // 
            this.Instrument.HeaderText = "仪器名称";
            this.Instrument.Name = "Instrument";
            this.Instrument.Width = 80;
            // 
            // Auditor
            // 
            this.Auditor.HeaderText = "审核者";
            this.Auditor.Name = "Auditor";
            this.Auditor.Width = 68;
            // 
            // ResultNum
            // 
            this.ResultNum.HeaderText = "结果数目";
            this.ResultNum.Name = "ResultNum";
            this.ResultNum.Width = 80;
            // 
            // IsPrinted
            // 
            this.IsPrinted.HeaderText = "打印";
            this.IsPrinted.Name = "IsPrinted";
            this.IsPrinted.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsPrinted.Width = 37;
            // 
            // PatientType
            // 
            this.PatientType.HeaderText = "患者类型";
            this.PatientType.Name = "PatientType";
            this.PatientType.Visible = false;
            this.PatientType.Width = 80;
            // 
            // IsSended
            // 
            this.IsSended.HeaderText = "发送";
            this.IsSended.Name = "IsSended";
            this.IsSended.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsSended.Visible = false;
            this.IsSended.Width = 37;
            // 
            // ReceiveTime
            // 
            this.ReceiveTime.HeaderText = "接收时间";
            this.ReceiveTime.Name = "ReceiveTime";
            this.ReceiveTime.Visible = false;
            this.ReceiveTime.Width = 80;
            // 
            // HaveSpecimenInfo
            // 
            this.HaveSpecimenInfo.HeaderText = "基本信息";
            this.HaveSpecimenInfo.Name = "HaveSpecimenInfo";
            this.HaveSpecimenInfo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.HaveSpecimenInfo.Visible = false;
            this.HaveSpecimenInfo.Width = 61;
            // 
            // HasSelectResult
            // 
            this.HasSelectResult.HeaderText = "选择信息";
            this.HasSelectResult.Name = "HasSelectResult";
            this.HasSelectResult.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.HasSelectResult.Visible = false;
            this.HasSelectResult.Width = 61;
            // 
            // ClassCode
            // 
            this.ClassCode.HeaderText = "项目代码";
            this.ClassCode.Name = "ClassCode";
            this.ClassCode.Visible = false;
            this.ClassCode.Width = 80;
            // 
            // DisplayTemplate
            // 
            this.DisplayTemplate.HeaderText = "显示模版";
            this.DisplayTemplate.Name = "DisplayTemplate";
            this.DisplayTemplate.Visible = false;
            this.DisplayTemplate.Width = 80;
            // 
            // PrintTemplate
            // 
            this.PrintTemplate.HeaderText = "打印模版";
            this.PrintTemplate.Name = "PrintTemplate";
            this.PrintTemplate.Visible = false;
            this.PrintTemplate.Width = 80;
            // 
            // Sort
            // 
            this.Sort.HeaderText = "排序";
            this.Sort.Name = "Sort";
            this.Sort.Visible = false;
            this.Sort.Width = 56;
            // 
            // strSort
            // 
            this.strSort.HeaderText = "字符排序";
            this.strSort.Name = "strSort";
            this.strSort.Visible = false;
            this.strSort.Width = 80;
            // 
            // grpb_Check
            // 
            this.grpb_Check.Controls.Add(this.lbl_RealNumR);
            this.grpb_Check.Controls.Add(this.lbl_RealNum);
            this.grpb_Check.Controls.Add(this.lbl_NumR);
            this.grpb_Check.Controls.Add(this.lbl_Num);
            this.grpb_Check.Controls.Add(this.lbl_Opt);
            this.grpb_Check.Controls.Add(this.btn_CancelCheck);
            this.grpb_Check.Controls.Add(this.btn_CheckAll);
            this.grpb_Check.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpb_Check.Location = new System.Drawing.Point(0, 559);
            this.grpb_Check.Name = "grpb_Check";
            this.grpb_Check.Size = new System.Drawing.Size(749, 48);
            this.grpb_Check.TabIndex = 0;
            this.grpb_Check.TabStop = false;
            // 
            // lbl_RealNumR
            // 
            this.lbl_RealNumR.AutoSize = true;
            this.lbl_RealNumR.Location = new System.Drawing.Point(702, 21);
            this.lbl_RealNumR.Name = "lbl_RealNumR";
            this.lbl_RealNumR.Size = new System.Drawing.Size(13, 13);
            this.lbl_RealNumR.TabIndex = 6;
            this.lbl_RealNumR.Text = "0";
            // 
            // lbl_RealNum
            // 
            this.lbl_RealNum.Location = new System.Drawing.Point(513, 21);
            this.lbl_RealNum.Name = "lbl_RealNum";
            this.lbl_RealNum.Size = new System.Drawing.Size(177, 12);
            this.lbl_RealNum.TabIndex = 5;
            this.lbl_RealNum.Text = "受影响记录数：";
            this.lbl_RealNum.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_NumR
            // 
            this.lbl_NumR.AutoSize = true;
            this.lbl_NumR.Location = new System.Drawing.Point(470, 21);
            this.lbl_NumR.Name = "lbl_NumR";
            this.lbl_NumR.Size = new System.Drawing.Size(13, 13);
            this.lbl_NumR.TabIndex = 4;
            this.lbl_NumR.Text = "0";
            // 
            // lbl_Num
            // 
            this.lbl_Num.Location = new System.Drawing.Point(313, 21);
            this.lbl_Num.Name = "lbl_Num";
            this.lbl_Num.Size = new System.Drawing.Size(151, 12);
            this.lbl_Num.TabIndex = 3;
            this.lbl_Num.Text = "符合条件记录数：";
            this.lbl_Num.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_Opt
            // 
            this.lbl_Opt.Location = new System.Drawing.Point(183, 21);
            this.lbl_Opt.Name = "lbl_Opt";
            this.lbl_Opt.Size = new System.Drawing.Size(114, 12);
            this.lbl_Opt.TabIndex = 2;
            this.lbl_Opt.Text = "操作名称：";
            this.lbl_Opt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btn_CancelCheck
            // 
            this.btn_CancelCheck.Location = new System.Drawing.Point(102, 12);
            this.btn_CancelCheck.Name = "btn_CancelCheck";
            this.btn_CancelCheck.Size = new System.Drawing.Size(75, 30);
            this.btn_CancelCheck.TabIndex = 1;
            this.btn_CancelCheck.Text = "取消选择";
            this.btn_CancelCheck.UseVisualStyleBackColor = true;
            this.btn_CancelCheck.Click += new System.EventHandler(this.btn_CancelCheck_Click);
            // 
            // btn_CheckAll
            // 
            this.btn_CheckAll.Location = new System.Drawing.Point(9, 12);
            this.btn_CheckAll.Name = "btn_CheckAll";
            this.btn_CheckAll.Size = new System.Drawing.Size(75, 30);
            this.btn_CheckAll.TabIndex = 0;
            this.btn_CheckAll.Text = "全部选择";
            this.btn_CheckAll.UseVisualStyleBackColor = true;
            this.btn_CheckAll.Click += new System.EventHandler(this.btn_CheckAll_Click);
            // 
            // dgv_Result
            // 
            this.dgv_Result.AllowUserToAddRows = false;
            this.dgv_Result.AllowUserToDeleteRows = false;
            this.dgv_Result.AllowUserToResizeRows = false;
            this.dgv_Result.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_Result.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_Result.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_Result.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ProjectShortName,
            this.Result,
            this.Unit,
            this.Hint,
            this.AlarmFlag});
            this.dgv_Result.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_Result.Location = new System.Drawing.Point(0, 0);
            this.dgv_Result.Name = "dgv_Result";
            this.dgv_Result.ReadOnly = true;
            this.dgv_Result.RowHeadersVisible = false;
            this.dgv_Result.RowTemplate.Height = 23;
            this.dgv_Result.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Result.Size = new System.Drawing.Size(263, 607);
            this.dgv_Result.TabIndex = 0;
            this.dgv_Result.TabStop = false;
            // 
            // ProjectShortName
            // 
            this.ProjectShortName.HeaderText = "项目简称";
            this.ProjectShortName.Name = "ProjectShortName";
            this.ProjectShortName.ReadOnly = true;
            this.ProjectShortName.Width = 80;
            // 
            // Result
            // 
            this.Result.HeaderText = "检验结果";
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            this.Result.Width = 80;
            // 
            // Unit
            // 
            this.Unit.HeaderText = "单位";
            this.Unit.Name = "Unit";
            this.Unit.ReadOnly = true;
            this.Unit.Width = 56;
            // 
            // Hint
            // 
            this.Hint.HeaderText = "提示";
            this.Hint.Name = "Hint";
            this.Hint.ReadOnly = true;
            this.Hint.Width = 56;
            // 
            // AlarmFlag
            // 
            this.AlarmFlag.HeaderText = "报警";
            this.AlarmFlag.Name = "AlarmFlag";
            this.AlarmFlag.ReadOnly = true;
            this.AlarmFlag.Width = 56;
            // 
            // BatchProcessDialog
            // 
            this.ClientSize = new System.Drawing.Size(1016, 738);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.grpb_CMD);
            this.Name = "BatchProcessDialog";
            this.Tag = "6";
            this.Text = "批量处理";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.BatchProcessDialog_Load);
            this.grpb_CMD.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabLyt_BatchProcess.ResumeLayout(false);
            this.tabLyt_BatchProcess.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_SampleList)).EndInit();
            this.grpb_Check.ResumeLayout(false);
            this.grpb_Check.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Result)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_Date;
        private System.Windows.Forms.DateTimePicker dtp_Date;
        private System.Windows.Forms.Label lbl_Project;
        private System.Windows.Forms.ComboBox cbo_Project;
        private System.Windows.Forms.GroupBox grpb_CMD;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label lbl_AuditStatus;
        private System.Windows.Forms.ComboBox cbo_MachineName;
        private System.Windows.Forms.Label lbl_Machine;
        /// <summary>
        /// Upper end of the specimen ID range, read by GetSampleRegion.
        /// </summary>
        private System.Windows.Forms.TextBox txt_HSpecimenID;
        private System.Windows.Forms.Label lbl_TO;
        /// <summary>
        /// Lower end of the specimen ID range. It must share the upper end's prefix for a range to
        /// be recognised.
        /// </summary>
        private System.Windows.Forms.TextBox txt_LSpecimenID;
        private System.Windows.Forms.Label lbl_SpecimenID;
        /// <summary>
        /// Index 0 lists audited reports and index 1 unaudited ones. BuildQueryString,
        /// EnableButtons and the audit-status handler all follow this mapping.
        /// </summary>
        private System.Windows.Forms.ComboBox cbo_AuditStatus;
        /// <summary>
        /// A combo box holding auditing and administrator user names, filled in InitComboBox. Its
        /// trimmed text is the auditor filter.
        /// </summary>
        private Quavito.Controls.XhComboBox txt_Auditor;
        private System.Windows.Forms.Label lbl_Auditor;
        /// <summary>
        /// A combo box holding input and administrator user names. Its trimmed text is the
        /// inspector filter.
        /// </summary>
        private Quavito.Controls.XhComboBox txt_Inspector;
        private System.Windows.Forms.Label lbl_Inspector;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.DataGridView dgv_Result;
        private System.Windows.Forms.GroupBox grpb_Check;
        private System.Windows.Forms.Button btn_CheckAll;
        private System.Windows.Forms.Button btn_CancelAudit;
        private System.Windows.Forms.Button btn_Delete;
        private System.Windows.Forms.Button btn_Audit;
        private System.Windows.Forms.Button btn_Query;
        private System.Windows.Forms.Button btn_CancelCheck;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.DataGridView dgv_SampleList;
        /// <summary>
        /// First counter: reports listed after a query, or reports selected for a batch command.
        /// </summary>
        private System.Windows.Forms.Label lbl_NumR;
        private System.Windows.Forms.Label lbl_Num;
        private System.Windows.Forms.Label lbl_Opt;
        /// <summary>
        /// Second counter: reports a batch command actually changed or queued.
        /// </summary>
        private System.Windows.Forms.Label lbl_RealNumR;
        private System.Windows.Forms.Label lbl_RealNum;
        private System.Windows.Forms.ComboBox cbo_Office;
        private System.Windows.Forms.Label lbl_Office;
        private System.Windows.Forms.TableLayoutPanel tabLyt_BatchProcess;
        /// <summary>
        /// The tick column, the only editable column, bound to dtSource's Checked field.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn Checked;
        private System.Windows.Forms.DataGridViewTextBoxColumn SpecimenID;
        private System.Windows.Forms.DataGridViewTextBoxColumn pInspectTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn InspectTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn PatientName;
        private System.Windows.Forms.DataGridViewTextBoxColumn PatientGender;
        private System.Windows.Forms.DataGridViewTextBoxColumn PatientAge;
        private System.Windows.Forms.DataGridViewTextBoxColumn AgeUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn PatientID;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsAudited;
        private System.Windows.Forms.DataGridViewTextBoxColumn Inspector;
        private System.Windows.Forms.DataGridViewTextBoxColumn Instrument;
        private System.Windows.Forms.DataGridViewTextBoxColumn Auditor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ResultNum;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsPrinted;
        private System.Windows.Forms.DataGridViewTextBoxColumn PatientType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsSended;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiveTime;
        private System.Windows.Forms.DataGridViewCheckBoxColumn HaveSpecimenInfo;
        private System.Windows.Forms.DataGridViewCheckBoxColumn HasSelectResult;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn DisplayTemplate;
        private System.Windows.Forms.DataGridViewTextBoxColumn PrintTemplate;
        /// <summary>
        /// Hidden grid column bound to the numeric sort key filled in selectedDataTable.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Sort;
        private System.Windows.Forms.DataGridViewTextBoxColumn strSort;
        private System.Windows.Forms.Button btn_Export;
        private System.Windows.Forms.DataGridViewTextBoxColumn ProjectShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private System.Windows.Forms.DataGridViewTextBoxColumn Unit;
        private System.Windows.Forms.DataGridViewTextBoxColumn Hint;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmFlag;
        #endregion

        /// <summary>
        /// Replaces every caption and header with its resource string. The constructor calls it
        /// right after InitializeComponent.
        /// </summary>
        public void InitMultiLanguage()
        {
            //窗体
            lbl_Date.Text = ResourceManager.GetString("BatchProcessDialog.lbl_Date.Text");
            lbl_Project.Text = ResourceManager.GetString("BatchProcessDialog.lbl_Project.Text");
            btn_Cancel.Text = ResourceManager.GetString("BatchProcessDialog.btn_Cancel.Text");
            btn_Print.Text = ResourceManager.GetString("BatchProcessDialog.btn_Print.Text");
            btn_CancelAudit.Text = ResourceManager.GetString("BatchProcessDialog.btn_CancelAudit.Text");
            btn_Delete.Text = ResourceManager.GetString("BatchProcessDialog.btn_Delete.Text");
            btn_Audit.Text = ResourceManager.GetString("BatchProcessDialog.btn_Audit.Text");
            btn_Query.Text = ResourceManager.GetString("BatchProcessDialog.btn_Query.Text");
            lbl_Auditor.Text = ResourceManager.GetString("BatchProcessDialog.lbl_Auditor.Text");
            lbl_Office.Text = ResourceManager.GetString("BatchProcessDialog.lbl_Office.Text");
            lbl_SpecimenID.Text = ResourceManager.GetString("BatchProcessDialog.lbl_SpecimenID.Text");
            lbl_AuditStatus.Text = ResourceManager.GetString("BatchProcessDialog.lbl_AuditStatus.Text");
            lbl_Inspector.Text = ResourceManager.GetString("BatchProcessDialog.lbl_Inspector.Text");
            lbl_TO.Text = ResourceManager.GetString("BatchProcessDialog.lbl_TO.Text");
            lbl_Machine.Text = ResourceManager.GetString("BatchProcessDialog.lbl_Machine.Text");
            // The counter labels also take resource text here, until the first query or command
            // overwrites them.
            lbl_RealNumR.Text = ResourceManager.GetString("BatchProcessDialog.lbl_RealNumR.Text");
            lbl_RealNum.Text = ResourceManager.GetString("BatchProcessDialog.lbl_RealNum.Text");
            lbl_NumR.Text = ResourceManager.GetString("BatchProcessDialog.lbl_NumR.Text");
            lbl_Num.Text = ResourceManager.GetString("BatchProcessDialog.lbl_Num.Text");
            lbl_Opt.Text = ResourceManager.GetString("BatchProcessDialog.lbl_Opt.Text");
            btn_CancelCheck.Text = ResourceManager.GetString("BatchProcessDialog.btn_CancelCheck.Text");
            btn_CheckAll.Text = ResourceManager.GetString("BatchProcessDialog.btn_CheckAll.Text");
            ProjectShortName.HeaderText = ResourceManager.GetString("BatchProcessDialog.ProjectShortName.HeaderText");
            Result.HeaderText = ResourceManager.GetString("BatchProcessDialog.Result.HeaderText");
            Unit.HeaderText = ResourceManager.GetString("BatchProcessDialog.Unit.HeaderText");
            Hint.HeaderText = ResourceManager.GetString("BatchProcessDialog.Hint.HeaderText");
            AlarmFlag.HeaderText = ResourceManager.GetString("BatchProcessDialog.AlarmFlag.HeaderText");
            Checked.HeaderText = ResourceManager.GetString("BatchProcessDialog.Checked.HeaderText");
            SpecimenID.HeaderText= ResourceManager.GetString("BatchProcessDialog.SpecimenID.HeaderText");
            pInspectTime.HeaderText= ResourceManager.GetString("BatchProcessDialog.pInspectTime.HeaderText");
            InspectTime.HeaderText= ResourceManager.GetString("BatchProcessDialog.InspectTime.HeaderText");
            PatientName.HeaderText = ResourceManager.GetString("BatchProcessDialog.PatientName.HeaderText");
            PatientGender.HeaderText= ResourceManager.GetString("BatchProcessDialog.PatientGender.HeaderText");
            PatientAge.HeaderText= ResourceManager.GetString("BatchProcessDialog.PatientAge.HeaderText");
            AgeUnit.HeaderText= ResourceManager.GetString("BatchProcessDialog.AgeUnit.HeaderText");
            PatientID.HeaderText = ResourceManager.GetString("BatchProcessDialog.PatientID.HeaderText");
            IsAudited.HeaderText = ResourceManager.GetString("BatchProcessDialog.IsAudited.HeaderText");
            Inspector.HeaderText = ResourceManager.GetString("BatchProcessDialog.Inspector.HeaderText");
            Instrument.HeaderText = ResourceManager.GetString("BatchProcessDialog.Instrument.HeaderText");
            Auditor.HeaderText = ResourceManager.GetString("BatchProcessDialog.Auditor.HeaderText");
            ResultNum.HeaderText = ResourceManager.GetString("BatchProcessDialog.ResultNum.HeaderText");
            IsPrinted.HeaderText = ResourceManager.GetString("BatchProcessDialog.IsPrinted.HeaderText");
            PatientType.HeaderText = ResourceManager.GetString("BatchProcessDialog.PatientType.HeaderText");
            IsSended.HeaderText = ResourceManager.GetString("BatchProcessDialog.IsSended.HeaderText");
            ReceiveTime.HeaderText = ResourceManager.GetString("BatchProcessDialog.ReceiveTime.HeaderText");
            HaveSpecimenInfo.HeaderText = ResourceManager.GetString("BatchProcessDialog.HaveSpecimenInfo.HeaderText");
            HasSelectResult.HeaderText = ResourceManager.GetString("BatchProcessDialog.HasSelectResult.HeaderText");
            ClassCode.HeaderText = ResourceManager.GetString("BatchProcessDialog.ClassCode.HeaderText");
            DisplayTemplate.HeaderText = ResourceManager.GetString("BatchProcessDialog.DisplayTemplate.HeaderText");
            PrintTemplate.HeaderText = ResourceManager.GetString("BatchProcessDialog.PrintTemplate.HeaderText");
            Sort.HeaderText = ResourceManager.GetString("BatchProcessDialog.Sort.HeaderText");
            strSort.HeaderText = ResourceManager.GetString("BatchProcessDialog.strSort.HeaderText");

            this.Text = ResourceManager.GetString("BatchProcessDialog.Text");

            // The export button's key is in the BatchProcess group rather than the
            // BatchProcessDialog group used above.
            btn_Export.Text = ResourceManager.GetString("BatchProcess.btn_ExportFile.Text");
        }
        #region 批量导出

        /// <summary>
        /// Held in a field because CloseBusyDlg closes it from a posted call.
        /// </summary>
        private BusyWaitingDlg exportDlg;


        private void btn_Export_Click(object sender, EventArgs e)
        {
            //获取被选择的标本
            DataRow[] SelectedRows = CheckedRows();
            // The ticked count only gates the export. The files take their rows from the two
            // filtered selections.
            int selectedRowsNum = SelectedRows.Length;
            if (selectedRowsNum == 0)
                return;

            //合理的五分类标本:选择+已经检验+五分类+按照标本号排序
            DataRow[] SelectedRows_Five = dtSource.Select("Checked = true AND ResultNum > 0 AND ClassCode = 1", "strSort,Sort ASC");

            //合理的三分类标本:选择+已经检验+三分类+按照标本号排序
            DataRow[] SelectedRows_Three = dtSource.Select("Checked = true AND ResultNum > 0 AND ClassCode = 0", "strSort,Sort ASC");

            //定义五分类的参数
            ExportCSVFormat param_Five = new ExportCSVFormat();
            // One format object per class, filled in the same way and differing in class code,
            // unit conversion, rows and result order.
            ExportCSVFormat param_Three = new ExportCSVFormat();

            //初始化五分类的输出列和输出格式
            DefaultUnitFive five = new DefaultUnitFive();
            DefaultUnitThree three = new DefaultUnitThree();

            // Class code 1 is the five-part group and 0 the three-part group, matching the two
            // Select filters above.
            param_Five.ClassCode = 1;
            param_Three.ClassCode = 0;
            // Only the five-part export converts result units to each item's default unit.
            param_Five.IsNeedUnitConvert = true;
            param_Three.IsNeedUnitConvert = false;

            //五分类标本参数
            param_Five.selRows = SelectedRows_Five;
            param_Three.selRows = SelectedRows_Three;

            // Result columns follow each class's display order.
            param_Five.ResultListOrder = five.DisplayListOrder;
            param_Three.ResultListOrder = three.DisplayListOrder;

            // The exported columns follow the grid: every visible, non-boolean column is included,
            // in display order. "d" is used for the inspection date and "t" for other columns. The
            // format is applied only to DateTime values.
            for (int i = 0; i < dgv_SampleList.Columns.Count; i++)
            {
                if (dgv_SampleList.Columns[i].Visible
                    && dgv_SampleList.Columns[i].ValueType != typeof(bool))
                {
                    // BasicInfoDgvUnit is filled field by field without new, so each Add stores a
                    // separate copy, and both formats get the same columns.
                    BasicInfoDgvUnit col;
                    col.Name = dgv_SampleList.Columns[i].Name;
                    col.HeaderName = dgv_SampleList.Columns[i].HeaderText;
                    // ValueType was set from the data column in InitSampleListColumns, so the
                    // export below can tell DateTime columns apart.
                    col.DataType = dgv_SampleList.Columns[i].ValueType;
                    if (col.Name == "InspectTime")
                        col.Format = "d";
                    else
                        col.Format = "t";

                    param_Five.BasicInfoOrder.Add(col);
                    param_Three.BasicInfoOrder.Add(col);
                }
            }
            ExportInfo exportInfo = new ExportInfo();

            //选择五分类标本参数的文件名
            string FileNameFive = "";
            // A file is requested only when a group has rows. If the ticked rows belong to neither
            // class, no dialog appears and nothing is written.
            if (SelectedRows_Five.Length > 0)
            {
                if (ChooseFileName(ref FileNameFive, 1))
                {
                    param_Five.FileName = FileNameFive;
                }
                else
                {
                    // Cancelling either file dialog abandons the whole export. Nothing is written.
                    return;
                }

                // Only a group that got a file name is marked for export.
                exportInfo.HasFivePartDiff = true;
                exportInfo.FivePartDiff = param_Five;
            }

            //选择三分类标本参数的文件名
            if (SelectedRows_Three.Length > 0)
            {
                string FileNameThree = "";
                if (ChooseFileName(ref FileNameThree, 0))
                {
                    // Both groups cannot share one file, because each export deletes and recreates
                    // its target. The name comparison ignores case, as Windows paths do.
                    if (string.Compare(FileNameThree, FileNameFive, true) == 0)
                    {
                        string hint = ResourceManager.GetString("BatchProcess.FileNameRepeat.Message");
                        MessageBox.Show(hint, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Returning here also drops the five-part file already chosen.
                        return;
                    }
                    else
                    {
                        param_Three.FileName = FileNameThree;
                    }
                }
                else
                {
                    return;
                }
                exportInfo.HasThreePartDiff = true;
                exportInfo.ThreePartDiff = param_Three;
            }

            //执行批量导出函数
            if (exportInfo.HasFivePartDiff || exportInfo.HasThreePartDiff)
            {
                // The thread starts before the dialog opens. CloseBusyDlg is posted with
                // BeginInvoke, so it waits in the message queue until ShowDialog's loop handles
                // it.
                ParameterizedThreadStart start = new ParameterizedThreadStart(ThreadExport);
                Thread thread = new Thread(start);
                thread.Start(exportInfo);

                //调用等待窗口
                exportDlg = new BusyWaitingDlg();
                exportDlg.lblWaitingNotice.Text = ResourceManager.GetString("BatchProcess.lbl_WaitingDlg.Text");
                // Export cannot be cancelled. The dialog closes only when ThreadExport posts
                // CloseBusyDlg.
                exportDlg.btnCancel.Enabled = false;
                exportDlg.ShowDialog();

                // Abort is set only by CloseBusyDlg on failure. A successful close leaves a
                // different result.
                if (exportDlg.DialogResult == DialogResult.Abort)
                {
                    string tempStr = ResourceManager.GetString("BatchProcess.ExportFileFailed.Message.Text");
                    MessageBox.Show(tempStr, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private delegate void CLOSEBUSYDLG(bool HasError);
        /// <summary>
        /// Runs on the UI thread through BeginInvoke from ThreadExport.
        /// </summary>
        private void CloseBusyDlg(bool HasError)
        {
            if (HasError)
            {
                // Abort is set before Close so that btn_Export_Click, after ShowDialog returns,
                // can tell failure from success.
                exportDlg.DialogResult = DialogResult.Abort;
            }
            // Closing ends ShowDialog in btn_Export_Click, which then reads the result.
            exportDlg.Close();
        }

        /// <summary>
        /// 执行导出线程
        /// </summary>
        /// <param name="param"></param>
        private void ThreadExport(object param)
        {
            // Start time for the short pause that keeps the dialog visible.
            DateTime b = DateTime.Now;
            ExportInfo info = param as ExportInfo;
            // Both flags start true, so a group with no rows counts as success.
            bool Three = true;
            bool Five = true;
            if (info != null)
            {
                if (info.HasThreePartDiff)
                {
                    // Returns false if the old file cannot be deleted or if a write or close
                    // fails.
                    Three = ExportToCSVFile(info.ThreePartDiff);
                }
                if (Three && info.HasFivePartDiff)
                {
                    Five = ExportToCSVFile(info.FivePartDiff);
                }
            }
            DateTime a = DateTime.Now;
            TimeSpan timespan = a - b;
            // TimeSpan.Milliseconds is only the millisecond component (0–999), not the total time.
            // The pause keeps the wait dialog visible long enough to be seen.
            if (timespan.Milliseconds < 200)
            {
                Thread.Sleep(200);
            }

            bool HasError = false;
            // The three-part file is written first. The five-part file is written only if that
            // succeeded, so either failure reports an error.
            if ((!Five) || (!Three))
            {
                HasError = true;
            }
            // The dialog is closed by a post to the UI thread, carrying the error flag.
            CLOSEBUSYDLG CloseDlg = new CLOSEBUSYDLG(CloseBusyDlg);
            object[] objs = new object[] { HasError };
            this.BeginInvoke(CloseDlg, objs);
        }

        /// <summary>
        /// Asks for a CSV path with a title for class code 0 or 1. It returns false and empties
        /// FileName when the user cancels.
        /// </summary>
        private bool ChooseFileName(ref string FileName, int classCode)
        {
            // The filter forces the .csv type. RestoreDirectory restores the working directory
            // after the dialog closes.
            SaveFileDialog ExportDlg = new SaveFileDialog();
            ExportDlg.Filter = "CSV(*.csv)|*.csv";
            ExportDlg.FilterIndex = 1;
            ExportDlg.RestoreDirectory = true;
            // Any other class code leaves the dialog's default title.
            switch (classCode)
            {
                case 0:
                    ExportDlg.Title = ResourceManager.GetString("BatchProcess.ExportFileTitleThree.Text");
                    break;
                case 1:
                    ExportDlg.Title = ResourceManager.GetString("BatchProcess.ExportFileTitleFive.Text");
                    break;
            }
            bool result = false;
            if (DialogResult.OK == ExportDlg.ShowDialog())
            {
                FileName = ExportDlg.FileName;
                result = true;
            }
            else
            {
                FileName = "";
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Writes one CSV file: a header line of basic-info and result column names, then one line
        /// per report with quoted basic values and each result converted or reformatted. It returns
        /// true only when the file closes cleanly.
        /// </summary>
        private bool ExportToCSVFile(ExportCSVFormat Param)
        {
            bool result = false;

            ExportCSVFormat info = Param;

            // A null format fails the export without touching any file.
            if (info == null)
            {
                return false;
            }

            //取出输出文件名
            string FileName = info.FileName;

            //检查文件是否存在,若存在则删除之
            bool IsDeleted = true;
            try
            {
                // An existing file is deleted first. If it cannot be deleted, for example because
                // it is open elsewhere, the export fails before writing.
                if (File.Exists(FileName))
                    File.Delete(FileName);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                IsDeleted = false;
            }

            if (!IsDeleted)
            {
                return false;
            }

            //执行导出数据
            DataRow[] selRows = info.selRows;
            List<NameUnit> lstResult = info.ResultListOrder;
            List<BasicInfoDgvUnit> lstBasicInfo = info.BasicInfoOrder;
            // One converter serves every row of this file.
            UnitConvert Convert = new UnitConvert();

            FileStream fs = null;
            StreamWriter sw = null;

            string newLine = System.Environment.NewLine;
            try
            {
                // FileMode.Create makes a new file at the path after the delete above.
                fs = new FileStream(FileName, FileMode.Create, FileAccess.Write);
                
                //定义文件流写入文本
                sw = new StreamWriter(fs, System.Text.Encoding.Default);

                //写入选中的基本信息项目名称
                int i = 0;
                // Every header cell, including the last, is followed by a comma, so each line ends
                // with a trailing separator. Data lines do the same.
                for (i = 0; i < lstBasicInfo.Count; i++)
                {
                    sw.Write(lstBasicInfo[i].HeaderName);
                    sw.Write(",");
                }

                //写入现有有检验结果的项目简称,结果顺序参考结果显示的顺序
                //添加单位 2007-11-6
                for (i = 0; i < lstResult.Count; i++)
                {
                    // Result headers combine the item code and its default unit. For example, item
                    // "WBC" with unit "10^9/L" gives "WBC 10^9/L".
                    sw.Write(lstResult[i].ItemCode + " " + lstResult[i].ItemDefUnit);
                    sw.Write(",");
                }

                //重新开始一行数据的写入
                sw.Write(newLine);

                // The builder starts with room for 50 characters and grows as needed.
                StringBuilder sb = new StringBuilder(50);
                //写入检验结果和基本信息,检验结果顺序参考结果显示的顺序 2006.3.25
                string spe = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                if (selRows != null && selRows.Length > 0)
                {
                    for (i = 0; i < selRows.Length; i++)
                    {
                        // SpecimenID and InspectTime are kept for the result lookup below.
                        string sampleID = selRows[i]["SpecimenID"].ToString();
                        DateTime inspectTime = (DateTime)selRows[i]["InspectTime"];
                        for (int j = 0; j < lstBasicInfo.Count; j++)
                        {
                            // Each value is wrapped in double quotes, so commas inside values do
                            // not split cells. Quotes inside values are not escaped.
                            sw.Write("\"");

                            // DataType came from the grid column's ValueType, set in
                            // InitSampleListColumns.
                            if (lstBasicInfo[j].DataType == typeof(DateTime))
                            {
                                DateTime time = (DateTime)selRows[i][lstBasicInfo[j].Name];
                                sw.Write(time.ToString(lstBasicInfo[j].Format));
                            }
                            else
                            {
                                // Other values use ToString, so a null value becomes an empty
                                // cell.
                                sw.Write(selRows[i][lstBasicInfo[j].Name].ToString());
                            }

                            sw.Write("\",");
                        }
                        // Without a receive time, no results are looked up and the line ends after
                        // the basic columns.
                        if (selRows[i]["ReceiveTime"] != DBNull.Value)
                        {
                            DateTime receiveTime = (DateTime)selRows[i]["ReceiveTime"];

                            //每个标本查询一次检验结果，再按项目逐个取值
                            DataTable tempTable = null;
                            // QuerySampleInfo fills tempTable with this report's results. A false
                            // return writes no result cells, so the line is shorter than the
                            // header.
                            bool IsDeal = IInput.QuerySampleInfo(ref tempTable, sampleID, inspectTime, receiveTime);
                            if (IsDeal)
                            {
                                for (int m = 0; m < lstResult.Count; m++)
                                {
                                    NameUnit nu = lstResult[m];

                                    // sb holds one filter at a time and is emptied at the end of
                                    // each item. If it were not emptied, the next Select would get
                                    // a concatenated filter.
                                    sb.AppendFormat("ItemCode = '{0}'", nu.ItemCode);
                                    // When several rows share an item code, only the first match
                                    // is used.
                                    DataRow[] foundRow = tempTable.Select(sb.ToString());

                                    if (foundRow.Length > 0)
                                    {
                                        string value = "";
                                        if (foundRow[0]["Value"] != DBNull.Value)
                                        {
                                            // The stored text is written when a numeric value
                                            // exists. When Value is null, the cell stays empty
                                            // even if strValue has text.
                                            value = foundRow[0]["strValue"].ToString();
                                        }
                                        // The stored unit decides whether five-part conversion is
                                        // needed.
                                        string currentUnit = foundRow[0]["Unit"].ToString();
                                        if (info.IsNeedUnitConvert)  //五分类输出格式判断
                                        {
                                            // Conversion happens only when the unit differs from
                                            // the item's default unit, ignoring case. If
                                            // conversion yields nothing, the original text plus
                                            // its unit is written instead.
                                            if (string.Compare(currentUnit, nu.ItemDefUnit, true) != 0)
                                            {
                                                if (foundRow[0]["Value"] != DBNull.Value)
                                                {
                                                    string tempUnit;
                                                    // The numeric value is cast to double for the
                                                    // conversion.
                                                    double tempValue = (double)foundRow[0]["Value"];
                                                    // The converted text is written. An empty return
                                                    // counts as no conversion and is handled just below.
                                                    value = Convert.Convert(ref tempValue, currentUnit, nu.ItemDefUnit, nu.ItemCode, info.ClassCode, out tempUnit);
                                                    if (value == "")
                                                    {
                                                        //如果结果经过单位自动转换后仍然无值,则恢复未转换的结果显示
                                                        value = foundRow[0]["strValue"].ToString().Replace(".", spe) + foundRow[0]["Unit"].ToString();
                                                    }
                                                }
                                            }
                                            else    //统一小数点和点之间的分割符在中英文之间的转换（20080131）
                                            {
                                                // Dots are replaced by the current culture's decimal
                                                // separator, so a value like "5.2" becomes "5,2"
                                                // under a comma culture.
                                                value = value.Replace(".", spe);
                                            }
                                        }
                                        else    //统一小数点和点之间的分割符在中英文之间的转换（20080131）
                                        {
                                            value = value.Replace(".", spe);
                                        }
                                        sw.Write("\"");
                                        sw.Write(value);
                                    }
                                    else
                                    {
                                        // A missing item still writes an empty quoted cell, so
                                        // later columns stay aligned with the header.
                                        sw.Write("\"");
                                    }
                                    sw.Write("\",");
                                    // The builder is emptied here for the next item's filter.
                                    sb.Remove(0, sb.Length);
                                }
                            }
                        }
                        // Each report's line ends with the platform newline, after its trailing
                        // comma.
                        sw.Write(newLine);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                // A row left unwritten fails the export; finally still closes the writer.
                return false;
            }
            finally
            {
                if (sw != null)
                {
                    try
                    {
                        // result becomes true only when the writer closes without an IOException.
                        // Flushing happens at close, so a write error there counts as failure.
                        sw.Close();
                        result = true;
                    }
                    catch (IOException)
                    {
                        // After a close failure result stays false, so the caller reports an
                        // error.
                        sw = null;
                    }
                }
            }
            // True only when the writer was created and closed without an IOException.
            return result;
        }

        #endregion
    }
}
