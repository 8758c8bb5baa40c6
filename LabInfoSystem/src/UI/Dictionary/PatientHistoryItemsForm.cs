/*
 * Lets the user move items between two grids and saves each item's IsSelected flag. One grid shows
 * items with IsSelected 0 and the other shows items with IsSelected 1, both read from the same
 * view and filtered to ClassCode 0 or 1 depending on the ClassCode given to the constructor. On
 * Load, two DataTables are filled and bound to the grids. The arrow buttons move the selected rows
 * between the tables in memory only and set IsItemChanged. Save, or choosing Yes when closing with
 * changes, writes the IsSelected value of every row in both tables back to the table one row at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem;
using LabInfoSystem.FunctionLayer.LogManager;
using System.Data.SqlClient;
using LabInfoSystem.TechPlatform.ExceptionHandle;
namespace LabInfoSystem.UI.Dictionary
{
    public partial class PatientHistoryItemsForm : Form
    {
        /// <summary>
        /// Rows with IsSelected 0, bound to the left grid. Moves add rows to it and remove rows
        /// from it, and UpdateAll writes every row it holds at that time.
        /// </summary>
        private DataTable dtUnUsedItems;
        private DataTable dtInUseItems;
        /// <summary>
        /// Chooses the ClassCode used by the queries, the moves and the updates: FIELD gives 0, and
        /// any other value gives 1.
        /// </summary>
        private ClassCode ccToList;
        /// <summary>
        /// Set by every move and cleared only in UpdateAll. OnFormClosing asks about saving only
        /// while this is true.
        /// </summary>
        private bool IsItemChanged = false;
        /// <summary>
        /// Replaces the designer texts with resource strings. Both grids share the same header
        /// keys, so the two grids always show the same captions.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.lbl_Org.Text = ResourceManager.GetString("PatientHistoryItemsForm.lbl_Org.Text");
            this.lbl_CurrentItems.Text = ResourceManager.GetString("PatientHistoryItemsForm.lbl_CurrentItems.Text");
            this.btn_Save.Text = ResourceManager.GetString("PatientHistoryItemsForm.btn_Save.Text");
            this.btn_Cancel.Text = ResourceManager.GetString("PatientHistoryItemsForm.btn_Cancel.Text");
            this.ClassCode.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.ClassCode.Text");
            this.ItemName.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.ItemName.Text");
            this.ItemID.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.ItemID.Text");
            this.ItemCode.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.ItemCode.Text");
            this.IsSelected.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.IsSelected.Text");
            this.ClassCodeEx.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.ClassCode.Text");
            this.ItemNameEx.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.ItemName.Text");
            this.ItemIDEx.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.ItemID.Text");
            this.ItemCodeEx.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.ItemCode.Text");
            this.IsSelectedEx.HeaderText = ResourceManager.GetString("PatientHistoryItemsForm.IsSelected.Text");
            this.Text = ResourceManager.GetString("PatientHistoryItemsForm.Text");
        }
        /// <summary>
        /// InitializeComponent must run first because InitMultiLanguage writes to the controls it
        /// creates. No data is read here; the grids are filled on Load.
        /// </summary>
        public PatientHistoryItemsForm(ClassCode code)
        {
            InitializeComponent();
            InitMultiLanguage();
            this.ccToList = code;
        }
        #region members
        /// <summary>
        /// Reads go to the view and writes go to the table; both use the same ClassCode and ItemID
        /// filter shape.
        /// </summary>
        ISqlOperation ISqlItemsOrder_View = new LabInfoSystem.FunctionLayer.LogManager.CSqlOperation("dbo.PatientHistoryItemsView");
        ISqlOperation ISqlItemsOrder_Table = new LabInfoSystem.FunctionLayer.LogManager.CSqlOperation("dbo.tblPatientHistoryItems");
        #endregion


        private void tblPatientHistoryItemsForm_Load(object sender, EventArgs e)
        {
            InitDgvDataSource();   
        }

        /// <summary>
        /// The DataPropertyName mappings link the grid columns, including the right grid's "Ex"
        /// names, to the same five data columns, and they are set before each DataSource is
        /// assigned. If InitDataSource failed on the first load, both tables are still null and the
        /// grids are bound to null.
        /// </summary>
        private void InitDgvDataSource()
        {
            InitDataSource();
            
            dgv_Items_UnUsed.Columns["ClassCode"].DataPropertyName = "ClassCode";
            dgv_Items_UnUsed.Columns["ItemName"].DataPropertyName = "ItemName";
            dgv_Items_UnUsed.Columns["ItemID"].DataPropertyName = "ItemID";
            dgv_Items_UnUsed.Columns["ItemCode"].DataPropertyName = "ItemCode";
            dgv_Items_UnUsed.Columns["IsSelected"].DataPropertyName = "IsSelected";
            dgv_Items_UnUsed.DataSource = dtUnUsedItems;
            dgv_Items_InUse.Columns["ClassCodeEx"].DataPropertyName = "ClassCode";
            dgv_Items_InUse.Columns["ItemNameEx"].DataPropertyName = "ItemName";
            dgv_Items_InUse.Columns["ItemIDEx"].DataPropertyName = "ItemID";
            dgv_Items_InUse.Columns["ItemCodeEx"].DataPropertyName = "ItemCode";
            dgv_Items_InUse.Columns["IsSelectedEx"].DataPropertyName = "IsSelected";
            dgv_Items_InUse.DataSource = dtInUseItems;
        }

        /// <summary>
        /// Both queries select the same five columns. AcceptChanges marks the loaded rows as
        /// unchanged. A failure is reported in a message box and leaves the tables as they were
        /// before.
        /// </summary>
        private void InitDataSource()
        {
            string[] strSelect = { "ClassCode", "ItemName", "ItemID", "ItemCode", "IsSelected" };
            try
            {
                string strCondition;
                if (ccToList == Quavito.DAL.ClassCode.FIELD)
                    strCondition = "ClassCode = 0";
                else
                    strCondition = "ClassCode = 1";
                // The two queries differ only in the IsSelected value (0 or 1), so together they
                // split the ClassCode's items between the two grids.
                dtUnUsedItems = ISqlItemsOrder_View.Query(strSelect, strCondition + "and IsSelected = 0", new SqlParameter[0]);
                dtInUseItems = ISqlItemsOrder_View.Query(strSelect, strCondition + "and IsSelected = 1", new SqlParameter[0]);

                dtUnUsedItems.AcceptChanges();
                dtInUseItems.AcceptChanges();
            }
            catch (SqlConnectionErrorException sqlExp)
            {
                MessageBox.Show(sqlExp.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// Copies each selected row of the right grid into dtUnUsedItems with IsSelected 0, then
        /// removes the matching rows from dtInUseItems in a second pass. Removing rows from the
        /// bound table inside the first loop would change SelectedRows while it is being
        /// enumerated. For example, selecting items 5 and 7 adds two rows to the left table, then
        /// removes the rows matching ItemID=5 and ItemID=7 from the right one.
        /// </summary>
        private void MoveToUnAvailList()
        {
            if (dgv_Items_InUse.SelectedRows.Count == 0)
                return;
            List<int> idList = new List<int>();
            foreach (DataGridViewRow row in dgv_Items_InUse.SelectedRows)
            {
                DataRow newRow = dtUnUsedItems.NewRow();
                newRow["ClassCode"] = row.Cells["ClassCodeEx"].Value;
                newRow["ItemName"] = row.Cells["ItemNameEx"].Value;
                newRow["ItemID"] = row.Cells["ItemIDEx"].Value;
                newRow["ItemCode"] = row.Cells["ItemCodeEx"].Value;
                newRow["IsSelected"] = 0;
                dtUnUsedItems.Rows.Add(newRow);
                IsItemChanged = true;
                // The cast requires the ItemIDEx cell to hold a boxed int.
                idList.Add((int)row.Cells["ItemIDEx"].Value);//最后需要从InUseDt中删除的itemIdList行
            }
            
            foreach (int id in idList)
            {
                string strFilter;
                if (ccToList == Quavito.DAL.ClassCode.FIELD)
                    strFilter = "ClassCode = 0";
                else
                    strFilter = "ClassCode = 1";
                // Select returns an empty array when nothing matches, so the inner loop then
                // removes nothing; it removes every match.
                DataRow[] rows = dtInUseItems.Select(strFilter + "and ItemID=" + id);
                if (rows != null)
                {
                    foreach (DataRow row in rows)
                    {
                        dtInUseItems.Rows.Remove(row);
                    }
                  
                }
                
            }
        }

        /// <summary>
        /// Mirror of MoveToUnAvailList: selected rows of the left grid are copied into dtInUseItems
        /// with IsSelected 1 and then removed from dtUnUsedItems by ItemID.
        /// </summary>
        private void MoveToAvailList()
        {
            if (dgv_Items_UnUsed.SelectedRows.Count == 0)
                return;
            List<int> idList = new List<int>();
            foreach (DataGridViewRow row in dgv_Items_UnUsed.SelectedRows)
            {
                DataRow newRow = dtInUseItems.NewRow();
                newRow["ClassCode"] = row.Cells["ClassCode"].Value;
                newRow["ItemName"] = row.Cells["ItemName"].Value;
                newRow["ItemID"] = row.Cells["ItemID"].Value;
                newRow["ItemCode"] = row.Cells["ItemCode"].Value;
                newRow["IsSelected"] = 1;
                dtInUseItems.Rows.Add(newRow);
                IsItemChanged = true;
                idList.Add((int)row.Cells["ItemID"].Value);
            }
             
            foreach (int id in idList)
            {
                string strFilter;
                if (ccToList == Quavito.DAL.ClassCode.FIELD)
                    strFilter = "ClassCode = 0";
                else
                    strFilter = "ClassCode = 1";
                DataRow[] rows = dtUnUsedItems.Select(strFilter + "and ItemID=" + id);
                if (rows != null)
                {
                    foreach (DataRow row in rows)
                        dtUnUsedItems.Rows.Remove(row);
                }

            }
        }

 
        private bool UpdateItem(DataRow row)
        {
            List<SqlParameter> FieldValueList = new List<SqlParameter>();
            int ii = (int)row["IsSelected"];
            
            SqlParameter newParm = new SqlParameter();
            newParm = new SqlParameter();
            newParm.ParameterName = "@IsSelected";
            newParm.SqlDbType = SqlDbType.Int;
            newParm.SqlValue = ii;
            FieldValueList.Add(newParm);
            string strFilter;
            if (ccToList == Quavito.DAL.ClassCode.FIELD)
                strFilter = "ClassCode = 0";
            else
                strFilter = "ClassCode = 1";
            strFilter = strFilter + " and ItemID=" + (int)row["ItemID"];
            return ISqlItemsOrder_Table.UpDate(FieldValueList, strFilter, new SqlParameter[1]);
        }

        /// <summary>
        /// Writes every row of both tables, not just the rows that were moved. Because &amp;= on
        /// bool does not short-circuit, UpdateItem runs for every row even after a failure, and the
        /// result is false if any row failed.
        /// </summary>
        private bool UpdateAll()
        {
            bool result = true;
            foreach (DataRow row in dtInUseItems.Rows)
            {
                result &= UpdateItem(row);
            }

            foreach (DataRow row in dtUnUsedItems.Rows)
            {
                result &= UpdateItem(row);
            }

            // The flag is cleared whether or not every update succeeded.
            this.IsItemChanged = false;
            return result;
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            this.MoveToAvailList();
        }

        private void btn_Remove_Click(object sender, EventArgs e)
        {
            this.MoveToUnAvailList();
        }

        /// <summary>
        /// On success the dialog result becomes OK and the form is disposed. On failure the form
        /// stays open and shows the save-failed text.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            bool bRes=UpdateAll();
            MessageBox.Show(bRes ? ResourceManager.GetString("QcItemsOrderForm.SaveSucc.info") : FunctionLayer.DictionaryManager.dgvOperation.SaveFailed);
            if (bRes)
            {
                this.DialogResult = DialogResult.OK;
                this.Dispose();
            }
        }

        /// <summary>
        /// The designer sets this button's DialogResult to Cancel, so in a dialog opened with
        /// ShowDialog a click closes the form through OnFormClosing without any code here.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// The prompt appears only when IsItemChanged is set. base.OnFormClosing runs last, so
        /// FormClosing subscribers see the final value of e.Cancel.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (this.IsItemChanged)
            {
                string strCaption = ResourceManager.GetString("ButtonEventHandler.SaveHintCaption.Text");
                string strMessage = ResourceManager.GetString("ButtonEventHandler.SaveHintMessage.Text");
                // Yes saves and closes with OK (a failed save is told and keeps the dialog open), No
                // discards the changes and closes with Cancel, and Cancel keeps the dialog open.
                DialogResult res=MessageBox.Show(strMessage,strCaption,MessageBoxButtons.YesNoCancel);
                if (DialogResult.Yes == res)
                {
                    if (UpdateAll())
                    {
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show(FunctionLayer.DictionaryManager.dgvOperation.SaveFailed);
                        e.Cancel = true;
                    }
                }
                else if (DialogResult.No == res)
                {
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            base.OnFormClosing(e);
        }
        
        /// <summary>
        /// When the message code is 0x100 and the key is Escape, the form closes through Close, so
        /// the unsaved-changes prompt in OnFormClosing still runs. Returning true marks the key as
        /// handled; all other keys go to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == 0x100)
                if (keyData == Keys.Escape)
                {
                    this.Close();
                    return true;
                }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
