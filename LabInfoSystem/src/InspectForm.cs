/*
 * Drives the inspection entry screen around one current sample, identified by CurrentSpecimenID
 * and CurrentInspectDate; an empty ID means a new, unsaved sample. The constructor maps each
 * ControlNames key to an input control and its column, then lays out the panes from config. Load
 * fills the combos, wires the list filters, queries the day's samples, starts a new sample and
 * subscribes to instrument result notices. Selecting a list row runs ShowSample, which fills the
 * inputs, reference groups and templates and then ShowResults. Save, audit, delete, result edits
 * and template changes all re-show the current sample. The loading flag suppresses the selection
 * and filter handlers while the form itself changes those controls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Quavito.Controls;
using Quavito.DAL;
using Quavito.RemoteComm;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer.InspectReportManager;
using LabInfoSystem.FunctionLayer.LogManager;
using LabInfoSystem.FunctionLayer.Print;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem
{
    /// <summary>
    /// 检验录入界面（MDI 子窗体）：基本信息录入、当天样本列表、结果、审核、打印
    /// </summary>
    public partial class InspectForm : QuavitoForm
    {
        /// <summary>
        /// 未填写的生日（同 InputManagerEx 用 MinValue 表示空日期）
        /// </summary>
        public static DateTime DefaultBirthday = DateTime.MinValue;

        /// <summary>
        /// Filled in enum order by InitControlDictionary, so each key's integer value equals the
        /// control's position in its arrays; IInput and InitXComboBox read controls and column
        /// names from here.
        /// </summary>
        public Dictionary<ControlNames, ControlInfoEx<Control>> dicControls = new Dictionary<ControlNames, ControlInfoEx<Control>>();

        /// <summary>
        /// Set from the selected list row in ShowSample, and from the date picker when a filter
        /// changes.
        /// </summary>
        public DateTime CurrentInspectDate = DateTime.Today;

        /// <summary>
        /// An empty string marks a new sample; save-on-next, audit, delete, template choice and
        /// print all test for it.
        /// </summary>
        public string CurrentSpecimenID = "";

        /// <summary>
        /// Remembered so comboSpecies_Leave can reload groups for the same instrument.
        /// </summary>
        public int InstrumentModelID;

        /// <summary>
        /// Gets its primary key (SpecimenID, InspectTime) after the first query; Rows.Find in
        /// InitPrintStatus and btnDelete_Click depends on that key.
        /// </summary>
        private DataTable dtSample = new DataTable();       //样本列表数据源
        /// <summary>
        /// Wraps the list grid, dtSample and the count label; list queries, row selection and
        /// audit/print marks go through it.
        /// </summary>
        private SampleListEvent sampleList;
        private IInputMangerEx IInput = new InputManagerEx();
        private IPreparePrintData Iprepare = new PreparePrintData();
        /// <summary>
        /// dgvResult_CellDoubleClick indexes this table by grid row index, which holds because
        /// ShowResults adds grid rows in table order and the grid allows no user adds or deletes.
        /// </summary>
        private DataTable dtFinalResult;                    //结果列表（与 dgvResult 行一一对应）
        /// <summary>
        /// Searched by ItemCode when a result is edited, to choose between updating a stored result
        /// and adding one.
        /// </summary>
        private DataTable dtResult;                         //当前样本的 tblTestResult 行
        private DateTime currentReceiveTime;
        private int currentClassCode;
        private string currentInstrumentModel = "";
        /// <summary>
        /// When true, save, delete, result edits and the reference group box are blocked, and the
        /// audit button shows its cancel text.
        /// </summary>
        private bool currentAudited;
        /// <summary>
        /// Set while the form changes the selection, date picker or inputs itself, so
        /// SelectionChanged and filter handlers neither re-query nor re-show the sample.
        /// </summary>
        private bool loading;
        /// <summary>
        /// comboSpecies_Leave compares against it so groups are reloaded only when the species text
        /// really changed.
        /// </summary>
        private string refGroupSpecies = "";                //参考组列表所属的种属
        /// <summary>
        /// Blood type picked through the appraise box; replaced with a fresh object per sample so
        /// one sample's ABO/RH is not saved to another.
        /// </summary>
        private RHBloodInfo rhInfo = new RHBloodInfo();
        /// <summary>
        /// Kept so HandleDestroyed can remove the same delegate instance it added.
        /// </summary>
        private MessageEventHandlerLab resultArrived;

        /// <summary>
        /// Matches InitPrintStatus so it can be marshalled to the UI thread with Invoke.
        /// </summary>
        private delegate void PrintStatusProc(string sampleNo, DateTime date);

        /// <summary>
        /// InitConfig needs dicControls filled, because it lays out the dictionary's controls;
        /// combo data is loaded later, in Load.
        /// </summary>
        public InspectForm()
        {
            InitializeComponent();
            InitMultiLanguage();
            InitControlDictionary();
            sampleList = new SampleListEvent(dgvSampleList, dtSample, lblCount);
            dgvSampleList.DataSource = dtSample;
            InitConfig(false, false);
        }

        private void InitMultiLanguage()
        {
            this.Text = ResourceManager.GetString("InspectForm.Text");
            Button[] buttons = new Button[] { btnNew, btnSave, btnPrevious, btnNext, btnAudit, btnDelete, btnPrint, btnPreview };
            // Resource strings are newline-separated and matched by position; this one must have
            // at least eight lines, and ShowSample also reads a ninth (index 8) for the audit
            // button.
            string[] texts = ResourceManager.GetString("InspectForm.Buttons.Text").Split('\n');
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Text = texts[i];
            }
            TabPage[] pages = new TabPage[] { tabList, tabGraph, tabTemplate, tabRecollect };
            texts = ResourceManager.GetString("InspectForm.AssistantPages.Text").Split('\n');
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].Text = texts[i];
            }
            // Headers go to columns by index in designer order (IsPrint first), so extra lines
            // past the twelve columns are not allowed; Hint's header is then overwritten from its
            // own resource.
            texts = ResourceManager.GetString("InspectForm.dgvResult.ColumnHeaders").Split('\n');
            for (int i = 0; i < texts.Length; i++)
            {
                dgvResult.Columns[i].HeaderText = texts[i];
            }
            Hint.HeaderText = ResourceManager.GetString("InspectForm.Hint.HeaderText");
        }

        /// <summary>
        /// 录入控件与 tblSpecimenInfo 列的对应，顺序同 ControlNames
        /// </summary>
        private void InitControlDictionary()
        {
            // The two arrays are parallel with ControlNames: index i becomes key (ControlNames)i,
            // so reordering either array or the enum pairs controls with the wrong columns.
            Control[] controls = new Control[] { dateInspectDate, numSpecimenNo, comboSpecies, numPatientNo, txtPatientName, comboGender,
                dtpBirthday, comboAgeType, comboRefGroup, txtOwnerName, comboDeliverOffice, comboSpecimenDeliverer, dTPDrawTime,
                dTPDeliverTime, xComInspector, txtAuditor, txtVeterinarian, comboDignoses, comboRemark, numPatientAge, numRequestNo,
                comboPatientType, comboChargeType, comboPatientDistrict, txtBedNo, comboSpecimenType, comboSpecimenAppraise, comboSpecimenStyle };
            // comboSpecimenStyle, the last entry, gets an empty column name; InitConfig never
            // places it on the form.
            string[] columns = new string[] { "InspectDate", "SpecimenID", "Species", "PatientID", "PatientName", "PatientGender",
                "Birthday", "AgeUnit", "RefGroupID", "OwnerName", "DeliverOffice", "SpecimenDeliverer", "DrawTime",
                "DeliverTime", "Inspector", "Auditor", "Veterinarian", "Diagnosis", "Remark", "PatientAge", "RequestID",
                "PatientType", "ChargeType", "PatientDistrict", "BedNo", "SpecimenType", "SpecimenAppraise", "" };
            for (int i = 0; i < controls.Length; i++)
            {
                dicControls.Add((ControlNames)i, new ControlInfoEx<Control>(controls[i], columns[i]));
            }
            // 年龄与年龄单位一起保存（SaveBasicInfo 读 childControl）
            dicControls[ControlNames.comboAgeType].childControl = numPatientAge;
            dicControls[ControlNames.comboAgeType].ChildColumnName = "PatientAge";

            // numPatientAge is left out of the list given to both wiring calls below, so these
            // GotFocus and KeyDown handlers are attached through the other keys only.
            List<ControlNames> list = new List<ControlNames>(dicControls.Keys);
            list.Remove(ControlNames.numPatientAge);
            IInput.InitializeInputControlEvent(dicControls, list, new EventHandler(InputControl_GotFocus), ControlEvents.GotFocus);
            IInput.InitializeInputControlEvent(dicControls, list, new KeyEventHandler(JalleTec.KeyEnterProcess.KeyEnterSendTab), ControlEvents.KeyDown);
        }

        #region MDIParent 调用
        /// <summary>
        /// 按 App.config（区域位置、结果列、辅助页）与 App.TableSetting（显示的录入项及顺序）布置界面
        /// </summary>
        public void InitConfig(bool reInit, bool inputBloodChanged)
        {
            // RightLeftMid and RightMidLeft put the inputs in splitInput's right panel;
            // LeftRightMid and RightMidLeft put the tabs before the results in collapsSplit. E.g.
            // RightMidLeft: inputs in Panel2, tabs in collapsSplit.Panel1, results in
            // collapsSplit.Panel2.
            PaneLayout layout = App.config.InspectLayout;
            bool inputRight = layout == PaneLayout.RightLeftMid || layout == PaneLayout.RightMidLeft;
            bool assistFirst = layout == PaneLayout.LeftRightMid || layout == PaneLayout.RightMidLeft;
            SplitterPanel inputPanel = inputRight ? splitInput.Panel2 : splitInput.Panel1;
            // Controls.Add moves a control from its current parent, so a later call with reInit
            // relocates these panes instead of duplicating them.
            inputPanel.Controls.Add(tlpFields);
            inputPanel.Controls.Add(pnlButtons);
            (inputRight ? splitInput.Panel1 : splitInput.Panel2).Controls.Add(collapsSplit);
            // Keeps the input side at a fixed width when the window is resized, whichever side it
            // is on.
            splitInput.FixedPanel = inputRight ? FixedPanel.Panel2 : FixedPanel.Panel1;
            (assistFirst ? collapsSplit.Panel1 : collapsSplit.Panel2).Controls.Add(tabAssistant);
            (assistFirst ? collapsSplit.Panel2 : collapsSplit.Panel1).Controls.Add(dgvResult);

            ResultPanelConfig resultCfg = App.config.resultCfg;
            ItemName.Visible = resultCfg.InspectItemColmun;
            ItemShortName.Visible = resultCfg.ItemShortEnColumn;
            Result.Visible = resultCfg.ResultColumn;
            Hint.Visible = resultCfg.HintColumn;
            ReferenceValue.Visible = resultCfg.RefValueColumn;
            IsPrint.Visible = resultCfg.PrintColumn;
            LatestResult1.Visible = LatestResult2.Visible = LatestResult3.Visible = resultCfg.LatestValueColumn;

            AssitantPanelConfig assistCfg = App.config.assistCfg;
            // Pages are cleared and re-added in a fixed order, so hiding one tab never reorders
            // the others.
            tabAssistant.TabPages.Clear();
            TabPage[] pages = new TabPage[] { tabList, tabGraph, tabTemplate, tabRecollect };
            bool[] shown = new bool[] { assistCfg.ListPage, assistCfg.GraphPage, assistCfg.TemplatePage, assistCfg.RecollectPage };
            for (int i = 0; i < pages.Length; i++)
            {
                if (shown[i])
                {
                    tabAssistant.TabPages.Add(pages[i]);
                }
            }

            // 录入项：勾选的按 DisplayOrder 排列；年龄框跟在年龄单位前，样本类型（无对应列）不显示
            tlpFields.SuspendLayout();
            // Everything is detached and every IsUsed reset first, so a control unchecked since
            // the last layout disappears and ends up marked unused.
            tlpFields.Controls.Clear();
            foreach (ControlInfoEx<Control> info in dicControls.Values)
            {
                info.IsUsed = false;
            }
            // Rows with IsChecked true sorted by DisplayOrder; ControlID is cast to ControlNames,
            // so it must use the enum's numbering.
            foreach (DataRow row in App.TableSetting.Select("IsChecked = true", "DisplayOrder ASC"))
            {
                ControlNames name = (ControlNames)row["ControlID"];
                // Because numPatientAge is skipped here, its IsUsed stays false even when it is
                // shown beside the age unit.
                if (name == ControlNames.numPatientAge || name == ControlNames.comboSpecimenStyle)
                {
                    continue;
                }
                if (name == ControlNames.comboAgeType)
                {
                    // The age box's caption comes from SystemSetting.InputControlNames by enum
                    // index, since its own TableSetting row is skipped.
                    AddInputRow(dicControls[ControlNames.numPatientAge], SystemSetting.InputControlNames[(int)ControlNames.numPatientAge]);
                }
                dicControls[name].IsUsed = true;
                AddInputRow(dicControls[name], row["ControlName"].ToString());
            }
            tlpFields.ResumeLayout();

            // Combo data is reloaded only on a re-layout after the blood-input setting changed;
            // the constructor's first call leaves that to Load.
            if (reInit && inputBloodChanged)
            {
                InitComboSources();
            }
        }

        /// <summary>
        /// Each label and control fill the two columns of one table row (110 px caption, rest for
        /// the control); a control's label is created once and reused, with its text updated, on
        /// later layouts.
        /// </summary>
        private void AddInputRow(ControlInfoEx<Control> info, string caption)
        {
            if (info.LableCtrl == null)
            {
                info.LableCtrl = new Label();
                info.LableCtrl.AutoSize = true;
                info.LableCtrl.Margin = new Padding(3, 6, 3, 0);
            }
            info.LableCtrl.Text = caption;
            tlpFields.Controls.Add(info.LableCtrl);
            tlpFields.Controls.Add(info.control);
        }

        /// <summary>
        /// Does nothing unless exactly one row is selected, e.g. right after NewSample has cleared
        /// the selection.
        /// </summary>
        public void UpDateCurrentSampleInfo()
        {
            if (dgvSampleList.SelectedRows.Count == 1)
            {
                ShowSample(dgvSampleList.SelectedRows[0]);
            }
        }

        /// <summary>
        /// 打印线程打印完成后调用，转到界面线程更新列表的打印标记
        /// </summary>
        public void InitPrintStatus(string sampleNo, DateTime date)
        {
            // The print thread calls this; it waits on Invoke to run it on the UI thread, and
            // drops the update when the form has no handle, where Invoke could not run.
            if (InvokeRequired)
            {
                if (IsHandleCreated)
                {
                    Invoke(new PrintStatusProc(InitPrintStatus), sampleNo, date);
                }
                return;
            }
            // Uses dtSample's (SpecimenID, InspectTime) key with the time part dropped; a sample
            // outside the listed day and filters is ignored.
            DataRow dr = dtSample.Rows.Find(new object[] { sampleNo, date.Date });
            if (dr == null)
            {
                return;
            }
            dr["IsPrinted"] = true;
            // The grid row is looked up on its own; -1 means no grid row matches, and only the
            // table value is updated.
            int rowIndex = sampleList.GetRowIndex(sampleNo, date);
            if (rowIndex != -1)
            {
                sampleList.SetPrintInfo(rowIndex);
            }
        }

        /// <summary>
        /// 当前样本仪器型号的模板列表，双击选用
        /// </summary>
        public void ReInitTemplateList()
        {
            // Templates whose TemplateClass equals the current instrument model; on a connection
            // error a message is shown and the previous list stays bound.
            ISqlOperation sqlOp = new CSqlOperation("tblTemplates");
            try
            {
                DataTable dt = sqlOp.Query(new string[] { "TemplateID", "TemplateName" }, "TemplateClass = @TemplateClass",
                    new SqlParameter("@TemplateClass", currentInstrumentModel));
                lstTemplate.DataSource = dt;
                lstTemplate.DisplayMember = "TemplateName";
                lstTemplate.ValueMember = "TemplateID";
            }
            catch (SqlConnectionErrorException ex)
            {
                MessageBox.Show(ex.Detail, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void ReInitInspecorBox()
        {
            InitComboSources();
        }

        /// <summary>
        /// 参考组：该仪器、该种属在 tblRefGroup2 中的组，启用的组（Flag）在前
        /// </summary>
        public void SetRefGroupEnableProperty(int instrumentModelID)
        {
            // Stores the instrument and the species text used, so comboSpecies_Leave can tell when
            // to reload.
            InstrumentModelID = instrumentModelID;
            refGroupSpecies = comboSpecies.Text.Trim();
            ISqlOperation sqlOp = new CSqlOperation("tblRefGroup2");
            DataTable dt = null;
            try
            {
                // Groups for this instrument whose AnimalID is the species code of the typed name;
                // ORDER BY is appended to the WHERE text, so groups with Flag set list first.
                dt = sqlOp.Query(new string[] { "GroupID", "GroupName" },
                    "InstrumentID = @InstrumentID AND AnimalID IN (SELECT SpeciesCode FROM tblSpecies WHERE SpeciesName = @SpeciesName) ORDER BY Flag DESC",
                    new SqlParameter("@InstrumentID", instrumentModelID), new SqlParameter("@SpeciesName", comboSpecies.Text.Trim()));
            }
            catch (SqlConnectionErrorException ex)
            {
                // On a connection error dt stays null, so the box is unbound and disabled instead
                // of showing a message.
                ExceptionLog.WriteToLogFile(ex);
            }
            comboRefGroup.DataSource = dt;
            comboRefGroup.DisplayMember = "GroupName";
            comboRefGroup.ValueMember = "GroupID";
            // Enabled only with at least one group and an unaudited sample.
            comboRefGroup.Enabled = dt != null && dt.Rows.Count > 0 && !currentAudited;
        }

        /// <summary>
        /// Reloads only the result panes, leaving the input fields as they are; used after a result
        /// is edited.
        /// </summary>
        public void RefreshResultDate()
        {
            if (dgvSampleList.SelectedRows.Count == 1)
            {
                ShowResults(dgvSampleList.SelectedRows[0]);
            }
        }
        #endregion

        /// <summary>
        /// Drops every cached combo table before rebuilding, so dictionary edits appear, then binds
        /// the rebuilt data to the combos in dicControls.
        /// </summary>
        private void InitComboSources()
        {
            App.dsxComboBox.Tables.Clear();
            InitXComboBox.InitializeDataSourceEx();
            InitXComboBox.InitializeXhComboBox(dicControls);
        }

        /// <summary>
        /// Filter handlers are attached only after the status and machine boxes are filled, so
        /// filling them triggers no queries.
        /// </summary>
        private void InspectForm_Load(object sender, EventArgs e)
        {
            InitComboSources();
            sampleList.InitComboBox(cboStatus, "InspectForm.SampleList.ComboxStatusInfo.Text");
            sampleList.InitComboBoxMachine(cboMachine, "InspectForm.SampleList.ComboxMachineInfo.Text");
            cboStatus.SelectedIndexChanged += new EventHandler(SampleFilter_Changed);
            cboMachine.SelectedIndexChanged += new EventHandler(SampleFilter_Changed);
            dateInspectDate.ValueChanged += new EventHandler(SampleFilter_Changed);
            dgvSampleList.SelectionChanged += new EventHandler(dgvSampleList_SelectionChanged);
            comboSpecies.Leave += new EventHandler(comboSpecies_Leave);
            // The list is queried first so NewSample can take the next number after the largest
            // one listed.
            QuerySampleList();
            NewSample();

            // 仪器结果由 AlleNia 经 CommObjectLab 通知
            resultArrived = new MessageEventHandlerLab(CommObjectLab_MessageEvent);
            // CommObjectLab is referenced through its class name, so this static event holds the
            // form until HandleDestroyed removes the handler.
            CommObjectLab.MessageEvent += resultArrived;
        }

        /// <summary>
        /// 关闭或释放窗体时不再接收结果通知
        /// </summary>
        private void InspectForm_HandleDestroyed(object sender, EventArgs e)
        {
            CommObjectLab.MessageEvent -= resultArrived;
        }

        private void CommObjectLab_MessageEvent(EventData evtData)
        {
            ReceiveResultInfo recInfo = new ReceiveResultInfo();
            recInfo.InspectDate = evtData.InspectDate;
            recInfo.ReceiveTime = evtData.ReceiveTime;
            recInfo.SampleId = evtData.SampleId;
            recInfo.MachineName = evtData.MachineName;
            Match.ResultMatchBasicInfo(dgvSampleList, dtSample, sampleList, recInfo, IInput);
            // Only the open sample's refresh is posted to the UI thread with BeginInvoke, and only
            // while the form has a handle; the test compares the sample ID alone, not the date.
            if (recInfo.SampleId == CurrentSpecimenID && IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(UpDateCurrentSampleInfo));
            }
        }

        #region 样本列表
        private void SampleFilter_Changed(object sender, EventArgs e)
        {
            // Skipped while loading, since ShowSample sets dateInspectDate and would otherwise
            // reload the list under the selection it is showing.
            if (!loading)
            {
                CurrentInspectDate = dateInspectDate.Value.Date;
                QuerySampleList();
            }
        }

        private void QuerySampleList()
        {
            // Status and machine filters go by index, with the machine text too; the patient-type
            // filter is whatever text is in the patient-type input box.
            sampleList.QuerySampleInfo(dateInspectDate.Value.Date, cboStatus.SelectedIndex,
                dicControls[ControlNames.comboPatientType].control.Text.Trim(), cboMachine.SelectedIndex, cboMachine.Text);
            // Until a query has produced columns there is nothing to key or label.
            if (!dtSample.Columns.Contains("SpecimenID"))
            {
                return;
            }
            // Match 按（样本号，日期）查找行；新行未打印
            if (dtSample.PrimaryKey.Length == 0)
            {
                // Set once; a duplicate (SpecimenID, InspectTime) pair in the table would make
                // this assignment throw.
                dtSample.PrimaryKey = new DataColumn[] { dtSample.Columns["SpecimenID"], dtSample.Columns["InspectTime"] };
            }
            // Rebinding makes the grid generate its columns from the now-filled schema.
            if (dgvSampleList.Columns.Count == 0)
            {
                // 第一次查询才有列，重新绑定生成列表的列
                dgvSampleList.DataSource = null;
                dgvSampleList.DataSource = dtSample;
            }
            dtSample.Columns["IsPrinted"].DefaultValue = false;
            // Only these six columns stay visible; headers come from a resource in the same order,
            // e.g. IsAudited (index 2) takes the third line.
            string[] shown = new string[] { "SpecimenID", "PatientName", "IsAudited", "IsPrinted", "ResultNum", "Instrument" };
            string[] headers = ResourceManager.GetString("InspectForm.SampleList.ColumnHeaders.Text").Split('\n');
            foreach (DataGridViewColumn column in dgvSampleList.Columns)
            {
                int index = Array.IndexOf(shown, column.Name);
                column.Visible = index >= 0;
                if (index >= 0)
                {
                    column.HeaderText = headers[index];
                }
            }
        }

        private void dgvSampleList_SelectionChanged(object sender, EventArgs e)
        {
            // Multi-select is off, so one selected row is the normal case; no selection, as after
            // NewSample, is ignored.
            if (!loading && dgvSampleList.SelectedRows.Count == 1)
            {
                ShowSample(dgvSampleList.SelectedRows[0]);
            }
        }

        /// <summary>
        /// 显示列表中选中样本的基本信息与结果
        /// </summary>
        private void ShowSample(DataGridViewRow row)
        {
            // Kept set for the whole fill so handlers fired by the assignments below don't
            // re-query or recurse; finally clears it even if reading a cell throws.
            loading = true;
            try
            {
                CurrentSpecimenID = row.Cells["SpecimenID"].Value.ToString();
                CurrentInspectDate = (DateTime)row.Cells["InspectTime"].Value;
                // A non-bool value such as DBNull counts as not audited.
                currentAudited = row.Cells["IsAudited"].Value is bool && (bool)row.Cells["IsAudited"].Value;
                currentInstrumentModel = row.Cells["InstrumentModel"].Value.ToString();
                rhInfo = new RHBloodInfo();

                // SetBasicInfo takes an int-keyed copy of the same entries.
                Dictionary<int, ControlInfoEx<Control>> dic = new Dictionary<int, ControlInfoEx<Control>>();
                foreach (KeyValuePair<ControlNames, ControlInfoEx<Control>> pair in dicControls)
                {
                    dic.Add((int)pair.Key, pair.Value);
                }
                // The same reset NewSample uses runs before SetBasicInfo fills the fields for this
                // sample and date.
                IInput.RefreshInputUI(dicControls);
                IInput.SetBasicInfo(dic, CurrentInspectDate, CurrentSpecimenID, currentAudited);
                // Sample number and date are then taken from the list row; the date change would
                // fire SampleFilter_Changed, which loading suppresses.
                numSpecimenNo.Text = CurrentSpecimenID;
                dateInspectDate.Value = CurrentInspectDate;
                txtAuditor.Text = row.Cells["Auditor"].Value.ToString();
                IInput.PatientID = numPatientNo.Text.Trim();

                // Groups depend on this row's instrument and the species just loaded, so this must
                // follow SetBasicInfo; the row's RefGroupID is then selected.
                SetRefGroupEnableProperty(GetInstrumentID(currentInstrumentModel));
                if (row.Cells["RefGroupID"].Value != DBNull.Value)
                {
                    comboRefGroup.SelectedValue = row.Cells["RefGroupID"].Value;
                }
                else
                {
                    // 未定参考组：不显示组名（结果不按任何组比较）
                    comboRefGroup.SelectedIndex = -1;
                }
                ReInitTemplateList();
                // Index 4 is the audit button's own text from InitMultiLanguage; index 8 is shown
                // for audited samples.
                btnAudit.Text = ResourceManager.GetString("InspectForm.Buttons.Text").Split('\n')[currentAudited ? 8 : 4];
                btnDelete.Enabled = !currentAudited;
                ShowResults(row);
            }
            finally
            {
                loading = false;
            }
        }

        /// <summary>
        /// 改了种属：参考组换成该种属在本仪器上的组（保存后按新组比较）
        /// </summary>
        private void comboSpecies_Leave(object sender, EventArgs e)
        {
            // Skipped for a new sample and when the species text is unchanged, e.g. after tabbing
            // through the field without editing.
            if (CurrentSpecimenID != "" && comboSpecies.Text.Trim() != refGroupSpecies)
            {
                SetRefGroupEnableProperty(InstrumentModelID);
            }
        }

        private int GetInstrumentID(string instrumentModel)
        {
            ISqlOperation sqlOp = new CSqlOperation("tblInstrumentTernimal");
            DataTable dt = sqlOp.Query(new string[] { "InstrumentID" }, "InstrumentName = @InstrumentName", new SqlParameter("@InstrumentName", instrumentModel));
            // 0 when no terminal has this name.
            return (dt != null && dt.Rows.Count > 0) ? (int)dt.Rows[0]["InstrumentID"] : 0;
        }

        /// <summary>
        /// 结果（高低提示按参考组着色，前三次结果）、直方图/散点图、报警标志、重新接收的结果
        /// </summary>
        private void ShowResults(DataGridViewRow row)
        {
            // The previous sample's results, pictures, flags and recollect data are cleared first,
            // so a sample with no ReceiveTime shows empty panes.
            dgvResult.Rows.Clear();
            dtFinalResult = null;
            dtResult = null;
            PictureBox[] boxes = new PictureBox[] { picWbc, picRbc, picPlt, picEos, picBaso, picDiff };
            foreach (PictureBox box in boxes)
            {
                box.Image = null;
            }
            txtFlag.Text = "";
            dgvRecollect.DataSource = null;
            if (row.Cells["ReceiveTime"].Value == DBNull.Value)
            {
                return;
            }
            currentReceiveTime = (DateTime)row.Cells["ReceiveTime"].Value;
            // A DBNull template, class code or group becomes -1; template goes by ref and may come
            // back changed.
            int template = row.Cells["DisplayTemplate"].Value == DBNull.Value ? -1 : (int)row.Cells["DisplayTemplate"].Value;
            currentClassCode = row.Cells["ClassCode"].Value == DBNull.Value ? -1 : (int)row.Cells["ClassCode"].Value;
            int groupID = row.Cells["RefGroupID"].Value == DBNull.Value ? -1 : (int)row.Cells["RefGroupID"].Value;
            // InitResultData fills both tables, passed by ref, for this sample, date, receive time
            // and group.
            Iprepare.InitResultData(CurrentSpecimenID, CurrentInspectDate, currentReceiveTime, ref template, currentClassCode, (AgeUnitState)groupID, ref dtFinalResult, ref dtResult);
            foreach (DataRow dr in dtFinalResult.Rows)
            {
                // The first cell ticks every item for printing; the values follow the designer's
                // column order, so this list must change together with the columns.
                int index = dgvResult.Rows.Add(true, dr["ItemName"], dr["ItemShortName"], dr["Result"], dr["Unit"], dr["Hint"], dr["RefValue"],
                    dr["LatestResult1"], dr["LatestResult2"], dr["LatestResult3"], dr["AlarmFlag"], dr["ItemCode"]);
                // 结果颜色也是打印颜色（BuildResultTableFromResultList）；0 为未设颜色，-1 为默认
                int color = (int)dr["HintColor"];
                // HintColor 0 or -1 falls back to the configured normal color; any other value is
                // an ARGB int, e.g. -65536 (0xFFFF0000) is opaque red.
                dgvResult.Rows[index].Cells["Result"].Style.ForeColor = Color.FromArgb(color != 0 && color != -1 ? color : App.config.disResultCfg.NormalColor);
            }

            // Pictures and flags are keyed by sample, date and receive time, so they belong to the
            // same reception as the results.
            DataTable picData = PicManagerHelper.GetPicData(CurrentSpecimenID, CurrentInspectDate.Date, currentReceiveTime);
            if (picData != null && picData.Rows.Count > 0)
            {
                Image[] pics = new Image[6];
                // The six out images are assigned to boxes in parameter order; the row's species
                // is passed through.
                PicManager.DrawPic(picData, out pics[0], out pics[1], out pics[2], out pics[3], out pics[4], out pics[5], row.Cells["Species"].Value.ToString(), false);
                for (int i = 0; i < boxes.Length; i++)
                {
                    boxes[i].Image = pics[i];
                }
            }
            FlagData flag = new FlagData(CurrentSpecimenID, CurrentInspectDate.Date, currentReceiveTime);
            txtFlag.Text = flag.WbcFlag + "\n" + flag.RbcFlag + "\n" + flag.PltFlag;

            DataTable dtRepeat = null;
            // The recollect grid is bound only when GetRepeatSampleInfo returns true; otherwise it
            // stays unbound from the clear above.
            if (InputManagerFunction.GetRepeatSampleInfo(ref dtRepeat, CurrentSpecimenID, CurrentInspectDate))
            {
                dgvRecollect.DataSource = dtRepeat;
            }
        }
        #endregion

        #region 录入
        /// <summary>
        /// 清空录入区，样本号取当天最大样本号的下一个
        /// </summary>
        private void NewSample()
        {
            // Keeps the deselection below from firing ShowSample.
            loading = true;
            foreach (DataGridViewRow row in dgvSampleList.SelectedRows)
            {
                row.Selected = false;
            }
            CurrentSpecimenID = "";
            currentAudited = false;
            rhInfo = new RHBloodInfo();
            IInput.RefreshInputUI(dicControls);
            int max = 0;
            string lastID = "";
            // Finds the largest numeric ID among undeleted rows; non-numeric IDs are ignored. E.g.
            // 7, 12, A3 give lastID 12; with 012 and 12, >= keeps the later row. With no numeric
            // IDs lastID stays empty.
            foreach (DataRow dr in dtSample.Rows)
            {
                int id;
                if (dr.RowState != DataRowState.Deleted && int.TryParse(dr["SpecimenID"].ToString(), out id) && id >= max)
                {
                    max = id;
                    lastID = dr["SpecimenID"].ToString();
                }
            }
            string newID;
            // The next ID is derived from lastID within the box's MaxLength of 20.
            Match.AutoAddSampleID(lastID, numSpecimenNo.MaxLength, out newID);
            numSpecimenNo.Text = newID;
            // Back to the audit text, as a new sample is unaudited.
            btnAudit.Text = ResourceManager.GetString("InspectForm.Buttons.Text").Split('\n')[4];
            btnDelete.Enabled = true;
            dgvResult.Rows.Clear();
            loading = false;
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            NewSample();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveSample();
        }

        /// <summary>
        /// 保存基本信息到 tblSpecimenInfo 并并入样本列表；设置了自动加样本号时转到下一个样本号
        /// </summary>
        private bool SaveSample()
        {
            string sampleID = numSpecimenNo.Text.Trim();
            // Returns false without a message for an empty sample number or an audited sample.
            if (sampleID == "" || currentAudited)
            {
                return false;
            }
            rhInfo.SpecimenID = sampleID;
            rhInfo.Date = dateInspectDate.Value.Date;
            // 血型只在本次录入过时写入，否则保存不动已有的 ABO/RH 结果
            rhInfo.IsUseBloodInput = App.config.sysSetCfg.AllowInputBloodWithBasicInfo && rhInfo.HasChanged;
            if (!IInput.SaveBasicInfo(dicControls, rhInfo))
            {
                // On failure the form keeps its inputs so the user can retry.
                MessageBox.Show(ResourceManager.GetString("InspectForm.SaveFailed.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // 列表行取保存后数据库中的行（BasicInformatinMatch 不带种属、参考组，列表会留着旧值）
            ReceiveResultInfo saved = new ReceiveResultInfo();
            saved.SampleId = sampleID;
            saved.InspectDate = rhInfo.Date;
            Match.ResultInfoMatch(dtSample, saved, IInput);
            // Counted from the grid after the row may have been added.
            lblCount.Text = dgvSampleList.Rows.Count.ToString();
            // Auto-advance only for a new sample: NewSample first clears the form, then the number
            // is replaced by the one derived from the saved ID, so numbering continues from what
            // was just saved rather than from the largest listed.
            if (App.config.sysSetCfg.AutoAddSampleID && CurrentSpecimenID == "")
            {
                NewSample();
                string newID;
                Match.AutoAddSampleID(sampleID, numSpecimenNo.MaxLength, out newID);
                numSpecimenNo.Text = newID;
            }
            else
            {
                // Otherwise the saved row is selected and re-shown.
                sampleList.SetCurrentRowSelected(sampleID, rhInfo.Date);
                UpDateCurrentSampleInfo();
            }
            return true;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // With save-on-next set, only a loaded sample is saved; the move happens even if that
            // save returns false.
            if (App.config.sysSetCfg.ClickNextBeSave && CurrentSpecimenID != "")
            {
                SaveSample();
            }
            InputManagerFunction.NextSample(dgvSampleList);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            if (App.config.sysSetCfg.ClickNextBeSave && CurrentSpecimenID != "")
            {
                SaveSample();
            }
            InputManagerFunction.PreSample(dtSample, dgvSampleList);
        }

        private void InputControl_GotFocus(object sender, EventArgs e)
        {
            // Outside an MDI parent nothing matches, so no hint is shown; if several TableSetting
            // rows share a ControlID, the last one's text stays.
            MDIParent parent = MdiParent as MDIParent;
            foreach (KeyValuePair<ControlNames, ControlInfoEx<Control>> pair in dicControls)
            {
                if (parent != null && (pair.Value.control == sender || pair.Value.childControl == sender))
                {
                    foreach (DataRow row in App.TableSetting.Rows)
                    {
                        if ((ControlNames)row["ControlID"] == pair.Key)
                        {
                            parent.SetStatusInputHint(row["SuggestiveText"].ToString());
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// 设置了与基本信息一起录入血型时，标本评价框录入 ABO/RH 血型
        /// </summary>
        private void comboSpecimenAppraise_DoubleClick(object sender, EventArgs e)
        {
            // Same setting SaveSample checks before writing the blood type.
            if (!App.config.sysSetCfg.AllowInputBloodWithBasicInfo)
            {
                return;
            }
            BloodInputFunction blood = new BloodInputFunction();
            LabInfoSystem.UI.InspectForm.BloodTypeInput dlg = new LabInfoSystem.UI.InspectForm.BloodTypeInput();
            dlg.sampleId = numSpecimenNo.Text.Trim();
            dlg.date = dateInspectDate.Value.Date;
            // The dialog starts from any values already chosen for this sample.
            dlg.tempABO = rhInfo.ABOType;
            dlg.tempRH = rhInfo.RHType;
            dlg.InitComboBoxABO(blood.dtABO, "TypeName", new string[] { "Symbol" });
            dlg.InitComboBoxRH(blood.dtRH, "TypeName", new string[] { "Symbol" });
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                rhInfo.ABOType = dlg.ABOValue;
                rhInfo.RHType = dlg.RHValue;
                // HasChanged makes the next SaveSample write the blood type; the appraise box
                // shows ABO and RH separated by a space.
                rhInfo.HasChanged = true;
                comboSpecimenAppraise.Text = dlg.ABOValue + " " + dlg.RHValue;
            }
        }
        #endregion

        #region 审核、删除、修改结果
        private void btnAudit_Click(object sender, EventArgs e)
        {
            if (CurrentSpecimenID == "")
            {
                return;
            }
            // 设置了双审核时由另一审核人登录确认
            string user = App.userDetail.userName;
            if (App.config.sysSetCfg.DoubleAuditChecked)
            {
                AuditorConfirmDialog dlg = new AuditorConfirmDialog();
                // IsAuditer is true when auditing and false when cancelling an audit.
                dlg.IsAuditer = !currentAudited;
                dlg.Inspector = xComInspector.Text.Trim();
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // The confirming user replaces the logged-in user in the audit call and the log.
                user = dlg.AuditUser.userName;
            }
            // An audited sample toggles back; a failed cancel shows no message, unlike a failed
            // audit.
            if (currentAudited)
            {
                if (IInput.CancelAuditInfo(CurrentSpecimenID, CurrentInspectDate, user))
                {
                    sampleList.SetAuditInfo(CurrentInspectDate, CurrentSpecimenID, false, "");
                    SystemLog.WriteSystemLog(LogSubject.CancelAuditedEvent, user, CurrentSpecimenID);
                }
            }
            else
            {
                string conclusion = "";
                // Unless turned off, the user enters a conclusion first; cancelling that prompt
                // aborts the audit.
                if (!App.config.sysSetCfg.NotShowAuditDialog)
                {
                    InfoInput input = new InfoInput();
                    if (input.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    conclusion = input.txt_Input.Text.Trim();
                }
                bool isAudited;
                // Success needs both the return value and isAudited; either false shows the
                // failure message and leaves the list unchanged.
                if (IInput.SetAuditInfo(user, conclusion, CurrentSpecimenID, CurrentInspectDate, out isAudited) && isAudited)
                {
                    sampleList.SetAuditInfo(CurrentInspectDate, CurrentSpecimenID, true, user);
                    SystemLog.WriteSystemLog(LogSubject.AuditedEvent, user, CurrentSpecimenID);
                }
                else
                {
                    MessageBox.Show(ResourceManager.GetString("InspectForm.AuditFailed.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Runs after success or failure, so button text, delete state and fields match the
            // stored status.
            UpDateCurrentSampleInfo();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // Audited and unsaved samples can't be deleted, and the user must confirm with Yes.
            if (CurrentSpecimenID == "" || currentAudited)
            {
                return;
            }
            if (DialogResult.Yes != MessageBox.Show(ResourceManager.GetString("InspectFormKeyEvents.DeleteSample.Message"), MDIParent.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            if (IInput.DeleteAllInfo(CurrentInspectDate, CurrentSpecimenID))
            {
                SystemLog.WriteSystemLog(LogSubject.DeleteSampleEvent, App.userDetail.userName, CurrentSpecimenID);
                DataRow dr = dtSample.Rows.Find(new object[] { CurrentSpecimenID, CurrentInspectDate.Date });
                // Mono moves the selection while the row is removed: the row going away is not shown (NewSample follows)
                loading = true;
                if (dr != null)
                {
                    // Removing the table row also removes it from the bound grid; loading stays
                    // set until NewSample clears it.
                    dtSample.Rows.Remove(dr);
                }
                lblCount.Text = dgvSampleList.Rows.Count.ToString();
                NewSample();
            }
        }

        /// <summary>
        /// 双击结果修改（无修改权限的用户先由有权限的用户登录）
        /// </summary>
        private void dgvResult_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores header clicks (RowIndex -1), audited samples and samples without results.
            if (e.RowIndex < 0 || currentAudited || dtFinalResult == null)
            {
                return;
            }
            UserDetail user = App.userDetail;
            // A user in neither the auditing nor administrator group must log in as another user,
            // who then becomes the modifier.
            if ((user.userGroupId & (UserGroup.AuditingGroup | UserGroup.AdministratorGroup)) == 0)
            {
                ModifyLongin login = new ModifyLongin();
                if (login.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                user = login.usDetail;
            }
            DataRow finalRow = dtFinalResult.Rows[e.RowIndex];
            modification dlg = new modification();
            dlg.ModifyUser = user;
            dlg.SampleID = CurrentSpecimenID;
            dlg.date = CurrentInspectDate;
            dlg.ReceiveTime = currentReceiveTime;
            dlg.ClassCode = currentClassCode;
            dlg.ItemCode = finalRow["ItemCode"].ToString();
            dlg.Unit = finalRow["Unit"].ToString();
            dlg.rowResult = finalRow;
            // Non-bool values count as false.
            dlg.IsQuality = finalRow["QualitativeRefValue"] is bool && (bool)finalRow["QualitativeRefValue"];
            dlg.IsCommon = finalRow["IsCommon"] is bool && (bool)finalRow["IsCommon"];
            dlg.ResultUnit = dlg.Unit;
            dlg.IsUpDate = false;
            // If the item already has a stored result, the dialog gets its ID and stored unit;
            // otherwise IsUpDate stays false and ResultUnit is the displayed unit.
            foreach (DataRow dr in dtResult.Rows)
            {
                if (dr["ItemCode"].ToString() == dlg.ItemCode)
                {
                    dlg.IsUpDate = true;
                    dlg.ResultID = (int)dr["ID"];
                    dlg.ResultUnit = dr["Unit"].ToString();
                    break;
                }
            }
            // On OK only the results are reloaded.
            if (dlg.ShowWindow(user.userGroupId) == DialogResult.OK)
            {
                RefreshResultDate();
            }
        }

        private void lstTemplate_DoubleClick(object sender, EventArgs e)
        {
            // Needs a loaded sample and an int SelectedValue (TemplateID); the sample is re-shown
            // only if SetUsedTemplate succeeds.
            if (CurrentSpecimenID != "" && lstTemplate.SelectedValue is int
                && IInput.SetUsedTemplate((int)lstTemplate.SelectedValue, CurrentInspectDate, CurrentSpecimenID))
            {
                UpDateCurrentSampleInfo();
            }
        }
        #endregion

        #region 打印
        /// <summary>
        /// 打印（进打印队列）或预览当前样本的报告，结果取自结果列表中勾选打印的项目
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Print and Preview share this handler; the sender chooses the mode and the message
            // texts.
            bool preview = sender == btnPreview;
            if (CurrentSpecimenID == "")
            {
                MessageBox.Show(ResourceManager.GetString(preview ? "InspectForm.printView.ListSelectedIsNull.Message" : "InspectForm.Print.ListSelectedIsNull.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // InitPrintData reads the ticked rows from dgvResult, so an empty grid stops here.
            if (dgvResult.Rows.Count == 0)
            {
                MessageBox.Show(ResourceManager.GetString(preview ? "InspectForm.PrintView.ResultDgvIsNull.Message" : "InspectForm.Print.ResultDgvIsNull.Message"), MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SystemSetDialogConfig cfg = App.config.sysSetCfg;
            PrintData data = new PrintData();
            try
            {
                // Each "do not print" setting is passed negated, e.g. PrintNotPrintException false
                // passes true.
                if (!Iprepare.InitPrintData(ref data, CurrentSpecimenID, CurrentInspectDate, dgvResult, !cfg.PrintNotPrintException, !cfg.PrintNotPrintEditFlag, !cfg.PrintNoPrintReagentInvalidFlag))
                {
                    return;
                }
            }
            catch (InputReportException ex)
            {
                // An InputReportException shows its message and stops; a false return above stops
                // silently.
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (preview)
            {
                MainPrint.PreviewPrint(data);
                return;
            }
            // InQueue is called once per configured copy with the same data, e.g. twice for two
            // copies.
            for (int i = 0; i < PrintSetInfo.GetPrintCopiesNum(); i++)
            {
                PrintQueue.InQueue(data);
            }
        }
        #endregion
    }
}
