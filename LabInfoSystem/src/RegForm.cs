/*
 * Collects an instrument serial number, builds a machine code from it and the first MAC address
 * that HwinfoHelper reports, and takes an authentication code to register a licence. Registering
 * checks the serial, machine code and authentication code in that order, validates the
 * authentication code against the machine code, and then calls LicenceCheckHelper.Register;
 * success sets the result to OK and closes the dialog. Callers set IsinexpDate and ExpDateRemind
 * to relabel the second button and the tip text. On load, resource strings replace the designer
 * texts, and all three text boxes turn their input to upper case as it changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using JalleTec;


namespace LabInfoSystem
{
	/// <summary>
	/// Summary description for RegFormForm.
	/// </summary>
	public class RegForm : Form
	{
		private System.ComponentModel.IContainer components;
        	private System.Windows.Forms.Label lblMachineCode;
		private Quavito.Controls.AdvancedTextBox txtMachineCode;
        	private System.Windows.Forms.Label lblAuthCode;
        	private Quavito.Controls.AdvancedTextBox txtAuthCode;
        	private System.Windows.Forms.Button btnReg;
        	private System.Windows.Forms.Button btnExp;
        	private System.Windows.Forms.Label lblTip;
        	private System.Windows.Forms.Label lblContact;
        	private System.Windows.Forms.GroupBox grpMachineCode;
        	private System.Windows.Forms.Label lblInstrumentSerial;
        	private Quavito.Controls.AdvancedTextBox txtInstrumentSn;
        	private System.Windows.Forms.Button btnGen;
		/// <summary>
		/// Backing field for ExpDateRemind; its value only reaches the tip label through the
		/// property setter.
		/// </summary>
		private int expDateRemind = 0;//remind the machine

    [DllImport("Authorization.dll")]
    public static extern bool Decrypt(char[] szData,
        byte[] szBuffer);

	public RegForm()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();

		// Starts with no result, so only btnReg_Click and btnExp_Click set OK.
		DialogResult = DialogResult.None;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegForm));
            this.lblMachineCode = new System.Windows.Forms.Label();
            this.lblAuthCode = new System.Windows.Forms.Label();
            this.btnReg = new System.Windows.Forms.Button();
            this.btnExp = new System.Windows.Forms.Button();
            this.lblTip = new System.Windows.Forms.Label();
            this.lblContact = new System.Windows.Forms.Label();
            this.grpMachineCode = new System.Windows.Forms.GroupBox();
            this.btnGen = new System.Windows.Forms.Button();
            this.txtMachineCode = new Quavito.Controls.AdvancedTextBox();
            this.lblInstrumentSerial = new System.Windows.Forms.Label();
            this.txtInstrumentSn = new Quavito.Controls.AdvancedTextBox();
            this.txtAuthCode = new Quavito.Controls.AdvancedTextBox();
            this.grpMachineCode.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMachineCode
            // 
            this.lblMachineCode.Location = new System.Drawing.Point(3, 73);
            this.lblMachineCode.Name = "lblMachineCode";
            this.lblMachineCode.Size = new System.Drawing.Size(113, 20);
            this.lblMachineCode.TabIndex = 2;
            this.lblMachineCode.Text = "机器码:";
            // 
            // lblAuthCode
            // 
            this.lblAuthCode.Location = new System.Drawing.Point(16, 228);
            this.lblAuthCode.Name = "lblAuthCode";
            this.lblAuthCode.Size = new System.Drawing.Size(112, 20);
            this.lblAuthCode.TabIndex = 2;
            this.lblAuthCode.Text = "Authentication Code:";
            // 
            // btnReg
            // 
            this.btnReg.Location = new System.Drawing.Point(74, 315);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(125, 25);
            this.btnReg.TabIndex = 5;
            this.btnReg.Text = "Register";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // btnExp
            // 
            this.btnExp.Location = new System.Drawing.Point(305, 315);
            this.btnExp.Name = "btnExp";
            this.btnExp.Size = new System.Drawing.Size(125, 25);
            this.btnExp.TabIndex = 6;
            this.btnExp.Text = "Expreience Use";
            this.btnExp.UseVisualStyleBackColor = true;
            this.btnExp.Click += new System.EventHandler(this.btnExp_Click);
            // 
            // lblTip
            // 
            this.lblTip.Location = new System.Drawing.Point(16, 9);
            this.lblTip.Name = "lblTip";
            this.lblTip.Size = new System.Drawing.Size(467, 48);
            this.lblTip.TabIndex = 0;
            this.lblTip.Text = "你还有20天试用期！";
            this.lblTip.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblContact
            // 
            this.lblContact.Location = new System.Drawing.Point(12, 274);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(466, 20);
            this.lblContact.TabIndex = 4;
            this.lblContact.Text = "Contact(55501000/5550100000)";
            // 
            // grpMachineCode
            // 
            this.grpMachineCode.Controls.Add(this.btnGen);
            this.grpMachineCode.Controls.Add(this.txtMachineCode);
            this.grpMachineCode.Controls.Add(this.lblInstrumentSerial);
            this.grpMachineCode.Controls.Add(this.txtInstrumentSn);
            this.grpMachineCode.Controls.Add(this.lblMachineCode);
            this.grpMachineCode.Location = new System.Drawing.Point(12, 84);
            this.grpMachineCode.Name = "grpMachineCode";
            this.grpMachineCode.Size = new System.Drawing.Size(477, 119);
            this.grpMachineCode.TabIndex = 1;
            this.grpMachineCode.TabStop = false;
            this.grpMachineCode.Text = "机器码";
            // 
            // btnGen
            // 
            this.btnGen.Location = new System.Drawing.Point(391, 71);
            this.btnGen.Name = "btnGen";
            this.btnGen.Size = new System.Drawing.Size(80, 23);
            this.btnGen.TabIndex = 4;
            this.btnGen.Text = "Generate";
            this.btnGen.UseVisualStyleBackColor = true;
            this.btnGen.Click += new System.EventHandler(this.btnGen_Click);
            // 
            // txtMachineCode
            // 
            this.txtMachineCode.AdvancedProperty.AllowCopy = true;
            this.txtMachineCode.AdvancedProperty.AllowPaste = true;
            this.txtMachineCode.AdvancedProperty.BackColorHighlightOnFocused = true;
            this.txtMachineCode.AdvancedProperty.DecimalDigits = 5;
            this.txtMachineCode.AdvancedProperty.HighlightedBackColor = System.Drawing.Color.LightYellow;
            this.txtMachineCode.AdvancedProperty.ImeControl = Quavito.Controls.InputMethodControl.Default;
            this.txtMachineCode.AdvancedProperty.InputType = Quavito.Controls.InputControl.None;
            this.txtMachineCode.AdvancedProperty.Maxvalue = 50000F;
            this.txtMachineCode.AdvancedProperty.Minvalue = -50000F;
            this.txtMachineCode.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.txtMachineCode.AdvancedProperty.RejectMouseFocus = false;
            this.txtMachineCode.AdvancedProperty.Trim = Quavito.Controls.TrimMode.Both;
            this.txtMachineCode.Location = new System.Drawing.Point(122, 73);
            this.txtMachineCode.MaxLength = 50;
            this.txtMachineCode.Name = "txtMachineCode";
            this.txtMachineCode.ReadOnly = true;
            this.txtMachineCode.Size = new System.Drawing.Size(263, 20);
            this.txtMachineCode.TabIndex = 3;
            this.txtMachineCode.TextChanged += new System.EventHandler(OnTextChanged);
            // 
            // lblInstrumentSerial
            // 
            this.lblInstrumentSerial.Location = new System.Drawing.Point(3, 33);
            this.lblInstrumentSerial.Name = "lblInstrumentSerial";
            this.lblInstrumentSerial.Size = new System.Drawing.Size(113, 20);
            this.lblInstrumentSerial.TabIndex = 0;
            this.lblInstrumentSerial.Text = "仪器序列号:";
            // 
            // txtInstrumentSn
            // 
            this.txtInstrumentSn.AdvancedProperty.AllowCopy = true;
            this.txtInstrumentSn.AdvancedProperty.AllowPaste = true;
            this.txtInstrumentSn.AdvancedProperty.BackColorHighlightOnFocused = true;
            this.txtInstrumentSn.AdvancedProperty.DecimalDigits = 5;
            this.txtInstrumentSn.AdvancedProperty.HighlightedBackColor = System.Drawing.Color.LightYellow;
            this.txtInstrumentSn.AdvancedProperty.ImeControl = Quavito.Controls.InputMethodControl.Default;
            this.txtInstrumentSn.AdvancedProperty.InputType = Quavito.Controls.InputControl.AcsiiOnly;
            this.txtInstrumentSn.AdvancedProperty.Maxvalue = 50000F;
            this.txtInstrumentSn.AdvancedProperty.Minvalue = -50000F;
            this.txtInstrumentSn.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.txtInstrumentSn.AdvancedProperty.RejectMouseFocus = false;
            this.txtInstrumentSn.AdvancedProperty.Trim = Quavito.Controls.TrimMode.Both;
            this.txtInstrumentSn.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtInstrumentSn.Location = new System.Drawing.Point(122, 30);
            this.txtInstrumentSn.MaxLength = 25;
            this.txtInstrumentSn.Name = "txtInstrumentSn";
            this.txtInstrumentSn.Size = new System.Drawing.Size(349, 20);
            this.txtInstrumentSn.TabIndex = 1;
            this.txtInstrumentSn.TextChanged += new System.EventHandler(OnTextChanged);
            // 
            // txtAuthCode
            // 
            this.txtAuthCode.AdvancedProperty.AllowCopy = true;
            this.txtAuthCode.AdvancedProperty.AllowPaste = true;
            this.txtAuthCode.AdvancedProperty.BackColorHighlightOnFocused = true;
            this.txtAuthCode.AdvancedProperty.DecimalDigits = 5;
            this.txtAuthCode.AdvancedProperty.HighlightedBackColor = System.Drawing.Color.LightYellow;
            this.txtAuthCode.AdvancedProperty.ImeControl = Quavito.Controls.InputMethodControl.Default;
            this.txtAuthCode.AdvancedProperty.InputType = Quavito.Controls.InputControl.AcsiiOnly;
            this.txtAuthCode.AdvancedProperty.Maxvalue = 50000F;
            this.txtAuthCode.AdvancedProperty.Minvalue = -50000F;
            this.txtAuthCode.AdvancedProperty.NormalBackColor = System.Drawing.SystemColors.Window;
            this.txtAuthCode.AdvancedProperty.RejectMouseFocus = false;
            this.txtAuthCode.AdvancedProperty.Trim = Quavito.Controls.TrimMode.Both;
            this.txtAuthCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtAuthCode.Location = new System.Drawing.Point(134, 228);
            this.txtAuthCode.MaxLength = 50;
            this.txtAuthCode.Name = "txtAuthCode";
            this.txtAuthCode.Size = new System.Drawing.Size(349, 20);
            this.txtAuthCode.TabIndex = 3;
            this.txtAuthCode.TextChanged += new System.EventHandler(OnTextChanged);
            // 
            // RegForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(501, 358);
            this.Controls.Add(this.btnExp);
            this.Controls.Add(this.btnReg);
            this.Controls.Add(this.txtAuthCode);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.lblAuthCode);
            this.Controls.Add(this.lblTip);
            this.Controls.Add(this.grpMachineCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "注册";
            this.grpMachineCode.ResumeLayout(false);
            this.grpMachineCode.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

	}
	#endregion
        /// <summary>
        /// Defaults to true, so the second button returns OK unless a caller sets IsinexpDate to
        /// false.
        /// </summary>
        private bool isinexpDate = true;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after base.OnLoad and replaces the designer texts with resource strings; btnExp
            // and lblTip are left to the IsinexpDate and ExpDateRemind setters.
            this.Text = ResourceManager.GetString("RegForm.Register");
            grpMachineCode.Text = ResourceManager.GetString("RegForm.MachineCode");
            lblInstrumentSerial.Text = ResourceManager.GetString("RegForm.SerialNo");
            lblMachineCode.Text = ResourceManager.GetString("RegForm.MachineCode");
            lblAuthCode.Text = ResourceManager.GetString("RegForm.AuthenticationCode");
            lblContact.Text = ResourceManager.GetString("RegForm.Contact");
            btnGen.Text = ResourceManager.GetString("RegForm.GenMachineCode");
            btnReg.Text = ResourceManager.GetString("RegForm.Register");
        }
		public bool IsinexpDate		//if true ,the month button are valid. otherwise invalid
		{
			// Setting the value also relabels btnExp, whose click handler reads the same field to
			// choose OK or None.
			set{
				isinexpDate = value;
				if(isinexpDate)
				{
					btnExp.Text = ResourceManager.GetString("RegForm.Experience");
				}
				else
				{
					btnExp.Text = ResourceManager.GetString("AgeUnitDialog.btnCancel.Text");
				}
			}
			get{return isinexpDate;}
		}
		public int ExpDateRemind	//remind the machine
		{
			set{
				expDateRemind = value;
				// The day count is formatted into a resource string, so setting 20 puts 20
				// wherever that string's placeholder sits.
				lblTip.Text = string.Format(ResourceManager.GetString("RegForm.ExperienceDate"),expDateRemind);
			}
			get{return expDateRemind;}
		}

        //注册方法
        private void btnReg_Click(object sender, EventArgs e)
        {
            // FilterString is applied to both codes but not to the serial, which is only trimmed
            // here and checked for emptiness.
            string authCode = JalleTec.LicenceCheckHelper.FilterString(((System.Windows.Forms.Control)txtAuthCode).Text.Trim());
            string machineCode = JalleTec.LicenceCheckHelper.FilterString(((System.Windows.Forms.Control)txtMachineCode).Text.Trim());
            string serial = ((System.Windows.Forms.Control)txtInstrumentSn).Text.Trim();

            if (string.IsNullOrEmpty(serial))
            {
                MessageBox.Show(ResourceManager.GetString("RegForm.SerialNo.NotEmpty")
                    , ResourceManager.GetString("ReportQueryForm.Hint.HeaderText"));
                txtInstrumentSn.Focus();
                return;
            }

            // txtMachineCode is read-only and is filled only by btnGen_Click, so focus goes to the
            // Generate button instead of the box.
            if (string.IsNullOrEmpty(machineCode))
            {
                MessageBox.Show(ResourceManager.GetString("RegForm.MachineCode.NotEmpty")
                    , ResourceManager.GetString("ReportQueryForm.Hint.HeaderText"));
                btnGen.Focus();
                return;
            }

            if (string.IsNullOrEmpty(authCode))
            {
                MessageBox.Show(ResourceManager.GetString("RegForm.AuthenticationCode.NoetEmpty")
                    , ResourceManager.GetString("ReportQueryForm.Hint.HeaderText"));
                txtAuthCode.Focus();
                return;
            }

            // The code pair is validated before Register is tried, so a mismatch never reaches
            // Register and focus returns to the authentication code.
            if (!JalleTec.LicenceCheckHelper.ValidateAuthCode(authCode, machineCode))
            {
                MessageBox.Show(ResourceManager.GetString("RegForm.SerialAuth.NotMatch")
                    , ResourceManager.GetString("ReportQueryForm.Hint.HeaderText"));
                txtAuthCode.Focus();
                return;
            }

            if (JalleTec.LicenceCheckHelper.Register(machineCode, authCode))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                // On failure the form stays open with its fields intact, so the user can retry.
                MessageBox.Show(ResourceManager.GetString("RegForm.RegisterFailed")
                    , ResourceManager.GetString("ReportQueryForm.Hint.HeaderText"));
            }
        }
		//使用月份
        private void btnExp_Click(object sender, EventArgs e)
        {
			// In the trial period the button closes with OK; otherwise it closes with None.
			if(isinexpDate)
			{
				DialogResult = DialogResult.OK;
			}
			else
			{
				DialogResult = DialogResult.None;
			}
			Close();
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			// The selection is saved before Text is replaced and restored afterward, so the caret
			// stays where the user was typing instead of jumping.
			TextBox textBox = sender as TextBox;
			//convert to upper case
			if (textBox != null && !string.IsNullOrEmpty(textBox.Text))
			{
				int p = textBox.SelectionStart;
				int l = textBox.SelectionLength;
				textBox.Text = textBox.Text.ToUpper();
				textBox.SelectionStart = p;
				textBox.SelectionLength = l;
			}
		}

        private void btnGen_Click(object sender, EventArgs e)
        {
            string serial = ((System.Windows.Forms.Control)txtInstrumentSn).Text.Trim();
            if (string.IsNullOrEmpty(serial))
            {
                MessageBox.Show(ResourceManager.GetString("RegForm.SerialNo.NotEmpty")
                    , ResourceManager.GetString("ReportQueryForm.Hint.HeaderText"));
                txtInstrumentSn.Focus();
                return;
            }
            // The serial is filtered before the machine code is built, which matches how
            // btnReg_Click filters the machine code it reads back.
            serial = JalleTec.LicenceCheckHelper.FilterString(serial);

            // Only the first address in the array is used; SeprateString formats the result before
            // it is shown in the read-only box.
            string[] macAddr = JalleTec.HwinfoHelper.GetMacAddr();
            if (null != macAddr && macAddr.Length > 0)
            {
                this.txtMachineCode.Text = JalleTec.LicenceCheckHelper.SeprateString(JalleTec.HwinfoHelper
                    .GetMachineCode(serial, macAddr[0]));
            }
            else
            {
                // When no MAC address is found, the same serial-number message and focus are used
                // as in the empty-serial case.
                MessageBox.Show(ResourceManager.GetString("RegForm.SerialNo.NotEmpty")
                    , ResourceManager.GetString("ReportQueryForm.Hint.HeaderText"));
                txtInstrumentSn.Focus();
            }
        }
	}
}
