/*
 * Treats Tab, with any modifier, as an input key for this text box instead of a focus move; other
 * keys keep the default behavior.
 */
using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 只读显示用文本框：Tab 键交给控件处理
    /// </summary>
    public class TabTextBox : TextBox
    {
        protected override bool IsInputKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Tab)
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }
    }
}
