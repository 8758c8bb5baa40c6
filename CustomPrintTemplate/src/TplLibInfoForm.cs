/*
 * Lists the names of the subdirectories under RootDir in a drop-down and exposes the chosen name
 * through MachineTypeName. RootDir must be set before the form loads, because the Load handler
 * reads it. OK and Cancel only set the dialog result.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace CustomPrintTemplate
{
    public partial class TplLibInfoForm : Form
    {
        #region 属性
        // 机种名称
        private string machineTypeName;
        public string MachineTypeName
        {
            get { return comboBoxMachineType.Text; }
            set { machineTypeName = value; }
        }
        // TPL库的根目录
        private string rootDir;
        public string RootDir
        {
            get { return rootDir; }
            set { rootDir = value; }
        }
        #endregion
        public TplLibInfoForm()
        {
            InitializeComponent();
        }

        private void TplLibInfoForm_Load(object sender, EventArgs e)
        {
            // A null or missing RootDir makes Directory.Exists return false, so the combo box
            // stays empty.
            if (!Directory.Exists(RootDir))
            {
                return;
            }
            string[] machineTypeDirs = Directory.GetDirectories(RootDir);
            int pos;
            string name;
            foreach (string res in machineTypeDirs)
            {
                // For example, "C:\lib\A100" gives pos at the last '\' and name "A100". With no
                // separator, pos is -1 and the whole string is kept.
                pos = res.LastIndexOfAny(new char[] { '\\', '/' }); // Mono paths use '/'
                name = res.Substring(pos + 1);
                comboBoxMachineType.Items.Add(name);
            }
        }
    }
}
