/*
 * Grid editor for the quality-control results of one chosen file. Each row is one of the file's
 * items with its target mean and range, and each column from index 4 is one run, ordered by
 * QcDate. LoadQcFile rebuilds the grid from three queries (targets, run list, values) and puts a
 * QCValue in every run cell. Edits and removed runs stay in the grid and in deletedRuns until
 * Save. Save rejects values styled as errors, writes every change in one transaction, then reloads
 * and refreshes the parent's inspect form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.QC.UI;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.SetManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 质控列表（MDI 子窗体）：选择质控文件，按项目列出每次质控的结果及靶值、范围，
    /// 可录入、修改、插入、删除质控结果并保存到 tblQcResult，可导出。
    /// 每个质控列的 Tag 是 DateTime[]{QcDate, ReceiveTime}。
    /// </summary>
    public class QcInputForm : Form
    {
        private ToolStrip toolStrip;
        private ToolStripButton btnChoose, btnInsert, btnDelete, btnSave, btnExport, btnExit;
        private Label lblFile;
        private DataGridView dgvQc;
        private DataGridViewTextBoxColumn colItem, colUnit, colMean, colRange;

        /// <summary>
        /// Target rows (name, unit, mean, range, class code) of the current file, queried with
        /// FileWhere.
        /// </summary>
        private IDataManager qccManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCC);
        /// <summary>
        /// Single result rows, used for loading values, saving and export.
        /// </summary>
        private IDataManager qcrManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCR);
        /// <summary>
        /// Run list of the file; only QcDate and ReceiveTime are read from it.
        /// </summary>
        private IDataManager qcrList = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QC_ALLDATE);
        /// <summary>
        /// Null until a file is chosen, and again after that file is deleted; insert, save and
        /// export stop early while it is null.
        /// </summary>
        private QcFileChoosedEventArgs qcFile;                      //当前质控文件
        /// <summary>
        /// QcDates of run columns removed in the grid; they are deleted from the database at the
        /// next save and cleared on every successful load.
        /// </summary>
        private List<DateTime> deletedRuns = new List<DateTime>();  //待删除的质控（QcDate）
        private IAccessControl iAccess;
        /// <summary>
        /// Passed into every QCValue built from stored results.
        /// </summary>
        private readonly string ErrorText = "***";

        public QcInputForm()
        {
            InitializeComponent();
            InitMultiLanguage();
            iAccess = new FormAccessControl();
            // Both the administrator and the input group may open this window.
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.AdministratorGroup, true);
            iAccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.InputGroup, true);
        }

        /// <summary>
        /// Shows the form only when the group passes the check; otherwise it sets DialogResult to
        /// Cancel and shows a message without showing the form.
        /// </summary>
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            if (iAccess.Verify(opt, groupId))
            {
                this.Show();
                return;
            }
            this.DialogResult = DialogResult.Cancel;
            MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Only the four fixed columns exist when the read-only loop runs, so run columns added
        /// later by AddRunColumn stay editable.
        /// </summary>
        private void InitializeComponent()
        {
            toolStrip = new ToolStrip();
            btnChoose = new ToolStripButton("btnChoose", null, new EventHandler(btnChoose_Click));
            btnInsert = new ToolStripButton("btnInsert", null, new EventHandler(btnInsert_Click));
            btnDelete = new ToolStripButton("btnDelete", null, new EventHandler(btnDelete_Click));
            btnSave = new ToolStripButton("btnSave", null, new EventHandler(btnSave_Click));
            btnExport = new ToolStripButton("btnExport", null, new EventHandler(btnExport_Click));
            btnExit = new ToolStripButton("btnExit", null, new EventHandler(btnExit_Click));
            toolStrip.Items.AddRange(new ToolStripItem[] { btnChoose, btnInsert, btnDelete, btnSave, btnExport, btnExit });
            lblFile = new Label();
            lblFile.Dock = DockStyle.Top;
            lblFile.Height = 24;
            lblFile.TextAlign = ContentAlignment.MiddleLeft;
            colItem = new DataGridViewTextBoxColumn();
            colUnit = new DataGridViewTextBoxColumn();
            colMean = new DataGridViewTextBoxColumn();
            colRange = new DataGridViewTextBoxColumn();
            dgvQc = new DataGridView();
            dgvQc.Dock = DockStyle.Fill;
            dgvQc.AllowUserToAddRows = false;
            dgvQc.AllowUserToDeleteRows = false;
            dgvQc.RowHeadersVisible = false;
            dgvQc.Columns.AddRange(new DataGridViewColumn[] { colItem, colUnit, colMean, colRange });
            dgvQc.CellEndEdit += new DataGridViewCellEventHandler(dgvQc_CellEndEdit);
            foreach (DataGridViewColumn col in dgvQc.Columns)
            {
                col.ReadOnly = true;
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            this.Controls.Add(dgvQc);
            this.Controls.Add(lblFile);
            this.Controls.Add(toolStrip);
            this.ClientSize = new Size(800, 500);
            this.Name = "QcInputForm";
        }

        public void InitMultiLanguage()
        {
            this.Text = ResourceManager.GetString("QcInputForm.Text");
            btnChoose.Text = ResourceManager.GetString("QcInputForm.btnChoose.Text");
            btnInsert.Text = ResourceManager.GetString("QcInputForm.btnInsert.Text");
            btnDelete.Text = ResourceManager.GetString("QcInputForm.btnDelete.Text");
            btnSave.Text = ResourceManager.GetString("QcInputForm.btnSave.Text");
            btnExport.Text = ResourceManager.GetString("QcInputForm.btnExport.Text");
            btnExit.Text = ResourceManager.GetString("QcInputForm.btnExit.Text");
            colItem.HeaderText = ResourceManager.GetString("QcInputForm.Item.HeaderText");
            colUnit.HeaderText = ResourceManager.GetString("QcInputForm.Unit.HeaderText");
            colMean.HeaderText = ResourceManager.GetString("QcInputForm.Mean.HeaderText");
            colRange.HeaderText = ResourceManager.GetString("QcInputForm.Range.HeaderText");
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            // The chooser raises QcFileChoosed and QcFileDelete while it is shown modally; it is
            // disposed once it closes.
            QcFileChooserDialog dlg = new QcFileChooserDialog();
            dlg.QcFileChoosed += new EventHandler<QcFileChoosedEventArgs>(dlg_QcFileChoosed);
            dlg.QcFileDelete += new EventHandler<QcFileChoosedEventArgs>(dlg_QcFileDelete);
            dlg.ShowDialog(this);
            dlg.Dispose();
        }

        private void dlg_QcFileChoosed(object sender, QcFileChoosedEventArgs e)
        {
            // 未选中文件时事件参数为空值
            if (string.IsNullOrEmpty(e.FileNo) && string.IsNullOrEmpty(e.LotNo))
            {
                // With nothing chosen, the current file and the grid stay as they are.
                return;
            }
            this.qcFile = e;
            this.LoadQcFile();
        }

        /// <summary>
        /// The match uses FileNo, LotNo, QcMonth and Instrument, the same four fields as FileWhere;
        /// deleting any other file leaves the grid alone.
        /// </summary>
        private void dlg_QcFileDelete(object sender, QcFileChoosedEventArgs e)
        {
            // 当前文件被删除时清空列表
            if (qcFile != null && qcFile.FileNo == e.FileNo && qcFile.LotNo == e.LotNo
                && qcFile.QcMonth == e.QcMonth && qcFile.Instrument == e.Instrument)
            {
                qcFile = null;
                lblFile.Text = string.Empty;
                dgvQc.Rows.Clear();
                // Run columns are removed too, so FindRunColumn finds no stale Tag dates.
                ClearRunColumns();
            }
        }

        /// <summary>
        /// Builds new parameters from qcFile on every call, so each query gets its own array;
        /// qcFile must not be null here.
        /// </summary>
        private DbParameter[] FileParams()
        {
            return new DbParameter[] {
                DataAccess.CreateParameter("@FileNo", DbType.String, qcFile.FileNo),
                DataAccess.CreateParameter("@LotNo", DbType.String, qcFile.LotNo),
                DataAccess.CreateParameter("@QcMonth", DbType.String, qcFile.QcMonth),
                DataAccess.CreateParameter("@Instrument", DbType.String, qcFile.Instrument) };
        }

        /// <summary>
        /// Key of one QC file; the parameter names match those made by FileParams.
        /// </summary>
        private const string FileWhere = "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument";

        /// <summary>
        /// Removes the column at index 4 until only Item, Unit, Mean and Range remain.
        /// </summary>
        private void ClearRunColumns()
        {
            while (dgvQc.Columns.Count > 4)
            {
                dgvQc.Columns.RemoveAt(4);
            }
        }

        /// <summary>
        /// 读入当前质控文件的靶值和全部质控结果
        /// </summary>
        private void LoadQcFile()
        {
            // All three queries run before the grid is touched; if any of them throws, the message
            // is shown and the grid is left unchanged.
            DataTable qcc = null, runs = null, values = null;
            try
            {
                qcc = qccManager.SynQuery(FileWhere, FileParams());
                runs = qcrList.SynQuery(FileWhere, FileParams());
                values = qcrManager.SynQuery(FileWhere, FileParams());
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Pending deletions are dropped because the grid is rebuilt from the database.
            deletedRuns.Clear();
            lblFile.Text = string.Format(ResourceManager.GetString("QcInputForm.lblFile.Text"),
                qcFile.Instrument, qcFile.FileNo, qcFile.LotNo, qcFile.QcLevel, qcFile.ExpDate.ToShortDateString());
            dgvQc.Rows.Clear();
            ClearRunColumns();
            UnitConvert unit = new UnitConvert();
            foreach (DataRow dr in qcc.Rows)
            {
                // Column 0 holds the item Name. Stored values are matched to rows by comparing
                // this text with their ItemCode, and inserts write it back as ItemCode.
                int index = dgvQc.Rows.Add(dr["Name"], dr["Unit"], dr["Mean"], dr["Range"]);
                // F2 is the fallback unless GetFormatInfoByUnit replaces it through its ref
                // argument. The row's DefaultCellStyle format then applies to its run cells as
                // well.
                string format = "F2";
                string display = "";
                unit.GetFormatInfoByUnit(dr["Unit"].ToString(), dr["Name"].ToString(), (int)dr["ClassCode"], ref display, ref format);
                dgvQc.Rows[index].DefaultCellStyle.Format = format;
            }
            // Ascending order makes each new column land at the end, although AddRunColumn places
            // columns by date in any case.
            runs.DefaultView.Sort = "QcDate ASC";
            foreach (DataRowView run in runs.DefaultView)
            {
                // DateTime equality is exact to the tick, so two runs that differ by any fraction
                // of a second get separate columns.
                DateTime qcDate = (DateTime)run["QcDate"];
                // 同一QcDate只列一次
                if (FindRunColumn(qcDate) != null)
                {
                    continue;
                }
                // A missing ReceiveTime falls back to QcDate, so every Tag holds two dates.
                DateTime receiveTime = run["ReceiveTime"] == DBNull.Value ? qcDate : (DateTime)run["ReceiveTime"];
                DataGridViewColumn col = AddRunColumn(qcDate, receiveTime);
                // Every value row is scanned for every run and filtered by exact QcDate.
                foreach (DataRow dr in values.Rows)
                {
                    if ((DateTime)dr["QcDate"] != qcDate)
                    {
                        continue;
                    }
                    foreach (DataGridViewRow row in dgvQc.Rows)
                    {
                        // A value whose ItemCode matches no row is not shown; a matching value
                        // replaces the placeholder that AddRunColumn put there.
                        if (row.Cells[0].Value.ToString() == dr["ItemCode"].ToString())
                        {
                            // The range goes in before the mean here. The stored ID lets
                            // SaveQcResult update or delete this row later.
                            row.Cells[col.Index].Value = new QCValue((double)dr["Value"], (int)dr["ID"],
                                RowRange(row), RowMean(row), ErrorText);
                        }
                    }
                }
            }
        }

        private static double RowMean(DataGridViewRow row)
        {
            // A DBNull mean is read as 0.
            return row.Cells[2].Value == DBNull.Value ? 0 : Convert.ToDouble(row.Cells[2].Value);
        }

        private static double RowRange(DataGridViewRow row)
        {
            // The same rule applies to the range in column 3.
            return row.Cells[3].Value == DBNull.Value ? 0 : Convert.ToDouble(row.Cells[3].Value);
        }

        private DataGridViewColumn FindRunColumn(DateTime qcDate)
        {
            // The search starts at 4 because only run columns carry a DateTime[] Tag. It returns
            // the first column whose QcDate equals the argument, or null.
            for (int i = 4; i < dgvQc.Columns.Count; i++)
            {
                if (((DateTime[])dgvQc.Columns[i].Tag)[0] == qcDate)
                {
                    return dgvQc.Columns[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 录入的值按该项目的靶值和范围重新判断（空单元格的QCValue没有靶值）
        /// </summary>
        private void dgvQc_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Negative row indexes and the four fixed columns give null, so nothing is restyled.
            QCValue value = e.RowIndex >= 0 && e.ColumnIndex >= 4 ? dgvQc[e.ColumnIndex, e.RowIndex].Value as QCValue : null;
            if (value != null && value.IsEdit)
            {
                // ReInitStyleRange takes the mean first and then the range, both re-read from
                // columns 2 and 3 of the edited row.
                value.ReInitStyleRange(RowMean(dgvQc.Rows[e.RowIndex]), RowRange(dgvQc.Rows[e.RowIndex]));
            }
        }

        /// <summary>
        /// 按时间顺序插入一次质控，空单元格放入不显示的QCValue（ID为-1），以便直接录入
        /// </summary>
        private DataGridViewColumn AddRunColumn(DateTime qcDate, DateTime receiveTime)
        {
            // Tag[0] is the run date used for ordering, lookup, deletion and saving; Tag[1] is
            // written as ReceiveTime on insert.
            QCValueGridViewColumn col = new QCValueGridViewColumn();
            col.Tag = new DateTime[] { qcDate, receiveTime };
            col.HeaderText = qcDate.ToShortDateString() + " " + qcDate.ToLongTimeString();
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            col.Width = 140;
            // Finds the first run column whose date is not earlier. For example, with runs at
            // 08:00 and 10:00 in columns 4 and 5, a 09:00 run goes in at index 5 and the 10:00 run
            // moves to 6.
            int index = 4;
            while (index < dgvQc.Columns.Count && ((DateTime[])dgvQc.Columns[index].Tag)[0] < qcDate)
            {
                index++;
            }
            dgvQc.Columns.Insert(index, col);
            foreach (DataGridViewRow row in dgvQc.Rows)
            {
                // ID -1 marks a value that is not yet stored; SaveQcResult inserts it once it is
                // edited to more than QCValue.Epsilon.
                row.Cells[index].Value = new QCValue(0, -1);
            }
            return col;
        }

        private void btnInsert_Click(object sender, EventArgs e)
        {
            if (qcFile == null)
            {
                MessageBox.Show(ResourceManager.GetString("QcInputForm.ChooseFileFirst"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            QcInsertForm frm = new QcInsertForm();
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                DateTime time = frm.GetTextTime();
                // 精确到秒，与数据库中保存的时间一致
                time = new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second);
                // For example, 09:30:15.640 becomes 09:30:15, so an existing run at that second is
                // reused instead of getting a near-duplicate column.
                DataGridViewColumn col = FindRunColumn(time);
                if (col == null)
                {
                    // A new run records the current time as its ReceiveTime.
                    col = AddRunColumn(time, DateTime.Now);
                }
                if (dgvQc.Rows.Count > 0)
                {
                    // Puts focus on the first item of the run so entry can start; this is skipped
                    // when the file has no items.
                    dgvQc.CurrentCell = dgvQc.Rows[0].Cells[col.Index];
                }
            }
            frm.Dispose();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Only a run column can be deleted; with no current cell or a fixed column selected,
            // nothing happens.
            if (dgvQc.CurrentCell == null || dgvQc.CurrentCell.ColumnIndex < 4)
            {
                return;
            }
            if (MessageBox.Show(ResourceManager.GetString("QcInputForm.ReasureDelete"), MDIParent.HintStr,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            DataGridViewColumn col = dgvQc.Columns[dgvQc.CurrentCell.ColumnIndex];
            // The run is only recorded here. Its stored values are removed by SaveQcResult, and
            // choosing a file again before saving drops the deletion.
            deletedRuns.Add(((DateTime[])col.Tag)[0]);
            dgvQc.Columns.Remove(col);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (qcFile == null)
            {
                return;
            }
            // Commits the cell being edited, so its QCValue holds the typed value before the
            // check.
            dgvQc.EndEdit();
            for (int i = 4; i < dgvQc.Columns.Count; i++)
            {
                foreach (DataGridViewRow row in dgvQc.Rows)
                {
                    QCValue value = row.Cells[i].Value as QCValue;
                    // The scan stops at the first edited value styled as Error; focus moves to it
                    // and nothing is saved.
                    if (value != null && value.IsEdit && value.StyleRange == QcValueStyle.Error)
                    {
                        dgvQc.CurrentCell = row.Cells[i];
                        MessageBox.Show(ResourceManager.GetString("QcInputForm.ValueError"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
            }
            if (SaveQcResult())
            {
                // Reloading replaces the placeholder IDs with stored ones and clears deletedRuns
                // before the parent's inspect form is refreshed.
                LoadQcFile();
                MDIParent parent = this.MdiParent as MDIParent;
                if (parent != null)
                {
                    parent.UpDateInspectForm();
                }
            }
        }

        /// <summary>
        /// 在一个事务中删除已删的质控，插入新录入的值，更新修改的值；清空的值删除
        /// </summary>
        private bool SaveQcResult()
        {
            // Deletes for removed runs go first, matched by the file key plus QcDate. Then each
            // edited cell is inserted, updated or deleted according to its ID and value.
            using (DbConnection conn = DataAccess.CreateConnection())
            {
                DbTransaction trans = null;
                try
                {
                    conn.Open();
                    trans = conn.BeginTransaction();
                    foreach (DateTime qcDate in deletedRuns)
                    {
                        List<DbParameter> para = new List<DbParameter>(FileParams());
                        para.Add(DataAccess.CreateParameter("@QcDate", DbType.DateTime, qcDate));
                        qcrManager.SyncDelete(trans, FileWhere + " and QcDate=@QcDate", para.ToArray());
                    }
                    for (int i = 4; i < dgvQc.Columns.Count; i++)
                    {
                        DateTime[] run = (DateTime[])dgvQc.Columns[i].Tag;
                        foreach (DataGridViewRow row in dgvQc.Rows)
                        {
                            QCValue value = row.Cells[i].Value as QCValue;
                            if (value == null || !value.IsEdit)
                            {
                                continue;
                            }
                            // Values at or below QCValue.Epsilon count as empty. For example, an
                            // edited cell holding 0 with ID 57 deletes row 57, while with ID -1 it
                            // is skipped.
                            bool hasValue = value.CurrentValue > QCValue.Epsilon;
                            if (value.ID < 0)
                            {
                                if (hasValue)
                                {
                                    qcrManager.SyncInsert(trans, PrepareListForInsert(row, run, value.CurrentValue));
                                }
                            }
                            else if (hasValue)
                            {
                                List<FieldValue> list = new List<FieldValue>();
                                list.Add(Field("Value", DbType.Double, value.CurrentValue));
                                // Only Value changes; the stored QcDate and ReceiveTime of that
                                // row stay as they are.
                                qcrManager.SyncUpdate(trans, list, "ID=@ID", DataAccess.CreateParameter("@ID", DbType.Int32, value.ID));
                            }
                            else
                            {
                                qcrManager.SyncDelete(trans, "ID=@ID", DataAccess.CreateParameter("@ID", DbType.Int32, value.ID));
                            }
                        }
                    }
                    trans.Commit();
                    // True is returned only after the commit succeeds.
                    return true;
                }
                catch (DbException ex)
                {
                    // trans is still null when opening the connection failed, so there is nothing
                    // to roll back; only DbException is caught here.
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
        }

        private static FieldValue Field(string name, DbType type, object value)
        {
            FieldValue fv = new FieldValue();
            fv.Field = name;
            fv.param = DataAccess.CreateParameter("@" + name, type, value);
            return fv;
        }

        private List<FieldValue> PrepareListForInsert(DataGridViewRow row, DateTime[] run, double value)
        {
            // ItemCode 与 ItemName 都写质控项目名，与 AlleNia 保存的一致
            List<FieldValue> list = new List<FieldValue>();
            list.Add(Field("FileNo", DbType.String, qcFile.FileNo));
            list.Add(Field("LotNo", DbType.String, qcFile.LotNo));
            list.Add(Field("QcMonth", DbType.String, qcFile.QcMonth));
            list.Add(Field("Instrument", DbType.String, qcFile.Instrument));
            list.Add(Field("ItemCode", DbType.String, row.Cells[0].Value));
            list.Add(Field("ItemName", DbType.String, row.Cells[0].Value));
            list.Add(Field("Unit", DbType.String, row.Cells[1].Value));
            list.Add(Field("Value", DbType.Double, value));
            // The column Tag supplies both dates, so a run inserted in this session saves the time
            // it was added as its ReceiveTime.
            list.Add(Field("QcDate", DbType.DateTime, run[0]));
            list.Add(Field("ReceiveTime", DbType.DateTime, run[1]));
            return list;
        }

        /// <summary>
        /// 导出当前质控文件的全部或某一时间段的质控结果（XML）
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Export needs a chosen file.
            if (qcFile == null)
            {
                return;
            }
            QCExportOptionForm option = new QCExportOptionForm();
            if (option.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            string fileName;
            // A false return from OpenFileXML stops the export.
            if (!ImportAndExportData.OpenFileXML(false, out fileName))
            {
                return;
            }
            // Reads from the database, so grid edits that are not yet saved are not exported.
            ExportQcResult(option.ExportType, option.Start, option.End, fileName);
        }

        private bool ExportQcResult(ExportType type, DateTime start, DateTime end, string fileName)
        {
            List<DbParameter> para = new List<DbParameter>(FileParams());
            string where = FileWhere;
            // Some limits QcDate to the inclusive span from Start to End; any other type exports
            // every result of the file.
            if (type == ExportType.Some)
            {
                where += " and QcDate>=@Start and QcDate<=@End";
                para.Add(DataAccess.CreateParameter("@Start", DbType.DateTime, start));
                para.Add(DataAccess.CreateParameter("@End", DbType.DateTime, end));
            }
            DataTable dt;
            try
            {
                dt = qcrManager.SynQuery(where, para.ToArray());
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Names the table before it goes to the XML exporter.
            dt.TableName = "QcResult";
            return ImportAndExportData.ExportToXmlFile(dt, fileName);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
