/*
 * Makes Enter move focus like Tab when attached as a control's KeyDown handler.
 */
using System;
using System.Windows.Forms;

namespace JalleTec
{
    /// <summary>
    /// 回车键处理
    /// </summary>
    public static class KeyEnterProcess
    {
        /// <summary>
        /// 回车键把焦点移到下一个控件（同Tab键），挂在控件的KeyDown事件上
        /// </summary>
        public static void KeyEnterSendTab(object sender, KeyEventArgs e)
        {
            Control control = sender as Control;
            if (e.KeyCode != Keys.Enter || control == null)
            {
                return;
            }
            // Searches within the form, or the parent when the control is not on a form. The
            // search moves forward over tab-stop controls only, including nested ones, and wraps
            // around.
            Control container = control.FindForm();
            if (container == null)
            {
                container = control.Parent;
            }
            if (container != null)
            {
                container.SelectNextControl(control, true, true, true, true);
            }
            // Marks Enter as handled and suppresses its key press, so neither the control nor the
            // form acts on it as well.
            e.Handled = true;
            e.SuppressKeyPress = true;
        }
    }
}
