namespace LabInfoSystem
{
    partial class SingleParamQcGraphForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SingleParamQcGraphForm));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelCondition = new System.Windows.Forms.TableLayoutPanel();
            this.lblInstrument = new System.Windows.Forms.Label();
            this.lblQcMonth = new System.Windows.Forms.Label();
            this.lblFileNo = new System.Windows.Forms.Label();
            this.comboFileNo = new System.Windows.Forms.ComboBox();
            this.comboLotNo = new System.Windows.Forms.ComboBox();
            this.lblLotNo = new System.Windows.Forms.Label();
            this.comboInstrument = new System.Windows.Forms.ComboBox();
            this.comboQcMonth = new System.Windows.Forms.ComboBox();
            this.txtExpDate = new TabTextBox();
            this.lblExpDate = new System.Windows.Forms.Label();
            this.txtLevel = new System.Windows.Forms.TextBox();
            this.lblLevel = new System.Windows.Forms.Label();
            this.lblItem = new System.Windows.Forms.Label();
            this.comboItem = new System.Windows.Forms.ComboBox();
            this.btnSetMeanValue = new System.Windows.Forms.Button();
            this.lblMeanValue = new System.Windows.Forms.Label();
            this.txtMean = new Quavito.Controls.FloatTextBox();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.btn_PrintView = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.picBody = new System.Windows.Forms.PictureBox();
            this.grpOutOfControl = new System.Windows.Forms.GroupBox();
            this.richTxtOutofControl = new System.Windows.Forms.RichTextBox();
            this.btnSetQcItemsOrder = new System.Windows.Forms.Button();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanelCondition.SuspendLayout();
            this.buttonPanel.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBody)).BeginInit();
            this.grpOutOfControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanelCondition, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.splitContainer, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 3;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 77F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 57F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(932, 729);
            this.tableLayoutPanel.TabIndex = 1;
            // 
            // tableLayoutPanelCondition
            // 
            this.tableLayoutPanelCondition.AutoScroll = true;
            this.tableLayoutPanelCondition.ColumnCount = 9;
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 99F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 137F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 69F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 137F));
            this.tableLayoutPanelCondition.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayoutPanelCondition.Controls.Add(this.lblInstrument, 0, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblQcMonth, 2, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblFileNo, 4, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboFileNo, 5, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboLotNo, 7, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.lblLotNo, 6, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboInstrument, 1, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.comboQcMonth, 3, 0);
            this.tableLayoutPanelCondition.Controls.Add(this.txtExpDate, 5, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblExpDate, 4, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.txtLevel, 3, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblLevel, 2, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblItem, 0, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.comboItem, 1, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.btnSetMeanValue, 8, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.lblMeanValue, 6, 1);
            this.tableLayoutPanelCondition.Controls.Add(this.txtMean, 7, 1);
            this.tableLayoutPanelCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelCondition.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanelCondition.Name = "tableLayoutPanelCondition";
            this.tableLayoutPanelCondition.RowCount = 2;
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.11267F));
            this.tableLayoutPanelCondition.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 47.88733F));
            this.tableLayoutPanelCondition.Size = new System.Drawing.Size(926, 71);
            this.tableLayoutPanelCondition.TabIndex = 0;
            // 
            // lblInstrument
            // 
            this.lblInstrument.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInstrument.AutoSize = true;
            this.lblInstrument.Location = new System.Drawing.Point(43, 12);
            this.lblInstrument.Name = "lblInstrument";
            this.lblInstrument.Size = new System.Drawing.Size(53, 12);
            this.lblInstrument.TabIndex = 3;
            this.lblInstrument.Text = "仪器名称";
            // 
            // lblQcMonth
            // 
            this.lblQcMonth.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblQcMonth.AutoSize = true;
            this.lblQcMonth.Location = new System.Drawing.Point(254, 12);
            this.lblQcMonth.Name = "lblQcMonth";
            this.lblQcMonth.Size = new System.Drawing.Size(53, 12);
            this.lblQcMonth.TabIndex = 2;
            this.lblQcMonth.Text = "质控月份";
            // 
            // lblFileNo
            // 
            this.lblFileNo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFileNo.AutoSize = true;
            this.lblFileNo.Location = new System.Drawing.Point(463, 12);
            this.lblFileNo.Name = "lblFileNo";
            this.lblFileNo.Size = new System.Drawing.Size(41, 12);
            this.lblFileNo.TabIndex = 21;
            this.lblFileNo.Text = "文件号";
            // 
            // comboFileNo
            // 
            this.comboFileNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboFileNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboFileNo.FormattingEnabled = true;
            this.comboFileNo.Location = new System.Drawing.Point(510, 8);
            this.comboFileNo.Name = "comboFileNo";
            this.comboFileNo.Size = new System.Drawing.Size(90, 20);
            this.comboFileNo.TabIndex = 2;
            this.comboFileNo.SelectedIndexChanged += new System.EventHandler(this.comboFileNo_SelectedIndexChanged_1);
            // 
            // comboLotNo
            // 
            this.comboLotNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboLotNo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLotNo.FormattingEnabled = true;
            this.comboLotNo.Location = new System.Drawing.Point(699, 8);
            this.comboLotNo.Name = "comboLotNo";
            this.comboLotNo.Size = new System.Drawing.Size(131, 20);
            this.comboLotNo.TabIndex = 3;
            // 
            // lblLotNo
            // 
            this.lblLotNo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLotNo.AutoSize = true;
            this.lblLotNo.Location = new System.Drawing.Point(664, 12);
            this.lblLotNo.Name = "lblLotNo";
            this.lblLotNo.Size = new System.Drawing.Size(29, 12);
            this.lblLotNo.TabIndex = 22;
            this.lblLotNo.Text = "批号";
            // 
            // comboInstrument
            // 
            this.comboInstrument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstrument.FormattingEnabled = true;
            this.comboInstrument.Location = new System.Drawing.Point(102, 8);
            this.comboInstrument.Name = "comboInstrument";
            this.comboInstrument.Size = new System.Drawing.Size(131, 20);
            this.comboInstrument.TabIndex = 0;
            // 
            // comboQcMonth
            // 
            this.comboQcMonth.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboQcMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboQcMonth.FormattingEnabled = true;
            this.comboQcMonth.Location = new System.Drawing.Point(313, 8);
            this.comboQcMonth.Name = "comboQcMonth";
            this.comboQcMonth.Size = new System.Drawing.Size(122, 20);
            this.comboQcMonth.TabIndex = 1;
            // 
            // txtExpDate
            // 
            this.txtExpDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExpDate.Location = new System.Drawing.Point(510, 43);
            this.txtExpDate.Name = "txtExpDate";
            this.txtExpDate.ReadOnly = true;
            this.txtExpDate.Size = new System.Drawing.Size(90, 21);
            this.txtExpDate.TabIndex = 6;
            // 
            // lblExpDate
            // 
            this.lblExpDate.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblExpDate.AutoSize = true;
            this.lblExpDate.Location = new System.Drawing.Point(463, 47);
            this.lblExpDate.Name = "lblExpDate";
            this.lblExpDate.Size = new System.Drawing.Size(41, 12);
            this.lblExpDate.TabIndex = 27;
            this.lblExpDate.Text = "有效期";
            // 
            // txtLevel
            // 
            this.txtLevel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLevel.Location = new System.Drawing.Point(313, 43);
            this.txtLevel.Name = "txtLevel";
            this.txtLevel.ReadOnly = true;
            this.txtLevel.Size = new System.Drawing.Size(122, 21);
            this.txtLevel.TabIndex = 5;
            // 
            // lblLevel
            // 
            this.lblLevel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblLevel.AutoSize = true;
            this.lblLevel.Location = new System.Drawing.Point(278, 47);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.Size = new System.Drawing.Size(29, 12);
            this.lblLevel.TabIndex = 26;
            this.lblLevel.Text = "级别";
            // 
            // lblItem
            // 
            this.lblItem.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblItem.AutoSize = true;
            this.lblItem.Location = new System.Drawing.Point(43, 47);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new System.Drawing.Size(53, 12);
            this.lblItem.TabIndex = 33;
            this.lblItem.Text = "参数选择";
            // 
            // comboItem
            // 
            this.comboItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.comboItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboItem.FormattingEnabled = true;
            this.comboItem.Location = new System.Drawing.Point(102, 43);
            this.comboItem.Name = "comboItem";
            this.comboItem.Size = new System.Drawing.Size(131, 20);
            this.comboItem.TabIndex = 4;
            // 
            // btnSetMeanValue
            // 
            this.btnSetMeanValue.Location = new System.Drawing.Point(836, 39);
            this.btnSetMeanValue.Name = "btnSetMeanValue";
            this.btnSetMeanValue.Size = new System.Drawing.Size(87, 23);
            this.btnSetMeanValue.TabIndex = 8;
            this.btnSetMeanValue.Text = "button1";
            this.btnSetMeanValue.UseVisualStyleBackColor = true;
            this.btnSetMeanValue.Click += new System.EventHandler(this.btnSetMeanValue_Click);
            // 
            // lblMeanValue
            // 
            this.lblMeanValue.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblMeanValue.AutoSize = true;
            this.lblMeanValue.Location = new System.Drawing.Point(652, 47);
            this.lblMeanValue.Name = "lblMeanValue";
            this.lblMeanValue.Size = new System.Drawing.Size(41, 12);
            this.lblMeanValue.TabIndex = 36;
            this.lblMeanValue.Text = "label1";
            // 
            // txtMean
            // 
            this.txtMean.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMean.Digit = 2;
            this.txtMean.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtMean.Location = new System.Drawing.Point(699, 43);
            this.txtMean.Name = "txtMean";
            this.txtMean.Size = new System.Drawing.Size(131, 21);
            this.txtMean.TabIndex = 7;
            this.txtMean.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtMean_KeyUp);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.btnSetQcItemsOrder);
            this.buttonPanel.Controls.Add(this.btn_PrintView);
            this.buttonPanel.Controls.Add(this.btnSave);
            this.buttonPanel.Controls.Add(this.btnExit);
            this.buttonPanel.Controls.Add(this.btnPrint);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPanel.Location = new System.Drawing.Point(3, 675);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(926, 51);
            this.buttonPanel.TabIndex = 1;
            // 
            // btn_PrintView
            // 
            this.btn_PrintView.Image = ((System.Drawing.Image)(resources.GetObject("btn_PrintView.Image")));
            this.btn_PrintView.Location = new System.Drawing.Point(278, 6);
            this.btn_PrintView.Name = "btn_PrintView";
            this.btn_PrintView.Size = new System.Drawing.Size(85, 36);
            this.btn_PrintView.TabIndex = 12;
            this.btn_PrintView.Text = "预览";
            this.btn_PrintView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_PrintView.UseVisualStyleBackColor = true;
            this.btn_PrintView.Click += new System.EventHandler(this.btn_PrintView_Click);
            // 
            // btnSave
            // 
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new System.Drawing.Point(36, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 36);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "保存";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
            this.btnExit.Location = new System.Drawing.Point(557, 6);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(85, 36);
            this.btnExit.TabIndex = 14;
            this.btnExit.Text = "退出";
            this.btnExit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.Location = new System.Drawing.Point(157, 6);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(85, 36);
            this.btnPrint.TabIndex = 11;
            this.btnPrint.Text = "打印";
            this.btnPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(3, 80);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.AutoScroll = true;
            this.splitContainer.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.splitContainer.Panel1.Controls.Add(this.picBody);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.grpOutOfControl);
            this.splitContainer.Size = new System.Drawing.Size(926, 589);
            this.splitContainer.SplitterDistance = 451;
            this.splitContainer.TabIndex = 0;
            this.splitContainer.TabStop = false;
            // 
            // picBody
            // 
            this.picBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBody.Location = new System.Drawing.Point(0, 0);
            this.picBody.Name = "picBody";
            this.picBody.Size = new System.Drawing.Size(926, 451);
            this.picBody.TabIndex = 0;
            this.picBody.TabStop = false;
            // 
            // grpOutOfControl
            // 
            this.grpOutOfControl.Controls.Add(this.richTxtOutofControl);
            this.grpOutOfControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpOutOfControl.Location = new System.Drawing.Point(0, 0);
            this.grpOutOfControl.Name = "grpOutOfControl";
            this.grpOutOfControl.Size = new System.Drawing.Size(926, 134);
            this.grpOutOfControl.TabIndex = 1;
            this.grpOutOfControl.TabStop = false;
            this.grpOutOfControl.Text = "失控处理记录";
            // 
            // richTxtOutofControl
            // 
            this.richTxtOutofControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTxtOutofControl.Location = new System.Drawing.Point(3, 17);
            this.richTxtOutofControl.MaxLength = 200;
            this.richTxtOutofControl.Name = "richTxtOutofControl";
            this.richTxtOutofControl.Size = new System.Drawing.Size(920, 114);
            this.richTxtOutofControl.TabIndex = 9;
            this.richTxtOutofControl.TabStop = false;
            this.richTxtOutofControl.Text = "";
            // 
            // btnSetQcItemsOrder
            // 
            this.btnSetQcItemsOrder.Image = ((System.Drawing.Image)(resources.GetObject("btnSetQcItemsOrder.Image")));
            this.btnSetQcItemsOrder.Location = new System.Drawing.Point(404, 7);
            this.btnSetQcItemsOrder.Name = "btnSetQcItemsOrder";
            this.btnSetQcItemsOrder.Size = new System.Drawing.Size(115, 36);
            this.btnSetQcItemsOrder.TabIndex = 13;
            this.btnSetQcItemsOrder.Text = "调整参数顺序";
            this.btnSetQcItemsOrder.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSetQcItemsOrder.UseVisualStyleBackColor = true;
            this.btnSetQcItemsOrder.Click += new System.EventHandler(this.btnSetQcItemsOrder_Click);
            // 
            // SingleParamQcGraphForm
            // 
            this.ClientSize = new System.Drawing.Size(932, 729);
            this.Controls.Add(this.tableLayoutPanel);
            this.Name = "SingleParamQcGraphForm";
            this.ShowIcon = false;
            this.Text = "单参数质控图";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SingleParamQcGraphForm_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanelCondition.ResumeLayout(false);
            this.tableLayoutPanelCondition.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBody)).EndInit();
            this.grpOutOfControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Panel buttonPanel;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.RichTextBox richTxtOutofControl;
        private System.Windows.Forms.PictureBox picBody;
        private System.Windows.Forms.GroupBox grpOutOfControl;
        private System.Windows.Forms.Button btn_PrintView;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelCondition;
        private System.Windows.Forms.Label lblInstrument;
        private System.Windows.Forms.Label lblQcMonth;
        private System.Windows.Forms.Label lblFileNo;
        private System.Windows.Forms.ComboBox comboFileNo;
        private System.Windows.Forms.ComboBox comboLotNo;
        private System.Windows.Forms.Label lblLotNo;
        private System.Windows.Forms.ComboBox comboInstrument;
        private System.Windows.Forms.ComboBox comboQcMonth;
        private System.Windows.Forms.Label lblExpDate;
        private System.Windows.Forms.TextBox txtLevel;
        private System.Windows.Forms.Label lblLevel;
        private System.Windows.Forms.Label lblItem;
        private System.Windows.Forms.ComboBox comboItem;
        private TabTextBox txtExpDate;
        private System.Windows.Forms.Button btnSetMeanValue;
        private Quavito.Controls.FloatTextBox txtMean;
        private System.Windows.Forms.Label lblMeanValue;
        private System.Windows.Forms.Button btnSetQcItemsOrder;
    }
}
