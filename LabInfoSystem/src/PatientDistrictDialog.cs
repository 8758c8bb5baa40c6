/*
 * Edits the patient district list in a grid backed by a DataTable that Load builds, binds through
 * a BindingSource and fills through ExportAndImport, which also hands back the fm object later
 * used for saving. Each button first commits the pending cell edit and turns DataTable constraint
 * exceptions into messages before it adds, saves, imports or exports. On closing, the table is
 * validated and then offered for saving. If closing goes ahead, the table is stripped down and
 * registered in App.dsxComboBox, and dtCombox and IsReInit are set for the code that opened the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.DictionaryManager;
using LabInfoSystem.FunctionLayer.InspectReportManager;

namespace LabInfoSystem
{
    public partial class PatientDistrictDialog : Form, INewDataTable
    {
        #region 定义变量
        /// <summary>
        /// Created in Load by InitializeDataTable and shared by the grid binding, every button
        /// handler and the closing handler.
        /// </summary>
        private DataTable dtDistrict = null;

        /// <summary>
        /// 记录MouseClick或MouseDoubleClick事件中的点击的Cell的HitResultInfo值
        /// </summary>
        private DataGridView.HitTestInfo hit;
        /// <summary>
        /// 定义数据库访问类
        /// </summary>
        private FoundationDataManager fm;
        /// <summary>
        /// 主键重复消息
        /// </summary>
        private string Repeat;
        /// <summary>
        /// 非空约束消息
        /// </summary>
        private string IsNull;
        /// <summary>
        /// 是否要重新初始化检验项目Table
        /// </summary>
        public bool IsReInit = false;
        /// <summary>
        /// 存储dataset.dgvPatientDisSet的Table
        /// </summary>
        public DataTable dtCombox;
        // 定义动态Combox
        private ComboBox cboOffice = new ComboBox();
        //定义数据绑定列表
        private BindingSource bs = new BindingSource();
        #endregion

        #region 构造函数
        /// <summary>
        /// InitMultiLanguage must come after InitializeComponent because it sets Text on the
        /// buttons created there.
        /// </summary>
        public PatientDistrictDialog()
        {
            InitializeComponent();
            InitMultiLanguage();
            //主键重复消息初始化
            Repeat = ResourceManager.GetString("PatientDistrictDialog.Message.Repeat.Text");
            //非空约束消息初始化
            IsNull = ResourceManager.GetString("PatientDistrictDialog.Message.IsNull.Text");
            //注册FormClosing事件
            this.FormClosing += new FormClosingEventHandler(PatientDistrictDialog_FormClosing);
        }

        /// <summary>
        /// 关闭窗体事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PatientDistrictDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing goes on only if the pending edit commits and the table passes the input
            // check; otherwise e.Cancel keeps the dialog open.
            if (CheckError())
            {
                // SaveData is passed as a delegate so ClickCancel can save before closing; a true
                // result means the close proceeds.
                SaveDataFunction save = new SaveDataFunction(this.SaveData);
                bool b = ButtonEventHandler.ClickCancel(dtDistrict, save);
                if (b)
                {//如果用户选择了「是」按钮
                    // Dropping hidden rows and the Display, DistrictCode and Remark columns leaves
                    // DistrictName, FirstMnemonic and SecondMnemonic. The DistrictName primary key
                    // is untouched, so removing the other columns does not conflict with it.
                    dgvOperation.DeleteUnVisibleRows(dtDistrict);
                    dtDistrict.Columns.Remove("Display");
                    dtDistrict.Columns.Remove("DistrictCode");
                    dtDistrict.Columns.Remove("Remark");
                    // Marks every remaining row Unchanged before the table is handed over as combo
                    // data.
                    dtDistrict.AcceptChanges();
                    string strComboboxName = ControlNames.comboPatientDistrict.ToString();
                    if (App.dsxComboBox.Tables.Contains(strComboboxName))
                    {//dsPatientDistrict已经存在，说明进程中至少已经单击一次btnSave
                        // Here dtCombox is dtDistrict itself, and ReplaceComboTable swaps it into
                        // the existing entry; IsReInit true signals the caller to rebuild from it.
                        dtCombox = dtDistrict;
                        dgvOperation.ReplaceComboTable(dtDistrict, strComboboxName);
                        IsReInit = true;
                    }
                    else
                    {//dsPatientDistrict是第一次呈现，存储数据到dtDistrict,下次进入时需从窗体中取
                        // Clone copies only the schema, including the primary key, and Merge then
                        // copies the rows, so the registered table is a separate object from
                        // dtDistrict. The name is set before Add because the DataSet looks tables
                        // up by TableName.
                        dtCombox = dtDistrict.Clone();
                        dtCombox.TableName = strComboboxName;
                        dtCombox.Merge(dtDistrict);
                        App.dsxComboBox.Tables.Add(dtCombox);
                        IsReInit = false;
                    }
                }
                else
                {//如果用户选择了「否」按钮
                    e.Cancel = true;
                }
            }
            else
            {
                e.Cancel = true;
            }

        }

        /// <summary>
        /// 0x0100 is the Windows WM_KEYDOWN message. On Escape the grid's current edit is ended, so
        /// its value is committed, and the key is then passed on to base handling, where the form's
        /// CancelButton is btnCancel.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            //当按键消息发生时，单击ESC键结束dgvPatientDisSet的编辑
            if (msg.Msg == 0x0100 && keyData == Keys.Escape)
            {
                this.dgvPatientDisSet.EndEdit();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region 窗体加载事件
        /// <summary>
        /// The order matters: build the schema, create grid columns from it, bind, set the column
        /// captions, and only then load rows into the already-bound table.
        /// </summary>
        private void PatientDistrictDialog_Load(object sender, EventArgs e)
        {
            //初始化dt
            this.InitializeDataTable(ref dtDistrict);
            //给dgvPatientDisSet加列
            dgvOperation.InitializeDgvColumns(dtDistrict, dgvPatientDisSet);
            //添加错误类型的事件
            dgvPatientDisSet.DataError += new DataGridViewDataErrorEventHandler(ExportAndImport.DataErrorBS);
            //dataset绑定DataGridView
            bs.DataSource = dtDistrict;
            dgvPatientDisSet.DataSource = bs;
            //初始化列名
            ExportAndImport.InitColumnsName("PatientDistrictDialog.dgv.Columns.Text", this.dgvPatientDisSet);
            // Index 1 is DistrictCode in the table's column order; it is auto-incremented, so it
            // is locked against typing.
            dgvPatientDisSet.Columns[1].ReadOnly = true;
            //初始化数据源
            bool b = ExportAndImport.InitializeDataSource(FoundationDataEnum.PatientDistrict, dtDistrict, out fm);
            if (!b)
            {
                // A failed load only shows a message; the dialog stays open with whatever rows the
                // table holds.
                MessageBox.Show(dgvOperation.ConnectionFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        #endregion

        #region dgvPatientDisSet_MouseDoubleClick
        /// <summary>
        /// hit is filled by reference here and read later by cboOffice_SelectedIndexChanged to know
        /// which cell to write; 3 is the column index passed to the helper.
        /// </summary>
        private void dgvPatientDisSet_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //动态显示ComboBox
            ExportAndImport.ShowDynamicComboBox(ref hit, dgvPatientDisSet, 3, cboOffice, this, ref e);
        }
        #endregion

        #region InitializeDataTable
        /// <summary>
        /// 创建并初始化表结构
        /// </summary>
        /// <param name="dt">创建完成待初始化的数据表</param>
        public void InitializeDataTable(ref DataTable dt)
        {
            // CaseSensitive applies to key comparison, so "Ward" and "ward" count as two different
            // DistrictName values rather than a duplicate.
            dt = new DataTable("District");
            dt.CaseSensitive = true;

            //「显示」列
            DataColumn dc = new DataColumn();
            dc.ColumnName = "Display";
            dc.DataType = typeof(bool);
            dt.Columns.Add(dc);
            // A default of true makes new rows visible; rows set to false are the ones
            // DeleteUnVisibleRows removes on closing.
            dc.DefaultValue = true;
            dc.AllowDBNull = false;
            //「病区代码」列
            dc = new DataColumn();
            dc.DataType = typeof(int);
            dc.ColumnName = "DistrictCode";
            // With seed 1 and the default step of 1, the first added row gets code 1 and the next
            // gets 2.
            dc.AutoIncrement = true;
            dc.AutoIncrementSeed = 1;
            dc.AllowDBNull = false;
            dt.Columns.Add(dc);

            //「病区名称」列
            dc = new DataColumn("DistrictName");
            dc.DataType = typeof(string);
            dc.AllowDBNull = false;
            dc.DefaultValue = "";
            // DataColumn throws an ArgumentException when a string longer than 20 characters is
            // assigned.
            dc.MaxLength = 20;
            dt.Columns.Add(dc);

            //「第一助记符」列
            dc = new DataColumn("FirstMnemonic");
            dc.MaxLength = 10;
            dc.DataType = typeof(string);
            dc.AllowDBNull = true;
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            //「第二助记符」列
            dc = new DataColumn("SecondMnemonic");
            dc.MaxLength = 10;
            dc.DataType = typeof(string);
            dc.AllowDBNull = true;
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            //「描述」列
            dc = new DataColumn("Remark");
            dc.MaxLength = 50;
            dc.DataType = typeof(string);
            dc.AllowDBNull = true;
            dc.DefaultValue = "";
            dt.Columns.Add(dc);

            // Columns[2] is DistrictName, so district names must be unique and non-null. A repeat
            // raises ConstraintException, which the handlers below turn into the Repeat message.
            DataColumn[] dca = { dt.Columns[2] };
            dt.PrimaryKey = dca;
        }

        #endregion

        #region btnAdd_Click
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Unlike SaveData and CheckError, a failed commit here does not call CancelEdit, so
            // the rejected value stays in the cell for correction and no row is added.
            bool b = true;
            //提交Edit
            try
            {
                this.dgvPatientDisSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                b = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                b = false;
            }
            if (b)
            {
                //检查当前行是否有空输入
                if (!dgvOperation.CheckCurrentRowNullInput(dtDistrict, dgvPatientDisSet))
                {
                    MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                ButtonEventHandler.ClickAddEx(dtDistrict, dgvPatientDisSet);
            }
        }
        #endregion		

        #region btnDel_Click
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            // Rows are removed only after an explicit Yes; No and Cancel both leave the grid
            // untouched.
            if (dgvPatientDisSet.SelectedRows.Count == 0)
            {
                return;
            }
            DialogResult dr = MessageBox.Show(dgvOperation.CheckDeleteData, MDIParent.HintStr, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dr != DialogResult.Yes)
            {
                return;
            }
            else
            {
                foreach (DataGridViewRow r in this.dgvPatientDisSet.SelectedRows)
                {
                    // Any new-row placeholder is skipped because it has no bound DataRow to
                    // remove.
                    if (r.IsNewRow)
                    {
                        continue;
                    }
                    else
                    {
                        dgvOperation.RemoveBoundRow(r);
                    }
                }
            }
        }
        #endregion

        #region btnSave_Click
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            //当clear窗体或dgView的行为空时，不做保存操作
            if (dtDistrict.Rows.Count > 0)
                this.SaveData();
        }
        #endregion

        #region btnImport_Click
        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Import runs only when the pending edit commits and the current table passes the
            // input check.
            if (this.CheckError())
            {//检查是否有错误提示
                ButtonEventHandler.ClickImport(this.dtDistrict);
            }
        }
        #endregion

        #region btnExport_Click
        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // With no rows there is nothing to export, so no check or dialog is shown.
            if (dgvPatientDisSet.Rows.Count == 0)
            {
                return;
            }
            if (this.CheckError())
            {
                ButtonEventHandler.ClickExport(this.dtDistrict);
            }
        }
        #endregion

        #region SaveData
        /// <summary>
        /// 保存数据库
        /// </summary>
        private bool SaveData()
        {
            // The result is what ClickCancel gets through the delegate. It is true only when the
            // edit commits, the input check passes and ClickSaveEx succeeds with the fm from Load.
            bool b;
            //提交Edit
            try
            {
                this.dgvPatientDisSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
                b = true;
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // CancelEdit reverts the cell to its last committed value so the grid does not
                // keep the value the table rejected.
                this.dgvPatientDisSet.CancelEdit();
                b = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.dgvPatientDisSet.CancelEdit();
                b = false;
            }
            //是否有错误
            if (!b)
            {
                return false;
            }
            //检查是否输入不正确
            if (!dgvOperation.CheckInputIsRight(dtDistrict))
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            //保存
            if (ButtonEventHandler.ClickSaveEx(this.dtDistrict, this.dgvPatientDisSet, fm))
            {
                MessageBox.Show(dgvOperation.SaveComplete, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return (true);
            }
            else
            {
                MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return (false);
            }

        }
        #endregion

        #region CheckError
        /// <summary>
        /// 检查是否有错
        /// </summary>
        /// <returns></returns>
        private bool CheckError()
        {
            // Runs the same commit and validation steps as SaveData but stops before saving; the
            // closing, import and export paths use it as a gate.
            bool b;
            //提交Edit
            try
            {
                this.dgvPatientDisSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
                b = true;
            }
            catch (ConstraintException)
            {
                MessageBox.Show(Repeat, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.dgvPatientDisSet.CancelEdit();
                b = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.dgvPatientDisSet.CancelEdit();
                b = false;
            }
            //是否有错误
            if (!b)
            {
                return false;
            }
            //检查是否输入不正确
            if (!dgvOperation.CheckInputIsRight(dtDistrict))
            {
                MessageBox.Show(IsNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }
        #endregion

        #region cboOffice_SelectedIndexChanged
        private void cboOffice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes the selected text into the cell recorded by the double-click handler, so hit
            // must already be set when this fires.
            dgvPatientDisSet[hit.ColumnIndex, hit.RowIndex].Value = cboOffice.Text;
        }
        #endregion

        #region 多语言资源文件设置函数
        /// <summary>
        /// The resource strings replace the designer's default Text values on the buttons and the
        /// form title.
        /// </summary>
        public void InitMultiLanguage()
        {
            //按钮设置 
            btnCancel.Text = ResourceManager.GetString("PatientDistrictDialog.btnCancel.Text");
            btnExport.Text = ResourceManager.GetString("PatientDistrictDialog.btnExport.Text");
            btnImport.Text = ResourceManager.GetString("PatientDistrictDialog.btnImport.Text");
            btnSave.Text = ResourceManager.GetString("PatientDistrictDialog.btnSave.Text");
            btnDel.Text = ResourceManager.GetString("PatientDistrictDialog.btnDel.Text");
            btnAdd.Text = ResourceManager.GetString("PatientDistrictDialog.btnAdd.Text");
            //窗体标题
            this.Text = ResourceManager.GetString("PatientDistrictDialog.Text");
        }
        #endregion
    }
}
