/*
 * Loads an XML code table and answers lookups between an entry's numeric id, its strId and its
 * text, and appends new entries. The document root holds section elements, each with a name
 * attribute, whose child ID elements carry id, strId and text attributes. LoadPrintId must succeed
 * first: it fills xmlDoc, root and nav, which every instance method then shares, and the instance
 * lookups return null, -1 or false while nav is null. The static overloads instead parse the named
 * file afresh on every call. Lookups by strId or text pass the value through XPathLiteral, while
 * lookups by id embed the number directly; each returns the first match in document order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using GalviTor.Common;
using System.Xml.XPath;

namespace GalviTor.IDManager
{
    public class PrintID
    {
        /// <summary>
        /// Numeric code, parsed from the id attribute.
        /// </summary>
        public int id; //ID编码
        public string strId;//字符串ID
        /// <summary>
        /// Filled only by GetIdListFromXmlDocument; the recursive walk behind IdList leaves it
        /// null.
        /// </summary>
        public string text;//文本
    }

    public class PrintIDManager
    {
        /// <summary>
        /// The three document fields are set together by a successful LoadPrintId and reset
        /// together when parsing fails.
        /// </summary>
        private XmlDocument xmlDoc;
        private XmlNode root;
        private XPathNavigator nav;
        /// <summary>
        /// Path last passed to LoadPrintId, kept even when that load fails; AddNewId saves the
        /// whole document back to it.
        /// </summary>
        private string docName;

        public PrintIDManager()
        {
            xmlDoc = null;
            root = null;
            nav = null;

        }

        /// <summary>
        /// Builds a new list on every read by walking root recursively through AddInList; when
        /// nothing is loaded root is null and the list is empty.
        /// </summary>
        public List<PrintID> IdList
        {
            get
            {
                List<PrintID> idList = new List<PrintID>();
                GetIdList(idList);
                return idList;
            }
        }

        //根据指定的文件名，加载到内容上下文
        public bool LoadPrintId(string docName)
        {
            bool rtn = false;

            // The name is stored before it is checked, so a rejected or failed call still replaces
            // the save target used by AddNewId.
            this.docName = docName;
            if (docName == null || docName.Length == 0)
                return false;

            FileInfo fi = new FileInfo(docName);
            if (fi.Exists)
            {
                xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched during Load.
                xmlDoc.XmlResolver = null;

                try
                {
                    xmlDoc.Load(docName);
                    root = xmlDoc.DocumentElement;
                    nav = xmlDoc.CreateNavigator();
                    rtn = true;
                }
                catch (XmlException ex)
                {
                    // Only parse errors land here; the fields are cleared so the instance lookups
                    // fall back to their empty results.
                    xmlDoc = null;
                    root = null;
                    nav = null;
                    ExceptionLog.WriteToLogFile(ex);
                    rtn = false;
                }
            }
            else
            {
                // A missing file leaves any previously loaded document, root and navigator in
                // place.
                MessageBox.Show(docName + " is not found!");
                rtn = false;
            }

            return rtn;
        }

        /// <summary>
        /// The text as an XPath string literal: concat() keeps each apostrophe it holds, as in
        /// concat('it', "'", 's', ''). Null stands for the empty text, as "'" + null + "'" did.
        /// </summary>
        private static string XPathLiteral(string text)
        {
            // XPath concat needs at least two arguments, so the trailing '' keeps the expression
            // valid when the text has no apostrophe; "a'b" becomes concat('a', "'", 'b', '').
            return "concat('" + (text ?? string.Empty).Replace("'", "', \"'\", '") + "', '')";
        }

        /// <summary>
        /// 查看ID编码是否存在
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool IsIdExist(int id, string docName)
        {
            // Static check that parses the file on every call, shows a message box on a parse
            // error and reports false.
            if (docName == null || docName.Length == 0)
            {
                return false;
            }
            // Starts true and drops to false only when the query matches nothing.
            bool isExist = true;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(docName);
            }
            catch (XmlException ex)
            {
                MessageBox.Show(docName + " 文件有错误！");
                ExceptionLog.WriteToLogFile(ex);
                return false;
            }
            XPathNavigator xpNav = xmlDoc.CreateNavigator();
            // The attribute is compared as a string, so id 7 matches id="7" but not id="07".
            string strId = "'" + id.ToString() + "'";
            XPathNodeIterator iter = xpNav.Select("//ID[@id=" + strId + "]");
            if (0 >= iter.Count)
            {
                isExist = false;
            }
            return isExist;
        }

        /// <summary>
        /// 查看ID编码是否存在(id)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool IdIsExist(int id)
        {
            // Searches the loaded document; AddNewId uses it to see whether the next code is
            // already taken anywhere in the file.
            bool isExist = false;
            string strId = "'" + id.ToString() + "'";
            if (nav == null)
            {
                return false;
            }
            XPathNodeIterator iter = nav.Select("//ID[@id=" + strId + "]");
            if (0 < iter.Count)
            {
                isExist = true;
            }
            return isExist;
        }

        /// <summary>
        /// 查看ID编码是否存在(strId)
        /// </summary>
        /// <param name="strId"></param>
        /// <returns></returns>
        public bool StrIdIsExist(string strId)
        {
            // Empty or null strId counts as absent; a match under any section counts.
            if (strId == null || strId.Length == 0)
            {
                return false;
            }
            bool isExist = false;
            string strID = XPathLiteral(strId);
            if (nav == null)
            {
                return false;
            }
            XPathNodeIterator iter = nav.Select("//ID[@strId=" + strID + "]");
            if (0 < iter.Count)
            {
                isExist = true;
            }
            return isExist;
        }

        /// <summary>
        /// 查看中英文文本是否存在
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private bool TextIsExist(string text)
        {
            // Exact, case-sensitive comparison against every text attribute, used by AddNewId to
            // refuse a duplicate text.
            if (text == null || text.Length == 0)
            {
                return false;
            }
            bool isExist = false;
            string strId = XPathLiteral(text);
            if (nav == null)
            {
                return false;
            }
            XPathNodeIterator iter = nav.Select("//ID[@text=" + strId + "]");
            if (0 < iter.Count)
            {
                isExist = true;
            }
            return isExist;
        }

        //将符合要求的ID插入编码表中
        public bool AddNewId(string section, string strId, string strText)
        {
            bool rtn = true;
            // The order matters: blank inputs, a duplicate strId and a duplicate text are all
            // rejected before the section is searched, and nothing is written in those cases.
            if (string.IsNullOrEmpty(section) || string.IsNullOrEmpty(strId) || string.IsNullOrEmpty(strText))
            {
                return false;
            }

            if (StrIdIsExist(strId))
            {
                MessageBox.Show(strId + " already exist!");
                return false;
            }

            if (TextIsExist(strText))
            {
                MessageBox.Show(strText + " already exist!");

                return false;
            }

            XmlElement xelement = null; 
            XmlElement xeIDClass = null;

            // Finds the section by its name attribute among root's direct children; the first
            // match wins.
            foreach(XmlElement ele in root.ChildNodes)
            {
                if (ele.GetAttribute("name").Equals(section))
                {
                    xelement = ele;
                     break;
                }
            }

            if (xelement == null)
            {
                rtn = false;
            }
            else
            {
                 // The section's last child must be an ID element; an empty section, or one ending
                 // in a comment, gives null and the add is refused.
                 object objc = xelement.LastChild;
                   xeIDClass = objc as XmlElement;
            }
          
            // 段不存在或段内没有ID时不写入
            if (xeIDClass == null)
            {
                return false;
            }
            XmlElement newNode = xmlDoc.CreateElement("ID");

            // The new code is the last entry's id plus one: last id 1049 gives 1050, and if 1050
            // is already used anywhere, for example as the first code of the next section, the
            // section is treated as full.
            int newID = Convert.ToInt32(xeIDClass.GetAttribute("id")) + 1;
            if (IdIsExist(newID))
            {
                MessageBox.Show("该段已经写满，请选择别的段！");
                return false;
            }

            newNode.SetAttribute("id", newID.ToString());
            newNode.SetAttribute("strId", strId);
            newNode.SetAttribute("text", strText);
            // Inserting after the last entry keeps the section's codes ascending if they already
            // were; the file is saved straight away.
            xelement.InsertAfter(newNode, xeIDClass);
            xmlDoc.Save(docName);

            return rtn;
        }

        //获取当前配置文件中的打印ID数目
        public int GetPrintIdCount()
        {
            // Counts every element below root that has an id attribute, as gathered by IdList.
            if (IdList == null)
            {
                return -1;
            }
            return IdList.Count;
        }

        //根据id获取其后对应的Text信息
        public static string GetTextById(int id, string lanDocName)
        {
            // Static lookup that parses the file per call; returns null for an empty name, a parse
            // error or no match.
            if (lanDocName == null || lanDocName.Length == 0)
            {
                return null;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(lanDocName);
            }
            catch (XmlException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                return null;
            }
            XPathNavigator xpNav = xmlDoc.CreateNavigator();
            string strId = "'" + id.ToString() + "'";
            XPathNodeIterator iter = xpNav.Select("//ID[@id=" + strId + "]");
            string retStr = null;
            if (0 < iter.Count)
            {
                iter.MoveNext();
                retStr = iter.Current.GetAttribute("text", iter.Current.NamespaceURI);
            }
            return retStr;
        }

        //根据文本信息获取其对应的ID值
        public static int GetIdByText(string text, string lanDocName)
        {
            // Unlike the other static loaders, this one catches every exception from Load, so a
            // missing file also returns -1.
            if (lanDocName == null || lanDocName.Length == 0)
            {
                return -1;
            }

            int retId = -1;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            try
            {
                xmlDoc.Load(lanDocName);
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
                return -1;
            }

            XPathNavigator xpNav = xmlDoc.CreateNavigator();
            // A null text is treated as empty and so matches entries whose text attribute is "".
            string strText = XPathLiteral(text);
            XPathNodeIterator iter = xpNav.Select("//ID[@text=" + strText + "]");

            if (0 < iter.Count)
            {
                iter.MoveNext();
                string strId = iter.Current.GetAttribute("id", iter.Current.NamespaceURI);

                retId = Convert.ToInt32(strId);
            }
            return retId;
        }

        //根据id获取其后对应的Text信息(内部使用，不需要传入文件名)
        public string GetTextById(int id)
        {
            // Same lookup as the static overload, but against the document already loaded.
            string strId = "'" + id.ToString() + "'";
            if (nav == null)
            {
                return null;
            }
            XPathNodeIterator iter = nav.Select("//ID[@id=" + strId + "]");
            string retStr = null;
            if (0 < iter.Count)
            {
                iter.MoveNext();
                retStr = iter.Current.GetAttribute("text", iter.Current.NamespaceURI);
            }

            return retStr;
        }

        //根据文本信息获取其对应的ID值(内部使用，不需要传入文件名)
        public int GetIdByText(string text)
        {
            // Returns -1 when nothing is loaded or no entry has this exact text.
            if (nav == null)
            {
                return -1;
            }
            string strText = XPathLiteral(text);

            XPathNodeIterator iter = nav.Select("//ID[@text=" + strText + "]");

            int retId = -1;
            if (0 < iter.Count)
            {
                iter.MoveNext();
                string strId = iter.Current.GetAttribute("id", iter.Current.NamespaceURI);

                retId = Convert.ToInt32(strId);
            }
            return retId;
        }

        //根据id获取其后对应的strId信息(内部使用，不需要传入文件名)
        public string GetStrById(int id)
        {
            // Returns the strId of the first entry with this code, or null when there is none.
            string strId = "'" + id.ToString() + "'";
            string retStr = null;

            if (nav == null)
            {
                return null;
            }

            XPathNodeIterator iter = nav.Select("//ID[@id=" + strId + "]");

            if (0 < iter.Count)
            {
                iter.MoveNext();
                retStr = iter.Current.GetAttribute("strId", iter.Current.NamespaceURI);
            }
            return retStr;
        }

        //与GetStrById一致，根据文本信息获取其对应的strId信息(内部使用，不需要传入文件名)
        public string GetStrIdByText(string text)
        {
            string retStr = null;
            // A null text is treated as empty here as well.
            string strText = XPathLiteral(text);

            if (nav == null)
            {
                return null;
            }

            XPathNodeIterator iter = nav.Select("//ID[@text=" + strText + "]");

            if (0 < iter.Count)
            {
                iter.MoveNext();
                retStr = iter.Current.GetAttribute("strId", iter.Current.NamespaceURI);
            }
            return retStr;
        }

        //根据strId获取其后对应的Text信息(内部使用，不需要传入文件名)
        public string GetTextStrId(string strId)
        {
            // Returns the text of the first entry with this strId, or null.
            string retStr = null;
            string strID = XPathLiteral(strId);

            if (nav == null)
            {
                return null;
            }

            XPathNodeIterator iter = nav.Select("//ID[@strId=" + strID + "]");

            if (0 < iter.Count)
            {
                iter.MoveNext();
                retStr = iter.Current.GetAttribute("text", iter.Current.NamespaceURI);
            }
            return retStr;
        }

        //根据strId获取其后对应的ID信息(内部使用，不需要传入文件名)
        public string GetIdByStr(string strId)
        {
            // The code comes back as the raw attribute string, not parsed to an int.
            if (strId == null || strId.Length == 0)
            {
                return null;
            }
            string retStr = null;
            if (nav == null)
            {
                return null;
            }

            string strID = XPathLiteral(strId);

            XPathNodeIterator iter = nav.Select("//ID[@strId=" + strID + "]");

            if (0 < iter.Count)
            {
                iter.MoveNext();
                retStr = iter.Current.GetAttribute("id", iter.Current.NamespaceURI);
            }
            return retStr;
        }

        //用于getIdList()方法，不建议外部调用
        private void AddInList(XmlNode xn, List<PrintID> idList)
        {
            // Depth-first, pre-order walk: an element is added before its descendants, so entries
            // come out in document order; text is left unset.
            if (xn == null || idList == null)
                return;

            if (xn.HasChildNodes)
            {
                foreach (XmlNode aNode in xn.ChildNodes)
                {
                    // 只有ID元素带id属性，段元素不加入列表
                    XmlElement xe = aNode as XmlElement;
                    if (xe != null && xe.HasAttribute("id"))
                    {
                        PrintID tmpId = new PrintID();
                        tmpId.id = Convert.ToInt32(xe.GetAttribute("id"));
                        tmpId.strId = xe.GetAttribute("strId");
                        idList.Add(tmpId);
                    }
                    AddInList(aNode, idList); 
                }
            }
        }
        /// <summary>
        /// 获取ID列表(外部调用-自行处理记效率偏低)
        /// </summary>
        private void GetIdList(List<PrintID> idList)
        {
            // Fills the caller's list by walking from root.
            AddInList(root, idList);
        }

        /// <summary>
        /// Unlike IdList, this builds the list with XPath and fills text too; it returns null when
        /// no document is loaded.
        /// </summary>
        public List<PrintID> GetIdList() 
        {
            return GetIdListFromXmlDocument();
        }

        /// <summary>
        /// 从制定的文档取所有ID--word使用
        /// </summary>
        private List<PrintID> GetIdListFromXmlDocument()
        {
            List<PrintID> idList = new List<PrintID>();
            if (nav == null)
            {
                return null;
            }

            // Selects ID elements at any depth in document order; each id attribute is converted
            // with Convert.ToInt32.
            XPathNodeIterator iter = nav.Select("//ID");
            while (iter.MoveNext())
            {
                PrintID tmpId = new PrintID();
                string strId = iter.Current.GetAttribute("id", iter.Current.NamespaceURI);
                tmpId.id = Convert.ToInt32(strId);
                tmpId.strId = iter.Current.GetAttribute("strId", iter.Current.NamespaceURI);
                tmpId.text = iter.Current.GetAttribute("text", iter.Current.NamespaceURI);
                idList.Add(tmpId);
            }

            return idList;
        }
    }
}
