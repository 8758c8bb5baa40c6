/*
 * Shows and saves the settings for the inspection screen. The settings are a grid of input-field
 * options, the positions of three panes, the result columns and helper pages, the font size, and
 * one of three presets named Sample, Custom and Full. The constructor records the App state as it
 * was on entry, copies App.TableSetting into the grid's own table and fills the controls through
 * InitConfig. Only after that does it attach the preset handlers. Switching preset moves App to
 * another directory and calls GetConfigFile and then InitConfig. OK checks the defaults and writes
 * the exe config, the field table and the LISConfig XML, while any other way of closing reverts
 * App through CancelSetting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;
using System.Xml;
using Microsoft.Win32;
using LabInfoSystem.FunctionLayer.AccessControl;
using LabInfoSystem.FunctionLayer;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using System.IO;
using Microsoft.Win32;
using System.Configuration;
using ControlNames = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames;


namespace LabInfoSystem
{
    /// <summary>
    /// InspectFormConfigDialog 的摘要说明。
    /// </summary>
    public class InspectFormConfigDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox gpbInput;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gpbLayout;
        private System.Windows.Forms.RadioButton rdoAssistRight;
        private System.Windows.Forms.RadioButton rdoAssistMid;
        private System.Windows.Forms.RadioButton rdoAssistLeft;
        private System.Windows.Forms.RadioButton rdoResultRight;
        private System.Windows.Forms.RadioButton rdoResultMid;
        private System.Windows.Forms.RadioButton rdoResultLeft;
        private System.Windows.Forms.RadioButton rdoInputRight;
        private System.Windows.Forms.RadioButton rdoInputLeft;
        private System.Windows.Forms.Label lblAssistantPanel;
        private System.Windows.Forms.Label lblResultPanel;
        private System.Windows.Forms.Label lblInputPanel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gpbAssistant;
        private System.Windows.Forms.CheckBox chkRecollectPage;
		private System.Windows.Forms.CheckBox chkTemplatePage;
        private System.Windows.Forms.CheckBox chkGraphPage;
        private System.Windows.Forms.CheckBox chkListPage;
        private System.Windows.Forms.GroupBox gpbResult;
        private System.Windows.Forms.CheckBox chkPrintColumn;
        private System.Windows.Forms.CheckBox chkRefValueColumn;
        private System.Windows.Forms.CheckBox chkHintColumn;
        private System.Windows.Forms.CheckBox chkResultColumn;
        private System.Windows.Forms.CheckBox chkItemShortEnColumn;
        private System.Windows.Forms.CheckBox chkInspectItemColumn;
        private DataGridView dgv_BaseInformation;
        private GroupBox grp_UserConfig;
        private RadioButton rdo_Complex;
        private RadioButton rdo_Normal;
        private RadioButton rdo_Simple;
        /// <summary>
        /// The dialog's working copy of the field settings, which the grid is bound to.
        /// GetConfigFile refills this same instance with Clear and Merge, so the binding and the
        /// DisplayOrder sort on its DefaultView carry over from one preset switch to the next.
        /// </summary>
        private DataTable dtSource;
        string orgBaseFileName;
        string orgConfigFile;
        /// <summary>
        /// The ConfigFile app setting as read when the dialog was built, kept exactly as stored.
        /// CancelSetting passes it back to App.SetConfigFileDirectory.
        /// </summary>
        string orgConfigName;
        /// <summary>
        /// The App.TableSetting reference from when the dialog was built, which CancelSetting
        /// assigns back.
        /// </summary>
        DataTable OrgTable;
        /// <summary>
        /// The grid columns below are bound by their Name in the constructor, so each Name must
        /// also be a column of the settings table. Their order gives the column indexes that
        /// dgv_BaseInformation_CellBeginEdit tests against.
        /// </summary>
        DataGridViewTextBoxColumn ControlName;
        DataGridViewCheckBoxColumn IsChecked;
        DataGridViewTextBoxColumn DefaultValue;
        DataGridViewCheckBoxColumn IsRemember;
        DataGridViewTextBoxColumn SuggestiveText;
        DataGridViewCheckBoxColumn IsChinese;
        DataGridViewTextBoxColumn DisplayOrder;
        /// <summary>
        /// Hidden column that holds each row's ControlNames value. The edit rules, the length
        /// checks and the move buttons all cast it.
        /// </summary>
        DataGridViewTextBoxColumn ControlID;
        private Button btn_up;
        private Button dtn_Dwn;
        /// <summary>
        /// Set up in the constructor with the one group that may open the dialog, and checked by
        /// ShowWindow.
        /// </summary>
        private IAccessControl Iaccess;

        /// <summary>
        /// Replaces the designer's built-in captions with localized strings. Each key has the form
        /// "InspectFormConfigDialog.&lt;control&gt;.&lt;property&gt;". It dereferences every
        /// control it names, so it can only run after InitializeComponent has created them, which
        /// is the order the constructor uses.
        /// </summary>
        public void InitMultiLanguage()
        {
            gpbInput.Text = ResourceManager.GetString("InspectFormConfigDialog.gpbInput.Text");
            IsChecked.HeaderText = ResourceManager.GetString("InspectFormConfigDialog.IsChecked.HeaderText");
            IsRemember.HeaderText = ResourceManager.GetString("InspectFormConfigDialog.IsRemember.HeaderText");
            IsChinese.HeaderText = ResourceManager.GetString("InspectFormConfigDialog.IsChinese.HeaderText");
            gpbLayout.Text = ResourceManager.GetString("InspectFormConfigDialog.gpbLayout.Text");
            rdoAssistRight.Text = ResourceManager.GetString("InspectFormConfigDialog.rdoAssistRight.Text");
            lblAssistantPanel.Text = ResourceManager.GetString("InspectFormConfigDialog.lblAssistantPanel.Text");
            rdoAssistMid.Text = ResourceManager.GetString("InspectFormConfigDialog.rdoAssistMid.Text");
            rdoAssistLeft.Text = ResourceManager.GetString("InspectFormConfigDialog.rdoAssistLeft.Text");
            lblResultPanel.Text = ResourceManager.GetString("InspectFormConfigDialog.lblResultPanel.Text");
            rdoResultLeft.Text = ResourceManager.GetString("InspectFormConfigDialog.rdoResultLeft.Text");
            rdoResultRight.Text = ResourceManager.GetString("InspectFormConfigDialog.rdoResultRight.Text");
            rdoResultMid.Text = ResourceManager.GetString("InspectFormConfigDialog.rdoResultMid.Text");
            rdoInputLeft.Text = ResourceManager.GetString("InspectFormConfigDialog.rdoInputLeft.Text");
            rdoInputRight.Text = ResourceManager.GetString("InspectFormConfigDialog.rdoInputRight.Text");
            lblInputPanel.Text = ResourceManager.GetString("InspectFormConfigDialog.lblInputPanel.Text");
            btnOK.Text = ResourceManager.GetString("InspectFormConfigDialog.btnOK.Text");
            btnCancel.Text = ResourceManager.GetString("InspectFormConfigDialog.btnCancel.Text");
            gpbAssistant.Text = ResourceManager.GetString("InspectFormConfigDialog.gpbAssistant.Text");
            chkRecollectPage.Text = ResourceManager.GetString("InspectFormConfigDialog.chkRecollectPage.Text");
            chkTemplatePage.Text = ResourceManager.GetString("InspectFormConfigDialog.chkTemplatePage.Text");
            chkGraphPage.Text = ResourceManager.GetString("InspectFormConfigDialog.chkGraphPage.Text");
            chkListPage.Text = ResourceManager.GetString("InspectFormConfigDialog.chkListPage.Text");
            gpbResult.Text = ResourceManager.GetString("InspectFormConfigDialog.gpbResult.Text");
            chkPrintColumn.Text = ResourceManager.GetString("InspectFormConfigDialog.chkPrintColumn.Text");
            chkRefValueColumn.Text = ResourceManager.GetString("InspectFormConfigDialog.chkRefValueColumn.Text");
            chkHintColumn.Text = ResourceManager.GetString("InspectFormConfigDialog.chkHintColumn.Text");
            chkResultColumn.Text = ResourceManager.GetString("InspectFormConfigDialog.chkResultColumn.Text");
            chkItemShortEnColumn.Text = ResourceManager.GetString("InspectFormConfigDialog.chkItemShortEnColumn.Text");
            chkInspectItemColumn.Text = ResourceManager.GetString("InspectFormConfigDialog.chkInspectItemColumn.Text");
            grp_UserConfig.Text = ResourceManager.GetString("InspectFormConfigDialog.grp_UserConfig.Text");
            rdo_Complex.Text = ResourceManager.GetString("InspectFormConfigDialog.rdo_Complex.Text");
            rdo_Normal.Text = ResourceManager.GetString("InspectFormConfigDialog.rdo_Normal.Text");
            rdo_Simple.Text = ResourceManager.GetString("InspectFormConfigDialog.rdo_Simple.Text");
            ControlName.HeaderText = ResourceManager.GetString("InspectFormConfigDialog.ControlName.HeaderText");
            DefaultValue.HeaderText = ResourceManager.GetString("InspectFormConfigDialog.DefaultValue.HeaderText");
            SuggestiveText.HeaderText = ResourceManager.GetString("InspectFormConfigDialog.SuggestiveText.HeaderText");
            DisplayOrder.HeaderText = ResourceManager.GetString("InspectFormConfigDialog.DisplayOrder.HeaderText");
			grpFontSet.Text=ResourceManager.GetString("InspectFormConfigDialog.grpFontSet.Text");
			rdoLargeFont.Text=ResourceManager.GetString("InspectFormConfigDialog.rdoLargeFont.Text");
			rdoMedialFont.Text=ResourceManager.GetString("InspectFormConfigDialog.rdoMedialFont.Text");
			rdoSmallFont.Text=ResourceManager.GetString("InspectFormConfigDialog.rdoSmallFont.Text");

			// The form's own caption is localized too, which replaces the designer's title.
			Text=ResourceManager.GetString("InspectFormConfigDialog.Text");
		}
        /// <summary>
        /// Localized message suffixes, loaded at the end of the constructor. CheckInputRight adds
        /// each one after the field's display name when a DefaultValue is too long for that field's
        /// limit.
        /// </summary>
        private string MaxLenth100;
        private string MaxLenth50;
        private string MaxLenth25;
        private string MaxLenth20;
        private string MaxLenth15;
        private string MaxLenth10;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is disposed only on an explicit Dispose. The null check
            // covers a form whose designer code never created a container.
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }		

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds every control. The order of dgv_BaseInformation's columns here fixes the indexes
        /// used elsewhere: 0 is ControlName, 1 IsChecked, 2 DefaultValue, 3 IsRemember, 4
        /// SuggestiveText, 5 IsChinese, 6 DisplayOrder and 7 ControlID. btnCancel is also the
        /// form's CancelButton, so Escape closes with Cancel. gpbAssistant starts hidden, although
        /// its check boxes are still loaded and saved. rdo_Normal starts checked until the
        /// constructor chooses the stored preset.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InspectFormConfigDialog));
            this.gpbInput = new System.Windows.Forms.GroupBox();
            this.dgv_BaseInformation = new System.Windows.Forms.DataGridView();
            this.ControlName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DefaultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsRemember = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.SuggestiveText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsChinese = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DisplayOrder = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ControlID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gpbLayout = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rdoAssistRight = new System.Windows.Forms.RadioButton();
            this.lblAssistantPanel = new System.Windows.Forms.Label();
            this.rdoAssistMid = new System.Windows.Forms.RadioButton();
            this.rdoAssistLeft = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblResultPanel = new System.Windows.Forms.Label();
            this.rdoResultLeft = new System.Windows.Forms.RadioButton();
            this.rdoResultRight = new System.Windows.Forms.RadioButton();
            this.rdoResultMid = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdoInputLeft = new System.Windows.Forms.RadioButton();
            this.rdoInputRight = new System.Windows.Forms.RadioButton();
            this.lblInputPanel = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpbAssistant = new System.Windows.Forms.GroupBox();
            this.chkRecollectPage = new System.Windows.Forms.CheckBox();
            this.chkTemplatePage = new System.Windows.Forms.CheckBox();
            this.chkGraphPage = new System.Windows.Forms.CheckBox();
            this.chkListPage = new System.Windows.Forms.CheckBox();
            this.gpbResult = new System.Windows.Forms.GroupBox();
            this.chkPrintColumn = new System.Windows.Forms.CheckBox();
            this.chkRefValueColumn = new System.Windows.Forms.CheckBox();
            this.chkHintColumn = new System.Windows.Forms.CheckBox();
            this.chkResultColumn = new System.Windows.Forms.CheckBox();
            this.chkItemShortEnColumn = new System.Windows.Forms.CheckBox();
            this.chkInspectItemColumn = new System.Windows.Forms.CheckBox();
            this.grp_UserConfig = new System.Windows.Forms.GroupBox();
            this.rdo_Complex = new System.Windows.Forms.RadioButton();
            this.rdo_Normal = new System.Windows.Forms.RadioButton();
            this.rdo_Simple = new System.Windows.Forms.RadioButton();
            this.btn_up = new System.Windows.Forms.Button();
            this.dtn_Dwn = new System.Windows.Forms.Button();
			this.grpFontSet = new System.Windows.Forms.GroupBox();
			this.rdoLargeFont = new System.Windows.Forms.RadioButton();
			this.rdoMedialFont = new System.Windows.Forms.RadioButton();
			this.rdoSmallFont = new System.Windows.Forms.RadioButton();
			this.gpbInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_BaseInformation)).BeginInit();
            this.gpbLayout.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gpbAssistant.SuspendLayout();
            this.gpbResult.SuspendLayout();
            this.grp_UserConfig.SuspendLayout();
			this.grpFontSet.SuspendLayout();
			this.SuspendLayout();
			// 
			// gpbInput
			// 
			this.gpbInput.Controls.Add(this.dgv_BaseInformation);
            this.gpbInput.Location = new System.Drawing.Point(12, 23);
            this.gpbInput.Name = "gpbInput";
            this.gpbInput.Size = new System.Drawing.Size(458, 457);
            this.gpbInput.TabIndex = 1;
            this.gpbInput.TabStop = false;
            this.gpbInput.Text = "基本信息区设置";
            // 
            // dgv_BaseInformation
            // 
            this.dgv_BaseInformation.AllowUserToAddRows = false;
            this.dgv_BaseInformation.AllowUserToDeleteRows = false;
            this.dgv_BaseInformation.AllowUserToResizeRows = false;
            this.dgv_BaseInformation.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgv_BaseInformation.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgv_BaseInformation.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_BaseInformation.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ControlName,
            this.IsChecked,
            this.DefaultValue,
            this.IsRemember,
            this.SuggestiveText,
            this.IsChinese,
            this.DisplayOrder,
            this.ControlID});
            this.dgv_BaseInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_BaseInformation.GridColor = System.Drawing.Color.LightBlue;
            this.dgv_BaseInformation.Location = new System.Drawing.Point(3, 17);
            this.dgv_BaseInformation.MultiSelect = false;
            this.dgv_BaseInformation.Name = "dgv_BaseInformation";
            this.dgv_BaseInformation.RowHeadersWidth = 20;
            this.dgv_BaseInformation.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_BaseInformation.RowTemplate.Height = 23;
            this.dgv_BaseInformation.Size = new System.Drawing.Size(452, 437);
            this.dgv_BaseInformation.TabIndex = 0;
            // 
            // ControlName
            // 
            this.ControlName.HeaderText = "字段名称";
            this.ControlName.MaxInputLength = 35;
            this.ControlName.Name = "ControlName";
            this.ControlName.ReadOnly = true;
            this.ControlName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ControlName.Width = 88;
            // 
            // IsChecked
            // 
            this.IsChecked.FillWeight = 60F;
            this.IsChecked.HeaderText = "选择";
            this.IsChecked.Name = "IsChecked";
            this.IsChecked.Width = 53;
            // 
            // DefaultValue
            // 
            this.DefaultValue.FillWeight = 90F;
            this.DefaultValue.HeaderText = "默认值";
            this.DefaultValue.MaxInputLength = 100;
            this.DefaultValue.Name = "DefaultValue";
            this.DefaultValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DefaultValue.Width = 79;
            // 
            // IsRemember
            // 
            this.IsRemember.FillWeight = 70F;
            this.IsRemember.HeaderText = "自动记忆";
            this.IsRemember.Name = "IsRemember";
            this.IsRemember.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IsRemember.Width = 62;
            // 
            // SuggestiveText
            // 
            this.SuggestiveText.FillWeight = 90F;
            this.SuggestiveText.HeaderText = "提示文字";
            this.SuggestiveText.MaxInputLength = 30;
            this.SuggestiveText.Name = "SuggestiveText";
            this.SuggestiveText.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SuggestiveText.Width = 79;
            // 
            // IsChinese
            // 
            this.IsChinese.HeaderText = "允许中文输入";
            this.IsChinese.Name = "IsChinese";
            this.IsChinese.Width = 88;
            // 
            // DisplayOrder
            // 
            this.DisplayOrder.HeaderText = "顺序";
            this.DisplayOrder.Name = "DisplayOrder";
            this.DisplayOrder.ReadOnly = true;
            this.DisplayOrder.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ControlID
            // 
            this.ControlID.HeaderText = "ID";
            this.ControlID.Name = "ControlID";
            this.ControlID.ReadOnly = true;
            this.ControlID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ControlID.Visible = false;
            // 
            // gpbLayout
            // 
            this.gpbLayout.Controls.Add(this.groupBox5);
            this.gpbLayout.Controls.Add(this.groupBox4);
            this.gpbLayout.Controls.Add(this.groupBox3);
            this.gpbLayout.Location = new System.Drawing.Point(522, 314);
            this.gpbLayout.Name = "gpbLayout";
            this.gpbLayout.Size = new System.Drawing.Size(338, 160);
            this.gpbLayout.TabIndex = 2;
            this.gpbLayout.TabStop = false;
            this.gpbLayout.Text = "布局设置";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.rdoAssistRight);
            this.groupBox5.Controls.Add(this.lblAssistantPanel);
            this.groupBox5.Controls.Add(this.rdoAssistMid);
            this.groupBox5.Controls.Add(this.rdoAssistLeft);
            this.groupBox5.Location = new System.Drawing.Point(18, 107);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(314, 39);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            // 
            // rdoAssistRight
            // 
            this.rdoAssistRight.AutoSize = true;
            this.rdoAssistRight.Location = new System.Drawing.Point(254, 16);
            this.rdoAssistRight.Name = "rdoAssistRight";
            this.rdoAssistRight.Size = new System.Drawing.Size(35, 16);
            this.rdoAssistRight.TabIndex = 10;
            this.rdoAssistRight.TabStop = true;
            this.rdoAssistRight.Text = "右";
            this.rdoAssistRight.UseVisualStyleBackColor = true;
            // 
            // lblAssistantPanel
            // 
            this.lblAssistantPanel.Location = new System.Drawing.Point(10, 18);
            this.lblAssistantPanel.Name = "lblAssistantPanel";
            this.lblAssistantPanel.Size = new System.Drawing.Size(100, 12);
            this.lblAssistantPanel.TabIndex = 2;
            this.lblAssistantPanel.Text = "辅助功能区";
            this.lblAssistantPanel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // rdoAssistMid
            // 
            this.rdoAssistMid.AutoSize = true;
            this.rdoAssistMid.Location = new System.Drawing.Point(192, 16);
            this.rdoAssistMid.Name = "rdoAssistMid";
            this.rdoAssistMid.Size = new System.Drawing.Size(35, 16);
            this.rdoAssistMid.TabIndex = 9;
            this.rdoAssistMid.TabStop = true;
            this.rdoAssistMid.Text = "中";
            this.rdoAssistMid.UseVisualStyleBackColor = true;
            // 
            // rdoAssistLeft
            // 
            this.rdoAssistLeft.AutoSize = true;
            this.rdoAssistLeft.Location = new System.Drawing.Point(124, 16);
            this.rdoAssistLeft.Name = "rdoAssistLeft";
            this.rdoAssistLeft.Size = new System.Drawing.Size(35, 16);
            this.rdoAssistLeft.TabIndex = 8;
            this.rdoAssistLeft.TabStop = true;
            this.rdoAssistLeft.Text = "左";
            this.rdoAssistLeft.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.lblResultPanel);
            this.groupBox4.Controls.Add(this.rdoResultLeft);
            this.groupBox4.Controls.Add(this.rdoResultRight);
            this.groupBox4.Controls.Add(this.rdoResultMid);
            this.groupBox4.Location = new System.Drawing.Point(18, 62);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(314, 39);
            this.groupBox4.TabIndex = 5;
            this.groupBox4.TabStop = false;
            // 
            // lblResultPanel
            // 
            this.lblResultPanel.Location = new System.Drawing.Point(8, 18);
            this.lblResultPanel.Name = "lblResultPanel";
            this.lblResultPanel.Size = new System.Drawing.Size(101, 12);
            this.lblResultPanel.TabIndex = 1;
            this.lblResultPanel.Text = "检验结果区";
            this.lblResultPanel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // rdoResultLeft
            // 
            this.rdoResultLeft.AutoSize = true;
            this.rdoResultLeft.Location = new System.Drawing.Point(124, 17);
            this.rdoResultLeft.Name = "rdoResultLeft";
            this.rdoResultLeft.Size = new System.Drawing.Size(35, 16);
            this.rdoResultLeft.TabIndex = 5;
            this.rdoResultLeft.TabStop = true;
            this.rdoResultLeft.Text = "左";
            this.rdoResultLeft.UseVisualStyleBackColor = true;
            // 
            // rdoResultRight
            // 
            this.rdoResultRight.AutoSize = true;
            this.rdoResultRight.Location = new System.Drawing.Point(254, 17);
            this.rdoResultRight.Name = "rdoResultRight";
            this.rdoResultRight.Size = new System.Drawing.Size(35, 16);
            this.rdoResultRight.TabIndex = 7;
            this.rdoResultRight.TabStop = true;
            this.rdoResultRight.Text = "右";
            this.rdoResultRight.UseVisualStyleBackColor = true;
            // 
            // rdoResultMid
            // 
            this.rdoResultMid.AutoSize = true;
            this.rdoResultMid.Location = new System.Drawing.Point(192, 18);
            this.rdoResultMid.Name = "rdoResultMid";
            this.rdoResultMid.Size = new System.Drawing.Size(35, 16);
            this.rdoResultMid.TabIndex = 6;
            this.rdoResultMid.TabStop = true;
            this.rdoResultMid.Text = "中";
            this.rdoResultMid.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdoInputLeft);
            this.groupBox3.Controls.Add(this.rdoInputRight);
            this.groupBox3.Controls.Add(this.lblInputPanel);
            this.groupBox3.Location = new System.Drawing.Point(18, 17);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(314, 39);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            // 
            // rdoInputLeft
            // 
            this.rdoInputLeft.AutoSize = true;
            this.rdoInputLeft.Location = new System.Drawing.Point(124, 17);
            this.rdoInputLeft.Name = "rdoInputLeft";
            this.rdoInputLeft.Size = new System.Drawing.Size(35, 16);
            this.rdoInputLeft.TabIndex = 3;
            this.rdoInputLeft.TabStop = true;
            this.rdoInputLeft.Text = "左";
            this.rdoInputLeft.UseVisualStyleBackColor = true;
            // 
            // rdoInputRight
            // 
            this.rdoInputRight.AutoSize = true;
            this.rdoInputRight.Location = new System.Drawing.Point(254, 17);
            this.rdoInputRight.Name = "rdoInputRight";
            this.rdoInputRight.Size = new System.Drawing.Size(35, 16);
            this.rdoInputRight.TabIndex = 4;
            this.rdoInputRight.TabStop = true;
            this.rdoInputRight.Text = "右";
            this.rdoInputRight.UseVisualStyleBackColor = true;
            // 
            // lblInputPanel
            // 
            this.lblInputPanel.Location = new System.Drawing.Point(6, 19);
            this.lblInputPanel.Name = "lblInputPanel";
            this.lblInputPanel.Size = new System.Drawing.Size(103, 12);
            this.lblInputPanel.TabIndex = 0;
            this.lblInputPanel.Text = "信息录入区";
            this.lblInputPanel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btnOK
            // 
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.Location = new System.Drawing.Point(127, 502);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 36);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "确定";
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click +=new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(457, 502);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 36);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click +=new System.EventHandler(this.btnCancel_Click);
            // 
            // gpbAssistant
            // 
            this.gpbAssistant.Controls.Add(this.chkRecollectPage);
            this.gpbAssistant.Controls.Add(this.chkTemplatePage);
            this.gpbAssistant.Controls.Add(this.chkGraphPage);
            this.gpbAssistant.Controls.Add(this.chkListPage);
            this.gpbAssistant.Location = new System.Drawing.Point(522, 175);
            this.gpbAssistant.Name = "gpbAssistant";
            this.gpbAssistant.Size = new System.Drawing.Size(338, 67);
            this.gpbAssistant.TabIndex = 5;
            this.gpbAssistant.TabStop = false;
            this.gpbAssistant.Text = "辅助功能区设置";
            this.gpbAssistant.Visible = false;
            // 
            // chkRecollectPage
            // 
            this.chkRecollectPage.AutoSize = true;
            this.chkRecollectPage.Location = new System.Drawing.Point(18, 47);
            this.chkRecollectPage.Name = "chkRecollectPage";
            this.chkRecollectPage.Size = new System.Drawing.Size(72, 16);
            this.chkRecollectPage.TabIndex = 5;
            this.chkRecollectPage.Text = "重收结果";
            this.chkRecollectPage.UseVisualStyleBackColor = true;
            // 
            // chkTemplatePage
            // 
            this.chkTemplatePage.AutoSize = true;
            this.chkTemplatePage.Location = new System.Drawing.Point(222, 25);
            this.chkTemplatePage.Name = "chkTemplatePage";
            this.chkTemplatePage.Size = new System.Drawing.Size(72, 16);
            this.chkTemplatePage.TabIndex = 2;
            this.chkTemplatePage.Text = "调用模版";
            this.chkTemplatePage.UseVisualStyleBackColor = true;
            // 
            // chkGraphPage
            // 
            this.chkGraphPage.AutoSize = true;
            this.chkGraphPage.Location = new System.Drawing.Point(115, 25);
            this.chkGraphPage.Name = "chkGraphPage";
            this.chkGraphPage.Size = new System.Drawing.Size(48, 16);
            this.chkGraphPage.TabIndex = 1;
            this.chkGraphPage.Text = "图形";
            this.chkGraphPage.UseVisualStyleBackColor = true;
            // 
            // chkListPage
            // 
            this.chkListPage.AutoSize = true;
            this.chkListPage.Location = new System.Drawing.Point(18, 25);
            this.chkListPage.Name = "chkListPage";
            this.chkListPage.Size = new System.Drawing.Size(72, 16);
            this.chkListPage.TabIndex = 0;
            this.chkListPage.Text = "标本列表";
            this.chkListPage.UseVisualStyleBackColor = true;
            // 
            // gpbResult
            // 
            this.gpbResult.Controls.Add(this.chkPrintColumn);
            this.gpbResult.Controls.Add(this.chkRefValueColumn);
            this.gpbResult.Controls.Add(this.chkHintColumn);
            this.gpbResult.Controls.Add(this.chkResultColumn);
            this.gpbResult.Controls.Add(this.chkItemShortEnColumn);
            this.gpbResult.Controls.Add(this.chkInspectItemColumn);
            this.gpbResult.Location = new System.Drawing.Point(522, 86);
            this.gpbResult.Name = "gpbResult";
            this.gpbResult.Size = new System.Drawing.Size(338, 79);
            this.gpbResult.TabIndex = 6;
            this.gpbResult.TabStop = false;
            this.gpbResult.Text = "检验结果区设置";
            // 
            // chkPrintColumn
            // 
            this.chkPrintColumn.AutoSize = true;
            this.chkPrintColumn.Location = new System.Drawing.Point(222, 59);
            this.chkPrintColumn.Name = "chkPrintColumn";
            this.chkPrintColumn.Size = new System.Drawing.Size(72, 16);
            this.chkPrintColumn.TabIndex = 5;
            this.chkPrintColumn.Text = "打印可选";
            this.chkPrintColumn.UseVisualStyleBackColor = true;
            // 
            // chkRefValueColumn
            // 
            this.chkRefValueColumn.AutoSize = true;
            this.chkRefValueColumn.Location = new System.Drawing.Point(115, 59);
            this.chkRefValueColumn.Name = "chkRefValueColumn";
            this.chkRefValueColumn.Size = new System.Drawing.Size(60, 16);
            this.chkRefValueColumn.TabIndex = 4;
            this.chkRefValueColumn.Text = "参考值";
            this.chkRefValueColumn.UseVisualStyleBackColor = true;
            // 
            // chkHintColumn
            // 
            this.chkHintColumn.AutoSize = true;
            this.chkHintColumn.Location = new System.Drawing.Point(18, 57);
            this.chkHintColumn.Name = "chkHintColumn";
            this.chkHintColumn.Size = new System.Drawing.Size(48, 16);
            this.chkHintColumn.TabIndex = 3;
            this.chkHintColumn.Text = "提示";
            this.chkHintColumn.UseVisualStyleBackColor = true;
            // 
            // chkResultColumn
            // 
            this.chkResultColumn.AutoSize = true;
            this.chkResultColumn.Location = new System.Drawing.Point(222, 20);
            this.chkResultColumn.Name = "chkResultColumn";
            this.chkResultColumn.Size = new System.Drawing.Size(72, 16);
            this.chkResultColumn.TabIndex = 2;
            this.chkResultColumn.Text = "检验结果";
            this.chkResultColumn.UseVisualStyleBackColor = true;
            // 
            // chkItemShortEnColumn
            // 
            this.chkItemShortEnColumn.AutoSize = true;
            this.chkItemShortEnColumn.Location = new System.Drawing.Point(115, 20);
            this.chkItemShortEnColumn.Name = "chkItemShortEnColumn";
            this.chkItemShortEnColumn.Size = new System.Drawing.Size(72, 16);
            this.chkItemShortEnColumn.TabIndex = 1;
            this.chkItemShortEnColumn.Text = "项目简称";
            this.chkItemShortEnColumn.UseVisualStyleBackColor = true;
            // 
            // chkInspectItemColumn
            // 
            this.chkInspectItemColumn.AutoSize = true;
            this.chkInspectItemColumn.Location = new System.Drawing.Point(18, 20);
            this.chkInspectItemColumn.Name = "chkInspectItemColumn";
            this.chkInspectItemColumn.Size = new System.Drawing.Size(72, 16);
            this.chkInspectItemColumn.TabIndex = 0;
            this.chkInspectItemColumn.Text = "检验项目";
            this.chkInspectItemColumn.UseVisualStyleBackColor = true;
            // 
            // grp_UserConfig
            // 
            this.grp_UserConfig.Controls.Add(this.rdo_Complex);
            this.grp_UserConfig.Controls.Add(this.rdo_Normal);
            this.grp_UserConfig.Controls.Add(this.rdo_Simple);
            this.grp_UserConfig.Location = new System.Drawing.Point(522, 28);
            this.grp_UserConfig.Name = "grp_UserConfig";
            this.grp_UserConfig.Size = new System.Drawing.Size(338, 47);
            this.grp_UserConfig.TabIndex = 7;
            this.grp_UserConfig.TabStop = false;
            this.grp_UserConfig.Text = "界面布局套餐";
            // 
            // rdo_Complex
            // 
            this.rdo_Complex.AutoSize = true;
            this.rdo_Complex.Location = new System.Drawing.Point(225, 19);
            this.rdo_Complex.Name = "rdo_Complex";
            this.rdo_Complex.Size = new System.Drawing.Size(71, 16);
            this.rdo_Complex.TabIndex = 2;
            this.rdo_Complex.Text = "完整布局";
            this.rdo_Complex.UseVisualStyleBackColor = true;
            // 
            // rdo_Normal
            // 
            this.rdo_Normal.AutoSize = true;
            this.rdo_Normal.Checked = true;
            this.rdo_Normal.Location = new System.Drawing.Point(120, 19);
            this.rdo_Normal.Name = "rdo_Normal";
            this.rdo_Normal.Size = new System.Drawing.Size(71, 16);
            this.rdo_Normal.TabIndex = 1;
            this.rdo_Normal.TabStop = true;
            this.rdo_Normal.Text = "普通布局";
            this.rdo_Normal.UseVisualStyleBackColor = true;
            // 
            // rdo_Simple
            // 
            this.rdo_Simple.AutoSize = true;
            this.rdo_Simple.Location = new System.Drawing.Point(12, 19);
            this.rdo_Simple.Name = "rdo_Simple";
            this.rdo_Simple.Size = new System.Drawing.Size(71, 16);
            this.rdo_Simple.TabIndex = 0;
            this.rdo_Simple.Text = "简单布局";
            this.rdo_Simple.UseVisualStyleBackColor = true;
            // 
            // btn_up
            // 
            this.btn_up.Image = ((System.Drawing.Image)(resources.GetObject("btn_up.Image")));
            this.btn_up.Location = new System.Drawing.Point(477, 195);
            this.btn_up.Name = "btn_up";
            this.btn_up.Size = new System.Drawing.Size(28, 30);
            this.btn_up.TabIndex = 8;
            this.btn_up.UseVisualStyleBackColor = true;
            this.btn_up.Click += new System.EventHandler(this.btn_up_Click);
            // 
            // dtn_Dwn
            // 
            this.dtn_Dwn.Image = ((System.Drawing.Image)(resources.GetObject("dtn_Dwn.Image")));
            this.dtn_Dwn.Location = new System.Drawing.Point(477, 257);
            this.dtn_Dwn.Name = "dtn_Dwn";
            this.dtn_Dwn.Size = new System.Drawing.Size(28, 30);
            this.dtn_Dwn.TabIndex = 9;
            this.dtn_Dwn.UseVisualStyleBackColor = true;
            this.dtn_Dwn.Click += new System.EventHandler(this.dtn_Dwn_Click);
            // 
            // grpFontSet
            // 
            this.grpFontSet.Controls.Add(this.rdoSmallFont);
            this.grpFontSet.Controls.Add(this.rdoMedialFont);
            this.grpFontSet.Controls.Add(this.rdoLargeFont);
            this.grpFontSet.Location = new System.Drawing.Point(522, 251);
            this.grpFontSet.Name = "grpFontSet";
            this.grpFontSet.Size = new System.Drawing.Size(338, 54);
            this.grpFontSet.TabIndex = 10;
            this.grpFontSet.TabStop = false;
            this.grpFontSet.Text = "界面字体设置";
            // 
            // rdoLargeFont
            // 
            this.rdoLargeFont.AutoSize = true;
            this.rdoLargeFont.Location = new System.Drawing.Point(18, 25);
            this.rdoLargeFont.Name = "rdoLargeFont";
            this.rdoLargeFont.Size = new System.Drawing.Size(35, 16);
            this.rdoLargeFont.TabIndex = 0;
            this.rdoLargeFont.TabStop = true;
            this.rdoLargeFont.Text = "大";
            this.rdoLargeFont.UseVisualStyleBackColor = true;
            // 
            // rdoMedialFont
            // 
            this.rdoMedialFont.AutoSize = true;
            this.rdoMedialFont.Location = new System.Drawing.Point(115, 24);
            this.rdoMedialFont.Name = "rdoMedialFont";
            this.rdoMedialFont.Size = new System.Drawing.Size(35, 16);
            this.rdoMedialFont.TabIndex = 1;
            this.rdoMedialFont.TabStop = true;
            this.rdoMedialFont.Text = "中";
            this.rdoMedialFont.UseVisualStyleBackColor = true;
            // 
            // rdoSmallFont
            // 
            this.rdoSmallFont.AutoSize = true;
            this.rdoSmallFont.Location = new System.Drawing.Point(225, 24);
            this.rdoSmallFont.Name = "rdoSmallFont";
            this.rdoSmallFont.Size = new System.Drawing.Size(35, 16);
            this.rdoSmallFont.TabIndex = 11;
            this.rdoSmallFont.TabStop = true;
            this.rdoSmallFont.Text = "小";
            this.rdoSmallFont.UseVisualStyleBackColor = true;
            // 
            // InspectFormConfigDialog
            // 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(876, 550);
            this.Controls.Add(this.grpFontSet);
            this.Controls.Add(this.dtn_Dwn);
            this.Controls.Add(this.btn_up);
            this.Controls.Add(this.grp_UserConfig);
            this.Controls.Add(this.gpbResult);
            this.Controls.Add(this.gpbAssistant);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.gpbLayout);
            this.Controls.Add(this.gpbInput);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InspectFormConfigDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "检验界面设置";
            this.gpbInput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_BaseInformation)).EndInit();
            this.gpbLayout.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gpbAssistant.ResumeLayout(false);
            this.gpbAssistant.PerformLayout();
            this.gpbResult.ResumeLayout(false);
            this.gpbResult.PerformLayout();
            this.grp_UserConfig.ResumeLayout(false);
            this.grp_UserConfig.PerformLayout();
			this.grpFontSet.ResumeLayout(false);
			this.grpFontSet.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion

        public InspectFormConfigDialog()
        {
            // InitializeComponent must come first, because InitMultiLanguage and all of the wiring
            // below touch the controls it creates.
            InitializeComponent();
            InitMultiLanguage();
            // The pane handlers are attached before InitConfig runs. As a result, the layout that
            // InitConfig checks also runs the cascade that unchecks buttons in the other panes.
            rdoInputLeft.CheckedChanged += new EventHandler(radioButton1_CheckedChanged);
            rdoInputRight.CheckedChanged += new EventHandler(radioButton2_CheckedChanged);
            rdoResultLeft.CheckedChanged += new EventHandler(radioButton3_CheckedChanged);
            rdoResultMid.CheckedChanged += new EventHandler(radioButton4_CheckedChanged);
            rdoResultRight.CheckedChanged += new EventHandler(radioButton5_CheckedChanged);
            rdoAssistLeft.CheckedChanged += new EventHandler(radioButton6_CheckedChanged);
            rdoAssistMid.CheckedChanged += new EventHandler(radioButton7_CheckedChanged);
            rdoAssistRight.CheckedChanged += new EventHandler(radioButton8_CheckedChanged);
            // In addition to its CheckedChanged handler, the middle result button gets a Click
            // handler for one particular starting layout.
            rdoResultMid.Click += new EventHandler(rdoResultMid_Click);
            this.FormClosing += new FormClosingEventHandler(InspectFormConfigDialog_FormClosing);
            // These references are captured before any preset switch, so CancelSetting can restore
            // them. App.config is not kept: without a preset switch, OK changes that same object, so
            // CancelSetting reads it back from the preset's file.
            this.orgBaseFileName = App.InputControlsSetting;
            this.orgConfigFile = App.configFile;
            this.OrgTable = App.TableSetting;

            // Opens the exe's own configuration file to find which preset was last saved.
            Configuration cfa = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The ConfigFile key must exist in app settings, or this line throws. Its stored value
            // "Sample" maps to the simple preset radio button.
            this.orgConfigName = cfa.AppSettings.Settings["ConfigFile"].Value;
            // Both "Custom" and any unknown name select the normal preset. orgConfigName still
            // keeps the raw value, so CancelSetting hands that same value back to
            // App.SetConfigFileDirectory.
            switch (this.orgConfigName)
            {
                case "Sample":
                    rdo_Simple.Checked = true;
                    break;
                case "Custom":
                    rdo_Normal.Checked = true;
                    break;
                case "Full":
                    rdo_Complex.Checked = true;
                    break;
                default:
                    rdo_Normal.Checked = true;
                    break;
            }
            // DoubleBuffered is not public on DataGridView, so reflection is used to turn it on
            // and reduce flicker while rows re-sort.
            typeof(DataGridView).GetProperty("DoubleBuffered", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dgv_BaseInformation, true, null);
            // Applies to all eight columns, including the hidden ControlID.
            foreach (DataGridViewColumn item in dgv_BaseInformation.Columns)
            {
                // Binding each column by its own Name means every grid column name must match a
                // column in the settings table.
                item.DataPropertyName = item.Name;
                // This replaces the Programmatic sort mode the designer gave DisplayOrder. Header
                // clicks therefore never reorder rows, and order changes only through DisplayOrder
                // values and the DefaultView sort.
                item.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // Attached once, so the per-field edit limits apply from the first edit onward.
            dgv_BaseInformation.CellBeginEdit += new DataGridViewCellCancelEventHandler(dgv_BaseInformation_CellBeginEdit);
            // The data is bound and InitConfig runs before the preset handlers are attached. This
            // keeps setting the initial preset radio from reloading config files.
            InitDataGridView(App.TableSetting);
            InitConfig();
            rdo_Simple.CheckedChanged += new EventHandler(rdo_Simple_CheckedChanged);
            rdo_Normal.CheckedChanged += new EventHandler(rdo_Normal_CheckedChanged);
            rdo_Complex.CheckedChanged += new EventHandler(rdo_Complex_CheckedChanged);
            
            // This allows the SystemSetUpGroup to open the dialog. ShowWindow checks the caller's
            // group against this rule.
            Iaccess = new FormAccessControl(this.GetType());
            Iaccess.Adjust(FormAccessControl.Operation.ShowWindow, UserGroup.SystemSetUpGroup, true);

            // These strings are only read when OK runs CheckInputRight.
            MaxLenth10 = ResourceManager.GetString("InspectFormConfigDialog.MaxLength10.Text");
            this.MaxLenth15 = ResourceManager.GetString("InspectFormConfigDialog.MaxLength15.Text");
            this.MaxLenth20 = ResourceManager.GetString("InspectFormConfigDialog.MaxLength20.Text");
            this.MaxLenth25 = ResourceManager.GetString("InspectFormConfigDialog.MaxLength25.Text");
            this.MaxLenth50 = ResourceManager.GetString("InspectFormConfigDialog.MaxLength50.Text");
            this.MaxLenth100 = ResourceManager.GetString("InspectFormConfigDialog.MaxLength100.Text");
        }

        /// <summary>
        /// Closing by any route other than a successful OK, including the window close box or
        /// Escape through CancelButton, reverts App to the state captured in the constructor.
        /// </summary>
        void InspectFormConfigDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // btnOK sets OK just before it calls Close, and btnCancel sets Cancel. Any other
            // close, including an OK that failed, arrives here with a result other than OK.
            if (this.DialogResult != DialogResult.OK)
            {
                CancelSetting();
            }
        }
        /// <summary>
        /// Each preset button points App at that preset's config directory and reloads both the
        /// panes and the grid from it. Until OK or cancel, the global App state already reflects
        /// the chosen preset.
        /// </summary>
        void rdo_Complex_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on both the button that gains the check and the one that loses
            // it. This guard makes only the newly checked preset reload, so each switch loads
            // once.
            if (rdo_Complex.Checked)
            {
                // "Full" is the value btnOK later writes to ConfigFile for this preset, so the
                // directory name and the saved name match.
                App.SetConfigFileDirectory("Full");
                GetConfigFile();
                InitConfig();
            }
        }

        void rdo_Normal_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo_Normal.Checked)
            {
                // "Custom" matches both the constructor's mapping and the default name in btnOK.
                App.SetConfigFileDirectory("Custom");
                GetConfigFile();
                InitConfig();
            }
        }

        void rdo_Simple_CheckedChanged(object sender, EventArgs e)
        {
            if (rdo_Simple.Checked)
            {
                // "Sample" is the stored name for the simple preset, in the constructor and btnOK
                // alike.
                App.SetConfigFileDirectory("Sample");
                GetConfigFile();
                InitConfig();
            }
        }
        /// <summary>
        /// This reloads App.config and the field table from the directory that
        /// App.SetConfigFileDirectory just set. The preset handlers call it before InitConfig.
        /// </summary>
        void GetConfigFile()
        {

            // Starts as null so the finally block closes a reader only if one was created.
            XmlReader reader = null;
            try
            {
                // Deserialize the config informations.
                if (!Directory.Exists(App.configPath))
                {
                    // A missing preset directory is created instead of being treated as an error.
                    Directory.CreateDirectory(App.configPath);
                }
                // A missing config file gives a default LISConfig. A file that fails to parse is
                // logged, and App.config may keep its earlier value or become null.
                if (File.Exists(App.configFile))
                {
                    reader = XmlReader.Create(App.configFile);
                    XmlSerializer serializer =
                        new XmlSerializer(typeof(LISConfig));
                    // The serializer is built for LISConfig, so a file that parses replaces
                    // App.config with a new object.
                    App.config = serializer.Deserialize(reader) as LISConfig;
                }
                else
                {
                    App.config = new LISConfig();
                }
            }
            catch (Exception ex)
            {
                // A read failure is only logged and nothing is shown to the user. InitConfig then
                // runs against whatever App.config holds.
                ExceptionLog.WriteToLogFile(ex);
            }
            finally
            {
                if (reader != null)
                {
                    // The reader is closed on both the success path and the failure path, so the
                    // file is not left open.
                    reader.Close();
                }
            }

            #region 读取界面布局设置
            // The field table is read after the LISConfig block and separately from it, so a bad
            // LISConfig file does not stop the grid from reloading.
            if (File.Exists(App.InputControlsSetting))
            {
                DataTable tempSetting = null;
                // InitSettings provides the schema, and ReadXml then fills the rows from the file.
                SystemSetting.InitSettings(ref tempSetting);
                tempSetting.ReadXml(App.InputControlsSetting);
                // An empty settings file leaves dtSource as it was instead of clearing the grid.
                if (tempSetting.Rows.Count > 0)
                {
                    // Clear and Merge keep the same dtSource instance, so the grid stays bound
                    // without a new DataSource.
                    dtSource.Rows.Clear();
                    dtSource.Merge(tempSetting);
                }
            }
            else{
                // When there is no field settings file, the grid is rebuilt from the built-in
                // defaults of InitOrgValues.
                DataTable NewOrgSetting = new DataTable("Temp");
                // With no file to read, the new table gets the standard schema and then the
                // default rows from InitOrgValues.
                SystemSetting.InitSettings(ref NewOrgSetting);
                SystemSetting.InitOrgValues(NewOrgSetting);
                dtSource.Rows.Clear();
                dtSource.Merge(NewOrgSetting);
            }
            #endregion

        }

        /// <summary>
        /// 初始化datagridview
        /// </summary>
        /// <param name="dt"></param>
        void InitDataGridView(DataTable dt)
        {
            // dt is only checked for null. The rows themselves are always taken from
            // App.TableSetting.
            if (dt == null)
            {
                throw new ArgumentNullException("DataSouce Is Null");
            }
            // dtSource gets its schema from InitSettings and then a copy of the shared rows, so
            // edits stay in the dialog until OK merges them back.
            SystemSetting.InitSettings(ref this.dtSource);
            // Merge copies rows into the dialog's table, so the grid can be edited without
            // touching App.TableSetting until OK.
            this.dtSource.Merge(App.TableSetting);
            DataView dv = this.dtSource.DefaultView;
            // The grid is bound to the table, but it shows rows through DefaultView, so they
            // appear ordered by DisplayOrder. The up and down buttons depend on this order.
            dv.Sort = "DisplayOrder ASC";
            // The DataSource is set after the sort, so the first rows the grid shows are already
            // in DisplayOrder.
            this.dgv_BaseInformation.DataSource = this.dtSource;
            // Clearing CurrentCell means nothing is selected when the dialog opens, so the up and
            // down buttons do nothing until a row is picked.
            dgv_BaseInformation.CurrentCell = null;
            // Columns are sized to the cells now visible, which takes in the localized header
            // texts.
            dgv_BaseInformation.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        /// <summary>
        /// This limits which cells can be edited for each field. The column indexes follow the
        /// designer order: 1 IsChecked, 2 DefaultValue, 3 IsRemember, 4 SuggestiveText. Fields not
        /// listed here can have any non-read-only cell edited.
        /// </summary>
        void dgv_BaseInformation_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Because the grid is bound through the table's DefaultView, each bound item is a
            // DataRowView over the underlying DataRow.
            DataRowView rowData = (DataRowView)dgv_BaseInformation.Rows[e.RowIndex].DataBoundItem;
            // ControlID must hold a value that converts to ControlNames, or this cast throws.
            ControlNames control = (ControlNames)rowData.Row["ControlID"];
            switch (control)
            {
                case ControlNames.comboRefGroup:
                    // The SuggestiveText column's index is looked up here by name, and it equals
                    // 4. So like the cases below, this field only lets its prompt text be edited.
                    if (dgv_BaseInformation.Rows[e.RowIndex].Cells["SuggestiveText"].ColumnIndex != e.ColumnIndex)
                    {
                        e.Cancel = true;
                    }
                    break;
                // For txtOwnerName, a click on DefaultValue (column 2) fails the test 4 != 2 and
                // is cancelled, while a click on SuggestiveText (column 4) is allowed.
                case ControlNames.txtOwnerName:
                    if (4 != e.ColumnIndex)
                    { e.Cancel = true; }
                    break;
                case ControlNames.comboSpecies:
                    if (4 != e.ColumnIndex)
                    { e.Cancel = true; }
                    break;
                case ControlNames.dTPDrawTime:
                    if (4 != e.ColumnIndex)
                    { e.Cancel = true; }
                    break;
                case ControlNames.txtVeterinarian:
                    if (4 != e.ColumnIndex)
                    { e.Cancel = true; }
                    break;
                case ControlNames.dateInspectDate:
                    if (e.ColumnIndex != 4)
                    {
                        e.Cancel = true;
                    }
                    break;
                case ControlNames.numSpecimenNo:
                    if (e.ColumnIndex != 4)
                    {
                        e.Cancel = true;
                    }
                    break;
                case ControlNames.txtAuditor:
                    if (e.ColumnIndex != 4)
                    {
                        e.Cancel = true;
                    }
                    break;
                // The inspector field may also change IsRemember (column 3) as well as its prompt
                // text.
                case ControlNames.xComInspector:
                    if (e.ColumnIndex != 4 && e.ColumnIndex != 3)
                    {
                        e.Cancel = true;
                    }
                    break;
                case ControlNames.comboSpecimenAppraise:
                    // When AllowInputBloodWithBasicInfo is on, only the IsChecked column of this
                    // row can be edited. Otherwise DefaultValue and SuggestiveText are locked.
                    if (App.config.sysSetCfg.AllowInputBloodWithBasicInfo)
                    {
                        if (e.ColumnIndex != 1)
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        if (e.ColumnIndex == 4 || e.ColumnIndex == 2)
                        {
                            e.Cancel = true;
                        }
                    }
                    break;
                // The deliver time can be switched on or off with IsChecked (column 1) and given a
                // prompt, but DefaultValue and IsRemember stay fixed.
                case ControlNames.dTPDeliverTime:
                    if (e.ColumnIndex != 4 && e.ColumnIndex != 1)
                    {
                        e.Cancel = true;
                    }
                    break;
                // The same rule as dTPDeliverTime applies to the birthday field.
                case ControlNames.dtpBirthday:
                    if (e.ColumnIndex != 4 && e.ColumnIndex != 1)
                    {
                        e.Cancel = true;
                    }
                    break;
            }
        }

        void rdoResultMid_Click(object sender, EventArgs e)
        {
            
            // The guard reads rdoResultLeft twice and then needs rdoAssistMid, so clicking the
            // middle result button only does something when result is left and helper is middle.
            // In that case result moves to the middle and the helper moves to the left.
            if (rdoResultLeft.Checked && rdoResultLeft.Checked && rdoAssistMid.Checked)
            {
                rdoResultMid.Checked = true;
                rdoAssistLeft.Checked = true;
            }
            
        }

        /// <summary>
        /// The pane radio handlers work together so that the input, result and helper panes never
        /// share a column. Each handler gives the freed or taken column to whichever of the other
        /// two panes does not hold it. Every assignment fires the other handlers again. The cascade
        /// settles because an assignment that leaves Checked unchanged raises no event.
        /// </summary>
        void radioButton8_CheckedChanged(object sender, EventArgs e)
        {
            // If the helper pane just took the right column, the input pane leaves it unless the
            // result pane already holds it. Whichever of input and result is left without a right
            // column gives it up.
            rdoInputRight.Checked = !rdoResultRight.Checked && !rdoAssistRight.Checked;
            rdoResultRight.Checked = !rdoInputRight.Checked && !rdoAssistRight.Checked; 
        }

        void radioButton7_CheckedChanged(object sender, EventArgs e)
        {
            // The result and helper panes are the only two that can hold the middle column, so the
            // two middle buttons are always opposites.
            rdoResultMid.Checked = !rdoAssistMid.Checked;
        }

        /// <summary>
        /// This is the same rule as the right column handler, applied to the left column: the
        /// helper pane taking the left column pushes out whichever of input and result holds it.
        /// </summary>
        void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            rdoInputLeft.Checked = !rdoResultLeft.Checked && !rdoAssistLeft.Checked;
            rdoResultLeft.Checked = !rdoInputLeft.Checked && !rdoAssistLeft.Checked;                    
        }

        /// <summary>
        /// This handler runs when the result pane gains or loses the right column. The input pane
        /// takes the right column only if neither of the other panes holds it, and the helper pane
        /// gets it only if it is still free after that.
        /// </summary>
        void radioButton5_CheckedChanged(object sender, EventArgs e)
        {
            rdoInputRight.Checked = !rdoResultRight.Checked && !rdoAssistRight.Checked;
            rdoAssistRight.Checked = !rdoInputRight.Checked && !rdoResultRight.Checked;            
        }

        /// <summary>
        /// This mirrors radioButton7. If the result pane leaves the middle column, the helper pane
        /// takes it, and the other way round.
        /// </summary>
        void radioButton4_CheckedChanged(object sender, EventArgs e)
        {
            // Example: start from LeftMidRight and click result right. The middle result button
            // clears, so this line checks the middle helper button. That pushes the helper off the
            // right column, and the layout settles as LeftRightMid.
            rdoAssistMid.Checked = !rdoResultMid.Checked;
        }

        /// <summary>
        /// This handler is the left-column version of the result pane's right-column handler. The
        /// input pane is offered the left column first, and the helper pane gets it only if it is
        /// still free.
        /// </summary>
        void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            rdoInputLeft.Checked = !rdoResultLeft.Checked && !rdoAssistLeft.Checked;
            rdoAssistLeft.Checked = !rdoInputLeft.Checked && !rdoResultLeft.Checked;            

        }

        /// <summary>
        /// When the input pane gains or leaves the right column, the result pane is offered that
        /// column first and the helper pane second.
        /// </summary>
        void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            rdoResultRight.Checked = !rdoInputRight.Checked && !rdoAssistRight.Checked;
            rdoAssistRight.Checked = !rdoInputRight.Checked && !rdoResultRight.Checked;
        }

        /// <summary>
        /// The input pane only has left and right buttons. When it takes or leaves the left column,
        /// the result and helper panes give up or take the left column accordingly.
        /// </summary>
        void radioButton1_CheckedChanged(object sender, EventArgs e)
        {            
            rdoResultLeft.Checked = !rdoInputLeft.Checked && !rdoAssistLeft.Checked;
            rdoAssistLeft.Checked = !rdoInputLeft.Checked && !rdoResultLeft.Checked;            

        }

        /// <summary>
        /// This loads the dialog controls from App.config and the FontSize app setting. It runs
        /// again after every preset switch, because the preset handlers replace App.config first.
        /// </summary>
        private void InitConfig()
        {
			// Only the four PaneLayout values listed here are shown. Any other value leaves the
			// layout radios as they were.
			switch(App.config.InspectLayout)
			{
				// Each case checks one button per pane, and every assignment runs the cascade.
				// LeftRightMid, for example, ends with input left, result right and helper middle.
				case PaneLayout.LeftMidRight:rdoInputLeft.Checked=true;rdoResultMid.Checked=true;rdoAssistRight.Checked=true;break;
				case PaneLayout.LeftRightMid:rdoInputLeft.Checked=true;rdoResultRight.Checked=true;rdoAssistMid.Checked=true;break;
				case PaneLayout.RightLeftMid:rdoInputRight.Checked=true;rdoResultLeft.Checked=true;rdoAssistMid.Checked=true;break;
				case PaneLayout.RightMidLeft:rdoInputRight.Checked=true;rdoResultMid.Checked=true;rdoAssistLeft.Checked=true;break;
			}

			// InspectItemColmun is the property name on resultCfg and is used exactly as written.
			chkInspectItemColumn.Checked=App.config.resultCfg.InspectItemColmun;
			chkItemShortEnColumn.Checked=App.config.resultCfg.ItemShortEnColumn;
			chkResultColumn.Checked=App.config.resultCfg.ResultColumn;
			chkRefValueColumn.Checked=App.config.resultCfg.RefValueColumn;
			chkHintColumn.Checked=App.config.resultCfg.HintColumn;
			chkPrintColumn.Checked=App.config.resultCfg.PrintColumn;
			
			// These four helper-page flags are loaded even though their group box is hidden, and
			// OK saves them back unchanged unless something alters them.
			chkListPage.Checked=App.config.assistCfg.ListPage;
			chkGraphPage.Checked=App.config.assistCfg.GraphPage;
			chkTemplatePage.Checked=App.config.assistCfg.TemplatePage;
			chkRecollectPage.Checked =App.config.assistCfg.RecollectPage;

			try{
				// The exe config is opened again here, so the FontSize shown follows the file on
				// disk and not any value held in memory.
				Configuration cfg=ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
			RadioButton[] fontSetRdos=new RadioButton[]{rdoLargeFont,rdoMedialFont,rdoSmallFont};
			// FontSize is the index into fontSetRdos: 0 is large, 1 is medium and 2 is small. An
			// out-of-range value such as 5 falls back to 1. A missing key or a non-number throws,
			// and the error message is shown.
			int fontSize=int.Parse(cfg.AppSettings.Settings["FontSize"].Value);
			if(fontSize<0||fontSize>=fontSetRdos.Length)
				fontSize=1;
			// Exactly one font button ends up checked, because all three share the grpFontSet
			// group.
			fontSetRdos[fontSize].Checked=true;
			}catch(Exception err)
			{MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);}
		}

        private void btnOK_Click(object sender, EventArgs e)
        {
            #region 检验结果设置
            // A combination that matches none of the four layouts leaves App.config.InspectLayout
            // unchanged.
            if (rdoInputLeft.Checked && rdoResultMid.Checked && rdoAssistRight.Checked)
            {
                // These four checks are the reverse of the mapping in InitConfig, so a layout that
                // was loaded and not changed is saved back as the same value.
                App.config.InspectLayout = PaneLayout.LeftMidRight;
            }
            else if (rdoInputLeft.Checked && rdoResultRight.Checked && rdoAssistMid.Checked)
            {
                App.config.InspectLayout = PaneLayout.LeftRightMid;
            }
            else if (rdoInputRight.Checked && rdoResultLeft.Checked && rdoAssistMid.Checked)
            {
                App.config.InspectLayout = PaneLayout.RightLeftMid;
            }
            else if (rdoInputRight.Checked && rdoResultMid.Checked && rdoAssistLeft.Checked)
            {
                App.config.InspectLayout = PaneLayout.RightMidLeft;
            }

            // These column and page flags are written into App.config before the length check
            // runs. If CheckInputRight fails, App.config has already changed, and only the
            // FormClosing revert, which reads the preset's file again, restores it.
            App.config.resultCfg.InspectItemColmun = chkInspectItemColumn.Checked;
            App.config.resultCfg.ItemShortEnColumn = chkItemShortEnColumn.Checked;
            App.config.resultCfg.ResultColumn = chkResultColumn.Checked;
            App.config.resultCfg.RefValueColumn = chkRefValueColumn.Checked;
            App.config.resultCfg.HintColumn = chkHintColumn.Checked;
            App.config.resultCfg.PrintColumn = chkPrintColumn.Checked;

            App.config.assistCfg.ListPage = chkListPage.Checked;
            App.config.assistCfg.GraphPage = chkGraphPage.Checked;
            App.config.assistCfg.TemplatePage = chkTemplatePage.Checked;
            App.config.assistCfg.RecollectPage = chkRecollectPage.Checked;

            // A failed check returns without setting DialogResult, so the dialog stays open and
            // the offending cell is selected.
            if (!CheckInputRight())
            {
                return;
            }
            // Only one preset button can be checked within grp_UserConfig. If neither Full nor
            // Sample is checked, the name stays "Custom".
            string configName = "Custom";
            if (rdo_Complex.Checked)
                configName = "Full";
            if (rdo_Simple.Checked)
                configName = "Sample";
            Configuration cf = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // This line sits outside every try block. If the ConfigFile key is missing, the
            // indexer returns null and this assignment throws out of the click handler.
            cf.AppSettings.Settings["ConfigFile"].Value = configName;
            try{
				RadioButton[] fontSetRdos=new RadioButton[]{rdoLargeFont,rdoMedialFont,rdoSmallFont};
				// The loop stops at the first checked font button. With one group, that is the
				// only checked button.
				for(int i=0;i<fontSetRdos.Length;i++)
					if(fontSetRdos[i].Checked)
					{
						// The style is reapplied and saved only when the chosen index differs from
						// the stored value.
						if(cf.AppSettings.Settings["FontSize"].Value!=i.ToString())
						{
							// The index i is cast to LookStyle.FontSize, so that enum must follow
							// the same large, medium, small order as fontSetRdos.
							LookStyle.SetStyle((LookStyle.FontSize)i);
							cf.AppSettings.Settings["FontSize"].Value=i.ToString();
						}
						break;
					}
			}catch(Exception err)
			{MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);}
            try
            {
                // The order here matters. The exe config is saved first, then the field table and
                // then the LISConfig XML. An exception partway through leaves the earlier files
                // written, shows the message and keeps the dialog open.
                cf.Save();
                // Clear followed by Merge copies the edited rows into the shared table instead of
                // replacing the reference. OrgTable points to this same table object.
                App.TableSetting.Rows.Clear();
                // Because App.TableSetting is the same object that OrgTable refers to,
                // CancelSetting cannot undo this row copy after a later failure.
                App.TableSetting.Merge(dtSource);
                // AcceptChanges marks every row as unchanged, so the file written below holds
                // current values only and no pending edits.
                App.TableSetting.AcceptChanges();

                // WriteSchema stores the column types along with the rows, so ReadXml into the
                // schema from InitSettings restores them.
                App.TableSetting.WriteXml(App.InputControlsSetting, XmlWriteMode.WriteSchema);

                // Creates or overwrites the preset's LISConfig file. The null check decides
                // whether App.ser writes into it.
                App.writer = XmlWriter.Create(App.configFile);
                if (App.writer != null)
                {
                    App.ser.Serialize(App.writer, App.config);
                    App.writer.Close();
                }
                // The dialog must be closed with DialogResult OK. Any other result makes
                // FormClosing call CancelSetting and revert App.
                this.DialogResult = DialogResult.OK;
                // Close raises FormClosing, which sees OK and keeps the changes.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }



            #endregion
        }

       

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close then runs FormClosing, which sees Cancel and calls CancelSetting.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private bool CheckInputRight()
        {
            // Each field is length-checked against its own limit on DefaultValue: 10, 15, 25, 50
            // or 100 for the named fields, and 20 for every other field. The first field over its
            // limit stops the check.
            DataTable dt = (DataTable)dgv_BaseInformation.DataSource;
            // dt is dtSource itself, because the grid's DataSource was set to that table. Rows are
            // therefore checked in table order.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // ControlID must convert to ControlNames, or this cast throws before any length is
                // checked.
                ControlNames controlName = (ControlNames)dt.Rows[i]["ControlID"];
                switch (controlName)
                {
                    case ControlNames.comboAgeType:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 10)
                        {
                            // Column 0 is ControlName, so the message begins with the field's
                            // display name.
                            string message = dt.Rows[i][0].ToString() + MaxLenth10;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Rows are indexed in table order here, but the grid shows them sorted
                            // by DisplayOrder. The two indexes only match while the table order
                            // and the display order agree.
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    case ControlNames.comboGender:
                        // Example: a gender default of "abcdefghijk" has 11 characters, which is
                        // more than 10. The field name plus MaxLenth10 is shown and the check
                        // returns false.
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 10)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth10;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    // The patient type shares the 10-character limit with age type and gender.
                    case ControlNames.comboPatientType:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 10)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth10;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    // Specimen type is the only field with the 15-character limit.
                    case ControlNames.comboSpecimenType:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 15)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth15;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    // The patient number is the only field with the 25-character limit.
                    case ControlNames.numPatientNo:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 25)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth25;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    // Diagnoses, specimen appraisal and remark share the 100-character limit,
                    // which matches the grid column's MaxInputLength for DefaultValue.
                    case ControlNames.comboDignoses:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 100)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth100;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    case ControlNames.comboSpecimenAppraise:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 100)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth100;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    case ControlNames.comboRemark:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 100)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth100;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    // Request number, auditor, inspector, patient name and deliverer share the
                    // 50-character limit.
                    case ControlNames.numRequestNo:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 50)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth50;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    case ControlNames.txtAuditor:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 50)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth50;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    case ControlNames.xComInspector:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 50)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth50;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    case ControlNames.txtPatientName:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 50)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth50;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    case ControlNames.comboSpecimenDeliverer:
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 50)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth50;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                    default:
                        // Every field not named above, including ones added to ControlNames later,
                        // is held to 20 characters.
                        if (dt.Rows[i]["DefaultValue"].ToString().Length > 20)
                        {
                            string message = dt.Rows[i][0].ToString() + MaxLenth20;
                            MessageBox.Show(message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.dgv_BaseInformation.Rows[i].Cells["DefaultValue"].Selected = true;
                            return false;
                        }
                        break;
                }
            }


            // True only when every row's DefaultValue is within its field's limit. An empty table
            // also passes.
            return true;
        }

        /// <summary>
        /// This restores the preset directory and the field table reference that were captured when
        /// the dialog was built, and reads the config object back from that preset's file, since a
        /// refused OK may already have changed the object in memory. It does not touch the exe
        /// config or write any file.
        /// </summary>
        private void CancelSetting()
        {
            // The raw stored preset name is used, even when it matched none of the three known
            // names.
            App.SetConfigFileDirectory(orgConfigName);
            App.TableSetting = OrgTable;
            // This reload also refills dtSource from the file, which has no effect once the form
            // is closing.
            GetConfigFile();
        }

        /// <summary>
        /// The dialog is shown only when the access check passes for userGroup. Otherwise a message
        /// is shown and Cancel is returned without the dialog opening.
        /// </summary>
        public DialogResult ShowWindow(UserGroup userGroup)
        {
            DialogResult result;
            // Verify is checked against the rule that the constructor added for SystemSetUpGroup.
            if (Iaccess.Verify(FormAccessControl.Operation.ShowWindow, userGroup))
            {
                // ShowDialog returns the DialogResult that btnOK or btnCancel set before closing.
                result = ShowDialog();
            }
            else
            {
                MessageBox.Show(CUserInfo.NotEnoughPower, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                result = DialogResult.Cancel;
            }
            return result;
        }

        /// <summary>
        /// This swaps DisplayOrder with the row above. It needs exactly one selected row that is
        /// not the first, and it never moves a row above one whose ControlID is 0 or numSpecimenNo,
        /// which keeps those rows at the top.
        /// </summary>
        private void btn_up_Click(object sender, EventArgs e)
        {
            // The grid uses the default row-header selection mode, so a row counts as selected
            // only after its header is clicked or code selects it. Clicking a cell alone leaves
            // this count at zero.
            if (dgv_BaseInformation.SelectedRows.Count != 1) return;
            DataRowView currRow = (DataRowView)dgv_BaseInformation.SelectedRows[0].DataBoundItem;
            int index = dgv_BaseInformation.SelectedRows[0].Index;
            // The first displayed row has nothing above it to swap with.
            if (index == 0) return;
            DataRowView nextRow = (DataRowView)dgv_BaseInformation.Rows[index - 1].DataBoundItem;
            ControlNames controlID = (ControlNames)nextRow.Row["ControlID"];
            // The row above is checked, not the selected one. So no row can be lifted past a
            // first-place field, although that field itself can still be moved down when its own
            // ID allows it.
            if ((int)controlID == 0 || controlID == ControlNames.numSpecimenNo) return;
            DataRow next = nextRow.Row;
            DataRow curr = currRow.Row;
            // DisplayOrder must hold an int, because the unboxing cast throws for any other stored
            // type.
            int temp = (int)curr["DisplayOrder"];
            curr["DisplayOrder"] = next["DisplayOrder"];
            next["DisplayOrder"] = temp;
            // Accepting each row right away keeps the swap from showing as a pending change. The
            // DefaultView re-sorts on DisplayOrder, so the pair swap places in the grid.
            curr.AcceptChanges();
            next.AcceptChanges();
            // Both rows are redrawn so that their swapped values appear at once.
            dgv_BaseInformation.InvalidateRow(index);
            dgv_BaseInformation.InvalidateRow(index - 1);
            // After the re-sort the moved row sits at index - 1, so the selection follows it.
            dgv_BaseInformation.Rows[index - 1].Selected = true;
            dgv_BaseInformation.CurrentCell = dgv_BaseInformation.Rows[index - 1].Cells[0];
        }

        /// <summary>
        /// This mirrors btn_up_Click downward. Here the check is on the selected row's own
        /// ControlID, so a row with ControlID 0 or numSpecimenNo can never be moved down.
        /// </summary>
        private void dtn_Dwn_Click(object sender, EventArgs e)
        {
            if (dgv_BaseInformation.SelectedRows.Count != 1) return;
            DataRowView currRow = (DataRowView)dgv_BaseInformation.SelectedRows[0].DataBoundItem;
            int index = dgv_BaseInformation.SelectedRows[0].Index;
            // The last displayed row has nothing below it to swap with.
            if (index == dgv_BaseInformation.Rows.Count - 1) return;
            DataRowView nextRow = (DataRowView)dgv_BaseInformation.Rows[index + 1].DataBoundItem;
            ControlNames controlID = (ControlNames)currRow.Row["ControlID"];
            // Unlike moving up, the selected row's own ID is checked here. The first-place fields
            // stay fixed, but a row can still be swapped with them from below by moving that row
            // up.
            if ((int)controlID == 0 || controlID == ControlNames.numSpecimenNo) return;
            DataRow next = nextRow.Row;
            DataRow curr = currRow.Row;
            // Example: with DisplayOrder 5 selected at position 4 and 6 below it, pressing down
            // gives the selected row 6 and the other row 5.
            int temp = (int)next["DisplayOrder"];
            next["DisplayOrder"] = curr["DisplayOrder"];
            curr["DisplayOrder"] = temp;
            // Each row's swap is accepted at once, as when moving up, so that no pending change is
            // left on either row.
            next.AcceptChanges();
            curr.AcceptChanges();
            dgv_BaseInformation.InvalidateRow(index);
            dgv_BaseInformation.InvalidateRow(index + 1);
            // The selection follows the moved row to its new position one below, so pressing down
            // again continues the move.
            dgv_BaseInformation.Rows[index + 1].Selected = true;
            dgv_BaseInformation.CurrentCell = dgv_BaseInformation.Rows[index + 1].Cells[0];
        }
		/// <summary>
		/// The font controls are declared here but created in InitializeComponent and localized in
		/// InitMultiLanguage. Their order in fontSetRdos links each button to a FontSize index.
		/// </summary>
		private GroupBox grpFontSet;
		private RadioButton rdoLargeFont;
		private RadioButton rdoMedialFont;
		private RadioButton rdoSmallFont;
    }
}
