/*
 * A settings panel for picture rectangles, built on BaseRectSeting. The constructor gives it a
 * DrawPicRect and a resource caption. InitInfo fills line style, back colour and border colour
 * from MakeTemplateForm.DefaultPicture when one is set.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using GalviTor.DrawObjs;
using GalviTor.TemplateManager;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    public class PictureSetting : BaseRectSeting
    {
        private System.ComponentModel.IContainer components;

        public PictureSetting()
        {
            InitializeComponent();
            this.Info = new DrawPicRect();
            GroupText = ResourceManager.GetString("Picture Information");
        }

        protected override void InitInfo()
        {
            // With no default picture, the panel keeps whatever values it already holds.
            if (MakeTemplateForm.DefaultPicture != null)
            {
                LineStyleText = GetLineStyleText(MakeTemplateForm.DefaultPicture.BorderLineStyle);
                RectBackColor = MakeTemplateForm.DefaultPicture.BackColor;
                LineColor = MakeTemplateForm.DefaultPicture.BorderLineColor;
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PictureSetting));
            this.SuspendLayout();
            // 
            // PictureSetting
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.Name = "PictureSetting";
            this.ResumeLayout(false);

        }
    }
}
