/*
 * Loads a report template stored as XML on disk and turns its elements into drawing objects. Read
 * loads the file, keeps the document and its root element on the instance, and walks the root's
 * children through ReadObjList and ReadObj. ReadObj picks a reader by element name for regions,
 * text rectangles, pictures, lines, strips, grouped business objects and table properties. The
 * TemplateName and PaperType properties and the parameterless ReadTemplateInfo use the root kept
 * by an earlier Read, while the static ReadTemplateInfo and ReadDrawBusinessObjs load their own
 * document on each call. Most missing attributes fall back to defaults, and load failures are
 * logged through ExceptionLog and reported as a null result.
 */
using System;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.IO;
using GalviTor.Common;
using GalviTor.DrawObjs;

namespace GalviTor.TemplateManager
{
	/// <summary>
	/// ClassName：TemplateReader.cs
	/// ClassVersion:1.0
	/// Function:TemplateReader class manage the reading function from 
	/// template system config file.Use this class,you can read template
	/// from disk file.
	/// </summary>
	public class TemplateReader
	{
		/// <summary>
		/// Does no work; root and xmlDoc stay null until Read loads a file, so members that use
		/// root need Read to have run first.
		/// </summary>
		public TemplateReader()
		{

		}


		/// <summary>
		/// Root element of the template last loaded by Read; only Read assigns it, and only after
		/// XmlDocument.Load has returned without throwing.
		/// </summary>
		private XmlNode root;
		/// <summary>
		/// Document loaded by the most recent Read; it is replaced at the start of each Read,
		/// before the load is tried.
		/// </summary>
		private XmlDocument xmlDoc;

        /// <summary>
        /// 获取模版的名称
        /// </summary>
        public string TemplateName
        {
            // Needs root to be set by Read; the cast of a null root gives null, and calling
            // GetAttribute on it would then throw.
            get
            {
                // XmlElement.GetAttribute returns an empty string, not null, when the attribute is
                // absent, so a template without Name yields "".
                return ((XmlElement)this.root).GetAttribute("Name");
            }
        }
        /// <summary>
        /// 获取纸张类型
        /// </summary>
        public PaperType PaperType
        {
            // Like TemplateName, this needs a root loaded by Read.
            get
            {
                string strPaperType = ((XmlElement)this.root).GetAttribute("PaperType");
                // The raw attribute text, which may be empty, is passed straight to the converter;
                // any default for a missing value comes from DataTypeConverter.
                return DataTypeConverter.StringToPaper(strPaperType);
            }
        }

        /// <summary>
        /// 读取模版的头信息
        /// </summary>
        /// <param name="docName"></param>
        /// <returns>读取错误返回空</returns>
        public static TplHeadInfo ReadTemplateInfo(string docName)
        {
            // A null or empty path returns null before the file system is touched.
            if (docName == null || docName.Length == 0)
            {
                return null;
            }
            //文件不存在
            if (!File.Exists(docName))
            {
                // A missing file also returns null, and nothing is logged, so the caller cannot
                // tell this case apart from the null name case.
                return null;
            }
            TplHeadInfo tplInfo = new TplHeadInfo();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities that the
            // template file refers to.
            xmlDoc.XmlResolver = null;
            try
            {
                // Loads a separate document for this call only; the instance fields root and
                // xmlDoc are not involved.
                xmlDoc.Load(docName);
            }
            catch (Exception e)
            {
                // Any load failure, such as malformed XML or an I/O error, is logged and turned
                // into a null result instead of being thrown.
                ExceptionLog.WriteToLogFile(e);
                return null;
            }

            XmlElement root = xmlDoc.DocumentElement;
            
            // Each header field comes from an attribute of the document element; absent attributes
            // reach the converters as empty strings.
            tplInfo.TemplateName = root.GetAttribute("Name");
            tplInfo.PaperType = DataTypeConverter.StringToPaper(root.GetAttribute("PaperType"));
            tplInfo.PaperSize = DataTypeConverter.StringToSize(root.GetAttribute("PaperSize"));
            string s1 = root.GetAttribute("IsOnePageTwoReport");
            tplInfo.IsOnePageTwoReport = DataTypeConverter.StringToBool(s1);
            string s2 = root.GetAttribute("PrintType");
            tplInfo.PrintType = DataTypeConverter.StringToPrintType(s2);
            string s3 = root.GetAttribute("Direction");
            tplInfo.Direction = DataTypeConverter.StringToDirection(s3);
            tplInfo.EnableGroupIndex = DataTypeConverter.StringToBool(root.GetAttribute("EnableGroupIndex"));
            return tplInfo;
        }
        /// <summary>
        /// 读取模版的头信息
        /// </summary>
        public TplHeadInfo ReadTemplateInfo()
        {
            // Builds the same header as the static overload, but from the root kept by the last
            // successful Read, with no file access.
            TplHeadInfo tplInfo = new TplHeadInfo();
            // root is updated only after a successful load, so after a failed Read this still
            // describes the template loaded before it, if there was one.
            if (root != null)
            {
                tplInfo.TemplateName = ((XmlElement)root).GetAttribute("Name");
                tplInfo.PaperType = DataTypeConverter.StringToPaper(((XmlElement)root).GetAttribute("PaperType"));
                tplInfo.PaperSize = DataTypeConverter.StringToSize(((XmlElement)root).GetAttribute("PaperSize"));
                string s1 = ((XmlElement)root).GetAttribute("IsOnePageTwoReport");
                tplInfo.IsOnePageTwoReport = DataTypeConverter.StringToBool(s1);
                string s2 = ((XmlElement)root).GetAttribute("PrintType");
                tplInfo.PrintType = DataTypeConverter.StringToPrintType(s2);
                string s3 = ((XmlElement)root).GetAttribute("Direction");
                tplInfo.Direction = DataTypeConverter.StringToDirection(s3);
                tplInfo.EnableGroupIndex = DataTypeConverter.StringToBool(((XmlElement)root).GetAttribute("EnableGroupIndex"));
            }
            else
            {
                // Returns null when Read has never loaded a document on this instance.
                tplInfo = null;
            }
            return tplInfo;
        }

