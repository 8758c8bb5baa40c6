/*
 * Shows the code table file as a three-level checkbox tree: a root node labelled RootName, one
 * node per section and one per entry, with check states restored from IsChecked attributes.
 * Callers set IdConFileName and RootName before showing the form. On close, the checked sections
 * and entries are gathered into selectSection and SelectedIdList and written back to the file as
 * IsChecked values. The OK button first saves the checks the same way, then adds an entry through
 * PrintIDManager.AddNewId and rebuilds the tree. Entry labels end in the numeric code, which
 * GetIdFromStr reads back to map a tree node to its PrintID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using GalviTor.Common;

namespace GalviTor.IDManager
{
    public partial class IdSetViewForm : Form
    {
        /// <summary>
        /// Section names checked at the last close; rebuilt each time and read by
        /// SectionIsSelected.
        /// </summary>
        private List<string> selectSection = new List<string>();
        private bool rootIsSelect;//是否所有ID都被选中

        public IdSetViewForm()
        {
            InitializeComponent();
        }

        private string rootName;

        public string RootName
        {
            get { return rootName; }
            set { rootName = value; }
        }

        private string idConFileName;// id配置文件名

        public string IdConFileName
        {
            get { return idConFileName; }
            set { idConFileName = value; }
        }

        /// <summary>
        /// Cleared and refilled on every close, so after the dialog shuts it holds the checked
        /// entries found in the file's table.
        /// </summary>
        private List<PrintID> selectedIdList = new List<PrintID>();

        public List<PrintID> SelectedIdList
        {
            get { return selectedIdList; }
            set { selectedIdList = value; }
        }

        //设置某节点及其子节点的选中状态
        private void SetCheck(TreeNode node, bool check)
        {
            // Setting Checked here raises AfterCheck with an Unknown action, which the handler
            // ignores, so the recursion runs once per subtree.
            foreach (TreeNode aNode in node.Nodes)
            {
                aNode.Checked = check;
                if (aNode.Nodes.Count != 0)
                {
                    SetCheck(aNode, check);
                }
            }
        }

        //设置某节点的选中状态
        private void treeViewId_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only user clicks and keys cascade to the children; the states set while loading or
            // cascading report Unknown and are skipped.
            if (e.Action != TreeViewAction.Unknown)
            {
                SetCheck(e.Node, e.Node.Checked);
            }
        }

        private void IdViewForm_Load(object sender, EventArgs e)
        {
            // Clearing first lets btnOk_Click call this again without duplicating nodes or section
            // names.
            treeViewId.Nodes.Clear();
            comboBoxSection.Items.Clear();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(idConFileName);
            XmlElement docEle = xmlDoc.DocumentElement;

            //根使用TreeNode 用于控制全选或全不选
            TreeNode rootNode = new TreeNode(rootName);

            // Any value other than "false", ignoring case, counts as checked: "False" unchecks,
            // while a missing attribute gives "" and is checked.
            string isRootSelected = docEle.GetAttribute("IsChecked").ToLower();
            if (isRootSelected == "false")
            {
                rootNode.Checked = false;
            }
            else
            {
                rootNode.Checked = true;
            }

            treeViewId.Nodes.Add(rootNode);

            // n is the index of the current section node under the root, matching the order in
            // which sections are added.
            int n = 0;
            int m = docEle.ChildNodes.Count;

            // Each child of the root, and each child of a section, is cast to XmlElement, so a
            // comment or other non-element child throws here.
            foreach (XmlElement xe in docEle.ChildNodes)
            {
                string name = xe.GetAttribute("name");

                //第二层，按中文，硬编码，画质，电话等组织
                TreeNode node = new TreeNode(name);

                string isSelected = xe.GetAttribute("IsChecked").ToLower();
                if (isSelected == "false")
                {
                    node.Checked = false;
                }
                else
                {
                    node.Checked = true;
                }

                treeViewId.Nodes[0].Nodes.Add(node);

                //ID编码子树
                foreach (XmlElement ySub in xe.ChildNodes)
                {
                    // The label is the text followed by a space and the code, for example "Hello
                    // 1001"; GetIdFromStr relies on the code being the last piece.
                    string text = ySub.GetAttribute("text") + " " + ySub.GetAttribute("id");
                    TreeNode subNode = new TreeNode(text);

                    string isSelect = ySub.GetAttribute("IsChecked").ToLower();
                    if (isSelect == "false")
                    {
                        subNode.Checked = false;
                    }
                    else
                    {
                        subNode.Checked = true;
                    }

                    treeViewId.Nodes[0].Nodes[n].Nodes.Add(subNode);
                }

                if (n < m)
                {
                    n++;
                }

                // The combo lists the section names in file order; its drop-down-list style limits
                // OK to these names.
                comboBoxSection.Items.Add(xe.GetAttribute("name"));
            }
        }

        //判断字符串是否为正整数
        private static bool IsInteger(string str)
        {
            // Accepts only characters Char.IsNumber recognises, with no sign, so "-3" and "" are
            // rejected.
            bool bReturn = true;
            if (str == null || str.Length == 0)
            {
                bReturn = false;
            }
            else
            {
                for (int i = 0; i < str.Length; i++)
                {
                    if (!Char.IsNumber(str, i))
                        return false;
                }
            }
            return bReturn;
        }

        //从字符串中取得相应的ID值
        public int GetIdFromStr(string str)
        {
            int retId = -1;
            if (string.IsNullOrEmpty(str))
            {
                return retId;
            }

            // "Hello 1001" splits into "Hello" and "1001" and yields 1001; "Hello" alone, or a
            // label ending in a space (last piece ""), yields -1.
            string[] strArr = str.Split(' ');
            if (1 > strArr.Length)
            {
                return -1;
            }
            string idStr = strArr[strArr.Length - 1];
            if (IsInteger(idStr))
            {
                retId = Convert.ToInt32(idStr);
            }

            return retId;
        }

        private void IdViewForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            selectSection.Clear();
            selectedIdList.Clear();
            // A fresh manager maps the codes read from labels back to full PrintID records, text
            // included.
            PrintIDManager ini = new PrintIDManager();

            bool bRet = ini.LoadPrintId(idConFileName);
            if (!bRet)
            {
                return;
            }
            List<PrintID> idList = new List<PrintID>();
            idList = ini.GetIdList();
            // Keyed by the int code; a code that appears twice in the file makes Add throw
            // ArgumentException.
            Hashtable idsHt = new Hashtable();
            foreach(PrintID id in idList)
            {
                idsHt.Add(id.id, id);
            }
            if (treeViewId.Nodes[0].Checked)
            {
                rootIsSelect = true;
            }
            else
            {
                rootIsSelect = false;
            }
            //遍历ID列表，保存被选中的ID与段名
            foreach (TreeNode nodeRoot in treeViewId.Nodes)
            {
                foreach (TreeNode node in nodeRoot.Nodes)
                {
                    if (node.Checked)
                    {
                        selectSection.Add(node.Text);
                    }

                    foreach (TreeNode subNode in node.Nodes)
                    {
                        if (subNode.Checked)
                        {
                            // A label with no numeric tail gives -1, which is shown in a message
                            // box.
                            int id = GetIdFromStr(subNode.Text);

                            // A code not in the table yields null, which is left out of the list.
                            PrintID printId = idsHt[id] as PrintID;

                            if (id == -1)
                            {
                                MessageBox.Show(subNode.Text);
                            }

                            if (printId != null)
                            {
                                selectedIdList.Add(printId);
                            }
                        }
                    }
                }
            }
            
            //将选中结果写回配置文件
            XmlDocument xmlDoc = new XmlDocument();
            // The file is parsed again and only the IsChecked attributes are rewritten: the root
            // and entries get "True" or "False", unchecked sections "false", which Load reads the
            // same way since it lowercases.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(idConFileName);
            XmlElement docEle = xmlDoc.DocumentElement;

            if(rootIsSelect)
            {
                docEle.SetAttribute("IsChecked", "True");
            }
            else
            {
                docEle.SetAttribute("IsChecked", "False");
            }

            foreach (XmlElement xe in docEle.ChildNodes)
            {
                string section = xe.GetAttribute("name");
                // Sections are matched by name, so two sections with the same name share one
                // state.
                if (SectionIsSelected(section))
                {
                    xe.SetAttribute("IsChecked", "True");
                }
                else
                {
                    xe.SetAttribute("IsChecked", "false");
                }

                foreach (XmlElement ele in xe.ChildNodes)
                {
                    int id = Convert.ToInt32(ele.GetAttribute("id"));
                    // An entry is written as checked only if its code reached selectedIdList, so a
                    // checked node whose code was not in the table is saved as False.
                    if (IdIsSelected(id))
                    {
                        ele.SetAttribute("IsChecked", "True");
                    }
                    else
                    {
                        ele.SetAttribute("IsChecked", "False");
                    }
                }
            }
            xmlDoc.Save(idConFileName);
        }

        //判断段名是否被选中
        private bool SectionIsSelected(string section)
        {
            // Linear, exact, case-sensitive scan of the names gathered at close.
            bool isSelected = false;
            foreach (string str in selectSection)
            {
                if (str.Equals(section))
                {
                    isSelected = true;
                    break;
                }
            }
            return isSelected;
        }

        //判断ID是否被选中
        private bool IdIsSelected(int id)
        {
            // Linear scan by numeric code over the entries gathered at close.
            bool isSelected = false;
            foreach(PrintID printId in selectedIdList)
            {
                if(printId.id == id)
                {
                    isSelected = true;
                    break;
                }
            }
            return isSelected;
        }

        /// <summary>
        /// Saves the checks made so far, adds a new entry through a freshly loaded manager so that
        /// the uniqueness checks see the current file, then reloads the tree on success.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The close handler ignores its arguments, so nulls are fine; saving first keeps the
            // current checks through the reload below.
            IdViewForm_FormClosed(null, null);
            PrintIDManager ini = new PrintIDManager();

            bool bRet = ini.LoadPrintId(idConFileName);
            if (!bRet)
            {
                return;
            }
            // The combo's Text is empty until a section is chosen; the check runs after loading,
            // so a load failure returns silently.
            if (string.IsNullOrEmpty(comboBoxSection.Text)
                || string.IsNullOrEmpty(textBoxStrId.Text)
                || string.IsNullOrEmpty(textBoxText.Text))
            {
                MessageBox.Show(ResourceManager.GetString("IDInsertError"));
                return;
            }

            bool bOK = ini.AddNewId(comboBoxSection.Text, textBoxStrId.Text, textBoxText.Text);
            if (bOK)
            {
                MessageBox.Show(ResourceManager.GetString("IDInsertSucess"));
                // The rebuilt tree reads the file again; the new entry has no IsChecked attribute
                // and so appears checked.
                IdViewForm_Load(null, null);
            }
        }
    }
}
