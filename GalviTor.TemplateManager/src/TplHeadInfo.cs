/*
 * Plain holder for a template's header settings, which TemplateWriter.WriteTemplateInfo copies
 * onto the root element as attributes; each property only reads or writes its backing field, with
 * no checks.
 */
using System.Drawing;
using GalviTor.DrawObjs;

namespace GalviTor.TemplateManager
{
    public class TplHeadInfo
    {
        /// <summary>
        /// Backs TemplateName; WriteTemplateInfo and Write write nothing when it is null or empty.
        /// </summary>
        private string name;
        private PaperType paperType;
        /// <summary>
        /// Backs PaperSize, which is saved through Size.ToString as one attribute rather than as
        /// separate width and height values.
        /// </summary>
        private Size paperSize;
        private bool isOnePageTwoReport;
        private PrintType printType;
        private Direction direction;
        private bool enableGroupIndex;

        public bool EnableGroupIndex
        {
            get { return enableGroupIndex; }
            set { enableGroupIndex = value; }
        }

        public string TemplateName
        {
            get { return name; }
            set { name = value; }
        }

        public PaperType PaperType
        {
            get { return paperType; }
            set { paperType = value; }
        }

        public bool IsOnePageTwoReport
        {
            get { return isOnePageTwoReport; }
            set { isOnePageTwoReport = value; }
        }

        public Size PaperSize
        {
            get { return paperSize; }
            set { paperSize = value; }
        }

        public PrintType PrintType
        {
            get { return printType; }
            set { printType = value; }
        }

        public Direction Direction
        {
            get { return direction; }
            set { direction = value; }
        }
    }
}
