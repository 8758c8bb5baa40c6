namespace LabInfoSystem.UI.UserConfig
{
    partial class NewUser
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewUser));
            this.grp_Button = new System.Windows.Forms.GroupBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Save = new System.Windows.Forms.Button();
            this.splic_Input = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbo_InputLanguage = new System.Windows.Forms.ComboBox();
            this.cbo_UserType = new System.Windows.Forms.ComboBox();
            this.lbl_InputLanguage = new System.Windows.Forms.Label();
            this.txt_UserID = new System.Windows.Forms.TextBox();
            this.lbl_PassWordCheck = new System.Windows.Forms.Label();
            this.lbl_UserName = new System.Windows.Forms.Label();
            this.txt_PassWord = new System.Windows.Forms.TextBox();
            this.txt_UserName = new System.Windows.Forms.TextBox();
            this.lbl_Password = new System.Windows.Forms.Label();
            this.lbl_UserType = new System.Windows.Forms.Label();
            this.txt_PasswordChk = new System.Windows.Forms.TextBox();
            this.lbl_UserID = new System.Windows.Forms.Label();
            this.lbl_DataM = new System.Windows.Forms.Label();
            this.lbl_SetUp = new System.Windows.Forms.Label();
            this.lbl_Auditing = new System.Windows.Forms.Label();
            this.lbl_Input = new System.Windows.Forms.Label();
            this.chk_DataM = new System.Windows.Forms.CheckBox();
            this.chk_SetUp = new System.Windows.Forms.CheckBox();
            this.chk_Auditing = new System.Windows.Forms.CheckBox();
            this.chk_InputGroup = new System.Windows.Forms.CheckBox();
            this.grp_Button.SuspendLayout();
            this.splic_Input.Panel1.SuspendLayout();
            this.splic_Input.Panel2.SuspendLayout();
            this.splic_Input.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grp_Button
            // 
            this.grp_Button.Controls.Add(this.btn_Cancel);
            this.grp_Button.Controls.Add(this.btn_Save);
            this.grp_Button.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grp_Button.Location = new System.Drawing.Point(0, 295);
            this.grp_Button.Name = "grp_Button";
            this.grp_Button.Size = new System.Drawing.Size(802, 76);
            this.grp_Button.TabIndex = 1;
            this.grp_Button.TabStop = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_Cancel.Image")));
            this.btn_Cancel.Location = new System.Drawing.Point(468, 19);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(82, 36);
            this.btn_Cancel.TabIndex = 11;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_Save
            // 
            this.btn_Save.Image = ((System.Drawing.Image)(resources.GetObject("btn_Save.Image")));
            this.btn_Save.Location = new System.Drawing.Point(268, 20);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(82, 36);
            this.btn_Save.TabIndex = 1;
            this.btn_Save.Text = "保存";
            this.btn_Save.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // splic_Input
            // 
            this.splic_Input.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splic_Input.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splic_Input.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splic_Input.Location = new System.Drawing.Point(0, 0);
            this.splic_Input.Name = "splic_Input";
            // 
            // splic_Input.Panel1
            // 
            this.splic_Input.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splic_Input.Panel2
            // 
            this.splic_Input.Panel2.Controls.Add(this.lbl_DataM);
            this.splic_Input.Panel2.Controls.Add(this.lbl_SetUp);
            this.splic_Input.Panel2.Controls.Add(this.lbl_Auditing);
            this.splic_Input.Panel2.Controls.Add(this.lbl_Input);
            this.splic_Input.Panel2.Controls.Add(this.chk_DataM);
            this.splic_Input.Panel2.Controls.Add(this.chk_SetUp);
            this.splic_Input.Panel2.Controls.Add(this.chk_Auditing);
            this.splic_Input.Panel2.Controls.Add(this.chk_InputGroup);
            this.splic_Input.Size = new System.Drawing.Size(802, 295);
            this.splic_Input.SplitterDistance = 245;
            this.splic_Input.TabIndex = 1;
            this.splic_Input.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.74486F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.25514F));
            this.tableLayoutPanel1.Controls.Add(this.cbo_InputLanguage, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.cbo_UserType, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.lbl_InputLanguage, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.txt_UserID, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lbl_PassWordCheck, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_UserName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.txt_PassWord, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txt_UserName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lbl_Password, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbl_UserType, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.txt_PasswordChk, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.lbl_UserID, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(243, 238);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cbo_InputLanguage
            // 
            this.cbo_InputLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbo_InputLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_InputLanguage.FormattingEnabled = true;
            this.cbo_InputLanguage.Location = new System.Drawing.Point(85, 210);
            this.cbo_InputLanguage.Name = "cbo_InputLanguage";
            this.cbo_InputLanguage.Size = new System.Drawing.Size(155, 20);
            this.cbo_InputLanguage.TabIndex = 5;
            // 
            // cbo_UserType
            // 
            this.cbo_UserType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbo_UserType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_UserType.FormattingEnabled = true;
            this.cbo_UserType.Location = new System.Drawing.Point(85, 170);
            this.cbo_UserType.Name = "cbo_UserType";
            this.cbo_UserType.Size = new System.Drawing.Size(155, 20);
            this.cbo_UserType.TabIndex = 4;
            // 
            // lbl_InputLanguage
            // 
            this.lbl_InputLanguage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_InputLanguage.AutoSize = true;
            this.lbl_InputLanguage.Location = new System.Drawing.Point(26, 208);
            this.lbl_InputLanguage.Name = "lbl_InputLanguage";
            this.lbl_InputLanguage.Size = new System.Drawing.Size(53, 24);
            this.lbl_InputLanguage.TabIndex = 8;
            this.lbl_InputLanguage.Text = "个人输入法：";
            // 
            // txt_UserID
            // 
            this.txt_UserID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_UserID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_UserID.Location = new System.Drawing.Point(85, 9);
            this.txt_UserID.MaxLength = 20;
            this.txt_UserID.Name = "txt_UserID";
            this.txt_UserID.Size = new System.Drawing.Size(155, 21);
            this.txt_UserID.TabIndex = 0;
            // 
            // lbl_PassWordCheck
            // 
            this.lbl_PassWordCheck.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_PassWordCheck.AutoSize = true;
            this.lbl_PassWordCheck.Location = new System.Drawing.Point(14, 134);
            this.lbl_PassWordCheck.Name = "lbl_PassWordCheck";
            this.lbl_PassWordCheck.Size = new System.Drawing.Size(65, 12);
            this.lbl_PassWordCheck.TabIndex = 14;
            this.lbl_PassWordCheck.Text = "密码确认：";
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_UserName.AutoSize = true;
            this.lbl_UserName.Location = new System.Drawing.Point(20, 54);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new System.Drawing.Size(59, 12);
            this.lbl_UserName.TabIndex = 2;
            this.lbl_UserName.Text = "姓   名：";
            // 
            // txt_PassWord
            // 
            this.txt_PassWord.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_PassWord.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_PassWord.Location = new System.Drawing.Point(85, 89);
            this.txt_PassWord.MaxLength = 12;
            this.txt_PassWord.Name = "txt_PassWord";
            this.txt_PassWord.PasswordChar = '*';
            this.txt_PassWord.Size = new System.Drawing.Size(155, 21);
            this.txt_PassWord.TabIndex = 2;
            // 
            // txt_UserName
            // 
            this.txt_UserName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_UserName.Location = new System.Drawing.Point(85, 49);
            this.txt_UserName.MaxLength = 12;
            this.txt_UserName.Name = "txt_UserName";
            this.txt_UserName.Size = new System.Drawing.Size(155, 21);
            this.txt_UserName.TabIndex = 1;
            // 
            // lbl_Password
            // 
            this.lbl_Password.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_Password.AutoSize = true;
            this.lbl_Password.Location = new System.Drawing.Point(20, 94);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new System.Drawing.Size(59, 12);
            this.lbl_Password.TabIndex = 12;
            this.lbl_Password.Text = "密   码：";
            // 
            // lbl_UserType
            // 
            this.lbl_UserType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_UserType.AutoSize = true;
            this.lbl_UserType.Location = new System.Drawing.Point(14, 174);
            this.lbl_UserType.Name = "lbl_UserType";
            this.lbl_UserType.Size = new System.Drawing.Size(65, 12);
            this.lbl_UserType.TabIndex = 11;
            this.lbl_UserType.Text = "用户类型：";
            // 
            // txt_PasswordChk
            // 
            this.txt_PasswordChk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_PasswordChk.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txt_PasswordChk.Location = new System.Drawing.Point(85, 129);
            this.txt_PasswordChk.MaxLength = 12;
            this.txt_PasswordChk.Name = "txt_PasswordChk";
            this.txt_PasswordChk.PasswordChar = '*';
            this.txt_PasswordChk.Size = new System.Drawing.Size(155, 21);
            this.txt_PasswordChk.TabIndex = 3;
            // 
            // lbl_UserID
            // 
            this.lbl_UserID.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_UserID.AutoSize = true;
            this.lbl_UserID.Location = new System.Drawing.Point(14, 14);
            this.lbl_UserID.Name = "lbl_UserID";
            this.lbl_UserID.Size = new System.Drawing.Size(65, 12);
            this.lbl_UserID.TabIndex = 0;
            this.lbl_UserID.Text = "用 户 名：";
            // 
            // lbl_DataM
            // 
            this.lbl_DataM.AutoSize = true;
            this.lbl_DataM.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.lbl_DataM.Location = new System.Drawing.Point(47, 226);
            this.lbl_DataM.Name = "lbl_DataM";
            this.lbl_DataM.Size = new System.Drawing.Size(65, 12);
            this.lbl_DataM.TabIndex = 7;
            this.lbl_DataM.Text = "查询、统计";
            // 
            // lbl_SetUp
            // 
            this.lbl_SetUp.AutoSize = true;
            this.lbl_SetUp.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.lbl_SetUp.Location = new System.Drawing.Point(45, 174);
            this.lbl_SetUp.Name = "lbl_SetUp";
            this.lbl_SetUp.Size = new System.Drawing.Size(329, 12);
            this.lbl_SetUp.TabIndex = 6;
            this.lbl_SetUp.Text = "基础数据设置、设置、报告格式自定义、系统日志、修改记录";
            // 
            // lbl_Auditing
            // 
            this.lbl_Auditing.AutoSize = true;
            this.lbl_Auditing.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.lbl_Auditing.Location = new System.Drawing.Point(44, 122);
            this.lbl_Auditing.Name = "lbl_Auditing";
            this.lbl_Auditing.Size = new System.Drawing.Size(185, 12);
            this.lbl_Auditing.TabIndex = 5;
            this.lbl_Auditing.Text = "审核、取消审核、删除、手工结果";
            // 
            // lbl_Input
            // 
            this.lbl_Input.AutoSize = true;
            this.lbl_Input.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.lbl_Input.Location = new System.Drawing.Point(42, 70);
            this.lbl_Input.Name = "lbl_Input";
            this.lbl_Input.Size = new System.Drawing.Size(257, 12);
            this.lbl_Input.TabIndex = 4;
            this.lbl_Input.Text = "拥有检验界面、批量处理界面、质控界面的权限";
            // 
            // chk_DataM
            // 
            this.chk_DataM.AutoSize = true;
            this.chk_DataM.Location = new System.Drawing.Point(44, 198);
            this.chk_DataM.Name = "chk_DataM";
            this.chk_DataM.Size = new System.Drawing.Size(84, 16);
            this.chk_DataM.TabIndex = 9;
            this.chk_DataM.Text = "数据管理组";
            this.chk_DataM.UseVisualStyleBackColor = true;
            // 
            // chk_SetUp
            // 
            this.chk_SetUp.AutoSize = true;
            this.chk_SetUp.Location = new System.Drawing.Point(44, 146);
            this.chk_SetUp.Name = "chk_SetUp";
            this.chk_SetUp.Size = new System.Drawing.Size(84, 16);
            this.chk_SetUp.TabIndex = 8;
            this.chk_SetUp.Text = "系统设置组";
            this.chk_SetUp.UseVisualStyleBackColor = true;
            // 
            // chk_Auditing
            // 
            this.chk_Auditing.AutoSize = true;
            this.chk_Auditing.Location = new System.Drawing.Point(44, 94);
            this.chk_Auditing.Name = "chk_Auditing";
            this.chk_Auditing.Size = new System.Drawing.Size(84, 16);
            this.chk_Auditing.TabIndex = 7;
            this.chk_Auditing.Text = "报告审核组";
            this.chk_Auditing.UseVisualStyleBackColor = true;
            // 
            // chk_InputGroup
            // 
            this.chk_InputGroup.AutoSize = true;
            this.chk_InputGroup.Location = new System.Drawing.Point(44, 42);
            this.chk_InputGroup.Name = "chk_InputGroup";
            this.chk_InputGroup.Size = new System.Drawing.Size(84, 16);
            this.chk_InputGroup.TabIndex = 6;
            this.chk_InputGroup.Text = "报告录入组";
            this.chk_InputGroup.UseVisualStyleBackColor = true;
            // 
            // NewUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(802, 371);
            this.Controls.Add(this.splic_Input);
            this.Controls.Add(this.grp_Button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewUser";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户信息";
            this.Load += new System.EventHandler(this.NewUser_Load);
            this.grp_Button.ResumeLayout(false);
            this.splic_Input.Panel1.ResumeLayout(false);
            this.splic_Input.Panel2.ResumeLayout(false);
            this.splic_Input.Panel2.PerformLayout();
            this.splic_Input.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox grp_Button;
        private System.Windows.Forms.SplitContainer splic_Input;
        private System.Windows.Forms.TextBox txt_UserName;
        private System.Windows.Forms.Label lbl_UserName;
        private System.Windows.Forms.TextBox txt_UserID;
        private System.Windows.Forms.Label lbl_UserID;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.ComboBox cbo_InputLanguage;
        private System.Windows.Forms.Label lbl_InputLanguage;
        private System.Windows.Forms.CheckBox chk_DataM;
        private System.Windows.Forms.CheckBox chk_SetUp;
        private System.Windows.Forms.CheckBox chk_Auditing;
        private System.Windows.Forms.CheckBox chk_InputGroup;
        private System.Windows.Forms.Label lbl_DataM;
        private System.Windows.Forms.Label lbl_SetUp;
        private System.Windows.Forms.Label lbl_Auditing;
        private System.Windows.Forms.Label lbl_Input;
        private System.Windows.Forms.Label lbl_UserType;
        private System.Windows.Forms.ComboBox cbo_UserType;
        private System.Windows.Forms.TextBox txt_PasswordChk;
        private System.Windows.Forms.Label lbl_PassWordCheck;
        private System.Windows.Forms.TextBox txt_PassWord;
        private System.Windows.Forms.Label lbl_Password;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
