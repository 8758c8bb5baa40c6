/*
 * Lets the user edit a table of age units in a grid bound to dtAgeUnit through bs, and hands the
 * result to the report combo boxes when the dialog closes. On load the table schema is built,
 * bound and filled by ExportAndImport.InitializeDataSource, which also supplies the manager fm
 * that saving uses. Before the add, import, save and close actions act on the table, they commit
 * any pending cell edit so that the table's constraints fire as exceptions, and each exception is
 * turned into a message. On close the edited table is trimmed and stored in App.dsxComboBox, and
 * IsReInit and dtCombox tell the caller which path was taken.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Quavito.DAL;
using LabInfoSystem.FunctionLayer.DictionaryManager;
using LabInfoSystem.FunctionLayer.InspectReportManager;

namespace LabInfoSystem
{
    public partial class AgeUnitDialog : Form,INewDataTable 
    {
        private DataTable dtAgeUnit;            //年龄单位表
        private FoundationDataManager fm;                                   //数据管理类
        private BindingSource bs = new BindingSource();
        /// <summary>
        /// ageUnitRepeat, ageUnitIsNull and RevString hold localized message texts, loaded once in
        /// the constructor.
        /// </summary>
        string ageUnitRepeat;
        string ageUnitIsNull;
        string RevString ;
        /// <summary>
        /// Set only when closing succeeds: true when an existing combo table was replaced, false
        /// when a new one was added.
        /// </summary>
        public bool IsReInit;
        public DataTable dtCombox;
        public AgeUnitDialog()
        {
            InitializeComponent();
            InitMultiLanguage();

            ageUnitRepeat = ResourceManager.GetString("AgeUnitDialog.Message.AgeRepeat.Text");
            ageUnitIsNull = ResourceManager.GetString("AgeUnitDialog.Message.AgeNull.Text");
            RevString = ResourceManager.GetString("AgeUnitDialog.Message.AgeReserve.Text");

            // Closing is handled by code instead of the designer, so that every way of closing
            // (the Cancel button, Esc or the window's close box) passes through the
            // validate-and-save prompt.
            this.FormClosing += new FormClosingEventHandler(AgeUnitDialog_FormClosing);
        }
        /// <summary>
        /// 按Esc结束编辑
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) 
        {
            // 256 is WM_KEYDOWN. Ending the edit before base processing commits the cell value
            // first, because Esc can then trigger the form's CancelButton and start closing.
            if (msg.Msg == 256 && keyData == Keys.Escape) 
            {
                dgvAgeUnitSet.EndEdit();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// 关闭前询问是否保存改动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AgeUnitDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // An invalid pending edit blocks closing completely; CheckError has already shown the
            // reason.
            if (CheckError())
            {
                // SaveData is passed as a callback, so ClickCancel can save before the dialog
                // exits; its bool result reports whether saving worked.
                SaveDataFunction save = new SaveDataFunction(SaveData);
                //两种情况：1.确定按Cancel退出，2.直接关闭对话框退出
                if (ButtonEventHandler.ClickCancel(dtAgeUnit,save))
                {
                    // Rows must be purged before the Display column that marks them is removed.
                    dgvOperation.DeleteUnVisibleRows(dtAgeUnit);//退出时，清除所有标记要删除的行
                    // Only AgeUnitName, FirstMnemonic and SecondMnemonic are left for the combo
                    // table. AcceptChanges then clears the row states, so the trimmed table no
                    // longer appears modified.
                    dtAgeUnit.Columns.Remove("Display");
                    dtAgeUnit.Columns.Remove("AgeUnitCode");
                    dtAgeUnit.Columns.Remove("Remark");
                    dtAgeUnit.AcceptChanges();
                    //重新计算报告单的年龄类型名称 
                    string k = ControlNames.comboAgeType.ToString();
                    if (App.dsxComboBox.Tables.Contains(k))
                    {
                        // The path through the existing table replaces it in place, so IsReInit =
                        // true tells the caller to rebuild the combo boxes that use it.
                        dtCombox = dtAgeUnit;
                        dgvOperation.ReplaceComboTable(dtAgeUnit, k);
                        IsReInit = true; 
                    }
                    else
                    {
                        // Clone copies only the schema, and Merge then copies the rows. This gives
                        // the combo data set its own table named k, separate from dtAgeUnit.
                        DataTable dt = dtAgeUnit.Clone();
                        dt.TableName = k;
                        dt.Merge(dtAgeUnit);
                        App.dsxComboBox.Tables.Add(dt);
                        IsReInit = false;
                    }
                }
                else
                {
                    // The user declined in ClickCancel, so the dialog stays open with its edits
                    // intact.
                    e.Cancel = true;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }
        #region 事件处理
        private void AgeUnitDialog_Load(object sender, EventArgs e)
        {
            //建立年龄单位数据表，并与年龄单位数据DataGridView绑定
            InitializeDataTable(ref dtAgeUnit);
            // The schema must exist before the columns are built and before binding, and the grid
            // is bound through bs so that bs.EndEdit can later push edits into the table.
            dgvOperation.InitializeDgvColumns(dtAgeUnit, dgvAgeUnitSet);
            dgvAgeUnitSet.DataError += new DataGridViewDataErrorEventHandler(ExportAndImport .DataErrorBS);
            bs.DataSource = dtAgeUnit;
            dgvAgeUnitSet.DataSource = bs;
            ExportAndImport.InitColumnsName("AgeUnitDialog.dgv.Columns.Text", dgvAgeUnitSet);
            // This needs the bound columns to exist already, so it must run after binding and
            // InitColumnsName.
            this.dgvAgeUnitSet.Columns[1].ReadOnly = true;

            bool success;
            // On failure only a message is shown; the dialog stays open with an empty table.
            success = ExportAndImport.InitializeDataSource(FoundationDataEnum.ageunit, dtAgeUnit, out fm);
            if (!success)
            {
                MessageBox.Show(dgvOperation.ConnectionFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 窗体内源于新增行的数据格式验证
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            bool isNotError = true;

            // A duplicate AgeUnitName breaks the primary key and throws ConstraintException. A
            // null in a non-null column throws NoNullAllowedException. Unlike SaveData and
            // CheckError, this method does not call CancelEdit, so the entered value stays for the
            // user to correct.
            try
            {
                //提交结束编辑状态，才能进行输入验证
                dgvAgeUnitSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
            }
            catch (ConstraintException) 
            {
                MessageBox.Show(ageUnitRepeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                isNotError = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(ageUnitIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                isNotError = false;
            }

            if (isNotError)
            {
                // Checks only the current row before a new one is appended, so one blank row at a
                // time is rejected.
                if (!dgvOperation.CheckCurrentRowNullInput(dtAgeUnit, dgvAgeUnitSet))
                {
                    MessageBox.Show(ageUnitIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ButtonEventHandler.ClickAddEx(dtAgeUnit, dgvAgeUnitSet);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            // Nothing is selected, so nothing happens and no confirmation is asked.
            if (dgvAgeUnitSet.SelectedRows.Count == 0)
            {
                return;
            }
            // Only Yes goes on; No, Cancel and closing the box all abort.
            if (DialogResult.Yes != MessageBox.Show(dgvOperation.CheckDeleteData, MDIParent.HintStr, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                return;
            }
            foreach (DataGridViewRow dgvr in dgvAgeUnitSet.SelectedRows)
            {
                if (dgvr.IsNewRow)
                {
                    continue;
                }
                string s;
                // Codes 1 to 4 are reserved and cannot be deleted; each such row gets its own
                // message and stays. For example, if rows with codes 2 and 7 are selected, row 2
                // reports its name plus RevString and row 7 is removed.
                switch ((int)dgvr.Cells["AgeUnitCode"].Value)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        s = dgvr.Cells["AgeUnitName"].Value.ToString() + RevString;
                        MessageBox.Show(s, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    default:
                        dgvOperation.RemoveBoundRow(dgvr);
                        continue;
                }
                
            }
        }
        #endregion

       
        //创建年龄单位字典表
        public void InitializeDataTable(ref DataTable dt)
        {
            // Row name comparisons, including the primary key, are case-sensitive, so "Y" and "y"
            // count as different names.
            dt = new DataTable("AgeUnit");
            dt.CaseSensitive = true;
            DataColumn dc = new DataColumn();

            dc.ColumnName = "Display";
            dc.DataType = typeof(bool);
            dt.Columns.Add(dc);
            // These settings are made after Add but still apply to the column object, so new rows
            // start visible and Display never holds null.
            dc.DefaultValue = true;
            dc.AllowDBNull = false;

            #region 列表中显示的列
            dc = new DataColumn();
            dc.DataType = typeof(int);
            // New rows added in the grid get generated codes starting at 1.
            dc.AutoIncrementSeed = 1;
            dc.AutoIncrement = true;
            dc.ColumnName = "AgeUnitCode";
            dc.AllowDBNull = false;
            dt.Columns.Add(dc);

            dc = new DataColumn("AgeUnitName");
            dc.DataType = typeof(string);
            dc.AllowDBNull = false;
            // A new row starts with an empty name instead of null, so an untouched name doesn't
            // raise NoNullAllowedException; the later null-input checks are what catch it.
            dc.DefaultValue = "";
            dc.MaxLength = 10;
            dt.Columns.Add(dc);

            dc = new DataColumn("FirstMnemonic");
            dc.MaxLength = 10;
            dc.DataType = typeof(string);
            dc.AllowDBNull = true;
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            dc = new DataColumn("SecondMnemonic");
            dc.MaxLength = 10;
            dc.DataType = typeof(string);
            dc.AllowDBNull = true;
            // This column has no default, so it stays null in new rows.
            dt.Columns.Add(dc);

            dc = new DataColumn("Remark");
            dc.MaxLength = 50;
            dc.DataType = typeof(string);
            dc.DefaultValue = "";
            dc.AllowDBNull = true;
            dt.Columns.Add(dc);

            // Index 2 is AgeUnitName, so names must be unique within the table.
            dt.PrimaryKey = new DataColumn[] { dt.Columns[2] };//不允许重复的列
            #endregion
        }

        #region 数据导入导出
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Pending edits must be valid before the import changes the table.
            if (!CheckError())
                return;
            ButtonEventHandler.ClickImport(dtAgeUnit);
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // An empty grid makes export do nothing, without any message.
            if (dgvAgeUnitSet.Rows.Count==0)
            {
                return;
            }
            if (!CheckError())
                return;
            ButtonEventHandler.ClickExport(dtAgeUnit);

        }

        #endregion
        /// <summary>
        /// 当用户直接点击保存按钮，保存年龄单位表的数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // An empty table is never saved, so clicking Save gives no message.
            if (dtAgeUnit.Rows.Count > 0)
            {
                SaveData();
            }
        }

        /// <summary>
        /// Commits and validates the edit, then saves through fm. Its bool tells the close path
        /// whether it may exit.
        /// </summary>
        private bool SaveData()
        {
            #region 保存的完整性
            bool NotError = true;

            try
            {
                //提交结束编辑状态，才能进行输入验证
                dgvAgeUnitSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
            }
            catch (ConstraintException)
            {
                MessageBox.Show(ageUnitRepeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The grid's current edit is reverted, so the bad value is discarded instead of
                // left in the cell.
                dgvAgeUnitSet.CancelEdit();
                NotError = false;
            }
            catch (NoNullAllowedException)
            {
                dgvAgeUnitSet.CancelEdit();
                MessageBox.Show(ageUnitIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                NotError = false;
            }
            if (!NotError)
            {
                return false;
            }
            // Checks the whole table, not just the current row.
            if (!dgvOperation.CheckInputIsRight(dtAgeUnit))
            {
                MessageBox.Show(ageUnitIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            #endregion

            NotError = ButtonEventHandler.ClickSaveEx(dtAgeUnit, dgvAgeUnitSet,fm);

            if (NotError)
            {
                MessageBox.Show(dgvOperation.SaveComplete, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return true;
            }
            else
            {
                MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            
        }

        //确认修改的有效性
        private bool CheckError()
        {
            bool NotError = true;

            try
            {
                //提交结束编辑状态，才能进行输入验证
                dgvAgeUnitSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                dgvAgeUnitSet.EndEdit();
                bs.EndEdit();
            }
            catch (ConstraintException)
            {
                MessageBox.Show(ageUnitRepeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                dgvAgeUnitSet.CancelEdit();
                NotError = false;
            }
            catch (NoNullAllowedException)
            {
                dgvAgeUnitSet.CancelEdit();
                MessageBox.Show(ageUnitIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                NotError = false;
            }
            if (!NotError)
            {
                return false;
            }
            if (!dgvOperation.CheckInputIsRight(dtAgeUnit))
            {
                MessageBox.Show(ageUnitIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }
    }
}
