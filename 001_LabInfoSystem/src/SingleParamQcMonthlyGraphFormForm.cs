using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.AccessControl;

namespace LabInfoSystem
{
    /// <summary>
    /// 单参数质控月图（MDI 子窗体）。
    /// 占位：只有 MDIParent 用到的成员，窗体内容由后续工作补全。
    /// </summary>
    public class SingleParamQcMonthlyGraphFormForm : Form
    {
        public void ShowWindow(FormAccessControl.Operation opt, UserGroup groupId)
        {
            this.Show();
        }
    }
}
