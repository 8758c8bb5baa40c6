using System.Windows.Forms;

namespace LabInfoSystem
{
    /// <summary>
    /// 批处理/导出时的等待窗口：同 BusyWaitingDlg2，但取消按钮可见（取消返回 Cancel），
    /// 调用者还可停用等待动画
    /// </summary>
    public class BusyWaitingDlg : BusyWaitingDlg2
    {
        public BusyWaitingDlg()
        {
            this.btnCancel.Visible = true;
        }

        /// <summary>
        /// Looks up "pictureBox1" by key among the dialog's direct child controls. The indexer
        /// gives null when there is no such child.
        /// </summary>
        public PictureBox pictureBox1
        {
            get { return (PictureBox)this.Controls["pictureBox1"]; }
        }
    }
}