		/// <summary>
		/// Returns the drawing objects for the root's recognized child elements, in document order.
		/// It returns null for an empty name, a missing file or any exception while reading.
		/// </summary>
		public ArrayList Read(string docName)
		{
            if (docName == null || docName.Length == 0)
            {
                return null;
            }
            // This list is replaced by the result of ReadObjList on success, or by null on
            // failure.
            ArrayList template = new ArrayList();

            try 
            {
                FileInfo file = new FileInfo(docName);
                if (file.Exists)
                {
                    // The old document is replaced before Load is tried; root is assigned only
                    // after Load returns, so a failed load leaves root as it was.
                    this.xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(docName);
                    root = xmlDoc.DocumentElement;
                    // Any exception thrown by an element reader, for example a bad GroupIndex
                    // value, is caught below and discards the whole template.
                    template = ReadObjList((XmlElement)root);

                }
                else
                {
                    template = null;
                    // Unlike the static readers, a missing file here also shows a Windows Forms
                    // message box, so calling this method can block on user interaction.
                    System.Windows.Forms.MessageBox.Show(docName + " is Not Found!");
                }
            }
            catch(Exception e)
            {
                // Parse and read errors are logged, and the caller only sees null.
                template = null;
                ExceptionLog.WriteToLogFile(e);
            }
			return template;
        }
        /// <summary>
        /// 读取组合对象模版定义
        /// </summary>
        /// <param name="xe"></param>
        public DrawBusinessObjs ReadDrawBusinessObjs(XmlElement xe)
        {
            // Reads one BusinessObjs element into a group. Paper and TypeName come from its
            // attributes, and each recognized child element becomes a member of ObjList.
            if (xe == null)
            {
                return null;
            }

            DrawBusinessObjs busObjs = new DrawBusinessObjs();
            string strPaper = xe.GetAttribute("PaperType");
            busObjs.Paper = DataTypeConverter.StringToPaper(strPaper);
            busObjs.TypeName = xe.GetAttribute("TypeName");

            if (xe.HasChildNodes)
            {
                // The foreach casts every child node to XmlElement, so each child of a
                // BusinessObjs element must be an element node or an InvalidCastException is
                // thrown.
                foreach (XmlElement v in xe.ChildNodes)
                {
                    // Only the five simple kinds are read inside a group; nested BusinessObjs or
                    // TableProperty children, and unknown names, are skipped without an entry.
                    switch(v.Name)
                    {
                        case("Rgn"):
                            DrawRgn objRgn = ReadDrawRgn(v);
                            busObjs.ObjList.Add(objRgn);
                            break;
                        case("TextRect"):
                            DrawTextRect objText = ReadDrawTextRect(v);
                            busObjs.ObjList.Add(objText);
                            break;
                        case ("PicRect"):
                            DrawPicRect objPic = ReadDrawPicRect(v);
                            busObjs.ObjList.Add(objPic);
                            break;
                        case("Line"):
                            DrawLine objLine = ReadDrawLine(v);
                            busObjs.ObjList.Add(objLine);
                            break;
                        case("Strip"):
                            DrawStrip strip = ReadDrawStrip(v);
                            busObjs.ObjList.Add(strip);
                            break;
                    }
                }
            }

            return busObjs;
        }

        /// <summary>
        /// 根据名称及纸张类型获取指定的组合模版对象
        /// </summary>
        /// <param name="docName"></param>
        /// <param name="typeName"></param>
        /// <param name="paperType"></param>
        public static DrawBusinessObjs ReadDrawBusinessObjs(string docName, string typeName,PaperType paperType)
        {
            // Opens the file itself and returns the first BusinessObjs group whose TypeName and
            // PaperType match. It returns null when the name is empty, the file is missing, the
            // XML is malformed or no group matches.
            if (docName == null || docName.Length == 0)
            {
                return null;
            }
            //文件不存在
            if (!File.Exists(docName))
            {
                return null;
            }
            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                // Only XmlException is caught here, so other failures while loading, such as an
                // I/O error, reach the caller as exceptions.
                xmlDoc.Load(docName);
            }
            catch (XmlException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return null;
            }
           
