/*
 * Declares the shared contract and vocabulary for the data-access classes. FieldValue pairs a
 * column with its parameter for the insert and update builders. IDataManager defines synchronous
 * Syn/Sync methods that return tables or affected-row counts, plus void variants paired with
 * completion events. The enums give names to instrument, protocol, species and table codes. Many
 * members are aliases sharing one value. Enum.ToString on a shared value returns one of its names
 * without a guaranteed choice, so compare values, not strings.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
 

namespace Quavito.DAL { 


    /// <summary>
    /// In the shown builders, Field is written unquoted into the column list. The parameter's
    /// ParameterName is written as the matching placeholder in the SQL text. The name must
    /// therefore be spelled exactly as the provider expects it inside the statement.
    /// </summary>
    public struct FieldValue
    {
        public string Field;
        /// <summary>
        /// The builders pass this same parameter object to the command, so its Value is what gets
        /// stored.
        /// </summary>
        public DbParameter param;
    }

    /// <summary>
    /// basic data admin class
    /// </summary>
    public interface IDataManager
    {
         /// <summary>
         /// In the shown implementations, `where` is raw SQL that is appended after a WHERE
         /// keyword. A null or empty value means no filter. Column aliases must match the query the
         /// implementation builds.
         /// </summary>
         DataTable SynQuery(string where, params DbParameter[] param);
        DataTable SynQuery(DbTransaction trans, string where, params DbParameter[] param);
        /// <summary>
        /// In the shown implementations, an empty field list returns 0 and no statement is sent.
        /// </summary>
        int SyncInsert(DbTransaction trans, List<FieldValue> FieldValueList);
        /// <summary>
        /// The field parameters come first in the command's parameter array, followed by the
        /// `where` parameters.
        /// </summary>
        int SyncUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param);
        /// <summary>
        /// In the shown implementations, an empty `where` returns -1 and nothing is deleted. A
        /// whole table is never cleared by accident.
        /// </summary>
        int SyncDelete(DbTransaction trans, string where, params DbParameter[] param);
        /// <summary>
        /// Takes the table by ref, with no return value. Results are meant to land in the caller's
        /// table rather than a new one.
        /// </summary>
        void Query(ref DataTable dt,string where, params DbParameter[] param);

        void Insert(DbTransaction trans, List<FieldValue> FieldValueList);
        void Update(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param);
        void Delete(DbTransaction trans, string where, params DbParameter[] param);
        /// <summary>
        /// These four events carry completion notifications for query, insert, update and delete.
        /// </summary>
        event EventHandler<QueryCompletedEventArgs> QueryCompleted;
        event EventHandler<InsertCompletedEventArgs> InsertCompleted;
        event EventHandler<UpdateCompletedEventArgs> UpdateCompleted;
        event EventHandler<DeleteCompletedEventArgs> DeleteCompleted;
    }
 /// <summary>
 /// Only three distinct values exist. For example, LIS2A and Protocol_15ID are both 2 and are
 /// interchangeable with ID15.
 /// </summary>
 public enum ProtocolType
    {
        ID8_10 = 1,
        ID15=2,
        HL7 = 3,
        Protocol_8ID = ID8_10,
        Protocol_15ID = ID15,
        LIS2A = ID15,
        Protocol_HL7 = HL7,
    }
    /// <summary>
    /// The values run contiguously from 1 to 20. A stored integer outside that range still casts
    /// without error but matches no name.
    /// </summary>
    public enum Species
    { 
        Dog = 1,
        Cat = 2,
        Horse = 3,
        Monkey = 4,
        Ferret = 5,
        Rat = 6,
        Mouse = 7,
        Cow = 8,
        Llama = 9,
        Goat = 10,
        Sheep = 11,
        Rabbit = 12,
        Pig = 13,
        Panda = 14,
        Red_Panda = 15,
        Camel = 16,
        Buffalo = 17,
        Animal1 =18,
        Animal2 =19,
        Animal3 = 20

    }
 /// <summary>
    /// Instument type
    /// </summary>
    public enum InstrumentType
    {
        BC_2800Vet = 1,
        BC_5000Vet = 2,
        BC_30Vet=3,
    };

    /// <summary>
    /// analysis mode
    /// </summary>
    public enum AnalysisMode
    {
        /// <summary>
        /// None sits at -1, so 0 stays a real mode. As a result, default(AnalysisMode) is
        /// CBC_5DIFF, not None.
        /// </summary>
        None=-1,  // undifine
        CBC_5DIFF=0, 
        CBC =1
    }
    /// <summary>
    /// Only 0 and 1 exist. Every other name is an alias, so for example WorkList and hematology
    /// both equal ThreePartDiff. An unset field defaults to ThreePartDiff.
    /// </summary>
    public enum ClassCode
    {
        ThreePartDiff=0,
        FivePartDiff=1,
        DIFF3 = ThreePartDiff, C3Diff = ThreePartDiff, CC_BSD = ThreePartDiff, CHE = ThreePartDiff,
        FIELD = ThreePartDiff, WorkList = ThreePartDiff, Whole = ThreePartDiff, hematology = ThreePartDiff,
        DIFF5 = FivePartDiff, C5Diff = FivePartDiff, CC_BCD = FivePartDiff, OtherTest = FivePartDiff,
        Serum = FivePartDiff, biochememistry = FivePartDiff
    }
    public enum PicFormat
    {
        None=0,
        BMP = 1,
        BIN = 2,
        /// <summary>
        /// NONE and None differ only by case and are both 0. A case-sensitive Enum.Parse of either
        /// spelling yields the same value.
        /// </summary>
        NONE = None, NOTHING = None,
        BINARY = BIN, DATASTREAM = BIN,
    }

    /// <summary>
    /// let basic data easy use
    /// </summary>
    public enum FoundationDataEnum
    {      
        /// <summary>
        /// The base names are numbered implicitly from 0 (InspectItems) to 23 (RefGroupAge).
        /// Inserting a name in the middle of this list shifts every later value. Appending one
        /// after RefGroupAge shifts nothing, because each alias below names its target explicitly.
        /// </summary>
        InspectItems,      //检验项目数据        
        Templates,         //项目组合数据
        ItemClass,         //项目分类数据
        Office,            //科室
        District,          //病区
        Doctors,           //医生
        SpecimenType,      //标本类型        
        CommonResult,      //结果符号       
        CommonUnit,        //单位数据
        PatientType,       //病人类型
        Gender,            //性别
        AgeUnit,           //年龄单位
        ChargeType,        //费用类型
        Diagnosis,         //诊断信息
        SpecimenAppraise,  //标本评语
        CommonRemark,      //常用备注
        QcMethod,          //质控方法
        QcItem,            //质控项目
        TemplateItems,     //组合项目
        ItemReference,     //项目参考范围
        RefGroup,          //参考组
        Species,            //动物物种        
        Instrument,         //仪器型号
        RefGroupAge,        //参考组年龄段
        /// <summary>
        /// Aliases. For example, Doctor, DoctorName and DelieverDoctorInformation all resolve to
        /// Doctors (5).
        /// </summary>
        AgeUnitRange = RefGroupAge,
        Charges = ChargeType, PatientDistrict = District, ageunit = AgeUnit, specimenStatus = SpecimenAppraise,
        SPECIES = Species, SpeciesInformation = Species, TblSpecies = Species, GenderInformation = Gender,
        DeliverOfficeInformation = Office, DelieverDoctorInformation = Doctors, Doctor = Doctors, DoctorName = Doctors,
        InspectItem = InspectItems, Remark = CommonRemark, ReportBloodType = SpecimenType, InstrumentInfo = Instrument,
    }

    /// <summary>
    /// let complex data easy use
    /// </summary>
    public enum ComplexDataEnum
    {
        /// <summary>
        /// The base names are numbered implicitly from 0 to 45 (ModifyRecord). Some names also
        /// exist in FoundationDataEnum with different values: InspectItems is 2 here but 0 there.
        /// Converting between the two enums through an integer therefore picks the wrong member.
        /// </summary>
        TemplateItems,             //项目组合与项目对应
        ItemReference,             //项目参考范围表
        InspectItems,              //检验项目表
        UserVeryfy,                //用户认证表不在数据库中
        UserAdmin,                 //用户信息表
        UserRole,                  //用户角色表
        RolePopedom,               //角色权限表
        
        SpecimenInfo,              //标本信息(特别处理病人类型，（1.门诊，2，住院
        PatientInfo,               //病人详细信息（特别处理病人类型）
        Template,                  //检验项目组合表
        AbnormalFlag,              //异常提示标记表
        TestResult,                //检验结果表
        PicResult,                 //图形资料原始信息表
        DuplicateResult,           //检验结果副本表
        ReportList,                //检验报告管理列表
        ReportQuery,               //高级检索列表
        AdvancedReportQurey,       //检验报告查询列表
        PatientHistory,            //病人资料
        GeneralStatisticByTemplate,//状态统计-按模板
        GeneralStatisticByInspectItem,//状态统计-按检验项目
        IncomeByDateByTemplate,     //收入统计-按日期,按模板
        IncomeByDateByInspectItem,  //收入统计-按日期,按检验项目
        WorkLoadByTemplate,          //工作量统计-按模板
        WorkLoadByInspectItem,      //工作量统计-按检验项目
        PositiveReport,             //阳性报警
        ItemValueDistribution,      //项目结果分布
        QcParam,                    //质控参数
        QcInput,                    //质控结果录入
        QcOutliner,                 //质控审核
        QcDateRange,                //质控日期范围
        Qcc,                        //做图控途添加数据库操作(tblQcc)
        QccInstrument,              //质控查询区内容
        QccFileList,
        QccMonth,                   //图控月份
        Qcr,                        //质控报表
        QcrInstrument,              //质控报表仪器下拉框
        QcrFileNo,                  //fileNo下拉框
        QcrLotNo,                  //LotNo下拉框
        QcrItems,                   //质控报表项目查询内容
        QcrList,                    //质控报表中项目内容
        QcGraph,                   //"图控",Qc图控查询列表
        QcSumTable,                //质控汇总表
        Instrument,
        ReagentAdmin,               //新增试剂管理
        SysLog,                     //系统日志操作，如：登陆系统登陆错误，用户更新等
        ModifyRecord,
        /// <summary>
        /// Every name from here on is an alias of a base member above. For example, CDS_FLAG and
        /// TblResultAbnormalFlag are both AbnormalFlag (10), and GENERAL_FILES is Qcc (30). Adding
        /// an alias never changes existing values.
        /// </summary>
        QueryResult = ReportQuery, qPatientHistory = PatientHistory,
        SeekTestData = TestResult, Result = TestResult, JhNoDoControlResultExtend = TestResult, TblTestResult = TestResult,
        InstrumentTypeName = Instrument, EquipmentCombineDataManager = Instrument, DB_InstrumentClass = Instrument,
        qComplex2Instrument = Instrument,
        CheckReportData = ReportList, SampleList2 = ReportList, DB_Sample = ReportList,
        CDS_FLAG = AbnormalFlag, TblResultAbnormalFlag = AbnormalFlag,
        FastPrint = PicResult, TblPicResult = PicResult, qICDupTable = PicResult,
        InspectResult = DuplicateResult,
        ItemDefine = ItemReference, MachineReference = ItemReference, RefValueCreater = ItemReference,
        InspectProject = InspectItems, TemplateInfo = InspectItems,
        TemplateMgr2 = Template, LabItemTemplate = Template, ComboItem = Template,
        TemplateType = TemplateItems,
        qPatientInSpecimen = SpecimenInfo, TblSpecimenInfo = SpecimenInfo,
        LabInspectCombine = WorkLoadByInspectItem, LabCombineStatis = WorkLoadByTemplate,
        GeneralStatisticByItem = GeneralStatisticByInspectItem, IncomeByDateByItem = IncomeByDateByInspectItem,
        QCC = Qcc, QccItem = Qcc, ViewQcc = Qcc, TblQcc = Qcc, GENERAL_FILES = Qcc,
        QCR = Qcr, TblQcEntityMgr = Qcr, QCFILECHOOSERDIALOG_FILESITEM = Qcr,
        QC_INSTRUMENT = QccInstrument, QcInstrument = QccInstrument, QCFILECHOOSERDIALOG_INSTRUMENT = QccInstrument,
        QC_QCMONTH = QccMonth, QcQcMonthOfInstrument = QccMonth,
        QC_FILENO = QcrFileNo, QcFileNoOfQcMonth = QcrFileNo,
        QC_LOTNO = QcrLotNo, QcLotNoOfQcFileNo = QcrLotNo,
        QccAllItemcode = QcrItems,
        QC_ALLDATE = QcrList, TblQcControl = QcrList,
        QC_DATERANGE = QcDateRange, QccPeriod = QcDateRange,
        QC_RESULT = QcOutliner, TblQcOutlierMgr = QcOutliner, QCFILECHOOSERDIALOG_FILESGROUPCODE = QcOutliner,
        QC_FILEINFO = QccFileList, QccDetail = QccFileList, QCFILECHOOSERDIALOG_FILESLIST = QccFileList,
    }
}
