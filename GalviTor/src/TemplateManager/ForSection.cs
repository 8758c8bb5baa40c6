/*
 * Groups XML elements under one shared key: IDVS holds the key and XeList keeps the elements in
 * the order Add receives them.
 */
namespace GalviTor.TemplateManager
{
    using System.Collections.Generic;
    using System.Xml;

    public class ForSection
    {
        private string idvs;
        private List<XmlElement> xeList;

        public ForSection()
        {
            // The list starts empty so Add works without setup, though the XeList setter can swap
            // in another list.
            this.xeList = new List<XmlElement>();
        }

        public string IDVS
        {
            get
            {
                return this.idvs;
            }
            set
            {
                this.idvs = value;
            }
        }

        public List<XmlElement> XeList
        {
            get
            {
                return this.xeList;
            }
            set
            {
                this.xeList = value;
            }
        }

        public void Add(XmlElement xe)
        {
            this.xeList.Add(xe);
        }
    }
}
