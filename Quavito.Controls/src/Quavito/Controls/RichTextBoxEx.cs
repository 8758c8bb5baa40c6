using System.Windows.Forms;

namespace Quavito.Controls
{
    /// <summary>
    /// 扩展的RichTextBox（信息输出框）
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
    }
}
