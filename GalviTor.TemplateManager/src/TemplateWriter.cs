/*
 * Builds an XML template document in memory and writes it to disk. A Template root element,
 * created fresh or taken from a loaded file, holds header attributes from TplHeadInfo and one
 * child element per drawing object, with BusinessObjs and TableProperty elements nesting their own
 * children. Create or Load must run first, since most public write methods return silently while
 * root is null. Objects are routed to their writer by their exact runtime type name, and Save
 * persists the document to a path, by default the one kept from the constructor, Create(string) or
 * Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using GalviTor.Common;
using GalviTor.DrawObjs;

namespace GalviTor.TemplateManager
{
	//负责写配置文件
	public class TemplateWriter
	{
		/// <summary>
		/// Path used by the parameterless Save; it stays null after the default constructor until
		/// the other constructor, Create(string) or Load sets it, and until then Save() writes
		/// nothing.
		/// </summary>
		private string docName;
		/// <summary>
		/// The Template element that every write appends to or sets attributes on; null until
		/// Create or Load runs.
		/// </summary>
		private XmlElement root;
		/// <summary>
		/// The document being built; every new element is created from it so it can be appended
		/// under root.
		/// </summary>
		private XmlDocument xmlDoc;

		#region --- Constructor and Create Methods ---
        /// <summary>
        /// Leaves the document unset; call Create, Create(string) or Load before writing.
        /// </summary>
        public TemplateWriter()
        {
        }

		/// <summary>
		/// Opens the file if it exists, otherwise starts a blank document in memory without
		/// prompting; nothing is written to disk until Save.
		/// </summary>
		public TemplateWriter(string docName)
		{
			this.docName = docName;

			FileInfo file = new FileInfo(docName);
			if(file.Exists)
				Load(docName);
			else
				Create();
		}

		/// <summary>
		/// Replaces any current document with one holding only a utf-8 declaration and an empty
		/// Template root. docName is left unchanged, and any error is logged instead of thrown.
		/// </summary>
		public void Create()
		{
			try
			{
				xmlDoc = new XmlDocument();

				XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
				xmlDoc.AppendChild(xmlDec);
				
				root = xmlDoc.CreateElement("Template");
				// Keeps the root from being saved as a self-closing element, so it gets a start
				// and end tag pair even with no children.
				root.IsEmpty = false;
				xmlDoc.AppendChild(root);
			}
			catch(Exception ex)
			{
                ExceptionLog.WriteToLogFile(ex);
			}
		}

		/// <summary>
		/// Starts a new blank document for docName; for an existing file the user must confirm
		/// overwriting, and on Cancel both docName and the current document stay as they were. A
		/// null or empty name is ignored.
		/// </summary>
		public void Create(string docName)
		{
			if(docName == null || docName.Length == 0)
				return;

			FileInfo file = new FileInfo(docName);
			if(file.Exists)
			{
                // Button2 makes Cancel the default, so pressing Enter keeps the existing file.
                DialogResult Result = MessageBox.Show(
                    ResourceManager.GetString("FileExist"),
                    ResourceManager.GetString("OverrideOrNot"),
					MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

				if(DialogResult.OK == Result)
				{
					this.docName = docName;
					Create();
				}
			}
			else
			{
				this.docName = docName;
				Create();
			}
		}

		/// <summary>
		/// Reads an existing file into xmlDoc and takes its top element as root. For a missing file
		/// the user is asked whether to start a new document, and Cancel leaves everything
		/// unchanged. Parse errors from XmlDocument.Load are not caught here.
		/// </summary>
		public void Load(string docName)
		{
			if(docName == null || docName.Length == 0)
				return;

			FileInfo file = new FileInfo(docName);
			if(file.Exists)
			{
				this.docName = docName;
				xmlDoc = new XmlDocument();
				// With no resolver, external resources such as DTDs referenced by the file are not
				// fetched while loading.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(docName);
				// root is whatever the file's top element is; its name is not checked against
				// Template.
				root = xmlDoc.DocumentElement;
			}
			else
			{
                DialogResult Result = MessageBox.Show("Do you want to create a new document?",
                    "Files Not Exits", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
				if(DialogResult.OK == Result)
				{
					this.docName = docName;
					Create();
				}
			}
		}
        #endregion

        #region --- Save Methods ---
        /// <summary>
        /// Writes to the stored docName; does nothing if none was set.
        /// </summary>
        public void Save()
		{
			Save(docName);
		}
		
		/// <summary>
		/// Saves to the given path without changing the stored docName; a null or empty path is
		/// ignored.
		/// </summary>
		public void Save(string docName)
		{
			if(docName == null || docName.Length == 0)
				return;

			xmlDoc.Save(docName);
		}
        #endregion

        #region --- Write Methods ---
        /// <summary>
        /// Copies the header onto the root as attributes, doing nothing when the template name is
        /// empty or no document exists. Enums and bools go through ToString, so true becomes True.
        /// </summary>
        public void WriteTemplateInfo(TplHeadInfo tplHeadInfo)
        {
            if (tplHeadInfo.TemplateName == null || tplHeadInfo.TemplateName.Length == 0 || root == null)
                return;

            root.SetAttribute("Name", tplHeadInfo.TemplateName);
            root.SetAttribute("PaperType", tplHeadInfo.PaperType.ToString());
            root.SetAttribute("PaperSize", tplHeadInfo.PaperSize.ToString());
            root.SetAttribute("IsOnePageTwoReport", tplHeadInfo.IsOnePageTwoReport.ToString());
            root.SetAttribute("PrintType", tplHeadInfo.PrintType.ToString());
            root.SetAttribute("Direction", tplHeadInfo.Direction.ToString());
            root.SetAttribute("EnableGroupIndex", tplHeadInfo.EnableGroupIndex.ToString());
            // IsChanged is written as True on every header write, whatever the header holds.
            root.SetAttribute("IsChanged", "True");
        }


        /// <summary>
        /// Each public single-object writer appends one element directly under root after checking
        /// that the object and the document exist.
        /// </summary>
        public void WriteObj(DrawObject obj)
        {
            if (obj == null || root == null)
            {
                return;
            }
            WriteObj(obj, root);
        }

        public void WriteObj(DrawRgn rgn)
        {
            if (rgn == null || root == null)
            {
                return;
            }
            WriteObj(rgn, root);
        }

        public void WriteObj(DrawLine line)
        {
            if (line == null || root == null)
            {
                return;
            }
            WriteObj(line, root);
        }

        public void WriteObj(DrawTextRect text)
        {
            if (text == null || root == null)
            {
                return;
            }
            WriteObj(text, root);
        }

        public void WriteObj(DrawPicRect pic)
        {
            if (pic == null || root == null)
            {
                return;
            }
            WriteObj(pic, root);
        }

        /// <summary>
        /// Appends a BusinessObjs group under root, with one child per object in bObjs.ObjList in
        /// list order.
        /// </summary>
        public void WriteObj(DrawBusinessObjs bObjs)
        {
            WriteObj(bObjs, root);
        }

        /// <summary>
        /// Replaces the stored group whose TypeName matches bObjs.TypeName with a freshly written
        /// one. The new element is appended after all other children, so the group moves to the end
        /// of the template; when no match exists nothing is written.
        /// </summary>
        public void RefreshBsObj(DrawBusinessObjs bObjs)
        {
            XmlNode bsNode = GetNodeOfBsObj(bObjs);
            if (bsNode == null)
            {
                return;
            }
            root.RemoveChild(bsNode);

            XmlElement xeNewBObjs = xmlDoc.CreateElement("BusinessObjs");
            xeNewBObjs.SetAttribute("PaperType", bObjs.Paper.ToString());
            xeNewBObjs.SetAttribute("TypeName", bObjs.TypeName);

            // Same dispatch as WriteObjList: the exact type name picks the writer, and any other
            // type shows an error box and is skipped while the loop goes on.
            foreach (DrawObject obj in bObjs.ObjList)
            {
                Type t = obj.GetType();
                switch (t.Name)
                {
                    case "DrawLine":
                        DrawLine line = obj as DrawLine;
                        WriteObj(line, xeNewBObjs);
                        break;
                    case "DrawRgn":
                        DrawRgn rgn = obj as DrawRgn;
                        WriteObj(rgn, xeNewBObjs);
                        break;
                    case "DrawTextRect":
                        DrawTextRect text = obj as DrawTextRect;
                        WriteObj(text, xeNewBObjs);
                        break;
                    case "DrawPicRect":
                        DrawPicRect pic = obj as DrawPicRect;
                        WriteObj(pic, xeNewBObjs);
                        break;
                    case "DrawStrip":
                        DrawStrip strip = obj as DrawStrip;
                        WriteObj(strip, xeNewBObjs);
                        break;
                    default:
                        MessageBox.Show("Control type error!");
                        break;
                }
            }
            root.AppendChild(xeNewBObjs);
        }

        /// <summary>
        /// Looks only at BusinessObjs elements directly under root and returns the first whose
        /// TypeName matches, or null; with duplicate TypeNames the later ones are never found.
        /// </summary>
        private XmlNode GetNodeOfBsObj(DrawBusinessObjs bObjs)
        {
            XmlNode SearchedNode = null;
            XmlNodeList nl = root.SelectNodes("BusinessObjs");
            foreach (XmlNode xNode in nl)
            {
                XmlElement xe = xNode as XmlElement;
                if (xe != null && xe.GetAttribute("TypeName") == bObjs.TypeName)
                {
                    SearchedNode = xNode;
                    break;
                }
            }
            return SearchedNode;
        }

        /// <summary>
        /// Writes only the table's PaperType and TypeName; no child objects are written for a
        /// table.
        /// </summary>
        public void WriteObj(DrawTable drawTable)
        {
            WriteObj(drawTable, root);
        }

        /// <summary>
        /// Called only from WriteTempObjList for DrawTableProperty items; the element goes directly
        /// under root.
        /// </summary>
        private void WriteObj(DrawTableProperty drawTableProp)
        {
            WriteObj(drawTableProp, root);
        }

        /// <summary>
        /// Called only from WriteTempObjList for top-level DrawStrip items; the element goes
        /// directly under root.
        /// </summary>
        private void WriteObj(DrawStrip strip)
        {
            WriteObj(strip, root);
        }
        #endregion

        #region --- Interface Method For Project ED ---
        /// <summary>
        /// Builds a whole template file in one call: discards the current document, writes the
        /// header, writes each item of template in order and saves to docName. Returns false on
        /// invalid arguments or when a step throws, after logging the exception. The stored docName
        /// is not updated, so a later Save() still targets the earlier path.
        /// </summary>
        public bool Write(ArrayList template, string docName, TplHeadInfo tplHeadInfo)
        {
            bool bResult = false;

            if (template == null || docName == null || docName.Length == 0 || tplHeadInfo.TemplateName == null || tplHeadInfo.TemplateName.Length == 0)
                return false;

            try
            {
                Create();
                WriteTemplateInfo(tplHeadInfo);
                WriteTempObjList(template);
                Save(docName);
                // Set only after Save returns, so true means the file was written.
                bResult = true;
            }
            catch (Exception ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }

            return bResult;
        }

        /// <summary>
        /// Writes the attributes shared by every drawing object. Colors are stored as signed ARGB
        /// integers, so opaque red (alpha 255, red 255, green and blue 0) becomes -65536.
        /// </summary>
        private void WriteObjAttributes(XmlElement xe, DrawObject obj)
        {
            if (xe == null || obj == null)
                return;

            xe.SetAttribute("BorderLineColor", obj.BorderLineColor.ToArgb().ToString());
            xe.SetAttribute("BorderLineStyle", obj.BorderLineStyle.ToString());
            xe.SetAttribute("BorderLineWidth", obj.BorderLineWidth.ToString());
            xe.SetAttribute("EveryPagePrint", obj.EveryPagePrint.ToString());
            xe.SetAttribute("IsPrint", obj.IsPrint.ToString());
            xe.SetAttribute("Name", obj.Name);
            xe.SetAttribute("PageRepeatPrint", obj.PageRepeatPrint.ToString());
            xe.SetAttribute("PrintID", obj.PrintID);
            xe.SetAttribute("IDVM", obj.IDVM);
            xe.SetAttribute("IdvmName", obj.IdvmName);
            xe.SetAttribute("UniqueID", obj.UniqueID.ToString());
            xe.SetAttribute("HasSetPrintData", obj.HasSetPrintData.ToString());
            xe.SetAttribute("GroupIndex", obj.GroupIndex.ToString());
        }

        /// <summary>
        /// Adds the region attributes after the shared ones; the DrawObject cast picks the base
        /// overload instead of calling this method again.
        /// </summary>
        private void WriteObjAttributes(XmlElement xe, DrawRgn rgn)
        {
            if (xe == null || rgn == null)
                return;

            WriteObjAttributes(xe, (DrawObject)rgn);
            xe.SetAttribute("BackColor", rgn.BackColor.ToArgb().ToString());
            xe.SetAttribute("IsPrintBorderLine", rgn.IsPrintBorderLine.ToString());
        }

        /// <summary>
        /// Fallback writer: an Object element with only the shared attributes.
        /// </summary>
        private void WriteObj(DrawObject drawObj, XmlNode parentNode)
        {
            if (drawObj == null || parentNode == null) 
            {
                return;
            }

            XmlElement xeNewDrawObj = xmlDoc.CreateElement("Object");

            //赋值
            WriteObjAttributes(xeNewDrawObj, drawObj);
            parentNode.AppendChild(xeNewDrawObj);
        }

        private void WriteObj(DrawRgn rgn, XmlNode parentNode)
        {
            if ((rgn == null) || (parentNode == null))
                return;

            //xeNewRgn用于应对写节点，写节点时需要先写节点属性，再赋它的值
            XmlElement xeNewRgn = xmlDoc.CreateElement("Rgn");

            //赋值
            WriteObjAttributes(xeNewRgn, rgn);
            parentNode.AppendChild(xeNewRgn);
        }

        private void WriteObj(DrawLine line, XmlNode parentNode)
        {
            if (line == null || parentNode == null)
                return;

            // A line gets only the shared attributes, hence the DrawObject cast below, plus its
            // two end points as strings.
            XmlElement xeNewLine = xmlDoc.CreateElement("Line");

            //赋值
            WriteObjAttributes(xeNewLine, (DrawObject)line);
            xeNewLine.SetAttribute("StartPoint", DataTypeConverter.PointToString(line.StartPoint));
            xeNewLine.SetAttribute("EndPoint", DataTypeConverter.PointToString(line.EndPoint));
            parentNode.AppendChild(xeNewLine);
        }

        /// <summary>
        /// A text box carries region attributes plus alignment, angle, color, font and the text
        /// itself; RectHeight and RectWidth are stored as Height and Width.
        /// </summary>
        private void WriteObj(DrawTextRect text, XmlNode parentNode)
        {
            if (text == null || parentNode == null)
                return;

            XmlElement xeNewText = xmlDoc.CreateElement("TextRect");

            //赋值
            WriteObjAttributes(xeNewText, (DrawRgn)text);
            xeNewText.SetAttribute("Align", text.Align.ToString());
            xeNewText.SetAttribute("LineAlign", text.LineAlign.ToString());
            xeNewText.SetAttribute("Angle", text.Angle.ToString());
            xeNewText.SetAttribute("Height", text.RectHeight.ToString());
            xeNewText.SetAttribute("ScrPoint", DataTypeConverter.PointToString(text.ScrPoint));
            xeNewText.SetAttribute("TextColor", text.TextColor.ToArgb().ToString());
            xeNewText.SetAttribute("Text", text.Text);
            xeNewText.SetAttribute("TextFont", DataTypeConverter.FontToString(text.TextFont));
            xeNewText.SetAttribute("Width", text.RectWidth.ToString());
            xeNewText.SetAttribute("Type", text.Type.ToString());
            parentNode.AppendChild(xeNewText);
        }

        /// <summary>
        /// A picture stores its image file name, not the image data, together with position and
        /// size.
        /// </summary>
        private void WriteObj(DrawPicRect pic, XmlNode parentNode)
        {
            XmlElement xeNewPic = xmlDoc.CreateElement("PicRect");

            //赋值
            WriteObjAttributes(xeNewPic, (DrawRgn)pic);
            xeNewPic.SetAttribute("PicFileName", pic.PicFileName);
            xeNewPic.SetAttribute("Height", pic.RectHeight.ToString());
            xeNewPic.SetAttribute("ScrPoint", DataTypeConverter.PointToString(pic.ScrPoint));
            xeNewPic.SetAttribute("Width", pic.RectWidth.ToString());
            parentNode.AppendChild(xeNewPic);
        }

        /// <summary>
        /// A strip stores its value, its colors for normal, low and high values, and its size and
        /// spacing.
        /// </summary>
        private void WriteObj(DrawStrip strip, XmlNode parentNode)
        {
            XmlElement xeNewStrip = xmlDoc.CreateElement("Strip");
            WriteObjAttributes(xeNewStrip, (DrawRgn)strip);
            xeNewStrip.SetAttribute("ParamValue", strip.ParamValue.ToString());
            xeNewStrip.SetAttribute("Height", strip.RectHeight.ToString());
            xeNewStrip.SetAttribute("ScrPoint", DataTypeConverter.PointToString(strip.ScrPoint));
            xeNewStrip.SetAttribute("Width", strip.RectWidth.ToString());
            xeNewStrip.SetAttribute("NormalColor", strip.NormalColor.ToArgb().ToString());
            xeNewStrip.SetAttribute("LowValueColor", strip.LowValueColor.ToArgb().ToString());
            xeNewStrip.SetAttribute("HighValueColor", strip.HighValueColor.ToArgb().ToString());
            xeNewStrip.SetAttribute("RectDis", strip.RectDis.ToString());
            xeNewStrip.SetAttribute("ParaRectWidth", strip.ParaRectWidth.ToString());
            parentNode.AppendChild(xeNewStrip);
        }

        /// <summary>
        /// The TypeName written here is the key GetNodeOfBsObj later matches when a group is
        /// refreshed.
        /// </summary>
        private void WriteObj(DrawBusinessObjs bObjs, XmlNode parentNode)
        {
            XmlElement xeNewBObjs = xmlDoc.CreateElement("BusinessObjs");

            xeNewBObjs.SetAttribute("PaperType", bObjs.Paper.ToString());
            xeNewBObjs.SetAttribute("TypeName", bObjs.TypeName);

            WriteObjList(bObjs.ObjList, xeNewBObjs);
            parentNode.AppendChild(xeNewBObjs);
        }

        /// <summary>
        /// Writes each object as a child of the given element, chosen by exact runtime type name,
        /// so a subclass of a listed type falls to the default case instead of its parent's writer.
        /// Business groups and table properties are not accepted at this level.
        /// </summary>
        private void WriteObjList(List<DrawObject> objList, XmlElement xeNewBObjs)
        {
            foreach (DrawObject drawObj in objList)
            {
                Type t = drawObj.GetType();
                switch (t.Name)
                {
                    case "DrawLine":
                        DrawLine line = drawObj as DrawLine;
                        WriteObj(line, xeNewBObjs);
                        break;
                    case "DrawRgn":
                        DrawRgn rgn = drawObj as DrawRgn;
                        WriteObj(rgn, xeNewBObjs);
                        break;
                    case "DrawTextRect":
                        DrawTextRect text = drawObj as DrawTextRect;
                        WriteObj(text, xeNewBObjs);
                        break;
                    case "DrawPicRect":
                        DrawPicRect pic = drawObj as DrawPicRect;
                        WriteObj(pic, xeNewBObjs);
                        break;
                    case "DrawStrip":
                        DrawStrip strip = drawObj as DrawStrip;
                        WriteObj(strip, xeNewBObjs);
                        break;
                    // An unknown type interrupts with a message box, but the loop continues with
                    // the next object.
                    default:
                        MessageBox.Show("Control type error!");
                        break;
                }
            }
        }

        private void WriteObj(DrawTable drawTable, XmlNode parentNode)
        {
            XmlElement xeNewTable = xmlDoc.CreateElement("Table");
            xeNewTable.SetAttribute("PaperType", drawTable.Paper.ToString());
            xeNewTable.SetAttribute("TypeName", drawTable.TypeName);
            parentNode.AppendChild(xeNewTable);
        }

        /// <summary>
        /// Writes the table property like a text box, then nests its sub-objects inside it.
        /// </summary>
        private void WriteObj(DrawTableProperty drawTableProp, XmlNode parentNode)
        {
            XmlElement xeNewTableProp = xmlDoc.CreateElement("TableProperty");

            //赋值
            WriteObjAttributes(xeNewTableProp, (DrawRgn)drawTableProp);
            xeNewTableProp.SetAttribute("Align", drawTableProp.Align.ToString());
            xeNewTableProp.SetAttribute("LineAlign", drawTableProp.LineAlign.ToString());
            xeNewTableProp.SetAttribute("Angle", drawTableProp.Angle.ToString());
            xeNewTableProp.SetAttribute("Height", drawTableProp.RectHeight.ToString());
            xeNewTableProp.SetAttribute("ScrPoint", DataTypeConverter.PointToString(drawTableProp.ScrPoint));
            xeNewTableProp.SetAttribute("TextColor", drawTableProp.TextColor.ToArgb().ToString());
            xeNewTableProp.SetAttribute("Text", drawTableProp.Text);
            xeNewTableProp.SetAttribute("TextFont", DataTypeConverter.FontToString(drawTableProp.TextFont));
            xeNewTableProp.SetAttribute("Width", drawTableProp.RectWidth.ToString());
            xeNewTableProp.SetAttribute("Type", drawTableProp.Type.ToString());

            // Sub-objects become children of this element, not of root.
            WriteObjList(drawTableProp.subObjs, xeNewTableProp);
            parentNode.AppendChild(xeNewTableProp);
        }

        /// <summary>
        /// Top-level dispatcher used by Write: items go through the root-level writers, which also
        /// accept business groups and table properties besides the leaf types. A null list writes
        /// nothing.
        /// </summary>
        private void WriteTempObjList(ArrayList objList)
        {
            if (objList == null)
            {
                return;
            }
            for (int i = 0; i < objList.Count; i++)
            {
                Type t = objList[i].GetType();
                switch (t.Name)
                {
                    case "DrawLine":
                        DrawLine line = objList[i] as DrawLine;
                        WriteObj(line);
                        break;
                    case "DrawRgn":
                        DrawRgn rgn = objList[i] as DrawRgn;
                        WriteObj(rgn);
                        break;
                    case "DrawTextRect":
                        DrawTextRect text = objList[i] as DrawTextRect;
                        WriteObj(text);
                        break;
                    case "DrawPicRect":
                        DrawPicRect pic = objList[i] as DrawPicRect;
                        WriteObj(pic);
                        break;
                    case "DrawBusinessObjs":
                        DrawBusinessObjs bObjs = objList[i] as DrawBusinessObjs;
                        WriteObj(bObjs);
                        break;
                    case "DrawTableProperty":
                        DrawTableProperty tableProp = objList[i] as DrawTableProperty;
                        WriteObj(tableProp);
                        break;
                    case "DrawStrip":
                        DrawStrip strip = objList[i] as DrawStrip;
                        WriteObj(strip);
                        break;
                    default:
                        MessageBox.Show("Control type error!");
                        break;
                }
            }
        }
        #endregion
    }
}