            XmlElement root = xmlDoc.DocumentElement;
            XmlNodeList busObjsList = null;
            try
            {
                // The relative path "BusinessObjs" selects only the direct child elements of the
                // document element that have that name; deeper groups are not searched.
                busObjsList = root.SelectNodes("BusinessObjs");
            }
            catch (System.Xml.XPath.XPathException e)
            {
                ExceptionLog.WriteToLogFile(e);
                return null;
            }
            if (busObjsList == null)
            {
                return null;
            }
            DrawBusinessObjs busObjs = new DrawBusinessObjs();
            bool bFind = false;
            // The loop stops at the first match, so when two groups share a TypeName and
            // PaperType, the one that appears first in the file wins.
            foreach (XmlNode objNode in busObjsList)
            {
                XmlElement xe = objNode as XmlElement;
                string strTypeName = xe.GetAttribute("TypeName");
                string strPaper = xe.GetAttribute("PaperType");
                // Both comparisons are exact and case-sensitive; the PaperType attribute must
                // equal the enum member's ToString() name, character for character.
                if (strTypeName.Equals(typeName)
                    && strPaper.Equals(paperType.ToString()))
                {
                    // Paper is parsed again from the matched string, so it goes through the same
                    // converter that the other readers use.
                    busObjs.Paper = DataTypeConverter.StringToPaper(strPaper);
                    busObjs.TypeName = strTypeName;
                    bFind = true;
                    // Children of the matched element are appended by the shared static helper,
                    // since this static method cannot call the instance overload.
                    AddToObjList(busObjs, xe);
                    break;
                }
            }
            // With no match, the new empty group is dropped and null is returned instead.
            if (bFind == false)
            {
                busObjs = null;
            }
            return busObjs;
        }

