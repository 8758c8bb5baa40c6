using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 常见文字结果维护。
    /// 占位：MDIParent 只调用 ShowDialog，窗体内容由后续工作补全。
    /// </summary>
    public class CommonResultDialog : Form
    {
    }
}
