/*
 * Converts a source template XML file into a second XML layout whose root "template" holds head,
 * static, dynamic and tail sections. TplTo3900 fixes the order: build the empty target, load the
 * source, and write header attributes from the four properties plus the source paper type. It then
 * chooses the dpi from the written device attribute and walks the source's top-level elements.
 * Line, TextRect, PicRect and nested BusinessObjs elements become target elements placed in the
 * section GetParent picks, with lengths rescaled from millimetres to dots. Documents and dpi live
 * in fields shared by every step.
 */
using System;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using GalviTor.TemplateManager;
using GalviTor.Common;

namespace GalviTor.TemplateConverter
{
    /// <summary>
    /// One instance converts one template per TplTo3900 call, using whatever header values the four
    /// properties hold at that moment.
    /// </summary>
    public class Tpl39Converter
    {
        private string device;
        public string Device
        {
            get { return device; }
            set { device = value; }
        }

        private string orient;
        public string Orient
        {
            get { return orient; }
            set { orient = value; }
        }

        private string capacity;
        public string Capacity
        {
            get { return capacity; }
            set { capacity = value; }
        }

        private string fontSize;
        public string FontSize
        {
            get { return fontSize; }
            set { fontSize = value; }
        }

        /// <summary>
        /// These defaults are written when no other values are copied in; "printer" makes InitDpi
        /// choose 72 dpi.
        /// </summary>
        public Tpl39Converter()
        {
            device = "printer";
            orient = "landscape";
            capacity = "0";
            fontSize = "10";
        }

        /// <summary>
        /// Returns true only when Save wrote the target file. Declining the overwrite prompt or an
        /// exception while saving yields false.
        /// </summary>
        public bool TplTo3900(string desDocName, string srcDocName)
        {
            bool result = false;

            // Each call builds a fresh target document, so the same converter can be reused for
            // another file.
            Create3900Tpl();
            ReadTpl(srcDocName);

            string version = "1.0";
            GalviTor.TemplateManager.TplHeadInfo tplHeadInfo = GalviTor.TemplateManager.TemplateReader.ReadTemplateInfo(srcDocName);
            string papersize = tplHeadInfo.PaperType.ToString();
            // Must run before InitDpi, which reads the device back from the root attribute written
            // here rather than from the field.
            WriteTemplInfo(version, device, papersize, orient, capacity, fontSize);

            // dpi must be set before ConvertControl, since UnitConvert and GetFontSize both scale
            // by it.
            InitDpi();
            ConvertControl();

            result = Save(desXmlDoc, desDocName);

            return result;
        }


        private string desDocName;
        private XmlDocument desXmlDoc;   //the whole des document
        private XmlNode desRoot;    //the des root node

        private void Create3900Tpl(string desDocName)
        {
            this.desDocName = desDocName;
            Create3900Tpl();
        }

        private void Create3900Tpl()
        {
            // A new document on every call, so elements from an earlier conversion never carry
            // over.
            desXmlDoc = new XmlDocument();

            try
            {
                XmlDeclaration desXmlDeclaration = desXmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                desXmlDoc.AppendChild(desXmlDeclaration);

                // IsEmpty = false on the root and each section makes them serialize as open/close
                // pairs such as <head></head>, even when nothing is added.
                desRoot = desXmlDoc.CreateElement("template");
                ((XmlElement)desRoot).IsEmpty = false;
                desXmlDoc.AppendChild(desRoot);

                XmlElement head = desXmlDoc.CreateElement("head");
                head.IsEmpty = false;
                desRoot.AppendChild(head);

                XmlElement staticNode = desXmlDoc.CreateElement("static");
                staticNode.IsEmpty = false;
                desRoot.AppendChild(staticNode);

                XmlElement dynamicNode = desXmlDoc.CreateElement("dynamic");
                dynamicNode.IsEmpty = false;
                desRoot.AppendChild(dynamicNode);

                // Sections are appended in the order head, static, dynamic, tail. The handlers
                // later find them by name with SelectSingleNode, so they must exist before
                // ConvertControl runs.
                XmlElement tail = desXmlDoc.CreateElement("tail");
                tail.IsEmpty = false;
                desRoot.AppendChild(tail);
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp); 
            }
        }

