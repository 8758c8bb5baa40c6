/*
 * Shows a grid of common remarks for editing, with buttons to add, delete, save, import and export
 * rows, and on close publishes the edited list as a combo-box source in App.dsxComboBox. Load
 * builds the DataTable schema, binds it through the BindingSource to the grid, and fills it from
 * the data source, keeping the FoundationDataManager that saving later uses. Every action that
 * touches the data first commits the grid's pending edit into dtRemark, because the key and null
 * rules only fire on that commit. Closing runs the same validation, lets ClickCancel decide
 * whether to save through the SaveData delegate, and then reshapes dtRemark into the combo table.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Quavito.DAL;
using System.Data;
namespace LabInfoSystem
{
    /// <summary>
    /// Form that edits the "CommonRemark" table; InitializeDataTable is public and builds the
    /// schema used by every other method.
    /// </summary>
    public class RemarkSetDialog : Form,LabInfoSystem.FunctionLayer.DictionaryManager.INewDataTable
    {
          #region  Methods
        public RemarkSetDialog()
        {
            InitializeComponent();
            InitMultiLanguage();
            // Read once here and reused by all validation paths as the duplicate-name and
            // empty-input messages.
            this.Repeat = ResourceManager.GetString("RemarkSetDialog.Message.Repeat.Text");
            this.IsNull = ResourceManager.GetString("RemarkSetDialog.Message.IsNull.Text");
            // FormClosing is attached here, while Load is attached in InitializeComponent.
            this.FormClosing += new FormClosingEventHandler(RemarkSetDialog_FormClosing);
        }
        /// <summary>
        /// 窗体关闭事件
        /// </summary>
        private void RemarkSetDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A failed validation cancels the close, so the user stays in the dialog to fix the
            // offending row.
            if(CheckError())
            {
                LabInfoSystem.FunctionLayer.DictionaryManager.SaveDataFunction saveData = new LabInfoSystem.FunctionLayer.DictionaryManager.SaveDataFunction(SaveData);
                // ClickCancel receives SaveData as a delegate; a false result also cancels the
                // close.
                if (LabInfoSystem.FunctionLayer.DictionaryManager.ButtonEventHandler.ClickCancel(this.dtRemark,saveData))
                {

                    // Runs while the Display column still exists, before the three columns below
                    // are dropped.
                    LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.DeleteUnVisibleRows(dtRemark);
                    // After these removals the table keeps CommonRemarkName, FirstMnemonic and
                    // SecondMnemonic; the primary key sits on CommonRemarkName, so removing the
                    // other columns does not touch it.
                    this.dtRemark.Columns.Remove("Display");
                    this.dtRemark.Columns.Remove("CommonRemarkCode");
                    this.dtRemark.Columns.Remove("Remark");
                    // Marks every remaining row Unchanged, so the combo copy carries no pending
                    // changes.
                    this.dtRemark.AcceptChanges();

                    string comlumnname = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboRemark.ToString();

                    // An existing combo table is replaced and IsReInit becomes true; otherwise a
                    // new one is added and IsReInit is false. dtCombox is assigned only in the
                    // replace branch.
                    if (App.dsxComboBox.Tables.Contains(comlumnname))
                    {
                        this.dtCombox = dtRemark;
                        LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.ReplaceComboTable(dtRemark, comlumnname);
                        this.IsReInit = true;
                    }
                    else
                    {
                        // Clone copies only the schema and Merge then copies the rows; the name
                        // has to be set before Add because the Contains check above looks tables
                        // up by name.
                        DataTable dtComboBoxRemark = dtRemark.Clone();
                        dtComboBoxRemark.TableName = comlumnname;  //设置表名称
                        dtComboBoxRemark.Merge(dtRemark);
                        App.dsxComboBox.Tables.Add(dtComboBoxRemark);
                        this.IsReInit = false;
                    }                   
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                e.Cancel=true;
            }
        }

 
        /// <summary>
        /// Escape first ends any cell edit, then the key goes on to base processing, so the
        /// dialog's normal handling of Escape still follows.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //用户可以完全用键盘控制，按Escape时结束编辑
            if (msg.Msg == 0x100 && keyData ==Keys.Escape)
            {
                dgvRemark.EndEdit();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// 窗体Load事件：创建DataTable、绑定DataGridView和BindingSource
        /// </summary>
        private void RemarkSetDialog_Load(object sender, EventArgs e)
        {
            // The table must exist before the grid columns are built from it and before it is
            // bound.
            InitializeDataTable(ref dtRemark);
            LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.InitializeDgvColumns(dtRemark, this.dgvRemark);
            this.dgvRemark.DataError += new DataGridViewDataErrorEventHandler(LabInfoSystem.FunctionLayer.DictionaryManager.ExportAndImport.DataErrorBS);
            bs.DataSource = dtRemark;
            this.dgvRemark.DataSource = bs;
            LabInfoSystem.FunctionLayer.DictionaryManager.ExportAndImport.InitColumnsName("RemarkSetDialog.dgv.Columns.Text", dgvRemark);
            // Read-only; in the table, position 1 holds the auto-increment CommonRemarkCode.
            this.dgvRemark.Columns[1].ReadOnly = true;
            
            // Fills dtRemark and returns the manager in fm, which SaveData later passes to
            // ClickSaveEx. On failure only a message is shown and the form stays open with an
            // empty table.
            bool Flag = LabInfoSystem.FunctionLayer.DictionaryManager.ExportAndImport.InitializeDataSource(Quavito.DAL.FoundationDataEnum.CommonRemark, dtRemark,out fm);
            if (!Flag)
            {
                MessageBox.Show(LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.ConnectionFailed,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
            }
     
            
           
        }

        /// <summary>
        /// 创建表
        /// </summary>
        public void InitializeDataTable(ref DataTable dt)
        {
            // Column order matters: the primary key below is picked by index 2.
            dt = new DataTable("CommonRemark");
            // The primary key compares case-sensitively, so "Abc" and "abc" count as different
            // names.
            dt.CaseSensitive = true;
            //在DataTable最前面加一个Column;不显示的
            DataColumn dcDisplay = new DataColumn();
            dcDisplay.ColumnName = "Display";
            dcDisplay.DataType = typeof(bool);
            dt.Columns.Add(dcDisplay);
            // The default of true fills Display for each new row, and AllowDBNull false forbids
            // clearing it.
            dcDisplay.DefaultValue = true;
            dcDisplay.AllowDBNull = false;
            //常用备注编号
            DataColumn dcCommonRemarkCode = new DataColumn();
            dcCommonRemarkCode.DataType = typeof(int);

            dcCommonRemarkCode.ColumnName = "CommonRemarkCode";
            // Codes for new rows count up from 1 in steps of 1: 1, 2, 3.
            dcCommonRemarkCode.AutoIncrementSeed = 1;
            dcCommonRemarkCode.AutoIncrement = true;
            dcCommonRemarkCode.AllowDBNull = false;
            dt.Columns.Add(dcCommonRemarkCode);

            DataColumn dtcCommonRemarkName = new DataColumn("CommonRemarkName");
            dtcCommonRemarkName.DataType = typeof(string);
            dtcCommonRemarkName.AllowDBNull = false;
            // With a default of "" a new row never holds null here, so a blank name passes this
            // column's own null rule.
            dtcCommonRemarkName.DefaultValue = "";
            // The DataTable rejects a longer string when it is assigned to this column.
            dtcCommonRemarkName.MaxLength=100;
            dt.Columns.Add(dtcCommonRemarkName);

            DataColumn dcFirstMnemonic = new DataColumn("FirstMnemonic");
            dcFirstMnemonic.MaxLength = 10;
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

            //设置主键
            DataColumn[] BaseCodePk = new DataColumn[1];
            // Index 2 is CommonRemarkName, so a duplicate name raises ConstraintException when the
            // row is committed.
            BaseCodePk[0] = dt.Columns[2];
            dt.PrimaryKey = BaseCodePk;
        }


        /// <summary>
        /// 新增一条记录
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            bool flag = true;
            try
            {
                // CommitEdit pushes the cell value into the bound row and bs.EndEdit commits the
                // row into dtRemark, where the key and null rules throw.
                dgvRemark.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                flag = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                flag = false;
            }
          
            if (flag)
            {
                //新加入的行非空
                if (!LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.CheckCurrentRowNullInput(this.dtRemark, this.dgvRemark))
                {
                    MessageBox.Show(IsNull, MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                    return;
                }
               // Reached only when the commit succeeded and the current row check found no empty
               // input.
               LabInfoSystem.FunctionLayer.DictionaryManager.ButtonEventHandler.ClickAddEx(this.dtRemark, this.dgvRemark);                
            }
        }   
        /// <summary>
        /// 删除一条记录
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // Nothing is selected, so there is nothing to delete.
            if (dgvRemark.SelectedRows.Count == 0)
            {
                return;
            }
            // Only Yes goes on; No and Cancel both abort the delete.
            if (DialogResult.Yes != MessageBox.Show(LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.CheckDeleteData, MDIParent.HintStr, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                return;
            }
            foreach (DataGridViewRow drv in dgvRemark.SelectedRows)
            {
                // Skips the grid's placeholder row, which has no bound data row.
                if (!drv.IsNewRow)
                {
                    // The removal goes through the bound row, so it reaches dtRemark and is stored
                    // only by a later save.
                    LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.RemoveBoundRow(drv);
                }
            }
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // A table with no rows, as when loading failed and nothing was added, skips saving.
            if (dtRemark.Rows.Count > 0)
            {
                SaveData();
            }
        }

        /// <summary>
        /// 导入常用备注
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Import runs only after the current edits pass validation.
            if (CheckError())
            {
                LabInfoSystem.FunctionLayer.DictionaryManager.ButtonEventHandler.ClickImport(this.dtRemark);
            }

        }
        /// <summary>
        /// 导出常用备注
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // An empty grid has nothing to export.
            if (this.dgvRemark.Rows.Count == 0)
            {
                return;
            }
            if (CheckError())
            {
                LabInfoSystem.FunctionLayer.DictionaryManager.ButtonEventHandler.ClickExport(this.dtRemark);
            }
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        private bool SaveData()
        {
            // Commits edits, checks input, then saves; the bool result is what ClickCancel
            // receives through the delegate when the form closes.
            bool result = true;
            try
            {
                dgvRemark.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Drops the rejected edit so the grid does not stay stuck on the invalid value.
                dgvRemark.CancelEdit();
                result = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                dgvRemark.CancelEdit();
                result = false;
            }

            if (!result)
            {
                return false;
            }

            //检查当前输入是否都是非空
            if (!LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.CheckInputIsRight(this.dtRemark))
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // fm is the manager returned at load time.
            if(LabInfoSystem.FunctionLayer.DictionaryManager.ButtonEventHandler.ClickSaveEx(this.dtRemark, this.dgvRemark, this.fm))
            {
                MessageBox.Show(LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.SaveComplete, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                result = true;
            }
            else
            {
                MessageBox.Show(LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                result = false;
            }

            return result;
        }
        /// <summary>
        /// 检查
        /// </summary>
        private bool CheckError()
        {
            // The same commit and input checks as SaveData without saving, used before closing,
            // import and export.
            bool result = true;
            try
            {
                dgvRemark.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                dgvRemark.CancelEdit();
                result = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                dgvRemark.CancelEdit();
                result = false;
            }
            if (!result)
            {
                return false;
            }
            //检查当前输入是否都是非空
            if (!LabInfoSystem.FunctionLayer.DictionaryManager.dgvOperation.CheckInputIsRight(this.dtRemark))
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        #endregion

        #region Components

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created at construction so it exists before Load binds it.
        /// </summary>
        private BindingSource bs =new BindingSource();
        private DataTable dtRemark;  //数据表格
        private DataGridView dgvRemark;
        private Button btnAdd;
        private Button btnDel;
        private Button btnSave;
        private Button btnImport;
        private Button btnExport;
        private Button btnExit;
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码


        /// <summary>
        /// Set by InitializeDataSource in Load and null before that.
        /// </summary>
        private FoundationDataManager fm;
         /// <summary>
         /// Filled in the constructor from the resource strings.
         /// </summary>
         private string Repeat;  //存放多语言转换后资源字符串
        private string IsNull;
       //判断窗口关闭时是否要更新Combox的数据
        public bool IsReInit;        
        /// <summary>
        /// Holds dtRemark only when the combo table was replaced; otherwise it keeps its previous
        /// value.
        /// </summary>
        public System.Data.DataTable dtCombox;

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RemarkSetDialog));
            this.dgvRemark = new DataGridView();
            this.btnAdd = new Button();
            this.btnDel = new Button();
            this.btnSave = new Button();
            this.btnImport = new Button();
            this.btnExport = new Button();
            this.btnExit = new Button();
            ((ISupportInitialize)(this.dgvRemark)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRemark
            // 
            this.dgvRemark.AllowUserToAddRows = false;
            this.dgvRemark.AllowUserToDeleteRows = false;
            this.dgvRemark.AllowUserToResizeRows = false;
            this.dgvRemark.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRemark.BackgroundColor = SystemColors.Window;
            this.dgvRemark.BorderStyle = BorderStyle.Fixed3D;
            this.dgvRemark.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            this.dgvRemark.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRemark.Location = new System.Drawing.Point(12, 12);
            this.dgvRemark.Name = "dgvRemark";
            this.dgvRemark.RowHeadersVisible = false;
            this.dgvRemark.RowTemplate.Height = 23;
            this.dgvRemark.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvRemark.Size = new System.Drawing.Size(650, 467);
            this.dgvRemark.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.Location = new System.Drawing.Point(12, 498);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(85, 36);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "新增";
            this.btnAdd.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnDel
            // 
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.Location = new System.Drawing.Point(121, 498);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(85, 36);
            this.btnDel.TabIndex = 2;
            this.btnDel.Text = "删除";
            this.btnDel.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new System.Drawing.Point(230, 498);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 36);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存";
            this.btnSave.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = ((System.Drawing.Image)(resources.GetObject("btnImport.Image")));
            this.btnImport.Location = new System.Drawing.Point(339, 498);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(85, 36);
            this.btnImport.TabIndex = 4;
            this.btnImport.Text = "导入";
            this.btnImport.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.Location = new System.Drawing.Point(448, 498);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(85, 36);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "导出";
            this.btnExport.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = DialogResult.Cancel;
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(557, 498);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(85, 36);
            this.btnExit.TabIndex = 6;
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            // 
            // RemarkSetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(674, 561);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.dgvRemark);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemarkSetDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "常用备注设置";
            this.Load += new System.EventHandler(this.RemarkSetDialog_Load);
            ((ISupportInitialize)(this.dgvRemark)).EndInit();
            this.ResumeLayout(false);               
                    
        }

        /// <summary>
        /// Runs after InitializeComponent, because the buttons must exist; it replaces the designer
        /// texts with localized ones.
        /// </summary>
        public void InitMultiLanguage()
        {

            this.btnAdd.Text = ResourceManager.GetString("RemarkSetDialog.btnAdd.Text");
            this.btnDel.Text = ResourceManager.GetString("RemarkSetDialog.btnDel.Text");
            this.btnSave.Text = ResourceManager.GetString("RemarkSetDialog.btnSave.Text");
            this.btnImport.Text = ResourceManager.GetString("RemarkSetDialog.btnImport.Text");
            this.btnExport.Text = ResourceManager.GetString("RemarkSetDialog.btnExport.Text");
            this.btnExit.Text = ResourceManager.GetString("RemarkSetDialog.btnExit.Text");

            this.Text = ResourceManager.GetString("RemarkSetDialog.Text");
        }
        #endregion
        #endregion

    }
}