        /// <summary>
        /// Appends the drawing objects for the recognized child elements of xe to bObjs.ObjList,
        /// using the same name dispatch as the instance ReadDrawBusinessObjs. As there, every child
        /// node must be an element.
        /// </summary>
        private static void AddToObjList(DrawBusinessObjs bObjs, XmlElement xe)
        {
            if (xe.HasChildNodes)
            {
                foreach (XmlElement v in xe.ChildNodes)
                {
                    switch (v.Name)
                    {
                        case ("Rgn"):
                            DrawRgn objRgn = ReadDrawRgn(v);
                            bObjs.ObjList.Add(objRgn);
                            break;
                        case ("TextRect"):
                            DrawTextRect objText = ReadDrawTextRect(v);
                            bObjs.ObjList.Add(objText);
                            break;
                        case ("PicRect"):
                            DrawPicRect objPic = ReadDrawPicRect(v);
                            bObjs.ObjList.Add(objPic);
                            break;
                        case ("Line"):
                            DrawLine objLine = ReadDrawLine(v);
                            bObjs.ObjList.Add(objLine);
                            break;
                        case ("Strip"):
                            DrawStrip strip = ReadDrawStrip(v);
                            bObjs.ObjList.Add(strip);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a region from its attributes. Only colors, border, print flags, names and ids are
        /// read; no position or size attributes are read for a region.
        /// </summary>
        private static DrawRgn ReadDrawRgn(XmlElement xe)
		{
			if (xe == null)
			{
				return null;
			}

            // Every attribute is read up front; an absent one gives an empty string, and the
            // checks below treat that as "use the default".
            string strBackColor = xe.GetAttribute("BackColor");
            string strBorderLineColor = xe.GetAttribute("BorderLineColor");
            string strBorderLineStyle = xe.GetAttribute("BorderLineStyle");
            string strBorderLineWidth = xe.GetAttribute("BorderLineWidth");
            string strEveryPagePrint = xe.GetAttribute("EveryPagePrint");
            string strIsPrint = xe.GetAttribute("IsPrint");
            string strIsPrintBorderLine = xe.GetAttribute("IsPrintBorderLine");
            string strName = xe.GetAttribute("Name");
            string strPageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            string strPrintID = xe.GetAttribute("PrintID");
            string strUniqueID = xe.GetAttribute("UniqueID");
            string strHasSetPrintData = xe.GetAttribute("HasSetPrintData");

            DrawRgn dR = new DrawRgn();

            if (!string.IsNullOrEmpty(strBackColor))
            {
                // Colors are stored as signed ARGB integers; for example, if StringToInt32 yields
                // -1, FromArgb gives opaque white (alpha, red, green and blue all 255).
                dR.BackColor = Color.FromArgb(DataTypeConverter.StringToInt32(strBackColor));
            }
            else
            {
                // Defaults when an attribute is missing are a white background, a black border and
                // a border width of 1.
                dR.BackColor = Color.White;
            }

            if (!string.IsNullOrEmpty(strBorderLineColor))
            {
                dR.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(strBorderLineColor));
            }
            else
            {
                dR.BorderLineColor = Color.Black;
            }

            // The style attribute is passed on even when empty; the fallback for that case lies in
            // DataTypeConverter.
            dR.BorderLineStyle = DataTypeConverter.StringToDashStyle(strBorderLineStyle);

            if (!string.IsNullOrEmpty(strBorderLineWidth))
            {
                dR.BorderLineWidth = DataTypeConverter.StringToInt32(strBorderLineWidth);
            }
            else
            {
                dR.BorderLineWidth = 1;
            }
            // The boolean flags have no presence check, so an empty string goes straight to
            // StringToBool.
            bool bEPP = DataTypeConverter.StringToBool(strEveryPagePrint);
            dR.EveryPagePrint = bEPP;

            dR.IsPrint = DataTypeConverter.StringToBool(strIsPrint);
            dR.IsPrintBorderLine = DataTypeConverter.StringToBool(strIsPrintBorderLine);

            dR.Name = strName;
            bool bPRP = DataTypeConverter.StringToBool(strPageRepeatPrint);
            dR.PageRepeatPrint = bPRP;

            dR.PrintID = strPrintID;

            if (!string.IsNullOrEmpty(strUniqueID))
            {
                dR.UniqueID = DataTypeConverter.StringToInt32(strUniqueID);
            }
            else
            {
                // A missing UniqueID gives 0.
                dR.UniqueID = 0;
            }

            //是否已经重新该对象的打印内容
            dR.HasSetPrintData = (bool)DataTypeConverter.StringToBool(strHasSetPrintData);

            return dR;
        }

        /// <summary>
        /// Builds a text rectangle. Position, size and text type go to the constructor first, and
        /// the styling, text, font and link attributes are then applied one by one.
        /// </summary>
        private static DrawTextRect ReadDrawTextRect(XmlElement xe)
		{
			if (xe == null)
			{
				return null;
			}

            string strColor = xe.GetAttribute("BackColor");
            string strBorderLineColor = xe.GetAttribute("BorderLineColor");
            string strBorderLineStyle = xe.GetAttribute("BorderLineStyle");
            string strBorderLineWidth = xe.GetAttribute("BorderLineWidth");
            string strEveryPagePrint = xe.GetAttribute("EveryPagePrint");
            string strHeight = xe.GetAttribute("Height");
            string strIsPrint = xe.GetAttribute("IsPrint");
            string strIsPrintBorderLine = xe.GetAttribute("IsPrintBorderLine");
            string strName = xe.GetAttribute("Name");
            string strPageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            string strPrintID = xe.GetAttribute("PrintID");
            string strTextType = xe.GetAttribute("Type");
            string strWidth = xe.GetAttribute("Width");

            // Missing Height or Width gives 0; the parsed values serve both the constructor and
            // RectWidth/RectHeight below.
            int nHeight = 0;
            if (!string.IsNullOrEmpty(strHeight))
            {
                nHeight = DataTypeConverter.StringToInt32(strHeight);
            }
            else
            {
                nHeight = 0;
            }
            int nWidth = 0;
            if (!string.IsNullOrEmpty(strWidth))
            {
                nWidth = DataTypeConverter.StringToInt32(strWidth);
            }
            else
            {
                nWidth = 0;
            }
            // ScrPoint is parsed once and used both for the constructor and for the ScrPoint
            // property further down.
            Point pt = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            TextType tt = DataTypeConverter.StingToTextType(strTextType);

            DrawTextRect dTR = new DrawTextRect(pt.X, pt.Y, nWidth, nHeight, tt);

            //背景色
            if (!string.IsNullOrEmpty(strColor))
            {
                dTR.BackColor = Color.FromArgb(DataTypeConverter.StringToInt32(strColor));
            }
            else
            {
                dTR.BackColor = Color.White;
            }

            if (!string.IsNullOrEmpty(strBorderLineColor))
            {
                dTR.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(strBorderLineColor));
            }
            else
            {
                dTR.BorderLineColor = Color.Black;
            }

            dTR.BorderLineStyle = DataTypeConverter.StringToDashStyle(strBorderLineStyle);

            if (!string.IsNullOrEmpty(strBorderLineWidth))
            {
                dTR.BorderLineWidth = DataTypeConverter.StringToInt32(strBorderLineWidth);
            }
            else
            {
                dTR.BorderLineWidth = 1;
            }
            //每个备用页重复打印该物体
            bool bEPP = DataTypeConverter.StringToBool(strEveryPagePrint);
            dTR.EveryPagePrint = bEPP;

            dTR.PrintID = strPrintID;
            //在该对象关联的备用页中，该对象是否要重复打印
            bool bPRP = DataTypeConverter.StringToBool(strPageRepeatPrint);
            dTR.PageRepeatPrint = bPRP;
            dTR.IsPrint = DataTypeConverter.StringToBool(strIsPrint);
            dTR.IsPrintBorderLine = DataTypeConverter.StringToBool(strIsPrintBorderLine);

            dTR.Name = strName;

            // Align has no presence check, unlike LineAlign, so an empty value is passed to
            // StringToAlign.
            dTR.Align = DataTypeConverter.StringToAlign(xe.GetAttribute("Align"));

            // This uses HasAttribute rather than an empty check, so a present but empty LineAlign
            // still goes to the converter; only an absent attribute gives StringAlignment.Near.
            if (xe.HasAttribute("LineAlign"))
            {
                dTR.LineAlign = DataTypeConverter.StringToLineAlign(xe.GetAttribute("LineAlign"));
            }
            else
            {
                dTR.LineAlign = StringAlignment.Near;
            }
            string strAngle = xe.GetAttribute("Angle");
            if (!string.IsNullOrEmpty(strAngle))
            {
                // Angle is an integer; a missing attribute gives 0.
                dTR.Angle = DataTypeConverter.StringToInt32(strAngle);
            }
            else
            {
                dTR.Angle = 0;
            }

            // Convert.ToUInt32 throws OverflowException for a negative size, which ends the whole
            // Read with null; the picture and strip readers cast with (uint) instead.
            dTR.RectWidth = System.Convert.ToUInt32(nWidth);
            dTR.RectHeight = System.Convert.ToUInt32(nHeight);
            dTR.ScrPoint = pt;

            string strText = xe.GetAttribute("Text");
            // An absent Text attribute and an empty one both give "".
            if (!string.IsNullOrEmpty(strText))
            {
                dTR.Text = (string)strText;
            }
            else
            {
                dTR.Text = "";
            }

            string strTextColor = xe.GetAttribute("TextColor");
            if (!string.IsNullOrEmpty(strTextColor))
            {
                dTR.TextColor = Color.FromArgb(DataTypeConverter.StringToInt32(strTextColor));
            }
            else
            {
                dTR.TextColor = Color.Black;
            }
            // The font text is passed as is, with no presence check; the result for a missing font
            // depends on StringToFont.
            dTR.TextFont = DataTypeConverter.StringToFont(xe.GetAttribute("TextFont"));
            string strUniqueID = xe.GetAttribute("UniqueID");

            if (!string.IsNullOrEmpty(strUniqueID))
            {
                dTR.UniqueID = DataTypeConverter.StringToInt32(strUniqueID);
            }
            else
            {
                dTR.UniqueID = 0;
            }

            //是否已经重新该对象的打印内容
            dTR.HasSetPrintData = (bool)DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            // IDVM and IdvmName are copied verbatim when present and become "" when absent.
            if (xe.HasAttribute("IDVM"))
            {
                dTR.IDVM = (string)xe.GetAttribute("IDVM");
            }
            else
            {
                dTR.IDVM = "";
            }

            if (xe.HasAttribute("IdvmName"))
            {
                dTR.IdvmName = (string)xe.GetAttribute("IdvmName");
            }
            else
            {
                dTR.IdvmName = "";
            }

            if (xe.HasAttribute("GroupIndex"))
            {
                // GroupIndex uses Convert.ToInt32, not DataTypeConverter, so a present but empty
                // or non-numeric value throws FormatException; only an absent attribute gives 0.
                dTR.GroupIndex = Convert.ToInt32(xe.GetAttribute("GroupIndex"));
            }
            else
            {
                dTR.GroupIndex = 0;
            }

            return dTR;
        }

        /// <summary>
        /// Builds a picture rectangle from position, size, styling and the image file name; there
        /// is no text, font or alignment.
        /// </summary>
        private static DrawPicRect ReadDrawPicRect(XmlElement xe)
		{
			if (xe == null)
			{
				return null;
			}

            // The point is parsed here for the constructor and parsed again from the same
            // attribute for the ScrPoint property below.
            Point pt = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            
            string strColor = xe.GetAttribute("BackColor");
            string strBorderLineColor = xe.GetAttribute("BorderLineColor");
            string strBorderLineStyle = xe.GetAttribute("BorderLineStyle");
            string strBorderLineWidth = xe.GetAttribute("BorderLineWidth");
            string strEveryPagePrint = xe.GetAttribute("EveryPagePrint");
            string strHeight = xe.GetAttribute("Height");
            string strIsPrint = xe.GetAttribute("IsPrint");
            string strIsPrintBorderLine = xe.GetAttribute("IsPrintBorderLine");
            string strName = xe.GetAttribute("Name");
            string strPageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            string strPrintID = xe.GetAttribute("PrintID");
            string strWidth = xe.GetAttribute("Width");

            int nHeight = 0;
            if (!string.IsNullOrEmpty(strHeight))
            {
                nHeight = DataTypeConverter.StringToInt32(strHeight);
            }
            else
            {
                nHeight = 0;
            }
            int nWidth = 0;
            if (!string.IsNullOrEmpty(strWidth))
            {
                nWidth = DataTypeConverter.StringToInt32(strWidth);
            }
            else
            {
                nWidth = 0;
            }

            // The constructor takes the point and size; the properties below then overwrite or add
            // the remaining values.
            DrawPicRect dTR = new DrawPicRect(pt.X, pt.Y, nWidth, nHeight);

            //背景色
            if (!string.IsNullOrEmpty(strColor))
            {
                dTR.BackColor = Color.FromArgb(DataTypeConverter.StringToInt32(strColor));
            }
            else

            {
                dTR.BackColor = Color.White;
            }
            if (!string.IsNullOrEmpty(strBorderLineColor))
            {
                dTR.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(strBorderLineColor));
            }
            else
            {
                dTR.BorderLineColor = Color.Black;
            }
            dTR.BorderLineStyle = DataTypeConverter.StringToDashStyle(strBorderLineStyle);
            if (!string.IsNullOrEmpty(strBorderLineWidth))
            {
                dTR.BorderLineWidth = DataTypeConverter.StringToInt32(strBorderLineWidth);
            }
            else
            {
                dTR.BorderLineWidth = 1;
            }
            
            //每个备用页重复打印该物体
            bool bEPP = DataTypeConverter.StringToBool(strEveryPagePrint);
            dTR.EveryPagePrint = bEPP;
            //在该对象关联的备用页中，该对象是否要重复打印
            bool bPRP = DataTypeConverter.StringToBool(strPageRepeatPrint);
            dTR.PageRepeatPrint = bPRP;
            dTR.PrintID = strPrintID;
            dTR.IsPrint = DataTypeConverter.StringToBool(strIsPrint);
            dTR.IsPrintBorderLine = DataTypeConverter.StringToBool(strIsPrintBorderLine);
            dTR.Name = strName;
            
            // The picture file name is stored exactly as written in the template; it is not
            // resolved or checked here.
            dTR.PicFileName = xe.GetAttribute("PicFileName");
            dTR.ScrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            // The plain (uint) cast does not reject negative values; in an unchecked context a
            // height of -1 becomes 4294967295.
            dTR.RectHeight = (uint)nHeight;
            dTR.RectWidth = (uint)nWidth;

            string strUniqueID = xe.GetAttribute("UniqueID");
            if (!string.IsNullOrEmpty(strUniqueID))
            {
                dTR.UniqueID = DataTypeConverter.StringToInt32(strUniqueID);
            }
            else
            {
                dTR.UniqueID = 0;
            }

            //是否已经重新该对象的打印内容
            dTR.HasSetPrintData = (bool)DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            if (xe.HasAttribute("IDVM"))
            {
                dTR.IDVM = (string)xe.GetAttribute("IDVM");
            }
            else
            {
                dTR.IDVM = "";
            }
            
            if (xe.HasAttribute("IdvmName"))
            {
                dTR.IdvmName = (string)xe.GetAttribute("IdvmName");
            }
            else
            {
                dTR.IdvmName = "";
            }

            if (xe.HasAttribute("GroupIndex"))
            {
                // As for text rectangles, a present GroupIndex must be numeric or Convert.ToInt32
                // throws.
                dTR.GroupIndex = Convert.ToInt32(xe.GetAttribute("GroupIndex"));
            }
            else
            {
                dTR.GroupIndex = 0;
            }

            return dTR;
        }

        /// <summary>
        /// Builds a line from its start and end points. It reads border color, style and width plus
        /// the print flags, but no background color and no IsPrintBorderLine.
        /// </summary>
        private static DrawLine ReadDrawLine(XmlElement xe)
		{
			if (xe == null)
			{
				return null;
			}
            Point ptStart = DataTypeConverter.StringToPoint(xe.GetAttribute("StartPoint"));
            Point ptEnd = DataTypeConverter.StringToPoint(xe.GetAttribute("EndPoint"));
           
            // The constructor takes the raw coordinates, and the StartPoint and EndPoint
            // properties are then set again from the same attributes.
            DrawLine dTR = new DrawLine(ptStart.X,ptStart.Y,ptEnd.X,ptEnd.Y);
            string strBorderLineColor = xe.GetAttribute("BorderLineColor");
            string strBorderLineStyle = xe.GetAttribute("BorderLineStyle");
            string strBorderLineWidth = xe.GetAttribute("BorderLineWidth");
            string strEveryPagePrint = xe.GetAttribute("EveryPagePrint");
            dTR.StartPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("StartPoint"));
            // A missing border color gives black, and a missing width gives 1.
            if (!string.IsNullOrEmpty(strBorderLineColor))
            {
                dTR.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(strBorderLineColor));
            }
            else
            {
                dTR.BorderLineColor = Color.Black;
            }
            dTR.BorderLineStyle = DataTypeConverter.StringToDashStyle(strBorderLineStyle);
            if (!string.IsNullOrEmpty(strBorderLineWidth))
            {
                dTR.BorderLineWidth = DataTypeConverter.StringToInt32(strBorderLineWidth);
            }
            else
            {
                dTR.BorderLineWidth = 1;
            }

