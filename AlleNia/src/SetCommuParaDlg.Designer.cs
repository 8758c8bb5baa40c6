namespace Quavito.AlleNia
{
    partial class SetCommuParaDlg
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboEncode = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.comboInstrModel = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboItemType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkNetPara = new System.Windows.Forms.CheckBox();
            this.ipAddressControl = new IPAddressControlLib.IPAddressControl();
            this.comboNetProcotol = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtPort = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chkComPara = new System.Windows.Forms.CheckBox();
            this.chkHand = new System.Windows.Forms.CheckBox();
            this.comboParity = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboComProtocol = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBps = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.comboCom = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboEncode);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtName);
            this.groupBox1.Controls.Add(this.chkEnable);
            this.groupBox1.Controls.Add(this.comboInstrModel);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtRemark);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.comboItemType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(5, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(436, 145);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "仪器信息";
            // 
            // comboEncode
            // 
            this.comboEncode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboEncode.FormattingEnabled = true;
            this.comboEncode.Location = new System.Drawing.Point(90, 113);
            this.comboEncode.Name = "comboEncode";
            this.comboEncode.Size = new System.Drawing.Size(116, 21);
            this.comboEncode.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 117);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "编码方式";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(90, 42);
            this.txtName.MaxLength = 50;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(116, 20);
            this.txtName.TabIndex = 0;
            // 
            // chkEnable
            // 
            this.chkEnable.AutoSize = true;
            this.chkEnable.Location = new System.Drawing.Point(24, 18);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new System.Drawing.Size(50, 17);
            this.chkEnable.TabIndex = 5;
            this.chkEnable.Text = "停用";
            this.chkEnable.UseVisualStyleBackColor = true;
            // 
            // comboInstrModel
            // 
            this.comboInstrModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboInstrModel.FormattingEnabled = true;
            this.comboInstrModel.Location = new System.Drawing.Point(90, 78);
            this.comboInstrModel.Name = "comboInstrModel";
            this.comboInstrModel.Size = new System.Drawing.Size(116, 21);
            this.comboInstrModel.TabIndex = 2;
            this.comboInstrModel.SelectedIndexChanged += new System.EventHandler(this.comboInstrModel_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "仪器型号";
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(299, 78);
            this.txtRemark.MaxLength = 25;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(116, 20);
            this.txtRemark.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(228, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "仪器备注";
            // 
            // comboItemType
            // 
            this.comboItemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboItemType.FormattingEnabled = true;
            this.comboItemType.Location = new System.Drawing.Point(300, 42);
            this.comboItemType.Name = "comboItemType";
            this.comboItemType.Size = new System.Drawing.Size(115, 21);
            this.comboItemType.TabIndex = 1;
            this.comboItemType.SelectedIndexChanged += new System.EventHandler(this.comboItemType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(230, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "对应项目";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "仪器名称";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkNetPara);
            this.groupBox3.Controls.Add(this.ipAddressControl);
            this.groupBox3.Controls.Add(this.comboNetProcotol);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.txtPort);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(4, 317);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(436, 113);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "网口(TCP/IP)通信参数";
            // 
            // chkNetPara
            // 
            this.chkNetPara.AutoSize = true;
            this.chkNetPara.Location = new System.Drawing.Point(24, 25);
            this.chkNetPara.Name = "chkNetPara";
            this.chkNetPara.Size = new System.Drawing.Size(98, 17);
            this.chkNetPara.TabIndex = 0;
            this.chkNetPara.Text = "网口参数生效";
            this.chkNetPara.UseVisualStyleBackColor = true;
            this.chkNetPara.CheckedChanged += new System.EventHandler(this.chkNetPara_CheckedChanged);
            // 
            // ipAddressControl
            // 
            this.ipAddressControl.BackColor = System.Drawing.SystemColors.Window;
            this.ipAddressControl.Location = new System.Drawing.Point(90, 51);
            this.ipAddressControl.MinimumSize = new System.Drawing.Size(115, 20);
            this.ipAddressControl.Name = "ipAddressControl";
            this.ipAddressControl.ReadOnly = false;
            this.ipAddressControl.Size = new System.Drawing.Size(115, 20);
            this.ipAddressControl.TabIndex = 1;
            // 
            // comboNetProcotol
            // 
            this.comboNetProcotol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboNetProcotol.FormattingEnabled = true;
            this.comboNetProcotol.Location = new System.Drawing.Point(90, 85);
            this.comboNetProcotol.Name = "comboNetProcotol";
            this.comboNetProcotol.Size = new System.Drawing.Size(116, 21);
            this.comboNetProcotol.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(22, 90);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(43, 13);
            this.label10.TabIndex = 4;
            this.label10.Text = "协    议";
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(299, 51);
            this.txtPort.MaxLength = 5;
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(116, 20);
            this.txtPort.TabIndex = 2;
            this.txtPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPort_KeyPress);
            this.txtPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPort_KeyDown);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(229, 56);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 2;
            this.label9.Text = "端    口";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(22, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "IP  地址";
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(68, 446);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 33);
            this.btnSure.TabIndex = 3;
            this.btnSure.Text = "确定(&K)";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(265, 446);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 33);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chkComPara);
            this.groupBox4.Controls.Add(this.chkHand);
            this.groupBox4.Controls.Add(this.comboParity);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.comboComProtocol);
            this.groupBox4.Controls.Add(this.label12);
            this.groupBox4.Controls.Add(this.comboBps);
            this.groupBox4.Controls.Add(this.label13);
            this.groupBox4.Controls.Add(this.comboCom);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Location = new System.Drawing.Point(5, 163);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(436, 145);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "串口通信参数";
            // 
            // chkComPara
            // 
            this.chkComPara.AutoSize = true;
            this.chkComPara.Location = new System.Drawing.Point(24, 29);
            this.chkComPara.Name = "chkComPara";
            this.chkComPara.Size = new System.Drawing.Size(98, 17);
            this.chkComPara.TabIndex = 0;
            this.chkComPara.Text = "串口参数生效";
            this.chkComPara.UseVisualStyleBackColor = true;
            this.chkComPara.CheckedChanged += new System.EventHandler(this.chkComPara_CheckedChanged);
            // 
            // chkHand
            // 
            this.chkHand.AutoSize = true;
            this.chkHand.Location = new System.Drawing.Point(26, 121);
            this.chkHand.Name = "chkHand";
            this.chkHand.Size = new System.Drawing.Size(50, 17);
            this.chkHand.TabIndex = 5;
            this.chkHand.Text = "握手";
            this.chkHand.UseVisualStyleBackColor = true;
            // 
            // comboParity
            // 
            this.comboParity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboParity.FormattingEnabled = true;
            this.comboParity.Location = new System.Drawing.Point(299, 89);
            this.comboParity.Name = "comboParity";
            this.comboParity.Size = new System.Drawing.Size(116, 21);
            this.comboParity.TabIndex = 4;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(229, 93);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(55, 13);
            this.label11.TabIndex = 9;
            this.label11.Text = "奇偶校验";
            // 
            // comboComProtocol
            // 
            this.comboComProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboComProtocol.FormattingEnabled = true;
            this.comboComProtocol.Location = new System.Drawing.Point(90, 89);
            this.comboComProtocol.Name = "comboComProtocol";
            this.comboComProtocol.Size = new System.Drawing.Size(116, 21);
            this.comboComProtocol.TabIndex = 3;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(228, 62);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(49, 13);
            this.label12.TabIndex = 7;
            this.label12.Text = "波 特 率";
            // 
            // comboBps
            // 
            this.comboBps.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBps.FormattingEnabled = true;
            this.comboBps.Location = new System.Drawing.Point(300, 56);
            this.comboBps.Name = "comboBps";
            this.comboBps.Size = new System.Drawing.Size(116, 21);
            this.comboBps.TabIndex = 2;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(22, 93);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "协    议";
            // 
            // comboCom
            // 
            this.comboCom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCom.FormattingEnabled = true;
            this.comboCom.Location = new System.Drawing.Point(90, 55);
            this.comboCom.Name = "comboCom";
            this.comboCom.Size = new System.Drawing.Size(116, 21);
            this.comboCom.TabIndex = 1;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(22, 60);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(43, 13);
            this.label14.TabIndex = 6;
            this.label14.Text = "串    口";
            // 
            // SetCommuParaDlg
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(444, 494);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetCommuParaDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通信参数设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboItemType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox comboNetProcotol;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtPort;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private IPAddressControlLib.IPAddressControl ipAddressControl;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkHand;
        private System.Windows.Forms.ComboBox comboParity;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox comboComProtocol;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboCom;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox chkNetPara;
        private System.Windows.Forms.CheckBox chkComPara;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBps;
        private System.Windows.Forms.ComboBox comboInstrModel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkEnable;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.ComboBox comboEncode;
        private System.Windows.Forms.Label label5;
    }
}
