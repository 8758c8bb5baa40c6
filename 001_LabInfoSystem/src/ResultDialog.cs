using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.AccessControl;

namespace LabInfoSystem
{
    /// <summary>
    /// 结果提示设置（App.config.disResultCfg）。
    /// 占位：只有 MDIParent 用到的成员，窗体内容由后续工作补全。
    /// </summary>
    public class ResultDialog : Form
    {
        public DialogResult ShowWindow(UserGroup groupId)
        {
            return this.ShowDialog();
        }
    }
}
