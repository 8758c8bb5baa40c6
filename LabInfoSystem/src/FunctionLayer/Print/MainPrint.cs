/*
 * Fills report templates with data and either previews them on the caller's thread or prints them
 * from a worker thread that drains PrintQueue. Both paths pick the default template for the report
 * type, may offer a wider template when the data has more columns than the template, and load that
 * template into the one shared PrintFun engine while holding printLock. They then read layout
 * facts from the template XML and push the title, print time, string tables and images through
 * SetData. Static fields such as paramCount, tplParamCount, isOnePageDouble, enableGroupIndex and
 * printPreview carry state from one fill step to the next, so they describe only the item
 * currently being filled. Every template name is combined with templatePath, which
 * SetTemplateLanguage or the TemplatePath property sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GalviTor.PrintFun;

namespace LabInfoSystem.FunctionLayer.Print
{
    public class MainPrint
    {
        /// <summary>
        /// Records whether the fill in progress goes to the printer or the screen. A preview always
        /// gets coloured Result and Hint text, while printing gets it only when supportColor is
        /// set.
        /// </summary>
        private enum PrintOrPreview
        {
            Print,
            Preview
        }

        /// <summary>
        /// Flag stored in PropertyFlag on every TextProperty this class builds, next to the colour
        /// value in TexTColor.
        /// </summary>
        private const uint SET_TEX_COLOR = 4;

        /// <summary>
        /// When false, printing writes Result and Hint as plain text even if the row carries a
        /// HintColor. Previews ignore it.
        /// </summary>
        private static bool supportColor;
        private static string templatePath = "";
        private static string configPath = "";
        /// <summary>
        /// Cleared by ReadyPrint and set by EndPrint. The worker checks it only at the top of each
        /// loop turn, so an item already being printed, or a 100 ms sleep, finishes first.
        /// </summary>
        private static bool exitPrint = false;
        private static List<string> ctrlIDList = new List<string>();
        private static PrintFun jis = null;
        private static readonly object printLock = new object();
        /// <summary>
        /// Set by AdaptiveTemplate to the column count parsed from the name of the template finally
        /// chosen.
        /// </summary>
        private static int templColumnCount = 0;

        /// <summary>
        /// Reset and then counted by GetTableSize from the PRINTID_TABLE_HEAD entries under the
        /// template's TableProperty elements.
        /// </summary>
        private static int tableHeadCount = 0;
        /// <summary>
        /// Counted by GetTableSize the same way, from PRINTID_STAT_STATIS entries.
        /// </summary>
        private static int tableColCount = 0;

        /// <summary>
        /// Backing delegate for MsgPrintFinish. The print worker calls it with the sample number
        /// and inspect date after an inspection report prints without an exception.
        /// </summary>
        private static MsgEventHandlePrint ae; 
        public static event MsgEventHandlePrint MsgPrintFinish
        {
            // Synchronized on a static accessor locks on the MainPrint type, so concurrent add and
            // remove calls cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { ae += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { ae -= value; }
        }
        /// <summary>
        /// Column names treated as per-item fields. With group indexing on, they are written to a
        /// numbered slot, and SetParamNull writes empty text to them for slots that stay unused in
        /// a one-page-double template.
        /// </summary>
        private static List<string> columnList = new List<string>(new string[] 
        {
            "ItemName", 
            "ItemShortName",
            "ItemCode",
            "Result",
            "Unit",
            "Hint",
            "AlarmFlag",
            "HintColor",
            "RefValueH",
            "RefValueL", 
            "RefValue",
            "QualitiveRelvalue",
            "IsCommon"
        });

        #region property

        /// <summary>
        /// Number of Result cells written for the current item. LoadPrintStrData resets it, and
        /// each Result column written adds one.
        /// </summary>
        private static int paramCount = 0;
        /// <summary>
        /// Number of item slots the template holds, counted by GetParmCount. Zero disables the
        /// group-index modulo in LoadConstTable.
        /// </summary>
        private static int tplParamCount = 0;
        /// <summary>
        /// Template flag. When set, rows beyond tplParamCount are dropped and the worker fills a
        /// second queued item onto the same page.
        /// </summary>
        private static bool isOnePageDouble = false;
        /// <summary>
        /// Template flag that makes LoadConstTable write columnList fields into numbered slots.
        /// </summary>
        private static bool enableGroupIndex = false;

        public static bool SupportColor
        {
            get
            {
                return supportColor;
            }

            set
            {
                supportColor = value;
            }
        }

        public static string TemplatePath
        {
            get
            {
                return templatePath;
            }

            set
            {
                templatePath = value;
            }
        }

        public static string ConfigPath
        {
            get
            {
                return configPath;
            }

            set
            {
                configPath = value;
            }
        }

        /// <summary>
        /// One engine for the UI thread's preview and the print worker: each fills and prints it
        /// under printLock, so neither mixes its template, data or colour mode into the other's.
        /// </summary>
        private static PrintFun CenterPrint
        {
            get
            {
                if (null == jis)
                {
                    jis = new PrintFun();
                }

                return jis;
            }
        }
        #endregion

        /// <summary>
        /// Written at the start of each locked fill and read by both SetPrintData variants to
        /// decide whether coloured text is used.
        /// </summary>
        static MainPrint.PrintOrPreview printPreview;
        /// <summary>
        /// Signature used to run the template-switch question on the MDIParent's UI thread when
        /// AdaptiveTemplate is called from the worker.
        /// </summary>
        private delegate DialogResult ShowHitMessageProc(MDIParent parent, string prtMsg, string prtCaption);

        /// <summary>
        /// Starts a new worker thread on each call and copies the caller's UI culture to it, so
        /// culture-dependent lookups in the worker match the caller's. The thread is a foreground
        /// thread, so it keeps the process alive until EndPrint lets its loop return.
        /// </summary>
        public static void ReadyPrint()
        {
            exitPrint = false;
            ThreadStart thd = new ThreadStart(PrintThread);
            Thread th = new Thread(thd);
            th.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            th.Start();
        }

        /// <summary>
        /// Only raises the flag and does not wait. The worker stops at its next loop check.
        /// </summary>
        public static void EndPrint()
        {
            exitPrint = true;
        }

        /// <summary>
        /// Runs on the caller's thread. Only daily statements get the wider-template check here,
        /// while the print worker also applies it to Month_QC.
        /// </summary>
        public static void PreviewPrint(PrintData data)
        {
            TemplateInfo tempinfo = new TemplateInfo();

            // The bool result is not checked. If no default is found, tempinfo keeps whatever its
            // constructor gave it.
            GetDefaultTemplate(data.PrintReportType, ref tempinfo);

            string tempDocName = tempinfo.m_bstrTemplDocName;
            int templID = (int)tempinfo.m_uiIndexID;

            if (data.PrintReportType == ReportType.Date_Statement)
            {
                // AdaptiveTemplate may replace templID with a wider template if the user agrees,
                // so the document name is looked up again by that ID.
                AdaptiveTemplate(data, ref tempinfo, ref templID);
                TemplateInfo tempDaily = new TemplateInfo();
                PrintSetInfo.GetTemplateCfgByID(templID, ref tempDaily);
                tempDocName = tempDaily.m_bstrTemplDocName;
            }

            try
            {
                lock (printLock)
                {
                    printPreview = PrintOrPreview.Preview;
                    // If the template fails to load, the method returns with nothing shown, and
                    // the lock statement releases printLock.
                    bool bRes = CenterPrint.ReadTemplate(Path.Combine(templatePath, tempDocName));

                    if (!bRes)
                    {
                        return;
                    }

                    InitTemplateInfo(tempDocName);

                    GetTableSize(Path.Combine(templatePath, tempDocName));

                    SetData(data); 

                    // A preview never calls SetPageTwoData, so it never takes a second item off
                    // the print queue.
                    CenterPrint.Preview();
                }
            }
            catch (Exception ex)
            {
                TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Passes only the template file path to the engine. No data is filled and printLock is not
        /// taken.
        /// </summary>
        public static void PreviewTemplate(string templateName)
        {
            try
            {
                string fileName = PrintSetInfo.GetDocNameByTemplateName(templateName);
                CenterPrint.PreviewTemplate(Path.Combine(templatePath, fileName));
            }
            catch (Exception ex)
            {
                TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Worker loop: it polls the queue every 100 ms until EndPrint sets exitPrint. An item
        /// whose template fails to load is skipped, and the loop moves on to the next item.
        /// </summary>
        private static void PrintThread()
        {
            while (true)
            {
                if (exitPrint)
                {
                    return;
                }

                // A null item means nothing is queued, so the loop sleeps 100 ms and checks
                // exitPrint again.
                PrintData data = PrintQueue.OutQueue();

                if (null == data)
                {
                    Thread.Sleep(100);
                    continue;
                }

                TemplateInfo tempinfo = new TemplateInfo();
                GetDefaultTemplate(data.PrintReportType, ref tempinfo);
                // res becomes 0 when printing throws: the print-failure prompt below then asks
                // whether to clear the queue, and no finished-print notice goes out.
                Int16 res = -2;

                string tempDocName = tempinfo.m_bstrTemplDocName;
                // Both daily statements and monthly QC reports may switch to a template with more
                // columns.
                if (data.PrintReportType == ReportType.Date_Statement || data.PrintReportType == ReportType.Month_QC)
                {
                    int templID = (int)tempinfo.m_uiIndexID;
                    // When a wider template exists, this asks the user through the MDIParent, so
                    // the worker waits here for an answer before it takes printLock.
                    AdaptiveTemplate(data, ref tempinfo, ref templID);
                    TemplateInfo tempDaily = new TemplateInfo();
                    PrintSetInfo.GetTemplateCfgByID(templID, ref tempDaily);
                    tempDocName = tempDaily.m_bstrTemplDocName;
                }

                try
                {
                    lock (printLock)
                    {
                        printPreview = PrintOrPreview.Print;
                        bool bRes = CenterPrint.ReadTemplate(Path.Combine(templatePath, tempDocName));
                        if (!bRes)
                        {
                            // The continue leaves both the lock and the try. The item is dropped
                            // and res stays -2, so neither the failure prompt nor the finish
                            // notice runs.
                            continue;
                        }

                        InitTemplateInfo(tempDocName);
                    
                        SetData(data);

                        // In a one-page-double template this takes a second item off the queue and
                        // fills it before the page is printed.
                        SetPageTwoData();

                        CenterPrint.Print();
                    }
                }
                catch (Exception ex)
                {
                    TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
                    res = 0;
                }

                if (0 == res)
                {
                    string message = ResourceManager.GetString("LabInfoSystem.MainPrint.PrintFail.Message");
                    string caption = ResourceManager.GetString("LabInfoSystem.MainPrint.PrintFail.Caption");

                    // The prompt has no owner window and is shown from the worker thread. Yes
                    // clears every queued item, and No or Cancel leaves the queue as it is.
                    DialogResult dr = MessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (DialogResult.Yes == dr)
                    {
                        PrintQueue.ClearAllData();
                    }
                }
                else
                {
                    // Only the three inspection report types raise the finish notice. QC reports,
                    // statements and lists print with no notice.
                    if ((ReportType.Three_InspectReport == data.PrintReportType) || 
                        (ReportType.Five_InspectReport == data.PrintReportType) || 
                        (ReportType.Four_InspectReport == data.PrintReportType))
                    {
                        // Handlers run on the worker thread, so any that touch forms must marshal
                        // to the UI thread themselves.
                        ae(data.SampleNo, data.InspectDate);
                    }
                }
            }
        }

        /// <summary>
        /// Must run before SetData, because LoadConstTable and SetParamNull depend on
        /// isOnePageDouble, enableGroupIndex and tplParamCount for the template just loaded. Each
        /// value is read from the template file on disk.
        /// </summary>
        private static void InitTemplateInfo(string templateDocName)
        {
            isOnePageDouble = CenterPrint.IsOnePageDouble(Path.Combine(templatePath, templateDocName));
            enableGroupIndex = CenterPrint.EnableGroupIndex(Path.Combine(templatePath, templateDocName));
            tplParamCount = GetParmCount(Path.Combine(templatePath, templateDocName));

            GetTableSize(Path.Combine(templatePath, templateDocName));
        }

        /// <summary>
        /// Fills the page's second half from the next queued item. If the queue is empty, the page
        /// prints with only the first item, and an item taken here is printed only as part of this
        /// page.
        /// </summary>
        private static void SetPageTwoData()
        {
            if (isOnePageDouble)
            {
                PrintData data = PrintQueue.OutQueue();

                if (data != null)
                {
                    CenterPrint.CopyPrintObjs(2, 2);
                    SetData(data);
                }
            }
        }

        /// <summary>
        /// Counts TextRect elements anywhere in the template whose PrintID marks an item name, and
        /// falls back to short-name fields when there are none. For example, 20 item-name rects
        /// give 20. A load or XPath error is logged and gives 0.
        /// </summary>
        private static int GetParmCount(string docName)
        {
            int iResult = 0;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(docName);

                XmlElement xmlRoot = xmlDoc.DocumentElement;

                XmlNodeList tableContentList = xmlRoot.SelectNodes("descendant::TextRect[@PrintID='PRINTID_REPORT_ITEM_ITEMNAME']"); ;

                if (tableContentList != null)
                {
                    iResult = tableContentList.Count;
                }

                if (iResult == 0)
                {
                    tableContentList = xmlRoot.SelectNodes("descendant::TextRect[@PrintID='PRINTID_REPORT_ITEM_ITEMSHORTNAME']"); ;
                    iResult = tableContentList.Count;
                }
            }
            catch (Exception ex)
            {
                TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
            }

            return iResult;
        }

        /// <summary>
        /// Order of work: hospital title, repeated row-page header, report-specific table repeat,
        /// print time in the current culture's format, then the string tables and images.
        /// </summary>
        private static void SetData(PrintData data)
        {
            SetReportTitle();
            CenterPrint.SetRowPageTableHeadRepeat(true);
            SetTableRepeat(data.PrintReportType);

            CenterPrint.SetPrintData("PRINTID_COMMON_PRINT_TIME", DateTime.Now.ToString());
            LoadPrintData(data);
        }

        /// <summary>
        /// Statements repeat one cell and monthly QC repeats two. Every other report type makes no
        /// call here.
        /// </summary>
        private static void SetTableRepeat(ReportType rt)
        {
            switch (rt)
            {
                case ReportType.Office_Statement:
                    CenterPrint.SetTableRepeatCells(1, 1);
                    break;
                case ReportType.Summary_Statement:
                    CenterPrint.SetTableRepeatCells(1, 1);
                    break;
                case ReportType.Date_Statement:
                    CenterPrint.SetTableRepeatCells(1, 1);
                    break;
                case ReportType.Month_QC:
                    CenterPrint.SetTableRepeatCells(2, 2);
                    break;
            }
        }

        private static void SetReportTitle()
        {
            // SetHospitalName
            string hospitalName = PrintSetInfo.GetHospitalName();
            CenterPrint.SetPrintData("PRINTID_COMMON_TITLE", hospitalName);
        }

        /// <summary>
        /// The report-type names come from one resource string split on newlines; the array index
        /// fixed for each type must match the order of lines in that resource.
        /// </summary>
        private static bool GetDefaultTemplate(ReportType printReportType, ref TemplateInfo tempCfg)
        {
            // A resource with too few lines makes the array index throw inside the try, so the
            // error is logged and shown and false is returned. A report type not listed also
            // returns false and leaves tempCfg unchanged.
            bool iResult = false;
            
            string noData = ResourceManager.GetString("LabInfoSystem.MainPrint.ReportType");
            string[] typeArray = noData.Split(new char[] { '\n' });

            try
            {
                switch (printReportType)
                {
                    case ReportType.Three_InspectReport:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[0], ref tempCfg);
                        break;
                    case ReportType.Five_InspectReport:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[1], ref tempCfg);
                        break;
                    case ReportType.MulPara_QC:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[3], ref tempCfg);
                        break;
                    case ReportType.Month_QC:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[4], ref tempCfg);
                        break;
                    case ReportType.Four_InspectReport:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[2], ref tempCfg);
                        break;
                    case ReportType.OnePara_QC:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[5], ref tempCfg);
                        break;
                    case ReportType.OnePara_QC_Monthly:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[6], ref tempCfg);
                        break;
                    case ReportType.Summary_Statement:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[7], ref tempCfg);
                        break;
                    case ReportType.Date_Statement:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[8], ref tempCfg);
                        break;
                    case ReportType.Office_Statement:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[9], ref tempCfg);
                        break;
                    case ReportType.Query_List:
                        iResult = PrintSetInfo.GetDefaultTemplateCfg(typeArray[10], ref tempCfg);
                        break;
                }
            }
            catch (Exception ex)
            {
                TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return iResult;
        }

        /// <summary>
        /// String tables load before images, and SetParamNull runs at the end of the string pass.
        /// </summary>
        private static void LoadPrintData(PrintData data)
        {
            LoadPrintStrData(data);
            LoadPrintImageData(data);
        }

        /// <summary>
        /// Runs only for one-page-double templates. It writes empty text to every columnList print
        /// ID once for each unfilled slot. For example, 3 results in a 5-slot template give two
        /// passes, and nothing happens when paramCount already reaches tplParamCount.
        /// </summary>
        private static void SetParamNull()
        {
            if (!isOnePageDouble)
            {
                return;
            }

            for (int i = paramCount; i < tplParamCount; i++)
            {
                foreach (string str in columnList)
                {
                    string realPrintID = PrintIDInfo.GetRealPrintID(str);
                    CenterPrint.SetPrintData(realPrintID, "");
                }
            }
        }

        /// <summary>
        /// Resets paramCount, sends each string table to the loader for its table type and skips
        /// unknown types, then clears unused slots.
        /// </summary>
        private static void LoadPrintStrData(PrintData data)
        {
            paramCount = 0;

            for (int i = 0; i < data.StringData.Count; i++)
            {
                switch (data.StringData[i].PrintTableType)
                {
                    case TableType.Constant:
                        LoadConstTable(data.StringData[i].StrTable);
                        break;
                    case TableType.Varialble:
                        LoadVarTalbe(data.StringData[i].StrTable, data);
                        break;
                    case TableType.Combine:
                        LoadCombTable(data.StringData[i].StrTable);
                        break;


                }
            }

            SetParamNull();
        }

        /// <summary>
        /// For each row it sets the hint colour, the reference-bar position and the separator
        /// first, and then writes every column.
        /// </summary>
        private static void LoadConstTable(DataTable strTable)
        {
            foreach (DataRow row in strTable.Rows)
            {
                // A one-page-double template stops taking rows once its slots are full. The check
                // applies only to tables that carry a Result column.
                if (isOnePageDouble && (paramCount >= tplParamCount) && (strTable.Columns.Contains("Result")))
                {
                    return;
                }

                bool hintExit;
                TextProperty newTextP;

                SetResultColor(strTable, row, out hintExit, out newTextP);
                SetStrip(strTable, row);
                SetReferenceSeparator(strTable, row);

                int groupIndex = 0;
                // The guard avoids dividing by zero when the template has no item slots. Otherwise
                // the slot wraps, so with 5 slots and 7 results already written the row goes to
                // slot 2.
                if (0 != tplParamCount)
                {
                    groupIndex = paramCount % tplParamCount;
                }

                foreach (DataColumn column in strTable.Columns)
                {
                    if (enableGroupIndex)
                    {
                        if (columnList.Contains(column.ColumnName))
                        {
                            SetPrintDataWithGroupIndex(groupIndex, row, hintExit, newTextP, column);
                        }
                        else
                        {
                            SetPrintData(row, hintExit, newTextP, column);
                        }
                    }
                    else
                    {
                        SetPrintData(row, hintExit, newTextP, column);
                    }
                }
            }
        }

        /// <summary>
        /// Same as SetPrintData, but writes to slot groutIndex of the print ID. Colour is applied
        /// only to Result and Hint, only when the table has HintColor, and only when previewing or
        /// when colour printing is supported.
        /// </summary>
        private static void SetPrintDataWithGroupIndex(int groutIndex, DataRow row, bool hasHintColor, TextProperty textProp, DataColumn column)
        {
            string realPrintID = PrintIDInfo.GetRealPrintID(column.ColumnName);
            string data = row[column].ToString();

            if (hasHintColor && ("Result" == column.ColumnName || "Hint" == column.ColumnName))
            {
                if (supportColor || PrintOrPreview.Preview == printPreview)
                {
                    CenterPrint.SetExTextPrintData(groutIndex, realPrintID, data, textProp);
                }
                else
                {
                    CenterPrint.SetPrintData(groutIndex, realPrintID, data);
                }
            }
            else
            {
                CenterPrint.SetPrintData(groutIndex, realPrintID, data);
            }

            if ("Result" == column.ColumnName)
            {
                // Counting after Result moves the next row to the following slot. The slot for the
                // current row was fixed before its columns were written.
                paramCount++;
            }
        }

        /// <summary>
        /// Writes a cell to the print ID mapped from its column name, with no slot. The colour
        /// rules and the paramCount counting match the group-index variant.
        /// </summary>
        private static void SetPrintData(DataRow row, bool hasHintColor, TextProperty textProp, DataColumn column)
        {
            string realPrintID = PrintIDInfo.GetRealPrintID(column.ColumnName);
            string data = row[column].ToString();

            if (hasHintColor && ("Result" == column.ColumnName || "Hint" == column.ColumnName))
            {
                if (supportColor || PrintOrPreview.Preview == printPreview)
                {
                    CenterPrint.SetExTextPrintData(realPrintID, data, textProp);
                }
                else
                {
                    CenterPrint.SetPrintData(realPrintID, data);
                }
            }
            else
            {
                CenterPrint.SetPrintData(realPrintID, data);
            }

            if ("Result" == column.ColumnName)
            {
                paramCount++;
            }
        }

        /// <summary>
        /// hasColomn is true when the table has a HintColor column, and the colour comes from that
        /// cell. Otherwise the text is black. The TextProperty always carries the colour flag.
        /// </summary>
        private static void SetResultColor(DataTable strTable, DataRow row, out bool hasColomn, out TextProperty textProp)
        {
            int color = System.Drawing.Color.Black.ToArgb();
            hasColomn = strTable.Columns.Contains("HintColor");
            if (hasColomn)
            {
                color = Convert.ToInt32(row["HintColor"]);
            }

            textProp = new TextProperty();
            textProp.PropertyFlag = SET_TEX_COLOR;
            textProp.TexTColor = color;
        }

        /// <summary>
        /// Places the result on a 0–99 bar relative to its reference range and writes the position
        /// to PRINTID_COMMON_STRIP. An empty or unparsable value writes "-1", and tables lacking
        /// any of the three columns write nothing.
        /// </summary>
        private static void SetStrip(DataTable strTable, DataRow row)
        {
            if (strTable.Columns.Contains("RefValueH") && strTable.Columns.Contains("RefValueL") && strTable.Columns.Contains("Result"))
            {
                if (!string.IsNullOrEmpty(row["RefValueL"].ToString())
                    && !string.IsNullOrEmpty(row["RefValueH"].ToString())
                    && !string.IsNullOrEmpty(row["Result"].ToString()))
                {
                    double refLow = 0;
                    // A null format provider means the current culture's decimal and thousands
                    // separators are used. Failure to parse is marked with -1.
                    if (!double.TryParse(row["RefValueL"].ToString(), System.Globalization.NumberStyles.AllowLeadingWhite |
                                                                        System.Globalization.NumberStyles.AllowTrailingWhite |
                                                                        System.Globalization.NumberStyles.AllowLeadingSign |
                                                                        System.Globalization.NumberStyles.AllowDecimalPoint |
                                                                        System.Globalization.NumberStyles.AllowThousands |
                                                                        System.Globalization.NumberStyles.AllowExponent, null, out refLow))
                    {
                        refLow = -1;
                    }

                    double refHigh = 0;
                    if (!double.TryParse(row["RefValueH"].ToString(), System.Globalization.NumberStyles.AllowLeadingWhite |
                                                                        System.Globalization.NumberStyles.AllowTrailingWhite |
                                                                        System.Globalization.NumberStyles.AllowLeadingSign |
                                                                        System.Globalization.NumberStyles.AllowDecimalPoint |
                                                                        System.Globalization.NumberStyles.AllowThousands |
                                                                        System.Globalization.NumberStyles.AllowExponent, null, out refHigh))
                    {
                        refHigh = -1;
                    }

                    double result = 0;
                    if (!double.TryParse(row["Result"].ToString(), System.Globalization.NumberStyles.AllowLeadingWhite |
                                                                        System.Globalization.NumberStyles.AllowTrailingWhite |
                                                                        System.Globalization.NumberStyles.AllowLeadingSign |
                                                                        System.Globalization.NumberStyles.AllowDecimalPoint |
                                                                        System.Globalization.NumberStyles.AllowThousands |
                                                                        System.Globalization.NumberStyles.AllowExponent, null, out result))
                    {
                        result = -1;
                    }

                    if (refLow != -1 && refHigh != -1 && result != -1)
                    {
                        int value = GetValue(result, refLow, refHigh);
                        CenterPrint.SetPrintData("PRINTID_COMMON_STRIP", value.ToString());
                    }
                    else
                    {
                        CenterPrint.SetPrintData("PRINTID_COMMON_STRIP", "-1");
                    }
                }
                else
                {
                    CenterPrint.SetPrintData("PRINTID_COMMON_STRIP", "-1");
                }
            }
            else
            {
                Console.WriteLine("no strip");
            }
        }

        /// <summary>
        /// Writes "-" between reference limits when the low limit, high limit and result are all
        /// present, and empty text otherwise. Tables without all three columns leave it untouched.
        /// </summary>
        private static void SetReferenceSeparator(DataTable strTable, DataRow row)
        {
            if (strTable.Columns.Contains("RefValueH") && strTable.Columns.Contains("RefValueL") && strTable.Columns.Contains("Result"))
            {
                if (!string.IsNullOrEmpty(row["RefValueL"].ToString())
                    && !string.IsNullOrEmpty(row["RefValueH"].ToString())
                    && !string.IsNullOrEmpty(row["Result"].ToString()))
                {
                    CenterPrint.SetPrintData("PRINTID_COMMON_AUXIUI", "-");
                }
                else
                {
                    CenterPrint.SetPrintData("PRINTID_COMMON_AUXIUI", "");
                }
            }
        }

        /// <summary>
        /// Splits the bar into bands: 0–32 below the range, 33–66 inside, 67 and up to twice the
        /// high limit, and 99 beyond. Convert.ToInt32 rounds halves to even. For example, result 2
        /// with low 4 gives 2/4*33 = 16.5, which becomes 16.
        /// </summary>
        private static int GetValue(double result, double refLow, double refHigh)
        {
            int value = 0;
            if (result < refLow)
            {
                value = Convert.ToInt32(result / refLow * 33);

                if (value < 0)
                {
                    value = 0;
                }

                if (value >= 33)
                {
                    value = 32;
                }
            }
            else if (result >= refLow && result <= refHigh)
            {
                // Inside the range the position scales linearly from 33 at the low limit to 66 at
                // the high limit. When low equals high the result stands at the low limit.
                value = refHigh == refLow ? 33 : Convert.ToInt32(33 + (result - refLow) / (refHigh - refLow) * 33);

                if (value < 33)
                {
                    value = 33;
                }

                if (value > 66)
                {
                    value = 66;
                }
            }
            else if (result <= refHigh * 2)
            {
                // For example, high 10 and result 15 give 66 + 0.5*33 = 82.5, which becomes 82. A
                // result just above the limit could round to 66, so it is pushed to 67 to stay
                // outside the normal band.
                value = Convert.ToInt32(66 + ((result - refHigh) / refHigh) * 33);

                if (value <= 66)
                {
                    value = 67;
                }
            }
            else
            {
                // Results above twice the high limit are pinned to the end of the bar.
                value = 99;
            }
            return value;
        }

        /// <summary>
        /// Column names become header cells 0 to n-1, and then every row is written as body cells.
        /// </summary>
        private static void LoadVarTalbe(DataTable strTable, PrintData data)
        {
            int col = strTable.Columns.Count;

            for (int i = 0; i < col; i++)
            {
                string headData = strTable.Columns[i].ColumnName;
                CenterPrint.SetPrintTableHeadData(i, headData);
            }

            LoadTable(strTable);
        }

        /// <summary>
        /// The first column's name picks the role: "TableHead" tables become header cells and
        /// "CombineTable" tables become body rows. A table with any other first column, or with no
        /// columns, is ignored.
        /// </summary>
        private static void LoadCombTable(DataTable strTable)
        {
            int col = strTable.Columns.Count;
            if (col > 0)
            {
                if (strTable.Columns[0].ColumnName == "TableHead")
                {
                    LoadTableHead(strTable);
                }

                if (strTable.Columns[0].ColumnName == "CombineTable")
                {
                    LoadTable(strTable);
                }
            }
        }

        /// <summary>
        /// Header cell 0 is left blank. Every cell of every row then follows in row order from
        /// index 1, so one row with 3 columns fills header cells 1 to 3.
        /// </summary>
        private static void LoadTableHead(DataTable strTable)
        {
            int row = 0;

            CenterPrint.SetPrintTableHeadData(row, "");
            row++;

            foreach (DataRow dr in strTable.Rows)
            {
                foreach (DataColumn dc in strTable.Columns)
                {
                    string headData = dr[dc].ToString();
                    CenterPrint.SetPrintTableHeadData(row, headData);
                    row++;
                }
            }
        }

        /// <summary>
        /// Writes each cell at its zero-based row and column. Cells that SetQCResultColor marks are
        /// written with a colour.
        /// </summary>
        private static void LoadTable(DataTable strTable)
        {
            int row = 0;
            int column = 0;
            bool hasColor = false;

            TextProperty textProp = new TextProperty();

            foreach (DataRow dr in strTable.Rows)
            {
                column = 0;
                foreach (DataColumn dc in strTable.Columns)
                {
                    string printData = dr[dc].ToString();
                    SetQCResultColor(printData, row, out hasColor, out textProp);
                    if (hasColor)
                    {
                        CenterPrint.SetExTextPrintTableData(row, column, printData, textProp);
                    }
                    else
                    {
                        CenterPrint.SetPrintTableData(row, column, printData);
                    }

                    column++;
                }

                row++;
            }
        }

        /// <summary>
        /// The first two rows are never coloured. From row 2 on, a cell whose text contains an
        /// uppercase "H" turns red and one containing "L" turns blue. If both letters appear, blue
        /// wins because that check runs last, so "12H" is red and "HL" is blue.
        /// </summary>
        private static void SetQCResultColor(string printData, int nRow, out bool hasColor, out TextProperty textProp)
        {
            int color;
            color = System.Drawing.Color.Black.ToArgb();
            hasColor = false;

            if (nRow >= 2)
            {
                if (printData.Contains("H"))
                {
                    hasColor = true;
                    color = System.Drawing.Color.Red.ToArgb();
                }

                if (printData.Contains("L"))
                {
                    hasColor = true;
                    color = System.Drawing.Color.Blue.ToArgb();
                }
            }

            textProp = new TextProperty();
            textProp.PropertyFlag = SET_TEX_COLOR;
            textProp.TexTColor = color;
        }

        /// <summary>
        /// Scans only direct children of TableProperty elements that sit directly under the root. A
        /// TableProperty with no children stops the whole scan. Errors are logged and shown, and
        /// the counts keep whatever they had reached.
        /// </summary>
        private static void GetTableSize(string docName)
        {
            try
            {
                tableColCount = 0;
                tableHeadCount = 0;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(docName);

                XmlElement xmlRoot = xmlDoc.DocumentElement;

                if (!xmlRoot.HasChildNodes)
                {
                    return;
                }

                foreach (XmlElement xmlSub in xmlRoot.ChildNodes)
                {
                    if ("TableProperty" == xmlSub.Name)
                    {
                        if (!xmlSub.HasChildNodes)
                        {
                            break;
                        }

                        foreach (XmlElement xmlRect in xmlSub.ChildNodes)
                        {
                            string prop = xmlRect.GetAttribute("PrintID");
                            if (prop.Contains("PRINTID_TABLE_HEAD"))
                            {
                                tableHeadCount++;
                            }

                            if (prop.Contains("PRINTID_STAT_STATIS"))
                            {
                                tableColCount++;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Maps each image type to its print ID. Eos and Qc images share the QC ID. Each image is
        /// set inside its own try, so one failure is reported and the rest still load.
        /// </summary>
        private static void LoadPrintImageData(PrintData data)
        {
            int i = 0;
            string printID = null;

            for (i = 0; i < data.ImageData.Count; i++)
            {
                ImageData imgData = data.ImageData[i];

                switch (imgData.PrintImageType)
                {
                    case ImageType.Baso:
                        printID = "PRINTID_IMAGE_BASO";
                        break;
                    case ImageType.Diff:
                        printID = "PRINTID_IMAGE_DIFF";
                        break;
                    case ImageType.Wbc:
                        printID = "PRINTID_IMAGE_HIST_WBC";
                        break;
                    case ImageType.Rbc:
                        printID = "PRINTID_IMAGE_HIST_RBC";
                        break;
                    case ImageType.Plt:
                        printID = "PRINTID_IMAGE_HIST_PLT";
                        break;
                    case ImageType.Eos:
                        printID = "PRINTID_IMAGE_QC";
                        break;
                    case ImageType.Qc:
                        printID = "PRINTID_IMAGE_QC";
                        break;
                    case ImageType.List:
                        printID = "PRINTID_IMAGE_LIST";
                        break;
                }

                try
                {
                    CenterPrint.SetPrintData(printID, data.ImageData[i].ImageFileName);
                }
                catch (Exception ex)
                {
                    TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
                    MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Only "English" and "Chinese" are handled, and both use the same Config folder. Any other
        /// value leaves both paths unchanged.
        /// </summary>
        public static void SetTemplateLanguage(string strLanguage)
        {
            try
            {
                switch (strLanguage)
                {
                    case "English":
                        templatePath = Application.StartupPath + "\\PrintTemplate\\English";
                        configPath = Application.StartupPath + "\\Config";
                        break;
                    case "Chinese":
                        templatePath = Application.StartupPath + "\\PrintTemplate\\Chinese";
                        configPath = Application.StartupPath + "\\Config";
                        break;
                }
            }
            catch (Exception ex)
            {
                TechPlatform.ExceptionHandle.ExceptionLog.WriteToLogFile(ex);
                MessageBox.Show(ex.Message, MDIParent.HintStr, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Compares the column count of the first variable table with the number ending the
        /// template name. For example, 10 data columns against a template ending in _8 look for the
        /// narrowest same-type template of at least 10 columns and ask the user to switch. If there
        /// is no match or the answer is No, templateID and tempCfg stay as they are.
        /// </summary>
        private static void AdaptiveTemplate(PrintData data, ref TemplateInfo tempCfg, ref int templateID)
        {
            // dataColumn
            int dataCol = GetDataColumn(data);

            // templColumn
            int templeCol = GetTemplateColumn(tempCfg);

            // colCount
            templColumnCount = templeCol;

            // templateID
            if (dataCol > templeCol)
            {
                int newTmpID = 0;
                bool findRes = FindSuitTemplate(dataCol, ref tempCfg.m_bstrReportName, ref newTmpID);
                if (findRes)
                {
                    TemplateInfo newTmpCfg = new TemplateInfo();
                    PrintSetInfo.GetTemplateCfgByID(newTmpID, ref newTmpCfg);

                    string message = ResourceManager.GetString("LabInfoSystem.MainPrint.Template.Message");
                    string caption = ResourceManager.GetString("LabInfoSystem.MainPrint.Template.Caption");
                    message = message + newTmpCfg.m_bstrTemplName + "?";

                    DialogResult msgBoxRes = DialogResult.None;
                    MDIParent parent = GetParent();
                    // From the worker thread InvokeRequired is true, and Invoke runs
                    // ShowHitMessage on the UI thread and blocks until the user answers. With no
                    // MDIParent open, the box is shown on the current thread with no owner.
                    if (null != parent && parent.InvokeRequired)
                    {
                        ShowHitMessageProc mp = new ShowHitMessageProc(ShowHitMessage);
                        object[] oList = new object[3] { parent, message, caption };
                        object ret = parent.Invoke(mp, oList);
                        msgBoxRes = (DialogResult)ret;
                    }
                    else
                    {
                        msgBoxRes = MessageBox.Show(parent, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }

                    if (DialogResult.Yes == msgBoxRes)
                    {
                        templateID = newTmpID;
                        tempCfg = newTmpCfg;
                        templColumnCount = GetTemplateColumn(newTmpCfg);
                    }
                }
            }
        }

        /// <summary>
        /// Target of the ShowHitMessageProc delegate, so the Yes/No box can be shown on the thread
        /// that owns the parent form.
        /// </summary>
        static DialogResult ShowHitMessage(MDIParent parent, string prtMsg, string prtCaption)
        {
            DialogResult msgBoxRes = MessageBox.Show(parent, prtMsg, prtCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            return msgBoxRes;
        }

        /// <summary>
        /// Returns the first open MDIParent form, or null when none is open.
        /// </summary>
        private static MDIParent GetParent()
        {
            MDIParent parent = null;

            foreach (Form form in Application.OpenForms)
            {
                if (form is MDIParent)
                {
                    parent = form as MDIParent;
                    return parent;
                }
            }

            return parent;
        }

        /// <summary>
        /// Only the first Varialble table counts. With none, the result is 0, which never triggers
        /// a template switch.
        /// </summary>
        private static int GetDataColumn(PrintData data)
        {
            int dataCol = 0;
            for (int i = 0; i < data.StringData.Count; i++)
            {
                if (data.StringData[i].PrintTableType == TableType.Varialble)
                {
                    dataCol = data.StringData[i].StrTable.Columns.Count;
                    break;
                }
            }

            return dataCol;
        }

        /// <summary>
        /// Takes the text after the last underscore in the template name and parses it as an
        /// integer in the current culture. "Report_12" gives 12. A name with no underscore is
        /// parsed whole, and unparsable text gives 0.
        /// </summary>
        private static int GetTemplateColumn(TemplateInfo cfg)
        {
            string templName = cfg.m_bstrTemplName;
            string[] constraintArray = templName.Split(new char[] { '_' });
            string tempCol = constraintArray[constraintArray.Length - 1];
            int intTempCol = 0;
            int.TryParse(tempCol, System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out intTempCol);

            return intTempCol;
        }

        /// <summary>
        /// Returns the smallest-column template of the same type that still holds the requested
        /// count. For example, a request for 10 against candidates of 16, 12 and 8 first picks 16,
        /// then takes 12, and skips 8. When two templates have the same width, the first one found
        /// is kept.
        /// </summary>
        private static bool FindSuitTemplate(int column, ref string reportName, ref int findID)
        {
            List<TemplateInfo> sameTypeTempCfg = PrintSetInfo.GetSameTypeTemplate(ref reportName);
            bool tempFind = false;
            int tempCol = 0;
            int tmpColMin = -1;

            for (int i = 0; i < sameTypeTempCfg.Count; i++)
            {
                tempCol = GetTemplateColumn(sameTypeTempCfg[i]);
                if (tempCol >= column)
                {
                    if (!tempFind)
                    {
                        tempFind = true;
                        findID = (int)sameTypeTempCfg[i].m_uiIndexID;
                        tmpColMin = tempCol;
                    }

                    if (tempCol < tmpColMin)
                    {
                        tmpColMin = tempCol;
                        findID = (int)sameTypeTempCfg[i].m_uiIndexID;
                    }
                }
            }

            return tempFind;
        }
    }
}
