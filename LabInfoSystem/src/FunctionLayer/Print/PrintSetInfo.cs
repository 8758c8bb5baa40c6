using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Data;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using LabInfoSystem.FunctionLayer.Print;

using System.Runtime.InteropServices;

namespace LabInfoSystem.FunctionLayer.Print
{
    /// <summary>
    /// a class includes the methods about template, printer
    /// </summary>
    public class PrintSetInfo
    {
        [DllImport("Kernel32.dll",EntryPoint="WritePrivateProfileString",SetLastError = true)]
        private static extern bool WritePrivateProfileString(string section,string key,string val,string filePath);

        [DllImport("Kernel32.dll",EntryPoint="GetPrivateProfileString",SetLastError = true)]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Maps a template indexID (uint) to its default flag (byte); both types matter because
        /// RefreshDefaultTemplate and IsDefaultTemplate unbox with these exact casts.
        /// </summary>
        private static Hashtable hashIdToDefault = new Hashtable();

        private static GalviTor.PrintFun.PrintFun PrintTemplate = new GalviTor.PrintFun.PrintFun();

        private static GalviTor.PrinterManager.PrinterManager PrinterInfo = new GalviTor.PrinterManager.PrinterManager();

        /// <summary>
        /// store the configuration information of the template
        /// </summary>
        public static List<TemplateInfo> templateCfgList = new List<TemplateInfo>();

        private static string defHospialName = "";

        /// <summary>
        /// the config file of the template
        /// </summary>
        private static string tplConfigFile = MainPrint.ConfigPath + "\\Print\\TemplateConfig.xml";

        /// <summary>
        /// the file which stores the default print settings
        /// </summary>
        private static string printerInfoFile = Application.StartupPath+"\\Config\\PrintInfo.ini"  ;  //打印机设置文件
        
        /// <summary>
        /// init templateCfgList
        /// </summary>
        public static void InitPrintTemplateInfo()                                  //初始化打印模板列表信息（同报告类型列表）
        {
            
            // Cleared before loading, so a failed load leaves only the templates read before the
            // error.
            templateCfgList.Clear();
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;

                xmldoc.Load(tplConfigFile);                                         //读取配置文件

                XmlElement rootElement = xmldoc.DocumentElement;                    //读配置文件中根元素
                foreach (XmlElement childElement in rootElement.ChildNodes)         //遍历根元素的子节点
                {
                    TemplateInfo Tpl = new TemplateInfo();

                    // On a parse error GetTplInfoFromXe returns a half-filled object, not null,
                    // and it is still added to the list.
                    Tpl = GetTplInfoFromXe(childElement);

                    templateCfgList.Add(Tpl);                                       //添加到模板列表中
                }
            }
            catch (Exception er)
            {
                ExceptionLog.WriteToLogFile(er);
                MessageBox.Show(er.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }        
        }

