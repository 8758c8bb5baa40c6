using System;
using System.Collections;
using System.Xml;

using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.FunctionLayer.Print;

namespace LabInfoSystem.FunctionLayer.Print
{
    /// <summary>
    /// provide the method of getting the printID
    /// </summary>
    public class PrintIDInfo
    {
        /// <summary>
        /// input the element in the database and output the corresponding element in the print template
        /// </summary>
        private static Hashtable hashStrToID = new Hashtable();
        
        /// <summary>
        /// The file contains the database elements and the corresponding elements in the print template
        /// </summary>
        private static string idConfigFile = MainPrint.ConfigPath + "\\Print\\PrintIDInfo.xml";

        /// <summary>
        /// call InitLocalID and read the file
        /// </summary>
        public static void InitID()
        {
           // Failures are only logged here, so after an error the map may be empty or partly
           // filled and GetRealPrintID returns null.
           try
	       {
                InitLocalID();
	       }
           catch (Exception er)
           {
        
               ExceptionLog.WriteToLogFile(er);
           }
        }


        /// <summary>
        /// Read the file, and add the database element and the corresponding printID to the Hashtable.
        /// </summary>
        private static void InitLocalID()
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // A null resolver stops the loader from fetching any external DTD or entity named
                // in the file.
                xmldoc.XmlResolver = null;

                xmldoc.Load(idConfigFile);                                      //读取配置文件

                XmlElement rootElement = xmldoc.DocumentElement;                //读配置文件中根元素
                // Every child node is cast to XmlElement, so a comment or text node under the root
                // throws and ends loading at that point.
                foreach (XmlElement childElement in rootElement.ChildNodes)         //遍历根元素的子节点
                {
                    // Hashtable.Add throws on a duplicate key, so a repeated columnName stops the
                    // load and every later entry is lost. Calling InitID twice fails on the first
                    // entry for the same reason.
                    hashStrToID.Add(childElement.GetAttribute("columnName"),
                                    childElement.GetAttribute("id"));

                }
            }
            catch (Exception er)
            {
                ExceptionLog.WriteToLogFile(er);
            }
        }


        /// <summary>
        /// input the database element and output the corresponding element in the print document
        /// </summary>
        /// <param name="columnName">the database element</param>
        /// <returns>the id in the print document</returns>
        public static string GetRealPrintID(string columnName)
        {
            string id = null;
            try
            {
                // An unknown column gives null instead of throwing, and a null columnName makes
                // ContainsKey throw, which is logged and also gives null.
                if (hashStrToID.ContainsKey(columnName))
                {
                    id = hashStrToID[columnName].ToString();
                }
            }
            catch (Exception er)
            {
                ExceptionLog.WriteToLogFile(er);
            }
            return id;
        }
    }
}
