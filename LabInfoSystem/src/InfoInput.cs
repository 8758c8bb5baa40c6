/*
 * Modal dialog for entering multi-line text. The caller reads the public txt_Input after the form
 * closes with DialogResult OK from btn_Ok, or with Cancel from button2, which is also the form's
 * CancelButton, so Escape cancels.
 */
using System;
using System.Windows.Forms;

namespace LabInfoSystem
{
  
    public class InfoInput : Form
    {
        private System.ComponentModel.IContainer components = null;
        public TextBox txt_Input;
        private Button btn_Ok;
        private Button button2;

        public InfoInput()
        {
            InitializeComponent();
            InitMultiLanguage();

            this.txt_Input.KeyDown += new KeyEventHandler(txt_Input_KeyDown);
        }

        private void InfoInput_VisibleChanged(object sender, EventArgs e)
        {
            this.txt_Input.Focus();//光标直接进入输入框
        }

        /// <summary>
        /// Return clicks OK, so entry ends on Enter even though the box is multiline and accepts
        /// Return.
        /// </summary>
        void txt_Input_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btn_Ok.PerformClick();
            }
        }


        private void btn_Ok_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void InitMultiLanguage()
        {
            this.btn_Ok.Text = ResourceManager.GetString("InfoInput.btn_Ok.Text");
            this.button2.Text = ResourceManager.GetString("InfoInput.button2.Text");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txt_Input = new System.Windows.Forms.TextBox();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txt_Input
            // 
            this.txt_Input.AcceptsReturn = true;
            this.txt_Input.Location = new System.Drawing.Point(9, 13);
            this.txt_Input.Multiline = true;
            this.txt_Input.Name = "txt_Input";
            this.txt_Input.Size = new System.Drawing.Size(268, 182);
            this.txt_Input.TabIndex = 0;
            // 
            // btn_Ok
            // 
            this.btn_Ok.Location = new System.Drawing.Point(23, 215);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 35);
            this.btn_Ok.TabIndex = 1;
            this.btn_Ok.Text = "确认";
            this.btn_Ok.UseVisualStyleBackColor = true;
            this.btn_Ok.Click += new System.EventHandler(this.btn_Ok_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(163, 215);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 35);
            this.button2.TabIndex = 2;
            this.button2.Text = "取消";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // InfoInput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.ClientSize = new System.Drawing.Size(292, 262);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btn_Ok);
            this.Controls.Add(this.txt_Input);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InfoInput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