        /// <summary>
        /// read the value from the xmlElement, and set the TemplateInfo
        /// </summary>
        /// <param name="xe">the xmlElement which is must be read</param>
        /// <returns>the TemplateInfo that already setted</returns>
        private static TemplateInfo GetTplInfoFromXe(XmlElement xe)
        {
            TemplateInfo tempCfg = null;
            try
            {
                tempCfg = new TemplateInfo();
                // Convert.ToByte on a missing attribute gets an empty string and throws
                // FormatException, so every numeric attribute must be present.
                tempCfg.m_bIsDefault = Convert.ToByte(xe.GetAttribute("isDefault"));  //从配置文件中读取
                tempCfg.m_bstrReportName = xe.GetAttribute("reportName");
                tempCfg.m_bstrTableName = xe.GetAttribute("tableName");
                tempCfg.m_bstrTemplDocName = xe.GetAttribute("docName");
                tempCfg.m_bstrTemplName = xe.GetAttribute("templateName");
                tempCfg.m_byPaperType = Convert.ToByte(xe.GetAttribute("paperType"));
                tempCfg.m_byPrintType = Convert.ToByte(xe.GetAttribute("printType"));
                // Any integer is accepted here even if ReportType defines no member with that
                // value.
                tempCfg.m_byReportType = (ReportType)Convert.ToInt32(xe.GetAttribute("reportType"));
                tempCfg.m_uiIndexID = Convert.ToUInt32(xe.GetAttribute("indexID"));
                tempCfg.m_uiPaperHeight = Convert.ToUInt32(xe.GetAttribute("paperHeight"));
                tempCfg.m_uiPaperWidth = Convert.ToUInt32(xe.GetAttribute("paperWidth"));
                tempCfg.m_uiTemplCount = Convert.ToUInt32(xe.GetAttribute("templateCount"));

            }
            catch (Exception er)
            {
                ExceptionLog.WriteToLogFile(er);
                MessageBox.Show(er.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return tempCfg;
        }


        /// <summary>
        /// Obtain the templates in templateCfgList whose report name equals typeName.
        /// </summary>
        /// <param name="typeName">report name</param>
        /// <returns>the list which contain the satisfying TemplateInfo</returns>
        public static List<TemplateInfo> GetSameTypeTemplate(ref string typeName)
        {
            List<TemplateInfo> dst = new List<TemplateInfo>();
            // The list is new, so this Clear has no effect.
            dst.Clear();
            for (int i = 0; i < templateCfgList.Count; i++)
            {
                // Exact comparison without trimming, unlike GetDefaultTemplateCfg, which trims
                // both sides.
                if (templateCfgList[i].m_bstrReportName == typeName)
                {
                    dst.Add(templateCfgList[i]);
                }
            }
            return dst;
        }

        /// <summary>
        /// input the templateName of the TemplateInfo, and output the indexID of the TemplateInfo 
        /// </summary>
        /// <param name="templateName"> the templateName of the TemplateInfo</param>
        /// <returns>the indexID of the TemplateInfo</returns>
        public static uint GetIdByTemplateName(string templateName)
        {
            // 0 is returned when no template matches, so an indexID of 0 cannot be told apart from
            // "not found".
            uint id=0;
            for (int i = 0; i < templateCfgList.Count; i++)
            {
                if (templateCfgList[i].m_bstrTemplName == templateName)
                {
                    id = templateCfgList[i].m_uiIndexID;
                    break;
                }
            }
            return id;
        }

        /// <summary>
        /// input the templateName of the TemplateInfo, and output the docName of the TemplateInfo
        /// </summary>
        /// <param name="templateName">the templateName of the TemplateInfo</param>
        /// <returns>the docName of the TemplateInfo</returns>
        public static string GetDocNameByTemplateName(string templateName)
        {
          
            string docName=null;
            for (int i = 0; i < templateCfgList.Count; i++)
            {
                if (templateCfgList[i].m_bstrTemplName == templateName)
                {
                    docName = templateCfgList[i].m_bstrTemplDocName;
                    break;
                }
            }
            return docName;
        }


        /// <summary>
        /// get the TemplateInfo which has the indexID equal to ID
        /// </summary>
        /// <param name="ID">indexID</param>
        /// <param name="tempCfg">stores TemplateInfo which is found</param>
        /// <returns>whether the TemplateInfo is found</returns>
        public static bool GetTemplateCfgByID(int ID, ref TemplateInfo tempCfg)
        {
            bool result = false;
            for (int i = 0; i < templateCfgList.Count; i++)
            {
               
                // The int is promoted to long before comparison with the uint field, so a negative
                // ID never matches.
                if (ID == templateCfgList[i].m_uiIndexID)
                {
                    tempCfg = templateCfgList[i];
                    result = true;
                    break;
                }
            }
            return result;
        }


        /// <summary>
        /// clear the hashtable
        /// </summary>
        public static void ClearHashID()
        {
            hashIdToDefault.Clear();
        }

        /// <summary>
        /// add defaultflag to the hashtable
        /// </summary>
        /// <param name="ID">id</param>
        /// <param name="defaultFlag">default flag</param>
        public static void AddDefaultTemplateFlag(uint ID, byte defaultFlag)
        {
            // An ID already present keeps its first flag; use SetDefaultTemplate to change it.
            if (!hashIdToDefault.ContainsKey(ID))
            {
                try
                {
                    hashIdToDefault.Add(ID, defaultFlag);
                }
                catch (Exception err)
                {
                    ExceptionLog.WriteToLogFile(err);
                    MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);             
                }
            }
        }

        /// <summary>
        /// set the default flag of an id already in the hashtable
        /// </summary>
        /// <param name="ID">id</param>
        /// <param name="defaultFlag">default flag</param>
        public static void SetDefaultTemplate(uint ID, byte defaultFlag)
        {
            // An ID not already present is ignored, so AddDefaultTemplateFlag must be called for
            // it first.
            if (hashIdToDefault.ContainsKey(ID))
            {
                try
                {
                    hashIdToDefault[ID] = defaultFlag;
                }
                catch (Exception err)
                {
                    ExceptionLog.WriteToLogFile(err);
                    MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
            }
        }


        /// <summary>
        ///refresh the default template 
        /// </summary>
        public static void RefreshDefaultTemplate()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            // If loading fails, the loop below throws on the empty document for each entry, and
            // the Save then writes that empty document over the config file.
            try
            {
                xmldoc.Load(tplConfigFile);                                             //二级读取配置文件
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }

            foreach (DictionaryEntry de in hashIdToDefault)
            {
                try
                {
                    XmlElement rootElement = xmldoc.DocumentElement;                    //读配置文件中根元素
                    foreach (XmlElement childElement in rootElement.ChildNodes)         //遍历根元素的子节点
                    {
                        // Keys are compared as decimal text, so an indexID written in the file
                        // with a leading zero or spaces is not updated.
                        if (childElement.GetAttribute("indexID") == de.Key.ToString())
                        {
                            childElement.SetAttribute("isDefault", de.Value.ToString());
                        }
                    }

                    for (int i = 0; i < templateCfgList.Count; i++)
                    {
                        // (uint)de.Key unboxes and needs the key boxed as uint, which
                        // AddDefaultTemplateFlag guarantees.
                        if (templateCfgList[i].m_uiIndexID == (uint)de.Key)
                        {
                            // TemplateInfo is a class, so this write-back reassigns the same
                            // object.
                            TemplateInfo tpl = templateCfgList[i];
                            tpl.m_bIsDefault = (byte)de.Value;
                            templateCfgList[i] = tpl;
                        }
                    }
                }
                catch (Exception err)
                {
                    ExceptionLog.WriteToLogFile(err);
                    MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
            }

            try
            {
                // The whole file is rewritten, so in-memory flags and the file stay in step only
                // if this Save succeeds.
                xmldoc.Save(tplConfigFile);
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// get the default template by the report name
        /// </summary>
        /// <param name="reportName">the report name</param>
        /// <param name="tempCfg">stores the default template which is found</param>
        /// <returns>whether the default template is found</returns>
        public static bool GetDefaultTemplateCfg(string reportName, ref TemplateInfo tempCfg)      //标记为默认的模板 
        {
            bool result = false;
            for (int i = 0; i < templateCfgList.Count; i++)
            {
                // A template with a null report name throws here, and a null reportName also
                // throws.
                if ((templateCfgList[i].m_bstrReportName.Trim() == reportName.Trim()) &&
                    (templateCfgList[i].m_bIsDefault == (uint)1))
                {
                    tempCfg = templateCfgList[i];
                    result = true;
                    break;
                }
            }
            return result;  
        }

        /// <summary>
        /// Get the size of the qc control
        /// </summary>
        /// <param name="repType">The type of the template</param>
        /// <param name="width">The width of the qc control</param>
        /// <param name="height">The height of the qc control</param>
        /// <returns></returns>
        public static bool GetQcControlSize(ReportType repType, out int width, out int height)
        {
            bool result = false;
            width = 0;
            height = 0;
            TemplateInfo tempCfg = new TemplateInfo();
            //没有指定是哪个数据和模板的质控，就根据不同的ReportType从配置文件里边读取
            string[] strQcReportType = ResourceManager.GetString("LabInfoSystem.PrintSetInfo.QcReportType").Split(new char[] { '\n' });
            switch (repType)
            {
                case ReportType.OnePara_QC:
                    result = GetDefaultTemplateCfg(strQcReportType[0], ref tempCfg);
                    break;
                case ReportType.OnePara_QC_Monthly:
                    result = GetDefaultTemplateCfg(strQcReportType[1], ref tempCfg);
                    break;
                case ReportType.MulPara_QC:
                    result = GetDefaultTemplateCfg(strQcReportType[2], ref tempCfg);
                    break;
                default:
                    result = false;
                    break;
            }
            if (result == true)
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();                         //新建一个XML文档，用于存储打印模板
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(Path.Combine(MainPrint.TemplatePath, tempCfg.m_bstrTemplDocName));         //从一个文件中载入XML文档

                    XmlElement rootElemnet = xmlDoc.DocumentElement;                     //根节点
                    // Every child is cast to XmlElement, so a comment node in the template throws
                    // and is reported as failure.
                    foreach (XmlElement control in rootElemnet.ChildNodes)                     //枚举根节点内的子节点
                    {
                        // When several QC image rectangles exist, the last one's size is kept.
                        if ("PicRect" == control.Name && "PRINTID_IMAGE_QC" == control.GetAttribute("PrintID"))//图片
                        {
                            width = Convert.ToInt32(control.GetAttribute("Width"));
                            height = Convert.ToInt32(control.GetAttribute("Height"));
                        }
                    }
                    // Returns true even when no QC image rectangle is present, leaving width and
                    // height at 0.
                    result = true;

                }
                catch (Exception er)
                {
                    ExceptionLog.WriteToLogFile(er);
                    MessageBox.Show(er.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// determine whether the template is the default one
        /// </summary>
        /// <param name="templateName">the checked template</param>
        /// <returns>whether the template is the default one</returns>
        public static bool IsDefaultTemplate(string templateName)
        {
            bool result = false;

            // An unknown name maps to ID 0, so a template whose indexID really is 0 would be
            // looked up for it.
            uint id = GetIdByTemplateName(templateName);

            if (hashIdToDefault.ContainsKey(id))
            {
                try
                {
                    // The stored value must be a boxed byte; any other boxed type makes the unbox
                    // throw, and that is reported as not default.
                    result = ((byte)hashIdToDefault[id] == 1) ? (true) : (false);
                }
                catch (Exception err)
                {
                    ExceptionLog.WriteToLogFile(err);
                    MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
                }
            }
            return result;
        }


        /// <summary>
        /// get the list of the printers
        /// </summary>
        /// <param name="printList">store the list of the printers</param>
        public static void GetPrinterList(ref ArrayList printList)
        {
            int nNum = 0;
            try
            {
                nNum = PrinterInfo.EnumInstalledPrinters();
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }

            int i = 0;
            string szTemp = null;
            for (i = 0; i < nNum; i++)
            {
                try
                {
                    // If a name lookup fails, the previous printer name, or null the first time,
                    // is added again so the list keeps nNum entries.
                    szTemp = PrinterInfo.GetPrinterName(i);
                }
                catch (Exception err)
                {
                    ExceptionLog.WriteToLogFile(err);
                    MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
                }

                printList.Add(szTemp);
            }
        }

        /// <summary>
        /// Obtain the default printer from the controller.
        /// </summary>
        public static void GetDefaultPrinter(out string defPrinterName)
        {
            defPrinterName = null;
            try
            {
                defPrinterName = PrinterInfo.GetDefaultPrinter();
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Set the default printer in the printer
        /// </summary>
        public static void SetDefaultPrinter(ref string defPrinterName)
        {
            try
            {
                PrinterInfo.SetDefaultPrinter(defPrinterName);
                SetDefaultPrintInfo("PrinterName", defPrinterName);
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Tests to see if a given printer driver supports color printing
        /// </summary>
        public static void SetSupportColor()
        {
            try
            {
                MainPrint.SupportColor = PrintTemplate.IsSupportsColor();
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Load the default of printer infomation
        /// </summary>
        public static void LoadDefaultPrinterInfo()
        {
            string defPrinterName = null;
            try
            {
                // The result is discarded; the printer name used afterward comes from the ini
                // file.
                PrinterInfo.GetDefaultPrinter();
            }
            catch (Exception err)
            {
                ExceptionLog.WriteToLogFile(err);
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Information);
            }

            GetDefaultPrintInfo("PrinterName", out defPrinterName);
            // defHospialName is loaded here, but GetHospitalName reads the file again instead of
            // using it.
            GetDefaultPrintInfo("HospitalName", out defHospialName);
        }

        /// <summary>
        /// Set the hospital name in the print settings file
        /// </summary>
        public static void SetHospitalName(string name)
        {
            SetDefaultPrintInfo("HospitalName", name);
        }


        /// <summary>
        /// Obtain the hospital name from the print settings file
        /// </summary>
        public static string GetHospitalName()
        {
            string name = "";
            GetDefaultPrintInfo("HospitalName", out name);
            return name;
        }

        /// <summary>
        /// Set the copies of printed report
        /// </summary>
        public static void SetPrintCopiesNum(int copiesNum)
        {
            string copies = "";
            try
            {
                copies = Convert.ToString(copiesNum);
                SetDefaultPrintInfo("PrintCopiesNum", copies);
            }
            catch (System.Exception err)
            {
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Obtain the copies of printed report
        /// </summary>
        public static int GetPrintCopiesNum()
        {
            // Returns 1 when the setting is absent or empty; on unparseable text it shows the
            // error and returns 0. An OverflowException from a value too large for int is not
            // caught.
            int copiesNum = 0;
            try
            {
                string copies;
                GetDefaultPrintInfo("PrintCopiesNum", out copies);
                if (copies == null || copies == "")
                {
                    copiesNum = 1;
                }
                else
                {
                    copiesNum = Convert.ToInt32(copies);
                }
            }
            catch (System.FormatException err)
            {
                MessageBox.Show(err.Message,MDIParent.HintStr,MessageBoxButtons.OK,MessageBoxIcon.Stop);
            }
            return copiesNum;
        }
        /// <summary>
        ///  Set the setting of logo image
        /// </summary>
        public static void SetLogoImage(string key,string value)
        {
             SetDefaultPrintInfo(key,value);
        }
        /// <summary>
        /// Obtain the logo image from the print settings file
        /// </summary>
        public static string GetLogoImage(string key)
        {
            string logoImage = "";
            GetDefaultPrintInfo(key, out logoImage);
            return logoImage;
        }
        /// <summary>
        /// Set the setting of logo check
        /// </summary>
        public static void SetLogoCheck(string key, string  value)
        {
            SetDefaultPrintInfo(key, value);
        }
        /// <summary>
        /// Obtain the logo check from the print settings file
        /// </summary>
        public static string GetLogoCheck(string key)
        {
            // The "True" initial value is always overwritten by the out parameter, giving null
            // without the ini file or "" when the key is absent.
            string logoCheck = "True";
            GetDefaultPrintInfo(key, out logoCheck);
            return logoCheck;
        }


        /// <summary>
        /// init the information of the color 
        /// </summary>
        public static void InitColorInfo()
        {
            try
            {
                // The out call replaces this value with null when the ini file is missing, and an
                // empty or null name is then passed to SetDefaultPrinter.
                string printName = string.Empty;

                GetDefaultPrintInfo("PrinterName", out printName);
                // Reapplying the saved name also writes it back to the ini file; colour support is
                // read only afterward, so it reflects the printer just set.
                SetDefaultPrinter(ref printName);

                SetSupportColor();
            }
            catch (Exception er)
            {
                ExceptionLog.WriteToLogFile(er);
            }
        }

        /// <summary>
        /// Set the default print
        /// </summary>
        /// <param name="key">the element</param>
        /// <param name="value">the value of the element</param>
        /// <returns>whether the setting is success</returns>
        public static bool SetDefaultPrintInfo(string key, string value)
        {
            if (!File.Exists(printerInfoFile))
            {
                // The ini file is created empty first; this needs the Config folder to exist, or
                // File.Create throws to the caller.
                FileStream fs = File.Create(printerInfoFile);
                fs.Close();
            }
            bool success = WritePrivateProfileString("DefaultInfo", key, value, printerInfoFile);
            return success;
        }


        /// <summary>
        /// take out the default value in the printerInfoFile
        /// </summary>
        /// <param name="key">the key</param>
        /// <param name="value">the value</param>
        public static void GetDefaultPrintInfo(string key, out string value)
        {
            value = null;
            if (File.Exists(printerInfoFile))
            {
                // Values longer than 254 characters are cut off, because the buffer of 255
                // includes the terminating null.
                StringBuilder temp = new StringBuilder(255);
                // A missing key yields "" from the default argument, while a missing file yields
                // null from line 1000; callers need to handle both.
                GetPrivateProfileString("DefaultInfo", key, "", temp, 255, printerInfoFile);
                value = temp.ToString();
            }
        }
    }


    /// <summary>
    /// store the configuration information of the template
    /// </summary>
    public class TemplateInfo
    {

        public uint m_uiIndexID;                 //编号ID                            

        public uint m_uiTemplCount;              //模板个数

        public string m_bstrTableName;           //对应的数据库表名   dt_Worklist

        public string m_bstrReportName;          //报告类型名

        public string m_bstrTemplName;           //打印模板名

        public string m_bstrTemplDocName;        //打印文档名

        public ReportType m_byReportType;        //打印类型           

        /// <summary>
        /// Value 1 means default; GetDefaultTemplateCfg and IsDefaultTemplate test only for 1.
        /// </summary>
        public byte m_bIsDefault;                //是否默认                            

        public byte m_byPaperType;               //纸张格式                            

        public uint m_uiPaperWidth;              //自定义纸张宽                        

        public uint m_uiPaperHeight;             //自定义纸张高                        

        public byte m_byPrintType;               //打印方式   详见PrintType
    }
}
