/*
 * Lets the user choose which quality-control items of one class are in use, put them in order, and
 * write each item's order and selection flag back to the database. When the form loads, two
 * DataTables are read from a view, one per IsSelected value, and bound to the two grids. The
 * in-use list is then renumbered 1..n. The arrow buttons move rows between the tables and renumber
 * them, and the up/down buttons swap the order values of neighbouring rows. Each move sets
 * IsItemChanged and UpdateAll clears it. Closing the form while it is set asks whether to save,
 * and saving updates every row of both tables one at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

using Quavito.DAL;

using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.FunctionLayer.LogManager;

namespace LabInfoSystem.UI.QC
{
    public partial class QcItemsOrderForm : Form
    {
        /// <summary>
        /// Replaced by the constructor argument. Every filter built from it maps CHE to "ClassCode
        /// = 0" and any other value to "ClassCode = 1".
        /// </summary>
        private ClassCode ccToList = Quavito.DAL.ClassCode.CHE;

        /// <summary>
        /// Reads go through the view and writes go to the table, and both use the same
        /// ClassCode/ItemID keys.
        /// </summary>
        ISqlOperation ISqlQcItemsOrder_View = new CSqlOperation("QcItemsOrderView");
        ISqlOperation ISqlQcItemsOrder_Table = new CSqlOperation("tblQcItemsOrder");

        /// <summary>
        /// Unused items (IsSelected = 0) and in-use items (IsSelected = 1). Each table is bound to
        /// one grid and stays null if the first query fails.
        /// </summary>
        private DataTable dtUnUsedItems = null;
        private DataTable dtInUseItems = null;
        /// <summary>
        /// Set by every add, remove, up or down, and cleared by UpdateAll. OnFormClosing prompts
        /// only while it is true.
        /// </summary>
        private bool IsItemChanged = false;

        public QcItemsOrderForm(ClassCode code)
        {
            
            InitializeComponent();
            // Runs after InitializeComponent so the resource texts overwrite the designer's. The
            // data itself is not read until the Load event, by which time ccToList holds the
            // argument.
            InitMultiLanguage();
            ccToList = code; 
        }

        /// <summary>
        /// Each designer column is tied by name to one of the six fields before DataSource is set.
        /// The in-use grid's "Ex" columns map to the same field names as the unused grid's columns.
        /// </summary>
        private void InitDgvDataSource()
        {
            InitDataSource();

            dgv_QcItems_UnUsed.Columns["ClassCode"].DataPropertyName = "ClassCode";
            dgv_QcItems_UnUsed.Columns["ItemName"].DataPropertyName = "ItemName";
            dgv_QcItems_UnUsed.Columns["ItemID"].DataPropertyName = "ItemID";
            dgv_QcItems_UnUsed.Columns["ItemCode"].DataPropertyName = "ItemCode";
            dgv_QcItems_UnUsed.Columns["QcOrder"].DataPropertyName = "QcOrder";
            dgv_QcItems_UnUsed.Columns["IsSelected"].DataPropertyName = "IsSelected";

            dgv_QcItems_UnUsed.DataSource = dtUnUsedItems;

            dgv_QcItems_InUse.Columns["ClassCodeEx"].DataPropertyName = "ClassCode";
            dgv_QcItems_InUse.Columns["ItemNameEx"].DataPropertyName = "ItemName";
            dgv_QcItems_InUse.Columns["ItemIDEx"].DataPropertyName = "ItemID";
            dgv_QcItems_InUse.Columns["ItemCodeEx"].DataPropertyName = "ItemCode";
            dgv_QcItems_InUse.Columns["QcOrderEx"].DataPropertyName = "QcOrder";
            dgv_QcItems_InUse.Columns["IsSelectedEx"].DataPropertyName = "IsSelected";

            dgv_QcItems_InUse.DataSource = dtInUseItems; 

            // Renumbers by grid row order, which follows the QcOrder ASC sort set in
            // InitDataSource.
            SetItemOrderNum();
        }

        private void InitDataSource()
        {
            //从数据库中加载出所有质控项目
            string[] strFields = new string[] { "ClassCode", "ItemName", "ItemID", "ItemCode", "QcOrder", "IsSelected" };
            try
            {
                // For CHE the first query's filter becomes "ClassCode = 0 and IsSelected = 0".
                string strCond_ClassCode = ccToList == Quavito.DAL.ClassCode.CHE ? "ClassCode = 0" : "ClassCode = 1";
                dtUnUsedItems = ISqlQcItemsOrder_View.Query(strFields, strCond_ClassCode + " and IsSelected = 0");
                dtInUseItems = ISqlQcItemsOrder_View.Query(strFields, strCond_ClassCode + " and IsSelected = 1");
                // Marks the loaded rows as unchanged. UpdateAll does not depend on row states
                // because it writes every row.
                dtUnUsedItems.AcceptChanges();
                dtInUseItems.AcceptChanges();
                // A bound DataTable is shown through its DefaultView, so this sort sets the in-use
                // grid's row order. Changing a QcOrder value moves that row in the grid.
                dtInUseItems.DefaultView.Sort = "QcOrder ASC";
            }
            catch (SqlConnectionErrorException se)
            {
                // After either catch the tables keep their previous values, which are null on
                // first load. SetItemOrderNum checks for that.
                System.Windows.Forms.MessageBox.Show(se.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception se)
            {
                MessageBox.Show(se.ToString());
            }
            
        }

        /// <summary>
        /// Writes 1..n into QcOrderEx in displayed order. For example, stored orders 2, 5, 9 become
        /// 1, 2, 3. The commit and AcceptChanges push the cell values into the bound rows.
        /// </summary>
        private void SetItemOrderNum()
        { 
            //设置显示顺序为一个自然计数
            if (dtInUseItems != null)
            {
                int Index = 0;
                for (Index = 0; Index < dgv_QcItems_InUse.Rows.Count; Index++)
                {
                    dgv_QcItems_InUse.Rows[Index].Cells["QcOrderEx"].Value = Index + 1;
                }

                dgv_QcItems_InUse.CommitEdit(DataGridViewDataErrorContexts.Commit);
                dtInUseItems.AcceptChanges();
            }
        }

        /// <summary>
        /// Copies each selected in-use row into the unused table with order 0 and flag 0, then
        /// deletes the originals by ItemID. When the grid holds a single row, the move is refused
        /// with a message.
        /// </summary>
        private void MoveToUnAvailList()
        { 
            //将质控项目由常用列表中转移出去
            if (dgv_QcItems_InUse.SelectedRows.Count == 0)
            {
                return;
            }
            if (dgv_QcItems_InUse.Rows.Count == 1)
            {
                MessageBox.Show(ResourceManager.GetString("QcItemsOrderForm.Message.OneItemAtLeast"));
                return;
            }

            //弄一个用来保存常用ItemID列表
            List<int> lIndex = new List<int>();

            DataRow tempRow;

            foreach (DataGridViewRow row in dgv_QcItems_InUse.SelectedRows)
            {
                tempRow = dtUnUsedItems.NewRow();

                tempRow["ClassCode"] = row.Cells["ClassCodeEx"].Value;
                tempRow["ItemName"] = row.Cells["ItemNameEx"].Value;
                tempRow["ItemID"] = row.Cells["ItemIDEx"].Value;
                tempRow["ItemCode"] = row.Cells["ItemCodeEx"].Value;
                tempRow["QcOrder"] = 0;
                tempRow["IsSelected"] = 0;

                dtUnUsedItems.Rows.Add(tempRow);

                IsItemChanged = true;

                // The unboxing cast needs ItemID to be stored as an int. Any other type throws
                // InvalidCastException.
                lIndex.Add((int)row.Cells["ItemIDEx"].Value);
            }

            //从常用DataTable中删除相应行
            //用foreach而不用dtInUseItems.Rows.Remove(tempRow)，因为tempRow在foreach中不断变换
            string strCond_ClassCode;
            foreach (int index in lIndex)
            {
                strCond_ClassCode = ccToList == Quavito.DAL.ClassCode.CHE ? "ClassCode = 0" : "ClassCode = 1";
                // DataTable.Select returns an empty array when nothing matches, so an ItemID not
                // found leaves the table unchanged.
                DataRow[] tempRows = dtInUseItems.Select(strCond_ClassCode + " and ItemID=" + index);
                if (tempRows != null)
                {
                    foreach (DataRow row in tempRows)
                        dtInUseItems.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// The reverse of MoveToUnAvailList: selected unused rows become in-use rows with flag 1,
        /// and their originals are deleted by ItemID after the copy loop.
        /// </summary>
        private void MoveToAvailList()
        {
            // 将质控项目从可用列表中转移到常用列表中
            if (dgv_QcItems_UnUsed.SelectedRows.Count == 0)
            {
                return;
            }
            //弄一个用来保存常用项目的列表
            List<int> lIndex = new List<int>();

            DataRow tempRow;

            foreach (DataGridViewRow row in dgv_QcItems_UnUsed.SelectedRows)
            {
                tempRow = dtInUseItems.NewRow();

                tempRow["ClassCode"] = row.Cells["ClassCode"].Value;
                tempRow["ItemName"] = row.Cells["ItemName"].Value;
                tempRow["ItemID"] = row.Cells["ItemID"].Value;
                tempRow["ItemCode"] = row.Cells["ItemCode"].Value;
                // Puts each new row after the existing ones. With 3 rows the first added row gets
                // 4, and a second row in the same click gets 5 because Rows.Count has grown.
                // btn_Add_Click then renumbers.
                tempRow["QcOrder"] = dtInUseItems.Rows.Count + 1;
                tempRow["IsSelected"] = 1;

                dtInUseItems.Rows.Add(tempRow);

                IsItemChanged = true;

                lIndex.Add((int)row.Cells["ItemID"].Value);
            }

            //从可用DataTable中删除相应行
            //用foreach而不用dtUnUsedItems.Rows.Remove(tempRow)，因为tempRow在foreach中不断变换
            string strCond_ClassCode;
            foreach (int index in lIndex)
            {
                strCond_ClassCode = ccToList == Quavito.DAL.ClassCode.CHE ? "ClassCode = 0" : "ClassCode = 1";
                DataRow[] tempRows = dtUnUsedItems.Select(strCond_ClassCode + " and ItemID=" + index);
                if (tempRows != null)
                {
                    foreach (DataRow row in tempRows)
                        dtUnUsedItems.Rows.Remove(row);
                }
            }

        }

        /// <summary>
        /// Works only with exactly one selected row. Swapping QcOrderEx with the row above reorders
        /// the sorted view. For example, with orders 1, 2, 3 and index 2 selected, the item gets
        /// order 2 and shows at index 1.
        /// </summary>
        private void MoveUp()
        {
            //将质控项目在常用列表中往上移位
            if (dgv_QcItems_InUse.SelectedRows.Count != 1)
                return;

            DataGridViewRow selectedRow = dgv_QcItems_InUse.SelectedRows[0];
            int colIndex = dgv_QcItems_InUse.CurrentCell.ColumnIndex;
            int rowIndex = selectedRow.Index;

            //已经是第一行
            if (rowIndex == 0)
                return;

            DataGridViewRow upRow = dgv_QcItems_InUse.Rows[rowIndex - 1];

            int tempOrder;
            tempOrder = (int)selectedRow.Cells["QcOrderEx"].Value;
            selectedRow.Cells["QcOrderEx"].Value = upRow.Cells["QcOrderEx"].Value;
            upRow.Cells["QcOrderEx"].Value = tempOrder;

            dgv_QcItems_InUse.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dtInUseItems.AcceptChanges();

            IsItemChanged = true;

            // Moves the current cell, in the same column, to the new position so the selection
            // follows the moved item.
            dgv_QcItems_InUse.CurrentCell = dgv_QcItems_InUse.Rows[rowIndex - 1].Cells[colIndex];

        }

        /// <summary>
        /// Mirror of MoveUp. Here upRow is the row below, and the last row cannot move down.
        /// </summary>
        private void MoveDown()
        {
            //将项目在常用列表中上往下移位
            if (dgv_QcItems_InUse.SelectedRows.Count != 1)
                return;
            DataGridViewRow selectedRow = dgv_QcItems_InUse.SelectedRows[0];
            int colIndex = dgv_QcItems_InUse.CurrentCell.ColumnIndex;
            int rowIndex = selectedRow.Index;

            //最后一行
            if (rowIndex == dgv_QcItems_InUse.Rows.Count - 1)
                return;

            DataGridViewRow upRow = dgv_QcItems_InUse.Rows[rowIndex + 1];

            int tempOrder;
            tempOrder = (int)selectedRow.Cells["QcOrderEx"].Value;
            selectedRow.Cells["QcOrderEx"].Value = upRow.Cells["QcOrderEx"].Value;
            upRow.Cells["QcOrderEx"].Value = tempOrder;
            
            dgv_QcItems_InUse.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dtInUseItems.AcceptChanges();

            IsItemChanged = true;

            dgv_QcItems_InUse.CurrentCell = dgv_QcItems_InUse.Rows[rowIndex+1].Cells[colIndex];
        }

        private bool UpdateItem(DataRow row)
        {
            List<SqlParameter> param = new List<SqlParameter>();
            int sel = (int)row["IsSelected"];

            SqlParameter sp = new SqlParameter();
            sp.ParameterName = "@QcOrder";
            sp.SqlDbType = SqlDbType.Int;
            sp.SqlValue = (int)row["QcOrder"];
            param.Add(sp);

            sp = new SqlParameter();
            sp.ParameterName = "@IsSelected";
            sp.SqlDbType = SqlDbType.Int;
            sp.SqlValue = sel;
            param.Add(sp);

            string strCond_ClassCode = ccToList == Quavito.DAL.ClassCode.CHE ? "ClassCode = 0": "ClassCode = 1"; 
            string strCond = strCond_ClassCode + " and ItemID=" + (int)row["ItemID"];

            return ISqlQcItemsOrder_Table.UpDate(param, strCond, new SqlParameter[1]);
        }

        /// <summary>
        /// The &amp;= operator, unlike &amp;&amp;, tries every row even after a failure. The result
        /// is true only if all updates succeed. IsItemChanged is cleared whatever the result.
        /// </summary>
        private bool UpdateAll()
        {
            bool done = true;

            foreach (DataRow row in dtInUseItems.Rows)
                done &= UpdateItem(row);

            foreach (DataRow row in dtUnUsedItems.Rows)
                done &= UpdateItem(row);

            IsItemChanged = false;
            return done;
        }

        private void btn_Up_Click(object sender, EventArgs e)
        {
            MoveUp();
        }

        private void btn_Down_Click(object sender, EventArgs e)
        {
            MoveDown();
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            MoveToAvailList();
            SetItemOrderNum();
        }

        private void btn_Remove_Click(object sender, EventArgs e)
        {
            MoveToUnAvailList();
            SetItemOrderNum();
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // On success the message is shown and the form is disposed. On failure nothing is
            // shown here, and UpdateAll has already cleared IsItemChanged.
            bool done = this.UpdateAll();
            if (done)
                MessageBox.Show(ResourceManager.GetString("QcItemsOrderForm.SaveSucc.info"));
            if(done)
                this.Dispose();
        }

        /// <summary>
        /// Closing comes from the Cancel DialogResult set on this button in the designer, which
        /// closes the form when it is shown as a dialog. That runs OnFormClosing and its save
        /// prompt.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            
        }

        private void QcItemsOrderForm_Load(object sender, EventArgs e)
        {
            InitDgvDataSource();
        }

        /// <summary>
        /// Yes saves, and if the save fails the close is cancelled. No closes without saving and
        /// reports Cancel. The third choice keeps the form open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (IsItemChanged)
            {
                string caption = ResourceManager.GetString("ButtonEventHandler.SaveHintCaption.Text");
                string message = ResourceManager.GetString("ButtonEventHandler.SaveHintMessage.Text");
                DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel);

                if (DialogResult.Yes == result)
                {
                    // A failed save is told, and the form stays open.
                    if (!UpdateAll())
                    {
                        MessageBox.Show(FunctionLayer.DictionaryManager.dgvOperation.SaveFailed);
                        e.Cancel = true;
                    }
                }
                else if (DialogResult.No == result)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    e.Cancel = true;
                }
            }

            // Called after e.Cancel is decided so FormClosing handlers see the final value.
            base.OnFormClosing(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 0x100 is the Win32 key-down message, so Escape closes the form through the same path
            // as the close box, save prompt included.
            if (msg.Msg == 0x100 && keyData == Keys.Escape)
            {
                this.Close();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #region Class InitMulitLanguage

        /// <summary>
        /// Replaces label, button and column header texts with resource strings looked up by
        /// "QcItemsOrderForm.&lt;control&gt;.&lt;property&gt;" keys. It is called from the
        /// constructor.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.lbl_Org.Text = ResourceManager.GetString("QcItemsOrderForm.lbl_Org.Text");
            this.lbl_CurrentItems.Text = ResourceManager.GetString("QcItemsOrderForm.lbl_CurrentItems.Text");
            this.btn_Save.Text = ResourceManager.GetString("QcItemsOrderForm.btn_Save.Text");
            this.btn_Cancel.Text = ResourceManager.GetString("QcItemsOrderForm.btn_Cancel.Text");
            this.btn_Add.Text = ResourceManager.GetString("QcItemsOrderForm.btn_Add.Text");
            this.btn_Remove.Text = ResourceManager.GetString("QcItemsOrderForm.btn_Remove.Text");

            this.ClassCode.HeaderText = ResourceManager.GetString("QcItemsOrderForm.ClassCode.HeaderText");
            this.ItemName.HeaderText = ResourceManager.GetString("QcItemsOrderForm.ItemName.HeaderText");
            this.ItemID.HeaderText = ResourceManager.GetString("QcItemsOrderForm.ItemID.HeaderText");
            this.ItemCode.HeaderText = ResourceManager.GetString("QcItemsOrderForm.ItemCode.HeaderText");
            this.QcOrder.HeaderText = ResourceManager.GetString("QcItemsOrderForm.QcOrder.HeaderText");
            this.IsSelected.HeaderText = ResourceManager.GetString("QcItemsOrderForm.IsSelected.HeaderText");

            this.ClassCodeEx.HeaderText = ResourceManager.GetString("QcItemsOrderForm.ClassCodeEx.HeaderText");
            this.ItemNameEx.HeaderText = ResourceManager.GetString("QcItemsOrderForm.ItemNameEx.HeaderText");
            this.ItemIDEx.HeaderText = ResourceManager.GetString("QcItemsOrderForm.ItemIDEx.HeaderText");
            this.ItemCodeEx.HeaderText = ResourceManager.GetString("QcItemsOrderForm.ItemCodeEx.HeaderText");
            this.QcOrderEx.HeaderText = ResourceManager.GetString("QcItemsOrderForm.QcOrderEx.HeaderText");
            this.IsSelectedEx.HeaderText = ResourceManager.GetString("QcItemsOrderForm.IsSelectedEx.HeaderText");

            this.Text = ResourceManager.GetString("QcItemsOrderForm.Text"); 
        }

        #endregion

    }
}
