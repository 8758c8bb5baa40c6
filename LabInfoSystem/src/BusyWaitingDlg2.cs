/*
 * Shows a borderless busy dialog with its text taken from resource strings. Callers end it through
 * OK_Close for OK, or through the cancel button for Cancel.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace LabInfoSystem
{
    public partial class BusyWaitingDlg2 : Form
    {
        public BusyWaitingDlg2()
        {
            InitializeComponent();
            // Must run after InitializeComponent, since it replaces the texts that the designer
            // assigned to controls that must already exist.
            this.InitMultiLanguage();

            // Starts as None so that callers can tell the dialog has not been closed through
            // either path yet.
            DialogResult = DialogResult.None;
        }

        /// <summary>
        /// The designer hides this button. Because the field is public, callers can make it visible
        /// to allow cancelling.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            DialogResult = DialogResult.Cancel;
        }
        public void OK_Close()
        {
            this.Close();
            DialogResult = DialogResult.OK;
        }

        #region 多语言支持

        /// <summary>
        /// 根据给定的资源文件初始化菜单项的文本
        /// </summary>
        public void InitMultiLanguage()
        {
            #region Label
            this.lblWaitingNotice.Text = ResourceManager.GetString("BusyWaitingDlg2.lblWaitingNotice.Text");
            #endregion

            #region Button
            this.btnCancel.Text = ResourceManager.GetString("BusyWaitingDlg2.btnCancel.Text");
            #endregion

            #region Others
            this.Text = ResourceManager.GetString("BusyWaitingDlg2.Text");
            #endregion
        }

        #endregion
    }
}