        /// <summary>
        /// The header goes into attributes of the root element. SetAttribute replaces an existing
        /// value, so repeated calls keep only the last values, and none of these attributes pass
        /// through UnitConvert.
        /// </summary>
        private void WriteTemplInfo(string version, string device, string papersize,string orient, string pagecapacity, string defaultfontsize)
        {
            XmlElement xe = (XmlElement)desRoot;
            xe.SetAttribute("version", version);
            xe.SetAttribute("device", device);
            xe.SetAttribute("papersize", papersize);
            xe.SetAttribute("orient", orient);
            xe.SetAttribute("pagecapacity", pagecapacity);
            xe.SetAttribute("defaultfontsize", defaultfontsize);
        }

        private string srcDocName;
        private XmlDocument srcXmlDoc;   //the whole src document
        private XmlNode srcRoot;    //the src root node
        private void ReadTpl(string srcDocName)
        {
            this.srcDocName = srcDocName;

            //Load the src specified document
            srcXmlDoc = new XmlDocument();
            // Only XmlException is caught. A malformed file leaves an empty document, so
            // DocumentElement and srcRoot become null, while I/O errors such as a missing file
            // propagate to the caller.
            try
            {
                srcXmlDoc.Load(srcDocName);
            }
            catch (XmlException exp)
            {
                ExceptionLog.WriteToLogFile(exp);
            }

            srcRoot = srcXmlDoc.DocumentElement;
        }

        /// <summary>
        /// Copies both end points as x1, y1, x2, y2. When IsVisible accepts the IDVM value, the
        /// whole IDVM string is copied as the visible attribute. The element is then rescaled and
        /// appended to the chosen section.
        /// </summary>
        private void LineProc(string parent, XmlElement xe)
        {
            XmlElement line = desXmlDoc.CreateElement("line");

            Point p1 = TemplateManager.DataTypeConverter.StringToPoint(xe.GetAttribute("StartPoint"));
            Point p2 = TemplateManager.DataTypeConverter.StringToPoint(xe.GetAttribute("EndPoint"));

            line.SetAttribute("x1", p1.X.ToString());
            line.SetAttribute("y1", p1.Y.ToString());
            line.SetAttribute("x2", p2.X.ToString());
            line.SetAttribute("y2", p2.Y.ToString());

            if (xe.HasAttribute("IDVM") && IsVisible(xe.GetAttribute("IDVM")))
            {
                line.SetAttribute("visible", xe.GetAttribute("IDVM"));
            }
            UnitConvert(line);
            // The path is relative to desRoot, so "head" or "static" selects the section element
            // that Create3900Tpl created.
            XmlNode p = desRoot.SelectSingleNode(parent);
            p.AppendChild(line);

        }

