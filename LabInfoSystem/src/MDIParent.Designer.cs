using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LabInfoSystem
{
    public class MDIParent : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIParent));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.everydayWorkMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.inspectInputMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.resultCompareMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.batchOperationMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.queryMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.reportQueryMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.generalStatisticMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.incomByDateMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.workLoadMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.qulityControlMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.qcInputMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.multiQcGraphMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.singleQcGraphMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.singleQcGraphMenu_Monthly = new System.Windows.Forms.ToolStripMenuItem();
            this.dictionaryMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.inspectItemMaintenMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.itmeTemplatesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.officesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.patientDistrictMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.deliversMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.specimenTypeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.commonLiteralResultMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.patientTypeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.genderMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ageUnitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.chargeTypeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.diagnosesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.specimenToolMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.remarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SpeciesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RefGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.systemParameterMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.inspectInterfaceMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.reprotMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dSysLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gModifyRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userPowerSettingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PasswordModify = new System.Windows.Forms.ToolStripMenuItem();
            this.logoutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cascadeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tileHorizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.inspectButton = new System.Windows.Forms.ToolStripButton();
            this.batchOperationButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.reportQueryButton = new System.Windows.Forms.ToolStripButton();
            this.workLoadButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.inspectItemButton = new System.Windows.Forms.ToolStripButton();
            this.logoutButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tslblLayout = new System.Windows.Forms.ToolStripLabel();
            this.tsbtnHorizontal = new System.Windows.Forms.ToolStripButton();
            this.tsbtnVertical = new System.Windows.Forms.ToolStripButton();
            this.tsbtnHide = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabelHints = new System.Windows.Forms.ToolStripStatusLabel();
            this.tlstripInputHint = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabelUserName = new System.Windows.Forms.ToolStripStatusLabel();
            this.tlstrpUserName = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.menuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.AutoSize = false;
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.everydayWorkMenu,
            this.queryMenu,
            this.qulityControlMenu,
            this.dictionaryMenu,
            this.systemMenu,
            this.windowsMenu,
            this.helpMenu});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.MdiWindowListItem = this.windowsMenu;
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1016, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "MenuStrip";
            // 
            // everydayWorkMenu
            // 
            this.everydayWorkMenu.Checked = true;
            this.everydayWorkMenu.CheckState = System.Windows.Forms.CheckState.Checked;
            this.everydayWorkMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inspectInputMenu,
            this.toolStripSeparator3,
            this.resultCompareMenu,
            this.batchOperationMenu});
            this.everydayWorkMenu.ImageTransparentColor = System.Drawing.SystemColors.ActiveBorder;
            this.everydayWorkMenu.Name = "everydayWorkMenu";
            this.everydayWorkMenu.Size = new System.Drawing.Size(83, 20);
            this.everydayWorkMenu.Text = "日常作业(&E)";
            // 
            // inspectInputMenu
            // 
            this.inspectInputMenu.Image = ((System.Drawing.Image)(resources.GetObject("inspectInputMenu.Image")));
            this.inspectInputMenu.ImageTransparentColor = System.Drawing.Color.Black;
            this.inspectInputMenu.Name = "inspectInputMenu";
            this.inspectInputMenu.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            this.inspectInputMenu.Size = new System.Drawing.Size(154, 22);
            this.inspectInputMenu.Text = "&R 检验";
            this.inspectInputMenu.Click += new System.EventHandler(this.ShowInspectForm);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(151, 6);
            // 
            // resultCompareMenu
            // 
            this.resultCompareMenu.Image = ((System.Drawing.Image)(resources.GetObject("resultCompareMenu.Image")));
            this.resultCompareMenu.ImageTransparentColor = System.Drawing.Color.Black;
            this.resultCompareMenu.Name = "resultCompareMenu";
            this.resultCompareMenu.Size = new System.Drawing.Size(154, 22);
            this.resultCompareMenu.Text = "&C 病人结果对照";
            this.resultCompareMenu.Visible = false;
            this.resultCompareMenu.Click += new System.EventHandler(this.ShowCompareForm);
            // 
            // batchOperationMenu
            // 
            this.batchOperationMenu.ImageTransparentColor = System.Drawing.Color.Black;
            this.batchOperationMenu.Name = "batchOperationMenu";
            this.batchOperationMenu.Size = new System.Drawing.Size(154, 22);
            this.batchOperationMenu.Text = "&D 批量处理";
            this.batchOperationMenu.Visible = false;
            this.batchOperationMenu.Click += new System.EventHandler(this.ShowProcessForm);
            // 
            // queryMenu
            // 
            this.queryMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reportQueryMenu,
            this.generalStatisticMenu,
            this.incomByDateMenu,
            this.workLoadMenu});
            this.queryMenu.Name = "queryMenu";
            this.queryMenu.Size = new System.Drawing.Size(83, 20);
            this.queryMenu.Text = "查询统计(&I)";
            // 
            // reportQueryMenu
            // 
            this.reportQueryMenu.Name = "reportQueryMenu";
            this.reportQueryMenu.Size = new System.Drawing.Size(178, 22);
            this.reportQueryMenu.Text = "&S 报告查询";
            this.reportQueryMenu.Click += new System.EventHandler(this.ShowReprotQueryFrom);
            // 
            // generalStatisticMenu
            // 
            this.generalStatisticMenu.Name = "generalStatisticMenu";
            this.generalStatisticMenu.Size = new System.Drawing.Size(178, 22);
            this.generalStatisticMenu.Text = "&H 综合统计";
            this.generalStatisticMenu.Visible = false;
            this.generalStatisticMenu.Click += new System.EventHandler(this.ShowGeneralStatisticForm);
            // 
            // incomByDateMenu
            // 
            this.incomByDateMenu.Name = "incomByDateMenu";
            this.incomByDateMenu.Size = new System.Drawing.Size(178, 22);
            this.incomByDateMenu.Text = "&D 按日期费用统计";
            this.incomByDateMenu.Visible = false;
            this.incomByDateMenu.Click += new System.EventHandler(this.incomByDateMenu_Click);
            // 
            // workLoadMenu
            // 
            this.workLoadMenu.Name = "workLoadMenu";
            this.workLoadMenu.Size = new System.Drawing.Size(178, 22);
            this.workLoadMenu.Text = "&K 按科室工作量汇总";
            this.workLoadMenu.Visible = false;
            this.workLoadMenu.Click += new System.EventHandler(this.workLoadMenu_Click);
            // 
            // qulityControlMenu
            // 
            this.qulityControlMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.qcInputMenu,
            this.multiQcGraphMenu,
            this.singleQcGraphMenu,
            this.singleQcGraphMenu_Monthly});
            this.qulityControlMenu.Name = "qulityControlMenu";
            this.qulityControlMenu.Size = new System.Drawing.Size(59, 20);
            this.qulityControlMenu.Text = "质控(&J)";
            // 
            // qcInputMenu
            // 
            this.qcInputMenu.Name = "qcInputMenu";
            this.qcInputMenu.Size = new System.Drawing.Size(202, 22);
            this.qcInputMenu.Text = "&L 质控列表";
            this.qcInputMenu.Click += new System.EventHandler(this.ShowQcInputForm);
            // 
            // multiQcGraphMenu
            // 
            this.multiQcGraphMenu.Name = "multiQcGraphMenu";
            this.multiQcGraphMenu.Size = new System.Drawing.Size(202, 22);
            this.multiQcGraphMenu.Text = "&G 多参数质控图";
            this.multiQcGraphMenu.Click += new System.EventHandler(this.ShowMultiQcGraphForm);
            // 
            // singleQcGraphMenu
            // 
            this.singleQcGraphMenu.Name = "singleQcGraphMenu";
            this.singleQcGraphMenu.Size = new System.Drawing.Size(202, 22);
            this.singleQcGraphMenu.Text = "&D 单参数质控图";
            this.singleQcGraphMenu.Visible = false;
            this.singleQcGraphMenu.Click += new System.EventHandler(this.ShowSingleQcGraphForm);
            // 
            // singleQcGraphMenu_Monthly
            // 
            this.singleQcGraphMenu_Monthly.Name = "singleQcGraphMenu_Monthly";
            this.singleQcGraphMenu_Monthly.Size = new System.Drawing.Size(202, 22);
            this.singleQcGraphMenu_Monthly.Text = "&Y 单参数质控图（月份）";
            this.singleQcGraphMenu_Monthly.Visible = false;
            this.singleQcGraphMenu_Monthly.Click += new System.EventHandler(this.ShowSingleMonthlyQcGraphForm);
            // 
            // dictionaryMenu
            // 
            this.dictionaryMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inspectItemMaintenMenu,
            this.itmeTemplatesMenu,
            this.toolStripMenuItem1,
            this.officesMenu,
            this.patientDistrictMenu,
            this.deliversMenu,
            this.specimenTypeMenu,
            this.commonLiteralResultMenu,
            this.toolStripMenuItem2,
            this.patientTypeMenu,
            this.genderMenu,
            this.ageUnitMenu,
            this.chargeTypeMenu,
            this.diagnosesMenu,
            this.SpeciesToolStripMenuItem,
            this.RefGroupToolStripMenuItem,
            this.specimenToolMenu,
            this.remarkToolStripMenuItem});
            this.dictionaryMenu.Name = "dictionaryMenu";
            this.dictionaryMenu.Size = new System.Drawing.Size(107, 20);
            this.dictionaryMenu.Text = "基础数据设置(&D)";
            // 
            // inspectItemMaintenMenu
            // 
            this.inspectItemMaintenMenu.Name = "inspectItemMaintenMenu";
            this.inspectItemMaintenMenu.Size = new System.Drawing.Size(154, 22);
            this.inspectItemMaintenMenu.Text = "&P 检验项目";
            this.inspectItemMaintenMenu.Visible = false;
            this.inspectItemMaintenMenu.Click += new System.EventHandler(this.ShowInspectItemListForm);
            // 
            // itmeTemplatesMenu
            // 
            this.itmeTemplatesMenu.Name = "itmeTemplatesMenu";
            this.itmeTemplatesMenu.Size = new System.Drawing.Size(154, 22);
            this.itmeTemplatesMenu.Text = "&M 项目模版";
            this.itmeTemplatesMenu.Click += new System.EventHandler(this.ShowItemTemplateForm);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(151, 6);
            // 
            // officesMenu
            // 
            this.officesMenu.Name = "officesMenu";
            this.officesMenu.Size = new System.Drawing.Size(154, 22);
            this.officesMenu.Text = "&K 科室";
            this.officesMenu.Click += new System.EventHandler(this.officesMenu_Click);
            // 
            // patientDistrictMenu
            // 
            this.patientDistrictMenu.Name = "patientDistrictMenu";
            this.patientDistrictMenu.Size = new System.Drawing.Size(154, 22);
            this.patientDistrictMenu.Text = "&E 病区";
            this.patientDistrictMenu.Visible = false;
            this.patientDistrictMenu.Click += new System.EventHandler(this.patientDistrictMenu_Click);
            // 
            // deliversMenu
            // 
            this.deliversMenu.Name = "deliversMenu";
            this.deliversMenu.Size = new System.Drawing.Size(154, 22);
            this.deliversMenu.Text = "&B 医务人员";
            this.deliversMenu.Visible = false;
            this.deliversMenu.Click += new System.EventHandler(this.deliversMenu_Click);
            // 
            // specimenTypeMenu
            // 
            this.specimenTypeMenu.Name = "specimenTypeMenu";
            this.specimenTypeMenu.Size = new System.Drawing.Size(154, 22);
            this.specimenTypeMenu.Text = "&L 标本类型";
            this.specimenTypeMenu.Visible = false;
            this.specimenTypeMenu.Click += new System.EventHandler(this.specimenTypeMenu_Click);
            // 
            // commonLiteralResultMenu
            // 
            this.commonLiteralResultMenu.Name = "commonLiteralResultMenu";
            this.commonLiteralResultMenu.Size = new System.Drawing.Size(154, 22);
            this.commonLiteralResultMenu.Text = "&C 常见文字结果";
            this.commonLiteralResultMenu.Visible = false;
            this.commonLiteralResultMenu.Click += new System.EventHandler(this.commonLiteralResultMenu_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(151, 6);
            // 
            // patientTypeMenu
            // 
            this.patientTypeMenu.Name = "patientTypeMenu";
            this.patientTypeMenu.Size = new System.Drawing.Size(154, 22);
            this.patientTypeMenu.Text = "&X 病人类型";
            this.patientTypeMenu.Visible = false;
            this.patientTypeMenu.Click += new System.EventHandler(this.patientTypeMenu_Click);
            // 
            // genderMenu
            // 
            this.genderMenu.Name = "genderMenu";
            this.genderMenu.Size = new System.Drawing.Size(154, 22);
            this.genderMenu.Text = "&S 性别";
            this.genderMenu.Click += new System.EventHandler(this.genderMenu_Click);
            // 
            // ageUnitMenu
            // 
            this.ageUnitMenu.Name = "ageUnitMenu";
            this.ageUnitMenu.Size = new System.Drawing.Size(154, 22);
            this.ageUnitMenu.Text = "&A 年龄单位";
            this.ageUnitMenu.Click += new System.EventHandler(this.ageUnitMenu_Click);
            // 
            // chargeTypeMenu
            // 
            this.chargeTypeMenu.Name = "chargeTypeMenu";
            this.chargeTypeMenu.Size = new System.Drawing.Size(154, 22);
            this.chargeTypeMenu.Text = "&Z 收费类型";
            this.chargeTypeMenu.Visible = false;
            this.chargeTypeMenu.Click += new System.EventHandler(this.chargeTypeMenu_Click);
            // 
            // diagnosesMenu
            // 
            this.diagnosesMenu.Name = "diagnosesMenu";
            this.diagnosesMenu.Size = new System.Drawing.Size(154, 22);
            this.diagnosesMenu.Text = "&Y 临床诊断";
            this.diagnosesMenu.Click += new System.EventHandler(this.diagnosesMenu_Click);
            // 
            // specimenToolMenu
            // 
            this.specimenToolMenu.Name = "specimenToolMenu";
            this.specimenToolMenu.Size = new System.Drawing.Size(154, 22);
            this.specimenToolMenu.Text = "&W 标本评价";
            this.specimenToolMenu.Visible = false;
            this.specimenToolMenu.Click += new System.EventHandler(this.specimenToolMenu_Click);
            // 
            // remarkToolStripMenuItem
            // 
            this.remarkToolStripMenuItem.Name = "remarkToolStripMenuItem";
            this.remarkToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.remarkToolStripMenuItem.Text = "&Q 备注";
            this.remarkToolStripMenuItem.Click += new System.EventHandler(this.remarkToolStripMenuItem_Click);
            // 
            // SpeciesToolStripMenuItem
            // 
            this.SpeciesToolStripMenuItem.Name = "SpeciesToolStripMenuItem";
            this.SpeciesToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.SpeciesToolStripMenuItem.Text = "&T 动物类型";
            this.SpeciesToolStripMenuItem.Click += new System.EventHandler(this.OnSpeciesMenuClick);
            // 
            // RefGroupToolStripMenuItem
            // 
            this.RefGroupToolStripMenuItem.Name = "RefGroupToolStripMenuItem";
            this.RefGroupToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.RefGroupToolStripMenuItem.Text = "&R 参考范围";
            this.RefGroupToolStripMenuItem.Click += new System.EventHandler(this.OnRefRangeMenuClick);
            // 
            // systemMenu
            // 
            this.systemMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemParameterMenu,
            this.inspectInterfaceMenu,
            this.reprotMenu,
            this.PrintSetToolStripMenuItem,
            this.dSysLogToolStripMenuItem,
            this.gModifyRecordToolStripMenuItem,
            this.userPowerSettingToolStripMenuItem,
            this.PasswordModify,
            this.logoutMenu,
            this.exitMenu});
            this.systemMenu.Name = "systemMenu";
            this.systemMenu.Size = new System.Drawing.Size(59, 20);
            this.systemMenu.Text = "系统(&G)";
            // 
            // systemParameterMenu
            // 
            this.systemParameterMenu.Name = "systemParameterMenu";
            this.systemParameterMenu.Size = new System.Drawing.Size(166, 22);
            this.systemParameterMenu.Text = "&F 系统参数设置";
            this.systemParameterMenu.Click += new System.EventHandler(this.systemParameterMenu_Click);
            // 
            // inspectInterfaceMenu
            // 
            this.inspectInterfaceMenu.Name = "inspectInterfaceMenu";
            this.inspectInterfaceMenu.Size = new System.Drawing.Size(166, 22);
            this.inspectInterfaceMenu.Text = "&Y 检验界面设置";
            this.inspectInterfaceMenu.Click += new System.EventHandler(this.ShowInspectConfigDialog);
            // 
            // reprotMenu
            // 
            this.reprotMenu.Name = "reprotMenu";
            this.reprotMenu.Size = new System.Drawing.Size(166, 22);
            this.reprotMenu.Text = "&E 结果提示设置";
            this.reprotMenu.Click += new System.EventHandler(this.reprotMenu_Click);
            // 
            // PrintSetToolStripMenuItem
            // 
            this.PrintSetToolStripMenuItem.Name = "PrintSetToolStripMenuItem";
            this.PrintSetToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.PrintSetToolStripMenuItem.Text = "&C 打印设置";
            this.PrintSetToolStripMenuItem.Click += new System.EventHandler(this.PrintSetToolStripMenuItem_Click);
            // 
            // dSysLogToolStripMenuItem
            // 
            this.dSysLogToolStripMenuItem.Name = "dSysLogToolStripMenuItem";
            this.dSysLogToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.dSysLogToolStripMenuItem.Text = "&D 系统日志";
            this.dSysLogToolStripMenuItem.Click += new System.EventHandler(this.dSysLogToolStripMenuItem_Click);
            // 
            // gModifyRecordToolStripMenuItem
            // 
            this.gModifyRecordToolStripMenuItem.Name = "gModifyRecordToolStripMenuItem";
            this.gModifyRecordToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.gModifyRecordToolStripMenuItem.Text = "&G 修改记录";
            this.gModifyRecordToolStripMenuItem.Click += new System.EventHandler(this.gModifyRecordToolStripMenuItem_Click);
            // 
            // userPowerSettingToolStripMenuItem
            // 
            this.userPowerSettingToolStripMenuItem.Name = "userPowerSettingToolStripMenuItem";
            this.userPowerSettingToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.userPowerSettingToolStripMenuItem.Text = "&U 用户及权限设置";
            this.userPowerSettingToolStripMenuItem.Click += new System.EventHandler(this.userPowerSettingToolStripMenuItem_Click);
            // 
            // PasswordModify
            // 
            this.PasswordModify.Name = "PasswordModify";
            this.PasswordModify.Size = new System.Drawing.Size(166, 22);
            this.PasswordModify.Text = "&P 密码修改";
            this.PasswordModify.Click += new System.EventHandler(this.PasswordModify_Click);
            // 
            // logoutMenu
            // 
            this.logoutMenu.ImageTransparentColor = System.Drawing.Color.Black;
            this.logoutMenu.Name = "logoutMenu";
            this.logoutMenu.Size = new System.Drawing.Size(166, 22);
            this.logoutMenu.Text = "&L 注销";
            this.logoutMenu.Click += new System.EventHandler(this.logoutMenu_Click);
            // 
            // exitMenu
            // 
            this.exitMenu.Name = "exitMenu";
            this.exitMenu.Size = new System.Drawing.Size(166, 22);
            this.exitMenu.Text = "&X 退出";
            this.exitMenu.Click += new System.EventHandler(this.ExitToolsStripMenuItem_Click);
            // 
            // windowsMenu
            // 
            this.windowsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarToolStripMenuItem,
            this.statusBarToolStripMenuItem,
            this.cascadeToolStripMenuItem,
            this.tileVerticalToolStripMenuItem,
            this.tileHorizontalToolStripMenuItem,
            this.closeAllToolStripMenuItem});
            this.windowsMenu.Name = "windowsMenu";
            this.windowsMenu.Size = new System.Drawing.Size(41, 20);
            this.windowsMenu.Text = "&窗口";
            // 
            // toolBarToolStripMenuItem
            // 
            this.toolBarToolStripMenuItem.Checked = true;
            this.toolBarToolStripMenuItem.CheckOnClick = true;
            this.toolBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolBarToolStripMenuItem.Name = "toolBarToolStripMenuItem";
            this.toolBarToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.toolBarToolStripMenuItem.Text = "&T 工具栏";
            this.toolBarToolStripMenuItem.Click += new System.EventHandler(this.ToolBarToolStripMenuItem_Click);
            // 
            // statusBarToolStripMenuItem
            // 
            this.statusBarToolStripMenuItem.Checked = true;
            this.statusBarToolStripMenuItem.CheckOnClick = true;
            this.statusBarToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            this.statusBarToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.statusBarToolStripMenuItem.Text = "&S 状态条";
            this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.StatusBarToolStripMenuItem_Click);
            // 
            // cascadeToolStripMenuItem
            // 
            this.cascadeToolStripMenuItem.Name = "cascadeToolStripMenuItem";
            this.cascadeToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.cascadeToolStripMenuItem.Text = "&C 层叠窗口";
            this.cascadeToolStripMenuItem.Click += new System.EventHandler(this.CascadeToolStripMenuItem_Click);
            // 
            // tileVerticalToolStripMenuItem
            // 
            this.tileVerticalToolStripMenuItem.Name = "tileVerticalToolStripMenuItem";
            this.tileVerticalToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.tileVerticalToolStripMenuItem.Text = "&V 竖直排列";
            this.tileVerticalToolStripMenuItem.Click += new System.EventHandler(this.TileVerticleToolStripMenuItem_Click);
            // 
            // tileHorizontalToolStripMenuItem
            // 
            this.tileHorizontalToolStripMenuItem.Name = "tileHorizontalToolStripMenuItem";
            this.tileHorizontalToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.tileHorizontalToolStripMenuItem.Text = "&H 水平排列";
            this.tileHorizontalToolStripMenuItem.Click += new System.EventHandler(this.TileHorizontalToolStripMenuItem_Click);
            // 
            // closeAllToolStripMenuItem
            // 
            this.closeAllToolStripMenuItem.Name = "closeAllToolStripMenuItem";
            this.closeAllToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
            this.closeAllToolStripMenuItem.Text = "&D 关闭所有";
            this.closeAllToolStripMenuItem.Click += new System.EventHandler(this.CloseAllToolStripMenuItem_Click);
            // 
            // helpMenu
            // 
            this.helpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpMenu.Name = "helpMenu";
            this.helpMenu.Size = new System.Drawing.Size(59, 20);
            this.helpMenu.Text = "帮助(&H)";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.contentsToolStripMenuItem.Text = "&C 内容";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.aboutToolStripMenuItem.Text = "关于 ...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.CanOverflow = false;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inspectButton,
            this.batchOperationButton,
            this.toolStripSeparator1,
            this.reportQueryButton,
            this.workLoadButton,
            this.toolStripSeparator2,
            this.inspectItemButton,
            this.logoutButton,
            this.toolStripSeparator5,
            this.tslblLayout,
            this.tsbtnHorizontal,
            this.tsbtnVertical,
            this.tsbtnHide});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip.Size = new System.Drawing.Size(1016, 47);
            this.toolStrip.Stretch = true;
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "ToolStrip";
            // 
            // inspectButton
            // 
            this.inspectButton.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.inspectButton.Image = ((System.Drawing.Image)(resources.GetObject("inspectButton.Image")));
            this.inspectButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.inspectButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.inspectButton.Name = "inspectButton";
            this.inspectButton.Size = new System.Drawing.Size(81, 44);
            this.inspectButton.Text = "检验";
            this.inspectButton.Click += new System.EventHandler(this.ShowInspectForm);
            // 
            // batchOperationButton
            // 
            this.batchOperationButton.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.batchOperationButton.Image = ((System.Drawing.Image)(resources.GetObject("batchOperationButton.Image")));
            this.batchOperationButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.batchOperationButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.batchOperationButton.Name = "batchOperationButton";
            this.batchOperationButton.Size = new System.Drawing.Size(111, 44);
            this.batchOperationButton.Text = "批量处理";
            this.batchOperationButton.Visible = false;
            this.batchOperationButton.Click += new System.EventHandler(this.ShowProcessForm);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 47);
            // 
            // reportQueryButton
            // 
            this.reportQueryButton.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.reportQueryButton.Image = ((System.Drawing.Image)(resources.GetObject("reportQueryButton.Image")));
            this.reportQueryButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.reportQueryButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.reportQueryButton.Name = "reportQueryButton";
            this.reportQueryButton.Size = new System.Drawing.Size(111, 44);
            this.reportQueryButton.Text = "报告查询";
            this.reportQueryButton.Click += new System.EventHandler(this.ShowReprotQueryFrom);
            // 
            // workLoadButton
            // 
            this.workLoadButton.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.workLoadButton.Image = ((System.Drawing.Image)(resources.GetObject("workLoadButton.Image")));
            this.workLoadButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.workLoadButton.ImageTransparentColor = System.Drawing.Color.Black;
            this.workLoadButton.Name = "workLoadButton";
            this.workLoadButton.RightToLeftAutoMirrorImage = true;
            this.workLoadButton.Size = new System.Drawing.Size(111, 44);
            this.workLoadButton.Text = "综合统计";
            this.workLoadButton.Visible = false;
            this.workLoadButton.Click += new System.EventHandler(this.ShowGeneralStatisticForm);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 47);
            // 
            // inspectItemButton
            // 
            this.inspectItemButton.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.inspectItemButton.Image = ((System.Drawing.Image)(resources.GetObject("inspectItemButton.Image")));
            this.inspectItemButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.inspectItemButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.inspectItemButton.Name = "inspectItemButton";
            this.inspectItemButton.Size = new System.Drawing.Size(141, 44);
            this.inspectItemButton.Text = "病人结果对照";
            this.inspectItemButton.Visible = false;
            this.inspectItemButton.Click += new System.EventHandler(this.ShowCompareForm);
            // 
            // logoutButton
            // 
            this.logoutButton.Font = new System.Drawing.Font("SimSun", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.logoutButton.Image = ((System.Drawing.Image)(resources.GetObject("logoutButton.Image")));
            this.logoutButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.logoutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.logoutButton.Name = "logoutButton";
            this.logoutButton.Size = new System.Drawing.Size(81, 44);
            this.logoutButton.Text = "注销";
            this.logoutButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.logoutButton.Click += new System.EventHandler(this.logoutButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 47);
            // 
            // tslblLayout
            // 
            this.tslblLayout.Name = "tslblLayout";
            this.tslblLayout.Size = new System.Drawing.Size(35, 44);
            this.tslblLayout.Text = "布局:";
            // 
            // tsbtnHorizontal
            // 
            this.tsbtnHorizontal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnHorizontal.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnHorizontal.Image")));
            this.tsbtnHorizontal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnHorizontal.Name = "tsbtnHorizontal";
            this.tsbtnHorizontal.Size = new System.Drawing.Size(23, 44);
            this.tsbtnHorizontal.ToolTipText = "布局切换";
            this.tsbtnHorizontal.Click += new System.EventHandler(this.HorizontalVerticalSwitch);
            // 
            // tsbtnVertical
            // 
            this.tsbtnVertical.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnVertical.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnVertical.Image")));
            this.tsbtnVertical.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnVertical.Name = "tsbtnVertical";
            this.tsbtnVertical.Size = new System.Drawing.Size(23, 44);
            this.tsbtnVertical.Visible = false;
            this.tsbtnVertical.Click += new System.EventHandler(this.HorizontalVerticalSwitch);
            // 
            // tsbtnHide
            // 
            this.tsbtnHide.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnHide.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnHide.Image")));
            this.tsbtnHide.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnHide.Name = "tsbtnHide";
            this.tsbtnHide.Size = new System.Drawing.Size(23, 44);
            this.tsbtnHide.ToolTipText = "列表隐藏";
            this.tsbtnHide.Click += new System.EventHandler(this.HideAssistantArea);
            // 
            // statusStrip
            // 
            this.statusStrip.GripMargin = new System.Windows.Forms.Padding(2, 2, 5, 2);
            this.statusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabelHints,
            this.tlstripInputHint,
            this.statusLabelUserName,
            this.tlstrpUserName});
            this.statusStrip.Location = new System.Drawing.Point(0, 712);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip.Size = new System.Drawing.Size(1016, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "StatusStrip";
            // 
            // statusLabelHints
            // 
            this.statusLabelHints.Name = "statusLabelHints";
            this.statusLabelHints.Size = new System.Drawing.Size(53, 17);
            this.statusLabelHints.Text = "输入提示";
            // 
            // tlstripInputHint
            // 
            this.tlstripInputHint.ForeColor = System.Drawing.Color.Sienna;
            this.tlstripInputHint.Name = "tlstripInputHint";
            this.tlstripInputHint.Size = new System.Drawing.Size(89, 17);
            this.tlstripInputHint.Text = "请输入。。。。";
            // 
            // statusLabelUserName
            // 
            this.statusLabelUserName.Name = "statusLabelUserName";
            this.statusLabelUserName.Size = new System.Drawing.Size(35, 17);
            this.statusLabelUserName.Text = "姓 名";
            // 
            // tlstrpUserName
            // 
            this.tlstrpUserName.ForeColor = System.Drawing.Color.Sienna;
            this.tlstrpUserName.Name = "tlstrpUserName";
            this.tlstrpUserName.Size = new System.Drawing.Size(65, 17);
            this.tlstrpUserName.Text = "系统管理员";
            // 
            // MDIParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 734);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.menuStrip);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "MDIParent";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "恒远血液细胞分析仪数据管理软件";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MDIParent_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public void InitMultiLanguage()
        {
            this.menuStrip.Text = ResourceManager.GetString("MDIParent.menuStrip.Text");
            this.everydayWorkMenu.Text = ResourceManager.GetString("MDIParent.everydayWorkMenu.Text");
            this.inspectInputMenu.Text = ResourceManager.GetString("MDIParent.inspectInputMenu.Text");
            this.resultCompareMenu.Text = ResourceManager.GetString("MDIParent.resultCompareMenu.Text");
            this.batchOperationMenu.Text = ResourceManager.GetString("MDIParent.batchOperationMenu.Text");
            this.queryMenu.Text = ResourceManager.GetString("MDIParent.queryMenu.Text");
            this.reportQueryMenu.Text = ResourceManager.GetString("MDIParent.reportQueryMenu.Text");
            this.generalStatisticMenu.Text = ResourceManager.GetString("MDIParent.generalStatisticMenu.Text");
            this.incomByDateMenu.Text = ResourceManager.GetString("MDIParent.incomByDateMenu.Text");
            this.workLoadMenu.Text = ResourceManager.GetString("MDIParent.workLoadMenu.Text");
            this.qulityControlMenu.Text = ResourceManager.GetString("MDIParent.qulityControlMenu.Text");
            this.qcInputMenu.Text = ResourceManager.GetString("MDIParent.qcInputMenu.Text");
            this.multiQcGraphMenu.Text = ResourceManager.GetString("MDIParent.multiQcGraphMenu.Text");
            this.singleQcGraphMenu.Text = ResourceManager.GetString("MDIParent.singleQcGraphMenu.Text");
            this.singleQcGraphMenu_Monthly.Text = ResourceManager.GetString("MDIParent.singleQcGraphMenu_Monthly.Text");
            this.dictionaryMenu.Text = ResourceManager.GetString("MDIParent.dictionaryMenu.Text");
            this.inspectItemMaintenMenu.Text = ResourceManager.GetString("MDIParent.inspectItemMaintenMenu.Text");
            this.itmeTemplatesMenu.Text = ResourceManager.GetString("MDIParent.itmeTemplatesMenu.Text");
            this.officesMenu.Text = ResourceManager.GetString("MDIParent.officesMenu.Text");
            this.patientDistrictMenu.Text = ResourceManager.GetString("MDIParent.patientDistrictMenu.Text");
            this.deliversMenu.Text = ResourceManager.GetString("MDIParent.deliversMenu.Text");
            this.specimenTypeMenu.Text = ResourceManager.GetString("MDIParent.specimenTypeMenu.Text");
            this.commonLiteralResultMenu.Text = ResourceManager.GetString("MDIParent.commonLiteralResultMenu.Text");
            this.patientTypeMenu.Text = ResourceManager.GetString("MDIParent.patientTypeMenu.Text");
            this.genderMenu.Text = ResourceManager.GetString("MDIParent.genderMenu.Text");
            this.ageUnitMenu.Text = ResourceManager.GetString("MDIParent.ageUnitMenu.Text");
            this.chargeTypeMenu.Text = ResourceManager.GetString("MDIParent.chargeTypeMenu.Text");
            this.diagnosesMenu.Text = ResourceManager.GetString("MDIParent.diagnosesMenu.Text");
            this.specimenToolMenu.Text = ResourceManager.GetString("MDIParent.specimenToolMenu.Text");
            this.remarkToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.remarkToolStripMenuItem.Text");
            this.systemMenu.Text = ResourceManager.GetString("MDIParent.systemMenu.Text");
            this.systemParameterMenu.Text = ResourceManager.GetString("MDIParent.systemParameterMenu.Text");
            this.inspectInterfaceMenu.Text = ResourceManager.GetString("MDIParent.inspectInterfaceMenu.Text");
            this.reprotMenu.Text = ResourceManager.GetString("MDIParent.reprotMenu.Text");
            this.PrintSetToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.PrintSetToolStripMenuItem.Text");
            this.dSysLogToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.dSysLogToolStripMenuItem.Text");
            this.gModifyRecordToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.gModifyRecordToolStripMenuItem.Text");
            this.userPowerSettingToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.userPowerSettingToolStripMenuItem.Text");
            this.PasswordModify.Text = ResourceManager.GetString("MDIParent.PasswordModify.Text");
            this.logoutMenu.Text = ResourceManager.GetString("MDIParent.logoutMenu.Text");
            this.exitMenu.Text = ResourceManager.GetString("MDIParent.exitMenu.Text");
            this.windowsMenu.Text = ResourceManager.GetString("MDIParent.windowsMenu.Text");
            this.toolBarToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.toolBarToolStripMenuItem.Text");
            this.statusBarToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.statusBarToolStripMenuItem.Text");
            this.cascadeToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.cascadeToolStripMenuItem.Text");
            this.tileVerticalToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.tileVerticalToolStripMenuItem.Text");
            this.tileHorizontalToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.tileHorizontalToolStripMenuItem.Text");
            this.closeAllToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.closeAllToolStripMenuItem.Text");
            this.helpMenu.Text = ResourceManager.GetString("MDIParent.helpMenu.Text");
            this.contentsToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.contentsToolStripMenuItem.Text");
            this.aboutToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.aboutToolStripMenuItem.Text");
            this.toolStrip.Text = ResourceManager.GetString("MDIParent.toolStrip.Text");
            this.inspectButton.Text = ResourceManager.GetString("MDIParent.inspectButton.Text");
            this.batchOperationButton.Text = ResourceManager.GetString("MDIParent.batchOperationButton.Text");
            this.reportQueryButton.Text = ResourceManager.GetString("MDIParent.reportQueryButton.Text");
            this.workLoadButton.Text = ResourceManager.GetString("MDIParent.workLoadButton.Text");
            this.inspectItemButton.Text = ResourceManager.GetString("MDIParent.inspectItemButton.Text");
            this.logoutButton.Text = ResourceManager.GetString("MDIParent.logoutButton.Text");
            this.tslblLayout.Text = ResourceManager.GetString("MDIParent.tslblLayout.Text");
            this.tsbtnHorizontal.ToolTipText = ResourceManager.GetString("MDIParent.tsbtnHorizontal.ToolTipText");
            this.tsbtnHide.ToolTipText = ResourceManager.GetString("MDIParent.tsbtnHide.ToolTipText");
            this.statusStrip.Text = ResourceManager.GetString("MDIParent.statusStrip.Text");
            this.statusLabelHints.Text = ResourceManager.GetString("MDIParent.statusLabelHints.Text");
            this.tlstripInputHint.Text = ResourceManager.GetString("MDIParent.tlstripInputHint.Text");
            this.statusLabelUserName.Text = ResourceManager.GetString("MDIParent.statusLabelUserName.Text");
            this.tlstrpUserName.Text = ResourceManager.GetString("MDIParent.tlstrpUserName.Text");
            SpeciesToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.SpeciesToolStripMenuItem.Text");
            RefGroupToolStripMenuItem.Text = ResourceManager.GetString("MDIParent.RefGroupToolStripMenuItem.Text");
            this.Text = ResourceManager.GetString("MDIParent.Text");
        }

        #endregion
        private System.Windows.Forms.MenuStrip menuStrip;

        private System.Windows.Forms.ToolStrip toolStrip;

        private System.Windows.Forms.StatusStrip statusStrip;

        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;

        private System.Windows.Forms.ToolStripStatusLabel statusLabelHints;
        
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileHorizontalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem everydayWorkMenu;
        private System.Windows.Forms.ToolStripMenuItem inspectInputMenu;
        private System.Windows.Forms.ToolStripMenuItem resultCompareMenu;
        private System.Windows.Forms.ToolStripMenuItem queryMenu;
        private System.Windows.Forms.ToolStripMenuItem reportQueryMenu;
        private System.Windows.Forms.ToolStripMenuItem windowsMenu;
        private System.Windows.Forms.ToolStripMenuItem cascadeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tileVerticalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenu;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton inspectButton;
        private System.Windows.Forms.ToolStripButton batchOperationButton;
        private System.Windows.Forms.ToolStripButton reportQueryButton;
        private System.Windows.Forms.ToolStripButton workLoadButton;
        private System.Windows.Forms.ToolTip ToolTip;


        private System.Windows.Forms.ToolStripMenuItem qulityControlMenu;
        private System.Windows.Forms.ToolStripMenuItem dictionaryMenu;
        private System.Windows.Forms.ToolStripMenuItem multiQcGraphMenu;
        private System.Windows.Forms.ToolStripMenuItem inspectItemMaintenMenu;
        private System.Windows.Forms.ToolStripMenuItem itmeTemplatesMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem officesMenu;
        private System.Windows.Forms.ToolStripMenuItem deliversMenu;
        private System.Windows.Forms.ToolStripMenuItem patientDistrictMenu;
        private System.Windows.Forms.ToolStripMenuItem specimenTypeMenu;
        private System.Windows.Forms.ToolStripMenuItem commonLiteralResultMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem patientTypeMenu;
        private System.Windows.Forms.ToolStripMenuItem genderMenu;
        private System.Windows.Forms.ToolStripMenuItem ageUnitMenu;
        private System.Windows.Forms.ToolStripMenuItem chargeTypeMenu;
        private System.Windows.Forms.ToolStripMenuItem diagnosesMenu;
        private System.Windows.Forms.ToolStripMenuItem specimenToolMenu;
        private System.Windows.Forms.ToolStripButton inspectItemButton;
        private System.Windows.Forms.ToolStripButton logoutButton;
        private System.Windows.Forms.ToolStripStatusLabel statusLabelUserName;
        private System.Windows.Forms.ToolStripMenuItem batchOperationMenu;
        private System.Windows.Forms.ToolStripMenuItem systemMenu;
        private System.Windows.Forms.ToolStripMenuItem logoutMenu;
        private System.Windows.Forms.ToolStripMenuItem exitMenu;
        private System.Windows.Forms.ToolStripMenuItem dSysLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem gModifyRecordToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem qcInputMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbtnVertical;
        private System.Windows.Forms.ToolStripButton tsbtnHide;
        private System.Diagnostics.Process pdfhelpProcess;
        private System.Diagnostics.Process lastPdfProcess;
        private System.Diagnostics.ProcessStartInfo pdfhelpStartInfo;
        private System.Windows.Forms.ToolStripLabel tslblLayout;
        private System.Windows.Forms.ToolStripStatusLabel tlstripInputHint;
        private System.Windows.Forms.ToolStripStatusLabel tlstrpUserName;
        private System.Windows.Forms.ToolStripMenuItem remarkToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsbtnHorizontal;
        private System.Windows.Forms.ToolStripMenuItem singleQcGraphMenu;
        private System.Windows.Forms.ToolStripMenuItem generalStatisticMenu;
        private System.Windows.Forms.ToolStripMenuItem incomByDateMenu;
        private System.Windows.Forms.ToolStripMenuItem workLoadMenu;
        private System.Windows.Forms.ToolStripMenuItem systemParameterMenu;
        private System.Windows.Forms.ToolStripMenuItem inspectInterfaceMenu;
        private System.Windows.Forms.ToolStripMenuItem reprotMenu;
        private System.Windows.Forms.ToolStripMenuItem userPowerSettingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PasswordModify;
        private System.Windows.Forms.ToolStripMenuItem PrintSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem statusBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem singleQcGraphMenu_Monthly;
        private System.Windows.Forms.ToolStripMenuItem SpeciesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RefGroupToolStripMenuItem;


        #region Fileds

        private InspectForm inspectForm;                            //检验界面窗体
        private BatchProcessDialog processForm;                     //批处理界面窗体
        private PatientHistoryForm historyForm;                     //病人结果对照窗体
        private ReportQueryForm reportQuery;                        //报告查询窗体
        private WorkLoadForm workLoadForm;                          //作业量统计窗体
        private GeneralStatisticForm generalStatistic;              //综合统计窗体
        private InspectItemListForm inspectItem;                    //检验项目窗体
        private QcGraphForm qcGraph;                                //多参数质控图窗体
        private QcInputForm qcInput;                                //质控输入窗体
        private QcParamForm paramForm;                              //质控参数窗体
        private SingleParamQcGraphForm singleGraph;                 //单参数质控图窗体
        private SingleParamQcMonthlyGraphFormForm singleMonthlyGraph;//单参数质控图（月）窗体
        private IncomeByDateForm incomeByDate;                      //按日期统计费用窗口
        private LabInfoSystem.Log.ModificationLog mLog;             //修改记录窗体
        private LabInfoSystem.Log.SystemLog sysLog;                 //系统日志窗体

        private System.Threading.Timer checkDogTimmer;
        private string DogCheckMessage;
        private bool IsChecking;




        private LabInfoSystem.FunctionLayer.AccessControl.IAccessControl Iaccess;
        private LabInfoSystem.UI.UserConfig.UserConfig userConfig;
        private static string m_hintstr;
        private static string m_warning;

        public static string Warning
        {
            get
            {
                if (m_warning == null)
                {
                    m_warning = ResourceManager.GetString("InspectFormKeyEvents.DeleteCurrentSampleMessage.Caption");
                }
                return m_warning;
            }
        }
        public static string HintStr
        {
            get
            {

                if (m_hintstr == null)
                {
                    m_hintstr = ResourceManager.GetString("NewUser.NotSetInputLanguageMsg.Caption");
                }
                return m_hintstr;

            }
        }

        #endregion

        

        #region Initialize

        /// <summary>
        /// Initialize Class MDIParent
        /// </summary>
        public MDIParent()
        {
            InitializeComponent();
            InitMultiLanguage();
           
            
            DogCheckMessage = ResourceManager.GetString("MDIParent.CheckDogFailed.Message");

          

            MDIInitControl();

            System.Windows.Forms.Application.Idle += (sender, e) => 
            {
                tslblLayout.Visible = (inspectForm == this.ActiveMdiChild);
                tsbtnHide.Visible = (inspectForm == this.ActiveMdiChild);
                tsbtnHorizontal.Visible = (inspectForm == this.ActiveMdiChild);
                statusLabelHints.Visible = (inspectForm == this.ActiveMdiChild);
                tlstripInputHint.Visible = (inspectForm == this.ActiveMdiChild);
                tsbtnVertical.Visible = false;
            };


            LabInfoSystem.FunctionLayer.Print.MainPrint.MsgPrintFinish += 
                new LabInfoSystem.FunctionLayer.Print.MsgEventHandlePrint(MainPrint_MsgPrintFinish);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(MDIParent_FormClosing);

            LookStyle.SetDefaultStyle();
        }

        private void MDIParent_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// The Show* handlers read DialogResult None as "child still open"; a child closed with its
        /// X button keeps None, so it is marked Cancel when it closes.
        /// </summary>
        protected override void OnMdiChildActivate(EventArgs e)
        {
            base.OnMdiChildActivate(e);
            if (this.ActiveMdiChild != null)
            {
                this.ActiveMdiChild.FormClosed -= MdiChild_FormClosed;
                this.ActiveMdiChild.FormClosed += MdiChild_FormClosed;
            }
        }

        private void MdiChild_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            ((System.Windows.Forms.Form)sender).DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        #endregion

        #region Operations
        private string helpDocName
        {
            get
            {
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.Contains("en"))
                {
                    return "LDMS-en.pdf";
                }
                else
                {
                    return "LDMS.pdf";
                }
            }
        }

        private string exeNameToOpenPDF
        {
            get
            {
                return "SumatraPDF.exe";
            }
        }

        #region -- Operations for Dog Check --

        private LabInfoSystem.FunctionLayer.AccessControl.DogOperation Dogopt = new LabInfoSystem.FunctionLayer.AccessControl.DogOperation(0);

        private void DogCheckCallBack(object obj)
        {
        }

        void ShowDogCheckInfo()
        {
            IsChecking = true;
            if (this.InvokeRequired)
            {
                ShowDogCheckInfoProc p = new ShowDogCheckInfoProc(ShowDogCheckInfo);
                this.BeginInvoke(p);
                return;
            }

            bool NeedExit = false;
            while (!Dogopt.VerifyUser(0x3641d9))
            {
                System.Windows.Forms.Form activeform = System.Windows.Forms.Form.ActiveForm;
                System.Windows.Forms.DialogResult r = System.Windows.Forms.MessageBox.Show(activeform, DogCheckMessage, HintStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (r == System.Windows.Forms.DialogResult.Cancel)
                {
                    NeedExit = true;
                    break;
                }
            }
            if (NeedExit)
            {
                System.Windows.Forms.Application.ExitThread();
            }
            IsChecking = false;
        }

        #endregion

        
        #region -- Operations for Initialize/Control/Show/Hide MDIForms --

        /// <summary>
        /// 打印完成时回写tblreport的标志位
        /// </summary>
        /// <param name="sampleNo"></param>
        /// <param name="date"></param>
        private void MainPrint_MsgPrintFinish(string sampleNo, DateTime date)
        {
            LabInfoSystem.FunctionLayer.LogManager.ISqlOperation sqlOp = new LabInfoSystem.FunctionLayer.LogManager.CSqlOperation("tblReport");
            List<System.Data.SqlClient.SqlParameter> listColToUpdate = new List<System.Data.SqlClient.SqlParameter>();
            System.Data.SqlClient.SqlParameter colPrinted = new System.Data.SqlClient.SqlParameter();
            colPrinted.ParameterName = "@IsPrinted";
            colPrinted.SqlDbType = System.Data.SqlDbType.Bit;
            colPrinted.SqlValue = true;
            listColToUpdate.Add(colPrinted);
            List<System.Data.SqlClient.SqlParameter> colsWhere = new List<System.Data.SqlClient.SqlParameter>();
            System.Data.SqlClient.SqlParameter dateWhere = new System.Data.SqlClient.SqlParameter();
            dateWhere.ParameterName = "@InspectTime";
            dateWhere.SqlDbType = System.Data.SqlDbType.DateTime;
            dateWhere.SqlValue = date.Date;
            System.Data.SqlClient.SqlParameter sampleWhere = new System.Data.SqlClient.SqlParameter();
            sampleWhere.ParameterName = "SpecimenID";
            sampleWhere.SqlDbType = System.Data.SqlDbType.NVarChar;
            sampleWhere.SqlValue = sampleNo;

            try
            {
                sqlOp.UpDate(listColToUpdate, "InspectTime = @InspectTime AND SpecimenID = @SpecimenID", new System.Data.SqlClient.SqlParameter[] { dateWhere, sampleWhere });
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                LabInfoSystem.TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFileSql(ex);
            }

            if (inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)//检验界面已经打开
                inspectForm.InitPrintStatus(sampleNo, date);
        }

        /// <summary>
        /// 隐藏病人文字结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HideAssistantArea(object sender, System.EventArgs e)
        {
            if (inspectForm == null)
                return;

            switch (App.config.InspectLayout)
            {
                case PaneLayout.LeftMidRight:
                case PaneLayout.RightLeftMid:
                    inspectForm.collapsSplit.Panel2Collapsed = !inspectForm.collapsSplit.Panel2Collapsed;
                    break;
                case PaneLayout.LeftRightMid:
                case PaneLayout.RightMidLeft:
                    inspectForm.collapsSplit.Panel1Collapsed = !inspectForm.collapsSplit.Panel1Collapsed;
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Switch between Horizontal and Vertical
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HorizontalVerticalSwitch(object sender, System.EventArgs e)
        {
            if (inspectForm == null)
                return;

            if (!inspectForm.collapsSplit.Panel1Collapsed && !inspectForm.collapsSplit.Panel2Collapsed)
            {

                try
                {
                    inspectForm.collapsSplit.Orientation = (inspectForm.collapsSplit.Orientation == System.Windows.Forms.Orientation.Horizontal) ? 
                        System.Windows.Forms.Orientation.Vertical : System.Windows.Forms.Orientation.Horizontal;
                    inspectForm.splitContainerGraph.Orientation = inspectForm.collapsSplit.Orientation;

                }
                catch (System.InvalidOperationException)
                {
                }
                
                RestorePanelWidth();
                
            }
        }

        private void RestorePanelWidth()
        {
        }

        private void ShowInspectForm(object sender, System.EventArgs e)
        {
            if (Iaccess.Verify(LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation.ShowInspectWindow, App.userDetail.userGroupId))
            {
                if (inspectForm == null)
                {
                    inspectForm = new InspectForm();
                    inspectForm.MdiParent = this;
                    inspectForm.WindowState = FormWindowState.Maximized;
                    RestorePanelWidth();
                    inspectForm.Show();
                }
                else if (!inspectForm.IsDisposed)
                {
                    inspectForm.WindowState = FormWindowState.Maximized;
                    RestorePanelWidth();
                    inspectForm.BringToFront();
                    inspectForm.UpDateCurrentSampleInfo();
                }
                else
                {
                    inspectForm.Dispose();
                    inspectForm = new InspectForm();
                    inspectForm.MdiParent = this;
                    inspectForm.WindowState = FormWindowState.Maximized;
                    RestorePanelWidth();
                    inspectForm.Show();
                }
            }
            else
                System.Windows.Forms.MessageBox.Show(
                LabInfoSystem.FunctionLayer.AccessControl.CUserInfo.NotEnoughPower, HintStr, 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
        }

        /// <summary>
        /// 录入质控后更新弹出按钮
        /// </summary>
        public void UpDateInspectForm()
        {
            if (inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                inspectForm.UpDateCurrentSampleInfo();
            }
        }

        private void ShowCompareForm(object sender, System.EventArgs e)
        {
            if (historyForm == null)
            {
                historyForm = new PatientHistoryForm();
                historyForm.MdiParent = this;
                historyForm.WindowState = FormWindowState.Maximized;
                if(this.ActiveMdiChild != null && inspectForm != null && inspectForm.GetType() == this.ActiveMdiChild.GetType())
                    historyForm.QuerySpecimenRelatedPatientHistory(inspectForm.CurrentInspectDate, inspectForm.CurrentSpecimenID);
                historyForm.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);

            }
            else if (historyForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                historyForm.MdiParent = this;
                if (this.ActiveMdiChild != null && inspectForm != null && inspectForm.GetType() == this.ActiveMdiChild.GetType())
                    historyForm.QuerySpecimenRelatedPatientHistory(inspectForm.CurrentInspectDate, inspectForm.CurrentSpecimenID);
                historyForm.WindowState = FormWindowState.Maximized;
                historyForm.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
                historyForm.BringToFront();
            }
            else
            {
                historyForm.Dispose();
                historyForm = new PatientHistoryForm();
                historyForm.MdiParent = this;
                historyForm.WindowState = FormWindowState.Maximized;
                if (this.ActiveMdiChild != null && inspectForm != null && inspectForm.GetType() == this.ActiveMdiChild.GetType())
                    historyForm.QuerySpecimenRelatedPatientHistory(inspectForm.CurrentInspectDate, inspectForm.CurrentSpecimenID);
                historyForm.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void ShowProcessForm(object sender, System.EventArgs e)
        {
            if (processForm == null)
            {
                processForm = new BatchProcessDialog();
                processForm.MdiParent = this;
                processForm.WindowState = FormWindowState.Maximized;
                processForm.ShowWindow(App.userDetail.userGroupId);
            }
            else if (processForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                processForm.WindowState = FormWindowState.Maximized;
                processForm.BringToFront();
            }
            else
            {
                processForm.Dispose();
                processForm = new BatchProcessDialog();
                processForm.MdiParent = this;
                processForm.WindowState = FormWindowState.Maximized;
                processForm.ShowWindow(App.userDetail.userGroupId);
            }
        }

        private void ShowReprotQueryFrom(object sender, System.EventArgs e)
        {
            if (reportQuery == null)
            {
                reportQuery = new ReportQueryForm();
                reportQuery.MdiParent = this;
                reportQuery.WindowState = FormWindowState.Maximized;
                reportQuery.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);

            }
            else if (reportQuery.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                reportQuery.MdiParent = this;
                reportQuery.WindowState = FormWindowState.Maximized;
                reportQuery.BringToFront();
            }
            else
            {
                reportQuery.Dispose();
                reportQuery = new ReportQueryForm();
                reportQuery.MdiParent = this;
                reportQuery.WindowState = FormWindowState.Maximized;
                reportQuery.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void workLoadMenu_Click(object sender, System.EventArgs e)
        {
            if (workLoadForm == null)
            {
                workLoadForm = new WorkLoadForm();
                workLoadForm.MdiParent = this;
                workLoadForm.WindowState = FormWindowState.Maximized;
                workLoadForm.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (workLoadForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                workLoadForm.MdiParent = this;
                workLoadForm.WindowState = FormWindowState.Maximized;
                workLoadForm.BringToFront();
            }
            else
            {
                workLoadForm.Dispose();
                workLoadForm = new WorkLoadForm();
                workLoadForm.MdiParent = this;
                workLoadForm.WindowState = FormWindowState.Maximized;
                workLoadForm.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void ShowGeneralStatisticForm(object sender, System.EventArgs e)
        {
            if (generalStatistic == null)
            {
                generalStatistic = new GeneralStatisticForm();
                generalStatistic.MdiParent = this;
                generalStatistic.WindowState = FormWindowState.Maximized;
                generalStatistic.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (generalStatistic.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                generalStatistic.MdiParent = this;
                generalStatistic.WindowState = FormWindowState.Maximized;
                generalStatistic.BringToFront();
            }
            else
            {
                generalStatistic.Dispose();
                generalStatistic = new GeneralStatisticForm();
                generalStatistic.MdiParent = this;
                generalStatistic.WindowState = FormWindowState.Maximized;
                generalStatistic.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void incomByDateMenu_Click(object sender, System.EventArgs e)
        {
            if (incomeByDate == null)
            {
                incomeByDate = new IncomeByDateForm();
                incomeByDate.MdiParent = this;
                incomeByDate.WindowState = FormWindowState.Maximized;
                incomeByDate.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (incomeByDate.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                incomeByDate.MdiParent = this;
                incomeByDate.WindowState = FormWindowState.Maximized;
                incomeByDate.BringToFront();
            }
            else
            {
                incomeByDate.Dispose();
                incomeByDate = new IncomeByDateForm();
                incomeByDate.MdiParent = this;
                incomeByDate.WindowState = FormWindowState.Maximized;
                incomeByDate.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void ShowInspectItemListForm(object sender, System.EventArgs e)
        {
            inspectItem = new InspectItemListForm();
            inspectItem.ShowDialog();
        }

        private void ShowItemTemplateForm(object sender, System.EventArgs e)
        {
            LabInfoSystem.UI.Dictionary.TemplateFormEx template = new LabInfoSystem.UI.Dictionary.TemplateFormEx();
            template.ShowDialog();
            if (inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                inspectForm.ReInitTemplateList();
            }
        }

        private void ShowMultiQcGraphForm(object sender, System.EventArgs e)
        {
            if (qcGraph == null)
            {
                qcGraph = new QcGraphForm();
                qcGraph.MdiParent = this;
                qcGraph.WindowState = FormWindowState.Maximized;
                qcGraph.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (qcGraph.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                qcGraph.MdiParent = this;
                qcGraph.WindowState = FormWindowState.Maximized;
                qcGraph.BringToFront();
            }
            else
            {
                qcGraph.Dispose();
                qcGraph = new QcGraphForm();
                qcGraph.MdiParent = this;
                qcGraph.WindowState = FormWindowState.Maximized;
                qcGraph.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void ShowSingleMonthlyQcGraphForm(object sender, System.EventArgs e)
        {
            if (singleMonthlyGraph == null)
            {
                singleMonthlyGraph = new SingleParamQcMonthlyGraphFormForm();
                singleMonthlyGraph.MdiParent = this;
                singleMonthlyGraph.WindowState = FormWindowState.Maximized;
                singleMonthlyGraph.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (singleMonthlyGraph.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                singleMonthlyGraph.MdiParent = this;
                singleMonthlyGraph.WindowState = FormWindowState.Maximized;
                singleMonthlyGraph.BringToFront();
            }
            else
            {
                singleMonthlyGraph.Dispose();
                singleMonthlyGraph = new SingleParamQcMonthlyGraphFormForm();
                singleMonthlyGraph.MdiParent = this;
                singleMonthlyGraph.WindowState = FormWindowState.Maximized;
                singleMonthlyGraph.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void ShowSingleQcGraphForm(object sender, System.EventArgs e)
        {
            if (singleGraph == null)
            {
                singleGraph = new SingleParamQcGraphForm();
                singleGraph.MdiParent = this;
                singleGraph.WindowState = FormWindowState.Maximized;
                singleGraph.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (singleGraph.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                singleGraph.MdiParent = this;
                singleGraph.WindowState = FormWindowState.Maximized;
                singleGraph.BringToFront();
            }
            else
            {
                singleGraph.Dispose();
                singleGraph = new SingleParamQcGraphForm();
                singleGraph.MdiParent = this;
                singleGraph.WindowState = FormWindowState.Maximized;
                singleGraph.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void ShowQcInputForm(object sender, System.EventArgs e)
        {
            if (qcInput == null)
            {
                qcInput = new QcInputForm();
                qcInput.MdiParent = this;
                qcInput.WindowState = FormWindowState.Maximized;
                qcInput.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (qcInput.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                qcInput.MdiParent = this;
                qcInput.WindowState = FormWindowState.Maximized;
                qcInput.BringToFront();
            }
            else
            {
                qcInput.Dispose();
                qcInput = new QcInputForm();
                qcInput.MdiParent = this;
                qcInput.WindowState = FormWindowState.Maximized;
                qcInput.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void ShowQcParamSetForm(object sender, System.EventArgs e)
        {
            if (paramForm == null)
            {
                paramForm = new QcParamForm();
                paramForm.MdiParent = this;
                paramForm.WindowState = FormWindowState.Maximized;
                paramForm.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (paramForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                paramForm.MdiParent = this;
                paramForm.WindowState = FormWindowState.Maximized;
                paramForm.BringToFront();
            }
            else
            {
                paramForm.Dispose();
                paramForm = new QcParamForm();
                paramForm.MdiParent = this;
                paramForm.WindowState = FormWindowState.Maximized;
                paramForm.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }
        
        //检验参数设置页面
        private void ShowInspectConfigDialog(object sender, EventArgs e)
        {
            bool oldIsVisualUpload = App.config.sysSetCfg.AllowInputBloodWithBasicInfo;

            if (DialogResult.OK == new InspectFormConfigDialog().ShowWindow(App.userDetail.userGroupId))
            {
                if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
                {
                    oldIsVisualUpload ^= App.config.sysSetCfg.AllowInputBloodWithBasicInfo;
                    this.inspectForm.InitConfig(true, oldIsVisualUpload);
                    RestorePanelWidth();
                }
            }
        }

        private void ExitToolsStripMenuItem_Click(object sender, System.EventArgs e)
        {
            string warning = ResourceManager.GetString("MDIParent.ExitProcessCheck.Message");
            if (System.Windows.Forms.DialogResult.OK == System.Windows.Forms.MessageBox.Show(warning, HintStr, 
                 System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Information))
            {
                System.Windows.Forms.Application.Exit();
            }
        }

        private void ToolBarToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            toolStrip.Visible = toolBarToolStripMenuItem.Checked;
        }

        private void StatusBarToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            statusStrip.Visible = statusBarToolStripMenuItem.Checked;
        }

        private void CascadeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(System.Windows.Forms.MdiLayout.Cascade);
        }

        private void TileVerticleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
        }

        private void TileHorizontalToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal);
        }

        private void ArrangeIconsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LayoutMdi(System.Windows.Forms.MdiLayout.ArrangeIcons);
        }

        private void CloseAllToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Form childForm in MdiChildren)
            {
                childForm.Close();
            }
        }

        private void systemParameterMenu_Click(object sender, System.EventArgs e)
        {
            SystemSetDialog dialog = new SystemSetDialog();

            bool oldIsVisualUpload = App.config.sysSetCfg.AllowInputBloodWithBasicInfo;

            dialog.ShowWindows(App.userDetail.userGroupId);
            if (dialog.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
                {
                    if (oldIsVisualUpload != App.config.sysSetCfg.AllowInputBloodWithBasicInfo)
                    {
                       this.inspectForm.InitConfig(true, true);
                    }
                    RestorePanelWidth();
                }
            }
        }

        private void reprotMenu_Click(object sender, System.EventArgs e)
        {
            ResultDialog dialog = new ResultDialog();
            dialog.ShowWindow(App.userDetail.userGroupId);
        }

        private void officesMenu_Click(object sender, System.EventArgs e)
        {
            OfficeSetDialog dialog = new OfficeSetDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboDeliverOffice.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboDeliverOffice].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "OfficeName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void patientDistrictMenu_Click(object sender, System.EventArgs e)
        {
            PatientDistrictDialog dialog = new PatientDistrictDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboPatientDistrict.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboPatientDistrict].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "DistrictName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void deliversMenu_Click(object sender, System.EventArgs e)
        {
            DeliversDialog dialog = new DeliversDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecimenDeliverer.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecimenDeliverer].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "DoctorName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void specimenTypeMenu_Click(object sender, System.EventArgs e)
        {
            SpecimenTypeDialog dialog = new SpecimenTypeDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecimenType.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecimenType].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "SpecimenTypeName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void commonLiteralResultMenu_Click(object sender, System.EventArgs e)
        {
            CommonResultDialog dialog = new CommonResultDialog();
            dialog.ShowDialog(this);
        }

        private void patientTypeMenu_Click(object sender, System.EventArgs e)
        {
            PatientTypeDialog dialog = new PatientTypeDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboPatientType.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboPatientType].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "PatientTypeName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void remarkToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            RemarkSetDialog dialog = new RemarkSetDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboRemark.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboRemark].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "CommonRemarkName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void genderMenu_Click(object sender, System.EventArgs e)
        {
            GenderSetDialog dialog = new GenderSetDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboGender.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboGender].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "GenderName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void OnSpeciesMenuClick(object sender, System.EventArgs e)
        {
            using (SpeciesSetDialog dialog = new SpeciesSetDialog())
            {
                dialog.ShowDialog(this);
                if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
                {
                    string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecies.ToString();
                    Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecies].control as Quavito.Controls.XhComboBox;
                    if (dialog.IsReInit)
                    {
                        myCombo.ReInitComboBox(dialog.DtCombox);
                    }
                    else
                    {
                        myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                                 "SpeciesName",
                                                 new string[] { "FirstMnemonic", "SecondMnemonic" });
                    }
                }
            }
        }

        private void OnRefRangeMenuClick(object sender, EventArgs e)
        {
            using (RefRangeSetDialog dialog = new RefRangeSetDialog())
            {
                dialog.ShowDialog();
                if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
                {
                    Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecies].control as Quavito.Controls.XhComboBox;
                    if (string.IsNullOrEmpty(myCombo.Text.Trim()))
                        return;

                    this.inspectForm.SetRefGroupEnableProperty(this.inspectForm.InstrumentModelID);
                    this.inspectForm.RefreshResultDate();
                }
            }
        }

        private void ageUnitMenu_Click(object sender, System.EventArgs e)
        {
            AgeUnitDialog dialog = new AgeUnitDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboAgeType.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboAgeType].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "AgeUnitName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void chargeTypeMenu_Click(object sender, System.EventArgs e)
        {
            ChargeTypeDialog dialog = new ChargeTypeDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboChargeType.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboChargeType].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "ChargeTypeName",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void diagnosesMenu_Click(object sender, System.EventArgs e)
        {
            DiagnosesSetDialog dialog = new DiagnosesSetDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboDignoses.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboDignoses].control as Quavito.Controls.XhComboBox;
                if (dialog.IsReInit)
                {
                    myCombo.ReInitComboBox(dialog.dtCombox);
                }
                else
                {
                    myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                             "Diagnosis",
                                             new string[] { "FirstMnemonic", "SecondMnemonic" });
                }
            }
        }

        private void specimenToolMenu_Click(object sender, System.EventArgs e)
        {
            SpecimenEstimateDialog dialog = new SpecimenEstimateDialog();
            dialog.ShowDialog(this);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                string name = LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecimenAppraise.ToString();
                Quavito.Controls.XhComboBox myCombo = this.inspectForm.dicControls[LabInfoSystem.FunctionLayer.InspectReportManager.ControlNames.comboSpecimenAppraise].control as Quavito.Controls.XhComboBox;
                if (!App.config.sysSetCfg.AllowInputBloodWithBasicInfo)
                {
                    if (dialog.IsReInit)
                    {
                        myCombo.ReInitComboBox(dialog.dtCombox);
                    }
                    else
                    {
                        myCombo.InitComboBox(App.dsxComboBox.Tables[name],
                                                 "SpecimenAppraiseName",
                                                 new string[] { "FirstMnemonic", "SecondMnemonic" });
                    }
                }
            }
        }

        private void dSysLogToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (sysLog == null)
            {
                sysLog = new LabInfoSystem.Log.SystemLog();
                sysLog.MdiParent = this;
                sysLog.WindowState = FormWindowState.Maximized;
                sysLog.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
            else if (sysLog.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                sysLog.MdiParent = this;
                sysLog.WindowState = FormWindowState.Maximized;
                sysLog.BringToFront();
            }
            else
            {
                sysLog.Dispose();
                sysLog = new LabInfoSystem.Log.SystemLog();
                sysLog.MdiParent = this;
                sysLog.WindowState = FormWindowState.Maximized;
                sysLog.ShowWindow(LabInfoSystem.FunctionLayer.AccessControl.FormAccessControl.Operation.ShowWindow, App.userDetail.userGroupId);
            }
        }

        private void gModifyRecordToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            if (mLog == null)
            {
                mLog = new LabInfoSystem.Log.ModificationLog();
                mLog.MdiParent = this;
                mLog.WindowState = FormWindowState.Maximized;
                mLog.ShowWindow(App.userDetail.userGroupId);
            }
            else if (mLog.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                mLog.MdiParent = this;
                mLog.WindowState = FormWindowState.Maximized;
                mLog.BringToFront();
            }
            else
            {
                mLog.Dispose();
                mLog = new LabInfoSystem.Log.ModificationLog();
                mLog.MdiParent = this;
                mLog.WindowState = FormWindowState.Maximized;
                mLog.ShowWindow(App.userDetail.userGroupId);
            }
        }

        private void userPowerSettingToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            userConfig = new LabInfoSystem.UI.UserConfig.UserConfig();
            userConfig.ShowWindow(App.userDetail.userGroupId);
            if (this.inspectForm != null && inspectForm.DialogResult == System.Windows.Forms.DialogResult.None)
            {
                inspectForm.ReInitInspecorBox();
            }
        }

        private void MDIInitControl()
        {
            Iaccess = new LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl();
            Iaccess.Adjust<LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation>(
                LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation.ShowInspectWindow, LabInfoSystem.FunctionLayer.AccessControl.UserGroup.InputGroup, true);
            Iaccess.Adjust<LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation>(
                LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation.ShowInspectWindow, LabInfoSystem.FunctionLayer.AccessControl.UserGroup.AuditingGroup, true);
            Iaccess.Adjust<LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation>(
               LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation.ShowBaseDataSettingMenu, LabInfoSystem.FunctionLayer.AccessControl.UserGroup.SystemSetUpGroup, this.Enabled);
            if (Iaccess.Verify(LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation.ShowBaseDataSettingMenu, App.userDetail.userGroupId))
            {
                dictionaryMenu.Visible = true;
            }
            else
            {
                dictionaryMenu.Visible = false;
            }

        }

        #endregion


		public void SetStatusUserInfo(string userName)
        {
            this.tlstrpUserName.Text = userName;
        }

        public void SetStatusInputHint(string hintString)
        {
            this.tlstripInputHint.Text = hintString;
        }
		
        private void MDIParent_Load(object sender, System.EventArgs e)
        {
            System.Threading.TimerCallback outputtimer1 = new System.Threading.TimerCallback(this.DogCheckCallBack);
            //2.4.0板本中从15分钟延长至30分钟
            TimeSpan span = new TimeSpan(0, 30, 0);
            checkDogTimmer = new System.Threading.Timer(outputtimer1, null, span, span);

            this.SetStatusUserInfo(App.userDetail.userName); //设置用户名

            if (Iaccess.Verify(LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation.ShowInspectWindow, App.userDetail.userGroupId))
            {
                inspectForm = new InspectForm();
                inspectForm.MdiParent = this;
                inspectForm.WindowState = FormWindowState.Maximized;
                RestorePanelWidth();
                inspectForm.Show();
            }
            else
            {
                inspectForm = null;
            }
        }

        private void logoutMenu_Click(object sender, System.EventArgs e)
        {
            string warning = ResourceManager.GetString("MDIParent.LogionOut.Message.Caption");
            string hint = ResourceManager.GetString("MDIParent.LogionOut.Message.Message");
            if (System.Windows.Forms.DialogResult.Yes != System.Windows.Forms.MessageBox.Show(hint, warning, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                return;

            this.closeAllToolStripMenuItem.PerformClick();

            if (userConfig != null)
            {
                userConfig.Dispose();
                userConfig = null;
            }

            LabInfoSystem.Logion.Logoin log = new LabInfoSystem.Logion.Logoin();
            if (log.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                System.Windows.Forms.Application.Exit();
                return;
            }
            this.MDIInitControl();         //组件权限

            this.SetStatusUserInfo(App.userDetail.userName); //设置用户名
            if (Iaccess.Verify(LabInfoSystem.FunctionLayer.AccessControl.MDIFormAccessControl.Operation.ShowInspectWindow, App.userDetail.userGroupId))
            {
                inspectForm = new InspectForm();
                inspectForm.MdiParent = this;
                inspectForm.WindowState = FormWindowState.Maximized;
                RestorePanelWidth();
                inspectForm.Show();
            }
            else
            {
                inspectForm = null;
            }

        }

        private void logoutButton_Click(object sender, System.EventArgs e)
        {
            this.logoutMenu.PerformClick();
        }

        private void PrintSetToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LabInfoSystem.UI.Print.PrintSetDialog PrintSetDialogSet = new LabInfoSystem.UI.Print.PrintSetDialog();
            PrintSetDialogSet.ShowDialog();
        }


        private void PasswordModify_Click(object sender, System.EventArgs e)
        {
            LabInfoSystem.UI.UserConfig.ChangePassWord changePassWord = new LabInfoSystem.UI.UserConfig.ChangePassWord();
            changePassWord.ShowDialog();
        }

        private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LabInfoSystem.UI.About.AboutDialog aboutForm = new LabInfoSystem.UI.About.AboutDialog();
            aboutForm.ShowDialog();
        }

        private void contentsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {

            ShowWindowOfPDF();
        }

        private void ShowWindowOfPDF()
        {
            
            if (lastPdfProcess != null && !lastPdfProcess.HasExited)
            {
                Quavito.Hematology.UI.Controls.WinApi.ShowWindow(lastPdfProcess.MainWindowHandle, Quavito.Hematology.UI.Controls.WinApi.cmdShowStyleNormal);
                Quavito.Hematology.UI.Controls.WinApi.BringWindowToTop(lastPdfProcess.MainWindowHandle);
            }
            else//先前pdf打开线程已经被关闭
            {
                try//查看新进程是否启动成功
                {
                    if(pdfhelpStartInfo == null)
                        pdfhelpStartInfo = CreateProcessStartInfo();

                    if(pdfhelpProcess==null)
                        pdfhelpProcess = new System.Diagnostics.Process();
                    pdfhelpProcess.StartInfo = pdfhelpStartInfo;
                  
                    if (pdfhelpProcess.Start())
                        lastPdfProcess = System.Diagnostics.Process.GetProcessById(pdfhelpProcess.Id);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
            }
            

         }

        private System.Diagnostics.ProcessStartInfo CreateProcessStartInfo()
        {
            System.Diagnostics.ProcessStartInfo pdfhelpStartInfo = new System.Diagnostics.ProcessStartInfo();
            // Mono's Process.Start takes quotes around FileName as part of the name ("Cannot find the
            // specified file"), so the name is given without them.
            pdfhelpStartInfo.FileName = System.Windows.Forms.Application.StartupPath + "\\Help\\" + exeNameToOpenPDF;

            pdfhelpStartInfo.Arguments = "\"" + System.Windows.Forms.Application.StartupPath + "\\Help\\" + helpDocName + "\"";
            pdfhelpStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
            pdfhelpStartInfo.CreateNoWindow = true;

            return pdfhelpStartInfo;
        }

        #region -- Delegate --

        delegate void ShowDogCheckInfoProc();

        #endregion

        #endregion

    }
}
