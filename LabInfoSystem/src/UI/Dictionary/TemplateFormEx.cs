/*
 * Maintains the templates kept in tblTemplates: it lists them in a grid, adds and renames them,
 * deletes those that are neither system nor default, marks one default per class, and opens the
 * item editor for the selected one. Load reads the rows into dtTemplate, which backs the grid.
 * Save and Delete first write through Isql and mirror the change into dtTemplate only when that
 * write succeeds. Default flags change in memory on a click, then UpdateDefaultTemplate writes
 * them for every row in one transaction; it does so again when the window closes. Closing is
 * refused while class code 0 or 1 has rows but none of them is marked default.
 */
namespace LabInfoSystem.UI.Dictionary
{
    using LabInfoSystem.FunctionLayer;
    using LabInfoSystem.FunctionLayer.DictionaryManager;
    using LabInfoSystem.FunctionLayer.LogManager;
    using LabInfoSystem.TechPlatform.ExceptionHandle;
    using Quavito.DAL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public class TemplateFormEx : Form
    {
        /// <summary>
        /// Class text of the row last selected in the grid. It is set in
        /// dgv_Templete_SelectionChanged and handed to the item editor, so it stays empty until a
        /// row has been selected.
        /// </summary>
        private string className = string.Empty;
        private IContainer components;
        /// <summary>
        /// In-memory copy of the templates, bound to the grid. Its primary key is ClassCode plus
        /// TemplateName, which is what the duplicate-name check in Save relies on.
        /// </summary>
        private DataTable dtTemplate;
        private TableLayoutPanel tbllyt_Template;
        private Label lbl_PrjType;
        /// <summary>
        /// Combo entries read from a resource string split on newlines. Entry 1 also becomes the
        /// default TemplateClass of new table rows, so the resource needs at least two lines.
        /// </summary>
        private string[] ClassName;
        private Label lbl_ID;
        private Label label3;
        private Label label4;
        private ComboBox cbo_PrjType;
        private TextBox txt_ID;
        private Quavito.Controls.FloatTextBox nun_Price;
        private TextBox txt_Name;
        private SplitContainer splitc_Templete;
        private DataGridView dgv_Templete;
        private Button btn_SetItems;
        private Button btn_Delete;
        private Button btn_Save;
        private Button btn_New;
        private Button btn_Close;
        private DataGridViewCheckBoxColumn IsDefault;
        private DataGridViewTextBoxColumn TemplateID;
        private DataGridViewTextBoxColumn TemplateClass;
        private DataGridViewTextBoxColumn ClassCode;
        private DataGridViewTextBoxColumn TemplateName;
        private DataGridViewCheckBoxColumn IsSystem;
        /// <summary>
        /// Used for query, insert, rename and delete. Default flags go through a separate
        /// CSqlOperationEx so that all of them can share one transaction.
        /// </summary>
        private ISqlOperation Isql = new CSqlOperation("tblTemplates");
        private String chooseDefaultTemplateF;
        private String chooseDefaultTemplateT;
        private String SaveDefaultTemplateFail;

        /// <summary>
        /// Controls are built before InitMultiLanguage writes their captions, because it writes
        /// into them. The selection, click and closing handlers are wired here; the button and Load
        /// handlers are wired in InitializeComponent.
        /// </summary>
        public TemplateFormEx()
        {
            this.InitializeComponent();
            this.InitMultiLanguage();
            this.dgv_Templete.SelectionChanged += new EventHandler(this.dgv_Templete_SelectionChanged);
            this.dgv_Templete.MouseClick += new MouseEventHandler(this.dgv_Templete_MouseClick);
            this.FormClosing += new FormClosingEventHandler(this.TemplateFormEx_FormClosing);
            this.chooseDefaultTemplateF = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.chooseTemplateF.Message.Text");
            this.chooseDefaultTemplateT = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.chooseTemplateT.Message.Text");
            this.SaveDefaultTemplateFail = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.SaveDefaultTemplateFail.Text");
            this.TemplateNameIsNull = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.TemplateNameIsNull.Message.Text");
            this.TemplateNameRepeat = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.TemplateNameRepeat.Message.Text");
            this.PriceIsWrong = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.PriceIsWrong.Message.Text");
            this.DeleteTemplate = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.DeleteTemplateNotSystem.Message.Text");
        }

        /// <summary>
        /// AcceptChanges runs first so rows the grid deleted are gone before counting. Each class
        /// code is checked on its own: if it has rows but no default, the close is cancelled with
        /// that class's message. If both checks pass, every flag is written, and a failed write
        /// also cancels. A SqlException is only logged and does not cancel, so the window still
        /// closes. An empty table skips all of this.
        /// </summary>
        private void TemplateFormEx_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.dtTemplate.Rows.Count > 0)
            {
                this.dtTemplate.AcceptChanges();
                try
                {
                    DataRow[] foundRows = this.dtTemplate.Select("ClassCode = 1");

                    if (foundRows.Length != 0)
                    {
                        foundRows = dtTemplate.Select("ClassCode = 1 AND IsDefault = true");
                        if (foundRows.Length == 0)
                        {
                            MessageBox.Show(this.chooseDefaultTemplateF, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Cancel = true;
                            return;
                        }
                    }

                    foundRows = this.dtTemplate.Select("ClassCode = 0");
                    if (foundRows.Length != 0)
                    {
                        foundRows = dtTemplate.Select("ClassCode = 0 AND IsDefault = true");
                        if (foundRows.Length == 0)
                        {
                            MessageBox.Show(this.chooseDefaultTemplateT, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Cancel = true;
                            return;
                        }
                    }

                    // False means the transaction was rolled back and no flag from this pass was
                    // stored.
                    if (!this.UpdateDefaultTemplate())
                    {
                        e.Cancel = true;
                        MessageBox.Show(this.SaveDefaultTemplateFail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                catch (SqlException ex)
                {
                    ExceptionLog.WriteToLogFileSql(ex);
                }
            }
        }
        /// <summary>
        /// The grid is read-only, so picking a default is done here by hand. Clicking an already
        /// checked IsDefault cell does nothing. Clicking an unchecked one checks it and clears the
        /// flag on every other row with the same TemplateClass text, which keeps one default per
        /// class.
        /// </summary>
        private void dgv_Templete_MouseClick(object sender, MouseEventArgs e)
        {
            // Returns only when the button is not Left and the click count is not 1 as well;
            // either condition alone lets the click through.
            if ((e.Button != MouseButtons.Left) && (e.Clicks != 1))
            {
                return;
            }
            DataGridView dgv = sender as DataGridView;
            DataGridView.HitTestInfo info = dgv.HitTest(e.X, e.Y);
            // Header cells report -1 for row or column, so only body cells pass.
            if ((info.ColumnIndex >= 0) && (info.RowIndex >= 0))
            {
                // Column 0 is the IsDefault check box, by the column order set in
                // InitializeComponent.
                if (info.ColumnIndex == 0)
                {
                    bool rowValue = (bool)dgv.Rows[info.RowIndex].Cells[info.ColumnIndex].Value;
                    if (rowValue)
                    {
                        return;
                    }
                    dgv.Rows[info.RowIndex].Cells[info.ColumnIndex].Value = true;
                    int index = -1;
                    foreach (DataGridViewRow row in dgv.Rows)
                    {

                        // Classes are matched by their display text, not by ClassCode.
                        String TemplateClass = (String)row.Cells["TemplateClass"].Value;//text in the row to compare
                        String clickValue = (String)dgv.Rows[info.RowIndex].Cells["TemplateClass"].Value;//ckicked text
                        bool isTheSame = TemplateClass.Equals(clickValue);//if two value is the same

                        if (isTheSame && row != dgv.Rows[info.RowIndex])//if they are in same class and not the clicked row
                        {

                            row.Cells["IsDefault"].Value = false;//set other related templates not default.
                            index = row.Index;

                            // The whole table is written after each cleared row. On failure the
                            // clicked row is unchecked and the cleared row rechecked, so that pair
                            // shows its flags from before the click.
                            if (!this.UpdateDefaultTemplate())
                            {
                                dgv.Rows[info.RowIndex].Cells[info.ColumnIndex].Value = false;
                                if (index != -1)
                                {
                                    dgv.Rows[index].Cells["IsDefault"].Value = true;
                                }

                            }
                        }

                    }

                }

            }
        }

        /// <summary>
        /// Copies the selected row into the edit fields and locks the class combo, so an existing
        /// template keeps its class on Save (UpdateInfo never writes it). Returns early when the
        /// selection is cleared, for example by btn_New.
        /// </summary>
        private void dgv_Templete_SelectionChanged(object sender, EventArgs e)
        {
            if ((this.dgv_Templete.SelectedRows == null) || (this.dgv_Templete.SelectedRows.Count == 0))
            {
                return;
            }
            this.cbo_PrjType.Enabled = false;
            DataGridViewRow role = this.dgv_Templete.SelectedRows[0];
            this.txt_ID.Text = role.Cells["TemplateID"].Value.ToString();
            this.txt_Name.Text = role.Cells["TemplateName"].Value.ToString();
            this.className = role.Cells["TemplateClass"].Value.ToString();
            // Uses the enum's numeric value minus one as the combo index, so the enum order must
            // match the combo entries; a value of 1 selects the first entry.
            this.cbo_PrjType.SelectedIndex = (int)(this.FindSelectedInstrumentType(this.className) - 1);
            // The Price column is hidden but still bound. F2 gives two decimals, e.g. 12.5 becomes
            // "12.50".
            this.nun_Price.Text = ((double)role.Cells["Price"].Value).ToString("F2");
        }

        /// <summary>
        /// Maps a class name to an instrument type by exact, case-sensitive match. Any name other
        /// than the two listed maps to BC-2800Vet.
        /// </summary>
        private InstrumentType FindSelectedInstrumentType(string className)
        {

            if (className.Equals("BC-30Vet"))
            {
                return InstrumentType.BC_30Vet;
            }
            else if (className.Equals("BC-5000Vet"))
            {
                return InstrumentType.BC_5000Vet;
            }
            else
                return InstrumentType.BC_2800Vet;
        }

        /// <summary>
        /// Order matters here. ClassName must be filled before InitializeDataTableT reads
        /// ClassName[1], and the table is bound before the merge so the grid shows the loaded rows.
        /// </summary>
        private void TemplateFormEx_Load(object sender, EventArgs e)
        {
            String className = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.ComboBox.ClassName.Text");
            this.ClassName = className.Split('\n');
            cbo_PrjType.Items.AddRange(this.ClassName);
            cbo_PrjType.SelectedIndex = 0;

            this.InitializeDataTableT(ref this.dtTemplate);
            // Binds each designer column to the table column of the same name.
            foreach (DataGridViewColumn col in this.dgv_Templete.Columns)
            {
                col.DataPropertyName = col.Name;
            }

            this.dgv_Templete.DataSource = this.dtTemplate;
            // The table's Price column has no designer column, so the grid adds one itself when
            // bound; it is hidden here.
            this.dgv_Templete.Columns["Price"].Visible = false;
            DataTable dt = null;
            try
            {
                // On SqlConnectionErrorException the detail is shown and dt stays null, so the
                // grid remains empty.
                dt = Isql.Query("", new SqlParameter[0]);
            }
            catch (SqlConnectionErrorException ex)
            {
                MessageBox.Show(ex.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            if (dt != null)
            {
                // Merge brings the rows into the typed table with its key and constraints; the
                // table is still empty at this point.
                dtTemplate.Merge(dt);
            }
        }

        /// <summary>
        /// Builds the empty schema, where column order counts. Indexes 3 and 4 (ClassCode,
        /// TemplateName) form the primary key, so a name may repeat across classes but not within
        /// one, and Rows.Find in btn_Save_Click takes its values in that order. CaseSensitive makes
        /// that key and Select comparisons case-sensitive, so "Abc" and "abc" count as different
        /// names.
        /// </summary>
        private void InitializeDataTableT(ref DataTable dt)
        {
            dt = new DataTable("Template");
            dt.CaseSensitive = true;

            DataColumn col = new DataColumn("TemplateID");
            col.DataType = typeof(int);
            // Rows that set TemplateID themselves, as InsertInfo and the merge do, keep their own
            // value; the counter only fills rows added without one.
            col.AutoIncrement = true;
            col.AutoIncrementSeed = 1L;
            col.AllowDBNull = false;

            dt.Columns.Add(col);

            col = new DataColumn("IsDefault");
            col.DataType = typeof(bool);
            col.DefaultValue = false;
            col.AllowDBNull = false;
            dt.Columns.Add(col);

            col = new DataColumn("TemplateClass");
            col.DataType = typeof(string);
            col.AllowDBNull = false;
            col.DefaultValue = this.ClassName[1];
            col.MaxLength = 25;
            dt.Columns.Add(col);

            col = new DataColumn("ClassCode");
            col.DataType = typeof(int);
            col.DefaultValue = 1;
            col.AllowDBNull = false;
            dt.Columns.Add(col);

            col = new DataColumn("TemplateName");
            col.DataType = typeof(string);
            col.MaxLength = 20;
            col.AllowDBNull = false;
            col.DefaultValue = "";
            dt.Columns.Add(col);

            col = new DataColumn("Price");
            col.DataType = typeof(double);
            col.AllowDBNull = false;
            col.DefaultValue = false;
            dt.Columns.Add(col);

            col = new DataColumn("IsSystem");
            col.DataType = typeof(bool);
            col.DefaultValue = false;
            col.AllowDBNull = false;
            dt.Columns.Add(col);

            DataColumn[] keys = new DataColumn[]{dt.Columns[3], 
            dt.Columns[4]};
            dt.PrimaryKey = keys;
        }

        /// <summary>
        /// Renames and reprices the template with the given ID; its class, class code and default
        /// flag are left as they are. Returns the result of Isql.UpDate, and the caller changes the
        /// in-memory row only when that result is true.
        /// </summary>
        private bool UpdateInfo(int templateID, double price)
        {
            List<SqlParameter> list = new List<SqlParameter>();

            SqlParameter item = new SqlParameter();
            item.ParameterName = "@TemplateName";
            item.SqlDbType = SqlDbType.NVarChar;
            item.SqlValue = this.txt_Name.Text.Trim();
            list.Add(item);

            item = new SqlParameter();
            item.ParameterName = "@Price";
            item.SqlDbType = SqlDbType.Float;
            item.SqlValue = price;
            list.Add(item);

            item = new SqlParameter();
            item.ParameterName = "@TemplateID";
            item.SqlDbType = SqlDbType.Int;
            item.SqlValue = templateID;
            return this.Isql.UpDate(list, "TemplateID = @TemplateID", new SqlParameter[]{item});
        }

        /// <summary>
        /// Inserts a non-default template under the class chosen in the combo. On success the same
        /// values are added to dtTemplate so the grid shows them; on failure dtTemplate is left
        /// unchanged. The new row stays in the Added state until the next AcceptChanges.
        /// </summary>
        private bool InsertInfo(int templateID, double price)
        {

            List<SqlParameter> list = new List<SqlParameter>();
            SqlParameter item = new SqlParameter();
            item.ParameterName = "@TemplateName";
            item.SqlDbType = SqlDbType.NVarChar;
            item.SqlValue = this.txt_Name.Text.Trim();
            list.Add(item);

            item = new SqlParameter();
            item.ParameterName = "@IsDefault";
            item.SqlDbType = SqlDbType.Bit;
            item.SqlValue = false;
            list.Add(item);

            item = new SqlParameter();
            item.ParameterName = "@TemplateID";
            item.SqlDbType = SqlDbType.Int;
            item.SqlValue = templateID;
            list.Add(item);

            item = new SqlParameter();
            item.ParameterName = "@ClassCode";
            item.SqlDbType = SqlDbType.Int;
            // SelectedIndex + 1 == 1 (the first combo entry) gives ThreePartDiff. Every other entry
            // gives FivePartDiff.
            item.SqlValue = (int)this.GetClassCode(this.cbo_PrjType.SelectedIndex + 1);
            list.Add(item);

            item = new SqlParameter();
            item.ParameterName = "@TemplateClass";
            item.SqlDbType = SqlDbType.NVarChar;
            item.SqlValue = this.cbo_PrjType.Text.Trim();
            list.Add(item);

            item = new SqlParameter();
            item.ParameterName = "@Price";
            item.SqlDbType = SqlDbType.Float;
            item.SqlValue = price;
            list.Add(item);


            bool cc = this.Isql.Insert(list);
            if (cc)
            {
                DataRow row = this.dtTemplate.NewRow();
                row["TemplateID"] = templateID;
                row["TemplateName"] = this.txt_Name.Text.Trim();
                row["IsDefault"] = false;
                // Same mapping as the parameter above, so the table and the database agree.
                row["ClassCode"] = (int)this.GetClassCode(this.cbo_PrjType.SelectedIndex + 1);
                row["TemplateClass"] = this.cbo_PrjType.Text.Trim();
                row["Price"] = price;
                this.dtTemplate.Rows.Add(row);
            }
            return cc;
        }

        /// <summary>
        /// Takes a 1-based combo position: 1 gives ThreePartDiff, and 2 or any other value gives
        /// FivePartDiff.
        /// </summary>
        private Quavito.DAL.ClassCode GetClassCode(int insID)
        {
            if (insID == 1)
            {
                return Quavito.DAL.ClassCode.ThreePartDiff;
            }
            else
                return Quavito.DAL.ClassCode.FivePartDiff;
        }




        /// <summary>
        /// Writes IsDefault for every non-deleted row on one connection and transaction, so all
        /// flags change together or none do. The first update that returns -1 stops the loop and
        /// rolls back; otherwise the transaction commits. An exception from Open or an update
        /// leaves without Commit, and disposing the connection at the end of the using block ends
        /// the transaction. The local Isql hides the field of the same name.
        /// </summary>
        private bool UpdateDefaultTemplate()
        {
            CSqlOperationEx Isql = new CSqlOperationEx("tblTemplates");
            bool cc = true;
            SqlTransaction trans = null;
            using (SqlConnection con = new SqlConnection(Isql.connectionString))
            {
                con.Open();
                trans = con.BeginTransaction();
                int result = -1;
                foreach (DataRow row in this.dtTemplate.Rows)
                {
                    // Deleted rows can no longer be read by column, so they are skipped.
                    if (row.RowState != DataRowState.Deleted)
                    {
                        result = this.UpdateDefault(row, Isql, trans);
                        if (result == -1)
                        {
                            cc = false;
                            break;
                        }
                    }
                }
                if (cc)
                {
                    trans.Commit();
                    return cc;
                }
                else
                {
                    trans.Rollback();
                    return cc;
                }
            }
        }

        /// <summary>
        /// Sets one row's IsDefault by TemplateID inside the caller's transaction and returns
        /// UpDate's result; UpdateDefaultTemplate treats -1 as failure.
        /// </summary>
        private int UpdateDefault(DataRow row, ISqlOperationEx IsqlEx, SqlTransaction trans)
        {
            List<SqlParameter> list = new List<SqlParameter>();
            SqlParameter item = new SqlParameter();
            item.ParameterName = "@IsDefault";
            item.SqlDbType = SqlDbType.Bit;
            item.SqlValue = row["IsDefault"];
            list.Add(item);

            item = new SqlParameter();
            item.ParameterName = "@TemplateID";
            item.SqlDbType = SqlDbType.Int;
            item.SqlValue = row["TemplateID"];

            return IsqlEx.UpDate(list, "TemplateID = @TemplateID", trans, new SqlParameter[]{item});
        }

        /// <summary>
        /// Opens the item editor modally for the selected template. classCode is flipped on the
        /// way: ClassCode 0 is passed as 1, and any other value as 0. className comes from the last
        /// selection rather than being read from this row.
        /// </summary>
        private void btn_SetItems_Click(object sender, EventArgs e)
        {
            if (this.dgv_Templete.SelectedRows.Count == 0)
            {
                return;
            }
            int templateId = (int)this.dgv_Templete.SelectedRows[0].Cells["TemplateID"].Value;
            int classCode = (int)this.dgv_Templete.SelectedRows[0].Cells["ClassCode"].Value;
            TemplateItemFormEx @ex = new TemplateItemFormEx();
            @ex.templateId = templateId;
            @ex.className = this.className;
            if (classCode == 0)
            {
                @ex.classCode = 1;
            }
            else
            {
                @ex.classCode = 0;
            }

            @ex.ShowDialog();
        }

        /// <summary>
        /// Prepares the fields for a new template. The ID is the last table row's TemplateID plus
        /// one, e.g. 7 gives 8, or 0 when the table is empty; it uses the last row in table order,
        /// not the largest ID. Deselecting all rows makes SelectionChanged return early instead of
        /// refilling the fields, and the combo is enabled so a class can be chosen.
        /// </summary>
        private void btn_New_Click(object sender, EventArgs e)
        {
            int i = this.dtTemplate.Rows.Count;
            if (i == 0)
            {
                i = 0;
            }
            else
            {
                i = (((int)this.dtTemplate.Rows[i - 1]["TemplateID"]) + 1);
            }

            this.txt_ID.Text = i.ToString();
            this.txt_Name.Text = "";
            nun_Price.Text = "";
            this.cbo_PrjType.Enabled = true;
            foreach (DataGridViewRow role in this.dgv_Templete.Rows)
            {
                role.Selected = false;
            }
        }

        /// <summary>
        /// Chooses insert or update by whether txt_ID's value is already a TemplateID in
        /// dtTemplate. A new ID goes through the duplicate check and InsertInfo; an existing one
        /// only gets its name and price updated. An empty name or a non-numeric ID is refused with
        /// a message.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            double price=0;

            if (string.IsNullOrEmpty(this.txt_Name.Text.Trim()))
            {
                MessageBox.Show(TemplateNameIsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            
            bool saved = false;
            // The ID box is empty after a delete until New is pressed.
            int templateId;
            if (!int.TryParse(this.txt_ID.Text.Trim(), out templateId))
            {
                MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string selText = "TemplateID = " + templateId.ToString();
            DataRow[] rows = this.dtTemplate.Select(selText);
            String name = this.txt_Name.Text.Trim();
            if (rows.Length == 0)
            {
                //检查是否变量重名。
                int type = (int)this.GetClassCode(this.cbo_PrjType.SelectedIndex + 1);
                Object[] keys = new Object[] { type, name };
                // Find uses the primary key, here the class code of the chosen combo entry plus
                // the trimmed name.
                DataRow row = this.dtTemplate.Rows.Find(keys);

                if (row == null)//没有重名
                {
                    saved = this.InsertInfo(templateId, price);
                }
                else//重名了
                {
                    MessageBox.Show(TemplateNameRepeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // saved is set true only so the failure message below is not shown as well;
                    // nothing was written.
                    saved = true;
                }


            }
            else
            {
                saved = this.UpdateInfo(templateId, price);
                if (saved)
                {
                    rows[0]["TemplateName"] = name;
                    rows[0]["Price"] = price;
                    this.dtTemplate.AcceptChanges();
                }
            }

            if (!saved)
            {
                MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        private String TemplateNameIsNull;
        private String PriceIsWrong;
        private String TemplateNameRepeat;
        private String DeleteTemplate;
        /// <summary>
        /// Stops when nothing is selected or the answer is not Yes (No and Cancel both stop). It
        /// also refuses system templates and the current default, so a class never loses its
        /// default here. Otherwise it deletes the database row by TemplateID and then the grid row,
        /// which deletes its DataRow through the binding; AcceptChanges then drops that row from
        /// dtTemplate. Only SqlConnectionErrorException is caught, and in that case the grid row
        /// stays.
        /// </summary>
        private void btn_Delete_Click(object sender, EventArgs e)
        {
            if (this.dgv_Templete.SelectedRows.Count == 0)
            {
                return;
            }

            if (DialogResult.Yes != MessageBox.Show(this.DeleteTemplate, MDIParent.HintStr, 
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Asterisk))
            {
                return;
            }
            int index = this.dgv_Templete.SelectedRows[0].Index;
            bool isSystem = (bool)this.dgv_Templete.Rows[index].Cells["IsSystem"].Value;

            string message;
            if (isSystem)
            {
                message = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.DeleteTemplateSystem.Message.Text");
                MessageBox.Show(message, MDIParent.HintStr, 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            bool isDefault = (bool)this.dgv_Templete.Rows[index].Cells["IsDefault"].Value;
            if (isDefault)
            {
                message = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.DeleteDefaultTemplate.Message.Text");
                MessageBox.Show(message, MDIParent.HintStr, 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int templateId = (int)this.dgv_Templete.SelectedRows[0].Cells["TemplateID"].Value;
            string sqlWhere = ("TemplateID = " + templateId.ToString());
            try
            {
                this.Isql.Delete(sqlWhere, new SqlParameter[0]);
                this.dgv_Templete.Rows.RemoveAt(index);

                this.txt_ID.Text = "";
                this.txt_Name.Text = "";
                this.nun_Price.Text = "";
                this.dtTemplate.AcceptChanges();
            }
            catch (SqlConnectionErrorException ex)
            {
                MessageBox.Show(ex.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }


        }

        #region 国际化代码

        /// <summary>
        /// Replaces the designer captions with resource strings. It needs the controls to exist
        /// already, so it must run after InitializeComponent.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.lbl_PrjType.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.lbl_PrjType.Text");
            this.lbl_ID.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.lbl_ID.Text");
            this.label3.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.label3.Text");
            this.label4.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.label4.Text");
            this.btn_Close.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.btn_Close.Text");
            this.btn_SetItems.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.btn_SetItems.Text");
            this.btn_Delete.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.btn_Delete.Text");
            this.btn_Save.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.btn_Save.Text");
            this.btn_New.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.btn_New.Text");
            this.IsDefault.HeaderText = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.IsDefault.HeaderText");
            this.TemplateID.HeaderText = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.TemplateID.HeaderText");
            this.TemplateClass.HeaderText = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.TemplateClass.HeaderText");
            this.ClassCode.HeaderText = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.ClassCode.HeaderText");
            this.TemplateName.HeaderText = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.TemplateName.HeaderText");
            this.IsSystem.HeaderText = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.IsSystem.HeaderText");
            this.Text = LabInfoSystem.ResourceManager.GetString("TemplateFormEx.Text");
        }
        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid's column order puts IsDefault at index 0, which
        /// dgv_Templete_MouseClick relies on. The grid is read-only and lets users neither add nor
        /// delete rows, so every change goes through the buttons and the click handler. btn_Close
        /// carries DialogResult.Cancel and is the CancelButton, and the price label and box are
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TemplateFormEx));
            this.lbl_PrjType = new Label();
            this.lbl_ID = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.cbo_PrjType = new ComboBox();
            this.txt_ID = new TextBox();
            this.txt_Name = new TextBox();
            this.splitc_Templete = new SplitContainer();
            this.tbllyt_Template = new TableLayoutPanel();
            this.nun_Price = new Quavito.Controls.FloatTextBox();
            this.btn_Close = new Button();
            this.btn_SetItems = new Button();
            this.btn_Delete = new Button();
            this.btn_Save = new Button();
            this.btn_New = new Button();
            this.dgv_Templete = new DataGridView();
            this.IsDefault = new DataGridViewCheckBoxColumn();
            this.TemplateID = new DataGridViewTextBoxColumn();
            this.TemplateClass = new DataGridViewTextBoxColumn();
            this.ClassCode = new DataGridViewTextBoxColumn();
            this.TemplateName = new DataGridViewTextBoxColumn();
            this.IsSystem = new DataGridViewCheckBoxColumn();
            this.splitc_Templete.Panel1.SuspendLayout();
            this.splitc_Templete.Panel2.SuspendLayout();
            this.splitc_Templete.SuspendLayout();
            this.tbllyt_Template.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Templete)).BeginInit();
            base.SuspendLayout();
            this.lbl_PrjType.Anchor = AnchorStyles.Right;
            this.lbl_PrjType.AutoSize = true;
            this.lbl_PrjType.Location = new System.Drawing.Point(0x37, 10);
            this.lbl_PrjType.Name = "lbl_PrjType";
            this.lbl_PrjType.Size = new System.Drawing.Size(0x41, 12);
            this.lbl_PrjType.TabIndex = 0;
            this.lbl_PrjType.Text = "大项目类别";
            this.lbl_ID.Anchor = AnchorStyles.Right;
            this.lbl_ID.AutoSize = true;
            this.lbl_ID.Location = new System.Drawing.Point(0x117, 10);
            this.lbl_ID.Name = "lbl_ID";
            this.lbl_ID.Size = new System.Drawing.Size(0x29, 12);
            this.lbl_ID.TabIndex = 1;
            this.lbl_ID.Text = "模版ID";
            this.label3.Anchor = AnchorStyles.Right;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0x43, 0x2c);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0x35, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "模版名称";
            this.label4.Anchor = AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(0x10b, 0x2c);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(0x35, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "组合价格";
            this.label4.Visible = false;
            this.cbo_PrjType.Anchor = AnchorStyles.Left;
            this.cbo_PrjType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbo_PrjType.FormattingEnabled = true;
            this.cbo_PrjType.Location = new System.Drawing.Point(0x7e, 6);
            this.cbo_PrjType.Name = "cbo_PrjType";
            this.cbo_PrjType.Size = new System.Drawing.Size(0x75, 20);
            this.cbo_PrjType.TabIndex = 4;
            this.txt_ID.Anchor = AnchorStyles.Left;
            this.txt_ID.Enabled = false;
            this.txt_ID.Location = new System.Drawing.Point(0x146, 6);
            this.txt_ID.MaxLength = 20;
            this.txt_ID.Name = "txt_ID";
            this.txt_ID.Size = new System.Drawing.Size(0x4e, 0x15);
            this.txt_ID.TabIndex = 5;
            this.txt_Name.Anchor = AnchorStyles.Left;
            this.txt_Name.Location = new System.Drawing.Point(0x7e, 0x27);
            this.txt_Name.MaxLength = 15;
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size(0x75, 0x15);
            this.txt_Name.TabIndex = 6;
            this.splitc_Templete.Dock = DockStyle.Fill;
            this.splitc_Templete.IsSplitterFixed = true;
            this.splitc_Templete.Location = new System.Drawing.Point(0, 0);
            this.splitc_Templete.Name = "splitc_Templete";
            this.splitc_Templete.Orientation = Orientation.Horizontal;
            this.splitc_Templete.Panel1.Controls.Add(this.tbllyt_Template);
            this.splitc_Templete.Panel2.Controls.Add(this.btn_Close);
            this.splitc_Templete.Panel2.Controls.Add(this.btn_SetItems);
            this.splitc_Templete.Panel2.Controls.Add(this.btn_Delete);
            this.splitc_Templete.Panel2.Controls.Add(this.btn_Save);
            this.splitc_Templete.Panel2.Controls.Add(this.btn_New);
            this.splitc_Templete.Panel2.Controls.Add(this.dgv_Templete);
            this.splitc_Templete.Size = new System.Drawing.Size(0x2ef, 0x1ba);
            this.splitc_Templete.SplitterDistance = 0x43;
            this.splitc_Templete.TabIndex = 8;
            this.tbllyt_Template.ColumnCount = 4;
            this.tbllyt_Template.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tbllyt_Template.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.tbllyt_Template.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 77f));
            this.tbllyt_Template.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 428f));
            this.tbllyt_Template.Controls.Add(this.cbo_PrjType, 1, 0);
            this.tbllyt_Template.Controls.Add(this.nun_Price, 3, 1);
            this.tbllyt_Template.Controls.Add(this.lbl_ID, 2, 0);
            this.tbllyt_Template.Controls.Add(this.label4, 2, 1);
            this.tbllyt_Template.Controls.Add(this.txt_ID, 3, 0);
            this.tbllyt_Template.Controls.Add(this.txt_Name, 1, 1);
            this.tbllyt_Template.Controls.Add(this.label3, 0, 1);
            this.tbllyt_Template.Controls.Add(this.lbl_PrjType, 0, 0);
            this.tbllyt_Template.Dock = DockStyle.Fill;
            this.tbllyt_Template.Location = new System.Drawing.Point(0, 0);
            this.tbllyt_Template.Name = "tbllyt_Template";
            this.tbllyt_Template.RowCount = 2;
            this.tbllyt_Template.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tbllyt_Template.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.tbllyt_Template.Size = new System.Drawing.Size(0x2ef, 0x43);
            this.tbllyt_Template.TabIndex = 8;
            this.nun_Price.Anchor = AnchorStyles.Left;
            this.nun_Price.Digit = 2;
            this.nun_Price.ImeMode = ImeMode.Disable;
            this.nun_Price.Location = new System.Drawing.Point(0x146, 0x27);
            this.nun_Price.MaxLength = 7;
            this.nun_Price.Name = "nun_Price";
            this.nun_Price.Size = new System.Drawing.Size(0x4e, 0x15);
            this.nun_Price.TabIndex = 7;
            this.nun_Price.Visible = false;
            this.btn_Close.DialogResult = DialogResult.Cancel;
            this.btn_Close.Image = (System.Drawing.Image)resources.GetObject("btn_Close.Image");
            this.btn_Close.Location = new System.Drawing.Point(0x1e9, 0x143);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(0x68, 0x24);
            this.btn_Close.TabIndex = 5;
            this.btn_Close.Text = "退出";
            this.btn_Close.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_SetItems.Image = (System.Drawing.Image)resources.GetObject("btn_SetItems.Image");
            this.btn_SetItems.Location = new System.Drawing.Point(370, 0x143);
            this.btn_SetItems.Name = "btn_SetItems";
            this.btn_SetItems.Size = new System.Drawing.Size(0x68, 0x24);
            this.btn_SetItems.TabIndex = 4;
            this.btn_SetItems.Text = "组成设置";
            this.btn_SetItems.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_SetItems.UseVisualStyleBackColor = true;
            this.btn_SetItems.Click += new EventHandler(this.btn_SetItems_Click);
            this.btn_Delete.Image = (System.Drawing.Image)resources.GetObject("btn_Delete.Image");
            this.btn_Delete.Location = new System.Drawing.Point(0xfb, 0x143);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(0x68, 0x24);
            this.btn_Delete.TabIndex = 3;
            this.btn_Delete.Text = "删除";
            this.btn_Delete.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_Delete.UseVisualStyleBackColor = true;
            this.btn_Delete.Click += new EventHandler(this.btn_Delete_Click);
            this.btn_Save.Image = (System.Drawing.Image)resources.GetObject("btn_Save.Image");
            this.btn_Save.Location = new System.Drawing.Point(0x84, 0x143);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(0x68, 0x24);
            this.btn_Save.TabIndex = 2;
            this.btn_Save.Text = "保存";
            this.btn_Save.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new EventHandler(this.btn_Save_Click);
            this.btn_New.Image = (System.Drawing.Image)resources.GetObject("btn_New.Image");
            this.btn_New.Location = new System.Drawing.Point(13, 0x143);
            this.btn_New.Name = "btn_New";
            this.btn_New.Size = new System.Drawing.Size(0x68, 0x24);
            this.btn_New.TabIndex = 1;
            this.btn_New.Text = "新增";
            this.btn_New.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btn_New.UseVisualStyleBackColor = true;
            this.btn_New.Click += new EventHandler(this.btn_New_Click);
            this.dgv_Templete.AllowUserToAddRows = false;
            this.dgv_Templete.AllowUserToDeleteRows = false;
            this.dgv_Templete.AllowUserToResizeRows = false;
            this.dgv_Templete.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_Templete.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_Templete.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgv_Templete.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_Templete.Columns.AddRange(new DataGridViewColumn[] { this.IsDefault, this.TemplateID, this.TemplateClass, this.ClassCode, this.TemplateName, this.IsSystem });
            this.dgv_Templete.Dock = DockStyle.Top;
            this.dgv_Templete.Location = new System.Drawing.Point(0, 0);
            this.dgv_Templete.MultiSelect = false;
            this.dgv_Templete.Name = "dgv_Templete";
            this.dgv_Templete.ReadOnly = true;
            this.dgv_Templete.RowHeadersVisible = false;
            this.dgv_Templete.RowTemplate.Height = 0x17;
            this.dgv_Templete.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgv_Templete.Size = new System.Drawing.Size(0x2ef, 0x13a);
            this.dgv_Templete.TabIndex = 0;
            this.IsDefault.HeaderText = "默认模版";
            this.IsDefault.Name = "IsDefault";
            this.IsDefault.ReadOnly = true;
            this.IsDefault.Resizable = DataGridViewTriState.True;
            this.IsDefault.SortMode = DataGridViewColumnSortMode.Automatic;
            this.TemplateID.HeaderText = "模版ID";
            this.TemplateID.Name = "TemplateID";
            this.TemplateID.ReadOnly = true;
            this.TemplateClass.HeaderText = "大项目类别";
            this.TemplateClass.Name = "TemplateClass";
            this.TemplateClass.ReadOnly = true;
            this.ClassCode.HeaderText = "大项目代码";
            this.ClassCode.Name = "ClassCode";
            this.ClassCode.ReadOnly = true;
            this.ClassCode.Visible = false;
            this.TemplateName.HeaderText = "模版名称";
            this.TemplateName.Name = "TemplateName";
            this.TemplateName.ReadOnly = true;
            this.IsSystem.HeaderText = "是否系统默认";
            this.IsSystem.Name = "IsSystem";
            this.IsSystem.ReadOnly = true;
            this.IsSystem.Visible = false;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btn_Close;
            base.ClientSize = new System.Drawing.Size(0x2ef, 0x1ba);
            base.Controls.Add(this.splitc_Templete);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "TemplateFormEx";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "检验项目模版设置";
            base.Load += new EventHandler(this.TemplateFormEx_Load);
            this.splitc_Templete.Panel1.ResumeLayout(false);
            this.splitc_Templete.Panel2.ResumeLayout(false);
            this.splitc_Templete.ResumeLayout(false);
            this.tbllyt_Template.ResumeLayout(false);
            this.tbllyt_Template.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_Templete)).EndInit();
            base.ResumeLayout(false);
        }

    }
}
