/*
 * Lets the property grid pick a name through a modal SetIDNameForm. EditValue asks the host for
 * its editor service and opens the form with the filter from the overridable Filter property. It
 * keeps the old value unless a non-empty name was chosen. LabelNameEditor swaps in its shared
 * static LabelNameFilter, which callers assign before editing.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace GalviTor.DrawObjs
{
    /// <summary>
    /// 名称编辑器：打开 SetIDNameForm，从打印ID列表中选取名称
    /// </summary>
    public class NameEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// A closed or cancelled form leaves SelectNodeName empty, and the value stays as it was.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService edit = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // Without an editor service no form opens and value comes back unchanged.
            if (edit != null)
            {
                SetIDNameForm form = new SetIDNameForm();
                // Filter is read on each edit, so a changed LabelNameFilter takes effect the next
                // time.
                form.FilterName = Filter;
                edit.ShowDialog(form);
                if (!string.IsNullOrEmpty(form.SelectNodeName))
                {
                    value = form.SelectNodeName;
                }
                form.Dispose();
            }
            return value;
        }

        /// <summary>
        /// 只显示名称包含此文字的ID分组，空则全部显示
        /// </summary>
        protected virtual string Filter
        {
            get { return null; }
        }
    }

    /// <summary>
    /// 标签名称编辑器：只列出标签分组的ID
    /// </summary>
    public class LabelNameEditor : NameEditor
    {
        public static string LabelNameFilter;

        protected override string Filter
        {
            get { return LabelNameFilter; }
        }
    }
}