        /// <summary>
        /// The source gives a corner plus a size, and the target wants two corners. ScrPoint 10,20
        /// with Width 30 and Height 15 gives 10,20 to 40,35 in millimetres before UnitConvert.
        /// Width and Height must be integer strings, as Convert.ToInt32 throws on empty or
        /// non-numeric text.
        /// </summary>
        private void Rect(string parent, XmlElement xe)
        {
            XmlElement rect = desXmlDoc.CreateElement("rect");

            Point p1 = TemplateManager.DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));

            rect.SetAttribute("x1", p1.X.ToString());
            rect.SetAttribute("y1", p1.Y.ToString());
            int x2 = p1.X + (Convert.ToInt32(xe.GetAttribute("Width")));
            rect.SetAttribute("x2", x2.ToString());
            int y2 = p1.Y + (Convert.ToInt32(xe.GetAttribute("Height")));
            rect.SetAttribute("y2", y2.ToString());

            // In the dynamic section the size is repeated as dx and dy, and UnitConvert rescales
            // those too.
            if(parent.Equals("dynamic"))
            {
                rect.SetAttribute("dx", xe.GetAttribute("Width"));
                rect.SetAttribute("dy", xe.GetAttribute("Height"));
            }
            UnitConvert(rect);
            XmlNode p = desRoot.SelectSingleNode(parent);
            p.AppendChild(rect);
        }

        /// <summary>
        /// Font scaling goes through the shared dpi field, so the result depends on InitDpi having
        /// run first.
        /// </summary>
        private int GetFontSize(XmlElement xe)
        {
            Font font = TemplateManager.DataTypeConverter.StringToFont(xe.GetAttribute("TextFont"));
            return Tpl55Converter.GetFontSize(font, dpi);
        }

        /// <summary>
        /// True when the text after the first underscore, up to any next underscore, is "visible"
        /// in any case. "ID_Visible" and "ID_visible_2" pass, while "IDvisible" and "ID_hidden"
        /// fail.
        /// </summary>
        private bool IsVisible(string attrValue)
        {
            if (attrValue == null || attrValue.Length == 0)
            {
                return false;
            }

            if (attrValue.Contains("_") == false)
            {
                return false;
            }

            bool result=false;

            string tmpStr = attrValue;
            string[] args = tmpStr.Split('_');
            if (args.Length >= 2 && args[1].ToLower() == "visible")
            {
                result=true;
            }
            
            return result;
        }

        /// <summary>
        /// Anchors the text at the bottom-left of the source box: y is the top plus Height, so
        /// ScrPoint 10,20 with Height 5 gives x 10 and y 25 before rescaling.
        /// </summary>
        private void Text(string parent, XmlElement xe)
        {
            XmlElement text = desXmlDoc.CreateElement("text");

            Point p1 = TemplateManager.DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            text.SetAttribute("x", p1.X.ToString());
            int height;
            // A missing or non-numeric Height leaves height at 0, so y is then simply the top
            // edge.
            int.TryParse(xe.GetAttribute("Height"), out height);
            text.SetAttribute("y", (p1.Y + height).ToString());

            //text
            string textStr = xe.GetAttribute("PrintID");
            // str keeps the PrintID text unchanged; like size and align, it is not in the list of
            // rescaled names.
            text.SetAttribute("str", textStr);

            //font size
            text.SetAttribute("size", GetFontSize(xe).ToString());

            //align
            text.SetAttribute("align", (xe.GetAttribute("Align").ToLower()));
            // x_begin and x_end are written for centred text ("Mid", as TemplateWriter writes it).
            if (xe.GetAttribute("Align").Equals("Mid"))
            {
                //x_begin,x_end
                int width = Convert.ToInt32(xe.GetAttribute("Width"));
                
                // x_begin and x_end span the box width, so x 10 with Width 30 gives 10 and 40.
                // Both are rescaled by UnitConvert.
                int x1 = p1.X;
                int x2 = x1+width;
                
                text.SetAttribute("x_begin", x1.ToString());
                text.SetAttribute("x_end", x2.ToString());
            }

            if (xe.HasAttribute("IDVM") && IsVisible(xe.GetAttribute("IDVM")))
            {
                text.SetAttribute("visible", xe.GetAttribute("IDVM"));
            }

            if (parent.Equals("dynamic"))
            {
                text.SetAttribute("dx", xe.GetAttribute("Width"));
                text.SetAttribute("dy", xe.GetAttribute("Height"));
            }
            UnitConvert(text);
            XmlNode p = desRoot.SelectSingleNode(parent);
            p.AppendChild(text);
        }

        /// <summary>
        /// The border rectangle is appended before the text, so in the section the rect precedes
        /// its text. Both are built from the same ScrPoint, Width and Height.
        /// </summary>
        private void TextRectProc(string parent, XmlElement xe)
        {
            bool printBorderLine = TemplateManager.DataTypeConverter.StringToBool(xe.GetAttribute("IsPrintBorderLine"));
            if (printBorderLine)
            {
                //Print border line
                Rect(parent, xe);
            }
            Text(parent, xe);
        }

        private void PicRectProc(string parent, XmlElement xe)
        {
            HistPicProc(parent, xe);
        }

        /// <summary>
        /// Width and Height are copied as width and height and, in the dynamic section, also as dx
        /// and dy, and all of these are then rescaled. data keeps the PrintID text as it is.
        /// </summary>
        private void HistPicProc(string parent, XmlElement xe)
        {
            XmlElement pic = desXmlDoc.CreateElement("hist");

            Point p1 = TemplateManager.DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            pic.SetAttribute("x", p1.X.ToString());
            pic.SetAttribute("y", p1.Y.ToString());
            pic.SetAttribute("width", xe.GetAttribute("Width"));
            pic.SetAttribute("height", xe.GetAttribute("Height"));
            pic.SetAttribute("data", xe.GetAttribute("PrintID"));

            if (parent.Equals("dynamic"))
            {
                pic.SetAttribute("dx", xe.GetAttribute("Width"));
                pic.SetAttribute("dy", xe.GetAttribute("Height"));
            }
            UnitConvert(pic);
            XmlNode p = desRoot.SelectSingleNode(parent);
            p.AppendChild(pic);
        }

        /// <summary>
        /// Nested groups are flattened: their children land in the same head or static sections as
        /// top-level elements. Every child
        /// must be an element, since the foreach cast throws on text or comment nodes.
        /// </summary>
        public void BusinessObjsProc(XmlElement xe)
        {
            if (xe == null)
            {
                return;
            }
            if (!xe.HasChildNodes)
            {
                return;
            }

            foreach (XmlElement childXe in xe.ChildNodes)
            {
                // Each child picks its own section from its own print flags; the enclosing group's
                // flags play no part here.
                string parent = GetParent(childXe);
                if (parent == null)
                {
                    continue;
                }

                switch (childXe.Name)
                {
                    case "Line":
                        LineProc(parent, childXe);
                        break;
                    case "TextRect":
                        TextRectProc(parent, childXe);
                        break;
                    case "PicRect":
                        PicRectProc(parent, childXe);
                        break;
                    case "BusinessObjs":
                        BusinessObjsProc(childXe);
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Maps the two print flags to a section. Only EveryPagePrint false with PageRepeatPrint
        /// true gives "head"; the other three combinations give "static". Null comes back only for
        /// a null element.
        /// </summary>
        private string GetParent(XmlElement xe)
        {
            if(xe==null)
            {
                return null;
            }
            
            string parent=null;
            bool everyPagePrint = TemplateManager.DataTypeConverter.StringToBool(xe.GetAttribute("EveryPagePrint"));
            bool pageRepeatPrint = TemplateManager.DataTypeConverter.StringToBool(xe.GetAttribute("PageRepeatPrint"));
            if (everyPagePrint && pageRepeatPrint)
            {
                parent = "static";
            }
            else if (everyPagePrint && !pageRepeatPrint)
            {
                parent = "static";
            }
            else if (!everyPagePrint && pageRepeatPrint)
            {
                parent = "head";
            }
            else
            {
                parent = "static";
            }
            return parent;
        }

        /// <summary>
        /// Walks only the root's direct children in document order, so the output order within each
        /// section follows the source. The source root's own attributes are not copied.
        /// </summary>
        private void ConvertControl()
        {
            XmlElement rootNode = (XmlElement)srcRoot;
            string device = rootNode.GetAttribute("device");

            foreach (XmlElement xe in rootNode.ChildNodes)
            {
                string parent = GetParent(xe);
                if (parent == null)
                {
                    continue;
                }

                // Element names outside the four cases are skipped without output, after their
                // section has already been computed.
                switch (xe.Name)
                {
                    case "Line":
                        LineProc(parent, xe);
                        break;
                    case "TextRect":
                        TextRectProc(parent, xe);
                        break;
                    case "PicRect":
                        PicRectProc(parent, xe);
                        break;
                    case "BusinessObjs":
                        BusinessObjsProc(xe);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Accepts only non-empty digit strings that do not start with '0'. "120" passes, while
        /// "0", "05" and "-3" fail and so stay unscaled in UnitConvert.
        /// </summary>
        private static bool IsInteger(string str)
        {
            bool result=true;
            if (str == null || str.Length == 0)
            {
                return false;
            }

            char[] cArray=str.ToCharArray();
            if(cArray[0]=='0')
            {
                result=false;
            }
            for (int i = 0; i < str.Length; i++)
            {
                if (!char.IsNumber(str, i))
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Converts paper sizes in millimetres to dots. A4 at 72 dpi gives 210*0.0394*72 = 595.7,
        /// rounded to 596 wide, and 842.5, rounded to 843 high. CUSTOM and any unlisted name give 0
        /// by 0.
        /// </summary>
        private Size GetSize()
        {
            Size size;
            size = new Size(0, 0);
            double INCH=0.0394;

            XmlElement rootNode = (XmlElement)desRoot;
            switch (rootNode.GetAttribute("papersize"))
            {
                case "A3":
                    size.Width = Convert.ToInt32(297 * INCH * dpi);
                    size.Height = Convert.ToInt32(420 * INCH * dpi);
                    break;
                case "A4":
                    size.Width = Convert.ToInt32(210 * INCH * dpi);
                    size.Height = Convert.ToInt32(297 * INCH * dpi);
                    break;
                case "A5":
                    size.Width = Convert.ToInt32(148 * INCH * dpi);
                    size.Height = Convert.ToInt32(210 * INCH * dpi);
                    break;
                case "B4":
                    size.Width = Convert.ToInt32(257 * INCH * dpi);
                    size.Height = Convert.ToInt32(364 * INCH * dpi);
                    break;
                case "B5":
                    size.Width = Convert.ToInt32(182 * INCH * dpi);
                    size.Height = Convert.ToInt32(257 * INCH * dpi);
                    break;
                case "B6":
                    size.Width = Convert.ToInt32(128 * INCH * dpi);
                    size.Height = Convert.ToInt32(182 * INCH * dpi);
                    break;
                case "CUSTOM":
                    size.Width = 0;
                    size.Height = 0;
                    break;
            }
            return size;
        }

        /// <summary>
        /// Attribute names listed here are treated as lengths. Any other attribute, such as size,
        /// str, align, data or visible, is never rescaled.
        /// </summary>
        private bool NeedConvertUnit(string attrName)
        {
            string[] nodeAttr = {"papersize", "x", "y", "x1", "y1", "x2", "y2", "width", "height", "dx", "dy", "x_begin", "x_end" };
            foreach (string str in nodeAttr)
            {
                if (str == attrName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rewrites the coordinate attributes of a written element in place, from millimetres to
        /// device dots. Depends on dpi, so InitDpi must run first.
        /// </summary>
        private void UnitConvert(XmlElement xe)
        {
            if (xe == null)
            {
                return;
            }
            double INCH=0.0394;
            int value=0;

            for(int i=0;i<xe.Attributes.Count;i++)
            {
                if (!NeedConvertUnit(xe.Attributes[i].Name))
                {
                    continue;
                }
                // Non-integer and leading-zero values are left as they are. A digit string beyond
                // the Int32 range makes the conversion below throw OverflowException.
                if (!IsInteger(xe.Attributes[i].Value))
                {
                    continue;
                }
                // Millimetres times 0.0394 gives inches, scaled by the dpi and then rounded (as in
                // GetSize). For example, 100 gives 3.94, times 72 dpi is 283.68, rounded to 284.
                int tmpVal = (Convert.ToInt32(xe.Attributes[i].Value));
                double tmpVal1 = tmpVal * INCH;
                value = Convert.ToInt32(tmpVal1 * dpi);
                xe.Attributes[i].Value = value.ToString();
            }
        }

        private int dpi;
        /// <summary>
        /// The comparison ignores case, so "Recorder" also gives 200 dpi, and any other device,
        /// including an empty one, gives 72. For example, 100 mm becomes 3.94*200 = 788 dots on a
        /// recorder.
        /// </summary>
        private void InitDpi()
        {
            XmlElement rootNode = (XmlElement)desRoot;
            string device = rootNode.GetAttribute("device");
            int DPI_REC = 200;
            int DPI_PRT = 72;
            if (device.ToLower() == "recorder")
            {
                this.dpi = DPI_REC;
            }
            else
            {
                this.dpi = DPI_PRT;
            }
        }

        /// <summary>
        /// Returns false without a prompt for a null document or an empty name. When the file
        /// already exists the user must confirm the overwrite, with Cancel as the default button.
        /// Any exception while saving is logged and gives false.
        /// </summary>
        private bool Save(XmlDocument xmlDoc, string docName)
        {
            bool result = false;
            if (xmlDoc == null || docName == null || docName.Length == 0)
            {
                return false;
            }
            try
            {
                FileInfo fileInfo = new FileInfo(docName);
                if (fileInfo.Exists)
                {
                    DialogResult dr = MessageBox.Show(ResourceManager.GetString("FileExist"), ResourceManager.GetString("OverrideOrNot"),
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    if (DialogResult.OK == dr)
                    {
                        xmlDoc.Save(docName);
                        result = true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    xmlDoc.Save(docName);
                    result = true;
                }
            }
            catch (Exception exp)
            {
                ExceptionLog.WriteToLogFile(exp); 
                return false;
            }
            return result;
        }
    }
}
