using System.Data;
using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 医务人员字典维护（tblDoctors）。
    /// 占位：只有 MDIParent 用到的成员（IsReInit、dtCombox 的用法同 PatientDistrictDialog），
    /// 窗体内容由后续工作补全。
    /// </summary>
    public class DeliversDialog : Form
    {
        public bool IsReInit = false;

        public DataTable dtCombox;
    }
}
