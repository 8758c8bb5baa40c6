/*
 * Edits the species table in a grid and saves it through a FoundationDataManager obtained at load.
 * A copy of the table taken at load, and refreshed after each save, is the baseline for a diff by
 * SpeciesCode that inserts reference-group values for new species and deletes them for removed
 * ones. Species with codes up to 20 are refused on delete. On closing, after validation and
 * ButtonEventHandler.ClickCancel, the table is cut down to name and mnemonic columns and put into
 * App.dsxComboBox. IsReInit and DtCombox then tell the caller whether an existing combo table was
 * replaced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.DictionaryManager;
using LabInfoSystem.FunctionLayer;

namespace LabInfoSystem
{
    /// <summary>
    /// 动物种类设置窗体
    /// </summary>
    public partial class SpeciesSetDialog : Form,INewDataTable
    {
        /// <summary>
        /// 参考范围组的个数
        /// </summary>
        private const int ReferenceNumberOfRefGroup = 10;

        /// <summary>
        /// 保留动物的个数
        /// </summary>
        private const int ReservedlSpeciesNum = 20;

        /// <summary>
        /// 装载动物种类的原始数据表
        /// </summary>
        private DataTable dtSpeciesOfLoaded;

        /// <summary>
        /// 动物种类数据表
        /// </summary> 
        private DataTable dtSpecies;       

        /// <summary>
        /// 应用类
        /// </summary>
        FoundationDataManager fm;

        /// <summary>
        /// 数据接入层对象
        /// </summary>
        private RefGroupSetForDataAccess refDataAccess = new RefGroupSetForDataAccess();

        /// <summary>
        /// 消息提示
        /// </summary>
        private string repeat;

        /// <summary>
        /// 消息提示
        /// </summary>
        private string isNull;

        /// <summary>
        /// 保留动物种类
        /// </summary>
        private string reserve;

        /// <summary>
        /// 是否重载了资料
        /// </summary>
        private bool isReInit = false;

        /// <summary>
        ///BindingSource类
        /// </summary>
        private BindingSource bs = new BindingSource();

        /// <summary>
        /// 重载的数据信息
        /// </summary>
        private DataTable dtCombox;

        /// <summary>
        /// 构造器
        /// </summary>
        public SpeciesSetDialog()
        {            
            InitializeComponent();            
            // Runs after InitializeComponent because it sets texts on the buttons created there;
            // it also loads the message strings the add, delete and save checks show.
            InitMultiLanguage();
        }

        /// <summary>
        /// 是否重载数据
        /// </summary>
        public bool IsReInit
        {
            get 
            {
                // True only after OnClosing has replaced an existing combo table; false before
                // closing and when a new combo table was added.
                return isReInit; 
            }
        }

        /// <summary>
        /// 重载的数据信息
        /// </summary>
        public DataTable DtCombox
        {
            get
            {
                // Null until OnClosing takes the replace path; it then refers to the reshaped
                // dtSpecies itself, not to a copy.
                return dtCombox;
            }
        } 

        /// <summary>
        /// 初始化数据表
        /// </summary>
        /// <param name="dt">数据表</param>
        public void InitializeDataTable(ref DataTable dt)
        {
            // The ref argument is replaced by a new table; CaseSensitive false makes string
            // comparisons in it, the key included, ignore case.
            dt = new DataTable("Species");
            dt.CaseSensitive = false;

            DataColumn dc = new DataColumn();
            dc.ColumnName = "Display";
            dc.DataType = typeof(bool);
            dc.DefaultValue = true;
            dc.AllowDBNull = false;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "SpeciesCode";
            dc.DataType = typeof(int);
            // Rows added without a code get the next auto-increment value, starting at 1.
            dc.AutoIncrement = true;
            dc.AllowDBNull = false;   
            dc.AutoIncrementSeed = 1;                   
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "SpeciesName";
            dc.DataType = typeof(string);
            dc.DefaultValue = string.Empty;
            dc.AllowDBNull = false;
            dc.MaxLength = 50;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "FirstMnemonic";
            dc.DataType = typeof(string);
            dc.DefaultValue = string.Empty;
            dc.AllowDBNull = true;
            // The two constants are reused as lengths here: 20 characters for FirstMnemonic and 10
            // for SecondMnemonic.
            dc.MaxLength = ReservedlSpeciesNum;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "SecondMnemonic";
            dc.DataType = typeof(string);
            dc.DefaultValue = string.Empty;
            dc.AllowDBNull = true;
            dc.MaxLength = ReferenceNumberOfRefGroup;
            dt.Columns.Add(dc);

            dc = new DataColumn();
            dc.ColumnName = "Remark";
            dc.DataType = typeof(string);
            dc.DefaultValue = string.Empty;
            dc.AllowDBNull = true;
            dc.MaxLength = 50;
            dt.Columns.Add(dc);
            
            DataColumn[] dcCol = new DataColumn[]
            {
                dt.Columns[2]
            };
            // The key is column index 2, SpeciesName, so with case ignored "Rat" and "rat"
            // collide; the violation raises an exception when the row is committed, which
            // CommitEditCheck catches.
            dt.PrimaryKey = dcCol;
        }    
    
        /// <summary>
        /// 窗体加载事件实现
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件相关参数</param>
        private void OnSpeciesSetDialogLoad(object sender, EventArgs e)
        {
            // The table must exist before the grid columns are built from its schema and before
            // binding.
            InitializeDataTable(ref dtSpecies); 
            dgvOperation.InitializeDgvColumns(dtSpecies, dgSpeciesSet);
            dgSpeciesSet.DataError += new DataGridViewDataErrorEventHandler(ExportAndImport.DataErrorBS);

            // The grid is bound through bs so CommitEditCheck can end row edits on the
            // BindingSource.
            bs.DataSource = dtSpecies;
            dgSpeciesSet.DataSource = bs;
        

            ExportAndImport.InitColumnsName("SpeciesSetDialog.dgv.Columns.Text", dgSpeciesSet);
            dgSpeciesSet.Columns[1].ReadOnly = true;
            // Fills dtSpecies and hands back fm, which SaveData later passes to ClickSaveEx; false
            // means the data source could not be reached.
            bool connect = ExportAndImport.InitializeDataSource(FoundationDataEnum.SPECIES, dtSpecies,out fm);
            // The baseline is copied right after the fill, even when connect is false, so the
            // first save diffs against whatever the fill left.
            dtSpeciesOfLoaded = dtSpecies.Copy();

            if (!connect)
            {            
                MessageBox.Show(dgvOperation.ConnectionFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 新增动物种类
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件相关参数</param>
        private void OnBtnAddClick(object sender, EventArgs e)
        {
            // The pending cell edit is committed first so the empty-input check sees the typed
            // value; a failed commit stops the add.
            if (!CommitEditCheck())
            {
                return;
            }

            if (!dgvOperation.CheckCurrentRowNullInput(dtSpecies, dgSpeciesSet))
            {
                MessageBox.Show(isNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            ButtonEventHandler.ClickAddEx(dtSpecies,dgSpeciesSet);
        }

        /// <summary>
        /// 删除一行
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件相关参数</param>
        private void OnBtnDelClick(object sender, EventArgs e)
        {
            if (dgSpeciesSet.SelectedRows.Count == 0)
            {
                return;
            }

            // Only Yes goes ahead; No and Cancel both leave every row in place.
            if (DialogResult.Yes != MessageBox.Show(dgvOperation.CheckDeleteData, MDIParent.HintStr, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                return;
            }

            string msg;
            foreach (DataGridViewRow row in dgSpeciesSet.SelectedRows)
            {
                if (!row.IsNewRow)
                {
                    // Codes 1 to 20 are reserved: a row with code 20 gets its name plus the
                    // reserve message and stays, while code 21 is removed, and the loop goes on
                    // with the other selected rows.
                    if ((int)row.Cells["SpeciesCode"].Value <= ReservedlSpeciesNum)
                    {
                        msg = row.Cells["SpeciesName"].Value.ToString() + reserve;
                        MessageBox.Show(msg, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        continue;
                    }
                    // Only the grid's table changes here; reference values of a removed species
                    // are deleted by the diff at the next save.
                    dgvOperation.RemoveBoundRow(row);
                }
            }
        }

        /// <summary>
        /// 保存当前数据表中内容
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件相关参数</param>
        private void OnBtnSaveClick(object sender, EventArgs e)
        {
            // With no rows, Save does nothing and shows no message.
            if (dtSpecies.Rows.Count > 0)
            {
                SaveData();
            }            
        }


         /// <summary>
        /// 数据库字段发生变化
        /// </summary>
        private void DataBaseFiledChange()
        {
            // The localized default name given to each reference group created for a new species.
            string defaultValueOfRefGroup = ResourceManager.GetString("RefGroupSetForDataAccess.insertRefGroupName.Text");
            DataTable dtSpecies2;  // 参考表

            // Matching works on a copy so matched rows can be struck out without touching the
            // grid's table.
            dtSpecies2 = dtSpecies.Copy();
            // Both branches give the same result. For example, baseline codes 1,2,3 and current
            // 1,3,4: 1 and 3 are struck from the copy, 2 is missing so its reference values are
            // deleted, and the leftover 4 gets 10 new reference groups.
            if (dtSpecies2.Rows.Count >= dtSpeciesOfLoaded.Rows.Count)
            {
                for (int i = 0; i < dtSpeciesOfLoaded.Rows.Count; i++)
                {                    
                    int index;
                    // Reset on every pass because CompareDataTable counts up from the caller's
                    // value.
                    index = 0;

                    DataRow row = dtSpeciesOfLoaded.Rows[i];
                    if (CompareDataTable(ref row, ref dtSpecies2, ref index))
                    {
                        dtSpecies2.Rows.RemoveAt(index);
                    }
                    else
                    {
                        refDataAccess.DeleteRefVauleAfterDeleteAnimal(row);
                    }
                }

                foreach (DataRow row in dtSpecies2.Rows)
                {
                    refDataAccess.InsertRefVauleAfterAddAnimal(row, ReferenceNumberOfRefGroup, defaultValueOfRefGroup);
                }
            }
                
            else if(dtSpecies2.Rows.Count < dtSpeciesOfLoaded.Rows.Count)
            {
                // Mirror case: each current row is searched in the baseline, matches are struck
                // from dtSpeciesOfLoaded itself, and unmatched current rows are new; SaveData
                // replaces that baseline right afterwards.
                for (int i = 0; i < dtSpecies2.Rows.Count; i++)
                {                 
                    int index;
                    index = 0;

                    DataRow row = dtSpecies2.Rows[i];                       
                    if (CompareDataTable(ref row, ref dtSpeciesOfLoaded, ref index))
                    {
                        dtSpeciesOfLoaded.Rows.RemoveAt(index);
                    }
                    else
                    {
                        refDataAccess.InsertRefVauleAfterAddAnimal(row, ReferenceNumberOfRefGroup, defaultValueOfRefGroup);
                    }
                }

                // Baseline rows still left have no current match, so they are the removed species.
                foreach (DataRow row in dtSpeciesOfLoaded.Rows)
                {
                    refDataAccess.DeleteRefVauleAfterDeleteAnimal(row);
                }
            }
        }

        /// <summary>
        /// 比较数据表是否相等
        /// </summary>
        /// <param name="dtARow"></param>
        /// <param name="dtB"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private bool CompareDataTable(ref DataRow dtARow, ref DataTable dtB,ref int index)
        {                                   
            // Linear scan comparing SpeciesCode as strings. Searching 5 among codes 3,5,8 returns
            // true with index 1; with no match index ends at dtB.Rows.Count and the result is
            // false.
            bool changed = false;
            foreach (DataRow row in dtB.Rows)
            {
                if (dtARow["SpeciesCode"].ToString().Equals(row["SpeciesCode"].ToString()))
                {
                    changed = true;                    
                    break;
                }
                index++;
            }           
            return changed;
        }

        /// <summary>
        /// 初始化多语言资源
        /// </summary>
        private void InitMultiLanguage()
        {
            this.btnCancel.Text = ResourceManager.GetString("SpeciesSetDialog.btnCancel.Text");
            this.btnSave.Text = ResourceManager.GetString("SpeciesSetDialog.btnSave.Text");
            this.btnDel.Text = ResourceManager.GetString("SpeciesSetDialog.btnDel.Text");
            this.btnAdd.Text = ResourceManager.GetString("SpeciesSetDialog.btnAdd.Text");
            this.Text = ResourceManager.GetString("SpeciesSetDialog.Text");
            repeat = ResourceManager.GetString("SpeciesSetDialog.Message.repeat.Text");
            isNull = ResourceManager.GetString("SpeciesSetDialog.Message.isNull.Text");
            reserve = ResourceManager.GetString("SpeciesSetDialog.Message.SpeciesReserve.Text");
        }

        /// <summary>
        /// 检测是否可以编辑
        /// </summary>
        /// <returns>如果可编辑返回值为<code>true</code>,否则为<code>false</code></returns>
        private bool CommitEditCheck()
        {
            bool bIsOk = true;
           
            try
            {
                // Pushes the cell being edited into the bound row; EndEdit then commits the row to
                // the DataTable, where its constraints are checked.
                dgSpeciesSet.CommitEdit(DataGridViewDataErrorContexts.Commit);
                bs.EndEdit();
            }
            catch (Exception)
            {
                // Any exception from either step shows a message, reverts the cell edit and
                // reports failure.
                MessageBox.Show(ResourceManager.GetString("SpeciesSetDialog.Exception.Text"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);        
                dgSpeciesSet.CancelEdit();
                bIsOk = false;
            }

            return bIsOk;
        }

        /// <summary>
        /// 保存动物种类数据表
        /// </summary>
        /// <returns>保存成功返回<code>true</code>,保存失败返回<code>false</code></returns>
        private bool SaveData()
        {
            if (!CommitEditCheck())
            {
                return false;
            }

            // Checks every row before anything is written.
            if (!dgvOperation.CheckInputIsRight(dtSpecies))
            {
                MessageBox.Show(isNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            if (!ButtonEventHandler.ClickSaveEx(dtSpecies, dgSpeciesSet,fm))
            {
                MessageBox.Show(dgvOperation.SaveFailed, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // The reference-group diff runs only after the species save succeeded.
            try        
            {
                DataBaseFiledChange();
                // The baseline moves forward only when the diff finishes, so the next save
                // compares against what was just written.
                dtSpeciesOfLoaded = dtSpecies.Copy();
            }
            catch (Exception)
            {              
                // A failure in the diff returns false with no message and keeps the old baseline,
                // so the next save diffs against it again.
                return false;
            }
            MessageBox.Show(dgvOperation.SaveComplete, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return true;
        }

        /// <summary>
        /// Runs the same two checks that open SaveData without saving; OnClosing uses it to keep
        /// the form open on bad input.
        /// </summary>
        private bool CheckError()
        {
            if (!CommitEditCheck())
            {
                return false;
            }         
            if (!dgvOperation.CheckInputIsRight(dtSpecies))
            {
                MessageBox.Show(isNull, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;  
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!CheckError())
            {
                e.Cancel = true;
                base.OnClosing(e);
                return;
            }

            // SaveData is handed over as a delegate; a false result from ClickCancel keeps the
            // form open.
            SaveDataFunction saveFun = SaveData;
            if (!ButtonEventHandler.ClickCancel(dtSpecies, saveFun))
            {
                e.Cancel = true;
                base.OnClosing(e);
                return;
            }

            string strTableName = FunctionLayer.InspectReportManager.ControlNames.comboSpecies.ToString();

            // Rows are pruned while every column still exists.
            dgvOperation.DeleteUnVisibleRows(dtSpecies);

            // dtSpecies is reshaped in place, leaving SpeciesName, FirstMnemonic and
            // SecondMnemonic; this happens only once the close is going ahead.
            dtSpecies.Columns.Remove("Display");
            dtSpecies.Columns.Remove("SpeciesCode");
            dtSpecies.Columns.Remove("Remark");

            // Marks all remaining rows Unchanged before the table is handed on.
            dtSpecies.AcceptChanges();

            if (App.dsxComboBox.Tables.Contains(strTableName))
            {
                dtCombox = dtSpecies;
                dgvOperation.ReplaceComboTable(dtSpecies, strTableName);
                isReInit = true;
            }
            else
            {
                // When no combo table exists yet, a schema clone is renamed, filled by Merge and
                // added, so dtSpecies itself is not placed in the dataset and DtCombox is left as
                // it was.
                DataTable dtNew = dtSpecies.Clone();
                dtNew.TableName = strTableName;
                dtNew.Merge(dtSpecies);
                App.dsxComboBox.Tables.Add(dtNew);
                isReInit = false;
            }
            base.OnClosing(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // When Escape arrives with message code 256, the grid ends its edit first, so the
            // typed value reaches the table before the base handling, which can close the form
            // through CancelButton and run the checks in OnClosing.
            if ((msg.Msg == 256) && (keyData == Keys.Escape))
            {
                dgSpeciesSet.EndEdit();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