            //每个备用页重复打印该物体
            bool bEPP = DataTypeConverter.StringToBool(strEveryPagePrint);
            dTR.EveryPagePrint = bEPP;

            dTR.EndPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("EndPoint"));
            //对象的标记号
            dTR.PrintID = xe.GetAttribute("PrintID");
            //在该对象关联的备用页中，该对象是否要重复打印
            bool bPRP = DataTypeConverter.StringToBool(xe.GetAttribute("PageRepeatPrint"));
            dTR.PageRepeatPrint = bPRP;

            dTR.IsPrint = DataTypeConverter.StringToBool(xe.GetAttribute("IsPrint"));
            dTR.Name = xe.GetAttribute("Name");

            // A missing UniqueID gives 0, the same as for the other element kinds.
            string strUniqueID = xe.GetAttribute("UniqueID");
            if (!string.IsNullOrEmpty(strUniqueID))
            {
                dTR.UniqueID =  DataTypeConverter.StringToInt32(strUniqueID);
            }
            else
            {
                dTR.UniqueID = 0;
            }

            //是否已经重新该对象的打印内容
            dTR.HasSetPrintData = (bool)DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            if (xe.HasAttribute("IDVM"))
            {
                dTR.IDVM = (string)xe.GetAttribute("IDVM");
            }
            else
            {
                dTR.IDVM = "";
            }

            if (xe.HasAttribute("IdvmName"))
            {
                dTR.IdvmName = (string)xe.GetAttribute("IdvmName");
            }
            else
            {
                dTR.IdvmName = "";
            }

            if (xe.HasAttribute("GroupIndex"))
            {
                dTR.GroupIndex = Convert.ToInt32(xe.GetAttribute("GroupIndex"));
            }
            else
            {
                dTR.GroupIndex = 0;
            }

            return dTR;
        }
        /// <summary>
        /// 解析成表格对象属性
        /// </summary>
        /// <param name="xe"></param>
        private DrawTableProperty ReadDrawTableProperty(XmlElement xe)
        {
            // Reads a TableProperty element: the element's own attributes are parsed as a text
            // rectangle and copied onto a new table object, then each child becomes a cell.
            if (xe == null)
            {
                return null;
            }

            // Reusing the text rectangle reader gives the table the same attribute defaults and
            // the same GroupIndex and size rules as a text rectangle.
            DrawTextRect drawTextRect=ReadDrawTextRect(xe);

            // The table is built from the parsed rectangle's point, Width(), Height() and Type,
            // and the other properties are then copied across one by one.
            DrawTableProperty drawTableProperty = new DrawTableProperty(drawTextRect.ScrPoint.X,drawTextRect.ScrPoint.Y,drawTextRect.Width(), drawTextRect.Height(), drawTextRect.Type);

            drawTableProperty.Align = drawTextRect.Align;
            drawTableProperty.Angle = drawTextRect.Angle;
            drawTableProperty.BackColor = drawTextRect.BackColor;
            drawTableProperty.BorderLineColor = drawTextRect.BorderLineColor;
            drawTableProperty.BorderLineStyle = drawTextRect.BorderLineStyle;
            drawTableProperty.BorderLineWidth = drawTextRect.BorderLineWidth;
            drawTableProperty.EveryPagePrint = drawTextRect.EveryPagePrint;
            drawTableProperty.HasSetPrintData = drawTextRect.HasSetPrintData;
            drawTableProperty.IDVM = drawTextRect.IDVM;
            drawTableProperty.IdvmName = drawTextRect.IdvmName;
            drawTableProperty.IsPrint = drawTextRect.IsPrint;
            drawTableProperty.IsPrintBorderLine = drawTextRect.IsPrintBorderLine;
            drawTableProperty.IsSelected = drawTextRect.IsSelected;
            drawTableProperty.LineAlign = drawTextRect.LineAlign;
            drawTableProperty.Name = drawTextRect.Name;
            drawTableProperty.PageRepeatPrint = drawTextRect.PageRepeatPrint;
            drawTableProperty.PrintID = drawTextRect.PrintID;
            drawTableProperty.ScrPoint = drawTextRect.ScrPoint;
            drawTableProperty.Text = drawTextRect.Text;
            drawTableProperty.TextColor = drawTextRect.TextColor;
            drawTableProperty.TextFont = drawTextRect.TextFont;
            drawTableProperty.Type = drawTextRect.Type;
            drawTableProperty.GroupIndex = drawTextRect.GroupIndex;
            // Every property the text rectangle reader sets is copied, so a new text attribute has
            // to be added both there and in this list.
            drawTableProperty.UniqueID = drawTextRect.UniqueID;


            if (xe.HasChildNodes)
            {
                // Each child is read as a text rectangle whatever its element name, and each child
                // node must be an element for the XmlElement cast to succeed.
                foreach (XmlElement v in xe.ChildNodes)
                {
                    DrawTextRect objText = ReadDrawTextRect(v);
                    drawTableProperty.subObjs.Add(objText);
                }
            }

            return drawTableProperty;
        }

        /// <summary>
        /// Builds a strip: the shared rectangle attributes plus three value colors, a parameter
        /// value and two extra spacing integers.
        /// </summary>
        private static DrawStrip ReadDrawStrip(XmlElement xe)
        {
            if (xe == null)
            {
                return null;
            }

            string strColor = xe.GetAttribute("BackColor");
            string strBorderLineColor = xe.GetAttribute("BorderLineColor");
            string strBorderLineStyle = xe.GetAttribute("BorderLineStyle");
            string strBorderLineWidth = xe.GetAttribute("BorderLineWidth");
            string strEveryPagePrint = xe.GetAttribute("EveryPagePrint");
            string strHeight = xe.GetAttribute("Height");
            string strIsPrint = xe.GetAttribute("IsPrint");
            string strIsPrintBorderLine = xe.GetAttribute("IsPrintBorderLine");
            string strName = xe.GetAttribute("Name");
            string strPageRepeatPrint = xe.GetAttribute("PageRepeatPrint");
            string strPrintID = xe.GetAttribute("PrintID");
            string strWidth = xe.GetAttribute("Width");
            string strRectDis = xe.GetAttribute("RectDis");
            string strParaRectWidth = xe.GetAttribute("ParaRectWidth");

            int nHeight = 0;
            if (!string.IsNullOrEmpty(strHeight))
            {
                nHeight = DataTypeConverter.StringToInt32(strHeight);
            }
            else
            {
                nHeight = 0;
            }
            int nWidth = 0;
            if (!string.IsNullOrEmpty(strWidth))
            {
                nWidth = DataTypeConverter.StringToInt32(strWidth);
            }
            else
            {
                nWidth = 0;
            }
            // As in the picture reader, the point is parsed here for the constructor and again
            // below for ScrPoint.
            Point pt = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            DrawStrip dStrip = new DrawStrip(pt.X, pt.Y, nWidth, nHeight);

            //背景色
            if (!string.IsNullOrEmpty(strColor))
            {
                dStrip.BackColor = Color.FromArgb(DataTypeConverter.StringToInt32(strColor));
            }
            else
            {
                dStrip.BackColor = Color.White;
            }

            if (!string.IsNullOrEmpty(strBorderLineColor))
            {
                dStrip.BorderLineColor = Color.FromArgb(DataTypeConverter.StringToInt32(strBorderLineColor));
            }
            else
            {
                dStrip.BorderLineColor = Color.Black;
            }

            // Missing value colors fall back to black for the normal color, red for the low color
            // and blue for the high color.
            string strNormalColor = xe.GetAttribute("NormalColor");
            if (!string.IsNullOrEmpty(strNormalColor))
            {
                dStrip.NormalColor = Color.FromArgb(DataTypeConverter.StringToInt32(strNormalColor));
            }
            else
            {
                dStrip.NormalColor = Color.Black;
            }

            string strLowColor = xe.GetAttribute("LowValueColor");
            if (!string.IsNullOrEmpty(strLowColor))
            {
                dStrip.LowValueColor = Color.FromArgb(DataTypeConverter.StringToInt32(strLowColor));
            }
            else
            {
                dStrip.LowValueColor = Color.Red;
            }

            string strHighColor = xe.GetAttribute("HighValueColor");
            if (!string.IsNullOrEmpty(strHighColor))
            {
                dStrip.HighValueColor = Color.FromArgb(DataTypeConverter.StringToInt32(strHighColor));
            }
            else
            {
                dStrip.HighValueColor = Color.Blue;
            }

            dStrip.BorderLineStyle = DataTypeConverter.StringToDashStyle(strBorderLineStyle);

            if (!string.IsNullOrEmpty(strBorderLineWidth))
            {
                dStrip.BorderLineWidth = DataTypeConverter.StringToInt32(strBorderLineWidth);
            }
            else
            {
                dStrip.BorderLineWidth = 1;
            }
            //每个备用页重复打印该物体
            bool bEPP = DataTypeConverter.StringToBool(strEveryPagePrint);
            dStrip.EveryPagePrint = bEPP;
            //在该对象关联的备用页中，该对象是否要重复打印
            bool bPRP = DataTypeConverter.StringToBool(strPageRepeatPrint);
            dStrip.PageRepeatPrint = bPRP;

            dStrip.PrintID = strPrintID;

            dStrip.IsPrint = DataTypeConverter.StringToBool(strIsPrint);
            dStrip.IsPrintBorderLine = DataTypeConverter.StringToBool(strIsPrintBorderLine);

            dStrip.Name = strName;
            // ParamValue has no presence check, so an empty attribute is passed straight to
            // StringToInt32.
            dStrip.ParamValue = DataTypeConverter.StringToInt32(xe.GetAttribute("ParamValue"));
            dStrip.ScrPoint = DataTypeConverter.StringToPoint(xe.GetAttribute("ScrPoint"));
            // The sizes are cast with (uint) in the same way as in the picture reader.
            dStrip.RectHeight = (uint)nHeight;
            dStrip.RectWidth = (uint)nWidth;

            string strUniqueID = xe.GetAttribute("UniqueID");
            if (!string.IsNullOrEmpty(strUniqueID))
            {
                dStrip.UniqueID = DataTypeConverter.StringToInt32(strUniqueID);
            }
            else
            {
                dStrip.UniqueID = 0;
            }
            // Missing RectDis or ParaRectWidth gives 0.
            if (!string.IsNullOrEmpty(strRectDis))
            {
                dStrip.RectDis = DataTypeConverter.StringToInt32(strRectDis);
            }
            else
            {
                dStrip.RectDis = 0;
            }
            if (!string.IsNullOrEmpty(strParaRectWidth))
            {
                dStrip.ParaRectWidth = DataTypeConverter.StringToInt32(strParaRectWidth);
            }
            else
            {
                dStrip.ParaRectWidth = 0;
            }

            //是否已经重新该对象的打印内容
            dStrip.HasSetPrintData = (bool)DataTypeConverter.StringToBool(xe.GetAttribute("HasSetPrintData"));

            if (xe.HasAttribute("IDVM"))
            {
                dStrip.IDVM = (string)xe.GetAttribute("IDVM");
            }
            else
            {
                dStrip.IDVM = "";
            }

            if (xe.HasAttribute("IdvmName"))
            {
                dStrip.IdvmName = (string)xe.GetAttribute("IdvmName");
            }
            else
            {
                dStrip.IdvmName = "";
            }

            if (xe.HasAttribute("GroupIndex"))
            {
                // As in the other readers, a present GroupIndex must be numeric or Convert.ToInt32
                // throws.
                dStrip.GroupIndex = Convert.ToInt32(xe.GetAttribute("GroupIndex"));
            }
            else
            {
                dStrip.GroupIndex = 0;
            }

            return dStrip;
        }

        /// <summary>
        /// Turns the children of the template root into a list of drawing objects, one entry for
        /// each child with a recognized name. A null element gives null.
        /// </summary>
        private ArrayList ReadObjList(XmlElement xe)
		{
            ArrayList objList = new ArrayList();
			if (objList == null || xe == null)
			{
				return null;
			}
			else
			{
                // Each child node is cast to XmlElement, so a comment or other non-element node
                // directly under the root throws, and Read then returns null.
                foreach (XmlElement v in xe.ChildNodes)
                {
                    //v is Object
                    ReadObj(objList, v);
                }
			}
            return objList;
        }

        /// <summary>
        /// Adds the object for one element to template, chosen by element name. For example, root
        /// children Line, Foo and TextRect give a list of two entries: a DrawLine followed by a
        /// DrawTextRect.
        /// </summary>
        private void ReadObj(ArrayList template, XmlElement xe)
        {
            switch (xe.Name)
            {
                case ("Rgn"):
                    DrawRgn drawRgn = ReadDrawRgn(xe);
                    template.Add(drawRgn);
                    break;
                case ("TextRect"):
                    DrawTextRect drawRect = ReadDrawTextRect(xe);
                    template.Add(drawRect);
                    break;
                case ("PicRect"):
                    DrawPicRect drawPicRect = ReadDrawPicRect(xe);
                    template.Add(drawPicRect);
                    break;
                case ("Line"):
                    DrawLine drawLine = ReadDrawLine(xe);
                    template.Add(drawLine);	
                    break;
                // At this top level, groups and tables are read as well; inside a group, only the
                // five simple kinds are read.
                case ("BusinessObjs"):
                    DrawBusinessObjs drawObjs = ReadDrawBusinessObjs(xe);
                    template.Add(drawObjs);
                    break;
                case("TableProperty"):
                    // ReadDrawTableProperty is an instance method, which makes ReadObj and
                    // ReadObjList instance methods too, unlike the static element readers.
                    DrawTableProperty tableObject = ReadDrawTableProperty(xe);
                    template.Add(tableObject);
                    break;
                case ("Strip"):
                    DrawStrip strip = ReadDrawStrip(xe);
                    template.Add(strip);
                    break;
                // Unrecognized element names add nothing, so the list can be shorter than the
                // number of root children.
                default:
                    break;
            }
        }
	}
}
