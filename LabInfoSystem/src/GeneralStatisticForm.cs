/*
 * Lets the user choose filter conditions and a grouping option, runs a statistic query in the
 * background, and shows the grouped counts and prices in the grid. Load fills each condition combo
 * from foundation data, the user table and resource strings, and builds the text-to-value
 * dictionaries used for grouping and item classes. btnStatistic_Click builds the SQL condition
 * fragment, its parameter list and a readable summary together. It then subscribes to
 * QueryCompleted on a data manager, starts the query and blocks on a modal wait dialog. The
 * completion handler binds the result through SetDataSource and closes the dialog through
 * BusyToIdle, both marshalled to the UI thread. Print and preview read the summary and grouping
 * kept from the last statistic run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using JalleTec;
using Quavito.Controls;
using Quavito.DAL;

using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.LogManager;

namespace LabInfoSystem
{
    public partial class GeneralStatisticForm : QuavitoForm
    {
        /// <summary>
        /// Created anew on each statistic run and shown modally while the query runs; BusyToIdle or
        /// the error path in SetDataSource closes it.
        /// </summary>
        private BusyWaitingDlg2 waitDlg;
        /// <summary>
        /// Which of these two managers runs is chosen by the two radio buttons. Load and
        /// ClearCondition both check the by-item radio, and nothing shown here checks the
        /// by-template one.
        /// </summary>
        private IDataManager generalStatisticByItem;
        private IDataManager generalStatisticByTemplate;

        /// <summary>
        /// Replaced by a new table before each run and filled by reference by Query. SetDataSource
        /// binds it and may rewrite its StatisticItem column.
        /// </summary>
        private DataTable generalStatisticData;

        private Dictionary<string, string> statisticItems = new Dictionary<string, string>();
        private Dictionary<string, string> reverseStatisticItems = new Dictionary<string, string>();

        /// <summary>
        /// Maps an item class name to its code string, and the reverse map turns a code back into
        /// the name. These are used for the condition summary and for the grid when results are
        /// grouped by class.
        /// </summary>
        private Dictionary<string, string> classCode = new Dictionary<string, string>();
        private Dictionary<string, string> reverseClassCode = new Dictionary<string, string>();

        /// <summary>
        /// Set up in the constructor so ShowWindow admits only the groups granted there.
        /// </summary>
        private IAccessControl iAccess;

        /// <summary>
        /// Recreated on every statistic click. They are kept as fields so PreparePrintData can read
        /// the grouping value of the last run.
        /// </summary>
        private DbParameter statisticItemParam;
        private DbParameter startTimeParam;
        private DbParameter endTimeParam;
        private DbParameter instrumentParam;
        private DbParameter genderParam;
        private DbParameter officeParam;
        private DbParameter districtParam;
        private DbParameter patientTypeParam;
        private DbParameter classcodeParam;
        private DbParameter inspectItemParam;
        private DbParameter inspectorParam;
        private DbParameter delievererParam;
        private DbParameter auditorParam;

        /// <summary>
        /// Holds only the parameters whose condition is active, in the same order their clauses are
        /// appended. It is cleared on each run; the capacity is only the starting size.
        /// </summary>
        private List<DbParameter> paramList = new List<DbParameter>(9);

        /// <summary>
        /// Readable summary of the active conditions. It is cleared and rebuilt on each statistic
        /// run and printed as the first cell of the constant print table.
        /// </summary>
        private StringBuilder builder = new StringBuilder();

        public GeneralStatisticForm()
        {
            // InitMultiLanguage must follow InitializeComponent because it overwrites texts on
            // controls created there.
            InitializeComponent();
            InitMultiLanguage();

            // Replaces the designer's short date format with the culture's pattern when one is
            // configured; an empty pattern keeps the short format.
            if (!string.IsNullOrEmpty(ThreadCulture.DateFormat))
            {
                dateTimePickerStart.Format = DateTimePickerFormat.Custom;
                dateTimePickerStart.CustomFormat = ThreadCulture.DateFormat;
                dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
                dateTimePickerEnd.CustomFormat = ThreadCulture.DateFormat;
            }
    
            // ShowWindow and Operation.ShowWindow are granted here to the administrator and
            // data-manage groups only; ShowWindow later checks a caller's group against this.
            iAccess = new LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl();
            iAccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow,
                UserGroup.AdministratorGroup, true);
            iAccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow,
                UserGroup.DataManageGroup, true);

            // DoubleBuffered is a protected property of DataGridView, so reflection with the
            // NonPublic and Instance flags is used to switch it on for this grid and cut flicker
            // when large results are bound.
            typeof(DataGridView).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(dataGridViewList, true, null);

            // Both managers live for the whole form. Their QueryCompleted event is subscribed per
            // run and unsubscribed in BusyToIdle.
            generalStatisticByItem = DataManagerFactroy.CreateDataManager(ComplexDataEnum.GeneralStatisticByItem); 
            generalStatisticByTemplate = DataManagerFactroy.CreateDataManager(ComplexDataEnum.GeneralStatisticByTemplate);

            // Makes Enter act as Tab on the condition controls.
            InitKeyEnterEvent();
        }

        /// <summary>
        /// Each lookup here is wrapped on its own. A DbException shows a message and leaves only
        /// that combo without database entries, and the later blocks still run.
        /// </summary>
        private void GeneralStatisticForm_Load(object sender, EventArgs e)
        {
            // Removes the designer's placeholder columns so that binding a result later builds the
            // columns from the result table.
            dataGridViewList.Columns.Clear();
            //仪器名称
            IDataManager manager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.Instrument);
            DataTable dt = new DataTable();
            try
            {
                // If this query fails, dt stays empty and no instrument is listed.
                dt = manager.SynQuery(null, new DbParameter[]{});
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            comboInstrument.Items.Clear();
            // The localized "all" entry must stay at index 0, because btnStatistic_Click treats
            // SelectedIndex 0 as no instrument filter.
            comboInstrument.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboInstrument.SelectedIndex = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                comboInstrument.Items.Add(dt.Rows[i]["Instrument"]);
            }

            //性别
            FoundationDataManager all = new FoundationDataManager(FoundationDataEnum.Gender);
            DataTable genderAll = new DataTable();
            try
            {
                all.GetData(genderAll, new DbParameter[]{});
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            comboGender.Items.Clear();
            // Gender, patient type, office and district combos are editable and start with no
            // selection. An empty or blank text means no filter, and typed text is accepted as a
            // filter value.
            comboGender.SelectedIndex = -1;
            for (int i = 0; i < genderAll.Rows.Count; i++)
            {
                comboGender.Items.Add(genderAll.Rows[i]["GenderName"]);
            }

            //病人类型
            all = new FoundationDataManager(FoundationDataEnum.PatientType);
            // A fresh table is used so gender rows do not carry over into the patient type list.
            genderAll = new DataTable();
            try
            {
                all.GetData(genderAll, new DbParameter[] { });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            comboPatientType.Items.Clear();
            comboPatientType.SelectedIndex = -1;
            for (int i = 0; i < genderAll.Rows.Count; i++)
            {
                comboPatientType.Items.Add(genderAll.Rows[i]["PatientTypeName"]);
            }

            //大项目类别
            comboClass.Items.Clear();
            // As with instruments, index 0 is the "all" entry and means no class filter.
            comboClass.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboClass.SelectedIndex = 0;
            string classCodeStr = ResourceManager.GetString("Global.Class.Text");
            // Text and value lines are paired by position, so the value resource needs at least as
            // many lines as the text resource. For example, texts "A\nB" with values "1\n2" give
            // A→1 and B→2, and back 1→A and 2→B.
            string[] classCodeArr = classCodeStr.Split('\n'); 
            string classStr = ResourceManager.GetString("Global.Class.Value");
            string[] classArr = classStr.Split('\n');
            comboClass.Items.AddRange(classCodeArr);
            for (int i = 0; i < classCodeArr.Length; i++)
            {
                // Both guards keep the first pairing when a text or value repeats. For example, if
                // two texts share value "3", the reverse map returns the first text for 3.
                if (!classCode.ContainsKey(classCodeArr[i]))
                {
                    classCode.Add(classCodeArr[i], classArr[i]);
                }

                if (!reverseClassCode.ContainsKey(classArr[i]))
                {
                    reverseClassCode.Add(classArr[i], classCodeArr[i]);
                }
            }

            //检验项目
            comboInspectItem.Items.Clear();
            comboInspectItem.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboInspectItem.SelectedIndex = 0;
            FoundationDataManager itemOther = new FoundationDataManager(FoundationDataEnum.InspectItem);
            DataTable itemTableOther = new DataTable();
            try
            {
                itemOther.GetData(itemTableOther, new DbParameter[] { });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            for (int i = 0; i < itemTableOther.Rows.Count; i++)
            {
                // One ItemCode can appear on several rows; the Contains check lists each code
                // once.
                if (!comboInspectItem.Items.Contains(itemTableOther.Rows[i]["ItemCode"]))
                {
                    comboInspectItem.Items.Add(itemTableOther.Rows[i]["ItemCode"]); 
                }
            }

            //要求科室
            FoundationDataManager inspectOffice = new FoundationDataManager(FoundationDataEnum.Office);
            DataTable office = new DataTable();
            try
            {
                inspectOffice.GetData(office, new DbParameter[] { });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            comboBoxDeliverOffice.Items.Clear();
            comboBoxDeliverOffice.SelectedIndex = -1;
            for (int i = 0; i < office.Rows.Count; i++)
            {
                comboBoxDeliverOffice.Items.Add(office.Rows[i]["OfficeName"]);
            }

            //病区
            FoundationDataManager district = new FoundationDataManager(FoundationDataEnum.District);
            DataTable districtTable = new DataTable();
            try
            {
                district.GetData(districtTable, new DbParameter[] { });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            comboDistrict.Items.Clear();
            comboDistrict.SelectedIndex = -1;
            for (int i = 0; i < districtTable.Rows.Count; i++)
            {
                comboDistrict.Items.Add(districtTable.Rows[i]["DistrictName"]);
            }

            //送检医生
            FoundationDataManager delieverer = new FoundationDataManager(FoundationDataEnum.Doctor);
            DataTable doctor = new DataTable();
            try
            {
                delieverer.GetData(doctor, new DbParameter[] { });
            }
            catch (DbException ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // A failure here leaves the doctor list empty. The user lists and the grouping
                // options are still filled.
            }
            comboBoxDelieverer.Items.Clear();

            for (int i = 0; i < doctor.Rows.Count; i++)
            {
                comboBoxDelieverer.Items.Add(doctor.Rows[i]["DoctorName"]);
            }
            // The deliverer list is filled first and then left with no selection, so an empty text
            // means no deliverer filter.
            comboBoxDelieverer.SelectedIndex = -1;

            comboBoxInspector.Items.Clear();
            comboBoxAuditor.Items.Clear();
            // Any exception while reading users is swallowed with no message, leaving the
            // inspector and auditor lists empty.
            try
            {
                //检验员
                ISqlOperation oper = new CSqlOperation("tblUsers");
                string[] columns = new string[] { "UserID", 
                    "UserName", "UserGroup" };
                DataTable table = oper.Query(columns, "", new SqlParameter[0]);
                if (table != null)
                {
                    UserGroup g;
                    foreach (DataRow dr in table.Rows)
                    {
                        // UserGroup is tested bit by bit. An administrator is added to both lists,
                        // an auditing-only user only to auditors, an input-only user only to
                        // inspectors, and a user with both auditing and input bits to both.
                        g = (UserGroup)dr["UserGroup"];
                        //审核者
                        if ((g 
                            & UserGroup.AuditingGroup) == UserGroup.AuditingGroup ||
                            (g & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup)
                        {
                            comboBoxAuditor.Items.Add(dr["UserName"]);
                        }
                        if ((g
                            & UserGroup.InputGroup) == UserGroup.InputGroup ||
                            (g & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup)
                        {
                            comboBoxInspector.Items.Add(dr["UserName"]);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            //统计方式
            string statisticText = ResourceManager.GetString("GeneralStatisticForm.StatisticItem.Text");
            // Grouping texts and values are paired by index in the same way as the class lists.
            // Index 0 is selected so btnStatistic_Click always finds a selected grouping.
            string[] statiText = statisticText.Split('\n');
            string statisticValue = ResourceManager.GetString("GeneralStatisticForm.StatisticItem.Value");
            string[] staticValue = statisticValue.Split('\n');
            comboStatisticItem.Items.Clear();
            comboStatisticItem.Items.AddRange(statiText);
            comboStatisticItem.SelectedIndex = 0;
            for (int i = 0; i < statiText.Length; i++)
            {
                if (!statisticItems.ContainsKey(statiText[i]))
                {
                    statisticItems.Add(statiText[i], staticValue[i]);
                }

                if (!reverseStatisticItems.ContainsKey(staticValue[i]))
                {
                    reverseStatisticItems.Add(staticValue[i], statiText[i]);
                }
            }

            //默认为按检验项目价格统计
            radioStatisticByInspectItem.Checked = true;
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// When verification fails the window is not shown: DialogResult is set to Cancel and the
        /// not-enough-power message appears instead.
        /// </summary>
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            if (iAccess.Verify<FormAccessControl.Operation>(opt, groupId))
            {
                Show();
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                MessageBox.Show(CUserInfo.NotEnoughPower,
                   MDIParent.HintStr,
                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnStatistic_Click(object sender, EventArgs e)
        {
            // Each parameter name below must match a placeholder used in the WHERE fragment built
            // further down. ClassCode is the only integer parameter; the others are strings or
            // dates.
            statisticItemParam = DataAccess.CreateParameter();
            statisticItemParam.DbType = DbType.String;
            statisticItemParam.ParameterName = "@StatisticItem";

            startTimeParam = DataAccess.CreateParameter();
            startTimeParam.DbType = DbType.DateTime;
            startTimeParam.ParameterName = "@StartTime";

            endTimeParam = DataAccess.CreateParameter();
            endTimeParam.DbType = DbType.DateTime;
            endTimeParam.ParameterName = "@EndTime";

            instrumentParam = DataAccess.CreateParameter();
            instrumentParam.DbType = DbType.String;
            instrumentParam.ParameterName = "@Instrument";

            genderParam = DataAccess.CreateParameter();
            genderParam.DbType = DbType.String;
            genderParam.ParameterName = "@Gender";

            officeParam = DataAccess.CreateParameter();
            officeParam.DbType = DbType.String;
            officeParam.ParameterName = "@Office";

            districtParam = DataAccess.CreateParameter();
            districtParam.DbType = DbType.String;
            districtParam.ParameterName = "@District";

            patientTypeParam = DataAccess.CreateParameter();
            patientTypeParam.DbType = DbType.String;
            patientTypeParam.ParameterName = "@PatientType";

            classcodeParam = DataAccess.CreateParameter();
            classcodeParam.DbType = DbType.Int32;
            classcodeParam.ParameterName = "@ClassCode";

            inspectItemParam = DataAccess.CreateParameter();
            inspectItemParam.DbType = DbType.String;
            inspectItemParam.ParameterName = "@InspectItem";

            inspectorParam = DataAccess.CreateParameter();
            inspectorParam.DbType = DbType.String;
            inspectorParam.ParameterName = "@Inspector";

            delievererParam = DataAccess.CreateParameter();
            delievererParam.DbType = DbType.String;
            delievererParam.ParameterName = "@Delieverer";

            auditorParam = DataAccess.CreateParameter();
            auditorParam.DbType = DbType.String;
            auditorParam.ParameterName = "@Auditor";


            // Three spaces separate the entries of the printed condition summary.
            string separate = "   ";

            StringBuilder where = new StringBuilder();
            paramList.Clear();
            builder.Remove(0, builder.Length);
            // The grouping value is looked up from the selected text and is always the first
            // parameter, ahead of the date range.
            statisticItemParam.Value = statisticItems[comboStatisticItem.SelectedItem.ToString()];
            paramList.Add(statisticItemParam);
            #region 条件设置
            // The start is midnight of the picked day, whatever time the picker holds.
            startTimeParam.Value = dateTimePickerStart.Value.Date;
            paramList.Add(startTimeParam);
            // The day after the end date, minus 100,000 ticks (10 ms). A picked end day D thus
            // becomes D 23:59:59.990, and the inclusive BETWEEN covers the whole end day.
            endTimeParam.Value = dateTimePickerEnd.Value.Date.AddDays(1).AddTicks(-100000L);
            paramList.Add(endTimeParam);
            // The summary always starts with the date label and both dates in the short date
            // format.
            builder.Append(lblDate.Text).Append(':').Append(dateTimePickerStart.Value.ToShortDateString());
            builder.Append(" - ").Append(dateTimePickerEnd.Value.ToShortDateString());

            where.Append(" (r.InspectTime) between @StartTime and @EndTime");

            // 按仪器
            if (comboInstrument.SelectedIndex != 0)
            {
                instrumentParam.Value = comboInstrument.SelectedItem.ToString();
                paramList.Add(instrumentParam);

                where.Append(" and p.Instrument=@Instrument");
                builder.Append(separate).Append(lblInstrument.Text).Append(':').Append(instrumentParam.Value);
            }

            //按性别
            if (comboGender.Text.Trim().Length != 0)
            {
                genderParam.Value = comboGender.Text.Trim();
                paramList.Add(genderParam);

                where.Append(" and s.PatientGender=@Gender");
                builder.Append(separate).Append(lblGender.Text).Append(':').Append(genderParam.Value);
            }

            //按送检科室
            if (comboBoxDeliverOffice.Text.Trim().Length != 0)
            {
                officeParam.Value = comboBoxDeliverOffice.Text.Trim();
                paramList.Add(officeParam);

                where.Append(" and s.DeliverOffice=@Office");
                builder.Append(separate).Append(lblRequestOffice.Text).Append(':').Append(officeParam.Value);
            }

            //按病区
            if (comboDistrict.Text.Trim().Length != 0)
            {
                districtParam.Value = comboDistrict.Text.Trim();
                paramList.Add(districtParam);

                where.Append(" and s.PatientDistrict = @District ");
                builder.Append(separate).Append(lblDistrict.Text).Append(':').Append(districtParam.Value);
            }

            //按病人类型
            if (comboPatientType.Text.Trim().Length != 0)
            {
                patientTypeParam.Value = comboPatientType.Text.Trim();
                paramList.Add(patientTypeParam);

                where.Append(" and s.PatientType=@PatientType ");
                builder.Append(separate).Append(lblPatientType.Text).Append(':').Append(patientTypeParam.Value);
            }

            //按大项目类型
            if (comboClass.SelectedIndex != 0)
            {
                int code;
                // The class value is parsed to an integer; a value that does not parse leaves code
                // at 0. For example, value "3" becomes 3, is sent as @ClassCode, and "3" maps back
                // to the class name for the summary.
                int.TryParse(classCode[comboClass.SelectedItem.ToString()], out code);
                classcodeParam.Value = code;
                paramList.Add(classcodeParam);

                where.Append(" and p.ClassCode=@ClassCode ");
                builder.Append(separate).Append(lblClass.Text).Append(':').Append(
                    reverseClassCode[classcodeParam.Value.ToString()]);
            }

            //按检验项目
            if (comboInspectItem.SelectedIndex != 0)
            {
                // The inspect item combo is a drop-down list, so its Text is the selected code;
                // index 0 is the "all" entry.
                inspectItemParam.Value = comboInspectItem.Text.Trim();
                paramList.Add(inspectItemParam);
                where.Append(" and item.ItemCode=@InspectItem");
                builder.Append(separate).Append(lblInspectItem.Text).Append(':').Append(inspectItemParam.Value);
            }

            //按检验员
            if (comboBoxInspector.Text.Trim().Length != 0)
            {
                inspectorParam.Value = comboBoxInspector.Text.Trim();
                paramList.Add(inspectorParam);

                where.Append(" and s.Inspector=@Inspector");
                builder.Append(separate).Append(lblInspector.Text).Append(':').Append(inspectorParam.Value);
            }

            //按送检人
            if (comboBoxDelieverer.Text.Trim().Length != 0)
            {
                delievererParam.Value = comboBoxDelieverer.Text.Trim();
                paramList.Add(delievererParam);

                where.Append(" and s.SpecimenDeliverer=@Delieverer");
                builder.Append(separate).Append(lblDelieverer.Text).Append(':').Append(delievererParam.Value);
            }

            //按审核者
            if (comboBoxAuditor.Text.Trim().Length != 0)
            {
                auditorParam.Value = comboBoxAuditor.Text.Trim();
                paramList.Add(auditorParam);

                where.Append(" and r.Auditor=@Auditor");
                builder.Append(separate).Append(lblAuditor.Text).Append(':').Append(auditorParam.Value);
            }
            #endregion

            // Copies the active parameters to an array in the same order as their clauses.
            DbParameter[] prams = new DbParameter[paramList.Count];
            for (int i = 0; i < prams.Length; i++)
            {
                prams[i] = paramList[i];
            }

            // A new table for each run, filled by reference by Query.
            generalStatisticData = new DataTable();

            waitDlg = new BusyWaitingDlg2();
            // Clears the previous result before the wait dialog opens.
            dataGridViewList.DataSource = null;
            dataGridViewList.Columns.Clear();
            if (radioStatisticByInspectItem.Checked)
            {
                // The handler is subscribed before Query starts, so a completion raised at any
                // point after the start reaches it. ShowDialog then blocks until the completion
                // path closes the dialog or the user cancels.
                generalStatisticByItem.QueryCompleted += new EventHandler<QueryCompletedEventArgs>(
                    generalStatisticManager_QueryCompleted);
                generalStatisticByItem.Query(ref this.generalStatisticData, where.ToString(), prams);

                // On cancel the handler is detached so a later completion does not bind into the
                // grid, and the grid is cleared.
                if (DialogResult.Cancel == waitDlg.ShowDialog())
                {
                    this.generalStatisticByItem.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(
                        generalStatisticManager_QueryCompleted);
                    dataGridViewList.DataSource = null;
                    dataGridViewList.Columns.Clear();
                }
            }
            else if (radioStatisticByTemplate.Checked)
            {
                // Same sequence as the by-item branch, using the template manager with the form as
                // the dialog owner.
                generalStatisticByTemplate.QueryCompleted += new EventHandler<QueryCompletedEventArgs>(
                    generalStatisticManager_QueryCompleted);
                generalStatisticByTemplate.Query(ref this.generalStatisticData, where.ToString(), prams);

                if (DialogResult.Cancel == waitDlg.ShowDialog(this))
                {
                    this.generalStatisticByTemplate.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(
                        generalStatisticManager_QueryCompleted);
                    dataGridViewList.DataSource = null;
                    dataGridViewList.Columns.Clear();
                }
            }
        }

        /// <summary>
        /// Lets BusyToIdle re-enter itself on the UI thread.
        /// </summary>
        private delegate void BusyToIdleCallBack();
        /// <summary>
        /// Raised by whichever manager ran, possibly off the UI thread; SetDataSource and
        /// BusyToIdle each marshal themselves.
        /// </summary>
        private void generalStatisticManager_QueryCompleted(object sender, QueryCompletedEventArgs e)
        {
            // On a query error the dialog is closed and the handlers are detached before the
            // message, and the grid is not touched.
            if (e.QueryException != null)
            {
                BusyToIdle();
                MessageBox.Show(e.QueryException.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Once the form's DialogResult has been set, the result is dropped and the grid is
            // left unchanged.
            if (this.DialogResult != DialogResult.None)
            {
                return;
            }
            
            // Binding happens first and BusyToIdle second, so the wait dialog stays open while the
            // grid is filled.
            this.SetDataSource(generalStatisticData);
            BusyToIdle();
        }

        /// <summary>
        /// When called from another thread it re-runs itself on the UI thread through Invoke.
        /// Removing a handler that is not attached does nothing, so detaching from both managers is
        /// correct whichever one ran.
        /// </summary>
        private void BusyToIdle()
        {
            if (this.InvokeRequired)
            {
                BusyToIdleCallBack btic = new BusyToIdleCallBack(BusyToIdle);
                Invoke(btic);
                return;
            }

            UseWaitCursor = false;
            generalStatisticByItem.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(
                generalStatisticManager_QueryCompleted);
            generalStatisticByTemplate.QueryCompleted -= new EventHandler<QueryCompletedEventArgs>(
                generalStatisticManager_QueryCompleted);
            // Closes the dialog only if it is still open, for example when SetDataSource has not
            // already closed it after an error.
            if (waitDlg.Visible)
                waitDlg.OK_Close();
        }

        private delegate void SetDataSourceCallBack(DataTable dt);
        private void SetDataSource(DataTable dt)
        {
            // The text shown for empty Price cells uses the culture's decimal separator. In a
            // culture that uses a comma, "0.00" becomes "0,00".
            string separator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            string nullValue = "0.00".Replace(".", separator);

            // Invoke blocks until the UI thread has run SetDataSource with the same table.
            if (dataGridViewList.InvokeRequired)
            {
                SetDataSourceCallBack dsc = new SetDataSourceCallBack(SetDataSource);
                Invoke(dsc, new object[] { dt });
                return;
            }
            try
            {
                // Disables cancel so the user cannot cancel while the grid is being filled.
                waitDlg.btnCancel.Enabled = false;

                lock (dataGridViewList)
                {
                    dataGridViewList.DataSource = null;
                    dataGridViewList.Columns.Clear();

                    DataColumn col = dt.Columns["StatisticItem"];
                    DataColumn displayCol = new DataColumn();
                    // 按大项目类别统计时显示类别名称
                    if (statisticItems[comboStatisticItem.SelectedItem.ToString()] == "p.ClassCode")
                    {
                        displayCol.DataType = typeof(string);
                        dt.Columns.Add(displayCol);
                        foreach (DataRow row in dt.Rows)
                        {
                            string className;
                            if (row[col] != (object)DBNull.Value &&
                                reverseClassCode.TryGetValue(row["StatisticItem"].ToString(), out className))
                            {
                                row[displayCol] = className;
                            }
                        }
                        dt.Columns.Remove(col);
                        displayCol.ColumnName = col.ColumnName;
                    }
                    else
                    {
                        displayCol = col;
                    }
                    // Binding generates the grid columns from the table's columns, including the
                    // rewritten StatisticItem column.
                    dataGridViewList.DataSource = dt;
                    
                    // The result must contain StatisticItem, Num and Price columns. If one is
                    // missing, the exception lands in the catch below, which closes the dialog and
                    // shows the message.
                    dataGridViewList.Columns["StatisticItem"].DisplayIndex = 0;
                    dataGridViewList.Columns["Num"].DisplayIndex = 1;
                    dataGridViewList.Columns["Price"].DisplayIndex = 2;
                    // N2 shows prices with two decimals, and NullValue fills empty price cells.
                    dataGridViewList.Columns["Price"].DefaultCellStyle.Format = "N2";
                    dataGridViewList.Columns["Price"].DefaultCellStyle.NullValue = nullValue;
                    // IsTotal is a helper column; it is hidden when the result has a fourth
                    // column.
                    if (dataGridViewList.ColumnCount >= 4)
                    {
                        dataGridViewList.Columns["IsTotal"].Visible = false;
                    }
                    
                    foreach (DataGridViewColumn dataGridViewColumn in dataGridViewList.Columns)
                    {
                        // Sorting is disabled so total rows stay where the query placed them.
                        dataGridViewColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }

                    foreach (DataGridViewRow r in dataGridViewList.Rows)
                    {
                        // Rows with IsTotal equal to 1 get the localized sum label in place of
                        // their grouping value; the cell is read as a byte.
                        if ((byte)r.Cells["IsTotal"].Value == 1)
                        {
                            r.Cells["StatisticItem"].Value = ResourceManager.GetString("Global.Sum");
                        }
                    }

                    // Headers come from one newline-separated resource, and the first is replaced
                    // by the selected grouping text. Each header j goes to the column shown at
                    // position j, and surplus headers or columns are ignored. For example,
                    // grouping "Office" with resource "X\nCount\nPrice" gives "Office", "Count"
                    // and "Price" for StatisticItem, Num and Price.
                    string[] headers = ResourceManager.GetString("GeneralStatisticForm.dataGridViewList.ColumnHeaders").Split('\n');
                    headers[0] = comboStatisticItem.SelectedItem.ToString();
                    for (int j = 0; j < headers.Length && j < dataGridViewList.ColumnCount; j++)
                    {
                        foreach (DataGridViewColumn c in dataGridViewList.Columns)
                        {
                            if (c.DisplayIndex == j)
                            {
                                c.HeaderText = headers[j];
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The dialog is closed before the message so the message box is not hidden behind
                // the modal wait dialog.
                waitDlg.OK_Close();
                MessageBox.Show(ex.Message, MDIParent.HintStr,
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Queues a summary statement built from the last run for printing.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            LabInfoSystem.FunctionLayer.Print.PrintData print_data = PreparePrintData();
            PrintQueue.InQueue(print_data);            
        }
        /// <summary>
        /// Builds two tables: a constant one-row table with the condition summary and grouping
        /// name, and a variable table copied from the grid as displayed.
        /// </summary>
        private LabInfoSystem.FunctionLayer.Print.PrintData PreparePrintData()
        {
            LabInfoSystem.FunctionLayer.Print.PrintData print_data = 
                new LabInfoSystem.FunctionLayer.Print.PrintData();
            print_data.PrintReportType = LabInfoSystem.FunctionLayer.Print.ReportType.Summary_Statement;

            LabInfoSystem.FunctionLayer.Print.StrTableData string_data;
            string_data = new LabInfoSystem.FunctionLayer.Print.StrTableData();
            string_data.PrintTableType = LabInfoSystem.FunctionLayer.Print.TableType.Constant;
            string_data.StrTable = new DataTable();
            DataColumn tmpCol = new DataColumn();
            tmpCol.DataType = System.Type.GetType("System.String");
            tmpCol.ColumnName = "StatisCondition";
            string_data.StrTable.Columns.Add(tmpCol);
            tmpCol = new DataColumn();
            tmpCol.DataType = System.Type.GetType("System.String");
            tmpCol.ColumnName = "StatOpt";
            string_data.StrTable.Columns.Add(tmpCol);

            DataRow tmpRow = string_data.StrTable.NewRow();
            // The summary comes from the last statistic run, not from the current combos, so
            // conditions changed since then appear only after another run.
            tmpRow[0] = builder.ToString();
            // statisticItemParam is created only in btnStatistic_Click. Before the first statistic
            // run the grouping name is left empty.
            tmpRow[1] = statisticItemParam == null ? string.Empty
                : reverseStatisticItems[statisticItemParam.Value.ToString()];
            string_data.StrTable.Rows.Add(tmpRow);
 
            print_data.StringData.Add(string_data);

            LabInfoSystem.FunctionLayer.Print.StrTableData table_data;
            table_data = new LabInfoSystem.FunctionLayer.Print.StrTableData();
            table_data.PrintTableType = LabInfoSystem.FunctionLayer.Print.TableType.Varialble;
            // The grid is converted as shown, including the relabelled total rows and the class
            // names.
            table_data.StrTable = JalleTec.Convert.DgvToTable(dataGridViewList);
            print_data.StringData.Add(table_data);
            return print_data;
        }

        /// <summary>
        /// Enter moves to the next control on each condition field. The grouping combo instead
        /// sends focus to the statistic button.
        /// </summary>
        private void InitKeyEnterEvent()
        {
            dateTimePickerStart.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            dateTimePickerEnd.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboInstrument.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboGender.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboDistrict.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboBoxDeliverOffice.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboPatientType.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboClass.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboInspectItem.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboBoxInspector.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboBoxDelieverer.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboBoxAuditor.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
            comboStatisticItem.KeyDown += comboStatisticItem_KeyDown;
        }

        /// <summary>
        /// Enter moves focus to the statistic button without clicking it, so a second Enter starts
        /// the run.
        /// </summary>
        private void comboStatisticItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnStatistic.Focus();
            }
        }

        /// <summary>
        /// Shows the same print data as btnPrint_Click in a preview instead of queueing it.
        /// </summary>
        private void btn_PrintView_Click(object sender, EventArgs e)
        {
            LabInfoSystem.FunctionLayer.Print.PrintData print_data = PreparePrintData();
            MainPrint.PreviewPrint(print_data);
        }

        private void btnClean_Click(object sender, EventArgs e)
        {
            ClearCondition();
        }

        /// <summary>
        /// Resets every condition to its Load state: today's date, the "all" entries, and empty
        /// editable combos. The editable combos need both SelectedIndex -1 and empty Text, because
        /// typed text survives an index reset. The grid and the last summary are left as they are.
        /// </summary>
        private void ClearCondition()
        {
            dateTimePickerStart.Value = DateTime.Now;
            dateTimePickerEnd.Value = DateTime.Now;
            comboInstrument.SelectedIndex = 0;
            comboClass.SelectedIndex = 0;
            comboInspectItem.SelectedIndex = 0;
            comboGender.SelectedIndex = -1;
            comboGender.Text = String.Empty;
            comboBoxDeliverOffice.SelectedIndex = -1;
            comboBoxDeliverOffice.Text = String.Empty;
            comboBoxInspector.SelectedIndex = -1;
            comboBoxInspector.Text = String.Empty;
            comboPatientType.SelectedIndex = -1;
            comboPatientType.Text = String.Empty;
            comboDistrict.SelectedIndex = -1;
            comboDistrict.Text = String.Empty;
            comboBoxDelieverer.SelectedIndex = -1;
            comboBoxDelieverer.Text = String.Empty;
            comboBoxAuditor.SelectedIndex = -1;
            comboBoxAuditor.Text = String.Empty;
            comboStatisticItem.SelectedIndex = 0;
            radioStatisticByInspectItem.Checked = true;
            dateTimePickerStart.Focus();
        }

        /// <summary>
        /// Replaces the designer texts with localized resource strings, including the window title
        /// and the placeholder column headers.
        /// </summary>
        public void InitMultiLanguage()
        {
            this.btn_PrintView.Text = ResourceManager.GetString("GeneralStatisticForm.btn_PrintView.Text");
            this.btnClean.Text = ResourceManager.GetString("GeneralStatisticForm.btnClean.Text");
            this.btnExit.Text = ResourceManager.GetString("GeneralStatisticForm.btnExit.Text");
            this.btnPrint.Text = ResourceManager.GetString("GeneralStatisticForm.btnPrint.Text");
            this.btnStatistic.Text = ResourceManager.GetString("GeneralStatisticForm.btnStatistic.Text");
            this.lblDate.Text = ResourceManager.GetString("GeneralStatisticForm.lblDate.Text");
            this.lblTo.Text = ResourceManager.GetString("GeneralStatisticForm.lblTo.Text");
            this.lblInstrument.Text = ResourceManager.GetString("GeneralStatisticForm.lblInstrument.Text");
            this.lblGender.Text = ResourceManager.GetString("GeneralStatisticForm.lblGender.Text");
            this.lblInspectItem.Text = ResourceManager.GetString("GeneralStatisticForm.lblInspectItem.Text");
            this.lblStatisticItem.Text = ResourceManager.GetString("GeneralStatisticForm.lblStatisticItem.Text");
            this.radioStatisticByInspectItem.Text = ResourceManager.GetString("GeneralStatisticForm.radioStatisticByInspectItem.Text");
            this.radioStatisticByTemplate.Text = ResourceManager.GetString("GeneralStatisticForm.radioStatisticByTemplate.Text");
            this.lblAuditor.Text = ResourceManager.GetString("GeneralStatisticForm.lblAuditor.Text");
            this.lblClass.Text = ResourceManager.GetString("GeneralStatisticForm.lblClass.Text");
            this.lblPatientType.Text = ResourceManager.GetString("GeneralStatisticForm.lblPatientType.Text");
            this.lblRequestOffice.Text = ResourceManager.GetString("GeneralStatisticForm.lblRequestOffice.Text");
            this.lblDelieverer.Text = ResourceManager.GetString("GeneralStatisticForm.lblDelieverer.Text");
            this.lblInspector.Text = ResourceManager.GetString("GeneralStatisticForm.lblInspector.Text");
            this.lblDistrict.Text = ResourceManager.GetString("GeneralStatisticForm.lblDistrict.Text");
            this.dataGridViewTextBoxColumn1.HeaderText = ResourceManager.GetString("GeneralStatisticForm.dataGridViewTextBoxColumn1.HeaderText");
            this.dataGridViewTextBoxColumn2.HeaderText = ResourceManager.GetString("GeneralStatisticForm.dataGridViewTextBoxColumn2.HeaderText");
            this.dataGridViewTextBoxColumn3.HeaderText = ResourceManager.GetString("GeneralStatisticForm.dataGridViewTextBoxColumn3.HeaderText");
            this.Column1.HeaderText = ResourceManager.GetString("GeneralStatisticForm.Column1.HeaderText");
            this.Column2.HeaderText = ResourceManager.GetString("GeneralStatisticForm.Column2.HeaderText");
            this.Column3.HeaderText = ResourceManager.GetString("GeneralStatisticForm.Column3.HeaderText");
            this.Text = ResourceManager.GetString("GeneralStatisticForm.Text"); 
        }
    }
}
