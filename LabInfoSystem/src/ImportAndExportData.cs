/*
 * Moves DataTable and DataSet contents to and from XML files and asks the user for a file path
 * through standard dialogs. Each export serializes the data with its inline schema into a UTF-16
 * memory buffer, decodes the buffer back into a string, trims it and writes it as one line with a
 * StreamWriter. The import reads that schema back, so column types survive the round trip.
 * Failures of the SystemException family are logged through ExceptionLog and reported as false
 * rather than thrown. Two column helpers set captions from a name array and compare the column
 * layouts of two tables.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using LabInfoSystem.TechPlatform.ExceptionHandle;


namespace LabInfoSystem
{
       public class ImportAndExportData
        {
            public static bool ExportToXmlFile(DataTable Table, string filename)
            {
                MemoryStream AmS = null;
                XmlTextWriter myXmlTextWriter = null;
                // The existing file is deleted before the try block, so an error while deleting it
                // reaches the caller instead of being logged and returned as false.
                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }
                try
                {
                    AmS = new MemoryStream();
                    // The writer encodes into the memory stream as UTF-16, which is why the bytes
                    // are decoded below with UnicodeEncoding.
                    myXmlTextWriter = new XmlTextWriter(AmS, Encoding.Unicode);
                    Table.WriteXml(myXmlTextWriter, XmlWriteMode.WriteSchema);
                    int count = (int)AmS.Length;

                    byte[] myByteArray = new Byte[count];
                    // Writing leaves the stream position at the end, so it has to be reset before
                    // the bytes can be read back.
                    AmS.Seek(0, SeekOrigin.Begin);//将文件指针设置为文件流的开头

                    AmS.Read(myByteArray, 0, count);//读取数据
                    UnicodeEncoding uniEncoding = new UnicodeEncoding();
                    // A StreamWriter created from a path writes UTF-8 by default, not UTF-16, and
                    // replaces any existing file content; WriteLine adds a trailing line break.
                    StreamWriter sWriter = new StreamWriter(filename);
                    sWriter.WriteLine(uniEncoding.GetString(myByteArray, 0, myByteArray.Length).Trim());
                    sWriter.Close();

                }
                catch (SystemException ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                    return false;
                }
                finally
                {
                    // The XML writer is closed here on both success and failure; it was built over
                    // the memory stream, so the file itself is written only through sWriter.
                    if (myXmlTextWriter != null)
                    {
                        myXmlTextWriter.Close();
                    }
                }
                return true;
            }
            /// <summary>
            /// Exports a whole DataSet with its schema; here the existing file is deleted inside
            /// the try block, so a failure to delete it is logged and returns false.
            /// </summary>
            public static bool ExportToXmlFile(DataSet ds, string fileName,bool IsShowNotice,string NoticeText)
            {
                MemoryStream AmS = null;
                XmlTextWriter myXmlTextWriter = null;
               
                try
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                    AmS = new MemoryStream();
                    myXmlTextWriter = new XmlTextWriter(AmS, Encoding.Unicode);
                    ds.WriteXml(myXmlTextWriter, XmlWriteMode.WriteSchema);
                    int count = (int)AmS.Length;
                    byte[] myByteArray = new Byte[count];
                    AmS.Seek(0, SeekOrigin.Begin);//将文件指针设置为文件流的开头
                    AmS.Read(myByteArray, 0, count);//读取数据
                    UnicodeEncoding uniEncoding = new UnicodeEncoding();
                    StreamWriter sWriter = new StreamWriter(fileName);
                    sWriter.WriteLine(uniEncoding.GetString(myByteArray, 0, myByteArray.Length).Trim());
                    sWriter.Close();
               
                }
                catch (SystemException ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                    return false;
                }
                finally
                {
                    if (myXmlTextWriter != null)
                    {
                        myXmlTextWriter.Close();
                    }
                }
                return true;
            }

            /// <summary>
            /// Unlike the other DataSet export, this one does not delete the file first, though the
            /// StreamWriter still replaces its content, and it writes an XML declaration line
            /// before the serialized data.
            /// </summary>
            public static bool ExportToXmlFile(DataSet ds, string fileName)
            {
                MemoryStream AmS = null;
                XmlTextWriter myXmlTextWriter = null;
                try
                {
                    AmS = new MemoryStream();
                    myXmlTextWriter = new XmlTextWriter(AmS, Encoding.Unicode);
                    ds.WriteXml(myXmlTextWriter, XmlWriteMode.WriteSchema);
                    int count = (int)AmS.Length;

                    byte[] myByteArray = new Byte[count];
                    AmS.Seek(0, SeekOrigin.Begin);//将文件指针设置为文件流的开头

                    AmS.Read(myByteArray, 0, count);//读取数据
                    UnicodeEncoding uniEncoding = new UnicodeEncoding();
                    StreamWriter sWriter = new StreamWriter(fileName);
                    // This declaration names utf-8, which matches the default encoding the
                    // StreamWriter uses for the text that follows.
                    sWriter.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    sWriter.WriteLine(uniEncoding.GetString(myByteArray, 0, myByteArray.Length).Trim());
                    sWriter.Close();

                }
                catch (SystemException ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                    return false;
                }
                finally
                {
                    if (myXmlTextWriter != null)
                    {
                        myXmlTextWriter.Close();
                    }
                }
                return true;

            }
            /// <summary>
            /// Reads a file written by the exports into ds, including its inline schema; on a
            /// missing file or malformed XML the error is logged and false is returned.
            /// </summary>
            public static bool ImportFromXmlFile(DataSet ds, string fileName)
            {
                try
                {
                    XmlDocument myDoc = new XmlDocument();
                    // With no resolver, neither this load nor the reader below fetches external
                    // DTDs or entities named in the file.
                    myDoc.XmlResolver = null;
                    myDoc.Load(fileName);
                    // The loaded document is read again from its InnerXml text, so ReadXml works
                    // on the parsed content rather than on the raw file.
                    StringReader stream = new StringReader(myDoc.InnerXml);
                    XmlTextReader reader = new XmlTextReader(stream);
                    reader.XmlResolver = null;
                    // ReadSchema applies the inline schema to ds before loading the rows, adding
                    // any tables the schema defines that ds lacks.
                    ds.ReadXml(reader, XmlReadMode.ReadSchema);
                }
                catch (SystemException ex)
                {
                    ExceptionLog.WriteToLogFile(ex);
                    return false;
                }
                return true;
            }
            public static bool ImportFromExcelFile(DataSet ds, string filename, string TableName)
            {
                //暂时不提供从Excel文件到表的转换功能
                return true;
            }
            public static bool ImportFromExcelFile(DataTable dt, string filename, string TableName)
            {
                //暂时不提供从Excel文件到表的转换功能
                return true;
            }
            private static string ExcelNotInstall = ResourceManager.GetString("FileSave.ExcelNotInstall.Text");
            public static bool CreateExcelFileWithMutiWorkSheets(string fileName)
            {
                //暂时不提供自动产生Excel文件的功能
                return true;
            }

            /// <summary>
            /// Shows an open dialog when Import is true and a save dialog otherwise, both limited
            /// to .xml files. On OK it returns true with the chosen path and the filter index,
            /// which is 1 because only one filter exists. On cancel it returns false with filename
            /// null and nIndex 0.
            /// </summary>
            public static bool OpenFile(bool Import, out string filename, out int nIndex)
            {
                OpenFileDialog OpenDialog = new OpenFileDialog();
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so browsing does not change where relative paths resolve.
                OpenDialog.RestoreDirectory = true;
                SaveFileDialog SaveDialog = new SaveFileDialog();
                SaveDialog.RestoreDirectory = true;
                OpenDialog.Multiselect = false;
                OpenDialog.Filter = "XML(*.xml)|*.xml";
                SaveDialog.Filter = "XML(*.xml)|*.xml";
                OpenDialog.FilterIndex = 1;
                SaveDialog.FilterIndex = 1;
                // File existence is enforced only when importing; the save dialog gets false, so
                // any new name is accepted.
                OpenDialog.CheckFileExists = Import;
                SaveDialog.CheckFileExists = Import;
                
                if (Import)
                {

                    
                    if (DialogResult.OK == OpenDialog.ShowDialog())
                    {
                        filename = OpenDialog.FileName;
                        nIndex = OpenDialog.FilterIndex;
                        return true;
                    }
                    else
                    {

                        nIndex = 0;
                        filename = null;
                        return false;
                    }
                }
                else
                {

                    if (DialogResult.OK == SaveDialog.ShowDialog())
                    {
                        filename = SaveDialog.FileName;
                        nIndex = SaveDialog.FilterIndex;
                        return true;
                    }
                    else
                    {
                       
                        nIndex = 0;
                        filename = null;
                       return false;
                    }
                }
            }

            /// <summary>
            /// Makes the same choice between an open and a save dialog as OpenFile, but does not
            /// return the filter index.
            /// </summary>
            public static bool OpenFileXML(bool Import, out string filename)
            {
                OpenFileDialog OpenDialog = new OpenFileDialog();
                SaveFileDialog SaveDialog = new SaveFileDialog();
                OpenDialog.Filter = "XML(*.xml)|*.xml";
                SaveDialog.Filter = "XML(*.xml)|*.xml";
                OpenDialog.FilterIndex = 1;
                SaveDialog.FilterIndex = 1;
                OpenDialog.CheckFileExists = Import;
                SaveDialog.CheckFileExists = Import;
                bool RetVal = false;

                if (Import)
                {
                    if (DialogResult.OK == OpenDialog.ShowDialog())
                    {
                        filename = OpenDialog.FileName;
                        RetVal = true;
                    }
                    else
                    {

                        filename = null;
                        RetVal = false;
                       
                    }
                }
                else
                {
                    if (DialogResult.OK == SaveDialog.ShowDialog())
                    {
                        filename = SaveDialog.FileName;
                        RetVal = true;
                    }
                    else
                    {

                        filename = null;
                        RetVal = false;
                    }
                }

                // These dialogs do not set RestoreDirectory, so the current directory is reset to
                // the application's startup folder after either result, which keeps relative paths
                // anchored there.
                Directory.SetCurrentDirectory(Application.StartupPath);
                return RetVal;

            }
            /// <summary>
            /// Sets each column caption from the name at the same position. For example, the names
            /// {"No", "Name"} against two columns give the captions No and Name and return true.
            /// Three names against two columns return false and leave every caption unchanged.
            /// </summary>
            public static bool InitializeColumnCaption(string[] sNameArry, DataTable Table) //保存到历史数据表时设置列名
            {
                if (sNameArry.Length != Table.Columns.Count)
                {
                    return false;
                }
                for (int nTemp = 0; nTemp < Table.Columns.Count; nTemp++)
                {
                    Table.Columns[nTemp].Caption = sNameArry[nTemp];
                }
                return true;

            }
            /// <summary>
            /// Compares the tables column by column in order, requiring the same column count, the
            /// same names by case-sensitive string comparison and the same DataType. For example,
            /// tables with columns (Id:int, Name:string) and (Name:string, Id:int) return false
            /// because position 0 differs. Row data is never compared.
            /// </summary>
            public static bool IsTheSameSchema(DataTable TableSource, DataTable Table)//根据数据表列比较二者的数据结构
            {
                if (TableSource.Columns.Count != Table.Columns.Count)
                {
                    return false;
                }
                int nIndex = 0;
                foreach (DataColumn col in TableSource.Columns)
                {
                    if (col.ColumnName != Table.Columns[nIndex].ColumnName || col.DataType != Table.Columns[nIndex].DataType)
                    {
                        return false;
                    }
                    nIndex++;
                }
                return true;
            }

        }
}
