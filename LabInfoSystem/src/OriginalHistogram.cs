/*
 * Borderless, centered popup that shows one histogram image at its own size and closes on a click
 * on the picture or the form, or through its hidden button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 直方图原图：无边框窗口按图片大小居中显示，点击图片或窗口、回车、Esc 关闭（同 OrignalScatter）
    /// </summary>
    public class OriginalHistogram : Form
    {
        private PictureBox picOriginalHistogram;
        private Button btnOK;

        public OriginalHistogram(Image pic)
        {
            InitializeComponent();

            picOriginalHistogram.Image = pic;
            if (pic != null)
            {
                picOriginalHistogram.Size = pic.Size;
                // The client area is one pixel larger than the image each way, e.g. a 300x200
                // image gives 301x201, like the designer's 257 for a 256 picture box.
                this.ClientSize = new Size(pic.Width + 1, pic.Height + 1);
            }
            this.Text = ResourceManager.GetString("OrignalScatter.Text");
        }

        private void OnClickClose(object sender, MouseEventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.picOriginalHistogram = new PictureBox();
            this.btnOK = new Button();
            this.SuspendLayout();
            this.picOriginalHistogram.Cursor = Cursors.Hand;
            this.picOriginalHistogram.Location = new Point(0, 0);
            this.picOriginalHistogram.Size = new Size(256, 256);
            this.picOriginalHistogram.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picOriginalHistogram.TabStop = false;
            this.picOriginalHistogram.MouseClick += new MouseEventHandler(OnClickClose);
            // 不可见位置上的按钮，只为 AcceptButton/CancelButton 关闭窗口
            this.btnOK.DialogResult = DialogResult.Cancel;
            this.btnOK.Location = new Point(91, 100);
            this.btnOK.Size = new Size(75, 23);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(257, 257);
            this.Controls.Add(this.picOriginalHistogram);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MouseClick += new MouseEventHandler(OnClickClose);
            this.ResumeLayout(false);
        }
    }
}
