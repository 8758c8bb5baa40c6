/*
 * Edits the patient type dictionary in a grid bound through a BindingSource to an in-memory
 * DataTable whose schema this form builds itself. On load the table is created and bound, then
 * filled by ExportAndImport.InitializeDataSource, which also returns the FoundationDataManager
 * used later for saving. Add, save, import, export and closing each first commit the grid's
 * pending edit and catch the table's constraint exceptions, so duplicate or empty names become
 * messages. When closing goes ahead, the table is cut down to its name and mnemonic columns and
 * published into App.dsxComboBox, and IsReInit and dtCombox tell the caller whether an existing
 * combo table was replaced.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Quavito.DAL;
using LabInfoSystem.FunctionLayer.DictionaryManager;

namespace LabInfoSystem
{
    /// <summary>
    /// 病人类型
    /// </summary>
    public partial class PatientTypeDialog : Form,INewDataTable
    {
        //Binding
        private BindingSource bs = new BindingSource();

        /// <summary>
        /// Null until the Load handler builds it, so the button and closing handlers depend on Load
        /// having run.
        /// </summary>
        DataTable dtPatientType;
        /// <summary>
        /// Assigned only through the out parameter of InitializeDataSource in Load, and passed to
        /// ClickSaveEx when saving.
        /// </summary>
        FoundationDataManager fm;

        //多语
        string Repeat;//不能重复
        /// <summary>
        /// Both messages are read from resources in the constructor. Repeat is shown for
        /// ConstraintException, and IsNull is shown for NoNullAllowedException and for failed
        /// completeness checks.
        /// </summary>
        string IsNull;//不能为空

        /// <summary>
        /// Read by the opener after the dialog closes and set only in the FormClosing handler:
        /// IsReInit is true, with dtCombox referring to dtPatientType itself, when an existing
        /// combo table was replaced. It is false when a new copy was added, and in that case
        /// dtCombox is not assigned.
        /// </summary>
        public bool IsReInit;
        public DataTable dtCombox;
        public PatientTypeDialog()
        {
            // InitMultiLanguage must follow InitializeComponent, because it writes to the buttons
            // created there and replaces their designer captions.
            InitializeComponent();
            this.InitMultiLanguage();//多语
            //多语
            Repeat = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.Message.Repeat.Text");
            IsNull = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.Message.IsNull.Text");

            // Every close passes through validation and the save prompt below, including a close
            // from btnCancel, which the designer sets as the form's CancelButton.
            this.FormClosing += new FormClosingEventHandler(PatientTypeDialog_FormClosing);
        }

        void PatientTypeDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A validation failure cancels the close, so the form stays open until duplicate names
            // or empty required fields are fixed.
            if(this.CheckError())
            {
                // SaveData is passed as a delegate so that ClickCancel can run it. The bool that
                // ClickCancel returns decides whether the form may close.
                SaveDataFunction saveData = new SaveDataFunction(SaveData);
                if (ButtonEventHandler.ClickCancel(dtPatientType, saveData))
                {
                    //删除多余行，保存的源表是dtPatientType
                    dgvOperation.DeleteUnVisibleRows(dtPatientType);
                    // The columns are removed only after DeleteUnVisibleRows has received the
                    // table with Display still present. Afterwards only PatientTypeName,
                    // FirstMnemonic and SecondMnemonic remain, and AcceptChanges marks the rows
                    // unchanged and drops deleted ones.
                    dtPatientType.Columns.Remove("Display");   //移除显示标记列
                   
                    dtPatientType.Columns.Remove("PatientTypeCode"); //移除PatientTypeCode列
                    dtPatientType.Columns.Remove("Remark"); //移除Remark列
                    dtPatientType.AcceptChanges();
                    //字典数据已经改变
                    string cbName = FunctionLayer.InspectReportManager.ControlNames.comboPatientType.ToString();
                    // If a combo table with this name already exists, a copy replaces it, and the
                    // caller receives dtCombox and IsReInit = true to re-bind the open combo box.
                    if (App.dsxComboBox.Tables.Contains(cbName))
                    {
                        dtCombox = dtPatientType;
                        dgvOperation.ReplaceComboTable(dtPatientType, cbName);
                        IsReInit = true;
                    }
                    else
                    {
                        //复制表
                        DataTable newTable = dtPatientType.Clone();
                        // The name is set before the table joins the dataset, so on the next close
                        // the Contains check finds it and takes the replace branch.
                        newTable.TableName = cbName;
                        newTable.Merge(dtPatientType);//源数据已经又缺省的数据，所以这里不需要再加入默认的数据了
                        App.dsxComboBox.Tables.Add(newTable);
                        IsReInit = false;
                    }
                 }
                else
                {
                    //不能退出该界面
                    e.Cancel = true;
                }
            }
            else
            {
                // CheckError has already shown its message by this point.
                e.Cancel = true;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // 256 is the Windows WM_KEYDOWN message. On Escape, the grid's open edit is ended
            // before base processing handles the key.
            if (msg.Msg == 256 && keyData == Keys.Escape)
            {
                this.dgvPatientTypeSet.EndEdit();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        void PatientTypeDialog_Load(object sender, EventArgs e)
        {
            // The table must exist before the column setup and the binding. It is filled only
            // after the grid is bound through bs, so the loaded rows appear through the binding.
            InitializeDataTable(ref dtPatientType);
            dgvOperation.InitializeDgvColumns(dtPatientType, dgvPatientTypeSet);
            dgvPatientTypeSet.DataError += new DataGridViewDataErrorEventHandler(ExportAndImport.DataErrorBS);

            bs.DataSource = dtPatientType;
            dgvPatientTypeSet.DataSource = bs;

            ExportAndImport.InitColumnsName("PatientType.dgv.Columns.Text", this.dgvPatientTypeSet);

            // In the table built below, column 1 is the auto-incremented PatientTypeCode.
            this.dgvPatientTypeSet.Columns[1].ReadOnly = true;

            bool dialogOpen = ExportAndImport.InitializeDataSource(FoundationDataEnum.PatientType, dtPatientType, out fm);
            // On failure the connection message is shown, but the form still opens with whatever
            // the table holds.
            if (!dialogOpen)
            {
                System.Windows.Forms.MessageBox.Show(dgvOperation.ConnectionFailed,
                    MDIParent.HintStr,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                
            }
        }

        /// <summary>
        /// 初始化源数据表
        /// </summary>
        public void InitializeDataTable(ref DataTable dt)
        {
            // The caller's variable is rebound through ref. CaseSensitive makes the
            // PatientTypeName key treat names that differ only in case, such as "Ab" and "ab", as
            // distinct.
            dt = new DataTable("PatientType");
            dt.CaseSensitive = true; //开启区分大小写
            //添加数据列
            DataColumn col = new DataColumn();
            col.ColumnName = "Display";   //添加显示标记列
            col.DataType = typeof(Boolean);
            dt.Columns.Add(col);
            // Display is non-null and defaults to true, so every new row starts as visible.
            col.DefaultValue = true;
            col.AllowDBNull = false;

            col = new DataColumn();
            col.DataType = typeof(Int32);
            // With seed 1 and the default step of 1, new rows get codes 1, 2, 3 in the order they
            // are created.
            col.AutoIncrement = true; //自增长
            col.AutoIncrementSeed = 1;
            col.ColumnName = "PatientTypeCode";
            col.AllowDBNull = false;
            dt.Columns.Add(col);

            col = new DataColumn("PatientTypeName");
            col.DataType = typeof(string);
            col.AllowDBNull = false;
            col.DefaultValue = "";
            // The DataTable rejects names longer than 10 characters. Because of the empty default,
            // two untouched new rows would both hold "" and collide on the primary key.
            col.MaxLength = 10;
            dt.Columns.Add(col);

            col = new DataColumn("FirstMnemonic");
            col.MaxLength = 20;
            col.DataType = typeof(string);
            col.AllowDBNull = true;
            col.DefaultValue = "";
            dt.Columns.Add(col);

            col = new DataColumn("SecondMnemonic");
            col.MaxLength = 10;
            col.DataType = typeof(string);
            col.AllowDBNull = true;
            col.DefaultValue = "";
            dt.Columns.Add(col);

            col = new DataColumn("Remark");
            col.MaxLength = 50;
            col.DataType = typeof(string);
            col.AllowDBNull = true;
            col.DefaultValue = "";
            dt.Columns.Add(col);

            //设置主键
            DataColumn[] colPrimary = new DataColumn[1];
            colPrimary[0] = dt.Columns["PatientTypeName"];
            // With the name as the key, a duplicate name raises ConstraintException when the edit
            // is committed, and the handlers report it with Repeat.
            dt.PrimaryKey = colPrimary;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            bool isSuccess = true;
            try
            {
                this.dgvPatientTypeSet.CommitEdit(DataGridViewDataErrorContexts.Commit);   //让界面失去焦点，以便让bs结束编辑。             
                this.bs.EndEdit();
            }
            catch (System.Data.ConstraintException)
            {
                System.Windows.Forms.MessageBox.Show(Repeat, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                isSuccess = false;
            }
            catch (System.Data.NoNullAllowedException)
            {
                System.Windows.Forms.MessageBox.Show(IsNull, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                isSuccess = false;
            }
            // The current row is checked for empty required input only if the edit committed
            // cleanly, and ClickAddEx runs only if that row passes.
            if (isSuccess)
            {
                //检测数据完整性
                if (!dgvOperation.CheckCurrentRowNullInput(dtPatientType, this.dgvPatientTypeSet))
                {
                    System.Windows.Forms.MessageBox.Show(IsNull, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                ButtonEventHandler.ClickAddEx(dtPatientType, dgvPatientTypeSet);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (this.dgvPatientTypeSet.SelectedRows.Count == 0)
                return;
            // Only an explicit Yes deletes; both No and Cancel on the three-button prompt abort.
            if (DialogResult.Yes != System.Windows.Forms.MessageBox.Show(dgvOperation.CheckDeleteData,
                                                            MDIParent.HintStr,
                                                            MessageBoxButtons.YesNoCancel,
                                                            MessageBoxIcon.Question))
                return;
            foreach (DataGridViewRow dgvr in this.dgvPatientTypeSet.SelectedRows)
            {
                if (!dgvr.IsNewRow)
                    dgvOperation.RemoveBoundRow(dgvr);
            }
        }

        /// <summary>
        /// 保存数据到数据库中
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // An empty table skips saving entirely, including validation and all messages.
            if (dtPatientType.Rows.Count > 0)
                this.SaveData();
        }
        /// <summary>
        ///导入
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            //检验数据合法性
            if (this.CheckError())
            {
                ButtonEventHandler.ClickImport(dtPatientType);
            }
        }
        /// <summary>
        /// 导出
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Export needs at least one grid row and the same validation as import.
            if (dgvPatientTypeSet.Rows.Count == 0)
                return;

            if (this.CheckError())
            {
                ButtonEventHandler.ClickExport(dtPatientType);
            }
        }

        /// <summary>
        /// 更新内存数据及本地数据库数据
        /// </summary>
        /// <returns>true 成功 ;false 不成功</returns>
        private bool SaveData()
        {
            // Repeats CheckError's commit and validation, then saves through fm. When closing, its
            // result is what ClickCancel receives. A constraint failure cancels the grid's current
            // edit before the method returns false.
            bool isSuccess = true;
            try
            {
                this.dgvPatientTypeSet.CommitEdit(DataGridViewDataErrorContexts.Commit);   //让界面失去焦点，以便让bs结束编辑。             
                this.bs.EndEdit();
            }
            catch (System.Data.ConstraintException)
            {
                System.Windows.Forms.MessageBox.Show(Repeat, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.dgvPatientTypeSet.CancelEdit();
                isSuccess = false;
            }
            catch (System.Data.NoNullAllowedException)
            {
                System.Windows.Forms.MessageBox.Show(IsNull, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.dgvPatientTypeSet.CancelEdit();
                isSuccess = false;
            }

            if (!isSuccess)
                return false;

            if (!dgvOperation.CheckInputIsRight(dtPatientType))
            {
                System.Windows.Forms.MessageBox.Show(IsNull, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }

            if (ButtonEventHandler.ClickSaveEx(dtPatientType, dgvPatientTypeSet, fm))
            {
                System.Windows.Forms.MessageBox.Show(dgvOperation.SaveComplete,
                            MDIParent.HintStr,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                isSuccess = true;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(dgvOperation.SaveFailed,
                            MDIParent.HintStr,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);
                isSuccess = false;
            }
            return isSuccess;
        }

        /// <summary>
        /// Shared check for closing, import and export. It shows a message and returns false in two
        /// cases: committing the edit breaks the key or null rule, in which case the grid edit is
        /// cancelled, or CheckInputIsRight rejects the table.
        /// </summary>
        private bool CheckError()
        {
            bool isSuccess = true;
            try
            {
                this.dgvPatientTypeSet.CommitEdit(DataGridViewDataErrorContexts.Commit);   //让界面失去焦点，以便让bs结束编辑。             
                this.bs.EndEdit();
            }
            catch (System.Data.ConstraintException)
            {
                System.Windows.Forms.MessageBox.Show(Repeat, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.dgvPatientTypeSet.CancelEdit();
                isSuccess = false;
            }
            catch (System.Data.NoNullAllowedException)
            {
                System.Windows.Forms.MessageBox.Show(IsNull, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                this.dgvPatientTypeSet.CancelEdit();
                isSuccess = false;
            }
            //检验数据完整性
            if (!isSuccess)
                return false;
            if (!dgvOperation.CheckInputIsRight(dtPatientType))
            {
                System.Windows.Forms.MessageBox.Show(IsNull, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Called from the constructor. Each button caption and the form title come from resource
        /// keys prefixed with PatientTypeDialog.
        /// </summary>
        public void InitMultiLanguage()
        {
            // 控件初始化
            this.btnCancel.Text = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.btnCancel.Text");
            this.btnExport.Text = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.btnExport.Text");
            this.btnImport.Text = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.btnImport.Text");
            this.btnSave.Text = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.btnSave.Text");
            this.btnDel.Text = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.btnDel.Text");
            this.btnAdd.Text = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.btnAdd.Text");
            this.Text = LabInfoSystem.ResourceManager.GetString("PatientTypeDialog.Text");
        }

    }
}
