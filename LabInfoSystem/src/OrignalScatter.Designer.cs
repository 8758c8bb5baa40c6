namespace LabInfoSystem
{
    partial class OrignalScatter
    {
        /// <summary>
        /// 设计器所需的变量。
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
            this.picOriginalScatter = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picOriginalScatter)).BeginInit();
            this.SuspendLayout();
            // 
            // picOriginalScatter
            // 
            this.picOriginalScatter.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.picOriginalScatter.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picOriginalScatter.Location = new System.Drawing.Point(0, 0);
            this.picOriginalScatter.Name = "picOriginalScatter";
            this.picOriginalScatter.Size = new System.Drawing.Size(256, 256);
            this.picOriginalScatter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picOriginalScatter.TabIndex = 0;
            this.picOriginalScatter.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOK.Location = new System.Drawing.Point(91, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // OrignalScatter
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(257, 257);
            this.Controls.Add(this.picOriginalScatter);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "OrignalScatter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OrignalScatter";
            ((System.ComponentModel.ISupportInitialize)(this.picOriginalScatter)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.PictureBox picOriginalScatter;
        private System.Windows.Forms.Button btnOK;
    }
}
