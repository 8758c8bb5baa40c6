/*
 * Looks up IDVSM elements anywhere in a loaded XML file and translates between their Comment and
 * strID attributes. Init must succeed first, since it sets the navigator every lookup uses; before
 * that the lookups give empty strings or false. Each query value becomes a quoted XPath literal
 * through ToXPathLiteral. Only the first match in document order counts, and any query error is
 * logged and reported as an empty result.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using GalviTor.Common;

namespace GalviTor.TemplateManager
{
    ///<summary>
    ///This class shall read ID attributes from the Assistant system
    ///</summary>
    public class AssistantIdManager
    {
        private String file;
        private XmlDocument xmlDoc;
        private XmlNode root;
        System.Xml.XPath.XPathNavigator nav; 

        /// <summary>
        /// When the file cannot be loaded or parsed, the error is logged, a message box is shown
        /// and false is returned.
        /// </summary>
        public bool Init(String file)
        {
            this.file = file;
            xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(file);
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp);
                System.Windows.Forms.MessageBox.Show(ResourceManager.GetString("FileError"));
                return false;
            }
            nav = xmlDoc.CreateNavigator();
            root = xmlDoc.DocumentElement;
            return true;
           
        }

        /// <summary>
        /// Picks a quote character the value does not contain, and treats null as empty. With both
        /// kinds of quote it splits at each apostrophe, so a'b"c becomes concat('a', "'", 'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
            {
                value = "";
            }
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }
            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        public string GetStrIDByComment(String comment)
        {
            if (string.IsNullOrEmpty(comment))
            {
                return "";
            }

            string strID = "";

            try
            {
                String tmpComment = ToXPathLiteral(comment);

                if (nav == null)
                {
                    return "";
                }
                // The unprefixed name test matches only IDVSM elements in no namespace, so the
                // NamespaceURI passed below is empty.
                System.Xml.XPath.XPathNodeIterator courses = nav.Select("//IDVSM [@Comment=" + tmpComment + "]");
                if (0 < courses.Count)
                {
                    courses.MoveNext();
                    strID = courses.Current.GetAttribute("strID", courses.Current.NamespaceURI);
                }
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp);
                return "";
            }

            return strID;
        }

        public String GetCommentByStrID(String strID)
        {
            if (string.IsNullOrEmpty(strID))
            {
                return "";
            }

            String comment="";
            
            try
            {
                String tmpStrID = ToXPathLiteral(strID);

                if (nav == null)
                {
                    return "";
                }
                System.Xml.XPath.XPathNodeIterator courses = nav.Select("//IDVSM [@strID=" + tmpStrID + "]");
                if (0 < courses.Count)
                {
                    courses.MoveNext();
                    comment = courses.Current.GetAttribute("Comment", courses.Current.NamespaceURI);
                }
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp);
                return "";
            }
            return comment;
        }

        /// <summary>
        /// True when any IDVSM element has this strID. Unlike the other lookups it does not check
        /// nav, so before Init the call fails inside the try, is logged and returns false.
        /// </summary>
        public bool Is5500Idvsm(String idvsm)
        {
            bool result = false;
            try
            {
                String tmpStrID = ToXPathLiteral(idvsm);
                System.Xml.XPath.XPathNodeIterator courses = nav.Select("//IDVSM [@strID=" + tmpStrID + "]");

                if (0 < courses.Count)
                {
                    result = true;
                }
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp);
            }
            return result;
        }
    } 

}
