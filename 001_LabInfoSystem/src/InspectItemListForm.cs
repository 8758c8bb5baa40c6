using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 检验项目列表（tblInspectItems，打开 NewInspectItemDialog）。
    /// 占位：MDIParent 只调用 ShowDialog，窗体内容由后续工作补全。
    /// </summary>
    public class InspectItemListForm : Form
    {
    }
}
