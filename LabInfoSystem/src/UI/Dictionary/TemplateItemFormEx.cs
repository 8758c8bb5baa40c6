/*
 * Lets the user choose which inspection items belong to a template and in what order they print.
 * On load it builds two DataTables in code and fills them from the database: items of the class
 * named by className, and the rows already stored for templateId. Any item already in the template
 * is then removed from the available table. The arrow buttons move rows between the two tables,
 * and Up/Down swap PrintOrder values. Successful moves and every swap set IsItemChanged. Saving
 * deletes all stored rows for the template and reinserts the current set in one serializable
 * transaction, and closing with unsaved changes offers the same save; templateId and className
 * must be set before the form loads.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using LabInfoSystem.FunctionLayer;
using LabInfoSystem.FunctionLayer.DictionaryManager;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.TechPlatform.ExceptionHandle;

#endregion

namespace LabInfoSystem.UI.Dictionary
{
    public partial class TemplateItemFormEx : Form
    {
        #region 字段

        /// <summary>
        /// Items still available to add, bound to dgv_PrjItems; keyed on ID, so Find in
        /// InitDataSource and the duplicate check in btn_Remove_Click work by the item's ID.
        /// </summary>
        private DataTable dtOrgItems;
        /// <summary>
        /// Items in the template, bound to dgv_TplItems and shown through its DefaultView sorted by
        /// PrintOrder; keyed on ItemCode, so two items with the same code cannot both be in the
        /// template, and because CaseSensitive keeps its default of false, codes differing only in
        /// letter case count as the same key.
        /// </summary>
        private DataTable dtCurrentItems;
        /// <summary>
        /// OnFormClosing asks whether to save while this is true; btn_Save_Click clears it after a
        /// successful commit so that prompt is skipped.
        /// </summary>
        private bool IsItemChanged;
        /// <summary>
        /// Reads the available items, filtered by class name.
        /// </summary>
        private ISqlOperation IsqlP = new CSqlOperation("tblInspectItems");
        /// <summary>
        /// Reads the rows already stored for the template.
        /// </summary>
        private ISqlOperation IsqlT = new CSqlOperation("tblTemplateItems");
        /// <summary>
        /// Writes tblTemplateItems; its connectionString opens the connection whose transaction is
        /// passed to Delete and Insert, so one save commits or rolls back as a whole.
        /// </summary>
        private ISqlOperationEx IsqlSave = new CSqlOperationEx("tblTemplateItems");

        #endregion

        #region 公开字段

        /// <summary>
        /// 模版ID
        /// </summary>
        public int templateId = -1;

        /// <summary>
        /// 项目大类
        /// </summary>
        public int classCode = -1;

        /// <summary>
        /// 项目大类
        /// </summary>
        public string className = string.Empty;

        #endregion

        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        public TemplateItemFormEx()
        {
            // Controls must exist before InitMultiLanguage replaces their designer texts.
            InitializeComponent();//初始化组件

            InitMultiLanguage();
        }
        #endregion

        #region 窗体事件处理方法
        /// <summary>
        /// Runs for every close, whether from the Cancel button, the title bar or the Close call in
        /// btn_Save_Click.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (IsItemChanged)
            {
                // The variable names are swapped relative to MessageBox.Show's text-then-caption
                // order: the SaveHintMessage string becomes the body and SaveHintCaption the
                // title.
                string message = ResourceManager.GetString("ButtonEventHandler.SaveHintCaption.Text");
                string caption = ResourceManager.GetString("ButtonEventHandler.SaveHintMessage.Text");
                DialogResult r = MessageBox.Show(caption, message, MessageBoxButtons.YesNoCancel);
                // Yes saves the same way btn_Save_Click does, No closes and discards the edits,
                // and Cancel keeps the form open.
                if (DialogResult.Yes == r)
                {
                    using (
                        SqlConnection trineConn =
                            new SqlConnection(this.IsqlSave.connectionString))
                    {
                        trineConn.Open();
                        // Serializable isolation holds the delete and the reinserts together until
                        // commit; every statement below must use trans.
                        SqlTransaction trans = trineConn.BeginTransaction(IsolationLevel.Serializable);
                        //先删除所有相关模版项目
                        int result = -1;

                        bool saveSucceed = true;
                        string whereStatement = "TemplateID = " + this.templateId.ToString();
                        // Every stored row for the template is removed first, so the inserts below
                        // rebuild the full item list; a result of -1 means the delete failed.
                        result = this.IsqlSave.Delete(whereStatement, trans);

                        if (result != -1)
                        {
                            // Rows are inserted in table order, each carrying its own PrintOrder;
                            // the first -1 from SaveItem stops the loop.
                            foreach (DataRow row in this.dtCurrentItems.Rows)
                            {
                                result = SaveItem(row, trans);
                                if (result == -1)
                                {
                                    saveSucceed = false;
                                    break;
                                }

                            }

                            if (saveSucceed)
                            {
                                trans.Commit();
                                // e.Cancel stays false, so the close goes ahead with an OK result.
                                this.DialogResult = DialogResult.OK;
                            }
                            else
                            {
                                // Nothing is written, and e.Cancel keeps the form open with the
                                // edits still in memory so the user can try again.
                                trans.Rollback();
                                MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                e.Cancel = true;
                            }
                        }
                        else
                        {
                            // A failed delete aborts before any insert is attempted.
                            trans.Rollback();
                            MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Cancel = true;
                        }
                    }
                }
                else if (DialogResult.No == r)
                {
                    // The edits are dropped and the caller sees Cancel.
                    this.DialogResult = DialogResult.Cancel;
                }
                else
                {
                    // Cancel in the prompt aborts the close entirely.
                    e.Cancel = true;
                }
            }


            // Called last so FormClosing subscribers see any e.Cancel set above.
            base.OnFormClosing(e);
        }

        /// <summary>
        /// 加载事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TemplateItemFormEx_Load(object sender, EventArgs e)
        {

            InitDgvDataSource();

            // The code and ID columns stay bound, so btn_Add_Click and btn_Remove_Click can read
            // their cell values, but they are hidden from view.
            this.dgv_PrjItems.Columns["ItemCode"].Visible = false;
            this.dgv_PrjItems.Columns["ItemID"].Visible = false;
            this.dgv_TplItems.Columns["ItemCodeEx"].Visible = false;
            this.dgv_TplItems.Columns["ItemIDEx"].Visible = false;

        }

        #endregion

        #region 用户定义方法

        /// <summary>
        /// 初始化DataGridView的数据源
        /// </summary>
        private void InitDgvDataSource()
        {

            // The schema, including the primary key, must exist before data is merged in, since
            // Merge matches rows by key.
            InitializeDataTablePItems(out this.dtOrgItems, "ProjectItems");

            this.dgv_PrjItems.Columns["ItemName"].DataPropertyName = "ItemName";
            this.dgv_PrjItems.Columns["ItemShortName"].DataPropertyName = "ItemShortName";
            this.dgv_PrjItems.Columns["ItemCode"].DataPropertyName = "ItemCode";
            // The grid column named ItemID binds to the table's ID column; btn_Add_Click reads the
            // ID through this column name.
            this.dgv_PrjItems.Columns["ItemID"].DataPropertyName = "ID";

            this.dgv_PrjItems.DataSource = this.dtOrgItems;


            InitializeDataTableTItems(out this.dtCurrentItems, "TemplateItems");

            this.dgv_TplItems.Columns["ItemNameEx"].DataPropertyName = "ItemName";
            this.dgv_TplItems.Columns["ItemShortNameEx"].DataPropertyName = "ItemShortName";
            this.dgv_TplItems.Columns["ItemCodeEx"].DataPropertyName = "ItemCode";
            // Here ItemIDEx binds to ItemID, matching the template table's column name rather than
            // ID.
            this.dgv_TplItems.Columns["ItemIDEx"].DataPropertyName = "ItemID";
            this.dgv_TplItems.Columns["PrintOrderEx"].DataPropertyName = "PrintOrder";
            this.dgv_TplItems.Columns["TemplateIDEx"].DataPropertyName = "TemplateID";

            this.dgv_TplItems.DataSource = this.dtCurrentItems;

            // Filling after binding lets the grids show the rows as they are merged and deleted.
            InitDataSource();

            // A DataTable bound as DataSource is shown through its DefaultView, so this sort
            // orders dgv_TplItems by PrintOrder and re-sorts it when Up and Down change the
            // values.
            DataView view = this.dtCurrentItems.DefaultView;
            view.Sort = "PrintOrder ASC";
        }

        private void InitDataSource()
        {
            // Columns read from tblInspectItems; the class name is passed trimmed as a parameter.
            string[] selectedItemsPrj = new[] { "ItemName", "ItemCode", "ID", "ItemShortName" };
            SqlParameter classParameter = new SqlParameter();
            classParameter.ParameterName = "@ClassName";
            classParameter.SqlDbType = SqlDbType.NVarChar;
            classParameter.SqlValue = this.className.Trim();

            // ItemShortName is not read from tblTemplateItems; it is copied, along with the name
            // and the code, from the matching available item below.
            string[] selectedItemsT = new[] { "ItemName", "TemplateID", "ItemCode", "PrintOrder", "ItemID" };
            SqlParameter IdParameter = new SqlParameter();
            IdParameter.ParameterName = "@TemplateID";
            IdParameter.SqlDbType = SqlDbType.Int;
            IdParameter.SqlValue = this.templateId;

            System.Data.DataTable dtTemp;

            try
            {
                // Only items of the form's class are offered; Merge adds them under the ID key.
                dtTemp = this.IsqlP.Query(selectedItemsPrj, "ClassName = @ClassName", classParameter);
                if (dtTemp != null)
                {
                    this.dtOrgItems.Merge(dtTemp);
                }

                dtTemp = null;
                dtTemp = this.IsqlT.Query(selectedItemsT, "TemplateID = @TemplateID", IdParameter);

                if (dtTemp != null)
                {
                    // Merging matches on the ItemCode key, so stored rows sharing a code end up as
                    // a single row.
                    this.dtCurrentItems.Merge(dtTemp);
                    foreach (DataRow row in this.dtCurrentItems.Rows)
                    {
                        object itemID = row["ItemID"];
                        // Find uses dtOrgItems' ID primary key, so the template row's ItemID
                        // selects the available entry for that item.
                        DataRow prow = this.dtOrgItems.Rows.Find(itemID);

                        row["ItemName"] = prow["ItemName"];
                        row["ItemShortName"] = prow["ItemShortName"];
                        row["ItemCode"] = prow["ItemCode"];

                        // Marked deleted so an item already in the template is not also offered as
                        // available; AcceptChanges below removes it for good.
                        prow.Delete();

                    }
                }

                // Committing both tables leaves every row Unchanged and drops the rows deleted
                // above, so later edits start from the loaded state.
                this.dtCurrentItems.AcceptChanges();
                this.dtOrgItems.AcceptChanges();
            }
            catch (SqlConnectionErrorException ex)
            {
                // Only connection errors are handled here; the tables keep whatever rows were
                // merged before the error.
                MessageBox.Show(ex.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }



        /// <summary>
        /// 初始化选中项目dataTable
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="name"></param>
        private void InitializeDataTableTItems(out DataTable dt, string name)
        {
            dt = new DataTable(name);


            DataColumn column = null;

            column = new DataColumn("TemplateID");
            column.DataType = typeof(int);
            // Rows created in btn_Add_Click get the form's templateId from this default, so
            // templateId must be set before the form loads.
            column.DefaultValue = this.templateId;
            dt.Columns.Add(column);

            column = new DataColumn("ItemName");
            column.DataType = typeof(string);
            // Non-null with an empty default, so a row from NewRow meets the constraint before
            // values are copied in.
            column.AllowDBNull = false;
            column.DefaultValue = "";
            dt.Columns.Add(column);

            column = new DataColumn("ItemShortName");
            column.DataType = typeof(string);
            column.AllowDBNull = false;
            column.DefaultValue = "";
            dt.Columns.Add(column);

            column = new DataColumn("ItemCode");
            column.DataType = typeof(string);
            column.AllowDBNull = false;
            column.DefaultValue = "";
            dt.Columns.Add(column);

            column = new DataColumn("PrintOrder");
            column.DataType = typeof(int);
            // Placeholder only; btn_Add_Click overwrites it and InitialezePrintOrder renumbers.
            column.DefaultValue = 0;
            dt.Columns.Add(column);

            column = new DataColumn("ItemID");
            column.DataType = typeof(int);
            column.DefaultValue = -1;
            dt.Columns.Add(column);

            // Adding a row whose ItemCode is already present throws ConstraintException on
            // Rows.Add, which btn_Add_Click reports to the user.
            dt.PrimaryKey = new[] { dt.Columns["ItemCode"] };

        }

        /// <summary>
        /// 初始化所有项目dataTable
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="name"></param>
        private void InitializeDataTablePItems(out DataTable dt, string name)
        {
            dt = new DataTable(name);
            // String comparisons in this table's filters and constraints are case sensitive,
            // unlike in dtCurrentItems.
            dt.CaseSensitive = true;

            //列ItemName
            DataColumn column = new DataColumn("ItemName");
            column.DataType = typeof(string);
            column.AllowDBNull = false;
            column.DefaultValue = "";

            dt.Columns.Add(column);

            //列ItemShortName
            column = new DataColumn("ItemShortName");
            column.DataType = typeof(string);
            column.AllowDBNull = false;
            column.DefaultValue = "";
            dt.Columns.Add(column);

            //列ItemCode
            column = new DataColumn("ItemCode");
            column.DataType = typeof(string);
            column.AllowDBNull = false;
            column.DefaultValue = "";
            dt.Columns.Add(column);

            column = new DataColumn("ID");
            column.DataType = typeof(int);
            column.DefaultValue = -1;
            dt.Columns.Add(column);

            // Keyed on ID; Find in InitDataSource and the duplicate check in btn_Remove_Click
            // depend on it.
            dt.PrimaryKey = new[] { dt.Columns["ID"] };
        }


        /// <summary>
        /// Add按钮事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Add_Click(object sender, EventArgs e)
        {
            // Nothing selected means nothing to move.
            if (this.dgv_PrjItems.SelectedRows.Count == 0) return;
            List<int> idList = new List<int>();
            DataRow row;
            int id;
            foreach (DataGridViewRow dgvRow in this.dgv_PrjItems.SelectedRows)
            {
                // NewRow applies the column defaults, including TemplateID.
                row = this.dtCurrentItems.NewRow();

                try
                {
                    row["ItemName"] = dgvRow.Cells["ItemName"].Value;
                    row["ItemShortName"] = dgvRow.Cells["ItemShortName"].Value;
                    row["ItemCode"] = dgvRow.Cells["ItemCode"].Value;
                    // The hidden ItemID grid column holds the table's ID; the cast expects an int
                    // value.
                    id = (int)dgvRow.Cells["ItemID"].Value;
                    row["ItemID"] = id;
                    // Sorted after every item already in the template, and then in the order added.
                    row["PrintOrder"] = int.MaxValue;
                    // Throws ConstraintException when the ItemCode is already in the template; the
                    // item then stays available, because its id is never recorded.
                    this.dtCurrentItems.Rows.Add(row);

                    // Only ids of rows actually added are later removed from the available table.
                    idList.Add(id);
                    this.IsItemChanged = true;
                }
                catch (ConstraintException)
                {
                    // The message is prefixed with the conflicting code.
                    string Error = ResourceManager.GetString("TemplateItemFormEx.ItemCodeRepeat.Message.Text");
                    Error = row["ItemCode"] + Error;
                    MessageBox.Show(Error, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            // Print order is renumbered 1..n in print order after adding, so new items go after
            // existing ones; for three existing items, two added ones get 4 and 5.
            InitialezePrintOrder();

            // Commits the new rows so the table holds no pending Added state.
            this.dtCurrentItems.AcceptChanges();

            //删除投影表内选中的行
            StringBuilder filter = new StringBuilder();
            // Builds an OR filter; for ids 5 and 7 it reads "ID = 5 OR ID = 7 OR " before the tail
            // is cut.
            for (int i = 0; i < idList.Count; i++)
            {
                filter.Append("ID = ");
                filter.Append(idList[i].ToString());
                filter.Append(" OR ");
            }
            DataRow[] rows;


            if (filter.Length > 0)
            {
                // Drops the final " OR ", four characters, leaving "ID = 5 OR ID = 7".
                filter.Remove(filter.Length - 4, 4);
                rows = this.dtOrgItems.Select(filter.ToString());
                if (rows != null)
                {
                    foreach (DataRow r in rows)
                    {
                        // Removal waits until after the loop above, so the selected grid rows
                        // being read stay in place; Rows.Remove drops the row rather than marking
                        // it deleted.
                        this.dtOrgItems.Rows.Remove(r);
                    }
                }
            }
            this.dtOrgItems.AcceptChanges();


            int rowCount = this.dgv_TplItems.Rows.Count;

            // With the view sorted by PrintOrder, the last row holds the highest number, which
            // after renumbering belongs to an item just added whenever any add succeeded.
            this.dgv_TplItems.CurrentCell = this.dgv_TplItems.Rows[rowCount - 1].Cells[0];



        }

        /// <summary>
        /// Remove按钮事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Remove_Click(object sender, EventArgs e)
        {
            // Nothing selected means nothing to move back.
            if (this.dgv_TplItems.SelectedRows.Count == 0) return;

            List<int> idList = new List<int>();
            DataRow row;
            int id;
            foreach (DataGridViewRow dgvRow in this.dgv_TplItems.SelectedRows)
            {
                // The removed item is rebuilt as an available row from the template grid's cells.
                row = this.dtOrgItems.NewRow();

                try
                {
                    row["ItemName"] = dgvRow.Cells["ItemNameEx"].Value;

                    row["ItemShortName"] = dgvRow.Cells["ItemShortNameEx"].Value;
                    row["ItemCode"] = dgvRow.Cells["ItemCodeEx"].Value;
                    id = (int)dgvRow.Cells["ItemIDEx"].Value;
                    row["ID"] = id;
                    // Throws ConstraintException when that ID is already in the available table.
                    this.dtOrgItems.Rows.Add(row);
                    idList.Add(id);
                    this.IsItemChanged = true;
                }
                catch (ConstraintException)
                {
                    // A template row whose item is already available is removed from the grid, and
                    // through the binding from the template table, without adding a second
                    // available entry or setting IsItemChanged.
                    this.dgv_TplItems.Rows.Remove(dgvRow); 
                    
                }
                catch (Exception ex)
                {
                    // Any other failure is logged, and the item stays in the template.
                    ExceptionLog.WriteToLogFile(ex);
                }
            }



            //删除投影表内选中的行
            StringBuilder filter = new StringBuilder();
            for (int i = 0; i < idList.Count; i++)
            {
                // Same filter shape as in btn_Add_Click, but on the template table's ItemID
                // column.
                filter.Append("ItemID = ");
                filter.Append(idList[i].ToString());
                filter.Append(" OR ");
            }
            DataRow[] rows;
            if (filter.Length > 0)
            {
                filter.Remove(filter.Length - 4, 4);
                rows = this.dtCurrentItems.Select(filter.ToString());
                if (rows != null)
                {
                    foreach (DataRow r in rows)
                    {
                        this.dtCurrentItems.Rows.Remove(r);
                    }
                }
            }

            this.dtOrgItems.AcceptChanges();
            // Renumbers the remaining rows 1..n, so removing the second of four items leaves
            // orders 1, 2, 3.
            InitialezePrintOrder();
            this.dtCurrentItems.AcceptChanges();


        }

        /// <summary>
        /// 保存按钮事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            using (
                SqlConnection trineConn =
                    new SqlConnection(this.IsqlSave.connectionString))
            {
                trineConn.Open();
                // Same save sequence as the Yes branch of OnFormClosing; all statements run under
                // trans.
                SqlTransaction trans = trineConn.BeginTransaction(IsolationLevel.Serializable);
                //先删除所有相关模版项目
                int result = -1;

                bool saveSucceed = true;
                string whereStatement = "TemplateID = " + this.templateId.ToString();
                // Clears the stored items for the template before reinserting the current set.
                result = this.IsqlSave.Delete(whereStatement, trans);

                if (result != -1)
                {
                    foreach (DataRow row in this.dtCurrentItems.Rows)
                    {
                        result = SaveItem(row, trans);
                        if (result == -1)
                        {
                            saveSucceed = false;
                            break;
                        }

                    }

                    if (saveSucceed)
                    {
                        trans.Commit();
                        this.DialogResult = DialogResult.OK;
                        // Cleared before Close so OnFormClosing does not ask to save again.
                        this.IsItemChanged = false;
                        this.Close();
                    }
                    else
                    {
                        // Nothing is written, and the form stays open with the edits intact.
                        trans.Rollback();
                        MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    trans.Rollback();
                    MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }

        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns></returns>
        private int SaveItem(DataRow row, SqlTransaction trans)
        {
            // One parameter per stored column; ItemShortName is not written, since InitDataSource
            // reads it back from tblInspectItems.
            List<SqlParameter> SqlParamCol = new List<SqlParameter>();

            SqlParameter SqlParamTemplateID = new SqlParameter();
            SqlParamTemplateID.ParameterName = "@TemplateID";
            SqlParamTemplateID.SqlDbType = SqlDbType.Int;
            // TemplateID comes from the row: the column default for added rows, the stored value
            // for loaded ones.
            SqlParamTemplateID.SqlValue = row["TemplateID"];
            SqlParamCol.Add(SqlParamTemplateID);

            SqlParameter SqlParamItemName = new SqlParameter();
            SqlParamItemName.ParameterName = "@ItemName";
            SqlParamItemName.SqlDbType = SqlDbType.NVarChar;
            SqlParamItemName.SqlValue = row["ItemName"];
            SqlParamCol.Add(SqlParamItemName);

            SqlParameter SqlParamItemCode = new SqlParameter();
            SqlParamItemCode.ParameterName = "@ItemCode";
            SqlParamItemCode.SqlDbType = SqlDbType.NVarChar;
            SqlParamItemCode.SqlValue = row["ItemCode"];
            SqlParamCol.Add(SqlParamItemCode);


            SqlParameter SqlParamPrintOrder = new SqlParameter();
            SqlParamPrintOrder.ParameterName = "@PrintOrder";
            SqlParamPrintOrder.SqlDbType = SqlDbType.Int;
            SqlParamPrintOrder.SqlValue = row["PrintOrder"];
            SqlParamCol.Add(SqlParamPrintOrder);

            //保存仪器项目ID
            SqlParameter SqlParamID = new SqlParameter();
            SqlParamID.ParameterName = "@ItemID";
            SqlParamID.SqlDbType = SqlDbType.Int;
            SqlParamID.SqlValue = row["ItemID"];
            SqlParamCol.Add(SqlParamID);

            // Returns Insert's result unchanged; callers treat -1 as failure.
            return this.IsqlSave.Insert(SqlParamCol, trans);
        }

        #endregion

        /// <summary>
        /// Up按钮事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Up_Click(object sender, EventArgs e)
        {
            // A swap needs exactly one selected row.
            if (this.dgv_TplItems.SelectedRows.Count != 1)
            {
                return;
            }
            System.Windows.Forms.DataGridViewRow selectedRow = this.dgv_TplItems.SelectedRows[0];
            // Remembered so the current cell returns to the same column after the move.
            int columnIndex = this.dgv_TplItems.CurrentCell.ColumnIndex;
            int currentRowIndex = selectedRow.Index;
            // The first row has no row above it.
            if (currentRowIndex == 0)
            {
                return;
            }
            System.Windows.Forms.DataGridViewRow previousRow = this.dgv_TplItems.Rows[currentRowIndex - 1];

            // Values are swapped through the bound cells, which write to the DataRows, and the
            // sorted view then reorders the rows: for A=1 and B=2 with B selected, B becomes 1, A
            // becomes 2, and B shows first.
            int tempOrder = (int)selectedRow.Cells["PrintOrderEx"].Value;
            // The order only changes when the two neighbours hold different PrintOrder values;
            // loaded values are used as stored until an add or remove renumbers them.
            selectedRow.Cells["PrintOrderEx"].Value = previousRow.Cells["PrintOrderEx"].Value;
            previousRow.Cells["PrintOrderEx"].Value = tempOrder;

            this.dgv_TplItems.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // Commits the swapped values so the table holds no pending changes.
            this.dtCurrentItems.AcceptChanges();

            IsItemChanged = true;

            // The moved item now sits at the previous index, so the current cell follows it.
            this.dgv_TplItems.CurrentCell = this.dgv_TplItems.Rows[currentRowIndex - 1].Cells[columnIndex];


        }

        /// <summary>
        /// Down按钮事件处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Down_Click(object sender, EventArgs e)
        {
            // A swap needs exactly one selected row.
            if (this.dgv_TplItems.SelectedRows.Count != 1)
            {
                return;
            }
            System.Windows.Forms.DataGridViewRow selectedRow = this.dgv_TplItems.SelectedRows[0];

            int currentRowIndex = selectedRow.Index;
            int columnIndex = this.dgv_TplItems.CurrentCell.ColumnIndex;
            // The last row has no row below it.
            if (currentRowIndex == this.dgv_TplItems.Rows.Count - 1)
            {
                return;
            }
            System.Windows.Forms.DataGridViewRow nextRow = this.dgv_TplItems.Rows[currentRowIndex + 1];

            // Mirror of btn_Up_Click: the values swap with the next row, which then sorts above
            // the selected one.
            int tempOrder = (int)selectedRow.Cells["PrintOrderEx"].Value;
            selectedRow.Cells["PrintOrderEx"].Value = nextRow.Cells["PrintOrderEx"].Value;
            nextRow.Cells["PrintOrderEx"].Value = tempOrder;

            this.dgv_TplItems.CommitEdit(DataGridViewDataErrorContexts.Commit);
            this.dtCurrentItems.AcceptChanges();

            IsItemChanged = true;

            // The current cell follows the moved item to its new index.
            this.dgv_TplItems.CurrentCell = this.dgv_TplItems.Rows[currentRowIndex + 1].Cells[columnIndex];

        }


        /// <summary>
        /// 初始化打印顺序
        /// </summary>
        private void InitialezePrintOrder()
        {
            // Rows are numbered in their print order (as the grid shows them after Up and Down)
            // starting at 1, skipping deleted rows, which would throw if their values were written.
            int printOrder = 1;
            // Select returns an array, so assigning PrintOrder inside the loop does not disturb
            // the iteration even though the sort key changes.
            foreach (DataRow row in this.dtCurrentItems.Select("", "PrintOrder ASC"))
            {
                if (row.RowState != DataRowState.Deleted)
                {
                    row["PrintOrder"] = printOrder;
                    printOrder++;
                }
            }
        }

        /// <summary>
        /// 多语言支持
        /// </summary>
        public void InitMultiLanguage()
        {
            // Resource strings replace the designer texts; the Up and Down buttons show only
            // images and get no text here.
            this.lbl_CurrentItems.Text = ResourceManager.GetString("TemplateItemFormEx.lbl_CurrentItems.Text");
            this.lbl_Org.Text = ResourceManager.GetString("TemplateItemFormEx.lbl_Org.Text");
            this.btn_Cancel.Text = ResourceManager.GetString("TemplateItemFormEx.btn_Cancel.Text");
            this.btn_Save.Text = ResourceManager.GetString("TemplateItemFormEx.btn_Save.Text");
            this.btn_Remove.Text = ResourceManager.GetString("TemplateItemFormEx.btn_Remove.Text");
            this.btn_Add.Text = ResourceManager.GetString("TemplateItemFormEx.btn_Add.Text");
            this.ItemName.HeaderText = ResourceManager.GetString("TemplateItemFormEx.ItemName.HeaderText");
            this.ItemShortName.HeaderText = ResourceManager.GetString("TemplateItemFormEx.ItemShortName.HeaderText");
            this.ItemID.HeaderText = ResourceManager.GetString("TemplateItemFormEx.ItemID.HeaderText");
            this.ItemCode.HeaderText = ResourceManager.GetString("TemplateItemFormEx.ItemCode.HeaderText");
            this.ItemNameEx.HeaderText = ResourceManager.GetString("TemplateItemFormEx.ItemNameEx.HeaderText");
            this.TemplateIDEx.HeaderText = ResourceManager.GetString("TemplateItemFormEx.TemplateIDEx.HeaderText");
            this.ItemShortNameEx.HeaderText = ResourceManager.GetString("TemplateItemFormEx.ItemShortNameEx.HeaderText");
            this.PrintOrderEx.HeaderText = ResourceManager.GetString("TemplateItemFormEx.PrintOrderEx.HeaderText");
            this.ItemIDEx.HeaderText = ResourceManager.GetString("TemplateItemFormEx.ItemIDEx.HeaderText");
            this.ItemCodeEx.HeaderText = ResourceManager.GetString("TemplateItemFormEx.ItemCodeEx.HeaderText");
            this.Text = ResourceManager.GetString("TemplateItemFormEx.Text");

        }
    }
}
