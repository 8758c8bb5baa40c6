/*
 * Shows a small fixed-size dialog with one localized label and a date-time picker, closing with OK
 * or Cancel. The constructor builds the controls and then replaces their placeholder texts from
 * ResourceManager. On load the picker switches to the current culture's short date plus long time.
 * After ShowDialog returns, the caller reads the chosen moment through GetTextTime.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Quavito.DAL;

namespace LabInfoSystem
{
    /// <summary>
    /// QcInsertForm 的摘要说明。
    /// </summary>
    public class QcInsertForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnCancel;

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
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.label = new System.Windows.Forms.Label();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Location = new System.Drawing.Point(123, 44);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(182, 21);
            this.dateTimePicker.TabIndex = 0;
            // 
            // label
            // 
            this.label.ImageAlign = System.Drawing.ContentAlignment.TopRight;
            this.label.Location = new System.Drawing.Point(12, 44);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(105, 23);
            this.label.TabIndex = 1;
            this.label.Text = "label1";
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(68, 101);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 23);
            this.btnSure.TabIndex = 2;
            this.btnSure.Text = "button1";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(221, 101);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "button2";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // QcInsertForm
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(351, 158);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.label);
            this.Controls.Add(this.dateTimePicker);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QcInsertForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "QcInsertForm";
            this.Load += new System.EventHandler(this.QcInsertForm_Load);
            this.ResumeLayout(false);

        }
        #endregion

        public void InitMultiLanguage()
        {//按国际化文件中的内容更改UI
            this.Text = (string)ResourceManager.GetString("QcInsertForm.Text");
            this.label.Text = ResourceManager.GetString("QcInsertForm.Label.Text");
            this.btnCancel.Text = ResourceManager.GetString("QcInsertForm.btnCancel.Text");
            this.btnSure.Text = ResourceManager.GetString("QcInsertForm.btnSure.Text");
        }

        public QcInsertForm()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            InitMultiLanguage();
        }

        private void QcInsertForm_Load(object sender, EventArgs e)
        {
            dateTimePicker.Format = DateTimePickerFormat.Custom;
            // The custom format is rebuilt from the thread's culture at load time, so the picker
            // edits both date and time, seconds included, in that culture's order.
            dateTimePicker.CustomFormat = Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern;
        }

        /// <summary>
        /// Returns the picker's full Value, time of day included, not only the date part.
        /// </summary>
        public DateTime GetTextTime()
        {
            return dateTimePicker.Value;
        }

  

        private void btnSure_Click(object sender, EventArgs e)
        {
            // btnSure has no DialogResult of its own in the designer, so this assignment is what
            // closes the modal dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

     
    }
}
