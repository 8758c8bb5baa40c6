/*
 * Lets a user search stored inspection reports by date range and optional filters, look at one
 * report's results, graphs and flags, and print, preview or export the matches. The constructor
 * and load handler wire up the controls, fill the filter lists from foundation data, and bind the
 * list grid once to an empty result-schema table, dtSource. A search builds a parameterized WHERE
 * clause, starts the report query manager asynchronously, and blocks in a modal wait dialog. The
 * completion callback merges the rows into dtSource and closes that dialog on the UI thread.
 * Selecting a single row reloads the detail grid, the six graph boxes and the flag texts from that
 * row's specimen ID and times. Printing and multi-report preview prepare their data on a
 * background thread behind a wait dialog, and export writes up to two CSV files on a worker
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using Quavito.Controls;
using Quavito.DAL;
using JalleTec;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer;
using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.FunctionLayer.SetManager;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.Unit;

namespace LabInfoSystem
{
	/// <summary>
	/// 报告查询界面
	/// </summary>
	public class ReportQueryForm : QuavitoForm
	{
        //busy waiting dialog
        private BusyWaitingDlg2 waitDlg = null;
        /// <summary>
        /// Shown while several reports are prepared for a list preview; btn_PrintView_Click makes a
        /// new one per preview and ClosePrepareDlg closes it on the UI thread.
        /// </summary>
        private BusyWaitingDlg2 listPrepareWaitDlg = null;
        /// <summary>
        /// Shown while selected reports are queued for printing; btnPrint_Click makes a new one per
        /// print, and CloseReportPrintPrepareDlg closes whichever instance this field holds when
        /// preparation ends.
        /// </summary>
        private BusyWaitingDlg2 reportPrepareWaitDlg = null;

        //导出时的等待对话框
        private BusyWaitingDlg exportDlg;

        //查询结果
        private DataTable reportQuery = null;

        //查询绑定源
        private DataTable dtSource = null;

        // 报告查询后台Manager
        private IDataManager reportQueryManager = null;

        // 准备打印列表代理
        private IPreparePrintData Iprepare = null;

        //detailed inspect data presentation
        //查询的结果（入库前的）
        private DataTable testResult = null;
        /// <summary>
        /// Created in the load handler together with its QueryCompleted handler, which binds
        /// testResult to the detail grid when a query on this manager completes.
        /// </summary>
        private IDataManager testResultManager = null;

        //权限控制接口
        private IAccessControl iAccess = null;

        //大项目类别
        private Dictionary<string, string> itemClass = new Dictionary<string, string>();

        //histogram picturebox
        private PictureBox rbcHistBox = new PictureBox(); //RBC直方图
        /// <summary>
        /// These six boxes are built in code, not by the designer. InitPicPanel places them in the
        /// graph panel, DisplaySampleInfo fills their images, and PicVisable shows only the ones
        /// that got an image.
        /// </summary>
        private PictureBox pltHistBox = new PictureBox(); //PLT直方图
        private PictureBox wbcHistBox = new PictureBox(); //WBC直方图
        private PictureBox eosHistBox = new PictureBox(); //EOS直方图
        private PictureBox diffBox = new PictureBox();    //WBC散点图
        private PictureBox basoBox = new PictureBox();    //BaSo散点图

        //为了小散点图点击显示原始大图的临时接口对象
        private IInputMangerEx IInput = new InputManagerEx();

        //打印预览时使用的接口类（为了供用户选择文件夹进行预览访问时使用）
        private IPreparePrintData Iprint = new PreparePrintData();

        /// <summary>
        /// 参考区间组ID查询全局类对象
        /// </summary>
        private RefGroupSetForDataAccess refDataAccess = new RefGroupSetForDataAccess();

        /// <summary>
        /// 存放参考区间组ID
        /// </summary>
        private int speciesGroupID;
        /// <summary>
        /// Parameterless callback type that BusyToIdle, CloseReportPrintPrepareDlg and
        /// ClosePrepareDlg each use to call themselves again on the UI thread.
        /// </summary>
        private delegate void BusyToIdleCallBack();

        //报告打印准备完成事件(线程调用界面元素要使用)
        private EventHandler<ReportPrintPrepareCompletedEventArgs> reportPrintPrepareCompleted;

		/// <summary>
		/// Designer setup comes first because every later step touches controls that
		/// InitializeComponent creates.
		/// </summary>
		public ReportQueryForm()
		{
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Replaces the designer's fixed texts with resource strings, so labels, buttons,
            // column headers and the form title follow the current language.
            InitMultiLanguage();

            // With no configured date format, both pickers keep the designer's Short format;
            // otherwise both show the same custom pattern, so start and end read alike.
            if (!string.IsNullOrEmpty(ThreadCulture.DateFormat))
            {
                dateTimePickerStart.Format = DateTimePickerFormat.Custom;
                dateTimePickerStart.CustomFormat = ThreadCulture.DateFormat;
                dateTimePickerEnd.Format = DateTimePickerFormat.Custom;
                dateTimePickerEnd.CustomFormat = ThreadCulture.DateFormat;
            }

            // The graph boxes must be in the panel before any sample is shown; the second call
            // makes Enter move focus like Tab in the filter fields.
            InitPicPanel();
            InitKeyEnterEvents();

            // 绑定数据时防止闪屏，如果部分数据丢失，则将闪屏屏蔽
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.dataGridViewList, true, null);
            // DoubleBuffered is a non-public property of DataGridView, so it is turned on through
            // reflection for both the list grid and the detail grid to reduce flicker while rows
            // are bound.
            typeof(DataGridView).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.dgvInspectResult, true, null);

            // All six boxes share one context menu; saveAsMenuItem_Click reads the menu's
            // SourceControl to find out which box was right-clicked.
            this.rbcHistBox.ContextMenuStrip = this.savePicMenu;
            this.wbcHistBox.ContextMenuStrip = this.savePicMenu;
            this.pltHistBox.ContextMenuStrip = this.savePicMenu;
            this.eosHistBox.ContextMenuStrip = this.savePicMenu;
            this.diffBox.ContextMenuStrip = this.savePicMenu;
            this.basoBox.ContextMenuStrip = this.savePicMenu;

            // The hand cursor marks the two scatter boxes as clickable for their enlarged view.
            this.diffBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.basoBox.Cursor = System.Windows.Forms.Cursors.Hand;

            // Histogram boxes open OriginalHistogram and scatter boxes open OrignalScatter, each
            // given the image of the box that was clicked.
            this.wbcHistBox.MouseClick += new MouseEventHandler(HistgramBox_MouseClick);
            this.rbcHistBox.MouseClick += new MouseEventHandler(HistgramBox_MouseClick);
            this.pltHistBox.MouseClick += new MouseEventHandler(HistgramBox_MouseClick);
            this.eosHistBox.MouseClick += new MouseEventHandler(HistgramBox_MouseClick);
            
            this.diffBox.MouseClick += new MouseEventHandler(ScatterBox_MouseClick);
            this.basoBox.MouseClick += new MouseEventHandler(ScatterBox_MouseClick);

            // 加载仪器型号
            comboInstrument.DropDown += (sender, e) => UpdateInstrument();

            // 设置访问权限
            this.iAccess = new FormAccessControl();
            // Only the administrator and data-management groups are granted ShowWindow here;
            // ShowWindow checks the caller's group against these grants before showing the form.
            this.iAccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow, UserGroup.AdministratorGroup, true);
            this.iAccess.Adjust<FormAccessControl.Operation>(FormAccessControl.Operation.ShowWindow, UserGroup.DataManageGroup, true);
		}

        /// <summary>
        /// 显示图片都大图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ScatterBox_MouseClick(object sender, MouseEventArgs e)
        {
            // The image currently in the clicked box goes to a modal viewer; ShowDialog blocks
            // this handler until the viewer closes.
            OrignalScatter orgscatter = new OrignalScatter(((PictureBox)sender).Image);
            orgscatter.ShowDialog();
        }

        /// <summary>
        /// 显示图片都大图
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void HistgramBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Works like the scatter handler, but opens the histogram viewer.
            OriginalHistogram org = new OriginalHistogram(((PictureBox)sender).Image);
            org.ShowDialog();
        }

        /// <summary>
        /// 界面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportQueryForm_Load(object sender, EventArgs e)
        {
            //组成大项目类别选项
            this.comboItemClass.Items.Insert(0, ResourceManager.GetString("Global.All"));
            // All is inserted at index 0 and selected before the class texts are appended, so the
            // list opens on All.
            this.comboItemClass.SelectedIndex = 0;
            // The text and value resources are newline-separated lists paired by index: the i-th
            // text maps to the i-th value in itemClass.
            string[] classItemArray = ResourceManager.GetString("Global.Class.Text").Split('\n');
            string[] classValueArray = ResourceManager.GetString("Global.Class.Value").Split('\n');
            this.comboItemClass.Items.AddRange(classItemArray);
            for (int i = 0; i < classItemArray.Length; i++)
            {
                // A text that repeats in the resource list keeps the value of its first
                // occurrence; later duplicates are skipped, so Add does not throw.
                if (!itemClass.ContainsKey(classItemArray[i]))
                {
                    itemClass.Add(classItemArray[i], classValueArray[i]);
                }
            }

            // 加载仪器型号
            this.UpdateInstrument();

            //性别信息加载
            FoundationDataManager gender = new FoundationDataManager(FoundationDataEnum.GenderInformation);
            DataTable genderInfo = new DataTable();

            // Each foundation lookup catches only database errors and shows them. The fill loop
            // then runs over whatever rows arrived, so a failed lookup leaves that one list empty
            // while the others still load.
            try
            {
                gender.GetData(genderInfo);
            }
            catch (DbException sqlExp)
            {
                System.Windows.Forms.MessageBox.Show(sqlExp.Message, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            for (int i = 0; i < genderInfo.Rows.Count; ++i)
            {
                // Gender names go in as plain items. btnQuery_Click filters on the combo's Text,
                // so a name typed in is used the same way as one picked from the list.
                this.comboGender.Items.Add(genderInfo.Rows[i]["GenderName"]);
            }

            //动物类型加载
            FoundationDataManager speciesManager = new FoundationDataManager(FoundationDataEnum.SpeciesInformation);
            DataTable speciesInfo = new DataTable();

            try
            {
                speciesManager.GetData(speciesInfo);
            }
            catch (DbException sqlExp)
            {
                System.Windows.Forms.MessageBox.Show(sqlExp.Message, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            DataView viewSpecies = speciesInfo.DefaultView;
            // Sorting the default view by name orders the species list alphabetically without
            // reordering the underlying table.
            viewSpecies.Sort = "SpeciesName ASC";
            this.comboSpecies.DataSource = viewSpecies;
            this.comboSpecies.DisplayMember = "SpeciesName";
            // ValueMember is the species code, but btnQuery_Click filters by the combo's Text,
            // which is the displayed species name.
            this.comboSpecies.ValueMember = "SpeciesCode";
            // Binding selects the first species by default; clearing the selection leaves Text
            // empty, so no species filter applies until the user picks one.
            this.comboSpecies.SelectedIndex = -1;

            //科室名称信息加载
            FoundationDataManager officeManager = new FoundationDataManager(FoundationDataEnum.DeliverOfficeInformation);
            DataTable officeInfo = new DataTable();
            try
            {
                officeManager.GetData(officeInfo);
            }
            catch (DbException sqlExp)
            {
                System.Windows.Forms.MessageBox.Show(sqlExp.Message, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            for (int i = 0; i < officeInfo.Rows.Count; ++i)
            {
                // Office names are added as plain items and matched by Text in the query, like the
                // gender list.
                this.comboBoxDeliverOffice.Items.Add(officeInfo.Rows[i]["OfficeName"]);
            }

            //送检人信息加载
            FoundationDataManager doctorManager = new FoundationDataManager(FoundationDataEnum.DelieverDoctorInformation);
            DataTable docInfo = new DataTable();
            try
            {
                doctorManager.GetData(docInfo);
            }
            catch (DbException sqlExp)
            {
                System.Windows.Forms.MessageBox.Show(sqlExp.Message, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            // The list is cleared before filling and left with no selection, so no deliverer
            // filter applies at start.
            this.comboBoxDelieverer.Items.Clear();
            for (int i = 0; i < docInfo.Rows.Count; ++i)
            {
                this.comboBoxDelieverer.Items.Add(docInfo.Rows[i]["DoctorName"]);
            }
            this.comboBoxDelieverer.SelectedIndex = -1;

            //检验者，审核者信息加载
            comboBoxInspector.Items.Clear();
            // Both user lists are rebuilt from the users table on each load.
            comboBoxAuditor.Items.Clear();

            // Any exception while reading users is swallowed, leaving the inspector and auditor
            // lists empty or partly filled, with no message.
            try
            {
                LabInfoSystem.FunctionLayer.LogManager.ISqlOperation sqlOperation = new LabInfoSystem.FunctionLayer.LogManager.CSqlOperation("tblUsers");
                string[] colunms = {"UserID", "UserName", "UserGroup"};
                // Asks only for the ID, name and group columns, passing an empty condition string.
                DataTable dtUser = sqlOperation.Query(colunms, "");
                if (dtUser != null)
                {
                    foreach (DataRow dr in dtUser.Rows)
                    {
                        // UserGroup is tested bit by bit. A user whose group has the auditing or
                        // administrator bit is listed as an auditor, and one with the input or
                        // administrator bit as an inspector, so an administrator appears in both
                        // lists.
                        UserGroup iUserGroup = (UserGroup)dr["UserGroup"];
                        
                        if(((iUserGroup & UserGroup.AuditingGroup) == UserGroup.AuditingGroup) ||((iUserGroup & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup))
                        {
                             this.comboBoxAuditor.Items.Add(dr["UserName"]);
                        }
                        if(((iUserGroup & UserGroup.InputGroup) == UserGroup.InputGroup)||((iUserGroup & UserGroup.AdministratorGroup) == UserGroup.AdministratorGroup))
                        {
                             this.comboBoxInspector.Items.Add(dr["UserName"]);
                        }
                    }
                }
                
            }
            catch (Exception)
            {
            }
           

            //主界面
            this.reportQueryManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.QueryResult);
            
            //详细信息界面
            this.testResult = new DataTable();
            // The detail manager and its completion handler are set up once here, not for each
            // selection.
            this.testResultManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SeekTestData);
            this.testResultManager.QueryCompleted += testResultManager_QueryCompleted;
            // CellEnter goes to the same handler as CellClick, so moving the current row with the
            // keyboard also refreshes the details.
            dataGridViewList.CellClick += dataGridViewList_CellClick;
            dataGridViewList.CellEnter += dataGridViewList_CellClick;

            try
            {
                // "1<>1" is never true, so this returns an empty table that carries only the
                // result schema; the grid binds to it once and later queries merge rows into this
                // same table.
                dtSource = this.reportQueryManager.SynQuery("1<>1");
            }
            catch (DbException sqlExp)
            {
                MessageBox.Show(sqlExp.Message, MDIParent.HintStr,
                          MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // The grid stays bound to this one DataTable for the form's life; later results are
            // merged into it rather than replacing the DataSource.
            this.dataGridViewList.DataSource = dtSource;

            //导入列头数据
            LabInfoSystem.FunctionLayer.DictionaryManager.ExportAndImport.InitColumnsName("ReportQueryForm.dataGridViewList.ColumnHeaders", this.dataGridViewList);

            // The hidden columns below exist only if the schema query returned columns; with a
            // failed query the grid has no named columns and indexing them would throw.
            if (this.dataGridViewList.ColumnCount > 4)
            {
                // These columns are hidden, not removed: the detail and print code still reads
                // ReceiveTime, DisplayTemplate, ClassCode, InstrumentModel and RefGroupID from the
                // row cells.
                this.dataGridViewList.Columns["ID"].Visible = false;
                this.dataGridViewList.Columns["ReceiveTime"].Visible = false;
                this.dataGridViewList.Columns["DisplayTemplate"].Visible = false;
                this.dataGridViewList.Columns["ClassCode"].Visible = false;
                this.dataGridViewList.Columns["IsCharged"].Visible = false;
                this.dataGridViewList.Columns["IsSended"].Visible = false;
                this.dataGridViewList.Columns["PatientType"].Visible = false;
                this.dataGridViewList.Columns["BedNo"].Visible = false;
                this.dataGridViewList.Columns["InstrumentModel"].Visible = false;
                this.dataGridViewList.Columns["RefGroupID"].Visible = false;
            }
        }

        /// <summary>
        /// 更新仪器型号下拉框
        /// </summary>
        private void UpdateInstrument()
        {
            // Runs on load and again each time the instrument list drops down, so the list is
            // rebuilt from the database and the selection goes back to All at every opening.
            comboInstrument.Items.Clear();
            comboInstrument.Items.Insert(0, ResourceManager.GetString("Global.All"));
            comboInstrument.SelectedIndex = 0;
            IDataManager dm = DataManagerFactroy.CreateDataManager(ComplexDataEnum.InstrumentTypeName);
            DataTable dt = null;
            try
            {
                dt = dm.SynQuery(null);
            }
            catch (DbException sqlExp)
            {
                MessageBox.Show(sqlExp.Message, MDIParent.HintStr
                      , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // On a database error the list keeps only All, which means no instrument filter.
                return;
            }

            for (int i = 0; i < dt.Rows.Count; ++i)
            {
                // The name chosen here is what btnQuery_Click sends as @Instrument.
                comboInstrument.Items.Add(dt.Rows[i]["Instrument"]);
            }

        }

        /// <summary>
        /// Shows the form non-modally only when the group passes the access check. Otherwise it
        /// sets DialogResult to Cancel and tells the user the rights are insufficient; that
        /// DialogResult also makes the query and print completion handlers skip their binding and
        /// closing.
        /// </summary>
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            if (this.iAccess.Verify<FormAccessControl.Operation>(opt, groupId))
            {
                this.Show();
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr
                   , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 列表选中时，显示信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A header click gives RowIndex -1 and is ignored.
            if (e.RowIndex < 0 || e.RowIndex > dataGridViewList.RowCount)
            {
                return;
            }
            // The list allows single selection only; anything else has no sample to show.
            if (this.dataGridViewList.SelectedRows.Count != 1)
            {
                return;
            }
            // Columns are resized to fit the rows now on screen before the details of the newly
            // selected row are loaded.
            dataGridViewList.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);

            ////清空结果
            this.dgvInspectResult.Rows.Clear();

            //显示Sample信息
            DisplaySampleInfo();
        }

        /// <summary>
        /// Completion handler for the detail manager: it clears the wait cursor first, shows any
        /// query error, and otherwise binds testResult to the detail grid.
        /// </summary>
        void testResultManager_QueryCompleted(object sender, QueryCompletedEventArgs e)
        {
            this.UseWaitCursor = false;
            if (e.QueryException != null)
            {
                MessageBox.Show(e.QueryException.Message, MDIParent.HintStr
                   , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Results are only bound while the form has no DialogResult, i.e. has not been closed
            // or cancelled meanwhile.
            if (DialogResult == DialogResult.None)
            {
                // The designer's columns are removed so the grid builds its columns from
                // testResult when bound; their headers are then renamed from the dictionary.
                this.dgvInspectResult.Columns.Clear();

                this.dgvInspectResult.DataSource = testResult;

                // 导入列头数据
                LabInfoSystem.FunctionLayer.DictionaryManager.ExportAndImport.InitColumnsName("ReportQueryForm.dgvInspectResult.ColumnHeaders", this.dgvInspectResult);

                // The result grid must have at least 14 columns for the fixed indices 0 to 13
                // below; each index maps to the column named in its trailing comment.
                if (this.dgvInspectResult.ColumnCount > 13)
                {
                    this.dgvInspectResult.Columns[0].Visible = false; //"ReferenceU":
                    this.dgvInspectResult.Columns[1].Visible = false; //"ReferenceL":
                    this.dgvInspectResult.Columns[2].Visible = false; //"OriginFlag":
                    this.dgvInspectResult.Columns[3].Visible = false; //"AlarmFlag":
                    this.dgvInspectResult.Columns[6].Visible = false; //"StrUnit":
                    this.dgvInspectResult.Columns[12].Visible = false; //"LowAlarmLimit":
                    this.dgvInspectResult.Columns[13].Visible = false; //"HighAlarmLimit":
                }
            }
        }

        /// <summary>
        /// 查询QueryCompleted的回调函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reportQueryManager_QueryCompleted(object sender, QueryCompletedEventArgs e)
        {
            //如果查询产生了异常就弹出一个对话框
            if (e.QueryException != null)
            {
                // On error BusyToIdle runs first, closing the wait dialog and detaching this
                // handler, and only then is the message shown.
                this.BusyToIdle();
                MessageBox.Show(e.QueryException.Message, MDIParent.HintStr
                   , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A DialogResult already set means the form is closing, so the result is neither shown
            // nor is the dialog closed from here.
            if (DialogResult == DialogResult.None)
            {
                // Rows are merged before BusyToIdle closes the dialog, so when ShowDialog in
                // btnQuery_Click returns, the grid already holds the results.
                this.SetDataSource(this.reportQuery);
                BusyToIdle();
            }
        }

        /// <summary>
        /// 关闭查询Busy界面
        /// </summary>
        private void BusyToIdle()
        {
            // May be called from the query worker thread; the check is made on the form, whose
            // handle exists even before the wait dialog's, and the call is re-posted there.
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the worker thread waits until the dialog has been
                // closed on the UI thread.
                BusyToIdleCallBack stic = new BusyToIdleCallBack(BusyToIdle);
                this.Invoke(stic);
            }
            else
            {
                this.UseWaitCursor = false;
                // Detaching here pairs with the attach in btnQuery_Click, so one query never
                // raises this handler twice on the next search.
                this.reportQueryManager.QueryCompleted -= reportQueryManager_QueryCompleted;
                // The dialog may already be closed, because SetDataSource closes it itself for an
                // empty result or a merge error.
                if (waitDlg.Visible)
                {
                    waitDlg.OK_Close();
                }
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Nine is only a starting capacity. With every filter filled, the list holds thirteen
            // parameters: the two dates and eleven optional ones.
            List<DbParameter> paramList = new List<DbParameter>(9);
            StringBuilder strBld = new StringBuilder();

            // 起始时间
            DbParameter startTime = DataAccess.CreateParameter();
            // Both bounds are typed as DateTime, so they are passed as date values rather than
            // text.
            startTime.DbType = DbType.DateTime;
            startTime.ParameterName = "@StartTime";
            // Only the date part is used, so a start picker holding 14:30 still matches reports
            // from midnight of that day.
            startTime.Value = this.dateTimePickerStart.Value.Date;
            paramList.Add(startTime);

            // 终止时间
            DbParameter endTime = DataAccess.CreateParameter();
            endTime.DbType = DbType.DateTime;
            endTime.ParameterName = "@EndTime";
            // The end bound is the last instant of the chosen end day: midnight of the next day
            // minus 100000 ticks (10 ms). For an end date of 5 March the range closes at 5 March
            // 23:59:59.990, so "between" takes in the whole day without reaching 6 March.
            endTime.Value = this.dateTimePickerEnd.Value.Date.AddDays(1).AddTicks(-100000);
            paramList.Add(endTime);

            // The WHERE text holds only parameter names; every user-typed value goes into
            // paramList, and each later filter appends its own " and ..." clause after this one.
            strBld.Append(" (r.InspectTime) between @StartTime and @EndTime");

            // 仪器型号
            if (comboInstrument.SelectedIndex != 0)
            {
                // Index 0 is the All entry, so an instrument clause is added only when a specific
                // instrument is chosen.
                DbParameter instrument = DataAccess.CreateParameter();
                instrument.DbType = DbType.String;
                instrument.ParameterName = "@Instrument";
                instrument.Value = comboInstrument.SelectedItem.ToString();
                paramList.Add(instrument);
                strBld.Append(" and p.Instrument=@Instrument");
            }

            // 标本ID
            if (this.txtSpecimenID.TextLength != 0)
            {
                // TextLength counts the untrimmed text, so an entry of only spaces still adds the
                // clause, with an empty value after Trim.
                DbParameter specimenID = DataAccess.CreateParameter();
                specimenID.DbType = DbType.String;
                specimenID.ParameterName = "@SpecimenID";
                specimenID.Value = this.txtSpecimenID.Text.Trim();
                paramList.Add(specimenID);
                strBld.Append(" and r.SpecimenID=@SpecimenID");
            }

            // 病人ID
            if (this.txtPatientID.TextLength != 0)
            {
                // Matched exactly after trimming, like the specimen ID.
                DbParameter patientID = DataAccess.CreateParameter();
                patientID.DbType = DbType.String;
                patientID.ParameterName = "@PatientID";
                patientID.Value = this.txtPatientID.Text.Trim();
                paramList.Add(patientID);
                strBld.Append(" and s.PatientID=@PatientID");
            }

            //主人名
            if (!string.IsNullOrEmpty(this.txtOwnerName.Text.Trim()))
            {
                // Unlike the ID fields, this check trims first, so an owner name of only spaces
                // adds no clause.
                DbParameter ownerName = DataAccess.CreateParameter();
                ownerName.DbType = DbType.String;
                ownerName.ParameterName = "@OwnerName";
                // Owner name is matched as a substring: typing "Li" becomes "%Li%" and finds any
                // owner whose name contains it.
                ownerName.Value = "%" + this.txtOwnerName.Text.Trim() + "%";
                paramList.Add(ownerName);
                strBld.Append(" and s.OwnerName like @OwnerName ");
            }

            // 病人姓名
            if (this.txtPatientName.TextLength != 0)
            {
                // This check uses TextLength, so input of only spaces still adds a clause whose
                // pattern is %%, and a like comparison with that pattern matches any non-null
                // name.
                DbParameter patientName = DataAccess.CreateParameter();
                patientName.DbType = DbType.String;
                patientName.ParameterName = "@PatientName";
                // Patient name is matched as a substring the same way as owner name.
                patientName.Value = "%" + this.txtPatientName.Text.Trim() + "%";
                paramList.Add(patientName);
                strBld.Append(" and s.PatientName like @PatientName ");
            }

            // 病人性别
            if (this.comboGender.Text.Trim().Length != 0)
            {
                // Gender, office, deliverer, inspector and auditor all filter on the combos' Text,
                // so typed values work exactly like listed ones.
                DbParameter gender = DataAccess.CreateParameter();
                gender.DbType = DbType.String;
                gender.ParameterName = "@Gender";
                gender.Value = this.comboGender.Text.Trim();
                paramList.Add(gender);
                strBld.Append(" and s.PatientGender=@Gender");
            }

            //病人动物类型
            if (!string.IsNullOrEmpty(this.comboSpecies.Text.Trim()))
            {
                // Filters by the species name shown in the combo, not by its bound SpeciesCode
                // value.
                DbParameter species = DataAccess.CreateParameter();
                species.DbType = DbType.String;
                species.ParameterName = "@Species";
                species.Value = this.comboSpecies.Text.Trim();
                paramList.Add(species);
                strBld.Append(" and s.Species=@Species");
            }

            // 科室名称
            if (this.comboBoxDeliverOffice.Text.Trim().Length != 0)
            {
                DbParameter office = DataAccess.CreateParameter();
                office.DbType = DbType.String;
                office.ParameterName = "@Office";
                office.Value = this.comboBoxDeliverOffice.Text.Trim();
                paramList.Add(office);
                strBld.Append(" and s.DeliverOffice=@Office");
            }

            // 送检人
            if (this.comboBoxDelieverer.Text.Trim().Length != 0)
            {
                // The parameter name keeps the Delieverer spelling; it only has to match the
                // clause appended with it.
                DbParameter deliverer = DataAccess.CreateParameter();
                deliverer.DbType = DbType.String;
                deliverer.ParameterName = "@Delieverer";
                deliverer.Value = this.comboBoxDelieverer.Text.Trim();
                paramList.Add(deliverer);
                strBld.Append(" and s.SpecimenDeliverer=@Delieverer");
            }

            // 检验者
            if (this.comboBoxInspector.Text.Trim().Length != 0)
            {
                DbParameter inspector = DataAccess.CreateParameter();
                inspector.DbType = DbType.String;
                inspector.ParameterName = "@Inspector";
                inspector.Value = this.comboBoxInspector.Text.Trim();
                paramList.Add(inspector);
                strBld.Append(" and s.Inspector=@Inspector");
            }

            // 审核者
            if (this.comboBoxAuditor.Text.Trim().Length != 0)
            {
                // Compared exactly. The auditor list offers users with the auditing or
                // administrator bit, but any typed name is accepted.
                DbParameter auditor = DataAccess.CreateParameter();
                auditor.DbType = DbType.String;
                auditor.ParameterName = "@Auditor";
                auditor.Value = this.comboBoxAuditor.Text.Trim();
                paramList.Add(auditor);
                strBld.Append(" and r.Auditor=@Auditor");
            }

            //清除查询数据
            dtSource.Clear();
            // The old list rows, detail rows, images and flag texts are cleared before the new
            // query starts, so nothing from the previous selection stays on screen during the
            // wait.
            this.dgvInspectResult.Rows.Clear();
            ClearPicBox();

            this.txtWbcFlag.Text = string.Empty;
            this.txtRbcFlag.Text = string.Empty;
            this.txtPltFlag.Text = string.Empty;

            // With all images cleared, this hides every graph box.
            this.PicVisable();

            // The collected parameters are copied into the array form that the manager's Query
            // call takes.
            DbParameter[] paramArray = new DbParameter[paramList.Count];
            for (int i = 0; i < paramArray.Length; ++i)
            {
                paramArray[i] = paramList[i];
            }

            // The handler is attached per query and detached in BusyToIdle or on cancel; attaching
            // it without one of those detaches would stack duplicate handlers.
            this.reportQueryManager.QueryCompleted += reportQueryManager_QueryCompleted;
            // A new dialog per query; BusyToIdle and SetDataSource close it through this field.
            this.waitDlg = new BusyWaitingDlg2();

            // 注：先清除DataGridView上的数据，再进行数据库查询
            dtSource.Clear();
            // A fresh table per query receives the rows by ref; reportQueryManager_QueryCompleted
            // later passes this same field to SetDataSource.
            this.reportQuery = new DataTable();
            // The query runs asynchronously; completion arrives through
            // reportQueryManager_QueryCompleted, which fills the grid and closes waitDlg.
            this.reportQueryManager.Query(ref this.reportQuery, strBld.ToString(), paramArray);

            // ShowDialog blocks until BusyToIdle closes the dialog or the user cancels; on cancel
            // the handler is removed so late results are not shown.
            if (DialogResult.Cancel == this.waitDlg.ShowDialog())
            {
                // Because the handler is detached on cancel, a result that arrives later is
                // dropped and the emptied list stays empty.
                this.reportQueryManager.QueryCompleted -= reportQueryManager_QueryCompleted;
                dtSource.Clear();
            }
        }

        /// <summary>
        /// Delegate that SetDataSource uses to call itself through Invoke.
        /// </summary>
        private delegate void SetDataSourceCallBack(DataTable dt);
        /// <summary>
        /// Called from the query-completed callback, which may run off the UI thread, so it
        /// re-enters itself on the UI thread through Invoke before touching the grid.
        /// </summary>
        private void SetDataSource(DataTable dt)
        {
            // Invoke waits for the UI thread to finish the merge, so BusyToIdle, which the
            // completion handler calls right after, runs only once the grid is filled.
            if (this.InvokeRequired)
            {
                SetDataSourceCallBack sdc = new SetDataSourceCallBack(SetDataSource);
                this.Invoke(sdc, new object[] { dt });
            }
            else
            {
                // An empty result closes the wait dialog here and tells the user nothing matched;
                // a non-empty one leaves closing to BusyToIdle.
                if (dt.Rows.Count > 0)
                {
                    // Any exception from the clear or the merge closes the wait dialog and is
                    // shown as an error message.
                    try
                    {
                        // Cancel is disabled once results start loading, so the user cannot
                        // abandon the dialog halfway through the merge.
                        waitDlg.btnCancel.Enabled = false;
                        //不用set 属性的方式转换DataTable，原因时，当前DataTable的Key属性与当前窗体控件有绑定关系。
                        //清空dtSource
                        dtSource.Clear();
                        // Rows are merged into the existing bound table instead of reassigning
                        // DataSource, so the grid keeps its column setup;
                        // MissingSchemaAction.Ignore drops any columns the bound schema lacks.
                        this.dtSource.Merge(dt, false, MissingSchemaAction.Ignore);

                        //查询成功后，选择的列表行变为未选择状态
                        foreach (DataGridViewRow dgvr in this.dataGridViewList.SelectedRows)
                        {
                            // Deselecting here means no row selection from before the query is
                            // carried over to the new rows until the user picks one.
                            dgvr.Selected = false;
                        }
                    }
                    catch (Exception expt)
                    {
                        // Closed here, so BusyToIdle later finds the dialog hidden and only
                        // detaches the handler.
                        waitDlg.OK_Close();
                        System.Windows.Forms.MessageBox.Show(expt.Message, MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    // No matching rows: the wait dialog is closed here and the no-result notice is
                    // shown; the list stays empty from the clear in btnQuery_Click.
                    waitDlg.OK_Close();
                    System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("ReportQueryForm.NoMatchedResult")
                        , MDIParent.HintStr
                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// 打印功能
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">EventEvArg</param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            //防止空指针异常
            if (this.dataGridViewList.Rows.Count <= 0)
            {
                //严重错误，通过无法打印，程序出问题了!
                String message = ResourceManager.GetString("InspectForm.Print.ResultDgvIsNull.Message");
                // An empty list means there is nothing to print.
                MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            //防止没有选择要打印的项目
            if (this.dataGridViewList.SelectedRows.Count <= 0)
            {
                //严重错误，没有选择打印的项目，通过无法打印，程序出问题了!
                String message = ResourceManager.GetString("InspectForm.Print.ListSelectedIsNull.Message");
                MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            //判断选择的条数
            if (this.dataGridViewList.SelectedRows.Count > 500)
            {
                // At most 500 rows can be printed at once; a larger selection is rejected and
                // cleared, so the user has to select again.
                String message = ResourceManager.GetString("InspectForm.Print.OverSelected.Message");
                MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.dataGridViewList.ClearSelection();
                return;
            }

            // inspectHasValue counts selected rows with an InspectTime, inspectHasNotValue counts
            // those without one, and printInspectAuditedHasValue counts rows with an InspectTime
            // that are audited. Example: three rows, one without InspectTime and one of the other
            // two audited, give 2, 1 and 1.
            int inspectHasValue = 0;
            int inspectHasNotValue = 0;
            int printInspectAuditedHasValue = 0;

            // First pass counts selected rows: those with no InspectTime cannot be printed, and
            // among the rest those already audited are counted.
            foreach (DataGridViewRow dgvRow in dataGridViewList.SelectedRows)
            {
                if (dgvRow.Cells["InspectTime"].Value == System.DBNull.Value)
                {
                    inspectHasNotValue++;
                    continue;
                }

                inspectHasValue++;
                if ((Boolean)dgvRow.Cells["IsAudited"].Value)
                {
                    printInspectAuditedHasValue++;
                }
            }

            // One notice covers all rows without an InspectTime; PrintSelectedReport skips those
            // rows later.
            if (inspectHasNotValue > 0)
            {
                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString
                    ("ReportQueryForm.NotAuditedWillNotPrint.Message"), MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            //打印审核者非空的报告
            if (inspectHasValue <= 0)
            {
                // With no row that has an InspectTime, nothing can be printed.
                return;
            }
            // This second pass only decides whether to warn about unaudited rows; it changes no
            // counters.
            foreach (DataGridViewRow dgvRow in dataGridViewList.SelectedRows)
            {
                bool isAudit = (Boolean)dgvRow.Cells["IsAudited"].Value;
                // When audited reports are required, one notice is shown at the first unaudited
                // row, but only if the no-inspect-time notice was not already shown.
                if (App.config.sysSetCfg.ReportMustBeCheck == true && isAudit == false && inspectHasNotValue <= 0)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceManager.GetString
                           ("ReportQueryForm.NotAuditedWillNotPrint.Message"), MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    break;
                }
            }

            // If audited reports are required and none of the selection is audited, nothing is
            // queued.
            if (App.config.sysSetCfg.ReportMustBeCheck == true && printInspectAuditedHasValue <= 0)
            {
                // With auditing required and no audited row selected, returning here avoids
                // starting a background job that would queue nothing.
                return;
            }

            // Attached before the background job starts so its completion cannot be missed;
            // detached in CloseReportPrintPrepareDlg or on cancel.
            this.reportPrintPrepareCompleted += ReportPrint_PrepareCompleted;

            // A fresh wait dialog per print, with its own notice text; the completion handler
            // closes the instance held in this field.
            this.reportPrepareWaitDlg = new BusyWaitingDlg2();
            this.reportPrepareWaitDlg.lblWaitingNotice.Text = ResourceManager.GetString("ReportPrintBusyDialog.lblWaitingNotice.Text");
            // PrintSelectedReport runs on a thread-pool thread; ShowDialog below blocks until the
            // completion handler closes the dialog.
            AsynPrintSelectedReport();
            // Cancel only detaches the completion handler; the background PrintSelectedReport
            // keeps running and still queues the reports it reaches.
            if (DialogResult.Cancel == this.reportPrepareWaitDlg.ShowDialog())
            {
                this.reportPrintPrepareCompleted -= ReportPrint_PrepareCompleted;
            }

        }

        /// <summary>
        /// 打印审核报告
        /// </summary>
        private void PrintSelectedReport()
        {
            // One preparer is created per run and used for every selected row.
            IPreparePrintData reportPrint = new PreparePrintData();
            PrintData printDataItem = null;

            string sampleID;
            DateTime inspectTime;

            // 通过SampleID和InspectTime重新确认取出指定的报告信息
            bool printExceptionResult;
            // These flags are declared outside the loop and reassigned for every row.
            bool printNotPrintEditFlag;
            bool printNotPrintReagentInvalidFlag;
            bool isAudit;
            // Runs off the UI thread and reads the selected grid rows directly.
            foreach (DataGridViewRow dgvRow in this.dataGridViewList.SelectedRows)
            {
                //以下条件满足的时候保存
                // 报告已经审核了
                // 没有录入者和审核者的报告
                try
                {
                    // Rows whose InspectTime is not a DateTime (DBNull) are skipped.
                    inspectTime = (DateTime)dgvRow.Cells["InspectTime"].Value;
                }
                catch
                {
                    continue;
                }

                // SpecimenID and InspectTime together identify the report that InitPrintData loads
                // again.
                sampleID = dgvRow.Cells["SpecimenID"].Value.ToString();

                // 异常结果也需要打印
                printExceptionResult = !(App.config.sysSetCfg.PrintNotPrintException);

                // 已手动修改的报告不打印
                printNotPrintEditFlag = !(App.config.sysSetCfg.PrintNotPrintEditFlag);

                // 不打印试剂无效提示
                printNotPrintReagentInvalidFlag = !(App.config.sysSetCfg.PrintNoPrintReagentInvalidFlag);

                // The print switches above are read again for each row and inverted, so a
                // PrintNotPrintException setting of true passes printExceptionResult as false.
                // IsAudited then decides whether an unaudited row is skipped.
                isAudit = (bool)dgvRow.Cells["IsAudited"].Value;

                // Unaudited rows are skipped when the configuration requires audited reports.
                if (App.config.sysSetCfg.ReportMustBeCheck == true && isAudit == false)
                {
                    continue;
                }

                try
                {
                    // Each row gets its own PrintData, but all copies of one report enqueue that
                    // same instance.
                    printDataItem = new PrintData();
                    // When InitPrintData returns false, nothing is queued for that row and no
                    // message is shown.
                    if (reportPrint.InitPrintData(ref printDataItem, sampleID, inspectTime, printExceptionResult, printNotPrintEditFlag, printNotPrintReagentInvalidFlag))
                    {
                        // Each report is queued once per configured copy; a count of 0 queues
                        // nothing.
                        int num = PrintSetInfo.GetPrintCopiesNum();
                        // Example: with a copy count of 2, the same report is queued twice in a
                        // row.
                        for (int i = 0; i < num; i++)
                        {
                            PrintQueue.InQueue(printDataItem);
                        }
                    }
                }
                catch (SqlConnectionErrorException sqlDbExc)
                {
                    // A connection error shows its detail and moves on to the next row; this code
                    // runs on the background thread.
                    System.Windows.Forms.MessageBox.Show(sqlDbExc.Detail, MDIParent.HintStr
                                , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception exception)
                {
                    // Any other error is logged and the loop continues, so one failing row does
                    // not stop the others.
                    ExceptionLog.WriteToLogFile(exception);
                }
            }
        }

        /// <summary>
        /// 报告打印准备完成事件
        /// </summary>
        private event EventHandler<ReportPrintPrepareCompletedEventArgs> ReportPrintPrepareCompleted
        {
            // Adding and removing through this event take a lock on the form; the print code in
            // this form changes the backing delegate field directly.
            add
            {
                lock (this)
                {
                    this.reportPrintPrepareCompleted += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.reportPrintPrepareCompleted -= value;
                }
            }
        }

        /// <summary>
        /// 异步将报告放入打印队列中
        /// </summary>
        private delegate void ReportPrintDelegate();
        /// <summary>
        /// Delegate BeginInvoke runs PrintSelectedReport on a thread-pool thread and returns at
        /// once, so btnPrint_Click can go on to show the wait dialog. The delegate is passed as the
        /// state object so the callback can call EndInvoke on it.
        /// </summary>
        private void AsynPrintSelectedReport()
        {
            //委托方法
            ReportPrintDelegate reportPrintDelegate = new ReportPrintDelegate(PrintSelectedReport);
            //开始Invoke
            reportPrintDelegate.BeginInvoke(PrintPrepareIsDone, reportPrintDelegate);
        }

        /// <summary>
        /// 报告将要打印准备结束
        /// </summary>
        /// <param name="ar"></param>
        private void PrintPrepareIsDone(IAsyncResult ar)
        {
            //已经准备好的参数
            ReportPrintDelegate reportPrint = (ReportPrintDelegate)ar.AsyncState;

            //打印准备完成后的事件参数
            ReportPrintPrepareCompletedEventArgs printPrepare = new ReportPrintPrepareCompletedEventArgs();

            // The callback runs only after PrintSelectedReport has finished, so EndInvoke returns
            // without waiting; it rethrows any exception the method raised.
            try
            {
                //异步调用全部方法全部都是阻塞类型(同步)
                reportPrint.EndInvoke(ar);
            }
            catch (Exception ex)
            {
                // The exception reaches the handler inside the event arguments instead of being
                // thrown on the pool thread.
                printPrepare.PrepareException = ex;
            }
            finally
            {
                // The completion event is raised in finally so the wait dialog is always closed,
                // even after an error.
                OnPrepareCompleted(printPrepare);
            }
        }

        /// <summary>
        /// Raised on the thread-pool thread, so handlers must move to the UI thread themselves.
        /// With no handler attached, for example after a cancel, nothing happens.
        /// </summary>
        protected virtual void OnPrepareCompleted(ReportPrintPrepareCompletedEventArgs e)
        {
            if (this.reportPrintPrepareCompleted != null)
            {
                this.reportPrintPrepareCompleted(this, e);
            }
        }

        /// <summary>
        /// 关闭报告打印前的等待窗口
        /// </summary>
        private void CloseReportPrintPrepareDlg()
        {
            // Raised from the thread-pool callback, so closing is marshalled onto the UI thread
            // that owns the dialog.
            if (this.InvokeRequired)
            {
                // Invoke blocks the pool thread until the dialog is closed.
                BusyToIdleCallBack stic = new BusyToIdleCallBack(CloseReportPrintPrepareDlg);
                this.Invoke(stic);
            }
            else
            {
                this.UseWaitCursor = false;
                // Detaching here means each print run raises this handler once.
                this.reportPrintPrepareCompleted -= ReportPrint_PrepareCompleted;
                // Visible is checked because the user may already have cancelled the dialog.
                if (reportPrepareWaitDlg.Visible)
                {
                    reportPrepareWaitDlg.OK_Close();
                }
            }
        }


        /// <summary>
        /// 报告打印完成触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportPrint_PrepareCompleted(object sender, ReportPrintPrepareCompletedEventArgs e)
        {
            // The short pause gives the wait dialog's ShowDialog time to start before it is closed
            // from this handler.
            System.Threading.Thread.Sleep(200);
            //如果打印准备发生异常,就弹出一个错误对话框
            if (e.PrepareException != null)
            {
                // Runs on the pool thread: the dialog is closed on the UI thread first, then the
                // error message is shown from this thread.
                this.CloseReportPrintPrepareDlg();
                //弹出对话框
                MessageBox.Show(e.PrepareException.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //如果窗体已经设置了对话框结果,直接返回
            if (base.DialogResult == DialogResult.None)
            {
                this.CloseReportPrintPrepareDlg();
            }
        }

        /// <summary>
        /// 高级查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdvanceQuery_Click(object sender, EventArgs e)
        {
            // Each click opens a new modeless condition dialog owned by this form, with this
            // form's handler attached to it.
            QueryConditionDialog queryCondition = new QueryConditionDialog();
            queryCondition.AdvancedReportQuery += queryCondition_AdvancedReportQuery;
            queryCondition.Show(this);
        }

        /// <summary>
        /// 高级查询对话框非模式对话框实例方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void queryCondition_AdvancedReportQuery(object sender, AdvancedReprotQueryEventArgs e)
        {
            // A fresh query clears the current result and rerun; the "in results" case only calls
            // Select on the current table.
            if (!e.QueryInResults)
            {
                lock (reportQuery)
                {
                    this.reportQuery.Clear();
                }
                // Runs the manager with the dialog's own WHERE text and parameters into
                // reportQuery; no wait dialog is shown, only the wait cursor.
                this.reportQueryManager.Query(ref this.reportQuery, e.QueryString, e.Param);
                this.UseWaitCursor = true;
            }
            else
            {
                reportQuery.Select(e.QueryString);
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExit_Click(object sender, EventArgs e)
        {
            // The designer also gives this button a DialogResult of Cancel.
            this.Close();
        }


        /// <summary>
        /// 初始化界面元素回车事件
        /// </summary>
        private void InitKeyEnterEvents()
        {
            // 仪器名称
            this.comboInstrument.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            // 起始时间
            this.dateTimePickerStart.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            // 终止时间
            this.dateTimePickerEnd.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            // 姓名
            this.txtPatientName.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            // 性别
            this.comboGender.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            // 送检者
            this.comboBoxDelieverer.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            // 样本编号
            this.txtSpecimenID.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            // 病人id
            this.txtPatientID.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            // 审核者
            this.comboBoxAuditor.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            //送检科室
            this.comboBoxDeliverOffice.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            //检验者
            this.comboBoxInspector.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            //主人名
            this.txtOwnerName.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;

            //动物类型
            this.comboSpecies.KeyDown += JalleTec.KeyEnterProcess.KeyEnterSendTab;
        }

        /// <summary>
        /// 关闭打印准备对话框
        /// </summary>
        private void ClosePrepareDlg()
        {
            // Called from the list-preparation callback thread, so it is re-posted to the UI
            // thread that created the dialog.
            if (this.InvokeRequired)
            {
                // Invoke waits until the close has run on the UI thread.
                BusyToIdleCallBack stic = new BusyToIdleCallBack(ClosePrepareDlg);
                this.Invoke(stic);
            }
            else
            {
                this.UseWaitCursor = false;
                // Detaches from the current preparer; the next preview creates a new preparer and
                // attaches the handler again.
                this.Iprepare.ListPrintPrepareCompleted -= ListPrint_PrepareCompleted;
                if (listPrepareWaitDlg.Visible)
                {
                    listPrepareWaitDlg.OK_Close();
                }
            }
        }

        /// <summary>
        /// 报告打印完成触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListPrint_PrepareCompleted(object sender, ListPrintPrepareCompletedEventArgs e)
        {
            // Runs on the preparer's thread; the pause lets listPrepareWaitDlg reach ShowDialog
            // before it is closed.
            System.Threading.Thread.Sleep(200);
            //如果打印准备发生异常,就弹出一个错误对话框
            if (e.PrepareException != null)
            {
                // On error, the dialog is closed on the UI thread before the message is shown from
                // this thread.
                this.ClosePrepareDlg();
                //弹出对话框
                MessageBox.Show(e.PrepareException.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //如果窗体已经设置了对话框结果,直接返回
            if (base.DialogResult == DialogResult.None)
            {
                this.ClosePrepareDlg();
            }
        }

        /// <summary>
        /// 预览打印
        /// </summary>
        private void btn_PrintView_Click(object sender, EventArgs e)
        {
            if (this.dataGridViewList.Rows.Count <= 0)
            {
                //"列表里保存的数据为空，没数据可以打印！，通知生化开发商！";
                string msg = ResourceManager.GetString("InspectForm.PrintView.ResultDgvIsNull.Message");
                MessageBox.Show(msg, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (this.dataGridViewList.SelectedRows.Count <= 0)
            {
                //"列表里中没有选取数据，
                string message = ResourceManager.GetString("InspectForm.printView.ListSelectedIsNull.Message");
                MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // The same 500-row limit as printing applies to preview.
            if (this.dataGridViewList.SelectedRows.Count > 500)
            {
                String message = ResourceManager.GetString("InspectForm.PrintView.OverSelected.Message");
                MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.dataGridViewList.ClearSelection();
                return;
            }

            // hasValueCount counts selected rows with an InspectTime, and inspectHasValue counts
            // those without one.
            int hasValueCount = 0;
            int inspectHasValue = 0;
            foreach (DataGridViewRow dgvRow in this.dataGridViewList.SelectedRows)
            {
                if (dgvRow.Cells["InspectTime"].Value == System.DBNull.Value)
                {
                    inspectHasValue++;
                    continue;
                }

                hasValueCount++;
            }

            // Rows without an InspectTime get the same notice as in printing and are skipped
            // below.
            if (inspectHasValue > 0)
            {
                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString
                    ("ReportQueryForm.NotAuditedWillNotPrint.Message"), MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            //打印审核者非空的报告
            if (hasValueCount <= 0)
            {
                return;
            }

            // 多份报告以列表方式预览
            if (hasValueCount > 1)
            {
                // A stack reverses the order of the selected rows before they are handed to the
                // list preparation.
                Stack<DataGridViewRow> data = new Stack<DataGridViewRow>();
                // Two or more printable rows go through the list preparer; the stack holds every
                // selected row, including those without an InspectTime.
                foreach (DataGridViewRow dgvRow1 in this.dataGridViewList.SelectedRows)
                {
                    data.Push(dgvRow1);
                }
                // dataPre is filled by the preparer through ref while the wait dialog is open, and
                // PreviewPrint shows it afterwards.
                PrintData dataPre = new PrintData();
                // A new preparer is created each time; its completion handler closes
                // listPrepareWaitDlg.
                this.Iprepare = new PreparePrintData();
                this.Iprepare.ListPrintPrepareCompleted += ListPrint_PrepareCompleted;
                this.listPrepareWaitDlg = new BusyWaitingDlg2();
                this.listPrepareWaitDlg.lblWaitingNotice.Text = ResourceManager.GetString("ListPrintBusyDialog.lblWaitingNotice.Text");
                // Returns at once; ListPrint_PrepareCompleted closes the dialog when preparation
                // ends.
                this.Iprepare.AsynInitListPrintSelectedReport(ref dataPre, ref data);
                // Preview opens only when the dialog ends normally; cancel detaches the handler
                // and shows nothing.
                if (DialogResult.Cancel == this.listPrepareWaitDlg.ShowDialog())
                {
                    this.Iprepare.ListPrintPrepareCompleted -= ListPrint_PrepareCompleted;
                    return;
                }
                MainPrint.PreviewPrint(dataPre);
                return;
            }

            // 单份报告直接预览
            IPreparePrintData reportPrint = new PreparePrintData();
            // Exactly one selected row has an InspectTime on this path, so the loop previews at
            // most one report; rows without an InspectTime fail the cast and are skipped.
            PrintData printData = new PrintData();
            string sampleID;
            DateTime inspectTime;
            bool isAudit;
            foreach (DataGridViewRow dgvRow in this.dataGridViewList.SelectedRows)
            {
                try
                {
                    inspectTime = (DateTime)dgvRow.Cells["InspectTime"].Value;
                }
                catch
                {
                    continue;
                }

                sampleID = dgvRow.Cells["SpecimenID"].Value.ToString();
                isAudit = (Boolean)dgvRow.Cells["IsAudited"].Value;
                // Unaudited rows get a refusal notice when audited reports are required, unless
                // rows without inspect time were already reported.
                if (App.config.sysSetCfg.ReportMustBeCheck == true && isAudit == false && inspectHasValue <= 0)
                {
                    // On this path an unaudited report is refused outright, with a different
                    // message than the one used for printing.
                    System.Windows.Forms.MessageBox.Show(ResourceManager.GetString
                        ("ReportQueryForm.CannotPrint.Message"), MDIParent.HintStr, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
                else
                {
                    try
                    {
                        bool printExceptionResult = !(App.config.sysSetCfg.PrintNotPrintException);
                        bool printNotPrintEditFlag = !(App.config.sysSetCfg.PrintNotPrintEditFlag);
                        bool printNotPrintReagentInvalidFlag = !(App.config.sysSetCfg.PrintNoPrintReagentInvalidFlag);
                        // A false return skips the preview without a message.
                        if (reportPrint.InitPrintData(ref printData, sampleID, inspectTime, printExceptionResult, printNotPrintEditFlag, printNotPrintReagentInvalidFlag))
                        {
                            MainPrint.PreviewPrint(printData);
                        }
                    }
                    catch (InputReportException reportExc)
                    {
                        System.Windows.Forms.MessageBox.Show(reportExc.Message, MDIParent.HintStr
                                    , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The first report error stops the remaining previews.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 保存图像到指定的位置
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">消息</param>
        private void saveAsMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the image of the box that the context menu was opened on, as a bitmap.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "位图文件(*.bmp)|*.bmp";
            sfd.AddExtension = true;
            sfd.CheckPathExists = true;
            sfd.CreatePrompt = false;
            sfd.DefaultExt = "bmp";
            // The dialog starts in the per-user application data folder, and RestoreDirectory
            // resets the working directory after it closes.
            sfd.InitialDirectory = Application.LocalUserAppDataPath;
            sfd.OverwritePrompt = true;
            sfd.RestoreDirectory = true;
            sfd.SupportMultiDottedExtensions = true;
            sfd.ValidateNames = true;
            // SourceControl is the box that was right-clicked, since all six boxes share
            // savePicMenu.
            if (DialogResult.OK == sfd.ShowDialog())
            {
                ((PictureBox)this.savePicMenu.SourceControl).Image.Save(sfd.FileName, ImageFormat.Bmp);
            }
        }

        #region 结果列表与图形的显示
        /// <summary>
        /// 样本是否有效
        /// </summary>
        /// <param name="dgvRow"></param>
        /// <returns></returns>
        private bool CheckSampleValid(DataGridViewRow dgvRow)
        {
            // Returns true only when the row has both times and InitResultData produces a result
            // table with at least one row.
            if (dgvRow == null)
            {
                return false;
            }
            string sampleID = dgvRow.Cells["SpecimenID"].Value.ToString();
            bool isAudit = (Boolean)dgvRow.Cells["IsAudited"].Value;

            //如果没有到检时间=系统时间，则可能也处于有效的备选状态
            if (dgvRow.Cells["InspectTime"].Value == System.DBNull.Value || dgvRow.Cells["ReceiveTime"].Value == System.DBNull.Value)
            {
                // Without both times there is nothing to look up.
                return false;
            }

            DateTime inspectTime = (DateTime)dgvRow.Cells["InspectTime"].Value;
            DateTime receiveTime = (DateTime)dgvRow.Cells["ReceiveTime"].Value;
            string gender = dgvRow.Cells["PatientGender"].Value.ToString();
            string ageUnitString = dgvRow.Cells["AgeUnit"].Value.ToString();
            // Also stores the ID in the speciesGroupID field, which DisplaySampleInfo overwrites
            // too.
            speciesGroupID = GetRefGroupIdForReportQuery(dgvRow);

            //初始化检查结果数据和图形数据
            DataTable finalResultTable = null;
            int displayTemplate = 0;
            // displayTemplate is passed by ref, so InitResultData can change it.
            displayTemplate = (int)dgvRow.Cells["DisplayTemplate"].Value;
            int nClassCode = (int)dgvRow.Cells["ClassCode"].Value;
            DataTable histData = null;
            // The reference group ID is passed cast to AgeUnitState, as InitResultData expects.
            Iprint.InitResultData(sampleID, inspectTime, receiveTime, ref displayTemplate, nClassCode, (AgeUnitState)speciesGroupID, ref finalResultTable, ref histData);
            if (finalResultTable != null)
            {
                if (finalResultTable.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 根据选择的仪器型号与样本类型以及参考区间组ID得到参考区间组ID
        /// </summary>
        /// <param name="dgvRow"></param>
        /// <returns></returns>
        private int GetRefGroupIdForReportQuery(DataGridViewRow dgvRow)
        {
            // This empty table is replaced by the lookup result.
            DataTable dt = new DataTable();
            string speciesName = dgvRow.Cells["Species"].Value.ToString();
            string instrumentModel = dgvRow.Cells["InstrumentModel"].Value.ToString();
            // All three cells are read as text. A non-empty RefGroupID must hold an integer
            // because it goes through int.Parse: "7" yields 7, while an empty cell falls back to
            // the first GroupID from the lookup.
            string refGroupId = dgvRow.Cells["RefGroupID"].Value.ToString();

            int instrumentState = -1;
            int specimentState = -1;

            RefGroupSetForDataAccess rgsda = new RefGroupSetForDataAccess();
            dt = rgsda.QueryRefGroupForInitComboBox(speciesName, instrumentModel, out instrumentState, out specimentState);
            // -1 from either out value means the species or instrument model is unknown, and -1 is
            // returned as the group ID.
            if (instrumentState == -1 || specimentState == -1)
            {
                return -1;
            }

            // A group ID stored on the report wins; otherwise the first group returned for this
            // species and instrument is used.
            if (!string.IsNullOrEmpty(refGroupId))
            {
                // 保存的参考区间组ID不为空时，则直接返回
                // 没有考虑人为修改参考区间的情况
                return int.Parse(refGroupId);
            }
            else
            {
                // Assumes the lookup returned at least one row when both states are valid.
                return int.Parse(dt.Rows[0]["GroupID"].ToString());
            }
        }

        /// <summary>
        /// 清空显示的图片
        /// </summary>
        private void ClearPicBox()
        {
            // Only the images are cleared; the boxes stay visible until PicVisable runs.
            this.wbcHistBox.Image = null;
            this.rbcHistBox.Image = null;
            this.pltHistBox.Image = null;
            this.eosHistBox.Image = null;
            this.diffBox.Image = null;
            this.basoBox.Image = null;
        }

        /// <summary>
        /// 根据图片是否为空设置图片框的显示
        /// </summary>
        private void PicVisable()
        {
            // Each box that has an image is sized to 150 by 150 and zooms its image to fit; boxes
            // without one are hidden, so the flow panel packs the remaining graphs together.
            if (this.wbcHistBox.Image != null)
            {
                this.wbcHistBox.Size = new System.Drawing.Size(150, 150);
                this.wbcHistBox.SizeMode = PictureBoxSizeMode.Zoom;
                this.wbcHistBox.Visible = true;
            }
            else
            {
                this.wbcHistBox.Visible = false;
            }

            if (this.rbcHistBox.Image != null)
            {
                this.rbcHistBox.Size = new System.Drawing.Size(150, 150);
                this.rbcHistBox.SizeMode = PictureBoxSizeMode.Zoom;
                this.rbcHistBox.Visible = true;
            }
            else
            {
                this.rbcHistBox.Visible = false;
            }


            if (this.pltHistBox.Image != null)
            {
                this.pltHistBox.Size = new System.Drawing.Size(150, 150);
                this.pltHistBox.SizeMode = PictureBoxSizeMode.Zoom;
                this.pltHistBox.Visible = true;
            }
            else
            {
                this.pltHistBox.Visible = false;
            }

            if (this.eosHistBox.Image != null)
            {
                this.eosHistBox.Size = new System.Drawing.Size(150, 150);
                this.eosHistBox.SizeMode = PictureBoxSizeMode.Zoom;
                this.eosHistBox.Visible = true;
            }
            else
            {
                this.eosHistBox.Visible = false;
            }

            if (this.diffBox.Image != null)
            {
                this.diffBox.Size = new System.Drawing.Size(150, 150);
                this.diffBox.SizeMode = PictureBoxSizeMode.Zoom;
                this.diffBox.Visible = true;
            }
            else
            {
                this.diffBox.Visible = false;
            }

            if (this.basoBox.Image != null)
            {
                this.basoBox.Size = new System.Drawing.Size(150, 150);
                this.basoBox.SizeMode = PictureBoxSizeMode.Zoom;
                this.basoBox.Visible = true;
            }
            else
            {
                this.basoBox.Visible = false;
            }
        }

        /// <summary>
        /// 初始化图形显示
        /// </summary>
        private void InitPicPanel()
        {
            // The panel is emptied first; the add order (WBC, RBC, PLT, EOS, WBC scatter, BASO) is
            // the order the boxes appear on screen.
            this.flowLayoutPanelGraph.Controls.Clear();
            this.flowLayoutPanelGraph.Controls.Add(this.wbcHistBox);
            this.flowLayoutPanelGraph.Controls.Add(this.rbcHistBox);
            this.flowLayoutPanelGraph.Controls.Add(this.pltHistBox);
            this.flowLayoutPanelGraph.Controls.Add(this.eosHistBox);
            this.flowLayoutPanelGraph.Controls.Add(this.diffBox);
            this.flowLayoutPanelGraph.Controls.Add(this.basoBox);
        }

        /// <summary>
        /// 显示数据
        /// </summary>
        private void DisplaySampleInfo()
        {
            //清空图片
            System.Drawing.Image wbcHist = null;
            // All six images start as null; on the missing-time path these nulls are assigned to
            // clear the boxes.
            System.Drawing.Image rbcHist = null;
            System.Drawing.Image pltHist = null;
            System.Drawing.Image eosHist = null;
            System.Drawing.Image basoScat = null;
            System.Drawing.Image diffScat = null;

            // Any exception in this block is logged, and the cursor is reset after the catch.
            try
            {
                //依据选中行更新专门区域
                //根据选中行绑定数据源
                DataGridViewRow dgvRow = this.dataGridViewList.SelectedRows[0];

                // SelectedRows[0] is the single selected row that dataGridViewList_CellClick
                // requires before calling this.
                string sampleID = dgvRow.Cells["SpecimenID"].Value.ToString();

                this.Cursor = Cursors.WaitCursor;

                bool isAudit = (Boolean)dgvRow.Cells["IsAudited"].Value;

                // A report missing either time has no results or graphs; the boxes and flags are
                // blanked and hidden instead.
                if (dgvRow.Cells["InspectTime"].Value == System.DBNull.Value || dgvRow.Cells["ReceiveTime"].Value == System.DBNull.Value)
                {
                    this.wbcHistBox.Image = wbcHist;
                    this.rbcHistBox.Image = rbcHist;
                    this.pltHistBox.Image = pltHist;
                    this.eosHistBox.Image = eosHist;
                    this.basoBox.Image = basoScat;
                    this.diffBox.Image = diffScat;

                    this.txtWbcFlag.Text = string.Empty;
                    this.txtRbcFlag.Text = string.Empty;
                    this.txtPltFlag.Text = string.Empty;
                    this.PicVisable();
                    this.Cursor = Cursors.Arrow;
                    return;
                }

                DateTime inspectTime = (DateTime)dgvRow.Cells["InspectTime"].Value;
                DateTime receiveTime = (DateTime)dgvRow.Cells["ReceiveTime"].Value;
                string gender = dgvRow.Cells["PatientGender"].Value.ToString();
                string ageUnitString = dgvRow.Cells["AgeUnit"].Value.ToString();
                // The group ID is stored in speciesGroupID and passed to InitResultData cast to
                // AgeUnitState, the same way as in CheckSampleValid.
                speciesGroupID = GetRefGroupIdForQuery(dgvRow);

                //初始化检查结果数据和图形数据
                DataTable finalResultTable = null;
                int displayTemplate = 0;
                displayTemplate = (int)dgvRow.Cells["DisplayTemplate"].Value;
                int nClassCode = (int)dgvRow.Cells["ClassCode"].Value;
                DataTable histData = null;
                Iprint.InitResultData(sampleID, inspectTime, receiveTime, ref displayTemplate, nClassCode, (AgeUnitState)speciesGroupID, ref finalResultTable, ref histData);

                // 指标显示
                this.SetResultToResultList(finalResultTable);


                //表示种类，用于分析图形
                string species = dgvRow.Cells["Species"].Value.ToString();

                // Graphs are looked up by the inspect date only, not its time of day.
                DataTable picData = PicManagerHelper.GetPicData(sampleID, inspectTime.Date, receiveTime);
                PicManager.DrawPic(picData, out wbcHist, out rbcHist, out pltHist, out eosHist, out basoScat, out diffScat, species, false);


                // Any image that DrawPic leaves null makes PicVisable hide its box.
                this.wbcHistBox.Image = wbcHist;
                this.rbcHistBox.Image = rbcHist;
                this.pltHistBox.Image = pltHist;
                this.eosHistBox.Image = eosHist;
                this.basoBox.Image = basoScat;
                this.diffBox.Image = diffScat;

                //当图像取出来的时候根据图像是否为空，而决定显示与不显示
                this.PicVisable();

                //标志栏需要标志信息
                FlagData fd = new FlagData(sampleID, inspectTime.Date, receiveTime);

                // Flags are fetched with the inspect date only, matching the graph lookup.
                this.txtWbcFlag.Text = fd.WbcFlag;
                this.txtRbcFlag.Text = fd.RbcFlag;
                this.txtPltFlag.Text = fd.PltFlag;

            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp);
            }
            // Reached after success or after a logged exception.
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 返回参考区间组ID
        /// </summary>
        /// <param name="dgvRow"></param>
        /// <returns></returns>
        private int GetRefGroupIdForQuery(DataGridViewRow dgvRow)
        {
            // Same lookup as GetRefGroupIdForReportQuery: -1 for an unknown species or instrument
            // model, otherwise the stored RefGroupID, or else the first GroupID returned.
            DataTable dt = new DataTable();
            string speciesName = dgvRow.Cells["Species"].Value.ToString();
            string instrumentModel = dgvRow.Cells["InstrumentModel"].Value.ToString();
            string refGroupId = dgvRow.Cells["RefGroupID"].Value.ToString();

            int instrumentState = -1;
            int specimentState = -1;

            RefGroupSetForDataAccess rgsda = new RefGroupSetForDataAccess();
            dt = rgsda.QueryRefGroupForInitComboBox(speciesName, instrumentModel, out instrumentState, out specimentState);
            if (instrumentState == -1 || specimentState == -1)
            {
                return -1;
            }

            if (!string.IsNullOrEmpty(refGroupId))
            {
                // 保存的参考区间组ID不为空时，则直接返回
                // 没有考虑人为修改参考区间的情况
                return int.Parse(refGroupId);
            }
            else
            {
                return int.Parse(dt.Rows[0]["GroupID"].ToString());
            }
        }

        /// <summary>
        /// 将最后结果数据显示到结果区域
        /// </summary>
        /// <param name="dtFinalResult">结果数据绑定数据源</param>
        public void SetResultToResultList(DataTable dtFinalResult)
        {
            // Fills the detail grid by hand, row by row, instead of binding it; a null table
            // leaves the grid empty.
            int iRowIndex = -1;
            this.dgvInspectResult.Rows.Clear();
            if (dtFinalResult == null)
            {
                return;
            }

            foreach (DataRow dr in dtFinalResult.Rows)
            {
                // Rows.Add returns the new row's index, which both addresses its cells and numbers
                // the Code column.
                iRowIndex = this.dgvInspectResult.Rows.Add();

                // Code is a 1-based running number: the first result row shows 1.
                this.dgvInspectResult.Rows[iRowIndex].Cells["Code"].Value = iRowIndex + 1;
                this.dgvInspectResult.Rows[iRowIndex].Cells["ItemName"].Value = dr["ItemName"]; //"ItemName"://这个现在应用不到
                this.dgvInspectResult.Rows[iRowIndex].Cells["ItemShortName"].Value = dr["ItemShortName"]; //"ItemShortName":项目名称
                this.dgvInspectResult.Rows[iRowIndex].Cells["Result"].Value = dr["Result"].ToString(); //"Result":"检测结果
                this.dgvInspectResult.Rows[iRowIndex].Cells["Unit"].Value = dr["Unit"].ToString(); //"Unit":"单位
                this.dgvInspectResult.Rows[iRowIndex].Cells["Hint"].Value = dr["Hint"]; //"Hint":"提示"
                this.dgvInspectResult.Rows[iRowIndex].Cells["AlarmFlag"].Value = dr["AlarmFlag"]; //"AlarmFlag":""
                // The reference text comes from the RefValue column of the result table.
                this.dgvInspectResult.Rows[iRowIndex].Cells["ReferenceValue"].Value = dr["RefValue"].ToString(); //"ReferenceValue":"参考范围
                //计算结果是否有新的颜色

                int hColor = (int)dr["HintColor"];
                // -1 means no highlight; other values are ARGB colors applied to the Result and
                // Hint cells.
                if (hColor != -1)
                {
                    // One new style object per highlighted row, shared by its Result and Hint
                    // cells.
                    System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyleLite = new DataGridViewCellStyle();
                    // Opaque, as Windows GDI draws it: Mono draws the alpha, and 0 (no colour set) was invisible.
                    dataGridViewCellStyleLite.ForeColor = System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(hColor));

                    this.dgvInspectResult.Rows[iRowIndex].Cells["Result"].Style = dataGridViewCellStyleLite;
                    this.dgvInspectResult.Rows[iRowIndex].Cells["Hint"].Style = dataGridViewCellStyleLite;
                }
            }
            //取消结果列表的选中状态
            foreach (DataGridViewRow dgvr in this.dgvInspectResult.SelectedRows)
            {
                // Clears any row selection so no result row shows as highlighted.
                dgvr.Selected = false;
            }
        }
        #endregion

        #region 语言重设
        /// <summary>
        /// 控件语言翻译
        /// </summary>
        public void InitMultiLanguage()
        {
            //控件语言翻译
            this.btn_PrintView.Text = ResourceManager.GetString("ReportQueryForm.btn_PrintView.Text");
            // Every resource key follows ReportQueryForm.<control>.<property>, so a control that
            // needs translating also needs a matching key.
            this.btnExit.Text = ResourceManager.GetString("ReportQueryForm.btnExit.Text");
            this.btnPrint.Text = ResourceManager.GetString("ReportQueryForm.btnPrint.Text");
            this.btnQuery.Text = ResourceManager.GetString("ReportQueryForm.btnQuery.Text");
            this.lblAuditor.Text = ResourceManager.GetString("ReportQueryForm.lblAuditor.Text");
            this.lblInstrument.Text = ResourceManager.GetString("ReportQueryForm.lblInstrument.Text");
            this.lblDate.Text = ResourceManager.GetString("ReportQueryForm.lblDate.Text");
            this.lblTo.Text = ResourceManager.GetString("ReportQueryForm.lblTo.Text");
            this.lblItemClass.Text = ResourceManager.GetString("ReportQueryForm.lblItemClass.Text");
            this.lblSpecimenID.Text = ResourceManager.GetString("ReportQueryForm.lblSpecimenID.Text");
            this.lblName.Text = ResourceManager.GetString("ReportQueryForm.lblName.Text");
            this.lblGender.Text = ResourceManager.GetString("ReportQueryForm.lblGender.Text");
            this.lblPatientID.Text = ResourceManager.GetString("ReportQueryForm.lblPatientID.Text");
            this.lblRequestOffice.Text = ResourceManager.GetString("ReportQueryForm.lblRequestOffice.Text");
            this.lblDelieverer.Text = ResourceManager.GetString("ReportQueryForm.lblDelieverer.Text");
            this.lblInspector.Text = ResourceManager.GetString("ReportQueryForm.lblInspector.Text");
            this.tabPageResult.Text = ResourceManager.GetString("ReportQueryForm.tabPageResult.Text");
            this.tabPageGraph.Text = ResourceManager.GetString("ReportQueryForm.tabPageGraph.Text");
            this.groupBoxWbcFlag.Text = ResourceManager.GetString("ReportQueryForm.groupBoxWbcFlag.Text");
            // The flag boxes get their starting text here; btnQuery_Click and DisplaySampleInfo
            // overwrite it later.
            this.txtWbcFlag.Text = ResourceManager.GetString("ReportQueryForm.txtWbcFlag.Text");
            this.groupBoxRbcFlag.Text = ResourceManager.GetString("ReportQueryForm.groupBoxRbcFlag.Text");
            this.txtRbcFlag.Text = ResourceManager.GetString("ReportQueryForm.txtRbcFlag.Text");
            this.groupBoxPltFlag.Text = ResourceManager.GetString("ReportQueryForm.groupBoxPltFlag.Text");
            this.txtPltFlag.Text = ResourceManager.GetString("ReportQueryForm.txtPltFlag.Text");
            this.saveAsMenuItem.Text = ResourceManager.GetString("ReportQueryForm.saveAsMenuItem.Text");
            // These set the headers of the designer's detail-grid columns.
            this.Code.HeaderText = ResourceManager.GetString("ReportQueryForm.Code.HeaderText");
            this.ItemName.HeaderText = ResourceManager.GetString("ReportQueryForm.ItemName.HeaderText");
            this.ItemShortName.HeaderText = ResourceManager.GetString("ReportQueryForm.ItemShortName.HeaderText");
            this.Result.HeaderText = ResourceManager.GetString("ReportQueryForm.Result.HeaderText");
            this.Unit.HeaderText = ResourceManager.GetString("ReportQueryForm.Unit.HeaderText");
            this.Hint.HeaderText = ResourceManager.GetString("ReportQueryForm.Hint.HeaderText");
            this.AlarmFlag.HeaderText = ResourceManager.GetString("ReportQueryForm.AlarmFlag.HeaderText");
            this.ReferenceValue.HeaderText = ResourceManager.GetString("ReportQueryForm.ReferenceValue.HeaderText");
            this.Text = ResourceManager.GetString("ReportQueryForm.Text");
            this.btnExport.Text = ResourceManager.GetString("ReportQueryForm.btnExport.Text");
            this.lblOwnerName.Text = ResourceManager.GetString("ReportQueryForm.lblOwnerName.Text");
            this.lblSpecies.Text = ResourceManager.GetString("ReportQueryForm.lblSpecies.Text");
        }
        #endregion

        #region 报告导出

        /// <summary>
        /// 报表导出按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Export works on the bound table, so nothing happens until a query has returned rows.
            if (dtSource.Rows.Count == 0)
            {
                return;
            }

            // ClassCode 1 rows go to the file whose dialog title is the five-part one and
            // ClassCode 0 rows to the three-part one, as the variable names and ChooseFileName
            // cases pair them.
            DataRow[] dataRow3Array = dtSource.Select("ClassCode = 1");
            // Rows with a ClassCode other than 0 or 1 are left out of both exports.
            DataRow[] dataRow5Array = dtSource.Select("ClassCode = 0");
            ExportCSVFormat exportCSVFormat3 = new ExportCSVFormat();
            ExportCSVFormat exportCSVFormat5 = new ExportCSVFormat();

            DefaultUnitFive FiveDefUnit = new DefaultUnitFive();//五分类
            DefaultUnitThree ThreeDefUnit = new DefaultUnitThree();//三分类

            exportCSVFormat3.ClassCode = 1;
            exportCSVFormat5.ClassCode = 0;

            // Only the ClassCode 1 export converts results to the column's default unit; the
            // ClassCode 0 export keeps the stored units.
            exportCSVFormat3.IsNeedUnitConvert = true;//输出单位需要转换
            exportCSVFormat5.IsNeedUnitConvert = false;//输出单位不需要转换

            exportCSVFormat3.selRows = dataRow3Array;
            exportCSVFormat5.selRows = dataRow5Array;

            // ClassCode 1 takes its item columns and units from DefaultUnitFive, and ClassCode 0
            // from DefaultUnitThree.
            exportCSVFormat3.ResultListOrder = FiveDefUnit.DisplayListOrder;
            exportCSVFormat5.ResultListOrder = ThreeDefUnit.DisplayListOrder;

            //储存基本资料
            for (int i = 0; i < dataGridViewList.Columns.Count; i++)
            {
                // Each visible, non-Boolean list column becomes a basic CSV column, in grid column
                // order; both exports share the same entries.
                if (dataGridViewList.Columns[i].Visible)
                {
                    if (dataGridViewList.Columns[i].ValueType != typeof(System.Boolean))
                    {
                        BasicInfoDgvUnit BasicInfoItem = new BasicInfoDgvUnit();
                        BasicInfoItem.Name = dataGridViewList.Columns[i].Name;
                        BasicInfoItem.HeaderName = dataGridViewList.Columns[i].HeaderText;
                        BasicInfoItem.DataType = dataGridViewList.Columns[i].ValueType;

                        //采血时间和检验时间的时间格式需要分离,采血时间为年月日,检验时间为时分秒，
                        //这样做的目的是为了下面导出的方便
                        if (BasicInfoItem.Name == "InspectTime")
                        {
                            // "d" is the short date format and "t" the short time format. The
                            // format is used only for DateTime columns, so InspectTime prints as a
                            // date and other time columns as a time of day.
                            BasicInfoItem.Format = "d";
                        }
                        else
                        {
                            BasicInfoItem.Format = "t";
                        }
                        exportCSVFormat3.BasicInfoOrder.Add(BasicInfoItem);
                        exportCSVFormat5.BasicInfoOrder.Add(BasicInfoItem);
                    }
                }
            }

            // The flags in expInfo tell ThreadExport which of the two files to write.
            ExportInfo expInfo = new ExportInfo();
            //选择文件名，并输出数据到文件
            string strFileName3 = "";//存储5分类文件名
            // The ClassCode 1 file name is chosen first; cancelling either save dialog ends the
            // export with nothing written.
            if (dataRow3Array.Length > 0)//是否有5分类数据可输出
            {
                if (ChooseFileName(ref strFileName3, 1))//导出5分类数据
                {
                    exportCSVFormat3.FileName = strFileName3;

                }
                else
                {
                    return;

                }
                expInfo.HasFivePartDiff = true;
                expInfo.FivePartDiff = exportCSVFormat3;
            }
            string strFileName5 = "";//存储3分类文件名
            if (dataRow5Array.Length > 0)//是否有3分类数据可输出
            {
                if (ChooseFileName(ref strFileName5, 0))//导出3分类数据
                {
                   

                    // The two exports must go to different files; the comparison ignores case
                    // because Windows paths do.
                    if (string.Compare(strFileName5, strFileName3, true) != 0)
                    {
                        exportCSVFormat5.FileName = strFileName5;
                    }
                    else
                    {
                        string message = ResourceManager.GetString("BatchProcess.FileNameRepeat.Message");
                        MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Reached only after a distinct file name was chosen.
                    expInfo.HasThreePartDiff = true;
                    expInfo.ThreePartDiff = exportCSVFormat5;

                }
                else
                {
                    return;
                }
            }

            // Reached only when neither class has rows.
            if (!expInfo.HasFivePartDiff && !expInfo.HasThreePartDiff)//当不存在导出3分类报告，也不存在5分类报告时
            {
                return;
            }

            //启动线程处理数据，并绘制进度条
            ParameterizedThreadStart pts = new ParameterizedThreadStart(ThreadExport);
            // A dedicated thread, not a pool thread, does the export; expInfo is its only
            // argument.
            Thread thd = new Thread(pts);
            // The worker thread closes exportDlg through BeginInvoke, so ShowDialog below returns
            // when the export finishes.
            thd.Start(expInfo);
            //据说窗体必须在创建它的线程中运行，但是我要对话框应该肯定可以了。
            //其实就是为了一个进度条，好说歹说搞个动画吧。。。
            exportDlg = new BusyWaitingDlg();
            exportDlg.lblWaitingNotice.Text = ResourceManager.GetString("BatchProcess.lbl_WaitingDlg.Text");
            // Cancel is disabled because nothing stops the export thread once it has started.
            exportDlg.btnCancel.Enabled = false;
            // Blocks until CloseBusyDlg closes the dialog, posted by the worker through
            // BeginInvoke.
            exportDlg.ShowDialog();
            // Abort is set by CloseBusyDlg when either file failed.
            if (exportDlg.DialogResult == DialogResult.Abort)
            {
                String message = ResourceManager.GetString("BatchProcess.ExportFileFailed.Message.Text");
                MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private delegate void CLOSEBUSYDLG(bool HasError);

        /// <summary>
        /// Runs on the UI thread, posted there by ThreadExport through BeginInvoke.
        /// </summary>
        private void CloseBusyDlg(bool HasError)
        {
            if (HasError)
            {
                // Abort is set before Close so btnExport_Click can tell a failed export from a
                // normal finish.
                exportDlg.DialogResult = DialogResult.Abort;
            }
            exportDlg.Close();
        }

        private void ThreadExport(Object param)
        {
            //首先获取开始时间，存为一个变量
            DateTime tick0 = DateTime.Now;
            // A null or wrongly typed argument writes nothing and counts as success after the
            // minimum wait.
            ExportInfo info = param as ExportInfo;
            //方便错误处理
            bool success0 = true;
            bool success1 = true;

            //配置参数
            if (info != null)
            {
                if (info.HasThreePartDiff)
                {
                    // The ClassCode 0 file is written first, although its name was chosen second.
                    success0 = ExportToCSVFile(info.ThreePartDiff);
                }

                // The second file is only written if the first succeeded.
                if (success0 && info.HasFivePartDiff)
                {
                    success1 = ExportToCSVFile(info.FivePartDiff);
                }
            }

            //计算执行过程耗掉的时间，不足200ms就休息一会直到200ms到来。
            DateTime tick1 = DateTime.Now;
            TimeSpan tickSpan = tick1 - tick0;
            // The worker waits at least 200 ms in total so the dialog is shown before it is
            // closed. For an export taking 50 ms it sleeps 150 ms more.
            if (tickSpan.TotalMilliseconds < 200)
            {
                Thread.Sleep(200 - (int)tickSpan.TotalMilliseconds);
            }

            bool abort = false;
            // If either file fails, the dialog result becomes Abort.
            if (success1 == false || success0 == false)//文件有问题
            {
                abort = true;
            }
            CLOSEBUSYDLG stw = new CLOSEBUSYDLG(this.CloseBusyDlg);
            object[] parms;
            parms = new object[1] { abort };
            // BeginInvoke posts the close to the UI thread that owns exportDlg.
            this.BeginInvoke(stw, parms);
        }

        /// <summary>
        /// 指定导出文件名
        /// </summary>
        /// <param name="FileName">文件名</param>
        /// <param name="classCode">标本类型（五分类、三分类）</param>
        /// <returns>是否选择成功</returns>
        private bool ChooseFileName(ref string FileName, int classCode)
        {
            // Returns true with the chosen path, or false with an empty name when the user
            // cancels.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSV(*.csv)|*.csv";
            sfd.FilterIndex = 1;
            sfd.RestoreDirectory = true;
            bool defresult = false;//标示是否选择导出的文件名
            // classCode only picks the dialog title: 0 gives the three-part title and 1 the
            // five-part one; any other value keeps the default title.
            switch (classCode)
            {
                //三分类
                case 0: sfd.Title = ResourceManager.GetString("BatchProcess.ExportFileTitleThree.Text");
                    break;
                //五分类
                case 1: sfd.Title = ResourceManager.GetString("BatchProcess.ExportFileTitleFive.Text");
                    break;

            }

            if (DialogResult.OK == sfd.ShowDialog())
            {
                FileName = sfd.FileName;
                defresult = true;
            }
            else
            {
                FileName = "";
                defresult = false;
            }
            return defresult;
        }

        /// <summary>
        /// 将ReportQueryForm上表格的数据导出来做备份，集中导出
        /// </summary>
        /// <param name="Param">导出文件的信息</param>
        private bool ExportToCSVFile(ExportCSVFormat Param)
        {
            // Writes one CSV file: a header line, then one line per row with quoted basic fields
            // followed by quoted item results. Returns false when the argument is null or an
            // existing file cannot be deleted.
            bool result = false;
            ExportCSVFormat  param = Param as ExportCSVFormat;
            if (param == null)
            {
                return false;
            }

            //判断文件是否存在，存在则删除
            string FileName = param.FileName;
            bool deleteResult = true;
            try
            {
                // An existing file is deleted first; if that fails the export returns false
                // without writing.
                if (File.Exists(FileName))
                {
                    File.Delete(FileName);
                }
            }
            catch (Exception e)
            {
                ExceptionLog.WriteToLogFile(e);
                deleteResult = false;
            }

            // The delete failure has already been logged by the catch above.
            if (deleteResult == false)
            {
                return false;
            }

            

            // The rows, item order and basic columns all come from the ExportCSVFormat built in
            // btnExport_Click.
            DataRow[] rows = param.selRows;
           
            List<NameUnit> ItemSelectSequence = param.ResultListOrder;
           

            List<BasicInfoDgvUnit> DgvSelectSequence = param.BasicInfoOrder;


            // One converter serves every row of this file.
            UnitConvert unitConvert = new UnitConvert();

            FileStream fileStream = null;

            StreamWriter fileWrite = null;
            string LineBreakSymbol = System.Environment.NewLine;
            try
            {
                // FileMode.Create creates the file, or truncates one that appeared again after the
                // delete.
                fileStream = new FileStream(FileName, FileMode.Create, FileAccess.Write);
                // Encoding.Default is the system ANSI code page, so the file opens correctly in
                // spreadsheet tools using the same locale.
                fileWrite = new StreamWriter(fileStream, System.Text.Encoding.Default);

                //导出列头
                for (int i = 0; i < DgvSelectSequence.Count; i++)//基本资料
                {
                    fileWrite.Write(DgvSelectSequence[i].HeaderName);
                    fileWrite.Write(",");//csv文件的数据用","线和起来

                }
                for (int i = 0; i < ItemSelectSequence.Count; i++)
                {
                    // Item headers are the item code and default unit joined by a space. Every
                    // header, like every field, ends with a comma, so each line ends in a trailing
                    // comma. Example: basic headers Name and Age plus item X with unit u give
                    // Name,Age,X u,
                    fileWrite.Write(ItemSelectSequence[i].ItemCode +" "+ ItemSelectSequence[i].ItemDefUnit);//导出列头
                    fileWrite.Write(",");//csv文件的数据用","线和起来

                }
                fileWrite.Write(LineBreakSymbol);//每行结束要换行

                //用来为选中行查找相应的项目的结果
                StringBuilder itemSelectExpress = new StringBuilder(50);
                //导出数据
                string slicen = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                // A null or empty row set leaves only the header line.
                if (rows != null && rows.Length > 0)
                {
                    for (int i = 0; i < rows.Length; i++)
                    {

                        string sampleID = rows[i]["SpecimenID"].ToString();//样本id
                        DateTime inspectTime = (DateTime)rows[i]["InspectTime"];//检验时间

                        for (int j = 0; j < DgvSelectSequence.Count; j++)//基本资料
                        {
                            // Each basic value is wrapped in double quotes and followed by a
                            // comma; DateTime values use the column's d or t format, and other
                            // values their ToString text.
                            fileWrite.Write("\"");
                            if (DgvSelectSequence[j].DataType == typeof(DateTime))
                            {
                                DateTime temp = (DateTime)rows[i][DgvSelectSequence[j].Name];
                                fileWrite.Write(temp.ToString(DgvSelectSequence[j].Format));
                            }
                            else
                            {
                                fileWrite.Write(rows[i][DgvSelectSequence[j].Name].ToString());
                            }
                            fileWrite.Write("\",");//csv文件的数据用","线和起来
                        }

                        // Rows without a receive time get only their basic columns before the line
                        // break.
                        if (rows[i]["ReceiveTime"] != System.DBNull.Value)
                        {
                            DateTime receiveTime = (DateTime)rows[i]["ReceiveTime"];
                            DataTable itemResultTable = null;
                            bool success;
                            // The item results are looked up by specimen ID and both times; a
                            // failed lookup leaves only the basic fields on the line.
                            success = IInput.QuerySampleInfo(ref itemResultTable, sampleID, inspectTime, receiveTime);
                            if (success)//如果得到结果
                            {
                                for (int j = 0; j < ItemSelectSequence.Count; j++)
                                {
                                    // Items are written in ResultListOrder order, so each value
                                    // lines up with its header.
                                    NameUnit nameunit = ItemSelectSequence[j];
                                    // The filter builder is reused per item and emptied after each
                                    // one.
                                    itemSelectExpress.AppendFormat("ItemCode = '{0}'", nameunit.ItemCode);
                                    // The filter is ItemCode = 'code' for the current item; only
                                    // the first match is used.
                                    DataRow[] select = itemResultTable.Select(itemSelectExpress.ToString());//选择当前项目,只有一个项目

                                    if (select.Length > 0)
                                    {
                                        string strValue = "";
                                        // strValue stays empty when the stored Value is null,
                                        // which gives an empty quoted field.
                                        if (select[0]["Value"] != System.DBNull.Value)
                                        {
                                            strValue = select[0]["strValue"].ToString();

                                        }

                                        String srcUnit = select[0]["Unit"].ToString();

                                        //进行单位转换并导出
                                        if (param.IsNeedUnitConvert)//是否数据转换成当前语言环境的单位
                                        {
                                            // Units are compared ignoring case; matching units
                                            // skip conversion and only get the local decimal
                                            // separator.
                                            if (string.Compare(srcUnit, nameunit.ItemDefUnit, true) != 0)//相等无需更改
                                            {

                                                if (select[0]["Value"] != System.DBNull.Value)
                                                {
                                                    string message;
                                                    double valueTemp = (double)select[0]["Value"];
                                                    // Convert takes the numeric value and both units and
                                                    // returns the converted text; an empty result
                                                    // triggers the fallback below.
                                                    strValue = unitConvert.Convert(ref valueTemp, srcUnit, nameunit.ItemDefUnit, nameunit.ItemCode, param.ClassCode, out message);
                                                    // An empty conversion result falls back to the
                                                    // stored value with its own unit appended.
                                                    if (strValue == "")
                                                    {
                                                       
                                                        strValue = select[0]["strValue"].ToString().Replace(".", slicen) + select[0]["Unit"].ToString();

                                                    }


                                                }


                                            }
                                            else
                                            {
                                                strValue = strValue.Replace(".", slicen);
                                            }
                                        }
                                        else
                                        {
                                            // A dot in the stored text is replaced by the current
                                            // culture's decimal separator. Example: in a culture
                                            // whose separator is a comma, 4.5 is written as "4,5",
                                            // which stays one field because it is quoted.
                                            strValue = strValue.Replace(".", slicen);
                                        }
                                        fileWrite.Write("\"");
                                        fileWrite.Write(strValue);
                                    }
                                    else
                                    {

                                        // An item missing from the sample still gets an empty
                                        // quoted field, which keeps the columns aligned with the
                                        // header.
                                        fileWrite.Write("\"");
                                    }
                                    fileWrite.Write("\",");//csv文件的数据用","线和起来
                                    // Emptying the builder stops the next item's filter from being
                                    // appended to this one.
                                    itemSelectExpress.Remove(0, itemSelectExpress.Length);

                                }
                            }
                        }

                        fileWrite.Write(LineBreakSymbol);//每行结束要换行
                    }
                }
            }
            catch (Exception e)
            {
                // A write error is logged, and the finally block still closes the writer.
                ExceptionLog.WriteToLogFile(e);
            }
            finally
            {
                if (fileWrite != null)
                    try
                    {
                        // Closing the writer flushes it and closes the underlying file stream.
                        fileWrite.Close();
                        // true is set once the writer closes, even if an exception was logged
                        // while writing.
                        result = true;
                    }
                    catch (IOException)
                    {
                        fileWrite = null;
                    }

            }
            return result;

        }
        #endregion

        #region 界面设计

        /// <summary>
        /// Holds designer components such as savePicMenu so Dispose can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.DataGridView dataGridViewList;
        private System.Windows.Forms.TabControl tabCtlDetails;
        private System.Windows.Forms.TabPage tabPageResult;
        private System.Windows.Forms.TabPage tabPageGraph;
        private System.Windows.Forms.DataGridView dgvInspectResult;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.Panel panelConditions;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCondition;
        private System.Windows.Forms.Label lblRequestOffice;
        private System.Windows.Forms.Label lblGender;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.Label lblDate;
        private System.Windows.Forms.Label lblItemClass;
        private System.Windows.Forms.Label lblSpecimenID;
        private System.Windows.Forms.Label lblPatientID;
        private System.Windows.Forms.Label lblInspector;
        private System.Windows.Forms.TextBox txtSpecimenID;
        private System.Windows.Forms.TextBox txtPatientID;
        private System.Windows.Forms.TextBox txtPatientName;
        private System.Windows.Forms.Label lblDelieverer;
        private System.Windows.Forms.DateTimePicker dateTimePickerStart;
        private System.Windows.Forms.DateTimePicker dateTimePickerEnd;
        private System.Windows.Forms.ComboBox comboItemClass;
        private System.Windows.Forms.ComboBox comboGender;
        private System.Windows.Forms.Button btn_PrintView;
        private System.Windows.Forms.Label lblInstrument;
        private System.Windows.Forms.ComboBox comboInstrument;
        private System.Windows.Forms.ComboBox comboBoxDeliverOffice;
        /// <summary>
        /// Public, unlike the other designer fields, so code outside the form can reach the graph
        /// splitter.
        /// </summary>
        public System.Windows.Forms.SplitContainer splitContainerGraph;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelGraph;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelFlag;
        private System.Windows.Forms.GroupBox groupBoxRbcFlag;
        private System.Windows.Forms.RichTextBox txtRbcFlag;
        private System.Windows.Forms.GroupBox groupBoxPltFlag;
        private System.Windows.Forms.RichTextBox txtPltFlag;
        private System.Windows.Forms.GroupBox groupBoxWbcFlag;
        private System.Windows.Forms.RichTextBox txtWbcFlag;
        private System.Windows.Forms.ComboBox comboBoxDelieverer;
        private System.Windows.Forms.ComboBox comboBoxInspector;
        private System.Windows.Forms.ContextMenuStrip savePicMenu;
        private System.Windows.Forms.ToolStripMenuItem saveAsMenuItem;
        private System.Windows.Forms.Label lblAuditor;
        private System.Windows.Forms.ComboBox comboBoxAuditor;
        private System.Windows.Forms.DataGridViewTextBoxColumn Code;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private System.Windows.Forms.DataGridViewTextBoxColumn Unit;
        private System.Windows.Forms.DataGridViewTextBoxColumn Hint;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReferenceValue;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.Label lblOwnerName;
        private System.Windows.Forms.TextBox txtOwnerName;
        private System.Windows.Forms.Label lblSpecies;
        private System.Windows.Forms.ComboBox comboSpecies;

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose; the base call then releases the
            // form and its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化界面控件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportQueryForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btn_PrintView = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.panelConditions = new System.Windows.Forms.Panel();
            this.tableLayoutPanelCondition = new System.Windows.Forms.TableLayoutPanel();
            this.lblOwnerName = new System.Windows.Forms.Label();
            this.lblAuditor = new System.Windows.Forms.Label();
            this.lblDate = new System.Windows.Forms.Label();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dateTimePickerEnd = new System.Windows.Forms.DateTimePicker();
            this.lblName = new System.Windows.Forms.Label();
            this.txtPatientName = new System.Windows.Forms.TextBox();
            this.lblGender = new System.Windows.Forms.Label();
            this.comboGender = new System.Windows.Forms.ComboBox();
            this.lblRequestOffice = new System.Windows.Forms.Label();
            this.comboBoxDeliverOffice = new System.Windows.Forms.ComboBox();
            this.lblDelieverer = new System.Windows.Forms.Label();
            this.comboBoxDelieverer = new System.Windows.Forms.ComboBox();
            this.lblInspector = new System.Windows.Forms.Label();
            this.comboBoxInspector = new System.Windows.Forms.ComboBox();
            this.comboBoxAuditor = new System.Windows.Forms.ComboBox();
            this.txtOwnerName = new System.Windows.Forms.TextBox();
            this.lblSpecies = new System.Windows.Forms.Label();
            this.comboSpecies = new System.Windows.Forms.ComboBox();
            this.comboItemClass = new System.Windows.Forms.ComboBox();
            this.lblItemClass = new System.Windows.Forms.Label();
            this.comboInstrument = new System.Windows.Forms.ComboBox();
            this.lblInstrument = new System.Windows.Forms.Label();
            this.lblSpecimenID = new System.Windows.Forms.Label();
            this.txtSpecimenID = new System.Windows.Forms.TextBox();
            this.lblPatientID = new System.Windows.Forms.Label();
            this.txtPatientID = new System.Windows.Forms.TextBox();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.dataGridViewList = new System.Windows.Forms.DataGridView();
            this.tabCtlDetails = new System.Windows.Forms.TabControl();
            this.tabPageResult = new System.Windows.Forms.TabPage();
            this.dgvInspectResult = new System.Windows.Forms.DataGridView();
            this.Code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Hint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AlarmFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReferenceValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageGraph = new System.Windows.Forms.TabPage();
            this.splitContainerGraph = new System.Windows.Forms.SplitContainer();
            this.flowLayoutPanelGraph = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanelFlag = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBoxWbcFlag = new System.Windows.Forms.GroupBox();
            this.txtWbcFlag = new System.Windows.Forms.RichTextBox();
            this.groupBoxRbcFlag = new System.Windows.Forms.GroupBox();
            this.txtRbcFlag = new System.Windows.Forms.RichTextBox();
            this.groupBoxPltFlag = new System.Windows.Forms.GroupBox();
            this.txtPltFlag = new System.Windows.Forms.RichTextBox();
            this.savePicMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.panelConditions.SuspendLayout();
            this.tableLayoutPanelCondition.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).BeginInit();
            this.tabCtlDetails.SuspendLayout();
            this.tabPageResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvInspectResult)).BeginInit();
            this.tabPageGraph.SuspendLayout();
            this.splitContainerGraph.Panel1.SuspendLayout();
            this.splitContainerGraph.Panel2.SuspendLayout();
            this.splitContainerGraph.SuspendLayout();
            this.flowLayoutPanelFlag.SuspendLayout();
            this.groupBoxWbcFlag.SuspendLayout();
            this.groupBoxRbcFlag.SuspendLayout();
            this.groupBoxPltFlag.SuspendLayout();
            this.savePicMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.panelConditions, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.splitContainer, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 107F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 51F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(1028, 682);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnExport);
            this.buttonPanel.Controls.Add(this.btn_PrintView);
            this.buttonPanel.Controls.Add(this.btnExit);
            this.buttonPanel.Controls.Add(this.btnPrint);
            this.buttonPanel.Controls.Add(this.btnQuery);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 634);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(1022, 45);
            this.buttonPanel.TabIndex = 3;
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.Location = new System.Drawing.Point(458, 3);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(85, 36);
            this.btnExport.TabIndex = 5;
            this.btnExport.Text = "导出";
            this.btnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Visible = false;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btn_PrintView
            // 
            this.btn_PrintView.Image = ((System.Drawing.Image)(resources.GetObject("btn_PrintView.Image")));
            this.btn_PrintView.Location = new System.Drawing.Point(252, 3);
            this.btn_PrintView.Name = "btn_PrintView";
            this.btn_PrintView.Size = new System.Drawing.Size(85, 36);
            this.btn_PrintView.TabIndex = 2;
            this.btn_PrintView.Text = "预览";
            this.btn_PrintView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_PrintView.UseVisualStyleBackColor = true;
            this.btn_PrintView.Click += new System.EventHandler(this.btn_PrintView_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(356, 3);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(85, 36);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Location = new System.Drawing.Point(144, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(85, 36);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "打印";
            this.btnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Image = ((System.Drawing.Image)(resources.GetObject("btnQuery.Image")));
            this.btnQuery.Location = new System.Drawing.Point(36, 3);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(85, 36);
            this.btnQuery.TabIndex = 0;
            this.btnQuery.Text = "查询";
            this.btnQuery.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // panelConditions
            // 
            this.panelConditions.Controls.Add(this.tableLayoutPanelCondition);
            this.panelConditions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelConditions.Location = new System.Drawing.Point(3, 3);
            this.panelConditions.Name = "panelConditions";
            this.panelConditions.Size = new System.Drawing.Size(1022, 101);
            this.panelConditions.TabIndex = 2;
            // 
            // tableLayoutPanelCondition
            // 
            this.tableLayoutPanelCondition.AutoScroll = true;
            this.tableLayoutPanelCondition.ColumnCount = 13;
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 73F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 97F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 71F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelCondition.Controls.Add(this.lblOwnerName, 0, 2);
            this.tableLayoutPanelCondition.Controls.Add(this.lblAuditor, 10, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblDate, 0, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerStart, 1, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblTo, 2, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.dateTimePickerEnd, 3, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblName, 0, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.txtPatientName, 1, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblGender, 2, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboGender, 3, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblRequestOffice, 4, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboBoxDeliverOffice, 5, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblDelieverer, 6, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboBoxDelieverer, 7, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblInspector, 8, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboBoxInspector, 9, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboBoxAuditor, 11, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.txtOwnerName, 1, 2);
            this.tableLayoutPanelCondition.Controls.Add(this.lblSpecies, 2, 2);
            this.tableLayoutPanelCondition.Controls.Add(this.comboSpecies, 3, 2);
            this.tableLayoutPanelCondition.Controls.Add(this.comboInstrument, 5, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblSpecimenID, 6, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.txtSpecimenID, 7, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblPatientID, 8, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.txtPatientID, 9, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblItemClass, 10, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboItemClass, 11, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblInstrument, 4, 0);
            this.tableLayoutPanelCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCondition.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelCondition.Name = "tableLayoutPanelCondition";
            this.tableLayoutPanelCondition.RowCount = 3;
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.68317F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.66337F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelCondition.Size = new System.Drawing.Size(1022, 101);
            this.tableLayoutPanelCondition.TabIndex = 0;
            // 
            // lblOwnerName
            // 
            this.lblOwnerName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblOwnerName.AutoSize = true;
            this.lblOwnerName.Location = new System.Drawing.Point(23, 77);
            this.lblOwnerName.Name = "lblOwnerName";
            this.lblOwnerName.Size = new System.Drawing.Size(47, 12);
            this.lblOwnerName.TabIndex = 15;
            this.lblOwnerName.Text = "#主人名";
            // 
            // lblAuditor
            // 
            this.lblAuditor.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAuditor.AutoSize = true;
            this.lblAuditor.Location = new System.Drawing.Point(864, 43);
            this.lblAuditor.Name = "lblAuditor";
            this.lblAuditor.Size = new System.Drawing.Size(41, 12);
            this.lblAuditor.TabIndex = 14;
            this.lblAuditor.Text = "审核者";
            // 
            // lblDate
            // 
            this.lblDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDate.AutoSize = true;
            this.lblDate.Location = new System.Drawing.Point(41, 10);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(29, 12);
            this.lblDate.TabIndex = 2;
            this.lblDate.Text = "日期";
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dateTimePickerStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerStart.Location = new System.Drawing.Point(76, 5);
            this.dateTimePickerStart.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(84, 21);
            this.dateTimePickerStart.TabIndex = 0;
            // 
            // lblTo
            // 
            this.lblTo.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(191, 10);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(11, 12);
            this.lblTo.TabIndex = 4;
            this.lblTo.Text = "-";
            // 
            // dateTimePickerEnd
            // 
            this.dateTimePickerEnd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dateTimePickerEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEnd.Location = new System.Drawing.Point(237, 5);
            this.dateTimePickerEnd.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dateTimePickerEnd.Name = "dateTimePickerEnd";
            this.dateTimePickerEnd.Size = new System.Drawing.Size(88, 21);
            this.dateTimePickerEnd.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(41, 43);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(29, 12);
            this.lblName.TabIndex = 5;
            this.lblName.Text = "姓名";
            // 
            // txtPatientName
            // 
            this.txtPatientName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPatientName.Location = new System.Drawing.Point(76, 38);
            this.txtPatientName.MaxLength = 50;
            this.txtPatientName.Name = "txtPatientName";
            this.txtPatientName.Size = new System.Drawing.Size(84, 21);
            this.txtPatientName.TabIndex = 6;
            // 
            // lblGender
            // 
            this.lblGender.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblGender.AutoSize = true;
            this.lblGender.Location = new System.Drawing.Point(199, 43);
            this.lblGender.Name = "lblGender";
            this.lblGender.Size = new System.Drawing.Size(29, 12);
            this.lblGender.TabIndex = 7;
            this.lblGender.Text = "性别";
            // 
            // comboGender
            // 
            this.comboGender.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboGender.FormattingEnabled = true;
            this.comboGender.Location = new System.Drawing.Point(237, 39);
            this.comboGender.MaxLength = 10;
            this.comboGender.Name = "comboGender";
            this.comboGender.Size = new System.Drawing.Size(88, 20);
            this.comboGender.TabIndex = 7;
            // 
            // lblRequestOffice
            // 
            this.lblRequestOffice.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblRequestOffice.AutoSize = true;
            this.lblRequestOffice.Location = new System.Drawing.Point(374, 43);
            this.lblRequestOffice.Name = "lblRequestOffice";
            this.lblRequestOffice.Size = new System.Drawing.Size(29, 12);
            this.lblRequestOffice.TabIndex = 8;
            this.lblRequestOffice.Text = "科室";
            // 
            // comboBoxDeliverOffice
            // 
            this.comboBoxDeliverOffice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDeliverOffice.FormattingEnabled = true;
            this.comboBoxDeliverOffice.Location = new System.Drawing.Point(409, 39);
            this.comboBoxDeliverOffice.MaxLength = 20;
            this.comboBoxDeliverOffice.Name = "comboBoxDeliverOffice";
            this.comboBoxDeliverOffice.Size = new System.Drawing.Size(91, 20);
            this.comboBoxDeliverOffice.TabIndex = 8;
            // 
            // lblDelieverer
            // 
            this.lblDelieverer.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblDelieverer.AutoSize = true;
            this.lblDelieverer.Location = new System.Drawing.Point(533, 43);
            this.lblDelieverer.Name = "lblDelieverer";
            this.lblDelieverer.Size = new System.Drawing.Size(41, 12);
            this.lblDelieverer.TabIndex = 9;
            this.lblDelieverer.Text = "送检者";
            // 
            // comboBoxDelieverer
            // 
            this.comboBoxDelieverer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxDelieverer.FormattingEnabled = true;
            this.comboBoxDelieverer.Location = new System.Drawing.Point(580, 39);
            this.comboBoxDelieverer.MaxLength = 50;
            this.comboBoxDelieverer.Name = "comboBoxDelieverer";
            this.comboBoxDelieverer.Size = new System.Drawing.Size(86, 20);
            this.comboBoxDelieverer.TabIndex = 9;
            // 
            // lblInspector
            // 
            this.lblInspector.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInspector.AutoSize = true;
            this.lblInspector.Location = new System.Drawing.Point(696, 43);
            this.lblInspector.Name = "lblInspector";
            this.lblInspector.Size = new System.Drawing.Size(41, 12);
            this.lblInspector.TabIndex = 10;
            this.lblInspector.Text = "检验者";
            // 
            // comboBoxInspector
            // 
            this.comboBoxInspector.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxInspector.FormattingEnabled = true;
            this.comboBoxInspector.Location = new System.Drawing.Point(743, 39);
            this.comboBoxInspector.MaxLength = 50;
            this.comboBoxInspector.Name = "comboBoxInspector";
            this.comboBoxInspector.Size = new System.Drawing.Size(88, 20);
            this.comboBoxInspector.TabIndex = 10;
            // 
            // comboBoxAuditor
            // 
            this.comboBoxAuditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxAuditor.FormattingEnabled = true;
            this.comboBoxAuditor.Location = new System.Drawing.Point(911, 39);
            this.comboBoxAuditor.MaxLength = 50;
            this.comboBoxAuditor.Name = "comboBoxAuditor";
            this.comboBoxAuditor.Size = new System.Drawing.Size(86, 20);
            this.comboBoxAuditor.TabIndex = 11;
            // 
            // txtOwnerName
            // 
            this.txtOwnerName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtOwnerName.Location = new System.Drawing.Point(76, 73);
            this.txtOwnerName.MaxLength = 50;
            this.txtOwnerName.Name = "txtOwnerName";
            this.txtOwnerName.Size = new System.Drawing.Size(84, 21);
            this.txtOwnerName.TabIndex = 16;
            // 
            // lblSpecies
            // 
            this.lblSpecies.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSpecies.AutoSize = true;
            this.lblSpecies.Location = new System.Drawing.Point(169, 77);
            this.lblSpecies.Name = "lblSpecies";
            this.lblSpecies.Size = new System.Drawing.Size(59, 12);
            this.lblSpecies.TabIndex = 17;
            this.lblSpecies.Text = "#动物类型";
            // 
            // comboSpecies
            // 
            this.comboSpecies.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.comboSpecies.FormattingEnabled = true;
            this.comboSpecies.Location = new System.Drawing.Point(237, 73);
            this.comboSpecies.MaxLength = 10;
            this.comboSpecies.Name = "comboSpecies";
            this.comboSpecies.Size = new System.Drawing.Size(88, 20);
            this.comboSpecies.TabIndex = 18;
            // 
            // comboItemClass
            // 
            this.comboItemClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboItemClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboItemClass.FormattingEnabled = true;
            this.comboItemClass.Location = new System.Drawing.Point(911, 6);
            this.comboItemClass.Name = "comboItemClass";
            this.comboItemClass.Size = new System.Drawing.Size(86, 20);
            this.comboItemClass.TabIndex = 2;
            this.comboItemClass.Visible = false;
            // 
            // lblItemClass
            // 
            this.lblItemClass.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblItemClass.AutoSize = true;
            this.lblItemClass.Location = new System.Drawing.Point(840, 10);
            this.lblItemClass.Name = "lblItemClass";
            this.lblItemClass.Size = new System.Drawing.Size(65, 12);
            this.lblItemClass.TabIndex = 0;
            this.lblItemClass.Text = "大项目类别";
            this.lblItemClass.Visible = false;
            // 
            // comboInstrument
            // 
            this.comboInstrument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstrument.FormattingEnabled = true;
            this.comboInstrument.Location = new System.Drawing.Point(409, 6);
            this.comboInstrument.Name = "comboInstrument";
            this.comboInstrument.Size = new System.Drawing.Size(91, 20);
            this.comboInstrument.TabIndex = 3;
            // 
            // lblInstrument
            // 
            this.lblInstrument.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInstrument.AutoSize = true;
            this.lblInstrument.Location = new System.Drawing.Point(350, 10);
            this.lblInstrument.Name = "lblInstrument";
            this.lblInstrument.Size = new System.Drawing.Size(53, 12);
            this.lblInstrument.TabIndex = 11;
            this.lblInstrument.Text = "仪器名称";
            // 
            // lblSpecimenID
            // 
            this.lblSpecimenID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblSpecimenID.AutoSize = true;
            this.lblSpecimenID.Location = new System.Drawing.Point(533, 10);
            this.lblSpecimenID.Name = "lblSpecimenID";
            this.lblSpecimenID.Size = new System.Drawing.Size(41, 12);
            this.lblSpecimenID.TabIndex = 1;
            this.lblSpecimenID.Text = "标本号";
            // 
            // txtSpecimenID
            // 
            this.txtSpecimenID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSpecimenID.Location = new System.Drawing.Point(580, 5);
            this.txtSpecimenID.MaxLength = 25;
            this.txtSpecimenID.Name = "txtSpecimenID";
            this.txtSpecimenID.Size = new System.Drawing.Size(86, 21);
            this.txtSpecimenID.TabIndex = 4;
            // 
            // lblPatientID
            // 
            this.lblPatientID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPatientID.AutoSize = true;
            this.lblPatientID.Location = new System.Drawing.Point(696, 10);
            this.lblPatientID.Name = "lblPatientID";
            this.lblPatientID.Size = new System.Drawing.Size(41, 12);
            this.lblPatientID.TabIndex = 3;
            this.lblPatientID.Text = "病历号";
            // 
            // txtPatientID
            // 
            this.txtPatientID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPatientID.Location = new System.Drawing.Point(743, 5);
            this.txtPatientID.MaxLength = 25;
            this.txtPatientID.Name = "txtPatientID";
            this.txtPatientID.Size = new System.Drawing.Size(88, 21);
            this.txtPatientID.TabIndex = 5;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(3, 110);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.dataGridViewList);
            this.splitContainer.Panel2.Controls.Add(this.tabCtlDetails);
            this.splitContainer.Size = new System.Drawing.Size(1022, 518);
            this.splitContainer.SplitterDistance = 589;
            this.splitContainer.TabIndex = 1;
            this.splitContainer.TabStop = false;
            // 
            // dataGridViewList
            // 
            this.dataGridViewList.AllowUserToAddRows = false;
            this.dataGridViewList.AllowUserToDeleteRows = false;
            this.dataGridViewList.AllowUserToResizeRows = false;
            this.dataGridViewList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridViewList.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewList.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewList.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewList.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewList.MultiSelect = false;
            this.dataGridViewList.Name = "dataGridViewList";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewList.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewList.RowHeadersVisible = false;
            this.dataGridViewList.RowTemplate.Height = 23;
            this.dataGridViewList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewList.Size = new System.Drawing.Size(589, 518);
            this.dataGridViewList.TabIndex = 0;
            this.dataGridViewList.TabStop = false;
            // 
            // tabCtlDetails
            // 
            this.tabCtlDetails.Controls.Add(this.tabPageResult);
            this.tabCtlDetails.Controls.Add(this.tabPageGraph);
            this.tabCtlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabCtlDetails.Location = new System.Drawing.Point(0, 0);
            this.tabCtlDetails.Name = "tabCtlDetails";
            this.tabCtlDetails.SelectedIndex = 0;
            this.tabCtlDetails.Size = new System.Drawing.Size(429, 518);
            this.tabCtlDetails.TabIndex = 0;
            this.tabCtlDetails.TabStop = false;
            // 
            // tabPageResult
            // 
            this.tabPageResult.Controls.Add(this.dgvInspectResult);
            this.tabPageResult.Location = new System.Drawing.Point(4, 22);
            this.tabPageResult.Name = "tabPageResult";
            this.tabPageResult.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageResult.Size = new System.Drawing.Size(421, 492);
            this.tabPageResult.TabIndex = 0;
            this.tabPageResult.Text = "结果";
            this.tabPageResult.UseVisualStyleBackColor = true;
            // 
            // dgvInspectResult
            // 
            this.dgvInspectResult.AllowUserToAddRows = false;
            this.dgvInspectResult.AllowUserToDeleteRows = false;
            this.dgvInspectResult.AllowUserToOrderColumns = true;
            this.dgvInspectResult.AllowUserToResizeRows = false;
            this.dgvInspectResult.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvInspectResult.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvInspectResult.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvInspectResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvInspectResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Code,
            this.ItemName,
            this.ItemShortName,
            this.Result,
            this.Unit,
            this.Hint,
            this.AlarmFlag,
            this.ReferenceValue});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvInspectResult.DefaultCellStyle = dataGridViewCellStyle5;
            this.dgvInspectResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvInspectResult.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgvInspectResult.GridColor = System.Drawing.SystemColors.Control;
            this.dgvInspectResult.Location = new System.Drawing.Point(3, 3);
            this.dgvInspectResult.Name = "dgvInspectResult";
            this.dgvInspectResult.ReadOnly = true;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvInspectResult.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgvInspectResult.RowHeadersWidth = 4;
            this.dgvInspectResult.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvInspectResult.RowTemplate.Height = 23;
            this.dgvInspectResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvInspectResult.Size = new System.Drawing.Size(415, 486);
            this.dgvInspectResult.TabIndex = 2;
            this.dgvInspectResult.TabStop = false;
            // 
            // Code
            // 
            this.Code.HeaderText = "编号";
            this.Code.Name = "Code";
            this.Code.ReadOnly = true;
            this.Code.Width = 54;
            // 
            // ItemName
            // 
            this.ItemName.HeaderText = "检验项目";
            this.ItemName.Name = "ItemName";
            this.ItemName.ReadOnly = true;
            this.ItemName.Visible = false;
            this.ItemName.Width = 78;
            // 
            // ItemShortName
            // 
            this.ItemShortName.HeaderText = "项目简称";
            this.ItemShortName.Name = "ItemShortName";
            this.ItemShortName.ReadOnly = true;
            this.ItemShortName.Width = 78;
            // 
            // Result
            // 
            this.Result.HeaderText = "检验结果";
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            this.Result.Width = 78;
            // 
            // Unit
            // 
            this.Unit.HeaderText = "单位";
            this.Unit.Name = "Unit";
            this.Unit.ReadOnly = true;
            this.Unit.Width = 54;
            // 
            // Hint
            // 
            this.Hint.HeaderText = "提示";
            this.Hint.Name = "Hint";
            this.Hint.ReadOnly = true;
            this.Hint.Width = 54;
            // 
            // AlarmFlag
            // 
            this.AlarmFlag.HeaderText = "报警";
            this.AlarmFlag.Name = "AlarmFlag";
            this.AlarmFlag.ReadOnly = true;
            this.AlarmFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.AlarmFlag.Width = 35;
            // 
            // ReferenceValue
            // 
            this.ReferenceValue.HeaderText = "参考值";
            this.ReferenceValue.Name = "ReferenceValue";
            this.ReferenceValue.ReadOnly = true;
            this.ReferenceValue.Width = 66;
            // 
            // tabPageGraph
            // 
            this.tabPageGraph.Controls.Add(this.splitContainerGraph);
            this.tabPageGraph.Location = new System.Drawing.Point(4, 22);
            this.tabPageGraph.Name = "tabPageGraph";
            this.tabPageGraph.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGraph.Size = new System.Drawing.Size(421, 492);
            this.tabPageGraph.TabIndex = 1;
            this.tabPageGraph.Text = "图形";
            this.tabPageGraph.UseVisualStyleBackColor = true;
            // 
            // splitContainerGraph
            // 
            this.splitContainerGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerGraph.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerGraph.IsSplitterFixed = true;
            this.splitContainerGraph.Location = new System.Drawing.Point(3, 3);
            this.splitContainerGraph.Name = "splitContainerGraph";
            this.splitContainerGraph.Panel1.Controls.Add(this.flowLayoutPanelGraph);
            this.splitContainerGraph.Panel2.Controls.Add(this.flowLayoutPanelFlag);
            this.splitContainerGraph.Size = new System.Drawing.Size(415, 486);
            this.splitContainerGraph.SplitterDistance = 202;
            this.splitContainerGraph.SplitterWidth = 1;
            this.splitContainerGraph.TabIndex = 8;
            // 
            // flowLayoutPanelGraph
            // 
            this.flowLayoutPanelGraph.AutoScroll = true;
            this.flowLayoutPanelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelGraph.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelGraph.Name = "flowLayoutPanelGraph";
            this.flowLayoutPanelGraph.Size = new System.Drawing.Size(202, 486);
            this.flowLayoutPanelGraph.TabIndex = 6;
            // 
            // flowLayoutPanelFlag
            // 
            this.flowLayoutPanelFlag.AutoScroll = true;
            this.flowLayoutPanelFlag.Controls.Add(this.groupBoxWbcFlag);
            this.flowLayoutPanelFlag.Controls.Add(this.groupBoxRbcFlag);
            this.flowLayoutPanelFlag.Controls.Add(this.groupBoxPltFlag);
            this.flowLayoutPanelFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelFlag.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanelFlag.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelFlag.Name = "flowLayoutPanelFlag";
            this.flowLayoutPanelFlag.Size = new System.Drawing.Size(212, 486);
            this.flowLayoutPanelFlag.TabIndex = 0;
            // 
            // groupBoxWbcFlag
            // 
            this.groupBoxWbcFlag.Controls.Add(this.txtWbcFlag);
            this.groupBoxWbcFlag.Location = new System.Drawing.Point(3, 3);
            this.groupBoxWbcFlag.Name = "groupBoxWbcFlag";
            this.groupBoxWbcFlag.Size = new System.Drawing.Size(180, 120);
            this.groupBoxWbcFlag.TabIndex = 2;
            this.groupBoxWbcFlag.TabStop = false;
            this.groupBoxWbcFlag.Text = "WBC Message";
            // 
            // txtWbcFlag
            // 
            this.txtWbcFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtWbcFlag.Location = new System.Drawing.Point(3, 17);
            this.txtWbcFlag.Name = "txtWbcFlag";
            this.txtWbcFlag.ReadOnly = true;
            this.txtWbcFlag.Size = new System.Drawing.Size(174, 100);
            this.txtWbcFlag.TabIndex = 0;
            this.txtWbcFlag.Text = "";
            this.txtWbcFlag.WordWrap = false;
            // 
            // groupBoxRbcFlag
            // 
            this.groupBoxRbcFlag.Controls.Add(this.txtRbcFlag);
            this.groupBoxRbcFlag.Location = new System.Drawing.Point(3, 129);
            this.groupBoxRbcFlag.Name = "groupBoxRbcFlag";
            this.groupBoxRbcFlag.Size = new System.Drawing.Size(180, 120);
            this.groupBoxRbcFlag.TabIndex = 0;
            this.groupBoxRbcFlag.TabStop = false;
            this.groupBoxRbcFlag.Text = "RBC Message";
            // 
            // txtRbcFlag
            // 
            this.txtRbcFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtRbcFlag.Location = new System.Drawing.Point(3, 17);
            this.txtRbcFlag.Name = "txtRbcFlag";
            this.txtRbcFlag.ReadOnly = true;
            this.txtRbcFlag.Size = new System.Drawing.Size(174, 100);
            this.txtRbcFlag.TabIndex = 1;
            this.txtRbcFlag.Text = "";
            this.txtRbcFlag.WordWrap = false;
            // 
            // groupBoxPltFlag
            // 
            this.groupBoxPltFlag.Controls.Add(this.txtPltFlag);
            this.groupBoxPltFlag.Location = new System.Drawing.Point(3, 255);
            this.groupBoxPltFlag.Name = "groupBoxPltFlag";
            this.groupBoxPltFlag.Size = new System.Drawing.Size(180, 120);
            this.groupBoxPltFlag.TabIndex = 1;
            this.groupBoxPltFlag.TabStop = false;
            this.groupBoxPltFlag.Text = "PLT Message";
            // 
            // txtPltFlag
            // 
            this.txtPltFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtPltFlag.Location = new System.Drawing.Point(3, 17);
            this.txtPltFlag.Name = "txtPltFlag";
            this.txtPltFlag.ReadOnly = true;
            this.txtPltFlag.Size = new System.Drawing.Size(174, 100);
            this.txtPltFlag.TabIndex = 0;
            this.txtPltFlag.Text = "";
            this.txtPltFlag.WordWrap = false;
            // 
            // savePicMenu
            // 
            this.savePicMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsMenuItem});
            this.savePicMenu.Name = "savePicMenu";
            this.savePicMenu.Size = new System.Drawing.Size(122, 26);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Name = "saveAsMenuItem";
            this.saveAsMenuItem.Size = new System.Drawing.Size(121, 22);
            this.saveAsMenuItem.Text = "另存为...";
            this.saveAsMenuItem.Click += new System.EventHandler(this.saveAsMenuItem_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "编号";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 54;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "检验项目";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Visible = false;
            this.dataGridViewTextBoxColumn2.Width = 78;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "项目简称";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 78;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "检验结果";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Width = 78;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.HeaderText = "单位";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 54;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.HeaderText = "提示";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.Width = 54;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.HeaderText = "报警";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn7.Width = 35;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.HeaderText = "参考值";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.Width = 66;
            // 
            // ReportQueryForm
            // 
            this.ClientSize = new System.Drawing.Size(1028, 682);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "ReportQueryForm";
            this.Text = "报告查询";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ReportQueryForm_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.buttonPanel.ResumeLayout(false);
            this.panelConditions.ResumeLayout(false);
            this.tableLayoutPanelCondition.ResumeLayout(false);
            this.tableLayoutPanelCondition.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewList)).EndInit();
            this.tabCtlDetails.ResumeLayout(false);
            this.tabPageResult.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvInspectResult)).EndInit();
            this.tabPageGraph.ResumeLayout(false);
            this.splitContainerGraph.Panel1.ResumeLayout(false);
            this.splitContainerGraph.Panel2.ResumeLayout(false);
            this.splitContainerGraph.ResumeLayout(false);
            this.flowLayoutPanelFlag.ResumeLayout(false);
            this.groupBoxWbcFlag.ResumeLayout(false);
            this.groupBoxRbcFlag.ResumeLayout(false);
            this.groupBoxPltFlag.ResumeLayout(false);
            this.savePicMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
