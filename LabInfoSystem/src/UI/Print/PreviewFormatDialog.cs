/*
 * Modal dialog that asks whether to preview as a report or as a list. The caller reads
 * PreviewFormat after the dialog returns. It is set only by the OK button, from whichever radio
 * button is checked, while Cancel leaves it untouched and returns DialogResult.Cancel.
 */
namespace LabInfoSystem.UI.Print
{
    /// <summary>
    /// 选择预览报告单格式
    /// </summary>
    public class PreviewFormatDialog : System.Windows.Forms.Form
    {
        #region 窗体设计代码
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.GroupBox grbPreviewFormat;
		private System.Windows.Forms.RadioButton radioList;
		private System.Windows.Forms.RadioButton radioReport;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnOK = new System.Windows.Forms.Button();
            this.grbPreviewFormat = new System.Windows.Forms.GroupBox();
            this.radioList = new System.Windows.Forms.RadioButton();
            this.radioReport = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grbPreviewFormat.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(78, 131);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(81, 33);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // grbPreviewFormat
            // 
            this.grbPreviewFormat.Controls.Add(this.radioList);
            this.grbPreviewFormat.Controls.Add(this.radioReport);
            this.grbPreviewFormat.Location = new System.Drawing.Point(17, 23);
            this.grbPreviewFormat.Name = "grbPreviewFormat";
            this.grbPreviewFormat.Size = new System.Drawing.Size(323, 94);
            this.grbPreviewFormat.TabIndex = 2;
            this.grbPreviewFormat.TabStop = false;
            this.grbPreviewFormat.Text = "预览格式选择";
            // 
            // radioList
            // 
            this.radioList.AutoSize = true;
            this.radioList.Location = new System.Drawing.Point(208, 46);
            this.radioList.Name = "radioList";
            this.radioList.Size = new System.Drawing.Size(49, 17);
            this.radioList.TabIndex = 0;
            this.radioList.Text = "列表";
            this.radioList.UseVisualStyleBackColor = true;
            // 
            // radioReport
            // 
            this.radioReport.AutoSize = true;
            this.radioReport.Checked = true;
            this.radioReport.Location = new System.Drawing.Point(81, 46);
            this.radioReport.Name = "radioReport";
            this.radioReport.Size = new System.Drawing.Size(61, 17);
            this.radioReport.TabIndex = 0;
            this.radioReport.TabStop = true;
            this.radioReport.Text = "报告单";
            this.radioReport.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(202, 131);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 33);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PreviewFormatDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 187);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.grbPreviewFormat);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(364, 221);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(364, 221);
            this.Name = "PreviewFormatDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "预览格式";
            this.grbPreviewFormat.ResumeLayout(false);
            this.grbPreviewFormat.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
        #endregion

        public void InitMultiLanguage()
        {
            this.Text = ResourceManager.GetString("PreviewFormatDialog.Text");
            this.grbPreviewFormat.Text = ResourceManager.GetString("PreviewFormatDialog.grbPreviewFormat.Tex");
            this.radioReport.Text = ResourceManager.GetString("PreviewFormatDialog.radioReport.Text");
            this.radioList.Text = ResourceManager.GetString("PreviewFormatDialog.radioList.Text");
            this.btnOK.Text = ResourceManager.GetString("PreviewFormatDialog.btnOK.Text");
            this.btnCancel.Text = ResourceManager.GetString("PreviewFormatDialog.btnCancel.Text");
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public PreviewFormatDialog()
        {
            // InitializeComponent must run before InitMultiLanguage, which writes captions onto
            // the controls it creates.
            InitializeComponent();
            InitMultiLanguage();
        }

        /// <summary>
        /// Holds default(PreviewFormatEnum) until OK is clicked, so it is meaningful only when the
        /// dialog result is OK.
        /// </summary>
        private PreviewFormatEnum previewFormat;
        /// <summary>
        /// 获取预览格式
        /// </summary>
        public PreviewFormatEnum PreviewFormat
        {
            get { return previewFormat; }
        }


        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The two radio buttons share a group box and so exclude each other. Report starts
            // checked, so if the user changes nothing the result is Report.
            if (radioReport.Checked)
            {
                previewFormat = PreviewFormatEnum.Report;
            }
            else if (radioList.Checked)
            {
                previewFormat = PreviewFormatEnum.List;
            }

            // Setting DialogResult on a form shown with ShowDialog closes it and returns this
            // value to the caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // The form sets no CancelButton, so Escape does not trigger this handler; only a click
            // on the button does.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
	}
}
