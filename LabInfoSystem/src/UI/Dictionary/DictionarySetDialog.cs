/*
 * Generic dictionary editor that subclasses configure through the protected constructor with a
 * resource prefix, a data set, column names, length limits and an optional combo table name. On
 * load it builds a six-column in-memory table, binds it to the grid through a BindingSource and
 * fills it from the database. CommitEdit and CheckError commit and check edits before adding,
 * importing, exporting, saving and closing. On a permitted close it trims the table to the name
 * and mnemonic columns and places it in App.dsxComboBox under the combo name.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.DictionaryManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 字典维护窗体（显示、代码、名称、第一/第二助记符、描述六列），做法同 PatientDistrictDialog：
    /// 新增/删除只改内存表，保存经 FoundationDataManager 写回数据库，可导入导出 XML；
    /// 关闭时把名称和助记符列交给检验界面的下拉框（IsReInit、dtCombox）。
    /// 科室、医务人员、标本类型、性别、常见文字结果各是它的一个小子类。
    /// </summary>
    public class DictionarySetDialog : Form, INewDataTable
    {
        #region 定义变量
        private readonly string resourceName;     //多语言资源前缀，如 "OfficeSetDialog"
        /// <summary>
        /// Selects the data set that is loaded and saved, and also names the in-memory table.
        /// </summary>
        private readonly FoundationDataEnum dataName;
        /// <summary>
        /// Name of the auto-increment integer column; it is removed before the table goes to the
        /// combo.
        /// </summary>
        private readonly string codeColumn;
        private readonly string nameColumn;
        /// <summary>
        /// MaxLength of the name column; firstMnemonicLength does the same for FirstMnemonic.
        /// </summary>
        private readonly int nameLength;
        private readonly int firstMnemonicLength;
        private readonly string comboName;        //检验界面下拉框表名，null 表示没有下拉框

        /// <summary>
        /// Created in the Load handler; null until then.
        /// </summary>
        private DataTable dtDictionary = null;
        /// <summary>
        /// Set by InitializeDataSource during load and used by SaveData.
        /// </summary>
        private FoundationDataManager fm;
        private BindingSource bs = new BindingSource();
        /// <summary>
        /// Duplicate-name and empty-input messages, read in the constructor using the subclass's
        /// resource prefix.
        /// </summary>
        private string Repeat;
        private string IsNull;

        protected DataGridView dgvDictionary = new DataGridView();
        protected Button btnAdd = new Button();
        protected Button btnDel = new Button();
        protected Button btnSave = new Button();
        protected Button btnImport = new Button();
        protected Button btnExport = new Button();
        protected Button btnCancel = new Button();

        /// <summary>
        /// 是否要重新初始化下拉框
        /// </summary>
        public bool IsReInit = false;
        /// <summary>
        /// 关闭后交给下拉框的表
        /// </summary>
        public DataTable dtCombox;
        #endregion

        #region 构造函数
        /// <summary>
        /// Fields are set before InitMultiLanguage runs, because it needs resourceName for the
        /// title.
        /// </summary>
        protected DictionarySetDialog(string resourceName, FoundationDataEnum dataName, string codeColumn,
            string nameColumn, int nameLength, int firstMnemonicLength, string comboName)
        {
            this.resourceName = resourceName;
            this.dataName = dataName;
            this.codeColumn = codeColumn;
            this.nameColumn = nameColumn;
            this.nameLength = nameLength;
            this.firstMnemonicLength = firstMnemonicLength;
            this.comboName = comboName;
            InitializeComponent();
            InitMultiLanguage();
            Repeat = ResourceManager.GetString(resourceName + ".Message.Repeat.Text");
            IsNull = ResourceManager.GetString(resourceName + ".Message.IsNull.Text");
            this.FormClosing += new FormClosingEventHandler(DictionarySetDialog_FormClosing);
            this.Load += new EventHandler(DictionarySetDialog_Load);
        }

        /// <summary>
        /// Six buttons of 85 by 36 sit at y = 498, 110 pixels apart, so the last starts at x = 562
        /// and ends at 647, inside the 674-wide client area.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            dgvDictionary.AllowUserToAddRows = false;
            dgvDictionary.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvDictionary.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvDictionary.Location = new Point(12, 12);
            dgvDictionary.Size = new Size(650, 467);
            dgvDictionary.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Controls.Add(dgvDictionary);
            DialogLayout.ButtonRow(this, new Button[] { btnAdd, btnDel, btnSave, btnImport, btnExport, btnCancel },
                new EventHandler[] { btnAdd_Click, btnDel_Click, btnSave_Click, btnImport_Click, btnExport_Click, btnCancel_Click },
                498, 110, new Size(85, 36));
            DialogLayout.FixedDialog(this, 674, 548);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 关闭窗体：先问是否保存，再把隐藏行和显示、代码、描述列去掉后交给下拉框
        /// </summary>
        void DictionarySetDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CheckError commits any open edit, and ClickCancel receives SaveData as its save
            // callback. A false result from either cancels the close.
            if (!CheckError() || !ButtonEventHandler.ClickCancel(dtDictionary, new SaveDataFunction(this.SaveData)))
            {
                e.Cancel = true;
                return;
            }
            // Dialogs without a combo table close here and leave the table untouched.
            if (comboName == null)
            {
                return;
            }
            // Removing hidden rows and the Display, code and Remark columns leaves the name and
            // two mnemonic columns. AcceptChanges then marks the remaining rows as unchanged.
            dgvOperation.DeleteUnVisibleRows(dtDictionary);
            dtDictionary.Columns.Remove("Display");
            dtDictionary.Columns.Remove(codeColumn);
            dtDictionary.Columns.Remove("Remark");
            dtDictionary.AcceptChanges();
            // If a combo table already exists, this table replaces it and IsReInit tells the
            // caller to rebuild its combos. Otherwise a copy named comboName is added to the data
            // set and IsReInit is false.
            if (App.dsxComboBox.Tables.Contains(comboName))
            {
                dtCombox = dtDictionary;
                dgvOperation.ReplaceComboTable(dtDictionary, comboName);
                IsReInit = true;
            }
            else
            {
                dtCombox = dtDictionary.Clone();
                dtCombox.TableName = comboName;
                dtCombox.Merge(dtDictionary);
                App.dsxComboBox.Tables.Add(dtCombox);
                IsReInit = false;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //单击ESC键结束编辑
            if (msg.Msg == 0x0100 && keyData == Keys.Escape)
            {
                // EndEdit commits the cell value rather than discarding it; the base call still
                // runs afterwards.
                this.dgvDictionary.EndEdit();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region 窗体加载事件
        private void DictionarySetDialog_Load(object sender, EventArgs e)
        {
            // The table must exist before grid columns are built from it, and the grid is bound
            // before headers and the read-only flag are applied.
            this.InitializeDataTable(ref dtDictionary);
            dgvOperation.InitializeDgvColumns(dtDictionary, dgvDictionary);
            dgvDictionary.DataError += new DataGridViewDataErrorEventHandler(ExportAndImport.DataErrorBS);
            bs.DataSource = dtDictionary;
            dgvDictionary.DataSource = bs;
            ExportAndImport.InitColumnsName(resourceName + ".dgv.Columns.Text", this.dgvDictionary);
            // In table order, index 1 is the auto-increment code column, so it cannot be edited in
            // the grid.
            dgvDictionary.Columns[1].ReadOnly = true;
            // When the load fails, the message is shown and the dialog stays open anyway.
            if (!ExportAndImport.InitializeDataSource(dataName, dtDictionary, out fm))
            {
                MessageBox.Show(dgvOperation.ConnectionFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region InitializeDataTable
        /// <summary>
        /// 创建表结构：显示、代码（自增）、名称（主键）、两个助记符、描述
        /// </summary>
        public void InitializeDataTable(ref DataTable dt)
        {
            dt = new DataTable(dataName.ToString());
            // The table is case-sensitive, so the name key treats Serum and serum as different
            // names.
            dt.CaseSensitive = true;

            DataColumn dc = new DataColumn("Display", typeof(bool));
            dt.Columns.Add(dc);
            dc.DefaultValue = true;
            dc.AllowDBNull = false;

            dc = new DataColumn(codeColumn, typeof(int));
            // New rows get codes counting up from 1 in steps of 1.
            dc.AutoIncrement = true;
            dc.AutoIncrementSeed = 1;
            dc.AllowDBNull = false;
            dt.Columns.Add(dc);

            AddStringColumn(dt, nameColumn, nameLength, false);
            AddStringColumn(dt, "FirstMnemonic", firstMnemonicLength, true);
            AddStringColumn(dt, "SecondMnemonic", 10, true);
            AddStringColumn(dt, "Remark", 50, true);

            // Index 2 is the name column, so a duplicate name raises ConstraintException, which
            // CommitEdit reports with the Repeat message.
            dt.PrimaryKey = new DataColumn[] { dt.Columns[2] };
        }

        private static void AddStringColumn(DataTable dt, string name, int length, bool allowNull)
        {
            DataColumn dc = new DataColumn(name, typeof(string));
            // MaxLength caps the input, for example at 50 characters for specimen type names.
            dc.MaxLength = length;
            dc.AllowDBNull = allowNull;
            dc.DefaultValue = "";
            dt.Columns.Add(dc);
        }
        #endregion

        #region 按钮事件
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The current edit must commit, and the current row must have no empty input, before a
            // new row is added.
            if (!CommitEdit())
            {
                return;
            }
            //检查当前行是否有空输入
            if (!dgvOperation.CheckCurrentRowNullInput(dtDictionary, dgvDictionary))
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            ButtonEventHandler.ClickAddEx(dtDictionary, dgvDictionary);
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (dgvDictionary.SelectedRows.Count == 0)
            {
                return;
            }
            // Only Yes deletes; No and Cancel both leave the rows in place.
            if (MessageBox.Show(dgvOperation.CheckDeleteData, MDIParent.HintStr, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            foreach (DataGridViewRow r in this.dgvDictionary.SelectedRows)
            {
                // The grid's new-row placeholder has no bound data and is skipped.
                if (!r.IsNewRow)
                {
                    dgvOperation.RemoveBoundRow(r);
                }
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // With no rows the button does nothing.
            if (dtDictionary.Rows.Count > 0)
                this.SaveData();
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (this.CheckError())
            {
                ButtonEventHandler.ClickImport(this.dtDictionary);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Export needs at least one grid row and passes the same checks as saving.
            if (dgvDictionary.Rows.Count > 0 && this.CheckError())
            {
                ButtonEventHandler.ClickExport(this.dtDictionary);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region SaveData
        /// <summary>
        /// 保存数据库
        /// </summary>
        private bool SaveData()
        {
            if (!CheckError())
            {
                return false;
            }
            if (ButtonEventHandler.ClickSaveEx(this.dtDictionary, this.dgvDictionary, fm))
            {
                MessageBox.Show(dgvOperation.SaveComplete, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return true;
            }
            MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return false;
        }
        #endregion

        #region CheckError
        /// <summary>
        /// 提交编辑，名称重复或为空时提示并撤销
        /// </summary>
        private bool CommitEdit()
        {
            try
            {
                // The grid value is committed first, then BindingSource.EndEdit pushes it into the
                // DataRow, where the key and null constraints are checked.
                this.dgvDictionary.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
                return true;
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Only these two exceptions are caught. After either one, CancelEdit reverts the
            // grid's pending edit and false is returned.
            this.dgvDictionary.CancelEdit();
            return false;
        }

        /// <summary>
        /// 检查是否有错
        /// </summary>
        private bool CheckError()
        {
            if (!CommitEdit())
            {
                return false;
            }
            // After committing, CheckInputIsRight checks the whole table, and a failure is
            // reported with the empty-input message.
            if (!dgvOperation.CheckInputIsRight(dtDictionary))
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        #endregion

        #region 多语言资源文件设置函数
        public void InitMultiLanguage()
        {
            // Button captions use the shared DictionarySetDialog keys; only the title uses the
            // subclass prefix, for example SpecimenTypeDialog.Text.
            btnAdd.Text = ResourceManager.GetString("DictionarySetDialog.btnAdd.Text");
            btnDel.Text = ResourceManager.GetString("DictionarySetDialog.btnDel.Text");
            btnSave.Text = ResourceManager.GetString("DictionarySetDialog.btnSave.Text");
            btnImport.Text = ResourceManager.GetString("DictionarySetDialog.btnImport.Text");
            btnExport.Text = ResourceManager.GetString("DictionarySetDialog.btnExport.Text");
            btnCancel.Text = ResourceManager.GetString("DictionarySetDialog.btnCancel.Text");
            this.Text = ResourceManager.GetString(resourceName + ".Text");
        }
        #endregion
    }
}
