using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.AccessControl;

namespace LabInfoSystem.UI.UserConfig
{
    /// <summary>
    /// 用户及权限设置（tblUsers，经 NewUser 新建/编辑）。
    /// 占位：只有 MDIParent 用到的成员，窗体内容由后续工作补全。
    /// </summary>
    public class UserConfig : Form
    {
        public DialogResult ShowWindow(UserGroup groupId)
        {
            return this.ShowDialog();
        }
    }
}
