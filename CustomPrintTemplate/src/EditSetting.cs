/*
 * A settings panel for an edit-type text field, built on BaseRectSeting. The constructor gives it
 * a DrawTextRect marked TextType.Edit and takes the group caption from resources. InitInfo copies
 * border line style, back colour and border colour from MakeTemplateForm.DefaultEdit when that
 * default exists.
 */
using System;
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
    /// <summary>
    /// 编辑域的编辑信息窗口，包括颜色，线型，以及域名设置
    /// </summary>
    public class EditSetting : BaseRectSeting
    {
        private System.ComponentModel.IContainer components;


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditSetting));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "EditSetting";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// 编辑域构造函数
        /// </summary>
        public EditSetting()
        {
            InitializeComponent();
            // Info has to be assigned before the cast on the next line can set its type.
            this.Info = new DrawTextRect();
            ((DrawTextRect)this.Info).Type = TextType.Edit;
            GroupText = ResourceManager.GetString("Edit Information");

        }

        /// <summary>
        /// 编辑域默认初始化
        /// </summary>
        protected override void InitInfo()
        {
            // When no default edit exists, the panel's current style values are left unchanged.
            if (MakeTemplateForm.DefaultEdit != null)
            {
                LineStyleText = GetLineStyleText(MakeTemplateForm.DefaultEdit.BorderLineStyle);
                RectBackColor = MakeTemplateForm.DefaultEdit.BackColor;
                LineColor = MakeTemplateForm.DefaultEdit.BorderLineColor;
            }
        }
    }
}
