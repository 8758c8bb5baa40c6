namespace LabInfoSystem
{
    partial class InspectForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.splitInput = new System.Windows.Forms.SplitContainer();
            this.collapsSplit = new System.Windows.Forms.SplitContainer();
            this.splitContainerGraph = new System.Windows.Forms.SplitContainer();
            this.tlpFields = new System.Windows.Forms.TableLayoutPanel();
            this.pnlButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnAudit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnPreview = new System.Windows.Forms.Button();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.IsPrint = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemShortName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Hint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReferenceValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LatestResult1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LatestResult2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LatestResult3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AlarmFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ItemCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabAssistant = new System.Windows.Forms.TabControl();
            this.tabList = new System.Windows.Forms.TabPage();
            this.tabGraph = new System.Windows.Forms.TabPage();
            this.tabTemplate = new System.Windows.Forms.TabPage();
            this.tabRecollect = new System.Windows.Forms.TabPage();
            this.pnlListTop = new System.Windows.Forms.FlowLayoutPanel();
            this.cboStatus = new System.Windows.Forms.ComboBox();
            this.cboMachine = new System.Windows.Forms.ComboBox();
            this.lblCount = new System.Windows.Forms.Label();
            this.dgvSampleList = new System.Windows.Forms.DataGridView();
            this.flpPics = new System.Windows.Forms.FlowLayoutPanel();
            this.picWbc = new System.Windows.Forms.PictureBox();
            this.picRbc = new System.Windows.Forms.PictureBox();
            this.picPlt = new System.Windows.Forms.PictureBox();
            this.picEos = new System.Windows.Forms.PictureBox();
            this.picBaso = new System.Windows.Forms.PictureBox();
            this.picDiff = new System.Windows.Forms.PictureBox();
            this.txtFlag = new System.Windows.Forms.RichTextBox();
            this.lstTemplate = new System.Windows.Forms.ListBox();
            this.dgvRecollect = new System.Windows.Forms.DataGridView();
            this.dateInspectDate = new System.Windows.Forms.DateTimePicker();
            this.numSpecimenNo = new System.Windows.Forms.TextBox();
            this.comboSpecies = new Quavito.Controls.XhComboBox();
            this.numPatientNo = new System.Windows.Forms.TextBox();
            this.txtPatientName = new System.Windows.Forms.TextBox();
            this.comboGender = new Quavito.Controls.XhComboBox();
            this.dtpBirthday = new Quavito.Controls.RichDateTimePicker();
            this.comboAgeType = new Quavito.Controls.XhComboBox();
            this.comboRefGroup = new System.Windows.Forms.ComboBox();
            this.txtOwnerName = new System.Windows.Forms.TextBox();
            this.comboDeliverOffice = new Quavito.Controls.XhComboBox();
            this.comboSpecimenDeliverer = new Quavito.Controls.XhComboBox();
            this.dTPDrawTime = new Quavito.Controls.RichDateTimePicker();
            this.dTPDeliverTime = new Quavito.Controls.RichDateTimePicker();
            this.xComInspector = new Quavito.Controls.XhComboBox();
            this.txtAuditor = new System.Windows.Forms.TextBox();
            this.txtVeterinarian = new System.Windows.Forms.TextBox();
            this.comboDignoses = new Quavito.Controls.XhComboBox();
            this.comboRemark = new Quavito.Controls.XhComboBox();
            this.numPatientAge = new System.Windows.Forms.TextBox();
            this.numRequestNo = new System.Windows.Forms.TextBox();
            this.comboPatientType = new Quavito.Controls.XhComboBox();
            this.comboChargeType = new Quavito.Controls.XhComboBox();
            this.comboPatientDistrict = new Quavito.Controls.XhComboBox();
            this.txtBedNo = new System.Windows.Forms.TextBox();
            this.comboSpecimenType = new Quavito.Controls.XhComboBox();
            this.comboSpecimenAppraise = new Quavito.Controls.XhComboBox();
            this.comboSpecimenStyle = new Quavito.Controls.XhComboBox();
            this.splitInput.Panel1.SuspendLayout();
            this.splitInput.Panel2.SuspendLayout();
            this.splitInput.SuspendLayout();
            this.collapsSplit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecollect)).BeginInit();
            this.SuspendLayout();
            // 
            // splitInput: 录入区 | 结果区与辅助区
            // 
            this.splitInput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitInput.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitInput.Name = "splitInput";
            this.splitInput.Panel1.Controls.Add(this.tlpFields);
            this.splitInput.Panel1.Controls.Add(this.pnlButtons);
            this.splitInput.Panel2.Controls.Add(this.collapsSplit);
            this.splitInput.Size = new System.Drawing.Size(1000, 640);
            this.splitInput.SplitterDistance = 290;
            // 
            // tlpFields
            // 
            this.tlpFields.AutoScroll = true;
            this.tlpFields.ColumnCount = 2;
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tlpFields.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFields.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFields.Name = "tlpFields";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.btnNew, this.btnSave, this.btnPrevious, this.btnNext, this.btnAudit, this.btnDelete, this.btnPrint, this.btnPreview});
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(290, 96);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(64, 26);
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(64, 26);
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(64, 26);
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(64, 26);
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            this.btnAudit.AutoSize = true;
            this.btnAudit.Name = "btnAudit";
            this.btnAudit.Size = new System.Drawing.Size(64, 26);
            this.btnAudit.Click += new System.EventHandler(this.btnAudit_Click);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(64, 26);
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(64, 26);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(64, 26);
            this.btnPreview.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // 录入控件（标签与顺序由 InitConfig 按 App.TableSetting 排列）
            // 
            this.dateInspectDate.Name = "dateInspectDate";
            this.dateInspectDate.Size = new System.Drawing.Size(140, 21);
            this.dateInspectDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.numSpecimenNo.Name = "numSpecimenNo";
            this.numSpecimenNo.Size = new System.Drawing.Size(140, 21);
            this.numSpecimenNo.MaxLength = 20;
            this.comboSpecies.Name = "comboSpecies";
            this.comboSpecies.Size = new System.Drawing.Size(140, 21);
            this.numPatientNo.Name = "numPatientNo";
            this.numPatientNo.Size = new System.Drawing.Size(140, 21);
            this.txtPatientName.Name = "txtPatientName";
            this.txtPatientName.Size = new System.Drawing.Size(140, 21);
            this.comboGender.Name = "comboGender";
            this.comboGender.Size = new System.Drawing.Size(140, 21);
            this.dtpBirthday.Name = "dtpBirthday";
            this.dtpBirthday.Size = new System.Drawing.Size(140, 21);
            this.dtpBirthday.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.comboAgeType.Name = "comboAgeType";
            this.comboAgeType.Size = new System.Drawing.Size(140, 21);
            this.comboRefGroup.Name = "comboRefGroup";
            this.comboRefGroup.Size = new System.Drawing.Size(140, 21);
            this.txtOwnerName.Name = "txtOwnerName";
            this.txtOwnerName.Size = new System.Drawing.Size(140, 21);
            this.comboDeliverOffice.Name = "comboDeliverOffice";
            this.comboDeliverOffice.Size = new System.Drawing.Size(140, 21);
            this.comboSpecimenDeliverer.Name = "comboSpecimenDeliverer";
            this.comboSpecimenDeliverer.Size = new System.Drawing.Size(140, 21);
            this.dTPDrawTime.Name = "dTPDrawTime";
            this.dTPDrawTime.Size = new System.Drawing.Size(140, 21);
            this.dTPDrawTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dTPDrawTime.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dTPDeliverTime.Name = "dTPDeliverTime";
            this.dTPDeliverTime.Size = new System.Drawing.Size(140, 21);
            this.dTPDeliverTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dTPDeliverTime.CustomFormat = "yyyy-MM-dd HH:mm";
            this.xComInspector.Name = "xComInspector";
            this.xComInspector.Size = new System.Drawing.Size(140, 21);
            this.txtAuditor.Name = "txtAuditor";
            this.txtAuditor.Size = new System.Drawing.Size(140, 21);
            this.txtVeterinarian.Name = "txtVeterinarian";
            this.txtVeterinarian.Size = new System.Drawing.Size(140, 21);
            this.comboDignoses.Name = "comboDignoses";
            this.comboDignoses.Size = new System.Drawing.Size(140, 21);
            this.comboRemark.Name = "comboRemark";
            this.comboRemark.Size = new System.Drawing.Size(140, 21);
            this.numPatientAge.Name = "numPatientAge";
            this.numPatientAge.Size = new System.Drawing.Size(60, 21);
            this.numRequestNo.Name = "numRequestNo";
            this.numRequestNo.Size = new System.Drawing.Size(140, 21);
            this.comboPatientType.Name = "comboPatientType";
            this.comboPatientType.Size = new System.Drawing.Size(140, 21);
            this.comboChargeType.Name = "comboChargeType";
            this.comboChargeType.Size = new System.Drawing.Size(140, 21);
            this.comboPatientDistrict.Name = "comboPatientDistrict";
            this.comboPatientDistrict.Size = new System.Drawing.Size(140, 21);
            this.txtBedNo.Name = "txtBedNo";
            this.txtBedNo.Size = new System.Drawing.Size(140, 21);
            this.comboSpecimenType.Name = "comboSpecimenType";
            this.comboSpecimenType.Size = new System.Drawing.Size(140, 21);
            this.comboSpecimenAppraise.Name = "comboSpecimenAppraise";
            this.comboSpecimenAppraise.Size = new System.Drawing.Size(140, 21);
            this.comboSpecimenStyle.Name = "comboSpecimenStyle";
            this.comboSpecimenStyle.Size = new System.Drawing.Size(140, 21);
            this.comboRefGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAgeType.Size = new System.Drawing.Size(76, 21);
            this.txtAuditor.ReadOnly = true;
            this.comboSpecimenAppraise.DoubleClick += new System.EventHandler(this.comboSpecimenAppraise_DoubleClick);
            // 
            // collapsSplit: 结果区 | 辅助区
            // 
            this.collapsSplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.collapsSplit.Name = "collapsSplit";
            this.collapsSplit.Panel1.Controls.Add(this.dgvResult);
            this.collapsSplit.Panel2.Controls.Add(this.tabAssistant);
            this.collapsSplit.SplitterDistance = 400;
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IsPrint, this.ItemName, this.ItemShortName, this.Result, this.Unit, this.Hint, this.ReferenceValue,
            this.LatestResult1, this.LatestResult2, this.LatestResult3, this.AlarmFlag, this.ItemCode});
            this.dgvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.RowHeadersVisible = false;
            this.dgvResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvResult.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvResult_CellDoubleClick);
            this.IsPrint.Name = "IsPrint";
            this.IsPrint.Width = 40;
            this.ItemName.Name = "ItemName";
            this.ItemName.ReadOnly = true;
            this.ItemShortName.Name = "ItemShortName";
            this.ItemShortName.ReadOnly = true;
            this.Result.Name = "Result";
            this.Result.ReadOnly = true;
            this.Unit.Name = "Unit";
            this.Unit.ReadOnly = true;
            this.Hint.Name = "Hint";
            this.Hint.ReadOnly = true;
            this.ReferenceValue.Name = "ReferenceValue";
            this.ReferenceValue.ReadOnly = true;
            this.LatestResult1.Name = "LatestResult1";
            this.LatestResult1.ReadOnly = true;
            this.LatestResult2.Name = "LatestResult2";
            this.LatestResult2.ReadOnly = true;
            this.LatestResult3.Name = "LatestResult3";
            this.LatestResult3.ReadOnly = true;
            this.AlarmFlag.Name = "AlarmFlag";
            this.AlarmFlag.Visible = false;
            this.ItemCode.Name = "ItemCode";
            this.ItemCode.Visible = false;
            // 
            // tabAssistant: 样本列表、图形、模板、重新接收
            // 
            this.tabAssistant.Controls.Add(this.tabList);
            this.tabAssistant.Controls.Add(this.tabGraph);
            this.tabAssistant.Controls.Add(this.tabTemplate);
            this.tabAssistant.Controls.Add(this.tabRecollect);
            this.tabAssistant.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabAssistant.Name = "tabAssistant";
            this.tabList.Controls.Add(this.dgvSampleList);
            this.tabList.Controls.Add(this.pnlListTop);
            this.tabList.Name = "tabList";
            this.tabGraph.Controls.Add(this.splitContainerGraph);
            this.tabGraph.Name = "tabGraph";
            this.tabTemplate.Controls.Add(this.lstTemplate);
            this.tabTemplate.Name = "tabTemplate";
            this.tabRecollect.Controls.Add(this.dgvRecollect);
            this.tabRecollect.Name = "tabRecollect";
            // 
            // pnlListTop
            // 
            this.pnlListTop.Controls.Add(this.cboStatus);
            this.pnlListTop.Controls.Add(this.cboMachine);
            this.pnlListTop.Controls.Add(this.lblCount);
            this.pnlListTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlListTop.Name = "pnlListTop";
            this.pnlListTop.Size = new System.Drawing.Size(300, 28);
            this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStatus.Name = "cboStatus";
            this.cboStatus.Size = new System.Drawing.Size(100, 21);
            this.cboMachine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMachine.Name = "cboMachine";
            this.cboMachine.Size = new System.Drawing.Size(110, 21);
            this.lblCount.AutoSize = true;
            this.lblCount.Name = "lblCount";
            // 
            // dgvSampleList
            // 
            this.dgvSampleList.AllowUserToAddRows = false;
            this.dgvSampleList.AllowUserToDeleteRows = false;
            this.dgvSampleList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSampleList.MultiSelect = false;
            this.dgvSampleList.Name = "dgvSampleList";
            this.dgvSampleList.ReadOnly = true;
            this.dgvSampleList.RowHeadersVisible = false;
            this.dgvSampleList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // splitContainerGraph: 直方图/散点图 | 报警标志
            // 
            this.splitContainerGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerGraph.Name = "splitContainerGraph";
            this.splitContainerGraph.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainerGraph.Panel1.Controls.Add(this.flpPics);
            this.splitContainerGraph.Panel2.Controls.Add(this.txtFlag);
            this.flpPics.AutoScroll = true;
            this.flpPics.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.picWbc, this.picRbc, this.picPlt, this.picEos, this.picBaso, this.picDiff});
            this.flpPics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpPics.Name = "flpPics";
            this.picWbc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picWbc.Size = new System.Drawing.Size(160, 110);
            this.picRbc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picRbc.Size = new System.Drawing.Size(160, 110);
            this.picPlt.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picPlt.Size = new System.Drawing.Size(160, 110);
            this.picEos.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picEos.Size = new System.Drawing.Size(160, 110);
            this.picBaso.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBaso.Size = new System.Drawing.Size(160, 110);
            this.picDiff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picDiff.Size = new System.Drawing.Size(160, 110);
            this.txtFlag.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtFlag.Name = "txtFlag";
            this.txtFlag.ReadOnly = true;
            // 
            // lstTemplate
            // 
            this.lstTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTemplate.Name = "lstTemplate";
            this.lstTemplate.DoubleClick += new System.EventHandler(this.lstTemplate_DoubleClick);
            // 
            // dgvRecollect
            // 
            this.dgvRecollect.AllowUserToAddRows = false;
            this.dgvRecollect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRecollect.Name = "dgvRecollect";
            this.dgvRecollect.ReadOnly = true;
            this.dgvRecollect.RowHeadersVisible = false;
            // 
            // InspectForm
            // 
            this.ClientSize = new System.Drawing.Size(1000, 640);
            this.Controls.Add(this.splitInput);
            this.Name = "InspectForm";
            this.Load += new System.EventHandler(this.InspectForm_Load);
            this.HandleDestroyed += new System.EventHandler(this.InspectForm_HandleDestroyed);
            this.splitInput.Panel1.ResumeLayout(false);
            this.splitInput.Panel2.ResumeLayout(false);
            this.splitInput.ResumeLayout(false);
            this.collapsSplit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSampleList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRecollect)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.SplitContainer collapsSplit;
        public System.Windows.Forms.SplitContainer splitContainerGraph;
        private System.Windows.Forms.SplitContainer splitInput;
        private System.Windows.Forms.TableLayoutPanel tlpFields;
        private System.Windows.Forms.FlowLayoutPanel pnlButtons;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnPrevious;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnAudit;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.DataGridView dgvResult;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsPrint;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemShortName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;
        private System.Windows.Forms.DataGridViewTextBoxColumn Unit;
        private System.Windows.Forms.DataGridViewTextBoxColumn Hint;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReferenceValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn LatestResult1;
        private System.Windows.Forms.DataGridViewTextBoxColumn LatestResult2;
        private System.Windows.Forms.DataGridViewTextBoxColumn LatestResult3;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn ItemCode;
        private System.Windows.Forms.TabControl tabAssistant;
        private System.Windows.Forms.TabPage tabList;
        private System.Windows.Forms.TabPage tabGraph;
        private System.Windows.Forms.TabPage tabTemplate;
        private System.Windows.Forms.TabPage tabRecollect;
        private System.Windows.Forms.FlowLayoutPanel pnlListTop;
        private System.Windows.Forms.ComboBox cboStatus;
        private System.Windows.Forms.ComboBox cboMachine;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.DataGridView dgvSampleList;
        private System.Windows.Forms.FlowLayoutPanel flpPics;
        private System.Windows.Forms.PictureBox picWbc;
        private System.Windows.Forms.PictureBox picRbc;
        private System.Windows.Forms.PictureBox picPlt;
        private System.Windows.Forms.PictureBox picEos;
        private System.Windows.Forms.PictureBox picBaso;
        private System.Windows.Forms.PictureBox picDiff;
        private System.Windows.Forms.RichTextBox txtFlag;
        private System.Windows.Forms.ListBox lstTemplate;
        private System.Windows.Forms.DataGridView dgvRecollect;
        private System.Windows.Forms.DateTimePicker dateInspectDate;
        private System.Windows.Forms.TextBox numSpecimenNo;
        private Quavito.Controls.XhComboBox comboSpecies;
        private System.Windows.Forms.TextBox numPatientNo;
        private System.Windows.Forms.TextBox txtPatientName;
        private Quavito.Controls.XhComboBox comboGender;
        private Quavito.Controls.RichDateTimePicker dtpBirthday;
        private Quavito.Controls.XhComboBox comboAgeType;
        private System.Windows.Forms.ComboBox comboRefGroup;
        private System.Windows.Forms.TextBox txtOwnerName;
        private Quavito.Controls.XhComboBox comboDeliverOffice;
        private Quavito.Controls.XhComboBox comboSpecimenDeliverer;
        private Quavito.Controls.RichDateTimePicker dTPDrawTime;
        private Quavito.Controls.RichDateTimePicker dTPDeliverTime;
        private Quavito.Controls.XhComboBox xComInspector;
        private System.Windows.Forms.TextBox txtAuditor;
        private System.Windows.Forms.TextBox txtVeterinarian;
        private Quavito.Controls.XhComboBox comboDignoses;
        private Quavito.Controls.XhComboBox comboRemark;
        private System.Windows.Forms.TextBox numPatientAge;
        private System.Windows.Forms.TextBox numRequestNo;
        private Quavito.Controls.XhComboBox comboPatientType;
        private Quavito.Controls.XhComboBox comboChargeType;
        private Quavito.Controls.XhComboBox comboPatientDistrict;
        private System.Windows.Forms.TextBox txtBedNo;
        private Quavito.Controls.XhComboBox comboSpecimenType;
        private Quavito.Controls.XhComboBox comboSpecimenAppraise;
        private Quavito.Controls.XhComboBox comboSpecimenStyle;
    }
}
