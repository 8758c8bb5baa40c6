/*
 * Lists the QC files recorded for one instrument and lets the user either pass one on or delete
 * several. Load fills the instrument combo from one data manager, binds the grid to a local table
 * built by InitDataTable, then RefreshQcFileList queries a second data manager by instrument and
 * merges the result into that table. The OK button reports the highlighted row through
 * QcFileChoosed and closes the dialog. Delete works on ticked rows instead, deleting from three
 * stores in one transaction and raising QcFileDelete per row. InitDataTable must run before any
 * refresh, since each refresh clears and refills that same table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using Quavito.DAL;

namespace LabInfoSystem
{
    /// <summary>
    /// Carries one file row's key fields to subscribers; any field a handler does not set keeps its
    /// initializer, so ClassCode stays empty in delete notifications.
    /// </summary>
    public class QcFileChoosedEventArgs : EventArgs
    {
        public string QcMonth = string.Empty;
        public string FileNo = string.Empty;
        public string LotNo = string.Empty;
        public string Instrument = string.Empty;
        public string QcLevel = string.Empty;
        /// <summary>
        /// Handlers write DateTimePicker.MinimumDateTime for a DBNull expiry, so DateTime.MinValue
        /// is left here only when OK was pressed with no row highlighted.
        /// </summary>
        public DateTime ExpDate = DateTime.MinValue;
        public string ClassCode = string.Empty;
    }

    public partial class QcFileChooserDialog : Form
    {
        /// <summary>
        /// Raised by the OK button even when no row is highlighted, in which case every field holds
        /// its default.
        /// </summary>
        public event EventHandler<QcFileChoosedEventArgs> QcFileChoosed;
        /// <summary>
        /// Raised once per ticked row while the delete transaction is still open, before Commit and
        /// before the row leaves the grid.
        /// </summary>
        public event EventHandler<QcFileChoosedEventArgs> QcFileDelete;
        private IDataManager qcInstrument;
        private IDataManager qcFileList;
        private DataTable dtSource;
        /// <summary>
        /// Instrument value in effect at the last refresh; the keyboard handler compares against it
        /// to avoid re-querying the list already shown.
        /// </summary>
        private object listedInstrument;

        /// <summary>
        /// Data loading waits for the Load event; the constructor only builds controls, applies
        /// resource texts over the designer's, and wires handlers.
        /// </summary>
        public QcFileChooserDialog()
        {
            this.InitializeComponent();
            this.InitMultiLanguage();
            this.qcInstrument = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCFILECHOOSERDIALOG_INSTRUMENT);
            this.qcFileList = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCFILECHOOSERDIALOG_FILESLIST);
            this.Load += new EventHandler(this.QcFileChooserDialog_Load);
            this.dataGridViewList.KeyDown += new KeyEventHandler(this.dataGridViewList_KeyDown);
            this.comboInstrument.SelectionChangeCommitted += new EventHandler(this.comboInstrument_SelectionChangeCommitted);
            // Mono raises SelectionChangeCommitted for a mouse choice only; a keyboard choice ends with
            // DropDownClosed (open list) or a KeyUp (closed list) alone, where the files are listed
            // unless they are the shown instrument's.
            EventHandler keyboardChoice = (s, e) => { if (!Equals(this.comboInstrument.SelectedValue, this.listedInstrument)) this.RefreshQcFileList(); };
            this.comboInstrument.DropDownClosed += keyboardChoice;
            this.comboInstrument.KeyUp += new KeyEventHandler(keyboardChoice);
        }

        /// <summary>
        /// Enter flips the tick of the highlighted row; with MultiSelect off there is at most one.
        /// </summary>
        private void dataGridViewList_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    {
                        foreach (DataGridViewRow r in this.dataGridViewList.SelectedRows)
                        {
                            // The cast relies on the bound boolean column, whose default of false
                            // comes from InitDataTable; a false tick becomes true and the reverse.
                            r.Cells["checkColumn"].Value = !((bool)r.Cells["checkColumn"].Value);
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// If the instrument query throws, dt stays null and the combo is bound to nothing, so the
        /// first refresh queries with an empty instrument.
        /// </summary>
        private void QcFileChooserDialog_Load(object sender, EventArgs e)
        {
            DataTable dt = null;
            
            try
            {
                dt = qcInstrument.SynQuery(null);
                
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            this.comboInstrument.DataSource = dt;
            // Display and value both use the Instrument column, so SelectedValue and the combo's
            // Text carry the same name.
            this.comboInstrument.DisplayMember = "Instrument";
            this.comboInstrument.ValueMember = "Instrument";         
            // Mapping by name ties each grid column to the dtSource column of the same name; the
            // check column binds to the boolean column, so ticks live in the table.
            QcMonth.DataPropertyName = "QcMonth";
            FileNo.DataPropertyName = "FileNo";
            LotNo.DataPropertyName = "LotNo";
            ExpDate.DataPropertyName = "ExpDate";
            QcLevel.DataPropertyName = "QcLevel";
            checkColumn.DataPropertyName = "checkColumn";
            // Must precede the refresh below, which clears and merges into dtSource.
            this.InitDataTable(ref this.dtSource);
            this.dataGridViewList.DataSource = dtSource;
            this.RefreshQcFileList();
        }

        private void comboInstrument_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.RefreshQcFileList();
        }

        /// <summary>
        /// Re-reads the file list for the combo's current instrument and replaces the grid contents
        /// with it.
        /// </summary>
        private void RefreshQcFileList()
        {
            DbParameter para = DataAccess.CreateParameter();
            para.DbType = System.Data.DbType.String;
            para.ParameterName = "@Instrument";
            // A null selection, as after a failed instrument load, is sent as an empty string.
            para.Value = comboInstrument.SelectedValue != null ? comboInstrument.SelectedValue.ToString() : string.Empty;
            // Recorded before the query runs, so after a failed query the keyboard handler still
            // treats this instrument as listed.
            this.listedInstrument = comboInstrument.SelectedValue;
            
           
                DataTable dt1 = null;
                try
                {
                    dt1 = qcFileList.SynQuery(" Instrument=@Instrument ", para);
                }
                catch (DbException ex)
                {
                    MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // On failure the previous rows stay in the grid.
                    return;
                }
                // Clearing and merging keeps the table object the grid is bound to; Merge's
                // default schema action also adds any columns the query returns that InitDataTable
                // did not define.
                this.dtSource.Rows.Clear();
                this.dtSource.Merge(dt1);
                dataGridViewList.AutoResizeColumns(System.Windows.Forms.DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        /// <summary>
        /// Reads the highlighted row, not the ticked ones, and always closes the dialog afterwards.
        /// </summary>
        private void btnChoose_Click(object sender, EventArgs e)
        {
            QcFileChoosedEventArgs arg = new QcFileChoosedEventArgs();
            if (dataGridViewList.SelectedRows.Count > 0)
            {
                arg.Instrument = comboInstrument.SelectedValue.ToString();
                arg.QcMonth = dataGridViewList.SelectedRows[0].Cells["QcMonth"].Value.ToString();
                arg.FileNo = dataGridViewList.SelectedRows[0].Cells["FileNo"].Value.ToString();
                arg.LotNo = dataGridViewList.SelectedRows[0].Cells["LotNo"].Value.ToString();
                object objExpDate = dataGridViewList.SelectedRows[0].Cells["ExpDate"].Value;
                // A null expiry becomes the earliest date a DateTimePicker accepts, so a
                // subscriber can show it without a range error.
                if (objExpDate == DBNull.Value)
                {
                    arg.ExpDate = DateTimePicker.MinimumDateTime;
                }
                else
                {
                    arg.ExpDate = (DateTime)objExpDate;
                }
                arg.QcLevel = dataGridViewList.SelectedRows[0].Cells["QcLevel"].Value.ToString();
                // ClassCode has no grid column: it is read from the bound row, merged in from the file list.
                arg.ClassCode = ((DataRowView)dataGridViewList.SelectedRows[0].DataBoundItem)["ClassCode"].ToString();

            }           
            if (QcFileChoosed != null)
            {
                QcFileChoosed(this, arg);
            }
            this.Close();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Deletes every ticked row for the current instrument after a confirmation, keeping the
        /// grid in step with the database.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            Boolean haveSelected = false;
            if ( dataGridViewList.Rows.Count <= 0)
            {
                return;
            }
            foreach (DataGridViewRow row in dataGridViewList.Rows)
            {
                // Only records that some row is ticked; the rows themselves are collected in the
                // loop further down.
                if ((bool)(row.Cells["checkColumn"].Value))
                {
                    haveSelected = true;
                }
            }
            if (!haveSelected)
            {
                MessageBox.Show(ResourceManager.GetString("QcFileChooserDialog.CheckFileFirst"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DialogResult dr = DialogResult.None;
            if (haveSelected)
            {
                dr = MessageBox.Show(ResourceManager.GetString("QcFileChooserDialog.ReasureDelete"), MDIParent.HintStr, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            // Any answer other than No goes ahead, and at this point dr always holds the Yes/No
            // reply.
            if (dr == DialogResult.No)
            {
                return;
            }
            // The four parameters are created once and reused; their values are overwritten for
            // each ticked row before the deletes run.
            DbParameter FileNoPara = DataAccess.CreateParameter();
            FileNoPara.DbType = System.Data.DbType.String;
            FileNoPara.ParameterName = "@FileNo";
            DbParameter LotNoPara = DataAccess.CreateParameter();
            LotNoPara.DbType = System.Data.DbType.String;
            LotNoPara.ParameterName = "@LotNo";
            DbParameter QcMonthPara = DataAccess.CreateParameter();
            QcMonthPara.DbType = System.Data.DbType.String;
            QcMonthPara.ParameterName = "@QcMonth";
            DbParameter instrumentPara = DataAccess.CreateParameter();
            instrumentPara.DbType = System.Data.DbType.String;
            instrumentPara.ParameterName = "@Instrument";
            // Each ticked file is removed from three stores in this order, all through the same
            // transaction, with the same four-key filter.
            IDataManager qcItem = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCFILECHOOSERDIALOG_FILESITEM);
            IDataManager qcFileGroupCode = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QCFILECHOOSERDIALOG_FILESGROUPCODE);
            IDataManager qcFile = DataManagerFactroy.CreateDataManager(ComplexDataEnum.GENERAL_FILES);            
            using (DbConnection conn = DataAccess.CreateConnection())
            {
                DbTransaction trans = null;
                try
                {                    
                    conn.Open();
                    trans = conn.BeginTransaction();
                    // Runs backwards because RemoveAt(i) shifts later rows up; going forward with
                    // rows 0 and 1 ticked, removing row 0 moves row 1 to index 0 and the loop, now
                    // at i=1, would skip it.
                    for (int i = this.dataGridViewList.Rows.Count - 1; i >= 0; i--)
                    {
                        if ((bool)(dataGridViewList.Rows[i].Cells["checkColumn"].Value))
                        {
                            FileNoPara.Value = dataGridViewList.Rows[i].Cells["FileNo"].Value;
                            LotNoPara.Value = dataGridViewList.Rows[i].Cells["LotNo"].Value;
                            QcMonthPara.Value = dataGridViewList.Rows[i].Cells["QcMonth"].Value;
                            // The combo's value; the notification below uses its Text, which is
                            // the same name because display and value members match.
                            instrumentPara.Value = comboInstrument.SelectedValue;                         
                            qcItem.SyncDelete(trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", FileNoPara, LotNoPara, QcMonthPara, instrumentPara);
                            qcFileGroupCode.SyncDelete(trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", FileNoPara, LotNoPara, QcMonthPara, instrumentPara);
                            qcFile.SyncDelete(trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", FileNoPara, LotNoPara, QcMonthPara, instrumentPara);
                            QcFileChoosedEventArgs arg = new QcFileChoosedEventArgs();
                            if (QcFileDelete != null)
                            {
                                object objExpDate = dataGridViewList.Rows[i].Cells["ExpDate"].Value;
                                if (objExpDate == DBNull.Value)
                                {
                                    arg.ExpDate = DateTimePicker.MinimumDateTime;
                                }
                                else
                                {
                                    arg.ExpDate = (DateTime)objExpDate;
                                }
                                arg.FileNo = dataGridViewList.Rows[i].Cells["FileNo"].Value.ToString();
                                arg.Instrument = comboInstrument.Text;
                                arg.LotNo = dataGridViewList.Rows[i].Cells["LotNo"].Value.ToString();
                                arg.QcLevel = dataGridViewList.Rows[i].Cells["QcLevel"].Value.ToString();
                                arg.QcMonth = dataGridViewList.Rows[i].Cells["QcMonth"].Value.ToString();
                                QcFileDelete(this, arg);
                            }
                            dataGridViewList.Rows.RemoveAt(i);
                        }
                    }
                    // One commit covers every row deleted in this click.
                    trans.Commit();
                }                
                catch (DbException dbe)
                {
                    // trans is null when the failure happened while opening the connection or
                    // starting the transaction.
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    MessageBox.Show(dbe.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Runs on every path, including after a commit or a rollback.
                    conn.Close();
                }
            }
        }
        
        /// <summary>
        /// Builds a fresh table and assigns it through the ref parameter, so the dtSource field
        /// itself is replaced.
        /// </summary>
        private void InitDataTable(ref DataTable dt)
        {
            dt = new DataTable("QCInput");
            DataColumn dc = new DataColumn();
            dc.ColumnName = "QcMonth";
            dc.DataType = typeof(string);
            // The text columns default to an empty string and are limited to 50 characters.
            dc.MaxLength = 50;
            dc.DefaultValue = "";
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = "FileNo";
            dc.DataType = typeof(string);
            dc.MaxLength = 50;
            dc.DefaultValue = "";
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = "LotNo";
            dc.DataType = typeof(string);
            dc.MaxLength = 50;
            dc.DefaultValue = "";
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = "ExpDate";
            // No default value, so a row lacking an expiry holds DBNull, which is why both
            // handlers test for DBNull before casting.
            dc.DataType = typeof(DateTime);
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.ColumnName = "QcLevel";
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dc.MaxLength = 50;
            dt.Columns.Add(dc);
            dc = new DataColumn();
            // Holds the row tick; defaulting to false lets the (bool) casts in the key and delete
            // handlers succeed on rows added by Merge.
            dc.ColumnName = "checkColumn";
            dc.DataType = typeof(bool);
            dc.DefaultValue = false;
            dt.Columns.Add(dc);
        }

        #region MultiLanguage

        /// <summary>
        /// 功能：读入语言资源文件，并将语言资源文件的值赋给控件对应的属性值
        /// </summary>
        public void InitMultiLanguage()
        {
            // Called from the constructor after InitializeComponent, so these resource strings
            // replace the designer's literal texts; each key is the dialog name followed by the
            // control and property name.
            checkColumn.HeaderText = ResourceManager.GetString("QcFileChooserDialog.checkColumn.HeaderText");
            QcMonth.HeaderText = ResourceManager.GetString("QcFileChooserDialog.QcMonth.HeaderText");
            FileNo.HeaderText = ResourceManager.GetString("QcFileChooserDialog.FileNo.HeaderText");
            LotNo.HeaderText = ResourceManager.GetString("QcFileChooserDialog.LotNo.HeaderText");
            ExpDate.HeaderText = ResourceManager.GetString("QcFileChooserDialog.ExpDate.HeaderText");
            QcLevel.HeaderText = ResourceManager.GetString("QcFileChooserDialog.QcLevel.HeaderText");
            btnExit.Text = ResourceManager.GetString("QcFileChooserDialog.btnExit.Text");
            btnChoose.Text = ResourceManager.GetString("QcFileChooserDialog.btnChoose.Text");
            btnDelete.Text = ResourceManager.GetString("QcFileChooserDialog.btnDelete.Text");
            lblInstrument.Text = ResourceManager.GetString("QcFileChooserDialog.lblInstrument.Text");
            this.Text = ResourceManager.GetString("QcFileChooserDialog.Text");
        }
        #endregion
    }
}
