using System.Windows.Forms;

namespace LabInfoSystem.UI.UserConfig
{
    /// <summary>
    /// 修改当前用户密码（UPDATE tblUsers SET Password）。
    /// 占位：MDIParent 只调用 ShowDialog，窗体内容由后续工作补全。
    /// </summary>
    public class ChangePassWord : Form
    {
    }
}
