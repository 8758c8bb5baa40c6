/*
 * Lets the user maintain the clinical diagnosis list in a grid bound through a BindingSource to a
 * DataTable whose schema is built here, with Diagnosis as a case-sensitive primary key. Load
 * builds the table, binds it and fills it through ExportAndImport, which also yields the
 * FoundationDataManager that saving uses later. Add, save, import, export and closing commit the
 * grid's pending edit before acting, and turn constraint failures into the Repeat or IsNull
 * messages. On close the rows are cut down to the combo box columns and stored in App.dsxComboBox,
 * and IsReInit and dtCombox tell the caller which way that went.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using Quavito.DAL;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.FunctionLayer.DictionaryManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 临床诊断设置.
    /// </summary>
    public partial class DiagnosesSetDialog : Form, INewDataTable
    {
        /// <summary>
        /// Created in Load by InitializeDataTable; on close three of its columns are removed and it
        /// may itself become the combo box table.
        /// </summary>
        private DataTable dtDiagnoses = null;
        /// <summary>
        /// Set by ExportAndImport.InitializeDataSource in Load and passed to ClickSaveEx when
        /// saving.
        /// </summary>
        private FoundationDataManager fm = null;

        /// <summary>
        /// Localized messages read once in the constructor: Repeat for a duplicate Diagnosis key,
        /// IsNull for a missing required value.
        /// </summary>
        private string Repeat;
        private string IsNull;

        /// <summary>
        /// Set on close: true when an existing combo box table was replaced, false when a new one
        /// was added.
        /// </summary>
        public bool IsReInit = false;

        /// <summary>
        /// Set on close only when the combo box table already existed; otherwise it stays null.
        /// </summary>
        public DataTable dtCombox = null;
        /// <summary>
        /// Sits between dtDiagnoses and the grid; its EndEdit pushes the current row into the
        /// table, which is where the key and null constraints throw.
        /// </summary>
        private BindingSource bs = new BindingSource();

        public DiagnosesSetDialog()
        {
            InitializeComponent();
            this.InitMultiLanguage();
            this.Repeat = ResourceManager.GetString("DiagnosesSetDialog.Message.Repeat.Text");
            this.IsNull = ResourceManager.GetString("DiagnosesSetDialog.Message.IsNull.Text");
            // Every close, including Escape through the CancelButton, runs the validation in this
            // handler.
            this.FormClosing += new FormClosingEventHandler(DiagnosesSetDialog_FormClosing);
        }

        void DiagnosesSetDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A commit or validation failure cancels the close, so the dialog stays open until the
            // data passes.
            if (this.CheckError())
            {
                SaveDataFunction funSave = new SaveDataFunction(this.SaveData);
                // ClickCancel gets the table and SaveData as a callback; a false result keeps the
                // dialog open.
                bool isBack = ButtonEventHandler.ClickCancel(dtDiagnoses, funSave);
                if (isBack)
                {//删除数据前的Visibled=false的数据
                    dgvOperation.DeleteUnVisibleRows(dtDiagnoses);
                    // After these removals the table holds only Diagnosis, FirstMnemonic and
                    // SecondMnemonic, the columns kept for the combo box.
                    dtDiagnoses.Columns.Remove("Display");
                    dtDiagnoses.Columns.Remove("DiagnosisCode");
                    dtDiagnoses.Columns.Remove("Remark");
                    // AcceptChanges leaves every remaining row Unchanged before the table is
                    // handed on.
                    dtDiagnoses.AcceptChanges();

                    string strControl = ControlNames.comboDignoses.ToString();
                    if (App.dsxComboBox.Tables.Contains(strControl))
                    {
                        // dtCombox refers to the same table, not a copy; a copy replaces the
                        // combo box table.
                        dtCombox = dtDiagnoses;
                        dgvOperation.ReplaceComboTable(dtDiagnoses, strControl);
                        IsReInit = true;
                    }
                    else
                    {
                        // Clone copies the schema including the Diagnosis primary key, and Merge
                        // then copies the rows, so the added table is separate from dtDiagnoses.
                        DataTable table = dtDiagnoses.Clone();
                        table.TableName = strControl;
                        table.Merge(dtDiagnoses);
                        App.dsxComboBox.Tables.Add(table);
                        IsReInit = false;
                    }
                }
                else
                {
                    // The user chose not to leave, so the close is cancelled.
                    e.Cancel = true;
                }               
            }
            else
            {
                e.Cancel = true;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 0x100 is the Windows key-down message; ending the edit here commits the cell's value
            // before Escape is handled further, so the close check sees what was typed.
            if (msg.Msg == 0x100 && keyData == Keys.Escape)
            {
                dgvDiagnoseSet.EndEdit();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 加载
        /// </summary>
        private void DiagnosesSetDialog_Load(object sender, EventArgs e)
        {  
            // The table must exist before the grid columns are built and before binding.
            InitializeDataTable(ref dtDiagnoses);
            dgvDiagnoseSet.DataError += new DataGridViewDataErrorEventHandler(ExportAndImport.DataErrorBS);
            dgvOperation.InitializeDgvColumns(dtDiagnoses, dgvDiagnoseSet);

            bs.DataSource = dtDiagnoses;
            dgvDiagnoseSet.DataSource = bs;

            ExportAndImport.InitColumnsName("DiagnosesSetDialog.dgv.Columns.Text", dgvDiagnoseSet);
            // Index 1 is where InitializeDataTable puts DiagnosisCode, which auto-increments, so
            // that column is locked against editing.
            dgvDiagnoseSet.Columns[1].ReadOnly = true;

            // Filling comes after binding, so loaded rows appear in the grid at once; if the
            // source cannot be opened a message is shown but the dialog stays open.
            bool isOpen = ExportAndImport.InitializeDataSource(FoundationDataEnum.Diagnosis, dtDiagnoses, out fm);
            if (!isOpen)
            {
                MessageBox.Show(dgvOperation.ConnectionFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 初始化DataTable结构，包括数据类型
        /// </summary>
        public void InitializeDataTable(ref DataTable dt)
        {
            dt = new DataTable("Diagnosis");
            // Case-sensitive comparison makes the Diagnosis key treat "Flu" and "flu" as different
            // rows.
            dt.CaseSensitive = true;
            //设置DataTable dtDiagnoses 的结构 在该DataTable添加数据时会根据该结构进行检查 
            
            DataColumn dcDisplay = new DataColumn();
            dcDisplay.ColumnName = "Display";
            dcDisplay.DataType = typeof(bool);
            dt.Columns.Add(dcDisplay);
            dcDisplay.DefaultValue = true;
            dcDisplay.AllowDBNull = false;

            DataColumn dcDiagnosisCode = new DataColumn();
            dcDiagnosisCode.DataType = typeof(int);
            // New rows are numbered 1, 2, 3 and so on, and the column can never be null.
            dcDiagnosisCode.AutoIncrement = true;
            dcDiagnosisCode.AutoIncrementSeed = 1;
            dcDiagnosisCode.AutoIncrementStep = 1;
            dcDiagnosisCode.ColumnName = "DiagnosisCode";
            dcDiagnosisCode.AllowDBNull = false;
            dt.Columns.Add(dcDiagnosisCode);

            DataColumn dcDiagnosis = new DataColumn("Diagnosis");
            dcDiagnosis.DataType = typeof(string);
            // Diagnosis is required; a null raises NoNullAllowedException, which the handlers
            // below show as the IsNull message.
            dcDiagnosis.AllowDBNull = false;
            dcDiagnosis.DefaultValue = "";
            // The table checks these length limits when a value is set: 100 here, then 20, 10 and
            // 50 for the columns below.
            dcDiagnosis.MaxLength = 100;
            dt.Columns.Add(dcDiagnosis);

            DataColumn dcFirstMnemonic = new DataColumn("FirstMnemonic");
            dcFirstMnemonic.MaxLength = 20;
            dcFirstMnemonic.DataType = typeof(string);
            dcFirstMnemonic.AllowDBNull = true;
            dcFirstMnemonic.DefaultValue = "";
            dt.Columns.Add(dcFirstMnemonic);
            
            DataColumn dcSecondMnemonic = new DataColumn("SecondMnemonic");
            dcSecondMnemonic.MaxLength = 10;
            dcSecondMnemonic.DataType = typeof(string);
            dcSecondMnemonic.AllowDBNull = true;
            dcSecondMnemonic.DefaultValue = "";
            dt.Columns.Add(dcSecondMnemonic);

            DataColumn dcRemark = new DataColumn("Remark");
            dcRemark.MaxLength = 50;
            dcRemark.DataType = typeof(string);
            dcRemark.AllowDBNull = true;
            dcRemark.DefaultValue = "";
            dt.Columns.Add(dcRemark);

            // Making Diagnosis the primary key is what turns a duplicate name into a
            // ConstraintException, shown below as Repeat.
            DataColumn[] pk = { dt.Columns["Diagnosis"] };
            dt.PrimaryKey = pk;
        }
        /// <summary>
        /// "删除"
        /// 删除选中的行
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // With nothing selected the method returns without a prompt.
            if (dgvDiagnoseSet.SelectedRows.Count == 0)
            {
                return;
            }
            // Only Yes goes on; No and Cancel both leave the rows untouched.
            if (DialogResult.Yes != MessageBox.Show(dgvOperation.CheckDeleteData, MDIParent.HintStr, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                return;
            }

            foreach (DataGridViewRow dr in dgvDiagnoseSet.SelectedRows)
            {
                if (!dr.IsNewRow)
                {
                    dgvOperation.RemoveBoundRow(dr);
                }
            }
        }

        /// <summary>
        /// "新增"
        /// 新增一行
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            bool IsCorrect = true;
            try
            {
                // Committing the cell and then the binding source pushes the edited row into the
                // table, where the key and null constraints are checked.
                dgvDiagnoseSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit(); 
            }
            catch (ConstraintException)
            {
                // Unlike SaveData and CheckError, a failure here does not cancel the grid edit, so
                // the rejected value stays in place for the user to correct.
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                IsCorrect = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                IsCorrect = false;
            }
            if (IsCorrect)
            {
                // The current row is also checked for empty required input before a new row is
                // appended.
                if (!dgvOperation.CheckCurrentRowNullInput(dtDiagnoses,dgvDiagnoseSet))
                {
                    MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                ButtonEventHandler.ClickAddEx(dtDiagnoses, dgvDiagnoseSet);
            }
        }

        /// <summary>
        /// "导入"
        /// 将临床诊断信息从文件夹中读取并添加购DataTable中
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Import runs only when the table passes the commit and input checks.
            if (this.CheckError())
            {
                ButtonEventHandler.ClickImport(dtDiagnoses);
            }
        }

        /// <summary>
        /// "导出"
        /// 将DataTable中的临床诊断数据保存
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // An empty grid has nothing to export.
            if (dgvDiagnoseSet.Rows.Count == 0)
            {
                return;
            }
            if (this.CheckError())
            {
                ButtonEventHandler.ClickExport(dtDiagnoses);
            }
        }

        /// <summary>
        /// "保存"
        /// 将当前更改保存入数据集
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // With no rows the save is skipped without a message.
            if (dtDiagnoses.Rows.Count > 0)
            {
                this.SaveData();
            }
        }

        /// <summary>
        /// Repeats the steps of CheckError and then saves through fm; it is also the save callback
        /// given to ClickCancel on close, and returns true only when ClickSaveEx reports success.
        /// </summary>
        private bool SaveData()
        {
            bool IsCorrect = true;
            try
            {
                dgvDiagnoseSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit(); 
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // CancelEdit reverts the grid's pending edit so the rejected value does not stay
                // in the cell.
                dgvDiagnoseSet.CancelEdit();
                IsCorrect = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                dgvDiagnoseSet.CancelEdit();
                IsCorrect = false;
            }
            if (!IsCorrect)
                return false;
            // CheckInputIsRight is given the whole table, not only the current row.
            if (!dgvOperation.CheckInputIsRight(dtDiagnoses))
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (ButtonEventHandler.ClickSaveEx(dtDiagnoses, dgvDiagnoseSet, fm))
            {
                MessageBox.Show(dgvOperation.SaveComplete, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                IsCorrect = true;
            }
            else
            {
                MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                IsCorrect = false;
            }
            return IsCorrect;
        }

        /// <summary>
        /// Same commit and validation as SaveData without saving; a false result means a message
        /// has already been shown.
        /// </summary>
        private bool CheckError()
        {
            bool IsCorrect = true;
            try
            {
                dgvDiagnoseSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit(); 
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                dgvDiagnoseSet.CancelEdit();
                IsCorrect = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                dgvDiagnoseSet.CancelEdit();
                IsCorrect = false;
            }
            if (!IsCorrect)
                return false;
            if (!dgvOperation.CheckInputIsRight(dtDiagnoses))
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites the designer's button and title texts with localized strings, so it must run
        /// after InitializeComponent has created the buttons.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.btnCancel.Text = ResourceManager.GetString("DiagnosesSetDialog.btnCancel.Text");
            this.btnExport.Text = ResourceManager.GetString("DiagnosesSetDialog.btnExport.Text");
            this.btnImport.Text = ResourceManager.GetString("DiagnosesSetDialog.btnImport.Text");
            this.btnSave.Text = ResourceManager.GetString("DiagnosesSetDialog.btnSave.Text");
            this.btnDel.Text = ResourceManager.GetString("DiagnosesSetDialog.btnDel.Text");
            this.btnAdd.Text = ResourceManager.GetString("DiagnosesSetDialog.btnAdd.Text");
            this.Text = ResourceManager.GetString("DiagnosesSetDialog.Text");
        }
    }
}
