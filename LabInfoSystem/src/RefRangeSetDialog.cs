/*
 * Lets the user edit the lower and upper reference limits and the display unit of each test item
 * for one instrument, species and reference group, and pick which of two reference-value sources
 * applies. The constructor fills the three selector combos in cascade: instrument first, then the
 * species for that instrument, then the groups for both. Load queries the group's ranges and units
 * through refDataAccess and fills the grid, converting each stored limit from its item's default
 * unit to the unit it is shown in. Grid rows, dtRefValue rows and dtUnitTemp rows share one index,
 * and dtUnitTemp tracks the unit each row is currently shown in. Saving reads the grid back into
 * dtRefValue, converts it to default units and writes it; a combo change or closing first asks
 * whether to save pending edits, which dataChangeFlag records.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.SetManager;
using LabInfoSystem.FunctionLayer.DictionaryManager;

namespace LabInfoSystem
{
    public partial class RefRangeSetDialog : Form
    {
        /// <summary>
        /// 单位转换对象。
        /// </summary>
        private UnitConvert refUnit = new UnitConvert();

        /// <summary>
        /// 参考范围设置绑定数据库的对象。
        /// </summary>
        private RefGroupSetForDataAccess refDataAccess = new RefGroupSetForDataAccess();

        /// <summary>
        /// 仪器类型代码。
        /// </summary>
        private int instrumentID;

        /// <summary>
        /// 参考范围组名称。
        /// </summary>
        private string groupName;

        /// <summary>
        /// 动物类型。
        /// </summary>
        private int animalID;

        /// <summary>
        /// 动物名称。
        /// </summary>
        private string animalName;

        /// <summary>
        /// 仪器名称。
        /// </summary>
        private string instrumentName;

        /// <summary>
        /// 保存用于显示的单位信息。
        /// </summary>
        private DataTable dtUnit;

        /// <summary>
        /// 保存紧跟用户设置的单位信息。
        /// </summary>
        private DataTable dtUnitTemp;

        /// <summary>
        /// 以动物类型为数据源填充组合按钮的数据表。
        /// </summary>
        private DataTable dtComboBoxForAnimal;

        /// <summary>
        /// 以参考组为数据源填充组合按钮的数据表。
        /// </summary>
        private DataTable dtComboBoxForRefGroup;

        /// <summary>
        /// 以仪器类型为数据源填充组合按钮的数据表。
        /// </summary>
        private DataTable dtComboBoxForInstrument;

        /// <summary>
        /// 描述复选框状态的数据表。
        /// </summary>
        private DataTable dtCheckBox;

        /// <summary>
        /// 保存参考范围数据的数据表。
        /// </summary>
        private DataTable dtRefValue;

        ///最大输入字符长度。
        private int textBoxCellMaxInputLength = 8;

        /// <summary>
        /// 文本输入单元格。
        /// </summary>
        private DataGridViewTextBoxCell dgvTextCell;

        /// <summary>
        /// 组合显示单元格。
        /// </summary>
        private DataGridViewComboBoxCell dgvComboCell;

        /// <summary>
        /// 恢复最初设置标记。
        /// </summary>
        private bool restoreFlag;

        ///数据修改标记。
        private bool dataChangeFlag;

        /// <summary>
        /// The value of the limit cell being edited, from before the edit.
        /// </summary>
        private object valueBeforeEdit;

        #region 窗体基本功能
        /// <summary>
        /// 构造方法。
        /// </summary>
        public RefRangeSetDialog()
        {
            // The combos are filled here rather than on Load, because the Load handler starts by
            // reading their SelectedValue and SelectedItem.
            InitializeComponent();
            InitMultiLanguage();
            this.InitializaComboBox();
        }

        /// <summary>
        /// 窗体关闭之前动作。
        /// </summary>
        /// <param name="e">提供请求关闭窗体操作。</param>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The save question only appears when dataChangeFlag is set. Closing goes ahead
            // whatever the answer, because e is passed to the base unchanged.
            ExitAndSaveDate();
            base.OnClosing(e);
        }

        /// <summary>
        /// 初始化多语言环境。
        /// </summary>
        private void InitMultiLanguage()
        {
            // The two radio buttons take their texts from keys under NewInspectItemDialog rather
            // than under this dialog's own prefix.
            checkBoxSoftware.Text = ResourceManager.GetString("NewInspectItemDialog.rdo_SexAndAge.Text");
            checkBoxInstrument.Text = ResourceManager.GetString("NewInspectItemDialog.rdo_Sample.Text");
            labelInstrument.Text = ResourceManager.GetString("RefRangeSetDialog.labelInstrument.Text");
            labelRefGroup.Text = ResourceManager.GetString("RefRangeSetDialog.labelRefGroup.Text");
            labelSpecies.Text = ResourceManager.GetString("RefRangeSetDialog.labelSpecies.Text");
            btnDefault.Text = ResourceManager.GetString("RefRangeSetDialog.btnDefault.Text");
            btnSave.Text = ResourceManager.GetString("RefRangeSetDialog.btnSave.Text");
            btnCancel.Text = ResourceManager.GetString("RefRangeSetDialog.btnCancel.Text");
            this.Text = ResourceManager.GetString("RefRangeSetDialog.Text");
        }

        /// <summary>
        /// 窗体载入动作。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnRefRangeSetDialogLoad(object sender, EventArgs e)
        {
            // restoreFlag must be false before InitializeDataTable runs, because
            // DataTableTransform reads it to decide which unit each row is tracked in.
            this.dataChangeFlag = false;
            this.restoreFlag = false;
            this.btnDefault.Enabled = true;
            this.btnSave.Enabled = true;
            // InitializaDataGridView reads dtRefValue and dtCheckBox, which only the call before
            // it fills.
            this.InitializeDataTable();
            this.InitializaDataGridView();
        }
        #endregion

        #region 组合按钮功能

        /// <summary>
        /// 控件初始化。
        /// </summary>
        private void InitializaComboBox()
        {
            // Order matters: the species query uses the instrumentID set by the first call, and
            // the group query uses both the animalID and the instrumentID set before it.
            this.InitializaComboBoxOfInstrument();
            this.InitializaComboBoxOfSpecies();
            this.InitializaComboBoxOfRefGroup();
        }

        /// <summary>
        /// 修改组合按钮选项，重新初始化组合按钮。
        /// </summary>
        private void ReInitializaComboBox()
        {
            // If the instrument is unchanged, the species or the group changed, so only the group
            // list is queried again for the species now selected; the instrument-specific state is
            // left alone.
            if (this.instrumentID == (int)this.comboInstument.SelectedValue)
            {
                this.animalID = (int)this.comboSpecies.SelectedValue;
                this.refDataAccess.QueryForRefGroup(ref this.dtComboBoxForRefGroup, this.animalID, this.instrumentID);
                if (0 == this.dtComboBoxForRefGroup.Rows.Count)
                {
                    return;
                }
                // The key on GroupName is set again after every refill, because
                // InitializeDataTable and the save path find the group row by name with Rows.Find.
                this.dtComboBoxForRefGroup.PrimaryKey = new DataColumn[] { this.dtComboBoxForRefGroup.Columns["GroupName"] };
            }
            else
            {
                // For a new instrument, the source radio buttons are enabled only when its ID
                // equals the InstrumentID in the second row of dtComboBoxForInstrument. That table
                // keeps load order; it is not the sorted copy the combo shows.
                this.instrumentID = (int)this.comboInstument.SelectedValue;
                if (((int)this.dtComboBoxForInstrument.Rows[1]["InstrumentID"]) == this.instrumentID)
                {
                    this.checkBoxInstrument.Enabled = true;
                    this.checkBoxSoftware.Enabled = true;
                }
                else
                {
                    this.checkBoxInstrument.Enabled = false;
                    this.checkBoxSoftware.Enabled = false;
                }

                // A new instrument invalidates the species list, and that in turn invalidates the
                // group list, so both are rebuilt in this order.
                this.InitializaComboBoxOfSpecies();
                this.InitializaComboBoxOfRefGroup();
            }
        }

        /// <summary>
        /// 初始化仪器类型组合按钮。
        /// </summary>
        private void InitializaComboBoxOfInstrument()
        {
            this.dtComboBoxForInstrument = new DataTable();
            FoundationDataManager manageOutput;
            // The instrument table is filled from the foundation data rather than from
            // refDataAccess. When it is empty, the combo stays unbound and the radio buttons keep
            // their designer state.
            ExportAndImport.InitializeDataSource(FoundationDataEnum.InstrumentInfo, this.dtComboBoxForInstrument, out manageOutput);
            if (0 == this.dtComboBoxForInstrument.Rows.Count)
            {
                return;
            }

            // Select with an empty filter returns every row sorted by InstrumentName. Clone copies
            // only the schema, and ImportRow copies the sorted rows into it, so the combo lists
            // instruments alphabetically while dtComboBoxForInstrument keeps its load order.
            DataRow[] tempDataRow = this.dtComboBoxForInstrument.Select("", "InstrumentName ASC");
            DataTable dtComboBoxForInstrumentTemp = this.dtComboBoxForInstrument.Clone();
            foreach (DataRow dataRow in tempDataRow)
            {
                dtComboBoxForInstrumentTemp.ImportRow(dataRow);
            }

            this.comboInstument.DataSource = dtComboBoxForInstrumentTemp;
            this.comboInstument.DisplayMember = "InstrumentName";
            this.comboInstument.ValueMember = "InstrumentID";

            // After binding, SelectedValue is the ID of the alphabetically first instrument. The
            // radio buttons are disabled when that is also the first row loaded, which mirrors the
            // test made on instrument changes.
            this.instrumentID = (int)this.comboInstument.SelectedValue;
            if (((int)this.dtComboBoxForInstrument.Rows[0]["InstrumentID"]) == this.instrumentID)
            {
                this.checkBoxInstrument.Enabled = false;
                this.checkBoxSoftware.Enabled = false;
            }
        }

        /// <summary>
        /// 初始化动物类型组合按钮。
        /// </summary>
        private void InitializaComboBoxOfSpecies()
        {
            this.dtComboBoxForAnimal = new DataTable();
            // When an instrument has no species, the method returns before rebinding, so the combo
            // keeps its previous list and animalID keeps its previous value.
            this.refDataAccess.QueryForSpecies(ref this.dtComboBoxForAnimal, this.instrumentID);
            if (0 == this.dtComboBoxForAnimal.Rows.Count)
            {
                return;
            }

            DataRow[] tempDataRow = this.dtComboBoxForAnimal.Select("", "SpeciesName ASC");
            DataTable dtComboBoxForAnimalTemp = this.dtComboBoxForAnimal.Clone();
            foreach (DataRow dataRow in tempDataRow)
            {
                dtComboBoxForAnimalTemp.ImportRow(dataRow);
            }

            this.comboSpecies.DataSource = dtComboBoxForAnimalTemp;
            this.comboSpecies.DisplayMember = "SpeciesName";
            this.comboSpecies.ValueMember = "SpeciesCode";
            // animalID is set to the first species in alphabetical order, and the group query that
            // follows uses it.
            this.animalID = (int)this.comboSpecies.SelectedValue;
        }

        /// <summary>
        /// 初始化参考组组合按钮。
        /// </summary>
        private void InitializaComboBoxOfRefGroup()
        {
            this.dtComboBoxForRefGroup = new DataTable();
            // Unlike the other two combos, the group combo is bound to the query table itself, so
            // groups appear in query order.
            this.refDataAccess.QueryForRefGroup(ref this.dtComboBoxForRefGroup, this.animalID, this.instrumentID);
            if (0 == this.dtComboBoxForRefGroup.Rows.Count)
            {
                return;
            }

            this.comboRefGroup.DataSource = this.dtComboBoxForRefGroup;
            this.comboRefGroup.DisplayMember = "GroupName";
            this.comboRefGroup.ValueMember = "GroupID";
            // Setting a primary key on GroupName throws if two groups in the table share a name.
            // The key is what lets Rows.Find look a group up by its name.
            this.dtComboBoxForRefGroup.PrimaryKey = new DataColumn[] { this.dtComboBoxForRefGroup.Columns["GroupName"] };
        }

        #endregion

        #region 显示单位功能

        /// <summary>
        /// 初始化数据表。
        /// </summary>
        private void InitializeDataTable()
        {
            // The tables are created new on every load or reload, so DataTableTransform adds its
            // Unit and DefaultUnit columns to tables that do not have them yet.
            this.dtUnit = new DataTable();
            this.dtUnitTemp = new DataTable();
            this.dtCheckBox = new DataTable();
            this.dtRefValue = new DataTable();

            // These fields become the committed selection. OnComboKeyboardChoice compares the
            // combos against them, and the save path writes to them.
            this.instrumentID = (int)this.comboInstument.SelectedValue;
            this.animalID = (int)this.comboSpecies.SelectedValue;
            // Each name is read from the selected DataRowView by the column's ordinal in the
            // source table. This works for the instrument combo too, because it is bound to a
            // Clone with the same column order.
            this.groupName = (string)((DataRowView)this.comboRefGroup.SelectedItem).Row.ItemArray[this.dtComboBoxForRefGroup.Columns["GroupName"].Ordinal];
            this.animalName = (string)((DataRowView)this.comboSpecies.SelectedItem).Row.ItemArray[this.dtComboBoxForAnimal.Columns["SpeciesName"].Ordinal];
            this.instrumentName = (string)((DataRowView)this.comboInstument.SelectedItem).Row.ItemArray[this.dtComboBoxForInstrument.Columns["InstrumentName"].Ordinal];

            // The GroupID is found through the name. If no row matches, the tables stay empty and
            // no ranges are loaded.
            DataRow dataRow = this.dtComboBoxForRefGroup.Rows.Find(this.groupName);
            if (null == dataRow)
            {
                return;
            }
            // One query fills the item ranges, the per-item unit table and the source flags for
            // this group and instrument.
            this.refDataAccess.QueryForRefRangeInfo((int)dataRow["GroupID"], this.instrumentID, ref this.dtRefValue, ref this.dtUnit, ref this.dtCheckBox);
            this.DataTableTransform(ref this.dtRefValue, ref this.dtUnit, ref this.dtUnitTemp);
        }

        /// <summary>
        /// 修改数据单位后逆向转换。
        /// </summary>
        /// <param name="dtUnitTempWithUnitChange">参考范围单位的数据表。</param>
        private void ReverseDataTransformToDisplayUnit(DataTable dtUnitTempWithUnitChange)
        {
            // Converts each row's Low and High back to the item's DefaultUnit, from the unit given
            // at the same row index of dtUnitTempWithUnitChange. For example, a grid value of 4.5
            // shown in unit B with default A is stored as Convert(4.5, B, A). A DBNull limit is
            // left as it is.
            for (int i = 0; i < this.dtRefValue.Rows.Count; i++)
            {
                string outStr = string.Empty;
                string inDisplayUnit = dtUnitTempWithUnitChange.Rows[i]["Unit"].ToString();
                string inDefaultUnit = this.dtRefValue.Rows[i]["DefaultUnit"].ToString();
                string debugItemCode = this.dtRefValue.Rows[i]["ItemCode"].ToString();
                int classCode = (int)this.GetClassCode(this.instrumentID);
                if (DBNull.Value != this.dtRefValue.Rows[i]["Low"])
                {
                    // Low holds whatever the grid cell held, so it is parsed through its text form
                    // before conversion.
                    double low = double.Parse(this.dtRefValue.Rows[i]["Low"].ToString());
                    this.dtRefValue.Rows[i]["Low"] = refUnit.Convert
                        (ref low, inDisplayUnit, inDefaultUnit, debugItemCode, classCode, out outStr);
                }

                if (DBNull.Value != this.dtRefValue.Rows[i]["High"])
                {
                    double high = double.Parse(this.dtRefValue.Rows[i]["High"].ToString());
                    this.dtRefValue.Rows[i]["High"] = this.refUnit.Convert
                        (ref high, inDisplayUnit, inDefaultUnit, debugItemCode, classCode, out outStr);
                }
            }
        }

        /// <summary>
        /// 根据仪器类型获取单位文件工类型。
        /// </summary>
        /// <param name="instruID">仪器代码。</param>
        /// <returns>单位文件工类型枚举类型变量。</returns>
        private ClassCode GetClassCode(int instruID)
        {
            // Instrument ID 1 selects hematology and every other ID selects biochememistry.
            // Callers cast the result to int to pass it on as the class code.
            if (1 == instruID)
            {
                return ClassCode.hematology;
            }
            else
            {
                return ClassCode.biochememistry;
            }
        }

        /// <summary>
        /// 保存参考信息数据的数据表。
        /// </summary>
        /// <param name="dtRefValue">参考范围数据的数据表。</param>
        /// <param name="dtUnit">规定的单位数据表。</param>
        /// <param name="dtUnitTemp">中转单位数据表。</param>
        private void DataTableTransform(ref DataTable dtRefValue, ref DataTable dtUnit, ref DataTable dtUnitTemp)
        {
            // Keying dtUnit on ID lets each range row find its unit row by ItemID. Every ItemID in
            // dtRefValue must have a row in dtUnit, or Find returns null and the field read that
            // follows throws.
            dtUnit.PrimaryKey = new DataColumn[] { dtUnit.Columns["ID"] };
            // Columns.Add with only a name creates string columns, so Unit and DefaultUnit are
            // copied into each range row as text.
            dtRefValue.Columns.Add(dtUnit.Columns["Unit"].ColumnName);
            dtRefValue.Columns.Add(dtUnit.Columns["DefaultUnit"].ColumnName);

            // dtUnitTemp gets one row per range row, in the same order. The grid handlers index it
            // by grid row index to find the unit a row's limits are currently expressed in.
            dtUnitTemp.Columns.Add(dtUnit.Columns["Unit"].ColumnName);
            dtUnitTemp.Columns.Add(dtRefValue.Columns["ItemID"].ColumnName);

            for (int i = 0; i < dtRefValue.Rows.Count; i++)
            {
                DataRow dataRow = dtUnit.Rows.Find((int)dtRefValue.Rows[i]["ItemID"]);
                dtRefValue.Rows[i]["Unit"] = dataRow["Unit"];
                dtRefValue.Rows[i]["DefaultUnit"] = dataRow["DefaultUnit"];

                // The row is added before its fields are set, so that Rows[i] addresses it.
                DataRow tempDataRow = dtUnitTemp.NewRow();
                dtUnitTemp.Rows.Add(tempDataRow);
                // After a restore the grid shows the default units, which are then the ones tracked.
                dtUnitTemp.Rows[i]["Unit"] = this.restoreFlag ? dataRow["DefaultUnit"] : dataRow["Unit"];
                dtUnitTemp.Rows[i]["ItemID"] = dtRefValue.Rows[i]["ItemID"];
            }
        }

        /// <summary>
        /// 初始化表格控件。
        /// </summary>
        private void InitializaDataGridView()
        {
            // The column headers are set from localized resources; the grid columns themselves
            // come from the designer.
            ExportAndImport.InitColumnsName("RefRangeSetDialog.dgv.Columns.Text", this.dgRefRangeSet);

            // For instrument ID 3 the instrument source is always shown as checked. For any other
            // instrument, both radio buttons take the stored flags from the first dtCheckBox row,
            // and the software button follows AgeGenderRelated.
            if (3 == this.instrumentID)
            {
                this.checkBoxInstrument.Checked = true;
                this.checkBoxSoftware.Checked = false;
            }
            else
            {
                this.checkBoxInstrument.Checked = (bool)this.dtCheckBox.Rows[0]["InstrumentRefValue"];
                this.checkBoxSoftware.Checked = (bool)this.dtCheckBox.Rows[0]["AgeGenderRelated"];
            }

            string[] tempArray = null;
            string defaultUnit;
            string displayUnit;
            string itemCode;
            string outStr = string.Empty;
            foreach (DataRow dataRow in this.dtRefValue.Rows)
            {
                defaultUnit = dataRow["DefaultUnit"].ToString();
                displayUnit = dataRow["Unit"].ToString();
                itemCode = dataRow["ItemCode"].ToString();
                int classCode = (int)this.GetClassCode(this.instrumentID);
                // UnitNames gives the units offered in this row's unit combo cell for the item and
                // class code.
                tempArray = this.refUnit.UnitNames(dataRow["ItemCode"].ToString(), classCode);

                DataGridViewRow dgvRow = new DataGridViewRow();

                // Cells are added in the designer's column order (ItemCode, LowerLimit,
                // UpperLimit, Unit), because the handlers address them by column name.
                this.dgvTextCell = new DataGridViewTextBoxCell();
                this.dgvTextCell.Value = itemCode;
                dgvRow.Cells.Add(this.dgvTextCell);

                this.dgvTextCell = new DataGridViewTextBoxCell();
                // The same eight-character limit that the designer sets on the limit columns.
                this.dgvTextCell.MaxInputLength = this.textBoxCellMaxInputLength;
                // Normally the stored Low, which is in the default unit, is shown converted to the
                // row's Unit. After a restore, DefaultLow is passed through Convert from the
                // default unit to itself and shown in the default unit. A DBNull value shows as an
                // empty string, which the save path turns back into DBNull.
                if (!this.restoreFlag)
                {
                    if (DBNull.Value != dataRow["Low"])
                    {
                        double doubleValue = double.Parse(dataRow["Low"].ToString());
                        this.dgvTextCell.Value = this.refUnit.Convert(ref doubleValue, defaultUnit, displayUnit, itemCode, classCode, out outStr);
                    }
                    else
                    {
                        this.dgvTextCell.Value = string.Empty;
                    }
                }
                else
                {
                    if (DBNull.Value != dataRow["DefaultLow"])
                    {
                        double doubleValue = double.Parse(dataRow["DefaultLow"].ToString());
                        this.dgvTextCell.Value = this.refUnit.Convert(ref doubleValue, defaultUnit, defaultUnit, itemCode, classCode, out outStr);
                    }
                    else
                    {
                        this.dgvTextCell.Value = string.Empty;
                    }
                }
                dgvRow.Cells.Add(this.dgvTextCell);

                this.dgvTextCell = new DataGridViewTextBoxCell();
                this.dgvTextCell.MaxInputLength = this.textBoxCellMaxInputLength;
                // The High cell follows the same rules as the Low cell, using High, or DefaultHigh
                // after a restore.
                if (!this.restoreFlag)
                {
                    if (DBNull.Value != dataRow["High"])
                    {
                        double doubleValue = double.Parse(dataRow["High"].ToString());
                        this.dgvTextCell.Value = this.refUnit.Convert(ref doubleValue, defaultUnit, displayUnit, itemCode, classCode, out outStr);
                    }
                    else
                    {
                        this.dgvTextCell.Value = string.Empty;
                    }
                }
                else
                {
                    if (DBNull.Value != dataRow["DefaultHigh"])
                    {
                        double doubleValue = double.Parse(dataRow["DefaultHigh"].ToString());
                        this.dgvTextCell.Value = this.refUnit.Convert(ref doubleValue, defaultUnit, defaultUnit, itemCode, classCode, out outStr);
                    }
                    else
                    {
                        this.dgvTextCell.Value = string.Empty;
                    }
                }
                dgvRow.Cells.Add(this.dgvTextCell);

                this.dgvComboCell = new DataGridViewComboBoxCell();
                this.dgvComboCell.FlatStyle = FlatStyle.Flat;
                this.dgvComboCell.Items.Clear();
                for (int i = 0; i < tempArray.Length; i++)
                {
                    this.dgvComboCell.Items.Add(tempArray[i]);
                }

                // The combo cell shows the unit the limits were just converted into, so the cell's
                // unit and the values in its row agree; dtUnitTemp holds the same unit.
                if (!this.restoreFlag)
                {
                    this.dgvComboCell.Value = dataRow["Unit"];
                }
                else
                {
                    this.dgvComboCell.Value = dataRow["DefaultUnit"];
                }
                dgvRow.Cells.Add(this.dgvComboCell);
                this.dgRefRangeSet.Rows.Add(dgvRow);
            }
        }
        #endregion

        #region 按钮、复选框消息处理

        /// <summary>
        /// 组合按钮改变选项消息处理。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnComboSelectedChangeCommitted(object sender, EventArgs e)
        {
            // Pending edits are offered for saving before anything changes. The fields still hold
            // the previous selection until ReInitializaComboBox, so a save writes to the group
            // that was loaded. The grid is cleared only after the save, because the save reads its
            // rows by index.
            this.btnDefault.Enabled = true;
            this.btnSave.Enabled = true;
            this.ExitAndSaveDate();

            this.dgRefRangeSet.Rows.Clear();
            this.ReInitializaComboBox();
            this.InitializeDataTable();
            this.InitializaDataGridView();
        }

        /// <summary>
        /// Mono raises SelectionChangeCommitted for a mouse choice only: a keyboard choice ends with
        /// DropDownClosed (open list) or a KeyUp (closed list) alone. The grid is reloaded there when
        /// the combos show other than it holds; after a mouse choice they match already. Mono also
        /// raises DropDownClosed while the mouse choice's save question is up, the dialog disabled:
        /// not then.
        /// </summary>
        private void OnComboKeyboardChoice(object sender, EventArgs e)
        {
            // groupName is compared against the combo's display text, because InitializeDataTable
            // stores the group's name, not its ID.
            if (this.Enabled && (this.instrumentID != (int)this.comboInstument.SelectedValue || this.animalID != (int)this.comboSpecies.SelectedValue
                || this.groupName != this.comboRefGroup.Text))
            {
                this.OnComboSelectedChangeCommitted(sender, e);
            }
        }

        /// <summary>
        /// 保存按钮消息处理。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnBtnSaveClick(object sender, EventArgs e)
        {
            // The committed fields are taken from the combos before saving. A combo change reloads
            // the grid, so they name the group the grid shows.
            this.animalID = (int)this.comboSpecies.SelectedValue;
            this.instrumentID = (int)this.comboInstument.SelectedValue;
            this.groupName = (string)((DataRowView)this.comboRefGroup.SelectedItem).Row.ItemArray[this.dtComboBoxForRefGroup.Columns["GroupName"].Ordinal];
            this.animalName = (string)((DataRowView)this.comboSpecies.SelectedItem).Row.ItemArray[this.dtComboBoxForAnimal.Columns["SpeciesName"].Ordinal];
            this.instrumentName = (string)((DataRowView)this.comboInstument.SelectedItem).Row.ItemArray[this.dtComboBoxForInstrument.Columns["InstrumentName"].Ordinal];

            this.SaveDate();
        }

        /// <summary>
        /// 保存数据。
        /// </summary>
        private void SaveDate()
        {
            this.DoUpdataWithUnitChange();
            // The flag is cleared only after the write and its message, so a later close or combo
            // change does not ask again.
            this.dataChangeFlag = false;
        }

        /// <summary>
        /// 按当前单位设置修改数据库。
        /// </summary>
        private void DoUpdataWithUnitChange()
        {
            //保存数据，从原始数据逆向转换。
            DataTable dtUnitTempWithUnitChange = this.dtUnitTemp.Copy();
            // After a restore, the units saved are the ones the grid's Unit cells show, not the
            // copy made from dtUnitTemp. The flag is cleared, so the next load shows the stored
            // values again.
            if (this.restoreFlag)
            {
                for (int i = 0; i < dtUnitTempWithUnitChange.Rows.Count; i++)
                {
                    dtUnitTempWithUnitChange.Rows[i]["Unit"] = this.dgRefRangeSet.Rows[i].Cells["Unit"].Value;
                }

                this.restoreFlag = false;
            }

            // Grid row i writes into range row i. An empty cell becomes DBNull, and any other
            // value is stored as the cell holds it, still in the unit shown, until the reverse
            // conversion below.
            for (int i = 0; i < this.dtRefValue.Rows.Count; i++)
            {
                //实现空字符串对数据库中DBnull值的赋值。
                if (!string.IsNullOrEmpty(dgRefRangeSet.Rows[i].Cells["LowerLimit"].Value.ToString()))
                {
                    this.dtRefValue.Rows[i]["Low"] = this.dgRefRangeSet.Rows[i].Cells["LowerLimit"].Value;
                }
                else
                {
                    this.dtRefValue.Rows[i]["Low"] = DBNull.Value;
                }

                if (!string.IsNullOrEmpty(dgRefRangeSet.Rows[i].Cells["UpperLimit"].Value.ToString()))
                {
                    this.dtRefValue.Rows[i]["High"] = this.dgRefRangeSet.Rows[i].Cells["UpperLimit"].Value;
                }
                else
                {
                    this.dtRefValue.Rows[i]["High"] = DBNull.Value;
                }
            }

            //修改输入数据转换为默认单位。
            this.ReverseDataTransformToDisplayUnit(dtUnitTempWithUnitChange);

            // The GroupID is found by name again, because UpdateRefValue needs the ID while the
            // fields keep only the name.
            DataRow dataRow = this.dtComboBoxForRefGroup.Rows.Find(this.groupName);
            this.refDataAccess.UpdateRefValue((int)dataRow["GroupID"], ref this.dtRefValue);
            // The group activated is the one the ranges were saved to: on a combo change the combo
            // already shows the new selection.
            this.refDataAccess.UpdateRefInfo(this.animalID, this.instrumentID, this.groupName, ref dtUnitTempWithUnitChange, ref this.dtRefValue);
            string tempStr = ResourceManager.GetString("RefRangeSetDialog.MessageBoxSave.Text");
            MessageBox.Show(tempStr, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 单元格修改之前消息处理。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The handlers are attached on every edit. The Leave handlers detach them so that an
            // editing control reused by the grid does not collect duplicate subscriptions.
            DataGridView senderDataGridView = sender as DataGridView;
            if ("DataGridViewComboBoxCell" == senderDataGridView.CurrentCell.GetType().Name)
            {
                (e.Control as ComboBox).SelectionChangeCommitted += new EventHandler(this.OnDgvComboBoxCellSelectionChangeCommitted);
                (e.Control as ComboBox).Leave += new EventHandler(this.OnDgvComboBoxCellLeave);
            }

            if ("DataGridViewTextBoxCell" == senderDataGridView.CurrentCell.GetType().Name)
            {
                // Taken when a limit cell starts editing. It is the value restored when the edit
                // is refused for being empty or out of range.
                this.valueBeforeEdit = senderDataGridView.CurrentCell.Value;
                (e.Control as TextBox).KeyPress += new KeyPressEventHandler(this.OnDgvTextBoxCellKeyPress);
                (e.Control as TextBox).Leave += new EventHandler(this.OnDgvTextBoxCellLeave);
            }
        }

        /// <summary>
        /// 选项改变之后消息处理。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnDgvComboBoxCellSelectionChangeCommitted(object sender, EventArgs e)
        {
            // Converts the row's limits in place from the unit tracked in dtUnitTemp to the unit
            // just picked, then records the new unit there. For example, limits 2 and 6 in A
            // switched to B become Convert(2, A, B) and Convert(6, A, B), and a later switch
            // converts from B. An empty limit stays empty.
            ComboBox comboBox = sender as ComboBox;
            string outStr = string.Empty;
            int instruID = (int)this.comboInstument.SelectedValue;
            string itemCode = this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["ItemCode"].Value.ToString();
            string newUnit = comboBox.SelectedItem.ToString();
            string oldUnit = this.dtUnitTemp.Rows[this.dgRefRangeSet.CurrentCell.RowIndex]["Unit"].ToString();

            //单位转换。
            if (!string.IsNullOrEmpty(dgRefRangeSet.Rows[dgRefRangeSet.CurrentCell.RowIndex].Cells["LowerLimit"].Value.ToString()))
            {
                double doubleOfTemp = double.Parse(this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["LowerLimit"].Value.ToString());
                this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["LowerLimit"].Value =
                    this.refUnit.Convert(ref doubleOfTemp, oldUnit, newUnit, itemCode, (int)this.GetClassCode(this.instrumentID), out outStr);
            }

            if (!string.IsNullOrEmpty(dgRefRangeSet.Rows[dgRefRangeSet.CurrentCell.RowIndex].Cells["UpperLimit"].Value.ToString()))
            {
                double doubleOfTemp = double.Parse(this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["UpperLimit"].Value.ToString());
                this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["UpperLimit"].Value =
                    this.refUnit.Convert(ref doubleOfTemp, oldUnit, newUnit, itemCode, (int)this.GetClassCode(this.instrumentID), out outStr);
            }

            //修改单位。
            this.dtUnitTemp.Rows[this.dgRefRangeSet.CurrentCell.RowIndex]["Unit"] = newUnit;
            // Marks the grid as changed, so a combo change or closing offers to save.
            this.dataChangeFlag = true;
        }

        /// <summary>
        /// A unit chosen with the keyboard: Mono raises no SelectionChangeCommitted, and Return commits
        /// the unit cell while its editing combo, still current, shows the unit chosen. The limits are
        /// converted then, unless a mouse choice has converted them already.
        /// </summary>
        private void OnDgvCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // The column test leaves out the limit cells that the conversion itself writes, and
            // EditingControl is null when no cell is being edited, so only a committed unit cell
            // reaches the conversion.
            ComboBox comboBox = this.dgRefRangeSet.EditingControl as ComboBox;
            if (e.ColumnIndex == this.Unit.Index && comboBox != null
                && comboBox.SelectedItem.ToString() != this.dtUnitTemp.Rows[e.RowIndex]["Unit"].ToString())
            {
                this.OnDgvComboBoxCellSelectionChangeCommitted(comboBox, e);
            }
        }

        /// <summary>
        /// 单元格改变状态之后消息处理。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnDgvComboBoxCellLeave(object sender, EventArgs e)
        {
            // Removing a new delegate works because delegates compare equal by target and method,
            // so the subscription added on edit is removed.
            ComboBox comboBox = sender as ComboBox;
            comboBox.SelectionChangeCommitted -= new EventHandler(this.OnDgvComboBoxCellSelectionChangeCommitted);
            comboBox.Leave -= new EventHandler(this.OnDgvComboBoxCellLeave);
        }

        /// <summary>
        /// 文本框数据类型限制。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnDgvTextBoxCellKeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits, a point and backspace get through; any other key is swallowed by
            // setting Handled.
            TextBox textBox = sender as TextBox;
            if ((!char.IsNumber(e.KeyChar)) && ('.' != e.KeyChar) && ('\b' != e.KeyChar))
            {
                e.Handled = true;
                return;
            }

            // A point is refused while the box is empty, so the text never starts with one.
            if ((0 == textBox.Text.Length) && ('.' == e.KeyChar))
            {
                e.Handled = true;
                return;
            }

            // The loop refuses a second point. Once three digits after the point are counted, it
            // refuses another digit typed within the last three places. For example, typing at the
            // end of 1.234 is refused, but with the caret after the 1, five minus one is not under
            // four, so 12.234 is allowed.
            int pointNum = 0;
            int decimalPos = 0;
            bool pointflag = false;
            for (int i = 0; i < textBox.Text.Length; i++)
            {
                if ('.' == textBox.Text[i])
                {
                    pointNum++;
                    pointflag = true;
                }

                if ((pointNum >= 1) && ('.' == e.KeyChar))
                {
                    e.Handled = true;
                    return;
                }

                if ((pointflag) && (char.IsNumber(textBox.Text[i])) && ('\b' != e.KeyChar))
                {
                    decimalPos++;
                }

                if ((3 == decimalPos) && char.IsNumber(textBox.Text[i]) && ('\b' != e.KeyChar) && (textBox.Text.Length - textBox.SelectionStart < 4))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 文本框去掉前导0，按单位精度格式化。同时对于空输入进行捕获处理，对于输入数据做合法性测试。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnDgvTextBoxCellLeave(object sender, EventArgs e)
        {
            // Runs when a limit editor loses focus. It normalises the text, applies the unit's
            // decimal places and checks the range before the value counts as changed.
            TextBox textBox = sender as TextBox;
            // An emptied cell is refused with a message, and CancelEdit restores the previous
            // value. Mono's DataGridView commits the edit before its editing control's Leave, so
            // CancelEdit finds nothing to cancel here: the value from before the edit is put back.
            if ((null == textBox) || string.IsNullOrEmpty(textBox.Text.Trim()))
            {
                string tempStr1 = ResourceManager.GetString("RefRangeSetDialog.MessageBoxNoNull.Text");
                MessageBox.Show(tempStr1, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                this.dgRefRangeSet.CancelEdit();
                this.dgRefRangeSet.CurrentCell.Value = this.valueBeforeEdit;
                // Handlers are detached on the refused path too, so the next edit attaches them
                // only once.
                textBox.KeyPress -= new KeyPressEventHandler(this.OnDgvTextBoxCellKeyPress);
                textBox.Leave -= new EventHandler(this.OnDgvTextBoxCellLeave);
                return;
            }

            // A trailing point is dropped, so 12. becomes 12 before parsing.
            if ('.' == textBox.Text[textBox.Text.Length - 1])
            {
                textBox.Text = textBox.Text.Remove(textBox.Text.Length - 1);
            }

            // Leading zeros are stripped. The loop stops one short of the end, so 007 becomes 7
            // and 000 becomes 0.
            if ((0 == int.Parse(textBox.Text[0].ToString())) && (1 != textBox.Text.Length))
            {
                int i = 0;
                int j = 0;
                while ((i < textBox.Text.Length - 1) && ('0' == textBox.Text[i]))
                {
                    i++;
                    j++;
                }

                // When the zeros run up to a point, one zero is kept: 00.5 has j equal to 2 and
                // loses one character, becoming 0.5.
                if ('.' == textBox.Text[i])
                {
                    textBox.Text = textBox.Text.Remove(0, j - 1);
                }
                else
                {
                    textBox.Text = textBox.Text.Remove(0, j);
                }
            }

            // Detached before the text is rewritten below, and before any message box can move
            // focus.
            textBox.KeyPress -= new KeyPressEventHandler(this.OnDgvTextBoxCellKeyPress);
            textBox.Leave -= new EventHandler(this.OnDgvTextBoxCellLeave);

            // Formatting comes before the range check, so the check parses the value as it will be
            // shown. The change flag is set even when the check puts the old value back.
            this.DataPrecisionTransformBasedOnUnit(textBox);
            this.InputRefRangCheck(textBox);
            this.dataChangeFlag = true;
        }

        /// <summary>
        /// Unit.XML文件中存在数据精度描述，本方法对小数位不一致的数据格式化。
        /// </summary>
        /// <param name="textBox">参考范围文本输入框。</param>
        private void DataPrecisionTransformBasedOnUnit(TextBox textBox)
        {
            // Picks the number of decimals from the unit's format pattern in Unit.XML. The array
            // covers zero to four places, indexed by that count.
            string[] formatArray = new string[] { "F0", "F1", "F2", "F3", "F4" };

            DataSet futureBasedUnitDataSet = new DataSet();  //单位精度描述文件
            try
            {
                // The path is built from the application startup folder. On a read failure the
                // exception is shown, the text stays unformatted, and the range check still runs
                // afterwards.
                futureBasedUnitDataSet.ReadXml(Application.StartupPath + "\\Config\\Unit.XML", XmlReadMode.ReadSchema);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.GetType().ToString());
                return;
            }

            string itemCode = this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["ItemCode"].Value.ToString();
            string unit = this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["Unit"].Value.ToString();
            int classCode = (int)this.GetClassCode(this.instrumentID);
            // The table is chosen by item and class code, and the row by the unit shown in the
            // same grid row. Rows.Find only works if the file's schema gives that table a key.
            string tableName = this.refUnit.FindTable(itemCode, classCode);
            string formatStr = string.Empty;

            if (futureBasedUnitDataSet.Tables.Contains(tableName))
            {
                DataTable temptable = futureBasedUnitDataSet.Tables[tableName];
                DataRow dataRow = temptable.Rows.Find(unit);
                if (null != dataRow)
                {
                    // Class code 1 reads the Format column and any other reads FormatT. A value of
                    // - means the unit's text is left as typed.
                    string strOfFormat = (1 == classCode) ? dataRow["Format"].ToString() : dataRow["FormatT"].ToString();
                    if ("-" != strOfFormat)
                    {
                        // The decimal count is the number of characters after the last point: 0.00
                        // gives 2 and F2, so 3.5 becomes 3.50. A pattern with no point gives F0.
                        int lastIndex = strOfFormat.LastIndexOf('.');
                        int strOfFormatLength = 0;
                        if (-1 != lastIndex)
                        {
                            strOfFormatLength = strOfFormat.Length - lastIndex - 1;
                        }

                        formatStr = formatArray[strOfFormatLength];
                        textBox.Text = double.Parse(textBox.Text).ToString(formatStr);
                    }
                }
            }
        }

        /// <summary>
        /// 输入参考范围的合法性验证。
        /// </summary>
        /// <param name="textBox">输入参考范围的文本框。</param>
        private void InputRefRangCheck(TextBox textBox)
        {
            // Checks the edited limit against the other limit in the same row, and equal values
            // pass. For example, with a lower limit of 5, an upper limit of 3 is refused and the
            // previous value is put back. When the other limit is empty, nothing is checked.
            double curValue = double.Parse(textBox.Text);
            // Which limit is being edited is decided by comparing the current column's index with
            // that of the UpperLimit column.
            if (this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["UpperLimit"].ColumnIndex == this.dgRefRangeSet.CurrentCell.ColumnIndex)
            {
                if (!string.IsNullOrEmpty(dgRefRangeSet.Rows[dgRefRangeSet.CurrentCell.RowIndex].Cells["LowerLimit"].Value.ToString()))
                {
                    double lowValue = double.Parse(this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["LowerLimit"].Value.ToString());
                    if (lowValue > curValue)
                    {
                        string tempStr = ResourceManager.GetString("RefRangeSetDialog.MessageBox.Text");
                        MessageBox.Show(tempStr, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.dgRefRangeSet.CancelEdit();
                        this.dgRefRangeSet.EndEdit();
                        // Mono: the edit is already committed (see OnDgvTextBoxCellLeave).
                        this.dgRefRangeSet.CurrentCell.Value = this.valueBeforeEdit;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(dgRefRangeSet.Rows[dgRefRangeSet.CurrentCell.RowIndex].Cells["UpperLimit"].Value.ToString()))
                {
                    double highValue = double.Parse(this.dgRefRangeSet.Rows[this.dgRefRangeSet.CurrentCell.RowIndex].Cells["UpperLimit"].Value.ToString());
                    if (highValue < curValue)
                    {
                        string tempStr = ResourceManager.GetString("RefRangeSetDialog.MessageBox.Text");
                        MessageBox.Show(tempStr, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        this.dgRefRangeSet.CancelEdit();
                        this.dgRefRangeSet.EndEdit();
                        // Mono: the edit is already committed (see OnDgvTextBoxCellLeave).
                        this.dgRefRangeSet.CurrentCell.Value = this.valueBeforeEdit;
                    }
                }
            }
        }

        /// <summary>
        /// 恢复出厂设置按钮消息处理。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnBtnDefaultClick(object sender, EventArgs e)
        {
            // Nothing is written here. The tables are rebuilt and the grid shows DefaultLow and
            // DefaultHigh in default units. restoreFlag stays set until a save, and the change
            // flag makes a close or combo change ask first.
            this.restoreFlag = true;
            this.dataChangeFlag = true;
            this.dgRefRangeSet.Rows.Clear();
            this.InitializeDataTable();
            this.InitializaDataGridView();
        }

        /// <summary>
        /// 退出和保存修改的数据。
        /// </summary>
        private void ExitAndSaveDate()
        {
            // OK saves. Cancel only clears the flag: the grid is not reverted here, but a combo
            // change rebuilds it and a close discards it.
            if (this.dataChangeFlag)
            {
                string tempStr = ResourceManager.GetString("RefRangeSetDialog.MessageBoxOnClosing.Text");
                DialogResult tempResult = MessageBox.Show(tempStr, MDIParent.HintStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (DialogResult.OK == tempResult)
                {
                    this.SaveDate();
                    return;
                }

                this.dataChangeFlag = false;
            }
        }

        /// <summary>
        /// 参考范围修改方式单选框消息处理。
        /// </summary>
        /// <param name="sender">消息源。</param>
        /// <param name="e">消息参数。</param>
        private void OnCheckBoxClick(object sender, EventArgs e)
        {
            // The click has already moved the check. OK stores both states as True or False text
            // for the current instrument, while Cancel swaps the two buttons back, since the click
            // checked one and cleared the other.
            string tempStr = ResourceManager.GetString("RefRangeSetDialog.MessageBoxSetRefValSource.Text");
            DialogResult tempResult = MessageBox.Show(tempStr, MDIParent.HintStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (DialogResult.OK == tempResult)
            {
                this.refDataAccess.UpdateRefValueSrc(this.checkBoxSoftware.Checked.ToString(), this.checkBoxInstrument.Checked.ToString(), this.instrumentID);
                string temp = ResourceManager.GetString("RefRangeSetDialog.MessageBoxSave.Text");
                MessageBox.Show(temp, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                bool tempFlag = this.checkBoxInstrument.Checked;
                this.checkBoxInstrument.Checked = this.checkBoxSoftware.Checked;
                this.checkBoxSoftware.Checked = tempFlag;
            }
        }
        #endregion
    }
}
