/*
 * Assembles the print payload for a lab inspection report from the stored sample list, the patient
 * basic-info record, the stored results and the instrument's picture data. The single-sample
 * InitPrintData overloads follow the same order: query the sample row, gate on result count and
 * audit state, build a one-row basic-info table, then build a result table. That result table
 * comes either from the database (InitResultData → BuildResultTable, with unit conversion and
 * reference-range hints) or from an on-screen grid (BuildResultTableFromResultList).
 * AddPicDataInfo then writes histogram bitmaps into a TemPic folder and appends a flag table. List
 * printing draws one PNG per selected grid row and can run on a delegate's BeginInvoke, raising
 * ListPrintPrepareCompleted when done. The instance field speciesGroupID and the static file-name
 * counter are shared between these calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LabInfoSystem.FunctionLayer.Print;
using Quavito.DAL;

using LabInfoSystem.TechPlatform;
using LabInfoSystem.TechPlatform.ExceptionHandle;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// 打印数据准备类
    /// </summary>
    public class PreparePrintData : IPreparePrintData
    {
        /// <summary>
        /// 打印数据准备完成后通知界面委托事件
        /// </summary>
        public event EventHandler<ListPrintPrepareCompletedEventArgs> ListPrintPrepareCompleted;
        /// <summary>
        /// 异常提示字符
        /// </summary>
        public static string ExpHint
        {
            // The getter fills the backing field lazily, so ExpHint is never empty. Callers depend
            // on this: ReInitHitStr builds a LIKE pattern from it, and string.Replace(ExpHint, "")
            // in several methods would throw ArgumentException on an empty search string.
            get
            {
                // A null or empty backing field is replaced before it is returned, so every reader
                // gets the same non-empty marker.
                if (string.IsNullOrEmpty(expHint))
                {
                    expHint = "R";
                }
                return PreparePrintData.expHint;
            }
        }

        /// <summary>
        /// 结果比较值
        /// </summary>
        public enum CompareResult
        {
            /// <summary>
            /// 无
            /// </summary>
            None,
            /// <summary>
            /// 大于上限
            /// </summary>
            Larger,
            /// <summary>
            /// 上下限值中
            /// </summary>
            Between,
            /// <summary>
            /// 小于下限
            /// </summary>
            Small
        }

        /// <summary>
        /// Every database read in this class goes through this object: sample list rows, basic
        /// info, template and result queries, and picture data. It is internal rather than private,
        /// so code in the same assembly can swap in another implementation before calling the
        /// InitPrintData overloads.
        /// </summary>
        internal IInputMangerEx Iinput = new InputManagerEx();

        /// <summary>
        /// Shared by all instances because it is static. BuildDateTimeString appends it to every
        /// generated file name, so two names built in the same millisecond still differ. It is
        /// incremented with plain ++ in the default unchecked context, so after int.MaxValue it
        /// would wrap to a negative number.
        /// </summary>
        private static int count = 0;
        /// <summary>
        /// 单位转换类
        /// </summary>
        LabInfoSystem.FunctionLayer.SetManager.UnitConvert Unit = new LabInfoSystem.FunctionLayer.SetManager.UnitConvert();

        /// <summary>
        /// Backing field for ExpHint. It stays empty only until the property is first read.
        /// </summary>
        private static string expHint="";

        /// <summary>
        /// Indexed by the number of decimal places counted in a result string in BuildResultTable.
        /// For example, "12.345" has 3 decimals and selects "F3". Counts of 8 or more fall outside
        /// the array; the resulting IndexOutOfRangeException is caught there and "N3" is used
        /// instead.
        /// </summary>
        private string[] floatFormat = new string[] { "F0", "F1", "F2", "F3", "F4", "F5", "F6", "F7" };

        /// <summary>
        /// Column names of the one-row basic-info table built by InitializeBasicInfoTable. Most
        /// columns are copied verbatim by CopyBasicInfo through CopyString. The rest are filled
        /// elsewhere: InspectDate, SpecimenID, Auditor and InstrumentName by the InitPrintData
        /// callers; DeliverTime, SampleTime and Birthday by CopyBasicInfo's date handling; Mode by
        /// AddPicDataInfo. Any name added here must also be filled somewhere, or it prints as the
        /// "" default.
        /// </summary>
        private string[] ItemName = new string[] {
            "InspectDate","SpecimenID","RequestID","PatientType","PatientID","PatientName","PatientGender",
            "AgeUnit","PatientDistrict","SpecimenType","SpecimenAppraise","SpecimenDeliverer","DeliverOffice",
            "DeliverTime","Inspector","Auditor","Birthday","Diagnosis","Remark","PatientAge","InstrumentName"
            ,"SampleTime"
            ,"Mode"//增加模式
            ,"Species"
            ,"Veterinarian" //兽医姓名
            ,"DrawTime",//抽样时间
            "OwnerName",//主人姓名
        };
        /// <summary>
        ///需要返回患者信息
        /// </summary>
        private string[] CopyString = new string[] { 
            "RequestID","PatientType","PatientID","PatientName","PatientGender","AgeUnit",
            "DeliverOffice","PatientDistrict","SpecimenType","SpecimenAppraise",
            "SpecimenDeliverer","Inspector","Diagnosis","Remark","PatientAge","Species","Veterinarian","DrawTime","OwnerName"};

        /// <summary>
        /// 参考组数据访问对象
        /// </summary>
        RefGroupSetForDataAccess refDataAccess = new RefGroupSetForDataAccess();
        /// <summary>
        /// Written by GetRefGroupID right before each InitResultData call, then cast to
        /// AgeUnitState and passed down as the GroupID used in the machine reference lookup. It is
        /// an instance field, so its value stays behind between calls on the same object.
        /// </summary>
        int speciesGroupID;
        /// <summary>
        /// 构造打印数据准备类
        /// </summary>
        public PreparePrintData() { }

        /// <summary>
        /// Returns the sample's RefGroupID, or -1 when the column is DBNull or empty. The -1 then
        /// becomes an AgeUnitState and a GroupID of -1 in GetReferenceValue's filter, which
        /// normally matches no reference rows.
        /// </summary>
        private int GetRefGroupID(DataTable dtSampleInfo)
        {
            // DBNull.ToString() returns "", so this one test covers both a null value and an empty
            // one. Only row 0 is read; the caller has already checked that at least one row
            // exists.
            if (!String.IsNullOrEmpty(dtSampleInfo.Rows[0]["RefGroupID"].ToString()))
            {
                return (int)dtSampleInfo.Rows[0]["RefGroupID"];
            }
            return -1;
        }
        /// <summary>
        /// 根据患者信息初始化打印数据类
        /// </summary>
        /// <param name="data"></param>
        /// <param name="SampleID"></param>
        /// <param name="InspectTime"></param>
        /// <param name="IsPrintExp"></param>
        /// <param name="IsPrintEditFlag"></param>
        /// <returns></returns>
        public bool InitPrintData(ref PrintData data, string SampleID, DateTime InspectTime, bool IsPrintExp, bool IsPrintEditFlag)
        {
            // The database-result single-sample overload. It returns false when the sample has no
            // results, or when it is unaudited and the config demands audit. It returns true
            // whenever the sample row exists and those gates pass, even if the later ReceiveTime
            // or result lookup fails, in which case data holds only the basic-info table.
            DataTable dtSampleInfo = null;

            // Set before any query, so data carries the sample number and date even when the
            // method returns false.
            data.SampleNo = SampleID;
            data.InspectDate = InspectTime.Date;
            bool BSuccess = false;
            // The query reports a row count. Zero rows leaves BSuccess false, and data.StringData
            // is not touched at all.
            if (Iinput.QuerySelectedRowInSampleList(ref dtSampleInfo, SampleID, InspectTime) > 0)
            {
                // From here on, a failed lookup further down still returns true. Only the two
                // explicit early returns below produce false once a row has been found.
                BSuccess = true;
                int ResultNum = (int)dtSampleInfo.Rows[0]["ResultNum"];
                // A sample row with ResultNum 0 has nothing to print, so it is rejected even
                // though the row exists.
                if (ResultNum < 1)
                {
                    return false;
                }

                //如果未审核，报告未审核需要先进行审核，提示已经审核的不需要有效
                bool isAudited = (bool)dtSampleInfo.Rows[0]["IsAudited"];
                // This overload returns false for an unaudited report when the config requires
                // audit. The grid-based overloads throw InputReportException in the same case, so
                // callers must handle both forms of refusal.
                if (!isAudited && App.config.sysSetCfg.ReportMustBeCheck)
                {
                    return false;
                }

                // StringData is rebuilt from scratch. Tables are appended in a fixed order: basic
                // info, then results, then the flag table added by AddPicDataInfo.
                data.StringData = new List<StrTableData>();
                DataTable dtInspectReportInfo = Iinput.GetBasicInfo(InspectTime, SampleID);
                DataTable temp = null;//构建打印表格
                InitializeBasicInfoTable(ref temp);
                DataRow someRow = temp.NewRow();
                // The record is copied only when exactly one basic-info row comes back. With zero
                // or several rows the copied columns keep their "" defaults, but the four fields
                // set just below are still filled.
                if (dtInspectReportInfo != null && dtInspectReportInfo.Rows.Count == 1)
                {
                    CopyBasicInfo(someRow, dtInspectReportInfo.Rows[0]);
                }
                someRow["Auditor"] = dtSampleInfo.Rows[0]["Auditor"];
                // Only the date part is stored here. AddPicDataInfo may later overwrite this cell
                // with the instrument's inspect time in general short format, because the same
                // table object is already referenced from StringData.
                someRow["InspectDate"] = InspectTime.Date;
                someRow["SpecimenID"] = SampleID;
                someRow["InstrumentName"] = dtSampleInfo.Rows[0]["Instrument"];
                temp.Rows.Add(someRow);

                StrTableData strTable = new StrTableData();
                strTable.PrintTableType = TableType.Constant;
                strTable.StrTable = temp;
                data.StringData.Add(strTable);

                DataTable dtFinalResult = null;
                DataTable dtResult = null;

                int templeteID = (int)dtSampleInfo.Rows[0]["DisplayTemplate"];
                int ClassCode = (int)dtSampleInfo.Rows[0]["ClassCode"];
                // Blood-class samples get the Three report layout; every other class code gets
                // Five. This overload has no instrument-model branch.
                if (ClassCode == (int)ClassUnion.Blood)
                {
                    data.PrintReportType = ReportType.Three_InspectReport;
                }
                else
                {
                    data.PrintReportType = ReportType.Five_InspectReport;
                }
                // Without a receive time, neither results nor pictures can be looked up. The
                // method then returns true with only the basic-info table in StringData.
                if (dtSampleInfo.Rows[0]["ReceiveTime"] != DBNull.Value)
                {
                    DateTime ReceiveTime = (DateTime)dtSampleInfo.Rows[0]["ReceiveTime"];
                    // This call only decides whether to continue. InitResultData runs
                    // QuerySampleInfo again into the same dtResult before building the table.
                    if (Iinput.QuerySampleInfo(ref dtResult, SampleID, InspectTime, ReceiveTime))
                    {
                        speciesGroupID = GetRefGroupID(dtSampleInfo);
                        // templeteID is passed by reference. When the sample's display template is
                        // not found, InitResultData falls back to the class default template and
                        // writes that template's ID back into this local.
                        InitResultData(SampleID, InspectTime, ReceiveTime, ref templeteID, ClassCode, (AgeUnitState)speciesGroupID, ref dtFinalResult, ref dtResult);

                        // Flags are appended to each row's Hint in this order: exception marker
                        // first, then edit flags. With ExpHint "R", a row whose AlarmFlag is "R"
                        // followed by an edit character ends up with Hint = existing hint + "R" +
                        // that edit character.
                        if (IsPrintExp)//如果是打印时的异常比较提示
                        {
                            ReInitHitStr(dtFinalResult);
                        }

                        if (IsPrintEditFlag)
                        {
                            ReInitEditFlag(dtFinalResult);
                        }

                        if (dtResult != null && dtResult.Rows.Count > 0 && dtInspectReportInfo != null && dtInspectReportInfo.Rows.Count > 0)
                        {
                            // This writes the result time into the queried basic-info table. That
                            // table is not the printed one (temp), and it is written only when it
                            // has a row.
                            dtInspectReportInfo.Rows[0]["InspectDate"] = dtResult.Rows[0]["InspectTime"];
                        }
                        // The result table is always the second entry in StringData when this
                        // branch runs.
                        StrTableData dataStruct = new StrTableData();
                        dataStruct.PrintTableType = TableType.Constant;
                        dataStruct.StrTable = dtFinalResult;
                        data.StringData.Add(dataStruct);
                        // The Species text is passed to the picture renderer as the animal name.
                        string speciessGroup = dtSampleInfo.Rows[0]["Species"].ToString();

                        // The basic table temp is passed in, so AddPicDataInfo can overwrite its
                        // Mode and InspectDate cells after the table has already been added to
                        // StringData. It also replaces data.ImageData and appends the flag table.
                        AddPicDataInfo(ref data, SampleID, InspectTime, ReceiveTime, temp, speciessGroup);
                    }
                }
            }
            return BSuccess;
        }
        /// <summary>
        /// 单双项打印
        /// </summary>
        /// <param name="data">打印数据</param>
        /// <param name="SampleID">样本号</param>
        /// <param name="InspectTime">查询时间</param>
        /// <param name="dgv">在界面上的列表类型</param>
        /// <param name="IsPrintExp">是否打印异常比较提示符</param>
        /// <param name="IsPrintEditFlag">是否打印编辑提示符</param>
        /// <returns></returns>
        public bool InitPrintData(ref PrintData data, string SampleID, DateTime InspectTime, DataGridView dgv, bool IsPrintExp, bool IsPrintEditFlag)
        {
            // Grid-based single-sample overload. The result rows come from the caller's
            // DataGridView, with its IsPrint selections and cell colours, instead of being rebuilt
            // from the database. Only basic info and pictures are queried.
            DataTable dtSampleInfo = null;
            bool BSuccess = false;
            data.InspectDate = InspectTime.Date;
            data.SampleNo = SampleID;

            if (Iinput.QuerySelectedRowInSampleList(ref dtSampleInfo, SampleID, InspectTime) > 0)
            {
                BSuccess = true;
                // Unlike the first overload, StringData is reset before the ResultNum check, so a
                // false return here leaves data with an empty list.
                data.StringData = new List<StrTableData>();

                int ResultNum = (int)dtSampleInfo.Rows[0]["ResultNum"];
                if (ResultNum < 1)
                {
                    return false;
                }
                //如果未审核，报告未审核需要先进行审核，提示已经审核的不需要有效
                bool isAudited = (bool)dtSampleInfo.Rows[0]["IsAudited"];
                if (!isAudited && App.config.sysSetCfg.ReportMustBeCheck)
                {
                    // Throws rather than returning false, so the caller's UI can show the specific
                    // ReportMustChekedBeforePrint error.
                    throw new InputReportException(InputReportError.ReportMustChekedBeforePrint);
                }

                #region 打印基本信息
                //初始化基本信息表的数据
                DataTable dtInspectReportInfo = Iinput.GetBasicInfo(InspectTime, SampleID);
                //构建打印表格
                int ClassCode = (int)dtSampleInfo.Rows[0]["ClassCode"];
                // The report layout is chosen from the class code alone: Three for blood, Five
                // otherwise.
                if (ClassCode == (int)ClassUnion.Blood)
                {
                    data.PrintReportType = ReportType.Three_InspectReport;
                }
                else
                {
                    data.PrintReportType = ReportType.Five_InspectReport;
                }
                DataTable dtBasic = null;
                InitializeBasicInfoTable(ref dtBasic);
                DataRow someRow = dtBasic.NewRow();
                if (dtInspectReportInfo != null && dtInspectReportInfo.Rows.Count == 1)
                {
                    CopyBasicInfo(someRow, dtInspectReportInfo.Rows[0]);
                }
                someRow["Auditor"] = dtSampleInfo.Rows[0]["Auditor"];
                someRow["InspectDate"] = InspectTime.Date;
                someRow["SpecimenID"] = SampleID;
                someRow["InstrumentName"] = dtSampleInfo.Rows[0]["Instrument"];

                dtBasic.Rows.Add(someRow);
                //数据表添加
                StrTableData strTable = new StrTableData();
                strTable.PrintTableType = TableType.Constant;
                strTable.StrTable = dtBasic;
                data.StringData.Add(strTable);
                #endregion


                //根据跟定的结果列表窗口初始化最终结果打印表
                DataTable dtResult = BuildResultTableFromResultList(dgv, IsPrintExp, IsPrintEditFlag);

                StrTableData strTableStruResult = new StrTableData();
                strTableStruResult.PrintTableType = TableType.Constant;
                strTableStruResult.StrTable = dtResult;
                data.StringData.Add(strTableStruResult);
                // Pictures and the flag table are added only when a receive time exists. There is
                // no instrument-model check in this overload, so a sample without picture data
                // still prints its two tables.
                if (dtSampleInfo.Rows[0]["ReceiveTime"] != DBNull.Value)
                {
                    DateTime ReceiveTime = (DateTime)dtSampleInfo.Rows[0]["ReceiveTime"];
                    string speciessGroup = dtSampleInfo.Rows[0]["Species"].ToString();
                    AddPicDataInfo(ref data, SampleID, InspectTime, ReceiveTime, dtBasic, speciessGroup);

                }
            }
            return BSuccess;

        }
        /// <summary>
        /// 查询样本的仪器类型ID
        /// </summary>
        /// <param name="SampleID"></param>
        /// <param name="reciveTime"></param>
        /// <returns></returns>
        public string QueryInstrumentInfo(String SampleID, DateTime reciveTime)
        {
            //查询本地库中该样本是否已经接收
            DataTable dtInstrumentInfo = null;
            // Reads the picture-data record for this sample and receive time. A count of zero or
            // less yields "", which InitResultData passes on as the instrument identifier for
            // template lookup, and which the reagent-flag overloads treat as "do not print".
            int ResultNum = Iinput.QueryPicData(ref dtInstrumentInfo, SampleID, reciveTime);
            if (ResultNum <= 0)
            {
                return string.Empty;
            }

            // Only the first row's InstrumentModel is used. The cast expects the column to hold a
            // string value.
            return (string)dtInstrumentInfo.Rows[0]["InstrumentModel"];

        }

        /// <summary>
        /// 查询样本的物种类型
        /// </summary>
        /// <param name="SampleID"></param>
        /// <param name="inspectTime">送检时间</param>
        /// <returns></returns>
        public string QuerySpecInfo(String SampleID, DateTime inspectTime)
        {
            // The basic-info query is keyed by the date part only, so any time of day in
            // inspectTime is ignored.
            DateTime dt = inspectTime.Date;
            DataTable dtPatientInfo = Iinput.GetBasicInfo(dt, SampleID);
            if (dtPatientInfo == null || dtPatientInfo.Rows.Count == 0)
            {
                return string.Empty;
            }

            // Returns the first row's Species. The cast expects a string value in that column.
            return (string)dtPatientInfo.Rows[0]["Species"];
        }

        /// <summary>
        /// 根据患者信息(包过普通打印模版参数)初始化打印数据类
        /// </summary>
        /// <param name="data"></param>
        /// <param name="SampleID"></param>
        /// <param name="InspectTime"></param>
        /// <returns></returns>
        public bool InitPrintData(ref PrintData data, string SampleID, DateTime InspectTime, bool IsPrintExp, bool IsPrintEditFlag, bool IsPrintReagentInvalidFlag)
        {

            // Database-result overload with an extra reagent-invalid flag. It also requires a
            // receive time and a non-empty instrument model before building anything, and can
            // choose the Four layout from the instrument model.
            DataTable dtSampleInfo = null;

            data.SampleNo = SampleID;
            data.InspectDate = InspectTime.Date;
            bool BSuccess = false;
            if (Iinput.QuerySelectedRowInSampleList(ref dtSampleInfo, SampleID, InspectTime) > 0)
            {
                BSuccess = true;


                int ResultNum = (int)dtSampleInfo.Rows[0]["ResultNum"];
                if (ResultNum < 1)
                {
                    return false;
                }

                //如果未审核，报告未审核需要先进行审核，提示已经审核的不需要有效
                bool isAudited = (bool)dtSampleInfo.Rows[0]["IsAudited"];
                if (!isAudited && App.config.sysSetCfg.ReportMustBeCheck)
                {
                    return false;
                }

                data.StringData = new List<StrTableData>();
                DataTable dtInspectReportInfo = Iinput.GetBasicInfo(InspectTime, SampleID);
                //构建打印表格
                DataTable temp = null;
                InitializeBasicInfoTable(ref temp);
                DataRow someRow = temp.NewRow();
                if (dtInspectReportInfo != null && dtInspectReportInfo.Rows.Count == 1)
                {
                    CopyBasicInfo(someRow, dtInspectReportInfo.Rows[0]);
                }


                // A sample that has not been received is not printed in these overloads.
                if (dtSampleInfo.Rows[0]["ReceiveTime"] == DBNull.Value)
                {
                    return false;
                }
                // The receive time is read here to look up the instrument model. An empty model
                // means no picture-data record exists, and the report is refused after StringData
                // has already been reset to an empty list.
                DateTime temReceiveTime = (DateTime)dtSampleInfo.Rows[0]["ReceiveTime"];
                string instrumentModel = QueryInstrumentInfo(SampleID, temReceiveTime);
                if (string.IsNullOrEmpty(instrumentModel))
                {
                    //为空，未找到仪器类型，不打印报告
                    return false;
                }

                someRow["Auditor"] = dtSampleInfo.Rows[0]["Auditor"];
                someRow["InspectDate"] = InspectTime.Date;
                someRow["SpecimenID"] = SampleID;
                someRow["InstrumentName"] = dtSampleInfo.Rows[0]["Instrument"];

                temp.Rows.Add(someRow);

                StrTableData dataStruct = new StrTableData();
                dataStruct.PrintTableType = TableType.Constant;
                dataStruct.StrTable = temp;
                data.StringData.Add(dataStruct);

                DataTable dtFinalResult = null;
                DataTable dtResult = null;

                int templeteID = (int)dtSampleInfo.Rows[0]["DisplayTemplate"];
                // The class code is checked first, so a blood sample gets the Three layout
                // whatever its instrument model. The model comparison is an exact, case-sensitive
                // string match.
                int ClassCode = (int)dtSampleInfo.Rows[0]["ClassCode"];
                //对于仪器类型为BC-30Vet类型的来说
                if (ClassCode == (int)ClassUnion.Blood)
                {
                    data.PrintReportType = ReportType.Three_InspectReport;
                }
                else if (instrumentModel.Equals("BC-30Vet"))
                {
                    data.PrintReportType = ReportType.Four_InspectReport;
                }
                else
                {
                    data.PrintReportType = ReportType.Five_InspectReport;
                }

                if (dtSampleInfo.Rows[0]["ReceiveTime"] != DBNull.Value)
                {
                    DateTime ReceiveTime = (DateTime)dtSampleInfo.Rows[0]["ReceiveTime"];
                    if (Iinput.QuerySampleInfo(ref dtResult, SampleID, InspectTime, ReceiveTime))
                    {
                        speciesGroupID = GetRefGroupID(dtSampleInfo);

                        InitResultData(SampleID, InspectTime, ReceiveTime, ref templeteID, ClassCode, (AgeUnitState)speciesGroupID, ref dtFinalResult, ref dtResult);

                        if (IsPrintExp)
                        {
                            ReInitHitStr(dtFinalResult);
                        }

                        if (IsPrintEditFlag)
                        {
                            ReInitEditFlag(dtFinalResult);
                        }

                        // The reagent-invalid suffix is appended after the exception and edit
                        // suffixes, so Hint reads existing hint, ExpHint, edit characters, then
                        // the remaining reagent characters.
                        if (IsPrintReagentInvalidFlag)
                        {
                            ReInitReagentInvalidFlag(dtFinalResult);
                        }

                        if (dtResult != null && dtResult.Rows.Count > 0 && dtInspectReportInfo != null && dtInspectReportInfo.Rows.Count > 0)
                        {
                            dtInspectReportInfo.Rows[0]["InspectDate"] = dtResult.Rows[0]["InspectTime"];
                        }
                        StrTableData strTable = new StrTableData();
                        strTable.PrintTableType = TableType.Constant;
                        strTable.StrTable = dtFinalResult;
                        data.StringData.Add(strTable);
                        string speciessGroup = dtSampleInfo.Rows[0]["Species"].ToString();

                        AddPicDataInfo(ref data, SampleID, InspectTime, ReceiveTime, temp, speciessGroup);
                    }
                }
            }
            return BSuccess;
        }

        /// <summary>
        /// 根据患者信息(包过比较打印模版参数)初始化打印数据类
        /// </summary>
        /// <param name="data"></param>
        /// <param name="SampleID"></param>
        /// <param name="InspectTime"></param>
        /// <param name="dgv">界面结果信息</param>
        /// <returns></returns>
        public bool InitPrintData(ref PrintData data, string SampleID, DateTime InspectTime, DataGridView dgv, bool IsPrintExp, bool IsPrintEditFlag, bool IsPrintReagentInvalidFlag)
        {
            // Grid-based overload with the reagent-invalid flag. Its gates run in this order:
            // results exist, audit state (throws), receive time, instrument model. Basic info is
            // fetched only after all of them pass.
            DataTable dtSampleInfo = null;
            bool BSuccess = false;
            data.InspectDate = InspectTime.Date;
            data.SampleNo = SampleID;
            if (Iinput.QuerySelectedRowInSampleList(ref dtSampleInfo, SampleID, InspectTime) > 0)
            {
                BSuccess = true;
                data.StringData = new List<StrTableData>();

                int ResultNum = (int)dtSampleInfo.Rows[0]["ResultNum"];
                if (ResultNum < 1)
                {
                    return false;
                }
                //如果未审核，报告未审核需要先进行审核，提示已经审核的不需要有效
                bool isAudited = (bool)dtSampleInfo.Rows[0]["IsAudited"];
                if (!isAudited && App.config.sysSetCfg.ReportMustBeCheck)
                {
                    throw new InputReportException(InputReportError.ReportMustChekedBeforePrint);
                }

                // Returns false after StringData was already reset, so data keeps an empty table
                // list on this path.
                if (dtSampleInfo.Rows[0]["ReceiveTime"] == DBNull.Value)
                {
                    return false;
                }
                DateTime temReceiveTime = (DateTime)dtSampleInfo.Rows[0]["ReceiveTime"];
                // An empty model stops printing here as in the database overload. The model then
                // also decides between the Four and Five layouts for non-blood samples.
                string instrumentModel = QueryInstrumentInfo(SampleID, temReceiveTime);
                if (string.IsNullOrEmpty(instrumentModel))
                {
                    //为空，未找到仪器类型，不打印报告
                    return false;
                }


                DataTable dtInspectReportInfo = Iinput.GetBasicInfo(InspectTime, SampleID);
                //构建打印表格
                int ClassCode = (int)dtSampleInfo.Rows[0]["ClassCode"];
                if (ClassCode == (int)ClassUnion.Blood)
                {
                    data.PrintReportType = ReportType.Three_InspectReport;
                }
                else if (instrumentModel.Equals("BC-30Vet"))
                {
                    data.PrintReportType = ReportType.Four_InspectReport;
                }
                else
                {
                    data.PrintReportType = ReportType.Five_InspectReport;
                }

                DataTable dtBasic = null;
                InitializeBasicInfoTable(ref dtBasic);
                DataRow someRow = dtBasic.NewRow();
                if (dtInspectReportInfo != null && dtInspectReportInfo.Rows.Count == 1)
                {
                    CopyBasicInfo(someRow, dtInspectReportInfo.Rows[0]);
                }
                someRow["Auditor"] = dtSampleInfo.Rows[0]["Auditor"];
                someRow["InspectDate"] = InspectTime.Date;
                someRow["SpecimenID"] = SampleID;
                someRow["InstrumentName"] = dtSampleInfo.Rows[0]["Instrument"];
                dtBasic.Rows.Add(someRow);
                //数据表添加
                StrTableData strTable = new StrTableData();
                strTable.PrintTableType = TableType.Constant;
                strTable.StrTable = dtBasic;
                data.StringData.Add(strTable);

                //根据跟定的结果列表窗口初始化最终结果打印表
                StrTableData strTableResult = new StrTableData();
                strTableResult.PrintTableType = TableType.Constant;
                // Uses the four-argument builder, which also strips "O" from edit suffixes and
                // adds a separate reagent suffix.
                strTableResult.StrTable = BuildResultTableFromResultList(dgv, IsPrintExp, IsPrintEditFlag,IsPrintReagentInvalidFlag);
                data.StringData.Add(strTableResult);

                if (dtSampleInfo.Rows[0]["ReceiveTime"] != DBNull.Value)
                {
                    DateTime ReceiveTime = (DateTime)dtSampleInfo.Rows[0]["ReceiveTime"];
                    string speciessGroup = dtSampleInfo.Rows[0]["Species"].ToString();

                    AddPicDataInfo(ref data, SampleID, InspectTime, ReceiveTime, dtBasic, speciessGroup);
                }

            }
            return BSuccess;
        }
        /// <summary>
        /// 激发当多项准备完成事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnPrepareCompleted(ListPrintPrepareCompletedEventArgs e)
        {
            // The handler runs on whichever thread calls this method. When it is reached through
            // PrepareIsDone, that is the thread-pool thread that ran the BeginInvoke, so UI
            // subscribers must marshal to their own thread.
            if (ListPrintPrepareCompleted != null)
            {
                ListPrintPrepareCompleted(this, e);
            }
        }

        /// <summary>
        /// Completion callback for AsynInitListPrintSelectedReport. The event args carry no data;
        /// subscribers read the PrintData object they passed in to find the image list.
        /// </summary>
        private void PrepareIsDone(IAsyncResult ar)
        {
            ListPrintPrepareCompletedEventArgs e = new ListPrintPrepareCompletedEventArgs();
            OnPrepareCompleted(e);

        }
        /// <summary>
        /// Signature matches InitListPrintSelectedReport, so that method can be started through
        /// this delegate's BeginInvoke.
        /// </summary>
        private delegate void InitListPrintDelegate(ref PrintData printData, ref Stack<DataGridViewRow> stackSelectedRows);
        //初始化多项打印
        /// <summary>
        /// 初始化多项打印
        /// </summary>
        /// <param name="printData"></param>
        /// <param name="stackSelectedRows"></param>
        public void AsynInitListPrintSelectedReport(ref PrintData printData, ref Stack<DataGridViewRow> stackSelectedRows)
        {
            // Returns at once. The list images are built on a thread-pool thread, and
            // ListPrintPrepareCompleted is raised through PrepareIsDone once the work finishes.
            InitListPrintDelegate readDelegate
                = new InitListPrintDelegate(InitListPrintSelectedReport);
            // The delegate itself is passed as the async state object. The callback receives it
            // through IAsyncResult.AsyncState.
            readDelegate.BeginInvoke(ref printData, ref stackSelectedRows,
                 new AsyncCallback(this.PrepareIsDone), readDelegate);

        }
        /// <summary>
        /// 根据多项打印报告中选中的记录生成相应的图片，
        ///但是该实现没有考虑全部结算完成后，资源的回收问题
        ///仅仅是考虑了单个图片数据回收问题，没有整个图片回收问题
        /// </summary>
        /// <param name="printData"></param>
        /// <param name="stackSelectedRows"></param>
        public void InitListPrintSelectedReport(ref PrintData printData, ref Stack<DataGridViewRow> stackSelectedRows)
        {
            // Pops every selected grid row. For each row it loads patient info and the final
            // result table through InitListPrintData, lays out a patient block on the left and
            // result items in a grid seven to a row, and renders them through QueryListPrintHelper
            // into a 1060×60 bitmap. The bitmap is saved as a PNG under TemPic and listed in
            // printData.ImageData as ImageType.List. The caller's stack is empty afterwards.
            int colCount = 7;//每行显示项目数
            int leftWidth = 200;
            int interval = 10;
            int interval1 = 110;//打印时间
            int height = 15;
            int width = 1060;
            int height1 = 60; //背景图片的大小
            int listSeqNo = 0;
            string strSampleID = "";
            DateTime dtInspectTime;
            DataTable dtPatientInfo = null;
            DataTable dtFinalResult = null;

            // The config stores "do not print" switches, so each one is negated to get the "print
            // this flag" value passed down.
            bool IsPrintException = !App.config.sysSetCfg.PrintNotPrintException;
            bool IsPrintEditFlag = !App.config.sysSetCfg.PrintNotPrintEditFlag;
            bool IsPrintReagentInvalidFlag = !App.config.sysSetCfg.PrintNoPrintReagentInvalidFlag;

            // Any ImageData from earlier preparation is discarded. The report type is switched to
            // Query_List before any row is processed.
            printData.ImageData = new List<ImageData>();
            printData.PrintReportType = ReportType.Query_List;
            ImageData ImageTemp;

            // Created once and shared by every row's PatientInfo and SingleInspectParam objects.
            Font fontDefault = new Font("Times New Roman", 8);
            Font fontBold = new Font("Times New Roman", 9, FontStyle.Bold);
            Brush brushBlack = Brushes.Black;
            Brush brushRed = Brushes.Red;

            IQueryListPrintHelper list = new QueryListPrintHelper();

            PatientInfo patientInfo = null;
            List<SingleInspectParam> listInspectResultParam = null;
            SingleInspectParam inspectItemResult = null;
            // The trailing separator lets file names be appended directly with +. AddPicDataInfo
            // builds the same folder path the same way.
            string dir = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "TemPic") + System.IO.Path.DirectorySeparatorChar;

            //如果没有这个目录则创建
            if (!System.IO.Directory.Exists(dir))
            {

                System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(dir);
                //创建安全级别
                // Mono has no directory ACLs (GetAccessControl throws PlatformNotSupportedException): Windows only.
                if (System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version.Major >= 6)
                {

                    // On Windows NT version 6 or later, the newly created folder gets an Allow
                    // FullControl rule for the Everyone SID. An existing folder's permissions are
                    // left unchanged.
                    System.Security.Principal.SecurityIdentifier everyone = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
                    System.Security.AccessControl.DirectorySecurity security = di.GetAccessControl();
                    System.Security.AccessControl.FileSystemAccessRule everyoneFileSystemAccessRule = new System.Security.AccessControl.FileSystemAccessRule(everyone, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                    security.AddAccessRule(everyoneFileSystemAccessRule);
                    di.SetAccessControl(security);
                }
            }

            string strFilename = null;
            string sampleDate = null;

            // Rows are taken from the top of the stack, so images appear in the reverse of the
            // order the rows were pushed.
            while (stackSelectedRows.Count > 0)
            {
                DataGridViewRow dgvrow = stackSelectedRows.Pop();

                // A new white bitmap is created for each popped row, including rows that are
                // skipped by the check below.
                Image imgTest = new Bitmap(width, height1);
                Graphics g = Graphics.FromImage(imgTest);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.Clear(System.Drawing.Color.White);//释放掉背景
                // A row with an empty InspectTime cell produces no image and does not advance the
                // sequence number.
                if (!string.IsNullOrEmpty(dgvrow.Cells["InspectTime"].Value.ToString()))
                {
                    // The TryParse result is ignored. If parsing fails, dtInspectTime is
                    // DateTime.MinValue and the lookup for that date normally finds nothing.
                    DateTime.TryParse(dgvrow.Cells["InspectTime"].Value.ToString(), out dtInspectTime);
                    strSampleID = dgvrow.Cells["SpecimenID"].Value.ToString();

                    // The previous row's tables are cleared and set to null inside this call, so
                    // when a lookup fails both stay null and the checks below skip their drawing
                    // blocks.
                    InitListPrintData(ref dtPatientInfo, ref dtFinalResult, strSampleID, dtInspectTime, IsPrintException, IsPrintEditFlag, IsPrintReagentInvalidFlag);
                    patientInfo = new PatientInfo();
                    listInspectResultParam = new List<SingleInspectParam>();

                    //------判断存储是否符合打印条件
                    if (dtPatientInfo != null && dtPatientInfo.Rows.Count >= 1)
                    {
                        // The sequence number advances only for rows with patient info. A row
                        // without it reuses the previous number in its file name; the counter in
                        // BuildDateTimeString keeps that name unique.
                        patientInfo.iSeqNo = ++listSeqNo;
                        patientInfo.rectSeqNo = new RectangleF(interval, 10, 30, patientInfo.fontSeqNo.GetHeight(g));
                        patientInfo.fontSeqNo = fontDefault;
                        patientInfo.brushSeqNo = brushBlack;
                        patientInfo.formatSeqNo.Trimming = StringTrimming.EllipsisCharacter;
                        //患者姓名
                        patientInfo.strName = dtPatientInfo.Rows[0]["PatientName"].ToString();
                        patientInfo.rectName = new RectangleF(40, 10, 90, patientInfo.fontName.GetHeight(g));
                        patientInfo.fontName = fontBold;
                        patientInfo.brushName = brushBlack;
                        patientInfo.formatName.Trimming = StringTrimming.EllipsisCharacter;

                        //患者性别
                        patientInfo.strGender = dtPatientInfo.Rows[0]["PatientGender"].ToString();
                        patientInfo.rectGender = new RectangleF(130, 10, 30, patientInfo.fontGender.GetHeight(g));
                        patientInfo.fontGender = fontDefault;
                        patientInfo.brushGender = brushBlack;
                        patientInfo.formatGender.Trimming = StringTrimming.EllipsisCharacter;

                        // Age is printed as the PatientAge text, a space, then the AgeUnit text.
                        // If both are empty, only the space remains.
                        patientInfo.strAge = dtPatientInfo.Rows[0]["PatientAge"].ToString() + " " + dtPatientInfo.Rows[0]["AgeUnit"].ToString();
                        patientInfo.rectAge = new RectangleF(160, 10, 50, patientInfo.fontAge.GetHeight(g));
                        patientInfo.fontAge = fontDefault;
                        patientInfo.brushAge = brushBlack;
                        patientInfo.formatAge.Trimming = StringTrimming.EllipsisCharacter;

                        patientInfo.strType = dtPatientInfo.Rows[0]["PatientType"].ToString();
                        // The patient-type box sits below the name line at y 38, 170 pixels wide
                        // and 1.1 font heights tall, with the text centred both ways.
                        patientInfo.rectType = new RectangleF(40, 38, 170, 1.1f * patientInfo.fontType.GetHeight(g));
                        patientInfo.fontType = fontDefault;
                        patientInfo.brushType = brushBlack;
                        patientInfo.formatType.Trimming = StringTrimming.EllipsisCharacter;
                        patientInfo.formatType.Alignment = StringAlignment.Center; //设置水平居中
                        patientInfo.formatType.LineAlignment = StringAlignment.Center;

                    }

                    //------判断体检项结果是否存储符合打印条件
                    if (dtFinalResult != null && dtFinalResult.Rows.Count >= 1)
                    {
                        // Items run left to right, seven per line. For index 8: row 1, column 1,
                        // name at x = 10*2 + 200 + (10+110)*1 = 340 and y = 15*1 + 1 = 16, value
                        // at x 385, flag at x 420. The 60-pixel bitmap holds four such lines (y 1,
                        // 16, 31, 46), covering item indexes 0 to 27.
                        int iRow = dtFinalResult.Rows.Count, irowNum = 0, iColNum = 0;
                        for (int i = 0; i < iRow; i++)
                        {
                            inspectItemResult = new SingleInspectParam();
                            irowNum = i / colCount;
                            iColNum = i % colCount;

                            //构建体检项的显示格式，然后往里面进行填充数据 ,建立体检结果参数实例
                            inspectItemResult.strName = dtFinalResult.Rows[i]["ItemShortName"].ToString(); //ItemShortName
                            inspectItemResult.pointName = new PointF(interval * 2 + leftWidth + (interval + interval1) * iColNum, height * irowNum + 1);
                            inspectItemResult.fontName = fontDefault;
                            inspectItemResult.brushName = brushBlack;

                            inspectItemResult.strValue = dtFinalResult.Rows[i]["Result"].ToString(); // Result
                            inspectItemResult.pointValue = new PointF(interval * 2 + leftWidth + (interval + interval1) * iColNum + 45, height * irowNum + 1);
                            inspectItemResult.fontValue = fontDefault;
                            //根据客户要求 如果带有检验提示，那么就设置为true
                            if (!string.IsNullOrEmpty(dtFinalResult.Rows[i]["Hint"].ToString()))
                            {
                                // Any non-empty Hint turns the result value red. The hint text
                                // itself is still drawn separately, in black, as the flag.
                                inspectItemResult.brushValue = brushRed;
                            }
                            else
                            {
                                inspectItemResult.brushValue = brushBlack;
                            }

                            // The flag shows the fully built Hint: the range text plus any
                            // ExpHint, edit and reagent suffixes appended by the ReInit methods.
                            inspectItemResult.strFlag = dtFinalResult.Rows[i]["Hint"].ToString();
                            inspectItemResult.pointFlag = new PointF(interval * 2 + leftWidth + (interval + interval1) * iColNum + 80, height * irowNum + 1);
                            inspectItemResult.fontFlag = fontDefault;
                            inspectItemResult.brushFlag = brushBlack;
                            listInspectResultParam.Add(inspectItemResult);
                        }
                    }


                    //开始构建一个图片
                    //创建图片代码
                    list.PrintInspectResult(ref imgTest, listInspectResultParam, patientInfo);
                    // The name is the zero-padded timestamp plus counter from BuildDateTimeString,
                    // then "_" and the list sequence number, then ".png".
                    sampleDate = BuildDateTimeString(DateTime.Now);
                    strFilename = dir + sampleDate + "_" + Convert.ToString(listSeqNo) + ".png";
                    imgTest.Save(strFilename, System.Drawing.Imaging.ImageFormat.Png);

                    // Only the file path is kept in ImageData. The printing side must read the PNG
                    // back from TemPic.
                    imgTest.Dispose();
                    ImageTemp = new ImageData();
                    ImageTemp.PrintImageType = ImageType.List;
                    ImageTemp.ImageFileName = strFilename;
                    printData.ImageData.Add(ImageTemp);

                }
            }
        }


        /// <summary>
        /// 初始化多项目打印获取信息
        /// </summary>
        /// <returns></returns>
        private bool InitListPrintData(ref DataTable dtPatientInfo, ref DataTable dtFinalResult, string SampleID, DateTime InspectTime, bool IsPrintExp, bool IsPrintEditFlag, bool IsPrintReagentInvalidFlag)
        {
            // Releases the previous row's tables and sets the ref variables to null, so a failed
            // lookup for this sample returns null tables instead of stale data. Unlike the
            // single-sample overloads, this path has no audit gate, so unaudited samples appear in
            // list printing.
            if (dtPatientInfo != null)
            {
                dtPatientInfo.Clear();
                dtPatientInfo = null;
            }
            if (dtFinalResult != null)
            {
                dtFinalResult.Clear();
                dtFinalResult = null;
            }
            // Returns false only when the sample row is missing or has no results. Missing receive
            // time or result data still returns true, with dtFinalResult left null.
            DataTable dtSampleInfo = null;
            bool BSuccess = false;
            if (Iinput.QuerySelectedRowInSampleList(ref dtSampleInfo, SampleID, InspectTime) > 0)
            {
                BSuccess = true;
                int ResultNum = (int)dtSampleInfo.Rows[0]["ResultNum"];
                if (ResultNum < 1)
                {
                    return false;
                }

                // The basic-info row is built the same way as in the single-sample overloads, but
                // here it feeds the drawn patient block rather than a printed table.
                DataTable dtInspectReportInfo = Iinput.GetBasicInfo(InspectTime, SampleID);
                //构建打印表格
                DataTable temp = null;
                InitializeBasicInfoTable(ref temp);
                DataRow someRow = temp.NewRow();
                if (dtInspectReportInfo != null && dtInspectReportInfo.Rows.Count == 1)
                {
                    CopyBasicInfo(someRow, dtInspectReportInfo.Rows[0]);
                }
                someRow["Auditor"] = dtSampleInfo.Rows[0]["Auditor"];
                someRow["InspectDate"] = InspectTime.Date;
                someRow["SpecimenID"] = SampleID;
                someRow["InstrumentName"] = dtSampleInfo.Rows[0]["Instrument"];
                temp.Rows.Add(someRow);

                // dtPatientInfo is set before the result lookups, so the patient block is drawn
                // even when no results are found.
                dtPatientInfo = temp;
                DataTable dtResult = null;//查询结果

                int templeteID = (int)dtSampleInfo.Rows[0]["DisplayTemplate"];
                int ClassCode = (int)dtSampleInfo.Rows[0]["ClassCode"];

                // No report layout is chosen here. The caller fixes it to Query_List.
                if (dtSampleInfo.Rows[0]["ReceiveTime"] != DBNull.Value)
                {
                    DateTime ReceiveTime = (DateTime)dtSampleInfo.Rows[0]["ReceiveTime"];
                    if (Iinput.QuerySampleInfo(ref dtResult, SampleID, InspectTime, ReceiveTime))
                    {
                        speciesGroupID = GetRefGroupID(dtSampleInfo);
                        InitResultData(SampleID, InspectTime, ReceiveTime, ref templeteID, ClassCode, (AgeUnitState)speciesGroupID, ref dtFinalResult, ref dtResult);

                        if (IsPrintExp)
                        {
                            ReInitHitStr(dtFinalResult);
                        }

                        if (IsPrintEditFlag)
                        {
                            ReInitEditFlag(dtFinalResult);
                        }

                        if (IsPrintReagentInvalidFlag)
                        {
                            ReInitReagentInvalidFlag(dtFinalResult);
                        }

                        if (dtResult != null && dtResult.Rows.Count > 0 && dtInspectReportInfo != null && dtInspectReportInfo.Rows.Count > 0)
                        {
                            dtInspectReportInfo.Rows[0]["InspectDate"] = dtResult.Rows[0]["InspectTime"];
                        }
                    }
                }
            }
            return BSuccess;
        }
        /// <summary>
        /// 打印时重新初始化异常比较提示符
        /// </summary>
        /// <param name="dt"></param>
        private void ReInitHitStr(DataTable dt)
        {
            // DataTable.Select with LIKE '%R%' (ExpHint is "R" in the shown code) finds rows whose
            // AlarmFlag contains the marker anywhere. Each match gets the marker appended to its
            // existing Hint, e.g. a high-range hint text becomes that text followed by "R".
            string Filter = "AlarmFlag Like '%" + ExpHint + "%'";
            // Select returns the live rows, so the assignments below change dtFinalResult itself.
            DataRow[] dr = dt.Select(Filter);
            for (int i = 0; i < dr.Length; i++)
            {
                dr[i]["Hint"] = dr[i]["Hint"].ToString() + ExpHint;
            }
        }

        /// <summary>
        /// 打印时重新初始化编辑提示符
        /// </summary>
        /// <param name="dt"></param>
        private void ReInitEditFlag(DataTable dt)
        {
            // Matches rows whose AlarmFlag contains either case of the edit flag character.
            string Filter = "AlarmFlag Like '%" + EditFlage.UpperCase + "%'" + "or AlarmFlag Like '%" + EditFlage.LowerCase + "%'";
            DataRow[] dr = dt.Select(Filter);
            for (int i = 0; i < dr.Length; i++)
            {
                // Removes the exception marker and "O" from AlarmFlag and appends everything left
                // to Hint. This avoids repeating the marker already added by ReInitHitStr and
                // keeps reagent characters for ReInitReagentInvalidFlag.
                string strFlag = dr[i]["AlarmFlag"].ToString();
                strFlag = strFlag.Replace(ExpHint, "");
                strFlag = strFlag.Replace("O", "");
                dr[i]["Hint"] = dr[i]["Hint"].ToString() + strFlag;
            }
        }

        /// <summary>
        /// 打印时重新初始化报告试剂失效提示符
        /// </summary>
        /// <param name="dt"></param>
        private void ReInitReagentInvalidFlag(DataTable dt)
        {
            // Selects rows with an "O" anywhere in AlarmFlag.
            string Filter = "AlarmFlag Like '%O%'";
            DataRow[] dr = dt.Select(Filter);
            for (int i = 0; i < dr.Length; i++)
            {
                // Removes both edit-flag cases and the exception marker and appends the remainder
                // to Hint, so only the characters the other two passes did not add are appended
                // here.
                string strFlag = dr[i]["AlarmFlag"].ToString();
                strFlag = strFlag.Replace(EditFlage.UpperCase, "");
                strFlag = strFlag.Replace(EditFlage.LowerCase, "");
                strFlag = strFlag.Replace(ExpHint, "");
                dr[i]["Hint"] = dr[i]["Hint"].ToString() + strFlag;
            }
        }

        /// <summary>
        /// 打印数据中增加图片信息
        /// </summary>
        /// <param name="data"></param>
        /// <param name="SampleID"></param>
        /// <param name="InspectTime"></param>
        /// <param name="ReceiveTime"></param>
        /// <param name="dtBasicInfo"></param>
        private void AddPicDataInfo(ref PrintData data, string SampleID, DateTime InspectTime, DateTime ReceiveTime, DataTable dtBasicInfo,string animalName) 
        {
            // ImageData is replaced even when no picture data exists, so images from an earlier
            // preparation never carry over.
            data.ImageData = new List<ImageData>();
            // One record set feeds both the bitmaps and the Mode and InspectDate overrides below.
            // If it comes back empty, only the flag table is added.
            DataTable dtAllData = PicManagerHelper.GetPicData(SampleID, InspectTime, ReceiveTime);
            if (dtAllData != null && dtAllData.Rows.Count > 0)
            {
                // Slot i of picData pairs with picIDString[i]. Each ID must match an ImageType
                // member name, because Enum.Parse at the save step converts it and throws on a
                // name it does not know.
                Image[] picData = new Image[6];
                string[] picIDString = new string[6] { "Wbc", "Rbc", "Plt", "Eos", "Baso", "Diff" };
                // Every caller passes a basic table with exactly one row, so this normally holds.
                // It also guards Rows[0] at the override step.
                if (0 < dtBasicInfo.Rows.Count)
                {
                    // DrawPic fills each out slot. A slot left null means that picture kind is not
                    // produced, and it is skipped when saving.
                    Quavito.DAL.PicManager.DrawPic(dtAllData, out picData[0], out picData[1], out picData[2], out picData[3], out picData[4], out picData[5], animalName, true);
                    string directory = System.IO.Path.Combine(Application.StartupPath, "TemPic") + System.IO.Path.DirectorySeparatorChar;

                    //新建循环血图文件文件夹,在该文件夹下面存放打印过程中循环血示意图图片文件
                    if (!System.IO.Directory.Exists(directory))
                    {
                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(directory);
                        //创建安全级别
                        // Mono has no directory ACLs (GetAccessControl throws PlatformNotSupportedException): Windows only.
                        if (System.Environment.OSVersion.Platform == PlatformID.Win32NT && System.Environment.OSVersion.Version.Major >= 6)
                        {
                            System.Security.Principal.SecurityIdentifier everyone = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);
                            System.Security.AccessControl.DirectorySecurity security = di.GetAccessControl();
                            System.Security.AccessControl.FileSystemAccessRule everyoneFileSystemAccessRule = new System.Security.AccessControl.FileSystemAccessRule(everyone, System.Security.AccessControl.FileSystemRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                            security.AddAccessRule(everyoneFileSystemAccessRule);
                            di.SetAccessControl(security);
                        }
                    }

                    // All six files of one sample share one timestamp string and differ only by
                    // the ID suffix, e.g. "…-5Wbc.bmp" for counter 5.
                    string strFilename = null;
                    //将图片文件保存到指定的目录中
                    string sampleDate = BuildDateTimeString(DateTime.Now);
                    for (int i = 0; i < picData.Length; ++i)
                    {
                        if (null != picData[i])
                        {
                            // Files are written as BMP, whereas list images are PNG.
                            strFilename = directory + sampleDate + picIDString[i] + ".bmp";
                            picData[i].Save(strFilename, System.Drawing.Imaging.ImageFormat.Bmp);
                            // The bitmap is disposed right after saving; ImageData keeps only the
                            // path.
                            picData[i].Dispose();
                            ImageData ImageTemp = new ImageData();
                            // The image type comes from the same ID string used in the file name,
                            // so file and type always agree.
                            ImageTemp.PrintImageType = (ImageType)Enum.Parse(typeof(ImageType), picIDString[i]);
                            ImageTemp.ImageFileName = strFilename;
                            data.ImageData.Add(ImageTemp);
                        }
                    }

                    // This mutates the basic table that is already in StringData. Mode becomes
                    // BloodMode, "-", AnalysisMode, e.g. "A" and "B" give "A-B".
                    if (dtBasicInfo != null)
                    {
                        dtBasicInfo.Rows[0]["Mode"] = dtAllData.Rows[0]["BloodMode"].ToString() + "-" + dtAllData.Rows[0]["AnalysisMode"].ToString();
                        if (dtAllData.Rows[0]["InspectTime"] != DBNull.Value)
                        {
                            DateTime time = (DateTime)dtAllData.Rows[0]["InspectTime"];
                            // The date-only InspectDate set by the caller is replaced by the
                            // instrument time in the culture's general short date-and-time format.
                            dtBasicInfo.Rows[0]["InspectDate"] = time.ToString("g");
                        }
                    }
                }
            }

            //增加图片判断信息字段
            FlagData flagData = new FlagData(SampleID, InspectTime, ReceiveTime);
            // The flag table is added whether or not picture data exists, so StringData gains one
            // more table on every call.
            DataTable dtFlag = new DataTable();
            DataColumn dcFlag = new DataColumn("WbcFlag");
            dcFlag.DataType = typeof(string);
            dcFlag.DefaultValue = "";
            dtFlag.Columns.Add(dcFlag);
            dcFlag = new DataColumn("RbcFlag");
            dcFlag.DataType = typeof(string);
            dcFlag.DefaultValue = "";
            dtFlag.Columns.Add(dcFlag);
            dcFlag = new DataColumn("PltFlag");
            dcFlag.DataType = typeof(string);
            dcFlag.DefaultValue = "";
            dtFlag.Columns.Add(dcFlag);
            // A single row holds the WBC, RBC and PLT flag texts from FlagData, built from the
            // same sample keys.
            DataRow drow = dtFlag.NewRow();
            drow["WbcFlag"] = flagData.WbcFlag;
            drow["RbcFlag"] = flagData.RbcFlag;
            drow["PltFlag"] = flagData.PltFlag;
            dtFlag.Rows.Add(drow);
            StrTableData strTableFlag = new StrTableData();
            strTableFlag.PrintTableType = TableType.Constant;
            strTableFlag.StrTable = dtFlag;
            data.StringData.Add(strTableFlag);

        }

        private string BuildDateTimeString(DateTime time)
        {
            // Produces Year-Month-Day-Hour-Minute-Second-Millisecond with fixed widths, then "-"
            // and the static counter. A month of 3 becomes "03", a millisecond of 7 becomes "007",
            // and counter 12 adds "-12".
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0:D4}-{1:D2}-{2:D2}-{3:D2}-{4:D2}-{5:D2}-{6:D3}",
                time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
            sb.Append("-");
            sb.Append(count.ToString());
            // The counter is read first and incremented afterwards, so the first name built in a
            // process ends in "-0".
            count++;
            return sb.ToString();
        }


        /// <summary>
        /// 初始化最终结果
        /// </summary>
        /// <param name="SampleID"></param>
        /// <param name="InsptectTime"></param>
        /// <param name="templeteID"></param>
        /// <param name="ClassCode"></param>
        /// <param name="dtFinalResult">最终结果表</param>
        /// <param name="dtResult">查询到的基本结果表</param>
        public void InitResultData(string SampleID, DateTime InsptectTime, DateTime receiveTime, ref int templeteID, int ClassCode, AgeUnitState ageState, ref DataTable dtFinalResult, ref DataTable dtResult)
        {

            // Produces dtFinalResult for one sample. It first tries the sample's display template
            // for the instrument; if that lookup fails, it tries the default template for the
            // class code and writes that template's ID back through templeteID. With a template
            // found, it re-queries results and calls BuildResultTable. If neither template is
            // found, dtFinalResult stays the empty table created here.
            DataTable dtTemplete = null;
            List<int> itemOrder = null;
            // Resetting to a fresh empty table means callers never get null back from this method,
            // even on a swallowed SQL error.
            dtFinalResult = null;
            InitializeDataTable(ref dtFinalResult);

            // The model string from the picture-data record serves as the instrument identifier.
            // It is "" when that record is missing.
            string InstrumentID = QueryInstrumentInfo(SampleID, receiveTime);
            try
            {
                // itemOrder lists template item IDs in print order, and BuildResultTable emits
                // rows in exactly that order.
                if (Iinput.QueryTemplateInfo(ref dtTemplete, templeteID, InstrumentID, out itemOrder))
                {
                    if (Iinput.QuerySampleInfo(ref dtResult, SampleID, InsptectTime, receiveTime))
                    {
                        dtFinalResult = BuildResultTable(dtTemplete, dtResult, itemOrder, ageState);
                    }
                }
                else if (Iinput.QueryTemplateInfo(ref dtTemplete, ClassCode, InstrumentID, out templeteID, out itemOrder))
                {
                    // The fallback lookup overwrites templeteID through its out parameter, which
                    // flows back to the caller's ref argument.
                    if (Iinput.QuerySampleInfo(ref dtResult, SampleID, InsptectTime, receiveTime))
                    {
                        dtFinalResult = BuildResultTable(dtTemplete, dtResult, itemOrder, ageState);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                // Only SqlException is logged and swallowed, leaving the empty table. Any other
                // exception propagates to the InitPrintData caller.
                ExceptionLog.WriteToLogFileSql(sqlError);
            }
        }
        /// <summary>
        /// 根据结果表窗口中结果表构建最终结果表
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="IsPrintExp"></param>
        /// <param name="IsPrintEditFlag"></param>
        /// <returns></returns>
        public DataTable BuildResultTableFromResultList(DataGridView dgv, bool IsPrintExp, bool IsPrintEditFlag)
        {
            // Copies every grid row marked IsPrint into the shared result schema, building Hint
            // from the grid's own Hint cell plus optional suffixes taken from the AlarmFlag cell.
            DataTable dt = null;
            InitializeDataTable(ref dt);
            DataRow finalResult;

            foreach (DataGridViewRow row in dgv.Rows)
            {
                // The IsPrint cell must hold a boolean; unchecked rows are left out of the printed
                // table.
                if ((bool)row.Cells["IsPrint"].Value)
                {
                    finalResult = dt.NewRow();
                    //constant data
                    finalResult["ItemName"] = row.Cells["ItemName"].Value;
                    finalResult["ItemShortName"] = row.Cells["ItemShortName"].Value;
                    finalResult["Result"] = row.Cells["Result"].Value;
                    finalResult["Unit"] = row.Cells["Unit"].Value;


                    string tempRefValue = row.Cells["ReferenceValue"].Value.ToString();
                    // The full reference text is kept even when it cannot be split into bounds.
                    finalResult["RefValue"] = tempRefValue;

                    // A range splits into bounds only when there are exactly two parts. "3.5-5.5"
                    // gives L "3.5" and H "5.5". "<10" gives one part, and "-1-5" gives three ("",
                    // "1", "5"), so both bounds keep their "" defaults.
                    string[] str = tempRefValue.Split('-');
                    if (str.GetLength(0) == 2)
                    {
                        finalResult["RefValueL"] = str[0];
                        finalResult["RefValueH"] = str[1];
                    }

                    string hitTemp = row.Cells["Hint"].Value.ToString();
                    // The colour comes from the Result cell's foreground as an ARGB int, so the
                    // printout matches the colour shown on screen.
                    finalResult["HintColor"] = row.Cells["Result"].Style.ForeColor.ToArgb();

                    // The marker is appended only when this row's AlarmFlag contains it; otherwise
                    // Hint is copied unchanged.
                    if (IsPrintExp)//如果是打印时的异常比较提示
                    {
                        string editFlags = row.Cells["AlarmFlag"].Value.ToString();
                        if (editFlags.Contains(ExpHint))//如果是异常
                        {
                            finalResult["Hint"] = hitTemp + ExpHint;
                        }
                        else
                        {
                            finalResult["Hint"] = hitTemp;
                        }
                    }
                    else
                    {
                        finalResult["Hint"] = hitTemp;
                    }

                    if (IsPrintEditFlag)
                    {
                        // Whatever remains of AlarmFlag after removing the marker is appended.
                        // With hint "H", AlarmFlag "R" plus an edit character, and both flags on,
                        // Hint becomes "H" + "R" + that character.
                        string editFlags = row.Cells["AlarmFlag"].Value.ToString();
                        if (editFlags != "")//如果是异常
                        {
                            editFlags = editFlags.Replace(ExpHint, "");
                        }
                        // The DataRow indexer returns object, so += here concatenates the cell's
                        // string value with editFlags.
                        finalResult["Hint"] += editFlags;
                    }

                    dt.Rows.Add(finalResult);
                }

            }

            return dt;
        }

        /// <summary>
        /// 根据结果表窗口中结果表构建最终结果表，注意是构建所有结果
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="IsPrintExp"></param>
        /// <param name="IsPrintEditFlag"></param>
        /// <returns></returns>
        public DataTable BuildResultTableFromResultList(DataGridView dgv, bool IsPrintExp, bool IsPrintEditFlag, bool IsPrintReagentInvalidFlag)
        {
            // Same copy as the three-argument version, plus a separate reagent suffix. Worked
            // trace with ExpHint "R" and AlarmFlag "REO": the exception step adds "R", the edit
            // step strips "R" and "O" and adds "E", and the reagent step strips "R", "E" and "e"
            // and adds "O", giving grid hint + "REO".
            DataTable dt = null;
            InitializeDataTable(ref dt);
            DataRow finalResult;

            foreach (DataGridViewRow row in dgv.Rows)
            {
                if ((bool)row.Cells["IsPrint"].Value)
                {
                    finalResult = dt.NewRow();
                    //constant data
                    finalResult["ItemName"] = row.Cells["ItemName"].Value;
                    finalResult["ItemShortName"] = row.Cells["ItemShortName"].Value;
                    finalResult["Result"] = row.Cells["Result"].Value;
                    finalResult["Unit"] = row.Cells["Unit"].Value;


                    string tempRefValue = row.Cells["ReferenceValue"].Value.ToString();
                    finalResult["RefValue"] = tempRefValue;

                    string[] str = tempRefValue.Split('-');
                    if (str.GetLength(0) == 2)
                    {
                        finalResult["RefValueL"] = str[0];
                        finalResult["RefValueH"] = str[1];
                    }

                    string hitTemp = row.Cells["Hint"].Value.ToString();
                    finalResult["HintColor"] = row.Cells["Result"].Style.ForeColor.ToArgb();

                    if (IsPrintExp)//如果是打印时的异常比较提示
                    {
                        string editFlags = row.Cells["AlarmFlag"].Value.ToString();
                        if (editFlags.Contains(ExpHint))//如果是异常
                        {
                            finalResult["Hint"] = hitTemp + ExpHint;
                        }
                        else
                        {
                            finalResult["Hint"] = hitTemp;
                        }
                    }
                    else
                    {
                        finalResult["Hint"] = hitTemp;
                    }

                    if (IsPrintEditFlag)
                    {
                        string editFlags = row.Cells["AlarmFlag"].Value.ToString();
                        // The edit suffix also drops "O", so reagent characters appear only
                        // through the reagent step below.
                        if (editFlags != "")//如果是异常
                        {
                            editFlags = editFlags.Replace(ExpHint, "");
                            editFlags = editFlags.Replace("O", "");
                        }
                        finalResult["Hint"] += editFlags;
                    }

                    if (IsPrintReagentInvalidFlag)
                    {
                        // The reagent step strips the literal "E" and "e" characters rather than
                        // EditFlage values.
                        string editFlags = row.Cells["AlarmFlag"].Value.ToString();
                        if (editFlags != "")//如果是异常
                        {
                            editFlags = editFlags.Replace(ExpHint, "");
                            editFlags = editFlags.Replace("E", "");
                            editFlags = editFlags.Replace("e", "");
                        }
                        // When AlarmFlag is empty, this step appends "".
                        finalResult["Hint"] += editFlags;

                    }

                    dt.Rows.Add(finalResult);
                }

            }

            return dt;
        }
        /// <summary>
        /// 初始化最终结果表
        /// </summary>
        /// <param name="dtTemplete"></param>
        /// <param name="dtResult"></param>
        /// <param name="itemOrder"></param>
        /// <returns>返回最终结果</returns>
        public DataTable BuildResultTable(DataTable dtTemplete, DataTable dtResult, List<int> itemOrder, AgeUnitState ageState)
        {
            // Builds the final result table in template order. For each item ID it finds the
            // template row, matches the result row by ItemCode, and fills Result, units, history
            // values, reference range, Hint, HintColor and AlarmFlag. Qualitative items take their
            // text result as-is; OtherData-class items keep their text and use machine reference
            // values; other numeric items go through unit conversion. An item with no matching
            // result is built but never added, so it is missing from the output.
            DataTable dt = null;
            InitializeDataTable(ref dt);
            // itemOrder decides row order. An ID listed twice produces two rows.
            for (int i = 0; i < itemOrder.Count; ++i)
            {
                string Filter = "ID = " + itemOrder[i].ToString();
                // The ID must exist in the template table; dr[0] on an empty match throws
                // IndexOutOfRangeException.
                DataRow[] dr = dtTemplete.Select(Filter);
                DataRow finalResult = dt.NewRow();
                finalResult["ItemName"] = dr[0]["ItemName"];
                finalResult["ItemShortName"] = dr[0]["ItemShortName"];
                finalResult["ItemCode"] = dr[0]["ItemCode"];
                finalResult["QualitativeRefValue"] = dr[0]["QualitativeRefValue"];
                //变成字符串类型
                finalResult["Unit"] = dr[0]["Unit"].ToString();

                // The ItemCode is placed inside single quotes in a Select filter expression.
                string Filter1 = "ItemCode = '" + dr[0]["ItemCode"].ToString() + "'";
                DataRow[] dr2 = null;
                
                //对丹麦客户。解决显示结果相同中文乱码问题
                try
                {
                    // If Select throws for any reason, the catch falls back to a plain string
                    // comparison over all result rows and keeps only the first match.
                    dr2 = dtResult.Select(Filter1); 
                }
                catch (Exception )
                {
                    dr2=null;
                    foreach (DataRow rowTemp in dtResult.Rows)
                    {
                        if (rowTemp["ItemCode"].ToString()==dr[0]["ItemCode"].ToString())
                        {
                            dr2 = new DataRow[1];
                            dr2[0] = rowTemp;
                            break;
                        }
                    }
                }

              

                // With no result row, the reference lookup still runs for OtherData items and
                // RefValue is cleared. The row is still not added to dt.
                if (dr2 == null || dr2.Length == 0)//如果不存在这个ItemCode，则返回为""
                {
                    // The -1 result passed below is below CompareResultAndRefValue's -0.001 limit,
                    // so only the range columns are filled and no hint is set.
                    if ((int)dr[0]["ClassCode"] == (int)InputClassFlag.OtherData)
                    {
                        finalResult["IsCommon"] = true;
                        string format = "";
                        GetReferenceValueStd(dr[0], finalResult, -1, ageState, format);
                    }
                    finalResult["RefValue"] = "";
                }
                else
                {
                    // History dates are copied as they are, before the unit and value cleanup.
                    finalResult["LatestDate1"] = dr2[0]["InspectDate_1"];
                    finalResult["LatestDate2"] = dr2[0]["InspectDate_2"];
                    finalResult["LatestDate3"] = dr2[0]["InspectDate_3"];

                    #region debug 20140402 fixed the bug Unit_1's value may be null 
                   
                    // DBNull units are replaced with "" in the result row itself, which changes
                    // dtResult as well. Later ToString and Unit.Convert calls then see an empty
                    // unit instead of DBNull.
                    if (dr2[0]["Unit"] == System.DBNull.Value)
                    {
                        dr2[0]["Unit"] = "" ;
                    }
                    if (dr2[0]["Unit_1"] == System.DBNull.Value)
                    {
                        dr2[0]["Unit_1"] = "";
                    }
                    if (dr2[0]["Unit_2"] == System.DBNull.Value)
                    {
                        dr2[0]["Unit_2"] = "";
                    }
                    if (dr2[0]["Unit_3"] == System.DBNull.Value)
                    {
                        dr2[0]["Unit_3"] = "";
                    }
                    #endregion
                    finalResult["Unit1"] = dr2[0]["Unit_1"];
                    finalResult["Unit2"] = dr2[0]["Unit_2"];
                    finalResult["Unit3"] = dr2[0]["Unit_3"];

                    // Qualitative items print strValue with no range, hint or AlarmFlag. Units and
                    // history dates are already set, but the history values are not.
                    if ((bool)dr[0]["QualitativeRefValue"])//定性项目
                    {
                        finalResult["Result"] = dr2[0]["strValue"];
                        if ((int)dr[0]["ClassCode"] == (int)InputClassFlag.OtherData)
                        {
                            finalResult["IsCommon"] = true;
                        }

                        dt.Rows.Add(finalResult);
                    }
                    else
                    {
                        // A missing history value becomes -2. After conversion, any value still
                        // below -1.5 prints as "", so -2 marks "no value" for the history columns.
                        if (dr2[0]["Value_1"] == DBNull.Value)
                        {
                            dr2[0]["Value_1"] = -2;
                        }
                        if (dr2[0]["Value_2"] == DBNull.Value)
                        {
                            dr2[0]["Value_2"] = -2;
                        }
                        if (dr2[0]["Value_3"] == DBNull.Value)
                        {
                            dr2[0]["Value_3"] = -2;
                        }
                        // -2 also marks "no current result". If Value is DBNull, its ToString is
                        // "", and tempResult stays -2.
                        double tempResult = -2;//临时值存储结果
                        if (dr2[0]["Value"].ToString() != null && !string.IsNullOrEmpty(dr2[0]["Value"].ToString()))
                        {
                            // Unboxing requires the Value column to hold a double.
                            tempResult = (double)dr2[0]["Value"];
                        }

                        //Added @ V1.1.2 20120331
                        if ((int)dr[0]["ClassCode"] == (int)InputClassFlag.OtherData)
                        {
                            // OtherData numeric items keep the stored text exactly. Its decimal
                            // count only picks a format for the reference bounds.
                            finalResult["IsCommon"] = true;
                            finalResult["Result"] = dr2[0]["strValue"];
                            // The text is searched for '.' specifically, regardless of the current
                            // culture's decimal separator.
                            int index = finalResult["Result"].ToString().IndexOf('.');
                            string strPattern = null;
                            int iDecimalNum = 0;
                            if (index != -1)
                            {
                                // Decimal places are the characters after the point. "12.345" has
                                // point index 2 and length 6, giving 6 - 2 - 1 = 3, hence "F3".
                                // Text without a point gives 0, hence "F0".
                                iDecimalNum = finalResult["Result"].ToString().Length - index - 1;
                            }
                            try
                            {
                                strPattern = floatFormat[iDecimalNum];
                            }
                            catch (Exception)
                            {
                                // More than seven decimal places index past floatFormat; the
                                // exception is caught and "N3" is used.
                                strPattern = "N3";
                            }

                            GetReferenceValueStd(dr[0], finalResult, tempResult, ageState, strPattern);

                            dt.Rows.Add(finalResult);
                        }
                        else
                        {

                            // This flag decides where the range comes from when conversion
                            // succeeds: the result row's own High and Low (converted), or the
                            // machine reference table.
                            bool InstrRefValue = (bool)dr[0]["InstrumentRefValue"];
                            string unitPattern = "";
                            // Unit.Convert changes tempResult in place from the result's unit to
                            // the template's unit and returns display text. The out format is used
                            // by the machine-reference branch below.
                            string strUnit = Unit.Convert(ref tempResult, dr2[0]["Unit"].ToString(), dr[0]["Unit"].ToString(), dr[0]["ItemCode"].ToString(), (int)dr[0]["ClassCode"], out unitPattern);
                            // An empty return means no converted text. The raw strValue is printed
                            // with '.' swapped for the current culture's separator, e.g. "5.2"
                            // becomes "5,2" under a comma-separator culture, and the result row's
                            // unit is kept.
                            if (strUnit == "")
                            {
                                //added @20120607
                                if (tempResult < -1.5)
                                {
                                    // A value still below -1.5 means no result, so the cell stays
                                    // blank instead of showing the -2 marker.
                                    finalResult["Result"] = "";
                                }
                                else
                                {
                                    finalResult["Result"] = dr2[0]["strValue"].ToString().Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                }

                                finalResult["Unit"] = dr2[0]["Unit"].ToString();

                                // Without conversion text, the result row's High and Low are
                                // printed unconverted (Success false).
                                GetReferenceValueStdM(dr[0], dr2[0], finalResult, tempResult, ageState, false);
                            }
                            else
                            {
                                //added @20120607
                                if (tempResult < -1.5)
                                {
                                    finalResult["Result"] = "";
                                }
                                else
                                {
                                    // The converted text is printed, and the Unit column keeps the
                                    // template unit copied at the start.
                                    finalResult["Result"] = strUnit;
                                }

                                if (InstrRefValue)
                                {
                                    // The result row's bounds are converted into the template unit
                                    // with the same Unit.Convert used for the result.
                                    GetReferenceValueStdM(dr[0], dr2[0], finalResult, tempResult, ageState, true);
                                }
                                else
                                {
                                    // The range comes from the machine reference table for the
                                    // current group, formatted with the pattern Unit.Convert
                                    // returned.
                                    GetReferenceValueStd(dr[0], finalResult, tempResult, ageState, unitPattern);
                                }

                            }




                            // Each history value goes through the same convert-or-raw rule against
                            // the template unit. The cast succeeds because -2 was stored into the
                            // double column earlier.
                            tempResult = (double)dr2[0]["Value_1"];
                            strUnit = Unit.Convert(ref tempResult, dr2[0]["Unit_1"].ToString(), dr[0]["Unit"].ToString(), dr[0]["ItemCode"].ToString(), (int)dr[0]["ClassCode"], out unitPattern);
                            if (strUnit == "")
                            {
                                //added @20120607
                                if (tempResult < -1.5)
                                {
                                    finalResult["LatestResult1"] = "";
                                }
                                else
                                {
                                    // Unlike the current result, the raw history text is the
                                    // double's ToString, not a stored string.
                                    finalResult["LatestResult1"] = dr2[0]["Value_1"].ToString().Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                }

                                finalResult["Unit1"] = dr2[0]["Unit_1"].ToString();
                            }
                            else
                            {
                                //added @20120607
                                if (tempResult < -1.5)
                                {
                                    finalResult["LatestResult1"] = "";
                                }
                                else
                                {
                                    finalResult["LatestResult1"] = strUnit;
                                }
                            }

                            // Same handling as the first history value, for the second slot.
                            tempResult = (double)dr2[0]["Value_2"];
                            strUnit = Unit.Convert(ref tempResult, dr2[0]["Unit_2"].ToString(), dr[0]["Unit"].ToString(), dr[0]["ItemCode"].ToString(), (int)dr[0]["ClassCode"], out unitPattern);
                            if (strUnit == "")
                            {
                                //added @20120607
                                if (tempResult < -1.5)
                                {
                                    finalResult["LatestResult2"] = "";
                                }
                                else
                                {
                                    finalResult["LatestResult2"] = dr2[0]["Value_2"].ToString().Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                }


                                finalResult["Unit2"] = dr2[0]["Unit_2"].ToString();
                            }
                            else
                            {
                                //added @20120607
                                if (tempResult < -1.5)
                                {
                                    finalResult["LatestResult2"] = "";
                                }
                                else
                                {
                                    finalResult["LatestResult2"] = strUnit;
                                }
                            }

                            // Same handling, for the third slot.
                            tempResult = (double)dr2[0]["Value_3"];
                            strUnit = Unit.Convert(ref tempResult, dr2[0]["Unit_3"].ToString(), dr[0]["Unit"].ToString(), dr[0]["ItemCode"].ToString(), (int)dr[0]["ClassCode"], out unitPattern);
                            if (strUnit == "")
                            {
                                //added @20120607
                                if (tempResult < -1.5)
                                {
                                    finalResult["LatestResult3"] = "";
                                }
                                else
                                {
                                    finalResult["LatestResult3"] = dr2[0]["Value_3"].ToString().Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                                }

                                finalResult["Unit3"] = dr2[0]["Unit_3"].ToString();
                            }
                            else
                            {
                                //added @20120607
                                if (tempResult < -1.5)
                                {
                                    finalResult["LatestResult3"] = "";
                                }
                                else
                                {
                                    finalResult["LatestResult3"] = strUnit;
                                }
                            }


                            // AlarmFlag starts with ExpHint when the stored hint equals ExpHint or
                            // "?". The EditFlag text and then the ReagentInvalidFlag text follow.
                            // For example, hint "?" with edit text x and reagent text y gives
                            // ExpHint + x + y; the ReInit methods later read this string.
                            if (dr2[0]["Hint"].ToString() == ExpHint || dr2[0]["Hint"].ToString() == "?")
                            {
                                finalResult["AlarmFlag"] = ExpHint;
                            }
                            // DBNull.ToString() is "", so an absent EditFlag appends nothing.
                            if (dr2[0]["EditFlag"] != null)
                            {
                                string str = finalResult["AlarmFlag"].ToString();
                                finalResult["AlarmFlag"] = str + dr2[0]["EditFlag"].ToString();
                            }

                            // An absent reagent flag likewise appends "".
                            if (dr2[0]["ReagentInvalidFlag"]!=null)                           
                            {
                                string str = finalResult["AlarmFlag"].ToString();
                                finalResult["AlarmFlag"] = str + dr2[0]["ReagentInvalidFlag"].ToString();
                            }

                            // Only the numeric non-OtherData path builds AlarmFlag. The other
                            // added rows keep its "" default.
                            dt.Rows.Add(finalResult);
                        }
                    }

                }

            }
            return dt;
        }

        /// <summary>
        /// 设置异常范围比较及使用默认值
        /// </summary>
        /// <param name="TemplateRow"></param>
        /// <param name="ResultRow"></param>
        /// <param name="finalResult"></param>
        /// <param name="result"></param>
        private void GetReferenceValueStdM(DataRow TemplateRow, DataRow ResultRow, DataRow finalResult, double result, AgeUnitState state, bool Success)
        {
            // Uses the result row's own bounds. Missing bounds clear the range and hint and return
            // before comparison, so HintColor keeps its value from the row's default.
            if (ResultRow["High"] == DBNull.Value || ResultRow["Low"] == DBNull.Value)
            {
                finalResult["RefValueH"] = "";
                finalResult["RefValueL"] = "";
                finalResult["Hint"] = "";
                return;
            }

            string format = "";
            // Unboxing requires High and Low to be stored as doubles.
            double high = (double)ResultRow["High"];
            double low = (double)ResultRow["Low"];
            // Any bound below -0.99 means no range. The comparison below still runs, returns None
            // for these bounds, and clears the hint.
            if (high < -0.99 || low < -0.99)
            {
                finalResult["RefValueH"] = "";
                finalResult["RefValueL"] = "";
                finalResult["Hint"] = "";
            }
            else
            {
                //added @20120607
                if (Success)
                {
                    // Both bounds are converted in place to the template unit. The displayed text
                    // comes from Convert, and the comparison below uses the converted numbers.
                    finalResult["RefValueH"] = Unit.Convert(ref high, ResultRow["Unit"].ToString(), TemplateRow["Unit"].ToString(), TemplateRow["ItemCode"].ToString(), (int)TemplateRow["ClassCode"], out format);
                    finalResult["RefValueL"] = Unit.Convert(ref low, ResultRow["Unit"].ToString(), TemplateRow["Unit"].ToString(), TemplateRow["ItemCode"].ToString(), (int)TemplateRow["ClassCode"], out format);
                }
                else
                {
                    finalResult["RefValueH"] = ResultRow["High"].ToString();
                    finalResult["RefValueL"] = ResultRow["Low"].ToString();
                }

                // RefValue is "L-H", e.g. Low 3.5 and High 5.5 give "3.5-5.5".
                finalResult["RefValue"] = finalResult["RefValueL"].ToString() + "-" + finalResult["RefValueH"].ToString();
            }

            // For example, result 6.0 against 3.5–5.5 gives Larger, so Hint becomes the configured
            // high text and HintColor the high colour. A result of 5.5 is Between.
            switch (CompareResultAndRefValue(result, high, low))
            {

                case CompareResult.Between:
                    finalResult["Hint"] = "";
                    //--------added @20131017 
                    finalResult["HintColor"] = App.config.disResultCfg.NormalColor;
                    break;
                case CompareResult.Larger:
                    finalResult["Hint"] = App.config.disResultCfg.HighResultText;
                    //--------added @20131017                 
                    finalResult["HintColor"] = App.config.disResultCfg.HighColor;
                    break;
                case CompareResult.Small:
                    finalResult["Hint"] = App.config.disResultCfg.LowResultText;
                    //--------added @20131017 
                    finalResult["HintColor"] = App.config.disResultCfg.LowColor;
                    break;
                case CompareResult.None:
                    finalResult["Hint"] = "";
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 设置异常范围比较及使用默认值
        /// </summary>
        /// <param name="TemplateRow"></param>
        /// <param name="finalResult"></param>
        /// <param name="result"></param>
        private void GetReferenceValueStd(DataRow TemplateRow, DataRow finalResult, double result, AgeUnitState ageState, string refValueFormat)
        {
            double high = 0;
            double low = 0;
            //Added @ V1.0.5 for Machine-specific ref value
            if (GetReferenceValue(ageState, (int)TemplateRow["ID"], out high, out low))
            {
                // GetReferenceValue reports -1 bounds when no reference exists, so a negative
                // bound here means no range. All four columns are cleared, HintColor is left
                // alone, and the method returns. Otherwise both bounds are converted from the
                // template's DefaultUnit to its Unit before formatting.
                if (high < 0 || low < 0)
                {
                    finalResult["RefValueH"] = "";
                    finalResult["RefValueL"] = "";
                    finalResult["RefValue"] = "";
                    finalResult["Hint"] = "";
                    return;
                }

                //单位转换
                string strTmpH = Unit.Convert(ref high, TemplateRow["DefaultUnit"].ToString(), TemplateRow["Unit"].ToString(), TemplateRow["ItemCode"].ToString(), (int)TemplateRow["ClassCode"], out refValueFormat);
                string strTmpL = Unit.Convert(ref low, TemplateRow["DefaultUnit"].ToString(), TemplateRow["Unit"].ToString(), TemplateRow["ItemCode"].ToString(), (int)TemplateRow["ClassCode"], out refValueFormat);

                // Convert's text is parsed back with Double.Parse under the current culture. An
                // empty return keeps the value Convert left in high.
                if (strTmpH != "")
                {
                    high = Double.Parse(strTmpH);
                }
                if (strTmpL != "")
                {
                    low = Double.Parse(strTmpL);
                }

                // Bounds are formatted with the pattern from the last Convert call. A pattern of
                // "" uses the general numeric format.
                finalResult["RefValueH"] = high.ToString(refValueFormat);
                finalResult["RefValueL"] = low.ToString(refValueFormat);
                finalResult["RefValue"] = finalResult["RefValueL"].ToString() + "-" + finalResult["RefValueH"].ToString();

                // Callers with no result pass -1, which returns None, so the range prints without
                // a hint.
                switch (CompareResultAndRefValue(result, high, low))
                {

                    case CompareResult.Between:
                        finalResult["Hint"] = "";
                        //--------added @20131017 
                        finalResult["HintColor"] = App.config.disResultCfg.NormalColor;
                        break;
                    case CompareResult.Larger:
                        finalResult["Hint"] = App.config.disResultCfg.HighResultText;
                        //--------added @20131017                 
                        finalResult["HintColor"] = App.config.disResultCfg.HighColor;
                        break;
                    case CompareResult.Small:
                        finalResult["Hint"] = App.config.disResultCfg.LowResultText;
                        //--------added @20131017 
                        finalResult["HintColor"] = App.config.disResultCfg.LowColor;
                        break;
                    case CompareResult.None:
                        finalResult["Hint"] = "";
                        break;
                    default:
                        break;
                }

            }
            else
            {
                // Reached when GetReferenceValue returns false: an SqlException, or more than two
                // matching rows.
                finalResult["RefValueH"] = "";
                finalResult["RefValueL"] = "";
                finalResult["Hint"] = "";
            }
        }

        /// <summary>
        /// 根据年龄和项目从数据库中获取对应的参考值
        /// </summary>
        /// <param name="state"></param>
        /// <param name="ItemID"></param>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <returns></returns>
        private bool GetReferenceValue(AgeUnitState state, int ItemID, out double high, out double low)
        {
            // The filter combines item and group, e.g. item 12 and group 3 give "ItemID = 12 AND
            // GroupID = 3".
            var refManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.MachineReference);
            string sqlFilter = "ItemID = " + ItemID.ToString() + " AND GroupID = " + ((int)state).ToString();
            bool BSuccess = false;
            high = 0;
            low = 0;

            DataTable dtGroup = null;
            try
            {
                dtGroup = refManager.SynQuery(sqlFilter);
                // No row or a null bound returns true with -1 and -1. Callers treat the negative
                // values as no range rather than as a failure.
                if (dtGroup == null || dtGroup.Rows.Count == 0 ||
                    DBNull.Value == dtGroup.Rows[0]["High"] || DBNull.Value == dtGroup.Rows[0]["Low"]) //无满足该条件的参考值
                {
                    high = -1;
                    low = -1;
                    BSuccess = true;
                    return BSuccess;
                }
                if (dtGroup != null)
                {
                    // One row is used directly. With two rows, the one whose GroupID equals the
                    // requested group is taken, otherwise the second row. Three or more rows fall
                    // through with bounds 0 and false.
                    switch (dtGroup.Rows.Count)
                    {
                        case 0: break;
                        case 1:
                            {
                                high = (double)dtGroup.Rows[0]["High"];
                                low = (double)dtGroup.Rows[0]["Low"];
                                BSuccess = true;
                                break;
                            }
                        case 2:
                            {
                                int value = (int)dtGroup.Rows[0]["GroupID"];
                                if (value == (int)state)
                                {
                                    high = (double)dtGroup.Rows[0]["High"];
                                    low = (double)dtGroup.Rows[0]["Low"];
                                }
                                else
                                {
                                    high = (double)dtGroup.Rows[1]["High"];
                                    low = (double)dtGroup.Rows[1]["Low"];
                                }
                                BSuccess = true;
                            }
                            break;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // Only SqlException is caught; the out bounds stay 0 and the caller clears the
                // range.
                BSuccess = false;
            }
            return BSuccess;
        }
        /// <summary>
        /// 比较结果与参考值的大小
        /// </summary>
        /// <param name="Result">预处理后待比较的数据</param>
        /// <param name="High"></param>
        /// <param name="Low"></param>
        /// <returns></returns>
        private CompareResult CompareResultAndRefValue(double Result, double High, double Low)
        {
            // A result below -0.001 is treated as no result, which catches the -1 and -2 markers,
            // and a bound below -0.99 as no range. Either case returns None. A result of exactly 0
            // is compared normally.
            if (Result < -0.001 || High < -0.99 || Low < -0.99)
            {
                return CompareResult.None;
            }

            // The comparisons are strict, so a value equal to either bound counts as Between: with
            // High 5.5, a result of 5.5 is Between and 5.51 is Larger.
            if (Result > High)
            {
                return CompareResult.Larger;
            }
            else if (Result < Low)
            {
                return CompareResult.Small;
            }

            return CompareResult.Between;
        }

        private void InitializeDataTable(ref DataTable dt)
        {
            // Every final result table uses this schema, whether built from the database or from
            // the grid. String columns default to "" so unset fields print blank. Assigning text
            // longer than a column's MaxLength throws ArgumentException.
            dt = new DataTable();

            DataColumn dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "ItemName";
            dtcolumn.DataType = typeof(string);
            // Item names are limited to 50 characters; short names and codes further down to 25.
            dtcolumn.MaxLength = 50;
            dt.Columns.Add(dtcolumn);

            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "ItemShortName";
            dtcolumn.DataType = typeof(string);
            dtcolumn.MaxLength = 25;
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "ItemCode";
            dtcolumn.DataType = typeof(string);
            dtcolumn.MaxLength = 25;
            dt.Columns.Add(dtcolumn);

            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "Result";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "Unit";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "Hint";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "AlarmFlag";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);

            //Added @ V1.1.2 20120326
            dtcolumn = new DataColumn();
            // Holds an ARGB colour as an int. The default 0 stays when no comparison sets a
            // colour.
            dtcolumn.ColumnName = "HintColor";
            dtcolumn.DataType = typeof(int);
            dtcolumn.DefaultValue = 0;
            dt.Columns.Add(dtcolumn);

            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "RefValueH";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dtcolumn.MaxLength = 25;
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "RefValueL";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dtcolumn.MaxLength = 25;
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "RefValue";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dtcolumn.MaxLength = 50;
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "QualitativeRefValue";
            dtcolumn.DataType = typeof(bool);
            dtcolumn.DefaultValue = false;
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "IsCommon";
            dtcolumn.DataType = typeof(bool);
            dtcolumn.DefaultValue = false;
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "LatestDate1";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "LatestResult1";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "Unit1";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "LatestDate2";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "LatestResult2";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "Unit2";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "LatestDate3";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "LatestResult3";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
            dtcolumn = new DataColumn();
            dtcolumn.ColumnName = "Unit3";
            dtcolumn.DataType = typeof(string);
            dtcolumn.DefaultValue = "";
            dt.Columns.Add(dtcolumn);
        }
        /// <summary>
        /// 初始化患者数据表
        /// </summary>
        /// <param name="dt"></param>
        private void InitializeBasicInfoTable(ref DataTable dt)
        {
            // One string column per ItemName entry, unlimited length (MaxLength -1) and default
            // "". A freshly created row therefore prints blank for every field not written.
            dt = new DataTable();
            DataColumn dtcolumn = null;
            foreach (var dname in this.ItemName)
            {
                dtcolumn = new DataColumn();
                dtcolumn.DataType = typeof(string);
                dtcolumn.MaxLength = -1;
                dtcolumn.ColumnName = dname;
                dtcolumn.DefaultValue = "";
                dt.Columns.Add(dtcolumn);
            }

        }

        /// <summary>
        /// 拷贝基本信息数据
        /// </summary>
        /// <param name="rowNew"></param>
        /// <param name="rowOrg"></param>
        private void CopyBasicInfo(DataRow rowNew, DataRow rowOrg)
        {
            // Each CopyString column is copied as text, so DBNull becomes "". The source row must
            // contain every listed name, or the indexer throws ArgumentException.
            foreach (var dname in CopyString)
            {
                rowNew[dname] = rowOrg[dname].ToString();
            }
            // Delivery and sample times are stored in the current culture's general short
            // date-and-time format ("g").
            if (rowOrg["DeliverTime"] != DBNull.Value)
            {
                DateTime dtime = (DateTime)rowOrg["DeliverTime"];
                rowNew["DeliverTime"] = dtime.ToString("g");
            }

            //添加sampleTime
            if (rowOrg["SampleTime"] != DBNull.Value)
            {
                DateTime sampleTime = (DateTime)rowOrg["SampleTime"];
                rowNew["SampleTime"] = sampleTime.ToString("g");

            }

            if (rowOrg["Birthday"] != DBNull.Value)
            {
                
                DateTime btime = (DateTime)rowOrg["Birthday"];

                // A birthday whose date equals InspectForm.DefaultBirthday's date is left blank.
                // Any other birthday is shown as a short date.
                if (btime.Date != InspectForm.DefaultBirthday.Date)
                {
                    rowNew["Birthday"] = btime.ToShortDateString();
                }
            }
        }

    }
}
