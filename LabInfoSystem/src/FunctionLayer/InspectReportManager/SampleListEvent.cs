/*
 * Manages the inspection report's sample list: it fills filter combo boxes from resource text and
 * the instrument table, queries samples for one day with optional status and instrument filters,
 * and loads the result into the table bound to the grid. After each query it greys printed rows,
 * clears the selection and updates the row-count label. Other methods then find rows by specimen
 * ID and inspection day, set audit fields or the print colour, or move the current cell.
 * InitComboBoxMachine must run before AddComboBoxMachineItem, because it is what sets the machine
 * combo box that the callback uses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using Quavito.DAL;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// Sample列表操作类
    /// </summary>
    public class SampleListEvent: ISampleList
    {
        #region Data Members
        /// <summary>
        /// Grid showing the samples; its DataSource is expected to be the same table as dtSample,
        /// so that changes to dtSample appear in it.
        /// </summary>
        private DataGridView dgvSample;       //列表
        /// <summary>
        /// Bound table owned by the caller; queries refill it in place instead of replacing it, so
        /// the grid binding is kept.
        /// </summary>
        private DataTable dtSample;           //列表数据源
        /// <summary>
        /// Result of the last query, keyed on SpecimenID and InspectTime before being merged into
        /// dtSample.
        /// </summary>
        private DataTable dtSampleTemp;         //临时数据
        /// <summary>
        /// Stays null until InitComboBoxMachine runs.
        /// </summary>
        private ComboBox cboMachine;          //选择仪器下拉框
        private Label lblCount;               //计数
        /// <summary>
        /// Instrument names already added to the machine combo box, used to skip duplicates; 20 is
        /// only the starting capacity, not a limit.
        /// </summary>
        private List<string> listMachineName = new List<string>(20);
        #endregion

        /// <summary>
        /// Only keeps references to the caller's controls and table; no query runs here.
        /// </summary>
        public SampleListEvent(DataGridView dgvDataList, DataTable dtDataSource, Label lblcount)
        {
            this.dgvSample = dgvDataList;
            this.dtSample = dtDataSource;
            this.lblCount = lblcount;
        }

        #region ISampleList 成员
        /// <summary>
        /// 初始化ComboBox
        /// </summary>
        /// <param name="cbo"></param>
        /// <param name="ListResource"></param>
        public void InitComboBox(ComboBox cbo, string ListResource)
        {
            // The resource text holds one item per line. Split always returns at least one
            // element, so selecting index 0 below has an item to select.
            string lists = ResourceManager.GetString(ListResource);
            string[] arry = lists.Split('\n');

            cbo.Items.Clear();
            cbo.Items.AddRange(arry);
            cbo.SelectedIndex = 0;
        }


        /// <summary>
        /// 初始化仪器选择下拉框，并初始化列表中的临床类型和仪器类型
        /// </summary>
        /// <param name="cbo"></param>
        /// <param name="ListResource"></param>
        public void InitComboBoxMachine(ComboBox cbo, string ListResource)
        {
            // The resource lines come first, such as an "all" entry, and the database instruments
            // are added after them, so the index of an instrument depends on how many resource
            // lines there are.
            string lists = ResourceManager.GetString(ListResource);
            string[] arry = lists.Split('\n');

            //第一个参数，所有状态
            cbo.Items.Clear();
            cbo.Items.AddRange(arry);

            // 添加数据库中的仪器
            try
            {
                // A failed instrument query is only logged, and the box then keeps just the
                // resource items.
                IDataManager dataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.DB_InstrumentClass);
                DataTable dt = dataMgr.SynQuery(null);
                if (dt != null && dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        cbo.Items.Add(dr["Instrument"]);
                        // Only database names are recorded here, so the resource lines take no
                        // part in the duplicate check in AddComboBoxMachineItem.
                        this.listMachineName.Add(dr["Instrument"].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }

            this.cboMachine = cbo;
            cbo.SelectedIndex = 0;
        }

        /// <summary>
        /// 设置打印单的样式
        /// </summary>
        public void InitSampleListPrintStatus()
        {
            DataGridViewCellStyle dataGridViewCellStylePrintStatus = new DataGridViewCellStyle();
            dataGridViewCellStylePrintStatus.BackColor = Color.LightGray;

            foreach (DataGridViewRow dgvRow in dgvSample.Rows)
            {
                // The cast requires every row's IsPrinted cell to hold a bool. Unprinted rows get
                // a null style, which puts them back on the grid's default style and removes any
                // grey left from an earlier pass.
                if ((bool)dgvRow.Cells["IsPrinted"].Value)
                {
                    dgvRow.DefaultCellStyle = dataGridViewCellStylePrintStatus;
                }
                else
                {
                    dgvRow.DefaultCellStyle = null;
                }
            }
        }

        /// <summary>
        /// Signature used to marshal AddComboBoxMachineItem back onto the combo box's UI thread.
        /// </summary>
        public delegate void CallBack(string Item);
        /// <summary>
        /// 仪器监听回调函数。更新仪器选择下拉框
        /// </summary>
        /// <param name="Item"></param>
        public void AddComboBoxMachineItem(string Item)
        {
            // The instrument listener calls this from another thread, so the call goes through
            // Invoke and runs again, synchronously, on the UI thread.
            if (cboMachine.InvokeRequired)
            {
                CallBack cd = new CallBack(AddComboBoxMachineItem);
                object[] arg = new object[] { Item };
                cboMachine.Invoke(cd, arg);
            }
            else
            {
                bool IsExisted = false;
                // This is a linear, case-sensitive search by name. A name that is already listed
                // only refreshes the count label.
                for (int i = 0; i < this.listMachineName.Count; i++)
                {
                    if (this.listMachineName[i] == Item)
                    {
                        IsExisted = true;
                        break;
                    }
                }

                if (IsExisted == false)
                {
                    this.listMachineName.Add(Item);
                    cboMachine.Items.Add(Item);
                }

                this.lblCount.Text = this.dgvSample.Rows.Count.ToString();
            }
        }


        /// <summary>
        /// 查询样本概要信息
        /// </summary>
        /// <param name="date">日期</param>
        /// <param name="SelectedIndex">选择的信息类型</param>
        /// <param name="SelectedText">选择的文本</param>
        /// <param name="MachineSelctedIndex">选择的仪器类型</param>
        /// <param name="MachineName">选择的仪器名称</param>
        public void QuerySampleInfo(DateTime date, int SelectedIndex,string SelectedText,int MachineSelctedIndex,string MachineName)
        {
            //查询关键字
            IDataManager dataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.DB_Sample);


            // Builds a WHERE fragment that always starts with the day match, then adds at most one
            // status clause and at most one instrument clause.
            StringBuilder sb = new StringBuilder(50);
            string strDate = InputManagerFunction.BuildDateString(date.Date);

            List<DbParameter> listParams = new List<DbParameter>();
            DbParameter p = null;

            sb.Append("r.InspectTime = ");
            sb.Append(strDate);

            // Indexes above 7 are clamped, so 9 becomes 7 before the enum cast. Negative indexes
            // are not clamped and fall to the default case, which adds no filter.
            if (SelectedIndex > 7)
            {
                SelectedIndex = 7;    //异常判断
            }

            SpecimenStatus specimenStatus = (SpecimenStatus)SelectedIndex;
            switch (specimenStatus)
            {
                case SpecimenStatus.Matched:
                    sb.Append(" AND s.Saved = 1 And r.ResultNum > 0");
                    break;
                case SpecimenStatus.NotMatched:
                    sb.Append(" AND (r.ResultNum = 0 OR s.Saved = 0)");
                    break;
                case SpecimenStatus.IsAudited:
                    sb.Append(" AND r.IsAudited = 1");
                    break;
                case SpecimenStatus.NotAudited:
                    sb.Append(" AND r.IsAudited = 0");
                    break;
                case SpecimenStatus.IsPrinted:
                    sb.Append(" AND r.IsPrinted = 1");
                    break;
                case SpecimenStatus.NotPrinted:
                    sb.Append(" AND r.IsPrinted = 0");
                    break;
                // For patient type, the selected combo text itself becomes the filter value,
                // passed as a parameter and not pasted into the SQL.
                case SpecimenStatus.PatientType:
                    sb.Append(" AND s.PatientType = @PatientType");
                    p = DataAccess.CreateParameter();
                    p.ParameterName = "@PatientType"; p.DbType = DbType.String;
                    p.Value = SelectedText;
                    listParams.Add(p);
                    break;
                case SpecimenStatus.All:
                    break;
                default: break;
            }

            MachineTypeAndName machineTypeAndName = MachineTypeAndName.All;
            // An index above the instrument-type count means a named instrument was picked,
            // because the names follow the types in the combo box. For example, with a count of 3,
            // index 5 filters on p.Instrument = MachineName.
            int machineNum = InstrumentTypeHelper.GetInstrumentSize();
            if (MachineSelctedIndex > machineNum)
            {
                machineTypeAndName = MachineTypeAndName.MachineName;    //异常判断
            }
            else
            {
                machineTypeAndName = (MachineTypeAndName)MachineSelctedIndex;
            }

            switch (machineTypeAndName)
            {
                case MachineTypeAndName.ThreePartDifferent:
                    sb.Append(" AND p.ClassCode = 0");
                    break;
                case MachineTypeAndName.FivePartDifferent:
                    sb.Append(" AND p.InstrumentModel = @InstrumentModel");
                    // The variable p is reused, so each case creates a new parameter object before
                    // adding it. The list can end up with up to two parameters, one from each
                    // switch.
                    p = DataAccess.CreateParameter();
                    p.ParameterName = "@InstrumentModel"; p.DbType = DbType.String;
                    p.Value = "BC-5000Vet";
                    listParams.Add(p);
                    break;
                case MachineTypeAndName.FourPartDifferent:
                    sb.Append(" AND p.InstrumentModel = @InstrumentModel");
                    p = DataAccess.CreateParameter();
                    p.ParameterName = "@InstrumentModel"; p.DbType = DbType.String;
                    p.Value = "BC-30Vet";
                    listParams.Add(p);
                    break;
                case MachineTypeAndName.MachineName:
                    sb.Append(" AND p.Instrument = @Instrument");
                    p = DataAccess.CreateParameter();
                    p.ParameterName = "@Instrument"; p.DbType = DbType.String;
                    p.Value = MachineName;
                    listParams.Add(p);
                    break;
                case MachineTypeAndName.All:
                    break;
                default: break;
            }

            dtSampleTemp = null;
            // When no parameters were added this returns null, which selects the SynQuery overload
            // that takes no parameter array.
            DbParameter[] myparam = this.ListToParamArry(listParams);

            try
            {
                if (myparam == null)
                {
                    dtSampleTemp = dataMgr.SynQuery(sb.ToString());
                }
                else
                {
                    dtSampleTemp = dataMgr.SynQuery(sb.ToString(), myparam);
                }

                // The two-column key lets rows be found by specimen ID and day, and its column
                // order is the order the lookup arrays must use.
                dtSampleTemp.CaseSensitive = true;
                dtSampleTemp.PrimaryKey = new DataColumn[] { dtSampleTemp.Columns["SpecimenID"], dtSampleTemp.Columns["InspectTime"] };
                // Clearing the rows and merging the new result keeps the same DataTable instance
                // bound to the grid.
                dtSample.Rows.Clear();
                dtSample.Merge(dtSampleTemp);

                // Print colours must be applied after the merge, because the grid rows are rebuilt
                // from the new data.
                this.InitSampleListPrintStatus();

                foreach (DataGridViewRow dgvRow in dgvSample.SelectedRows)
                {
                    dgvRow.Selected = false;
                }
                this.lblCount.Text = this.dgvSample.Rows.Count.ToString();

                dgvSample.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
            }
            catch (SqlException ex)
            {
                // On a database error the list is emptied and the count shows 0, so rows from an
                // earlier day are not left on screen.
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                dtSample.Rows.Clear();
                this.lblCount.Text = this.dgvSample.Rows.Count.ToString();
            }
        }


        /// <summary>
        /// Double click or enter to set the patient's audit info
        /// </summary>
        /// <param name="date"></param>
        /// <param name="SampleID"></param>
        /// <param name="Value"></param>
        /// <param name="Auditor"></param>
        public void SetAuditInfo(DateTime date, string SampleID, bool Value, string Auditor)
        {
            //查询关键字
            object[] keyobject = new object[] { SampleID, date.Date };

            // Find needs a primary key on the bound table. The key values go in SpecimenID,
            // InspectTime order and the date is cut to midnight. If no row matches, nothing
            // changes.
            DataTable dgvDataSource = (DataTable)dgvSample.DataSource;
            DataRow drSelected = dgvDataSource.Rows.Find(keyobject);
            if (drSelected == null)
            {
                return;
            }

            // Writing to the DataRow updates the grid through binding. When the audit flag is
            // cleared, the auditor is reset to an empty string.
            drSelected["IsAudited"] = Value;
            if (Value)
            {
                drSelected["Auditor"] = Auditor;
            }
            else
            {
                drSelected["Auditor"] = "";
            }
        }

        /// <summary>
        /// Used to set the state after print.
        /// </summary>
        /// <param name="rowIndex"></param>
        public void SetPrintInfo(int rowIndex)
        {
            // This only ever adds the grey style. A row that is not printed keeps whatever style
            // it already has.
            if ((bool)dgvSample.Rows[rowIndex].Cells["IsPrinted"].Value)
            {
                DataGridViewCellStyle dataGridViewCellStylePrintStatus = new DataGridViewCellStyle();
                dataGridViewCellStylePrintStatus.BackColor = Color.LightGray;
                dgvSample.Rows[rowIndex].DefaultCellStyle = dataGridViewCellStylePrintStatus;
            }
        }
        
        /// <summary>
        /// 设置当前选中的行
        /// </summary>
        /// <param name="SampleID"></param>
        /// <param name="date"></param>
        /// <returns>返回找到的样本所在的行号</returns>
        public int SetCurrentRowSelected(string SampleID, DateTime date)
        {
            int rowIndex = GetRowIndex(SampleID, date);
            //根据索引值设置当前选中单元格，设置选中行
            if (rowIndex != -1)
            {
                // The current column is kept so that keyboard or mouse focus stays in the same
                // column while it moves to the found row. Column 0 is used when there is no
                // current cell.
                int SelectedColumnIndex = -1;
                if (dgvSample.CurrentCell != null)
                {
                    SelectedColumnIndex = dgvSample.CurrentCell.ColumnIndex;
                }
                else
                {
                    SelectedColumnIndex = 0;
                }

                dgvSample.CurrentCell = dgvSample.Rows[rowIndex].Cells[SelectedColumnIndex];
            }
            //选中行为空
            else
            {
                // When the sample is not found, the selection is cleared and -1 is returned.
                foreach (DataGridViewRow dgvRow in dgvSample.SelectedRows)
                {
                    dgvRow.Selected = false;
                }
            }
            return rowIndex;
        }

        /// <summary>
        /// 设置当前选中的行(处理排序)
        /// </summary>
        /// <param name="SampleID"></param>
        /// <param name="date"></param>
        /// <param name="SortedColumnIndex"></param>
        /// <returns></returns>
        public int SetCurrentRowSelectedSorted(string SampleID, DateTime date, int SortedColumnIndex)
        {
            int rowIndex = GetRowIndex(SampleID, date);
            //根据索引值设置当前选中单元格，设置选中行
            if (rowIndex != -1)
            {
                int SelectedColumnIndex = -1;
                if (dgvSample.CurrentCell != null)
                {
                    // Uses the column passed in by the caller instead of the current one, but only
                    // when a current cell exists; otherwise column 0 is used.
                    SelectedColumnIndex = SortedColumnIndex;
                }
                else
                {
                    SelectedColumnIndex = 0;
                }

                dgvSample.CurrentCell = dgvSample.Rows[rowIndex].Cells[SelectedColumnIndex];
            }
            //选中行为空
            else
            {
                foreach (DataGridViewRow dgvRow in dgvSample.SelectedRows)
                {
                    dgvRow.Selected = false;
                }
            }
            return rowIndex;
        }

        /// <summary>
        /// 查找新增行的行索引
        /// </summary>
        /// <param name="SampleID">Key1</param>
        /// <param name="date">Key2</param>
        /// <returns></returns>
        public int GetRowIndex(string SampleID, DateTime date)
        {
            DataGridViewRow dgvRow = null;
            DateTime inspectTime;
            string specimenID;
            int rowIndex = -1;
            // Scans in displayed order, so the index follows the grid's current sort, and the
            // first match wins. Both cells must hold values: InspectTime must be a DateTime and
            // SpecimenID must be non-null.
            for (int i = 0; i < dgvSample.Rows.Count; i++)
            {
                dgvRow = dgvSample.Rows[i];
                inspectTime = (DateTime)dgvRow.Cells["InspectTime"].Value;
                specimenID = dgvRow.Cells["SpecimenID"].Value.ToString();
                // Only the day part is compared, so any time of day on the same date matches.
                if (date.Date == inspectTime.Date && SampleID == specimenID)
                {
                    rowIndex = i;
                    break;
                }
            }
            return rowIndex;
        }

        /// <summary>
        /// Finds the DataRow through dtSample's primary key, then walks the grid to the row whose
        /// bound DataRow is that same row. Returns -1 if either step finds nothing.
        /// </summary>
        private int GetRowIndexByTable(string SampleID, DateTime date)
        {
            object[] keyobject = new object[] { date.Date, SampleID };
            DataRow drSelected = dtSample.Rows.Find(keyobject);     //以数据库为主键的查找

            int rowIndex = -1;
            if (drSelected != null)
            {
                for (int j = 0; j < this.dgvSample.Rows.Count; j++)
                {
                    DataRowView drv = (DataRowView)dgvSample.Rows[j].DataBoundItem;
                    if (drSelected.Equals(drv.Row))
                    {
                        rowIndex = j;
                        break;
                    }
                }
            }
            return rowIndex;
        }

        #endregion


        /// <summary>
        /// 将List变成DbParameter数组
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        DbParameter[] ListToParamArry(List<DbParameter> list)
        {
            // Returns null instead of an empty array, so callers can choose the query overload
            // that takes no parameters.
            if (list.Count == 0)
            {
                return null;
            }

            DbParameter[] outPut = new DbParameter[list.Count];
            for (int i = 0; i < list.Count; i++)
            {
                outPut[i] = list[i];
            }

            return outPut;
        }
    }
}
