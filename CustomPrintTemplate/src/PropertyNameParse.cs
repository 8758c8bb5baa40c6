/*
 * Loads an XML table of property names in the constructor and looks entries up either by program
 * property name or by displayed name. A lookup scans the root's child elements in order. It
 * returns a new PropertyElement built from the first element whose attribute equals the given
 * value, or null when nothing matches or the document has no root.
 */
using System.Xml;
using GalviTor.Common;

namespace CustomPrintTemplate
{
    /// <summary>
    /// 属性名称表中的一项：程序中的属性名、界面上显示的名称和说明
    /// </summary>
    public class PropertyElement
    {
        private string propertyName;
        private string lanName;
        private string comment;

        public string PropertyName
        {
            get { return propertyName; }
            set { propertyName = value; }
        }

        public string LanName
        {
            get { return lanName; }
            set { lanName = value; }
        }

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
    }

    /// <summary>
    /// 读取属性名称表（ConfigFile\语言\PropertyName.xml）：
    /// &lt;PropertyName&gt;&lt;Property PropertyName="Text" LanName="..." Comment="..."/&gt;...
    /// </summary>
    public class PropertyNameParse
    {
        private XmlDocument doc = new XmlDocument();

        public PropertyNameParse(string docName)
        {
            // With XmlResolver set to null, no external DTDs or entities are fetched while
            // loading.
            doc.XmlResolver = null;
            try
            {
                doc.Load(docName);
            }
            catch (System.Exception e)
            {
                // A load failure is only logged, not rethrown, so construction always succeeds.
                // Find checks for a missing root before it reads anything.
                ExceptionLog.WriteToLogFile(e);
            }
        }

        public PropertyElement GetPropertyElementByEnName(string name)
        {
            return Find("PropertyName", name);
        }

        public PropertyElement GetPropertyElementByLanName(string name)
        {
            return Find("LanName", name);
        }

        private PropertyElement Find(string attribute, string value)
        {
            if (doc.DocumentElement == null)
            {
                return null;
            }
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                // GetAttribute returns an empty string for a missing attribute, and the comparison
                // is an exact, case-sensitive match. If names are duplicated, the first match
                // wins.
                if (element != null && element.GetAttribute(attribute) == value)
                {
                    PropertyElement pElement = new PropertyElement();
                    pElement.PropertyName = element.GetAttribute("PropertyName");
                    pElement.LanName = element.GetAttribute("LanName");
                    pElement.Comment = element.GetAttribute("Comment");
                    return pElement;
                }
            }
            return null;
        }
    }
}
