/*
 * Sorts XML elements into ForSection groups keyed by each element's PrintID attribute, creating a
 * group the first time a key appears and keeping groups in first-seen order.
 */
namespace GalviTor.TemplateManager
{
    using System.Collections.Generic;
    using System.Xml;

    public class ForSectionManager
    {
        private List<ForSection> fsList;

        public ForSectionManager()
        {
            this.fsList = new List<ForSection>();
        }

        /// <summary>
        /// A group is created only when no existing group has this key, which keeps keys unique.
        /// </summary>
        public void Add(string idvs)
        {
            bool flag = false;
            foreach (ForSection section in this.fsList)
            {
                if (section.IDVS == idvs)
                {
                    flag = true;
                }
            }
            if (!flag)
            {
                ForSection item = new ForSection();
                item.IDVS = idvs;
                this.fsList.Add(item);
            }
        }

        public void Add(XmlElement xe)
        {
            if (xe != null)
            {
                // Elements lacking PrintID get an empty string here, so they all share one group.
                string attribute = xe.GetAttribute("PrintID");
                this.Add(attribute);
                // Since the key-based Add keeps keys unique, just one group matches unless FsList
                // was replaced with duplicates.
                foreach (ForSection section in this.fsList)
                {
                    if (section.IDVS == attribute)
                    {
                        section.Add(xe);
                    }
                }
            }
        }

        public List<ForSection> FsList
        {
            get
            {
                return this.fsList;
            }
            set
            {
                this.fsList = value;
            }
        }
    }
}
