/*
 * Shared plumbing for dialogs built in code: AddButton creates a button with a resource-looked-up
 * caption at a given position and adds it to the form. SetDialogStyle wires the accept and cancel
 * buttons and gives the form a fixed, centred, non-resizable style with the given client size.
 */
using System.Drawing;
using System.Windows.Forms;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 代码中建立的对话框的共同部分：按钮，固定边框的对话框样式
    /// </summary>
    static class DialogLayout
    {
        public static Button AddButton(Form form, string key, int x, int y)
        {
            Button button = new Button();
            button.Text = ResourceManager.GetString(key);
            button.Location = new Point(x, y);
            form.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// ok为null时没有默认按钮；cancel关闭对话框并返回Cancel
        /// </summary>
        public static void SetDialogStyle(Form form, Button ok, Button cancel, int width, int height)
        {
            // A null ok leaves the form without an accept button, so Enter has no default action.
            form.AcceptButton = ok;
            // With this DialogResult, clicking Cancel closes a modal dialog without any handler.
            cancel.DialogResult = DialogResult.Cancel;
            form.CancelButton = cancel;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
