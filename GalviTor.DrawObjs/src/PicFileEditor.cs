/*
 * A property-grid editor that edits a string through a modal file-open dialog. It returns the
 * chosen path, or the incoming value when no dialog is shown or the user cancels.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using GalviTor.Common;
namespace GalviTor.DrawObjs
{
    /// <summary>
    /// 重写fileName符合确定要求
    /// </summary>
    public class PicFileEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edit = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // Without the editor service no dialog opens and the value comes back unchanged.
            if (edit != null)
            {
                OpenFileDialog ofd = new OpenFileDialog();
                // Any result other than OK keeps the old value.
                if (DialogResult.OK == ofd.ShowDialog())
                    value = ofd.FileName;
            }
            return value;
        }
    }

}
