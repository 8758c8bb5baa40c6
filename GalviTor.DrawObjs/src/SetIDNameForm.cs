/*
 * A dialog that lists IDs from the XML file at `IdConFileName` as a three-level tree. The top node
 * is `RootName`; the second level holds one group per child element of the document root, by its
 * `name` attribute; and the leaves hold the checked entries, labelled "text id". `LoadID` rebuilds
 * the tree on load and before every search. `Search` then keeps only the leaves that contain every
 * typed word. Double-clicking a leaf sets `sure` and closes the dialog, and `SelectNodeName` keeps
 * the leaf label up to its last space. Closing the dialog any other way blanks that name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using GalviTor.Common;

namespace GalviTor.DrawObjs
{
    public partial class SetIDNameForm : Form
    {
        public SetIDNameForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Both statics must be set before the form loads. A missing file shows a message and
        /// leaves the tree empty.
        /// </summary>
        public static string IdConFileName;
        public static string RootName;
        string selectNodeName;
        public string SelectNodeName
        {
            get
            {
                return selectNodeName;
            }
            set
            {
                selectNodeName = value;
            }
        }
        string filterName;
        public string FilterName
        {
            get
            {
                return filterName;
            }
            set
            {
                filterName = value;
            }
        }
        /// <summary>
        /// Clears and rebuilds the tree each time, so each search starts from the full list and not
        /// from a previous result.
        /// </summary>
        private void LoadID()
        {
            treeViewIDText.Nodes.Clear();

            string fileName = IdConFileName;
            if (!File.Exists(fileName))
            {
                MessageBox.Show(fileName + ResourceManager.GetString("FileNotFound"));
                return;
            }

            XmlDocument xmldoc = new XmlDocument();
            // With the resolver set to null, no external resources are fetched while loading.
            xmldoc.XmlResolver = null;
            try
            {
                xmldoc.Load(fileName);
            }
            catch (XmlException ex)
            {
                // A parse error is only logged. If no document element is then available, only the
                // root node is shown.
                ExceptionLog.WriteToLogFile(ex);
            }

            XmlElement root = xmldoc.DocumentElement;

            TreeNode node = new TreeNode(RootName);
            treeViewIDText.Nodes.Add(node);
            if (root == null)
            {
                return;
            }

            // `i` advances only for groups that are added, so it stays the index of the group node
            // added in the current pass.
            int i = 0;//父节点计数
            int maxNum = root.ChildNodes.Count;   //父节点最大值
            foreach (XmlElement eleChild in root.ChildNodes)
            {
                string tempName = eleChild.GetAttribute("name");
                // The filter is a case-sensitive substring match on the group name. An empty or
                // null filter keeps every group.
                if (!string.IsNullOrEmpty(filterName) && !tempName.Contains(filterName))
                {
                    continue;
                }

                TreeNode newNode = new TreeNode(tempName);
                treeViewIDText.Nodes[0].Nodes.Add(newNode);

                //增加子节点
                foreach (XmlElement eleChild1 in eleChild.ChildNodes)
                {
                    string Check = eleChild1.GetAttribute("IsChecked");
                    // The comparison ignores case. A missing attribute returns "", so that entry
                    // is left out.
                    if (Check.ToLower().Equals("true"))
                    {
                        // For example, text "Total Amount" and id "A01" give the label "Total
                        // Amount A01". Selecting it later yields "Total Amount", because the name
                        // is cut at the last space.
                        string LabelText = eleChild1.GetAttribute("text") + " " + eleChild1.GetAttribute("id");
                        TreeNode finalNode = new TreeNode(LabelText);
                        treeViewIDText.Nodes[0].Nodes[i].Nodes.Add(finalNode);
                    }
                }
                if (i < maxNum)
                {
                    i++;
                }
            }
            //删除所有无子节点的父节点
            List<TreeNode> NodeRemove = new List<TreeNode>();
            // Groups are collected first and removed afterwards, so the collection is not changed
            // while it is being enumerated.
            foreach (TreeNode parentNode in treeViewIDText.Nodes[0].Nodes)
            {
                if (parentNode.Nodes.Count == 0)
                {
                    NodeRemove.Add(parentNode);
                }
            }
            foreach (TreeNode Remove in NodeRemove)
            {
                Remove.Remove();
            }

            node.Expand();
        }

        private void treeViewIDText_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //获取选中节点的名称
            string _nodeText = e.Node.Text;
            // A label with no space, such as a single-word group or root name, gives an empty
            // name.
            if (_nodeText.Contains(" "))
            {
                try
                {
                    int lastBlankIndex = _nodeText.LastIndexOf(' ');
                    selectNodeName = _nodeText.Substring(0, lastBlankIndex);
                }
                catch (System.Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }
            }
            else
            {
                selectNodeName = "";
            }
            
            // Any childless node counts as selectable, which includes the root when no group
            // remained.
            if (e.Node.Nodes.Count==0)
            {
                selected = true;
            }
            else
            {
                selected = false;
            }
        }

        private void SetIDNameForm_Load(object sender, EventArgs e)
        {
            LoadID();
            textBoxName.Focus();
        }

        private void treeViewIDText_DoubleClick(object sender, EventArgs e)
        {
            // A double-click confirms only when the last selection was a childless node.
            if (!selected)
               return;
           
                // This must be set before `Close`, because the `FormClosed` handler blanks the
                // name when it is false.
                sure = true;
                try
                {
                    this.Close();
                }
                catch (System.Exception ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                }
           
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The reload runs before the empty-text check, so searching with an empty box simply
            // restores the full list.
            LoadID();
            if (textBoxName.Text == null || textBoxName.Text.Length == 0)
                return;
            string[] sCondition = SearchCondition(textBoxName.Text);

            if (sCondition == null || sCondition.Length == 0)
                return;

            Search();

        }
        private void Search()
        {
            if (textBoxName.Text == null || textBoxName.Text.Length == 0)
                return;
            string[] sCondition = SearchCondition(textBoxName.Text);
      
            if (sCondition == null || sCondition.Length == 0)
                return;
            bool bFound = false;
            TreeNode firstMatchNode = null;
            List<TreeNode> delList2 = new List<TreeNode>();
            if (treeViewIDText.Nodes.Count == 0)
                return;
            // Only the leaves under each group are tested; group names themselves are never
            // matched.
            TreeNode root = treeViewIDText.Nodes[0];
            //第一层：取出节点
            foreach (TreeNode fatherNode in root.Nodes)
            {
                foreach (TreeNode textNode in fatherNode.Nodes)
                {
                    if (Match(textNode.Text, sCondition))
                    {
                        if (textNode.Parent!=null)
                        {
                            textNode.Parent.Expand();
                        }
                        textNode.BackColor = Color.Yellow;
                        if (!bFound)
                        {
                            firstMatchNode = textNode;
                            bFound = true;
                        }
                    }
                    else
                    {
                        // Non-matching leaves are collected here and removed after the loop ends.
                        delList2.Add(textNode);
                    }
                }
            }
            // When nothing matches, a message is shown and the full reloaded tree stays as it is.
            if (firstMatchNode == null)
            {
                MessageBox.Show(ResourceManager.GetString("Contain") + " " + textBoxName.Text + " " + ResourceManager.GetString("NotExist"));
                return;
            }

            //找过了,把非目标节点从界面上移除,以方便用户查看.先把节点放在delList2,
            //主要是直接改变会引起下面的线索失效
            RemoveRedundantLeafNode(delList2);
            // Removes the groups that lost all their leaves in the previous step.
            RemoveRedundantSubNode(root);
            treeViewIDText.Nodes[0].ExpandAll();
            // Scrolls to the first match in tree order.
            firstMatchNode.EnsureVisible();
        }
        private static void RemoveRedundantLeafNode(List<TreeNode> deleteList)
        {
            foreach (TreeNode node in deleteList)
            {
                node.Remove();
            }
        }
        private static void RemoveRedundantSubNode(TreeNode root)
        {
            List<TreeNode> NodeRemove = new List<TreeNode>();
            foreach (TreeNode node in root.Nodes)
            {
                if (node.GetNodeCount(true) == 0)
                {
                    NodeRemove.Add(node);
                }
            }
            foreach (TreeNode node in NodeRemove)
            {
                node.Remove();
            }
        }
        /// <summary>
        /// Splits on single spaces and drops the empty pieces, so "  ab  cd" gives ["ab","cd"]. The
        /// result is null when no word remains.
        /// </summary>
        private string[] SearchCondition(string str)
        {
            if (str == null || str.Length == 0)
                return null;
            //以空格隔开获取搜索条件
            string[] input = str.Split(' ');
            List<string> conditions = new List<string>();
            foreach (string s in input)
            {
                s.Trim(' ');
                if (!string.IsNullOrEmpty(s))
                {
                    conditions.Add(s);
                }
            }
            if (conditions.Count == 0)
                return null;

            return conditions.ToArray();
        }

        /// <summary>
        /// Every word must occur, ignoring case. For example, "Total Amount A01" matches
        /// ["tot","a01"] but not ["tot","b02"].
        /// </summary>
        private bool Match(string text, string[] conditions)
        {
            bool result = true;
            string _text = text.ToLower();
            foreach (string s in conditions)
            {
                if (!_text.Contains(s.ToLower()))
                {
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Set by `AfterSelect` when the selected node has no children; it controls whether a
        /// double-click confirms.
        /// </summary>
        bool selected = false;
        bool sure = false;
        private void SetIDNameForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A close without a confirming double-click returns an empty `SelectNodeName`.
            if (!sure)
            {
                selectNodeName = "";
            }
        }
        
        private void textBoxName_KeyPress(object sender, KeyPressEventArgs e)
        {
          //判断当前按下的键是否是回车。e.KeyChar的值是十进制的，13 代表回车键。
                if (e.KeyChar == Convert.ToChar(13))
                {
                    // Pressing Enter in the text box runs the same reload and search as the
                    // button.
                    btnSearch_Click(sender, e);
                }
         
        }
    }
}
