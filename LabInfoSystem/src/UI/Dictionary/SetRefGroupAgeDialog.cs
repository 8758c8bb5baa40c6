/*
 * Lets the user view and edit the low and high age bounds of each reference group, then save them
 * or reset them to defaults. A FoundationDataManager fills the shared DataTable dt. On load the
 * form builds a two-level column header, adds six grid columns and copies each table row into the
 * grid, replacing stored codes with localized text. Editing of the two age-value columns is
 * limited to digits. Saving writes the parsed grid values back into dt row by row, relying on grid
 * row i matching table row i, and hands dt back to the manager.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel;
using Quavito.DAL;
using System.Threading;
using LabInfoSystem;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.UI.Dictionary;
using ArrayList = System.Collections.ArrayList;


namespace LabInfoSystem.UI.Dictionary
{
    /// <summary>
    /// 设置参考组年龄值界面
    /// </summary>
    public partial class SetRefGroupAgeDialog : Form
    {
        /// <summary>
        /// 数据集
        /// </summary>
        private DataTable dt = new DataTable();
        /// <summary>
        /// Reads and writes the reference group age data: GetData fills dt on load and SaveData
        /// stores dt when the user confirms.
        /// </summary>
        private Quavito.DAL.FoundationDataManager fm = new FoundationDataManager(Quavito.DAL.FoundationDataEnum.RefGroupAge);
        /// <summary>
        /// 构造函数
        /// </summary>
        public SetRefGroupAgeDialog()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it sets Text on the buttons that call
            // creates, replacing their designer placeholder captions.
            InitMultiLanguage();
        }

        /// <summary>
        /// 将数据库中值填到dataTable中
        /// </summary>
        private void ReadDataFromDB()
        {
            // dt is filled before the grid columns exist; the grid is not bound to it, and
            // SetDateGridViewData copies the values across by hand.
            fm.GetData(dt);//从数据库中获取需要的数据

            // Six columns, one per leaf of the header tree built in the Load handler: name, low
            // value, low unit, high value, high unit, gender.
            dgv.Columns.Add("11", "11");
            dgv.Columns.Add("11", "11");
            dgv.Columns.Add("11", "11");
            dgv.Columns.Add("11", "11");
            dgv.Columns.Add("11", "11");
            dgv.Columns.Add("11", "11");

            dgv.Columns[0].Width = 180;
            //设置column只读
            dgv.Columns[0].ReadOnly = true;
            // Only columns 1 and 3, the age values, stay editable, and these are the columns
            // btnSure_Click reads back.
            dgv.Columns[2].ReadOnly = true;
            dgv.Columns[4].ReadOnly = true;
            dgv.Columns[5].ReadOnly = true;
            //设置dataGridView各列不可进行排序
            for(int i=0;i<6;i++)
            {
                // Sorting is disabled so grid rows keep the order of dt rows, which btnSure_Click
                // relies on when it pairs them by index.
                dgv.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// 将数据填入到DataGridView中
        /// </summary>
        void SetDateGridViewData()
        {
            // Removes existing rows so the method can run again, as btnGetDefault_Click does,
            // without duplicating rows.
            while (dgv.Rows.Count > 0)
            {
                dgv.Rows.RemoveAt(0);
            }
            //处理第一列和高年龄单位和低年龄单位列、gender等替换成相应的值
            int i = 0;
            string GroupName;
            GroupName = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.GroupName");

            // Each resource string holds one entry per line, and a stored code is an index into
            // that list, so a group code of 2 shows the third line of GroupName.
            string[] ref_name = GroupName.Split('\n');

            string m_myAgeunit;
            m_myAgeunit = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.AgeUnit");

            string[] myAgeunit = m_myAgeunit.Split('\n');

            string gendet;
            gendet = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.Gender");

            string[] gender = gendet.Split('\n');
            foreach (DataRow dr in dt.Rows)
            {
                i = 0;
                // One grid row is built per table row, in table order.
                object[] row = new object[6];
                foreach (DataColumn column in dt.Columns)
                {
                    try
                    {
                        switch(i)
                        {
                            case 0:
                                // The index i is advanced before the right-hand side runs, so if
                                // parsing or lookup throws, the cell stays null and later values
                                // still land in their own columns.
                                row[i++] = ref_name[int.Parse(dr[column].ToString())];
                                break;
                            case 2:
                            case 4:
                            case 7:
                            case 9:
                                // Columns 2 and 4 hold age unit codes, which are translated
                                // through the AgeUnit list.
                                row[i++] = myAgeunit[int.Parse(dr[column].ToString())];
                                break;
                            case 5:
                                // The gender code selects a line of the Gender resource; for
                                // example, a stored 1 shows its second line.
                                row[i++] = gender[int.Parse(dr[column].ToString())];
                                break;
                            default:
                                // Columns 1 and 3, the age values, are copied unchanged.
                                row[i++] = dr[column];
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        ExceptionLog.WriteToLogFile(e);
                    }
                    // Table columns after the sixth are not shown.
                    if (i == 6)
                        break;
                }
                dgv.Rows.Add(row);
            }
        }

        /// <summary>
        /// 转到窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetRefGroupAgeDialog_Load(object sender, EventArgs e)
        {
            // Header tree: four top nodes (name, low age, high age, gender). The two age nodes
            // each have value and unit children and the others a blank child, giving six leaves
            // for the six grid columns and a header depth of two.
            TreeView headTreeView = new TreeView();
            TreeNode root = new TreeNode();
            root.Text = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.DgvHead.Name");
            headTreeView.Nodes.Add(root);
            root = new TreeNode();
            root.Text = "";
            headTreeView.Nodes[0].Nodes.Add(root);
            root = new TreeNode();
            root.Text =ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.DgvHead.LowAge");
            headTreeView.Nodes.Add(root);
            root = new TreeNode();
            root.Text = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.DgvHead.Value");
            headTreeView.Nodes[1].Nodes.Add(root);
            root = new TreeNode();
            root.Text = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.DgvHead.Unit");
            headTreeView.Nodes[1].Nodes.Add(root);
            root = new TreeNode();
            root.Text = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.DgvHead.HighAge");
            headTreeView.Nodes.Add(root);
            root = new TreeNode();
            root.Text = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.DgvHead.Value");
            headTreeView.Nodes[2].Nodes.Add(root);
            root = new TreeNode();
            root.Text = ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.DgvHead.Unit");
            headTreeView.Nodes[2].Nodes.Add(root);
            root = new TreeNode();
            root.Text =ResourceManager.GetString(
                                 "SetRefGroupAgeDialog.DgvHead.Gender");
            headTreeView.Nodes.Add(root);
            root = new TreeNode();
            root.Text = "";
            headTreeView.Nodes[3].Nodes.Add(root);

            dgv.ColumnTreeView = new TreeView[1] { headTreeView };
            dgv.ColumnDeep = 2;
            //统一设置属性
            dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None;
            dgv.AutoGenerateColumns = true;
            dgv.RowHeadersVisible = false;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToResizeColumns = false;
            dgv.AllowUserToResizeRows = false;

            // Columns are created only here, so they must exist before SetDateGridViewData copies
            // rows in.
            ReadDataFromDB();//将数据库中值填到dataTable中
            SetDateGridViewData();//将数据填入到DataGridView中
        }

        /// <summary>
        /// 对输入的文本进行格式化，只能输入数字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void isNumber(object sender, KeyPressEventArgs e)
        {
            //输入英文
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;

            // The allowed digits are taken from the culture's NativeDigits, using the first
            // character of each entry.
            int NativeDigitsLength = Thread.CurrentThread.CurrentCulture.NumberFormat.NativeDigits.Length;

            char[] digit = new char[NativeDigitsLength];
            int index = 0;
            //获取当前文化环境的数字
            foreach (string str in Thread.CurrentThread.CurrentCulture.NumberFormat.NativeDigits)
            {
                digit[index] = str[0];
                index++;
            }

            //获取小数点的字符
            char decimalString = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            // Accepts only characters between the first and tenth native digit, plus backspace
            // (code 8).
            if (e.KeyChar < digit[0] || e.KeyChar > digit[9])
            {
                if (e.KeyChar != 8)//屏蔽非法输入
                {
                    if (e.KeyChar != decimalString)
                        e.Handled = true;
                }
            }
            // btnSure_Click stores whole numbers parsed with int.Parse, so the separator is rejected.
            if (e.KeyChar == decimalString)
                e.Handled = true;
            // The separator is already rejected above; these checks also reject it in the
            // remaining cases.
            if (e.KeyChar == decimalString && ((TextBox)sender).Text.IndexOf(decimalString) != -1)//小数点在text中只能存在一个
                e.Handled = true;

            if (e.KeyChar == decimalString && ((TextBox)sender).Text == "")//小数点不能处于开头
            { e.Handled = true; }

            // When the text is exactly "0", every key other than the separator is rejected, so a
            // leading zero cannot be followed by more digits.
            if (e.KeyChar != decimalString && ((TextBox)sender).Text == "0")//"0"不能处于开头
            {
                e.Handled = true;
            }
            // Runs last so that backspace is always allowed, overriding the checks above; this
            // lets the user delete a lone "0", for example.
            if (e.KeyChar == 8)//能过删除按键删除已经录入的数据
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// 实例化dgv对cel进行操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The numeric filter is attached when editing column 1 or 3, the low and high age values. The
            // handler is added on each edit start, and Windows Forms reuses the editing TextBox.
            if (dgv.CurrentCell.ColumnIndex == 1 || dgv.CurrentCell.ColumnIndex == 3)
            {
                e.Control.KeyPress += new KeyPressEventHandler(isNumber);
            }
        }

        /// <summary>
        /// 判断输入的年龄上下界是否为空
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgv_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Only warns: the empty cell is kept, and this check runs for any column whose edit
            // ends.
            if (dgv[e.ColumnIndex, e.RowIndex].Value == null)
            {
                string InputNumberMsg =ResourceManager.GetString(
                                        "SetRefGroupAgeDialog.InputNumberMsg");
                MessageBox.Show(InputNumberMsg);
            }
        }

        /// <summary>
        /// 将用户输出的年龄信息更新到数据库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSure_Click(object sender, EventArgs e)
        {
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // Pairs grid row i with table row i and parses the cell text as a whole number, so
                // "18" becomes 18.
                dr["LowAge"] = int.Parse(dgv.Rows[i].Cells[1].Value.ToString());
                dr["HighAge"] = int.Parse(dgv.Rows[i].Cells[3].Value.ToString());
                i++;
            }

            // Changes reach the database only here; earlier edits live only in the grid.
            fm.SaveData(dt);

            // Setting DialogResult closes the form when it is shown modally.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 关闭窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {           
            // Closes the modal dialog without saving, so dt and the database keep their values.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 还原为系统默认值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGetDefault_Click(object sender, EventArgs e)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // Defaults are copied into dt only; nothing is saved until the OK button is
                // pressed.
                dr["LowAge"] = dr["DefaultLowAge"];
                dr["HighAge"] = dr["DefaultHighAge"];
            }        

            // Rebuilding the grid from dt discards any unsaved edits made in the grid.
            SetDateGridViewData();
        }
        /// <summary>
        /// 给控件赋多语言的值
        /// </summary>
        public void InitMultiLanguage()
        {
            this.Text           = ResourceManager.GetString("SetRefGroupAgeDialog.Text");
            btnCancel.Text      = ResourceManager.GetString("SetRefGroupAgeDialog.btnCancel.Text");
            btnSure.Text        = ResourceManager.GetString("SetRefGroupAgeDialog.btnSure.Text");
            btnGetDefault.Text  = ResourceManager.GetString("SetRefGroupAgeDialog.btnGetDefault.Text");
        }
    }
}
