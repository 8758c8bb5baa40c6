/*
 * A borderless form drawn at 30 percent opacity in the active caption colour, with no icon or
 * taskbar entry and a manually set position. Dock and DockHostControl are public fields that this
 * class itself never reads.
 */
using System.ComponentModel;
using System.Windows.Forms;


namespace Quavito.PropertyPaperDock
{
    internal sealed class Overlay : Form
    {
      

        public DockStyle Dock;

       
        public Control DockHostControl;

        /// <summary>
        /// 用于释放所有子对象
        /// </summary>
        private System.ComponentModel.IContainer components;

        public Overlay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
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
            this.SuspendLayout();
            // 
            // Overlay
            // 
            this.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Overlay";
            this.Opacity = 0.3;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Overlay";
            this.ResumeLayout(false);

        }
    }
}
