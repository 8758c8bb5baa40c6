namespace PeldeRia
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tabC_Tools = new System.Windows.Forms.TabControl();
            this.tabp_Back = new System.Windows.Forms.TabPage();
            this.grp_ManualBackUp = new System.Windows.Forms.GroupBox();
            this.lbl_BackUpPath = new System.Windows.Forms.Label();
            this.txt_BackupPath = new System.Windows.Forms.TextBox();
            this.btn_BackUp = new System.Windows.Forms.Button();
            this.btn_ChoosePath = new System.Windows.Forms.Button();
            this.chk_IsDeleteData = new System.Windows.Forms.CheckBox();
            this.grp_Clean = new System.Windows.Forms.GroupBox();
            this.lbl_To = new System.Windows.Forms.Label();
            this.lbl_TimeQuate = new System.Windows.Forms.Label();
            this.dtpCleanEnd = new System.Windows.Forms.DateTimePicker();
            this.dtpCleanStart = new System.Windows.Forms.DateTimePicker();
            this.btn_ManualClean = new System.Windows.Forms.Button();
            this.lblCleanL = new System.Windows.Forms.Label();
            this.dtp_CleanTime = new System.Windows.Forms.DateTimePicker();
            this.lbl_CleanH = new System.Windows.Forms.Label();
            this.grpb_AutoBackUp = new System.Windows.Forms.GroupBox();
            this.btn_AutoChoosePath = new System.Windows.Forms.Button();
            this.txt_AutoBackUpPath = new System.Windows.Forms.TextBox();
            this.lbl_AutoBackUpFileName = new System.Windows.Forms.Label();
            this.dtp_BackUpTime = new System.Windows.Forms.DateTimePicker();
            this.lbl_Text = new System.Windows.Forms.Label();
            this.lbl_Date = new System.Windows.Forms.Label();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.tab_Restore = new System.Windows.Forms.TabPage();
            this.grp_Manual = new System.Windows.Forms.GroupBox();
            this.rdo_Manul = new System.Windows.Forms.RadioButton();
            this.rdo_Auot = new System.Windows.Forms.RadioButton();
            this.txt_Manual = new System.Windows.Forms.TextBox();
            this.btn_Manual = new System.Windows.Forms.Button();
            this.btn_Auto = new System.Windows.Forms.Button();
            this.txt_Auto = new System.Windows.Forms.TextBox();
            this.btn_Eixt = new System.Windows.Forms.Button();
            this.btn_Restore = new System.Windows.Forms.Button();
            this.tab_DBCheck = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lbl_CheckInfo = new System.Windows.Forms.Label();
            this.btn_Repair = new System.Windows.Forms.Button();
            this.btn_Check = new System.Windows.Forms.Button();
            this.txt_CheckResult = new Quavito.Controls.RichTextBoxEx();
            this.tabC_Tools.SuspendLayout();
            this.tabp_Back.SuspendLayout();
            this.grp_ManualBackUp.SuspendLayout();
            this.grp_Clean.SuspendLayout();
            this.grpb_AutoBackUp.SuspendLayout();
            this.tab_Restore.SuspendLayout();
            this.grp_Manual.SuspendLayout();
            this.tab_DBCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabC_Tools
            // 
            this.tabC_Tools.Controls.Add(this.tabp_Back);
            this.tabC_Tools.Controls.Add(this.tab_Restore);
            this.tabC_Tools.Controls.Add(this.tab_DBCheck);
            this.tabC_Tools.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabC_Tools.Location = new System.Drawing.Point(0, 0);
            this.tabC_Tools.Name = "tabC_Tools";
            this.tabC_Tools.SelectedIndex = 0;
            this.tabC_Tools.Size = new System.Drawing.Size(564, 384);
            this.tabC_Tools.TabIndex = 0;
            // 
            // tabp_Back
            // 
            this.tabp_Back.Controls.Add(this.grp_ManualBackUp);
            this.tabp_Back.Controls.Add(this.grp_Clean);
            this.tabp_Back.Controls.Add(this.grpb_AutoBackUp);
            this.tabp_Back.Controls.Add(this.btn_Cancel);
            this.tabp_Back.Controls.Add(this.btn_OK);
            this.tabp_Back.Location = new System.Drawing.Point(4, 21);
            this.tabp_Back.Name = "tabp_Back";
            this.tabp_Back.Padding = new System.Windows.Forms.Padding(3);
            this.tabp_Back.Size = new System.Drawing.Size(556, 359);
            this.tabp_Back.TabIndex = 0;
            this.tabp_Back.Text = "数据库备份与优化";
            this.tabp_Back.UseVisualStyleBackColor = true;
            // 
            // grp_ManualBackUp
            // 
            this.grp_ManualBackUp.Controls.Add(this.lbl_BackUpPath);
            this.grp_ManualBackUp.Controls.Add(this.txt_BackupPath);
            this.grp_ManualBackUp.Controls.Add(this.btn_BackUp);
            this.grp_ManualBackUp.Controls.Add(this.btn_ChoosePath);
            this.grp_ManualBackUp.Controls.Add(this.chk_IsDeleteData);
            this.grp_ManualBackUp.Location = new System.Drawing.Point(3, 6);
            this.grp_ManualBackUp.Name = "grp_ManualBackUp";
            this.grp_ManualBackUp.Size = new System.Drawing.Size(545, 104);
            this.grp_ManualBackUp.TabIndex = 11;
            this.grp_ManualBackUp.TabStop = false;
            this.grp_ManualBackUp.Text = "手动备份";
            // 
            // lbl_BackUpPath
            // 
            this.lbl_BackUpPath.Location = new System.Drawing.Point(20, 24);
            this.lbl_BackUpPath.Name = "lbl_BackUpPath";
            this.lbl_BackUpPath.Size = new System.Drawing.Size(145, 12);
            this.lbl_BackUpPath.TabIndex = 0;
            this.lbl_BackUpPath.Text = "数据库备份位置";
            this.lbl_BackUpPath.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txt_BackupPath
            // 
            this.txt_BackupPath.Location = new System.Drawing.Point(187, 21);
            this.txt_BackupPath.Name = "txt_BackupPath";
            this.txt_BackupPath.ReadOnly = true;
            this.txt_BackupPath.Size = new System.Drawing.Size(166, 21);
            this.txt_BackupPath.TabIndex = 1;
            // 
            // btn_BackUp
            // 
            this.btn_BackUp.Location = new System.Drawing.Point(434, 54);
            this.btn_BackUp.Name = "btn_BackUp";
            this.btn_BackUp.Size = new System.Drawing.Size(75, 23);
            this.btn_BackUp.TabIndex = 4;
            this.btn_BackUp.Text = "备份数据库";
            this.btn_BackUp.UseVisualStyleBackColor = true;
            this.btn_BackUp.Click += new System.EventHandler(this.btn_BackUp_Click);
            // 
            // btn_ChoosePath
            // 
            this.btn_ChoosePath.Location = new System.Drawing.Point(363, 19);
            this.btn_ChoosePath.Name = "btn_ChoosePath";
            this.btn_ChoosePath.Size = new System.Drawing.Size(75, 23);
            this.btn_ChoosePath.TabIndex = 2;
            this.btn_ChoosePath.Text = "浏览";
            this.btn_ChoosePath.UseVisualStyleBackColor = true;
            this.btn_ChoosePath.Click += new System.EventHandler(this.btn_ChoosePath_Click);
            // 
            // chk_IsDeleteData
            // 
            this.chk_IsDeleteData.AutoSize = true;
            this.chk_IsDeleteData.Location = new System.Drawing.Point(45, 57);
            this.chk_IsDeleteData.Name = "chk_IsDeleteData";
            this.chk_IsDeleteData.Size = new System.Drawing.Size(120, 16);
            this.chk_IsDeleteData.TabIndex = 3;
            this.chk_IsDeleteData.Text = "备份成功清空数据";
            this.chk_IsDeleteData.UseVisualStyleBackColor = true;
            // 
            // grp_Clean
            // 
            this.grp_Clean.Controls.Add(this.lbl_To);
            this.grp_Clean.Controls.Add(this.lbl_TimeQuate);
            this.grp_Clean.Controls.Add(this.dtpCleanEnd);
            this.grp_Clean.Controls.Add(this.dtpCleanStart);
            this.grp_Clean.Controls.Add(this.btn_ManualClean);
            this.grp_Clean.Controls.Add(this.lblCleanL);
            this.grp_Clean.Controls.Add(this.dtp_CleanTime);
            this.grp_Clean.Controls.Add(this.lbl_CleanH);
            this.grp_Clean.Location = new System.Drawing.Point(0, 236);
            this.grp_Clean.Name = "grp_Clean";
            this.grp_Clean.Size = new System.Drawing.Size(548, 83);
            this.grp_Clean.TabIndex = 10;
            this.grp_Clean.TabStop = false;
            this.grp_Clean.Text = "数据优化";
            // 
            // lbl_To
            // 
            this.lbl_To.AutoSize = true;
            this.lbl_To.Location = new System.Drawing.Point(242, 57);
            this.lbl_To.Name = "lbl_To";
            this.lbl_To.Size = new System.Drawing.Size(17, 12);
            this.lbl_To.TabIndex = 13;
            this.lbl_To.Text = "--";
            // 
            // lbl_TimeQuate
            // 
            this.lbl_TimeQuate.AutoSize = true;
            this.lbl_TimeQuate.Location = new System.Drawing.Point(5, 57);
            this.lbl_TimeQuate.Name = "lbl_TimeQuate";
            this.lbl_TimeQuate.Size = new System.Drawing.Size(77, 12);
            this.lbl_TimeQuate.TabIndex = 8;
            this.lbl_TimeQuate.Text = "日期范围选择";
            // 
            // dtpCleanEnd
            // 
            this.dtpCleanEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpCleanEnd.Location = new System.Drawing.Point(265, 53);
            this.dtpCleanEnd.Name = "dtpCleanEnd";
            this.dtpCleanEnd.Size = new System.Drawing.Size(141, 21);
            this.dtpCleanEnd.TabIndex = 12;
            // 
            // dtpCleanStart
            // 
            this.dtpCleanStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpCleanStart.Location = new System.Drawing.Point(99, 53);
            this.dtpCleanStart.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtpCleanStart.Name = "dtpCleanStart";
            this.dtpCleanStart.Size = new System.Drawing.Size(137, 21);
            this.dtpCleanStart.TabIndex = 11;
            // 
            // btn_ManualClean
            // 
            this.btn_ManualClean.Location = new System.Drawing.Point(437, 52);
            this.btn_ManualClean.Name = "btn_ManualClean";
            this.btn_ManualClean.Size = new System.Drawing.Size(75, 23);
            this.btn_ManualClean.TabIndex = 10;
            this.btn_ManualClean.Text = "手动优化";
            this.btn_ManualClean.UseVisualStyleBackColor = true;
            this.btn_ManualClean.Click += new System.EventHandler(this.btn_ManualClean_Click);
            // 
            // lblCleanL
            // 
            this.lblCleanL.Location = new System.Drawing.Point(196, 23);
            this.lblCleanL.Name = "lblCleanL";
            this.lblCleanL.Size = new System.Drawing.Size(111, 12);
            this.lblCleanL.TabIndex = 9;
            this.lblCleanL.Text = "点自动优化";
            // 
            // dtp_CleanTime
            // 
            this.dtp_CleanTime.CustomFormat = "HH:mm";
            this.dtp_CleanTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_CleanTime.Location = new System.Drawing.Point(111, 19);
            this.dtp_CleanTime.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtp_CleanTime.Name = "dtp_CleanTime";
            this.dtp_CleanTime.ShowUpDown = true;
            this.dtp_CleanTime.Size = new System.Drawing.Size(69, 21);
            this.dtp_CleanTime.TabIndex = 8;
            // 
            // lbl_CleanH
            // 
            this.lbl_CleanH.Location = new System.Drawing.Point(30, 23);
            this.lbl_CleanH.Name = "lbl_CleanH";
            this.lbl_CleanH.Size = new System.Drawing.Size(75, 12);
            this.lbl_CleanH.TabIndex = 3;
            this.lbl_CleanH.Text = "于每天";
            this.lbl_CleanH.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // grpb_AutoBackUp
            // 
            this.grpb_AutoBackUp.Controls.Add(this.btn_AutoChoosePath);
            this.grpb_AutoBackUp.Controls.Add(this.txt_AutoBackUpPath);
            this.grpb_AutoBackUp.Controls.Add(this.lbl_AutoBackUpFileName);
            this.grpb_AutoBackUp.Controls.Add(this.dtp_BackUpTime);
            this.grpb_AutoBackUp.Controls.Add(this.lbl_Text);
            this.grpb_AutoBackUp.Controls.Add(this.lbl_Date);
            this.grpb_AutoBackUp.Location = new System.Drawing.Point(3, 121);
            this.grpb_AutoBackUp.Name = "grpb_AutoBackUp";
            this.grpb_AutoBackUp.Size = new System.Drawing.Size(545, 99);
            this.grpb_AutoBackUp.TabIndex = 4;
            this.grpb_AutoBackUp.TabStop = false;
            this.grpb_AutoBackUp.Text = "自动备份";
            // 
            // btn_AutoChoosePath
            // 
            this.btn_AutoChoosePath.Location = new System.Drawing.Point(363, 20);
            this.btn_AutoChoosePath.Name = "btn_AutoChoosePath";
            this.btn_AutoChoosePath.Size = new System.Drawing.Size(75, 23);
            this.btn_AutoChoosePath.TabIndex = 6;
            this.btn_AutoChoosePath.Text = "浏览";
            this.btn_AutoChoosePath.UseVisualStyleBackColor = true;
            this.btn_AutoChoosePath.Click += new System.EventHandler(this.btn_AutoChoosePath_Click);
            // 
            // txt_AutoBackUpPath
            // 
            this.txt_AutoBackUpPath.Location = new System.Drawing.Point(183, 21);
            this.txt_AutoBackUpPath.Name = "txt_AutoBackUpPath";
            this.txt_AutoBackUpPath.ReadOnly = true;
            this.txt_AutoBackUpPath.Size = new System.Drawing.Size(166, 21);
            this.txt_AutoBackUpPath.TabIndex = 5;
            // 
            // lbl_AutoBackUpFileName
            // 
            this.lbl_AutoBackUpFileName.Location = new System.Drawing.Point(18, 25);
            this.lbl_AutoBackUpFileName.Name = "lbl_AutoBackUpFileName";
            this.lbl_AutoBackUpFileName.Size = new System.Drawing.Size(147, 12);
            this.lbl_AutoBackUpFileName.TabIndex = 7;
            this.lbl_AutoBackUpFileName.Text = "数据库自动备份位置";
            this.lbl_AutoBackUpFileName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // dtp_BackUpTime
            // 
            this.dtp_BackUpTime.CustomFormat = "HH:mm";
            this.dtp_BackUpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_BackUpTime.Location = new System.Drawing.Point(108, 64);
            this.dtp_BackUpTime.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
            this.dtp_BackUpTime.Name = "dtp_BackUpTime";
            this.dtp_BackUpTime.ShowUpDown = true;
            this.dtp_BackUpTime.Size = new System.Drawing.Size(69, 21);
            this.dtp_BackUpTime.TabIndex = 7;
            // 
            // lbl_Text
            // 
            this.lbl_Text.Location = new System.Drawing.Point(193, 68);
            this.lbl_Text.Name = "lbl_Text";
            this.lbl_Text.Size = new System.Drawing.Size(111, 12);
            this.lbl_Text.TabIndex = 3;
            this.lbl_Text.Text = "点自动备份";
            // 
            // lbl_Date
            // 
            this.lbl_Date.Location = new System.Drawing.Point(25, 68);
            this.lbl_Date.Name = "lbl_Date";
            this.lbl_Date.Size = new System.Drawing.Size(77, 12);
            this.lbl_Date.TabIndex = 2;
            this.lbl_Date.Text = "于每天";
            this.lbl_Date.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(385, 325);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 9;
            this.btn_Cancel.Text = "退出";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(57, 328);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 8;
            this.btn_OK.Text = "确定";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // tab_Restore
            // 
            this.tab_Restore.Controls.Add(this.grp_Manual);
            this.tab_Restore.Controls.Add(this.btn_Eixt);
            this.tab_Restore.Controls.Add(this.btn_Restore);
            this.tab_Restore.Location = new System.Drawing.Point(4, 21);
            this.tab_Restore.Name = "tab_Restore";
            this.tab_Restore.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Restore.Size = new System.Drawing.Size(556, 359);
            this.tab_Restore.TabIndex = 1;
            this.tab_Restore.Text = "数据库恢复";
            this.tab_Restore.UseVisualStyleBackColor = true;
            // 
            // grp_Manual
            // 
            this.grp_Manual.Controls.Add(this.rdo_Manul);
            this.grp_Manual.Controls.Add(this.rdo_Auot);
            this.grp_Manual.Controls.Add(this.txt_Manual);
            this.grp_Manual.Controls.Add(this.btn_Manual);
            this.grp_Manual.Controls.Add(this.btn_Auto);
            this.grp_Manual.Controls.Add(this.txt_Auto);
            this.grp_Manual.Dock = System.Windows.Forms.DockStyle.Top;
            this.grp_Manual.Location = new System.Drawing.Point(3, 3);
            this.grp_Manual.Name = "grp_Manual";
            this.grp_Manual.Size = new System.Drawing.Size(550, 295);
            this.grp_Manual.TabIndex = 0;
            this.grp_Manual.TabStop = false;
            // 
            // rdo_Manul
            // 
            this.rdo_Manul.AutoSize = true;
            this.rdo_Manul.Checked = true;
            this.rdo_Manul.Location = new System.Drawing.Point(23, 43);
            this.rdo_Manul.Name = "rdo_Manul";
            this.rdo_Manul.Size = new System.Drawing.Size(167, 16);
            this.rdo_Manul.TabIndex = 1;
            this.rdo_Manul.TabStop = true;
            this.rdo_Manul.Text = "从手动备份位置恢复数据库";
            this.rdo_Manul.UseVisualStyleBackColor = true;
            // 
            // rdo_Auot
            // 
            this.rdo_Auot.AutoSize = true;
            this.rdo_Auot.Location = new System.Drawing.Point(23, 143);
            this.rdo_Auot.Name = "rdo_Auot";
            this.rdo_Auot.Size = new System.Drawing.Size(167, 16);
            this.rdo_Auot.TabIndex = 4;
            this.rdo_Auot.Text = "从自动备份位置恢复数据库";
            this.rdo_Auot.UseVisualStyleBackColor = true;
            // 
            // txt_Manual
            // 
            this.txt_Manual.Location = new System.Drawing.Point(23, 75);
            this.txt_Manual.Name = "txt_Manual";
            this.txt_Manual.ReadOnly = true;
            this.txt_Manual.Size = new System.Drawing.Size(257, 21);
            this.txt_Manual.TabIndex = 2;
            // 
            // btn_Manual
            // 
            this.btn_Manual.Location = new System.Drawing.Point(321, 75);
            this.btn_Manual.Name = "btn_Manual";
            this.btn_Manual.Size = new System.Drawing.Size(75, 23);
            this.btn_Manual.TabIndex = 3;
            this.btn_Manual.Text = "浏览";
            this.btn_Manual.UseVisualStyleBackColor = true;
            this.btn_Manual.Click += new System.EventHandler(this.btn_Manual_Click);
            // 
            // btn_Auto
            // 
            this.btn_Auto.Enabled = false;
            this.btn_Auto.Location = new System.Drawing.Point(321, 163);
            this.btn_Auto.Name = "btn_Auto";
            this.btn_Auto.Size = new System.Drawing.Size(75, 23);
            this.btn_Auto.TabIndex = 6;
            this.btn_Auto.Text = "浏览";
            this.btn_Auto.UseVisualStyleBackColor = true;
            this.btn_Auto.Click += new System.EventHandler(this.btn_Auto_Click);
            // 
            // txt_Auto
            // 
            this.txt_Auto.Enabled = false;
            this.txt_Auto.Location = new System.Drawing.Point(23, 165);
            this.txt_Auto.Name = "txt_Auto";
            this.txt_Auto.ReadOnly = true;
            this.txt_Auto.Size = new System.Drawing.Size(257, 21);
            this.txt_Auto.TabIndex = 5;
            // 
            // btn_Eixt
            // 
            this.btn_Eixt.Location = new System.Drawing.Point(257, 315);
            this.btn_Eixt.Name = "btn_Eixt";
            this.btn_Eixt.Size = new System.Drawing.Size(75, 23);
            this.btn_Eixt.TabIndex = 8;
            this.btn_Eixt.Text = "退出";
            this.btn_Eixt.UseVisualStyleBackColor = true;
            this.btn_Eixt.Click += new System.EventHandler(this.btn_Eixt_Click);
            // 
            // btn_Restore
            // 
            this.btn_Restore.Location = new System.Drawing.Point(54, 315);
            this.btn_Restore.Name = "btn_Restore";
            this.btn_Restore.Size = new System.Drawing.Size(75, 23);
            this.btn_Restore.TabIndex = 7;
            this.btn_Restore.Text = "恢复数据库";
            this.btn_Restore.UseVisualStyleBackColor = true;
            this.btn_Restore.Click += new System.EventHandler(this.btn_Restore_Click);
            // 
            // tab_DBCheck
            // 
            this.tab_DBCheck.Controls.Add(this.pictureBox1);
            this.tab_DBCheck.Controls.Add(this.lbl_CheckInfo);
            this.tab_DBCheck.Controls.Add(this.btn_Repair);
            this.tab_DBCheck.Controls.Add(this.btn_Check);
            this.tab_DBCheck.Controls.Add(this.txt_CheckResult);
            this.tab_DBCheck.Location = new System.Drawing.Point(4, 21);
            this.tab_DBCheck.Name = "tab_DBCheck";
            this.tab_DBCheck.Padding = new System.Windows.Forms.Padding(3);
            this.tab_DBCheck.Size = new System.Drawing.Size(556, 359);
            this.tab_DBCheck.TabIndex = 2;
            this.tab_DBCheck.Text = "数据库检查";
            this.tab_DBCheck.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(194, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(98, 25);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // lbl_CheckInfo
            // 
            this.lbl_CheckInfo.Location = new System.Drawing.Point(34, 27);
            this.lbl_CheckInfo.Name = "lbl_CheckInfo";
            this.lbl_CheckInfo.Size = new System.Drawing.Size(145, 22);
            this.lbl_CheckInfo.TabIndex = 3;
            this.lbl_CheckInfo.Text = "检查结果：";
            this.lbl_CheckInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn_Repair
            // 
            this.btn_Repair.Location = new System.Drawing.Point(365, 293);
            this.btn_Repair.Name = "btn_Repair";
            this.btn_Repair.Size = new System.Drawing.Size(75, 34);
            this.btn_Repair.TabIndex = 2;
            this.btn_Repair.Text = "修复数据库";
            this.btn_Repair.UseVisualStyleBackColor = true;
            this.btn_Repair.Click += new System.EventHandler(this.btn_Repair_Click);
            // 
            // btn_Check
            // 
            this.btn_Check.Location = new System.Drawing.Point(102, 293);
            this.btn_Check.Name = "btn_Check";
            this.btn_Check.Size = new System.Drawing.Size(75, 35);
            this.btn_Check.TabIndex = 1;
            this.btn_Check.Text = "检查数据库";
            this.btn_Check.UseVisualStyleBackColor = true;
            this.btn_Check.Click += new System.EventHandler(this.btn_Check_Click);
            // 
            // txt_CheckResult
            // 
            this.txt_CheckResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_CheckResult.Location = new System.Drawing.Point(26, 54);
            this.txt_CheckResult.Name = "txt_CheckResult";
            this.txt_CheckResult.ReadOnly = true;
            this.txt_CheckResult.Size = new System.Drawing.Size(508, 207);
            this.txt_CheckResult.TabIndex = 0;
            this.txt_CheckResult.Text = "";
            this.txt_CheckResult.WordWrap = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 384);
            this.Controls.Add(this.tabC_Tools);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据备份恢复工具";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.tabC_Tools.ResumeLayout(false);
            this.tabp_Back.ResumeLayout(false);
            this.grp_ManualBackUp.ResumeLayout(false);
            this.grp_ManualBackUp.PerformLayout();
            this.grp_Clean.ResumeLayout(false);
            this.grp_Clean.PerformLayout();
            this.grpb_AutoBackUp.ResumeLayout(false);
            this.grpb_AutoBackUp.PerformLayout();
            this.tab_Restore.ResumeLayout(false);
            this.grp_Manual.ResumeLayout(false);
            this.grp_Manual.PerformLayout();
            this.tab_DBCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabC_Tools;
        private System.Windows.Forms.TabPage tabp_Back;
        private System.Windows.Forms.TabPage tab_Restore;
        private System.Windows.Forms.TextBox txt_BackupPath;
        private System.Windows.Forms.Label lbl_BackUpPath;
        private System.Windows.Forms.GroupBox grpb_AutoBackUp;
        private System.Windows.Forms.CheckBox chk_IsDeleteData;
        private System.Windows.Forms.Button btn_ChoosePath;
        private System.Windows.Forms.Button btn_BackUp;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Label lbl_Text;
        private System.Windows.Forms.Label lbl_Date;
        private System.Windows.Forms.DateTimePicker dtp_BackUpTime;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Manual;
        private System.Windows.Forms.TextBox txt_Manual;
        private System.Windows.Forms.Button btn_Eixt;
        private System.Windows.Forms.Button btn_Restore;
        private System.Windows.Forms.Button btn_Auto;
        private System.Windows.Forms.TextBox txt_Auto;
        private System.Windows.Forms.Button btn_AutoChoosePath;
        private System.Windows.Forms.TextBox txt_AutoBackUpPath;
        private System.Windows.Forms.Label lbl_AutoBackUpFileName;
        private System.Windows.Forms.GroupBox grp_Manual;
        private System.Windows.Forms.RadioButton rdo_Manul;
        private System.Windows.Forms.RadioButton rdo_Auot;
        private System.Windows.Forms.GroupBox grp_ManualBackUp;
        private System.Windows.Forms.GroupBox grp_Clean;
        private System.Windows.Forms.Button btn_ManualClean;
        private System.Windows.Forms.Label lblCleanL;
        private System.Windows.Forms.DateTimePicker dtp_CleanTime;
        private System.Windows.Forms.Label lbl_CleanH;
        private System.Windows.Forms.DateTimePicker dtpCleanStart;
        private System.Windows.Forms.Label lbl_To;
        private System.Windows.Forms.Label lbl_TimeQuate;
        private System.Windows.Forms.DateTimePicker dtpCleanEnd;
        private System.Windows.Forms.TabPage tab_DBCheck;
        private Quavito.Controls.RichTextBoxEx txt_CheckResult;
        private System.Windows.Forms.Button btn_Repair;
        private System.Windows.Forms.Button btn_Check;
        private System.Windows.Forms.Label lbl_CheckInfo;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
