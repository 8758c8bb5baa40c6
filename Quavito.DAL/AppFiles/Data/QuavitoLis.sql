-- QuavitoLis database: tables, keys, defaults, views, stored procedures, triggers and seed rows.
-- Plain SQL Server T-SQL, one batch per GO line. The SQL Server stand-in (stubs/SqlServer) runs it when it creates
-- the database. Constructs used: CREATE TABLE (PRIMARY KEY, IDENTITY, DEFAULT, NULL/NOT NULL), CREATE VIEW,
-- CREATE PROCEDURE (parameters, SELECT/INSERT/UPDATE/DELETE), CREATE TRIGGER ... AFTER INSERT/DELETE reading
-- inserted/deleted, SET NOCOUNT ON, INSERT ... VALUES / INSERT ... SELECT, DAY/MONTH/YEAR, DATEDIFF(day, a, b),
-- CONVERT(nvarchar(10), d, 20), CONVERT(datetime, s, 20), COALESCE, correlated subqueries.
GO
-- Result tables: written by AlleNia, read by the LIS. tblReport rows are made and kept by the triggers below.
CREATE TABLE tblSpecimenInfo (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, SpecimenID nvarchar(50) NOT NULL,
    InspectDate datetime NULL, Species nvarchar(50) NULL, PatientID nvarchar(50) NULL,
    PatientName nvarchar(50) NULL, PatientGender nvarchar(20) NULL, PatientAge float NULL,
    AgeUnit nvarchar(10) NULL, OwnerName nvarchar(50) NULL, BedNo nvarchar(20) NULL, ChargeType nvarchar(20) NULL,
    DeliverOffice nvarchar(50) NULL, SpecimenDeliverer nvarchar(50) NULL, Inspector nvarchar(50) NULL,
    Auditor nvarchar(50) NULL, Veterinarian nvarchar(50) NULL, Diagnosis nvarchar(100) NULL,
    Remark nvarchar(200) NULL, RequestID nvarchar(50) NULL, CustomRecord1 nvarchar(100) NULL,
    CustomRecord2 nvarchar(100) NULL, CustomRecord3 nvarchar(100) NULL, CustomRecord4 nvarchar(100) NULL,
    PatientType nvarchar(20) NULL, PatientDistrict nvarchar(20) NULL, SpecimenType nvarchar(50) NULL,
    SpecimenAppraise nvarchar(100) NULL, Birthday datetime NULL, DrawTime datetime NULL, DeliverTime datetime NULL,
    SampleTime datetime NULL, AuditTime datetime NULL, RefGroupID int NULL, Saved bit NOT NULL DEFAULT 0)
GO
CREATE TABLE tblPicResult (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, SpecimenID nvarchar(50) NOT NULL,
    Instrument nvarchar(50) NULL, InstrumentModel nvarchar(50) NULL, AnalysisMode nvarchar(50) NULL,
    BloodMode nvarchar(50) NULL, InspectTime datetime NULL, ReceiveTime datetime NULL, ClassCode int NULL,
    AnalysisModeCode int NULL, BloodModeCode int NULL, ProtocolType int NULL, PicFormat int NULL,
    WbcPicFormat int NULL, RbcPicFormat int NULL, PltPicFormat int NULL, EosPicFormat int NULL, WbcLeft int NULL,
    WbcMid int NULL, WbcRight int NULL, WbcGranMid int NULL, WbcGranRight int NULL, WbcLyLeft int NULL,
    WbcLyMid int NULL, RbcLeft int NULL, RbcRight int NULL, PltLeft int NULL, PltRight int NULL, EosLeft int NULL,
    EosRight int NULL, WbcTotal int NULL, RbcTotal int NULL, PltTotal int NULL, EosTotal int NULL,
    BasoTotal int NULL, DiffTotal int NULL, BasoScatterNum int NULL, DiffScatterNum int NULL,
    WBCHistogram varbinary(max) NULL, RBCHistogram varbinary(max) NULL, PLTHistogram varbinary(max) NULL,
    EosHistogram varbinary(max) NULL, WbcHistogramBmp varbinary(max) NULL, RbcHistogramBmp varbinary(max) NULL,
    PltHistogramBmp varbinary(max) NULL, EosHistogramBmp varbinary(max) NULL, DiffBMP varbinary(max) NULL,
    BasoBMP varbinary(max) NULL, DiffScatter varbinary(max) NULL, BasoScatter varbinary(max) NULL,
    Deleted bit NOT NULL DEFAULT 0)
GO
CREATE TABLE tblTestResult (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, SpecimenID nvarchar(50) NOT NULL,
    ItemCode nvarchar(50) NULL, ItemName nvarchar(50) NULL, ItemShortName nvarchar(50) NULL, Unit nvarchar(20) NULL,
    strValue nvarchar(50) NULL, Hint nvarchar(50) NULL, EditFlag nvarchar(10) NULL, HighLowFlag nvarchar(10) NULL,
    ReagentInvalidFlag nvarchar(10) NULL, SrcEditFlag nvarchar(10) NULL, SrcStrValue nvarchar(50) NULL,
    Value float NULL, Low float NULL, High float NULL, ClassCode int NULL, InspectTime datetime NULL,
    ReceiveTime datetime NULL)
GO
CREATE TABLE tblAbnormalResult (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, SpecimenID nvarchar(50) NOT NULL,
    InspectTime datetime NULL, ReceiveTime datetime NULL, AbnormalKind nvarchar(20) NULL,
    AbnormalName nvarchar(100) NULL, AbnormalText nvarchar(200) NULL)
GO
CREATE TABLE tblReport (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, SpecimenID nvarchar(50) NOT NULL,
    InspectTime datetime NOT NULL, ReceiveTime datetime NULL, SpecimenInfoID int NULL, ResultID int NULL,
    IsAudited bit NOT NULL DEFAULT 0, IsPrinted bit NOT NULL DEFAULT 0, IsSended bit NOT NULL DEFAULT 0,
    HaveSpecimenInfo bit NOT NULL DEFAULT 0, HasSelectResult bit NOT NULL DEFAULT 0,
    IsCharged bit NOT NULL DEFAULT 0, Auditor nvarchar(50) NULL, DeAuditor nvarchar(50) NULL,
    AuditConclusion nvarchar(200) NULL, AuditTime datetime NULL, DeAuditTime datetime NULL,
    ResultNum int NOT NULL DEFAULT 0, DisplayTemplate int NULL, PrintTemplate int NULL)
GO
-- Quality control. No code writes QcMonth, but deletes match QcMonth='', hence its default.
CREATE TABLE tblQcc (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, Name nvarchar(50) NULL, Unit nvarchar(20) NULL,
    FileNo nvarchar(10) NULL, LotNo nvarchar(50) NULL, QcLevel nvarchar(20) NULL, Instrument nvarchar(50) NULL,
    InstrumentModel nvarchar(50) NULL, QcMonth nvarchar(20) NOT NULL DEFAULT '', ClassCode int NULL,
    Mean float NULL, [Range] float NULL, ExpDate datetime NULL, ReceiveTime datetime NULL)
GO
CREATE TABLE tblQcResult (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, FileNo nvarchar(10) NULL,
    LotNo nvarchar(50) NULL, QcMonth nvarchar(20) NOT NULL DEFAULT '', Instrument nvarchar(50) NULL,
    ItemCode nvarchar(50) NULL, ItemName nvarchar(50) NULL, Unit nvarchar(20) NULL, Value float NULL,
    QcDate datetime NULL, ReceiveTime datetime NULL)
GO
CREATE TABLE tblQcOutofControl (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, FileNo nvarchar(10) NULL,
    LotNo nvarchar(50) NULL, QcMonth nvarchar(20) NOT NULL DEFAULT '', Instrument nvarchar(50) NULL,
    OutOfControl nvarchar(1000) NULL)
GO
CREATE TABLE tblQcItemsOrder (ClassCode int NOT NULL, ItemID int NOT NULL, QcOrder int NOT NULL DEFAULT 0,
    IsSelected int NOT NULL DEFAULT 1, PRIMARY KEY (ClassCode, ItemID))
GO
CREATE TABLE tblPatientHistoryItems (ClassCode int NOT NULL, ItemID int NOT NULL, IsSelected int NOT NULL DEFAULT 1,
    PRIMARY KEY (ClassCode, ItemID))
GO
-- Dictionaries. The simple ones share one layout: Display, <X>Code (key), name, two mnemonics, Remark.
CREATE TABLE tblInspectItems (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, ItemCode nvarchar(50) NULL,
    ItemName nvarchar(50) NULL, ItemShortName nvarchar(50) NULL, ClassName nvarchar(50) NULL,
    Mnemonic nvarchar(50) NULL, Unit nvarchar(20) NULL, DefaultUnit nvarchar(20) NULL, PriceUnit nvarchar(20) NULL,
    ClassCode int NULL, Price float NOT NULL DEFAULT 0, AdjustCoefficient float NOT NULL DEFAULT 1,
    AgeGenderRelated bit NOT NULL DEFAULT 0, InstrumentRefValue bit NOT NULL DEFAULT 0,
    QualitativeRefValue bit NOT NULL DEFAULT 0, IsSystem bit NOT NULL DEFAULT 0)
GO
CREATE TABLE tblTemplates (TemplateID int NOT NULL PRIMARY KEY, IsDefault bit NOT NULL DEFAULT 0,
    TemplateClass nvarchar(25) NULL, ClassCode int NULL, TemplateName nvarchar(50) NULL,
    Price float NOT NULL DEFAULT 0, IsSystem bit NOT NULL DEFAULT 0)
GO
CREATE TABLE tblTemplateItems (TemplateID int NOT NULL, ItemID int NOT NULL, ItemName nvarchar(50) NULL,
    ItemCode nvarchar(50) NULL, PrintOrder int NOT NULL DEFAULT 0, PRIMARY KEY (TemplateID, ItemID))
GO
CREATE TABLE tblRefValue (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, ItemID int NULL, ItemCode nvarchar(50) NULL,
    GroupID int NULL, Low float NULL, High float NULL, DefaultLow float NULL, DefaultHigh float NULL)
GO
-- Column order matters: RefGroupSetForDataAccess inserts without a column list. Numbered from 6: tblRefValue.GroupID
-- also holds the age/sex groups 0-5 (AgeUnitState) that the inspect item editor saves.
CREATE TABLE tblRefGroup2 (GroupID int IDENTITY(6,1) NOT NULL PRIMARY KEY, GroupName nvarchar(50) NULL,
    AnimalID int NULL, InstrumentID int NULL, Flag nvarchar(5) NOT NULL DEFAULT 'False')
GO
-- Age bands of the reference groups, one row per AgeUnitState (Man, Woman, Child, Baby, NewBaby, Common).
-- GroupName, LowAgeUnit, HighAgeUnit and Gender are line numbers of SetRefGroupAgeDialog.GroupName/AgeUnit/Gender.
CREATE TABLE tblRefGroupAge (GroupName int NOT NULL PRIMARY KEY, LowAge int NOT NULL, LowAgeUnit int NOT NULL,
    HighAge int NOT NULL, HighAgeUnit int NOT NULL, Gender int NOT NULL, DefaultLowAge int NOT NULL,
    DefaultHighAge int NOT NULL)
GO
-- Row order matters: the code reads rows by position (PicManager, AlleNia) and SpeciesCode <= 20 is reserved.
CREATE TABLE tblSpecies (Display bit NOT NULL DEFAULT 1, SpeciesCode int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SpeciesName nvarchar(50) NOT NULL, FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL,
    Remark nvarchar(50) NULL)
GO
-- Row order must equal InstrumentID order.
CREATE TABLE tblInstrumentTernimal (InstrumentID int NOT NULL PRIMARY KEY, InstrumentName nvarchar(50) NULL)
GO
CREATE TABLE tblGender (Display bit NOT NULL DEFAULT 1, GenderCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, GenderName nvarchar(10) NOT NULL,
    FirstMnemonic nvarchar(10) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblAgeUnit (Display bit NOT NULL DEFAULT 1, AgeUnitCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, AgeUnitName nvarchar(10) NOT NULL,
    FirstMnemonic nvarchar(10) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblPatientType (Display bit NOT NULL DEFAULT 1, PatientTypeCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, PatientTypeName nvarchar(10) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblChargeType (Display bit NOT NULL DEFAULT 1, ChargeTypeCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, ChargeTypeName nvarchar(20) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblOffice (Display bit NOT NULL DEFAULT 1, OfficeCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, OfficeName nvarchar(50) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblDistrict (Display bit NOT NULL DEFAULT 1, DistrictCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, DistrictName nvarchar(20) NOT NULL,
    FirstMnemonic nvarchar(10) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblSpecimenType (Display bit NOT NULL DEFAULT 1, SpecimenTypeCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, SpecimenTypeName nvarchar(50) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblSpecimenAppraise (Display bit NOT NULL DEFAULT 1, SpecimenAppraiseCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, SpecimenAppraiseName nvarchar(100) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblDoctors (Display bit NOT NULL DEFAULT 1, DoctorCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, DoctorName nvarchar(50) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblDiagnosis (Display bit NOT NULL DEFAULT 1, DiagnosisCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, Diagnosis nvarchar(100) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblCommonRemark (Display bit NOT NULL DEFAULT 1, CommonRemarkCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, CommonRemarkName nvarchar(100) NOT NULL,
    FirstMnemonic nvarchar(10) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblCommonResult (Display bit NOT NULL DEFAULT 1, CommonResultCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, CommonResultName nvarchar(50) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblCommonUnit (Display bit NOT NULL DEFAULT 1, CommonUnitCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, CommonUnitName nvarchar(20) NOT NULL,
    FirstMnemonic nvarchar(10) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblItemClass (Display bit NOT NULL DEFAULT 1, ItemClassCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, ItemClassName nvarchar(50) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblQcMethod (Display bit NOT NULL DEFAULT 1, QcMethodCode int IDENTITY(1,1) NOT NULL PRIMARY KEY, QcMethodName nvarchar(50) NOT NULL,
    FirstMnemonic nvarchar(20) NULL, SecondMnemonic nvarchar(10) NULL, Remark nvarchar(50) NULL)
GO
CREATE TABLE tblUsers (UserID nvarchar(20) NOT NULL PRIMARY KEY, UserName nvarchar(50) NULL,
    Password nvarchar(50) NULL, UserGroup int NOT NULL DEFAULT 32)
GO
CREATE TABLE tblSysLog (LogID int IDENTITY(1,1) NOT NULL PRIMARY KEY, LogType nvarchar(50) NULL,
    Description nvarchar(500) NULL, Operator nvarchar(50) NULL, Workstation nvarchar(50) NULL,
    LogTime datetime NULL)
GO
CREATE TABLE tblModifyRecord (ID int IDENTITY(1,1) NOT NULL PRIMARY KEY, SpecimenDate datetime NULL,
    SpecimenID nvarchar(50) NULL, Operator nvarchar(50) NULL, Target nvarchar(50) NULL,
    OrignalValue nvarchar(50) NULL, CurrentValue nvarchar(50) NULL, ModifyTime datetime NULL)
GO
CREATE TABLE tblReagentAdmin (ReagentID int IDENTITY(1,1) NOT NULL PRIMARY KEY, ReagentName nvarchar(50) NULL)
GO
CREATE TABLE tblVersion (Version int NOT NULL)
GO
-- Views
CREATE VIEW tblResultInstrument
AS
SELECT DISTINCT Instrument FROM tblPicResult WHERE Instrument IS NOT NULL
GO
CREATE VIEW QcItemsOrderView
AS
SELECT o.ClassCode, i.ItemName, o.ItemID, i.ItemCode, o.QcOrder, o.IsSelected
FROM tblQcItemsOrder AS o INNER JOIN tblInspectItems AS i ON o.ItemID = i.ID
GO
CREATE VIEW PatientHistoryItemsView
AS
SELECT h.ClassCode, i.ItemName, h.ItemID, i.ItemCode, h.IsSelected
FROM tblPatientHistoryItems AS h INNER JOIN tblInspectItems AS i ON h.ItemID = i.ID
GO
CREATE VIEW QcrView
AS
SELECT ID, FileNo, LotNo, QcMonth, Instrument, ItemCode, ItemName, Value, Unit, QcDate, ReceiveTime
FROM tblQcResult
GO
CREATE VIEW QcrAllView
AS
SELECT r.LotNo, r.FileNo, c.ClassCode, c.ExpDate, r.QcDate, DAY(r.QcDate) AS QcDay, r.Value,
    r.Unit AS QrUnit, c.Mean, c.[Range], c.Unit AS QcUnit, r.Instrument, YEAR(r.QcDate) AS QcYear,
    MONTH(r.QcDate) AS QcMonth, r.ItemCode, c.QcLevel, r.ReceiveTime
FROM tblQcResult AS r INNER JOIN tblQcc AS c ON c.FileNo = r.FileNo AND c.LotNo = r.LotNo
    AND c.Instrument = r.Instrument AND c.Name = r.ItemCode
GO
-- One point per day: the last run of the day.
CREATE VIEW QcrDailyView
AS
SELECT * FROM QcrAllView AS a
WHERE a.ReceiveTime = (SELECT MAX(d.ReceiveTime) FROM tblQcResult AS d WHERE d.FileNo = a.FileNo
    AND d.LotNo = a.LotNo AND d.Instrument = a.Instrument AND d.ItemCode = a.ItemCode
    AND DATEDIFF(day, d.QcDate, a.QcDate) = 0)
GO
-- Dictionary procedures (FoundationDataManager): each returns one base table with its key, so that
-- SqlCommandBuilder can derive the INSERT/UPDATE/DELETE commands from the result.
CREATE PROCEDURE InspectItems
AS
SELECT * FROM tblInspectItems
GO
CREATE PROCEDURE Templates
AS
SELECT * FROM tblTemplates
GO
CREATE PROCEDURE TemplateItems
AS
SELECT * FROM tblTemplateItems
GO
CREATE PROCEDURE ItemReference
AS
SELECT * FROM tblRefValue
GO
CREATE PROCEDURE QcItem
AS
SELECT * FROM tblQcItemsOrder
GO
CREATE PROCEDURE Gender
AS
SELECT Display, GenderCode, GenderName, FirstMnemonic, SecondMnemonic, Remark FROM tblGender
GO
CREATE PROCEDURE AgeUnit
AS
SELECT Display, AgeUnitCode, AgeUnitName, FirstMnemonic, SecondMnemonic, Remark FROM tblAgeUnit
GO
CREATE PROCEDURE PatientType
AS
SELECT Display, PatientTypeCode, PatientTypeName, FirstMnemonic, SecondMnemonic, Remark FROM tblPatientType
GO
CREATE PROCEDURE ChargeType
AS
SELECT Display, ChargeTypeCode, ChargeTypeName, FirstMnemonic, SecondMnemonic, Remark FROM tblChargeType
GO
CREATE PROCEDURE Office
AS
SELECT Display, OfficeCode, OfficeName, FirstMnemonic, SecondMnemonic, Remark FROM tblOffice
GO
CREATE PROCEDURE District
AS
SELECT Display, DistrictCode, DistrictName, FirstMnemonic, SecondMnemonic, Remark FROM tblDistrict
GO
CREATE PROCEDURE SpecimenType
AS
SELECT Display, SpecimenTypeCode, SpecimenTypeName, FirstMnemonic, SecondMnemonic, Remark FROM tblSpecimenType
GO
CREATE PROCEDURE SpecimenAppraise
AS
SELECT Display, SpecimenAppraiseCode, SpecimenAppraiseName, FirstMnemonic, SecondMnemonic, Remark FROM tblSpecimenAppraise
GO
CREATE PROCEDURE Doctors
AS
SELECT Display, DoctorCode, DoctorName, FirstMnemonic, SecondMnemonic, Remark FROM tblDoctors
GO
CREATE PROCEDURE Diagnosis
AS
SELECT Display, DiagnosisCode, Diagnosis, FirstMnemonic, SecondMnemonic, Remark FROM tblDiagnosis
GO
CREATE PROCEDURE CommonRemark
AS
SELECT Display, CommonRemarkCode, CommonRemarkName, FirstMnemonic, SecondMnemonic, Remark FROM tblCommonRemark
GO
CREATE PROCEDURE CommonResult
AS
SELECT Display, CommonResultCode, CommonResultName, FirstMnemonic, SecondMnemonic, Remark FROM tblCommonResult
GO
CREATE PROCEDURE CommonUnit
AS
SELECT Display, CommonUnitCode, CommonUnitName, FirstMnemonic, SecondMnemonic, Remark FROM tblCommonUnit
GO
CREATE PROCEDURE ItemClass
AS
SELECT Display, ItemClassCode, ItemClassName, FirstMnemonic, SecondMnemonic, Remark FROM tblItemClass
GO
CREATE PROCEDURE QcMethod
AS
SELECT Display, QcMethodCode, QcMethodName, FirstMnemonic, SecondMnemonic, Remark FROM tblQcMethod
GO
-- Deletes the results inspected between the two times (PeldeRia).
CREATE PROCEDURE DeleteResult
    @StartTime datetime,
    @EndTime datetime
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM tblReport WHERE InspectTime >= @StartTime AND InspectTime < @EndTime
    DELETE FROM tblSpecimenInfo WHERE InspectDate >= @StartTime AND InspectDate < @EndTime
    DELETE FROM tblPicResult WHERE InspectTime >= @StartTime AND InspectTime < @EndTime
    DELETE FROM tblTestResult WHERE InspectTime >= @StartTime AND InspectTime < @EndTime
    DELETE FROM tblAbnormalResult WHERE InspectTime >= @StartTime AND InspectTime < @EndTime
END
GO
-- Empties the result tables (PeldeRia, after a backup).
CREATE PROCEDURE ClearTable
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM tblReport
    DELETE FROM tblSpecimenInfo
    DELETE FROM tblPicResult
    DELETE FROM tblTestResult
    DELETE FROM tblAbnormalResult
END
GO
-- tblReport: one row per specimen and inspect day (the rule Match.cs mirrors in memory).
-- Specimen information saved: link it to the day's report, or start a report with no result yet.
CREATE TRIGGER trSpecimenInfoInsert ON tblSpecimenInfo AFTER INSERT
AS
BEGIN
    SET NOCOUNT ON
    UPDATE tblReport SET HaveSpecimenInfo = 1,
        SpecimenInfoID = (SELECT MAX(i.ID) FROM inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectDate, tblReport.InspectTime) = 0)
    WHERE EXISTS (SELECT * FROM inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectDate, tblReport.InspectTime) = 0)
    INSERT INTO tblReport (SpecimenID, InspectTime, SpecimenInfoID, HaveSpecimenInfo, ResultNum, DisplayTemplate, PrintTemplate)
    SELECT i.SpecimenID, CONVERT(datetime, CONVERT(nvarchar(10), i.InspectDate, 20), 20), i.ID, 1, 0,
        (SELECT MIN(t.TemplateID) FROM tblTemplates AS t WHERE t.IsDefault = 1),
        (SELECT MIN(t.TemplateID) FROM tblTemplates AS t WHERE t.IsDefault = 1)
    FROM inserted AS i
    WHERE i.InspectDate IS NOT NULL AND NOT EXISTS (SELECT * FROM tblReport AS r WHERE r.SpecimenID = i.SpecimenID AND DATEDIFF(day, r.InspectTime, i.InspectDate) = 0)
END
GO
-- Result saved: count it on the day's report and make it the report's result, or start a report without
-- specimen information. The display and print templates follow the result's instrument model: the default set
-- in the template list (tblTemplates.IsDefault), else the model's first template, else its class's default.
CREATE TRIGGER trPicResultInsert ON tblPicResult AFTER INSERT
AS
BEGIN
    SET NOCOUNT ON
    UPDATE tblReport SET IsSended = 1,
        ResultNum = ResultNum + (SELECT COUNT(*) FROM inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0),
        ResultID = (SELECT MAX(i.ID) FROM inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0),
        ReceiveTime = (SELECT MAX(i.ReceiveTime) FROM inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0),
        DisplayTemplate = COALESCE((SELECT MIN(t.TemplateID) FROM tblTemplates AS t, inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0 AND t.TemplateClass = i.InstrumentModel AND t.IsDefault = 1),
            (SELECT MIN(t.TemplateID) FROM tblTemplates AS t, inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0 AND t.TemplateClass = i.InstrumentModel),
            (SELECT MIN(t.TemplateID) FROM tblTemplates AS t, inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0 AND t.IsDefault = 1 AND t.ClassCode = i.ClassCode),
            DisplayTemplate),
        PrintTemplate = COALESCE((SELECT MIN(t.TemplateID) FROM tblTemplates AS t, inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0 AND t.TemplateClass = i.InstrumentModel AND t.IsDefault = 1),
            (SELECT MIN(t.TemplateID) FROM tblTemplates AS t, inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0 AND t.TemplateClass = i.InstrumentModel),
            (SELECT MIN(t.TemplateID) FROM tblTemplates AS t, inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0 AND t.IsDefault = 1 AND t.ClassCode = i.ClassCode),
            PrintTemplate)
    WHERE EXISTS (SELECT * FROM inserted AS i WHERE i.SpecimenID = tblReport.SpecimenID AND DATEDIFF(day, i.InspectTime, tblReport.InspectTime) = 0)
    INSERT INTO tblReport (SpecimenID, InspectTime, ReceiveTime, ResultID, ResultNum, HaveSpecimenInfo, IsSended, DisplayTemplate, PrintTemplate)
    SELECT i.SpecimenID, CONVERT(datetime, CONVERT(nvarchar(10), i.InspectTime, 20), 20), i.ReceiveTime, i.ID, 1, 0, 1,
        COALESCE((SELECT MIN(t.TemplateID) FROM tblTemplates AS t WHERE t.TemplateClass = i.InstrumentModel AND t.IsDefault = 1),
            (SELECT MIN(t.TemplateID) FROM tblTemplates AS t WHERE t.TemplateClass = i.InstrumentModel),
            (SELECT MIN(t.TemplateID) FROM tblTemplates AS t WHERE t.IsDefault = 1 AND t.ClassCode = i.ClassCode)),
        COALESCE((SELECT MIN(t.TemplateID) FROM tblTemplates AS t WHERE t.TemplateClass = i.InstrumentModel AND t.IsDefault = 1),
            (SELECT MIN(t.TemplateID) FROM tblTemplates AS t WHERE t.TemplateClass = i.InstrumentModel),
            (SELECT MIN(t.TemplateID) FROM tblTemplates AS t WHERE t.IsDefault = 1 AND t.ClassCode = i.ClassCode))
    FROM inserted AS i
    WHERE i.InspectTime IS NOT NULL AND NOT EXISTS (SELECT * FROM tblReport AS r WHERE r.SpecimenID = i.SpecimenID AND DATEDIFF(day, r.InspectTime, i.InspectTime) = 0)
END
GO
-- Result saved: specimen information without a reference group gets the active group (Flag) of its species on
-- the result's instrument, which the LIS, the report query and the printed report compare the results with.
CREATE TRIGGER trPicResultRefGroup ON tblPicResult AFTER INSERT
AS
BEGIN
    SET NOCOUNT ON
    UPDATE tblSpecimenInfo SET RefGroupID = (SELECT MIN(g.GroupID) FROM tblRefGroup2 AS g, tblSpecies AS s, tblInstrumentTernimal AS n, inserted AS i
        WHERE g.Flag = 'True' AND g.AnimalID = s.SpeciesCode AND s.SpeciesName = tblSpecimenInfo.Species AND g.InstrumentID = n.InstrumentID
            AND n.InstrumentName = i.InstrumentModel AND i.SpecimenID = tblSpecimenInfo.SpecimenID AND DATEDIFF(day, i.InspectTime, tblSpecimenInfo.InspectDate) = 0)
    WHERE RefGroupID IS NULL AND EXISTS (SELECT * FROM inserted AS i WHERE i.SpecimenID = tblSpecimenInfo.SpecimenID AND DATEDIFF(day, i.InspectTime, tblSpecimenInfo.InspectDate) = 0)
END
GO
-- Report deleted: its specimen information and results go with it.
CREATE TRIGGER trReportDelete ON tblReport AFTER DELETE
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM tblSpecimenInfo WHERE ID IN (SELECT d.SpecimenInfoID FROM deleted AS d)
    DELETE FROM tblPicResult WHERE EXISTS (SELECT * FROM deleted AS d WHERE d.SpecimenID = tblPicResult.SpecimenID AND DATEDIFF(day, d.InspectTime, tblPicResult.InspectTime) = 0)
    DELETE FROM tblTestResult WHERE EXISTS (SELECT * FROM deleted AS d WHERE d.SpecimenID = tblTestResult.SpecimenID AND DATEDIFF(day, d.InspectTime, tblTestResult.InspectTime) = 0)
    DELETE FROM tblAbnormalResult WHERE EXISTS (SELECT * FROM deleted AS d WHERE d.SpecimenID = tblAbnormalResult.SpecimenID AND DATEDIFF(day, d.InspectTime, tblAbnormalResult.InspectTime) = 0)
END
GO
-- Seed rows
INSERT INTO tblVersion (Version) VALUES (1)
GO
INSERT INTO tblUsers (UserID, UserName, Password, UserGroup) VALUES (N'000', N'admin', N'admin', 1)
GO
-- Species in the order of the Species enum (SpeciesCode 1..20)
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Dog', N'DO')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Cat', N'CA')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Horse', N'HO')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Monkey', N'MO')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Ferret', N'FE')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Rat', N'RA')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Mouse', N'MO')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Cow', N'CO')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Llama', N'LL')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Goat', N'GO')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Sheep', N'SH')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Rabbit', N'RA')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Pig', N'PI')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Panda', N'PA')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Red Panda', N'RE')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Camel', N'CA')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Buffalo', N'BU')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Animal1', N'AN')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Animal2', N'AN')
INSERT INTO tblSpecies (Display, SpeciesName, FirstMnemonic) VALUES (1, N'Animal3', N'AN')
GO
INSERT INTO tblInstrumentTernimal (InstrumentID, InstrumentName) VALUES (1, N'BC-2800Vet')
INSERT INTO tblInstrumentTernimal (InstrumentID, InstrumentName) VALUES (2, N'BC-5000Vet')
INSERT INTO tblInstrumentTernimal (InstrumentID, InstrumentName) VALUES (3, N'BC-30Vet')
GO
INSERT INTO tblGender (Display, GenderName, FirstMnemonic) VALUES (1, N'Male', N'M')
INSERT INTO tblGender (Display, GenderName, FirstMnemonic) VALUES (1, N'Female', N'F')
GO
INSERT INTO tblAgeUnit (Display, AgeUnitName, FirstMnemonic) VALUES (1, N'Year', N'Y')
INSERT INTO tblAgeUnit (Display, AgeUnitName, FirstMnemonic) VALUES (1, N'Month', N'M')
INSERT INTO tblAgeUnit (Display, AgeUnitName, FirstMnemonic) VALUES (1, N'Day', N'D')
INSERT INTO tblAgeUnit (Display, AgeUnitName, FirstMnemonic) VALUES (1, N'Hour', N'H')
GO
-- Age bands; units: line 0 year, 1 month, 2 day; gender: line 0 male, 1 female, 2 any
INSERT INTO tblRefGroupAge (GroupName, LowAge, LowAgeUnit, HighAge, HighAgeUnit, Gender, DefaultLowAge, DefaultHighAge) VALUES (0, 14, 0, 150, 0, 0, 14, 150)
INSERT INTO tblRefGroupAge (GroupName, LowAge, LowAgeUnit, HighAge, HighAgeUnit, Gender, DefaultLowAge, DefaultHighAge) VALUES (1, 14, 0, 150, 0, 1, 14, 150)
INSERT INTO tblRefGroupAge (GroupName, LowAge, LowAgeUnit, HighAge, HighAgeUnit, Gender, DefaultLowAge, DefaultHighAge) VALUES (2, 1, 0, 14, 0, 2, 1, 14)
INSERT INTO tblRefGroupAge (GroupName, LowAge, LowAgeUnit, HighAge, HighAgeUnit, Gender, DefaultLowAge, DefaultHighAge) VALUES (3, 28, 2, 1, 0, 2, 28, 1)
INSERT INTO tblRefGroupAge (GroupName, LowAge, LowAgeUnit, HighAge, HighAgeUnit, Gender, DefaultLowAge, DefaultHighAge) VALUES (4, 0, 2, 28, 2, 2, 0, 28)
INSERT INTO tblRefGroupAge (GroupName, LowAge, LowAgeUnit, HighAge, HighAgeUnit, Gender, DefaultLowAge, DefaultHighAge) VALUES (5, 0, 0, 150, 0, 2, 0, 150)
GO
-- Inspect items per analyser model, item codes as AlleNia saves them (ID = row order)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'WBC', N'White Blood Cell count', N'WBC', N'BC-2800Vet', N'10^9/L', N'10^9/L', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Lymph#', N'Lymphocyte count', N'Lymph#', N'BC-2800Vet', N'10^9/L', N'10^9/L', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Mid#', N'Mid-sized cell count', N'Mid#', N'BC-2800Vet', N'10^9/L', N'10^9/L', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Gran#', N'Granulocyte count', N'Gran#', N'BC-2800Vet', N'10^9/L', N'10^9/L', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Lymph%', N'Lymphocyte percentage', N'Lymph%', N'BC-2800Vet', N'%', N'%', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Mid%', N'Mid-sized cell percentage', N'Mid%', N'BC-2800Vet', N'%', N'%', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Gran%', N'Granulocyte percentage', N'Gran%', N'BC-2800Vet', N'%', N'%', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'RBC', N'Red Blood Cell count', N'RBC', N'BC-2800Vet', N'10^12/L', N'10^12/L', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'HGB', N'Hemoglobin', N'HGB', N'BC-2800Vet', N'g/L', N'g/L', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'HCT', N'Hematocrit', N'HCT', N'BC-2800Vet', N'%', N'%', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'MCV', N'Mean Corpuscular Volume', N'MCV', N'BC-2800Vet', N'fL', N'fL', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'MCH', N'Mean Corpuscular Hemoglobin', N'MCH', N'BC-2800Vet', N'pg', N'pg', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'MCHC', N'Mean Corpuscular Hemoglobin Concentration', N'MCHC', N'BC-2800Vet', N'g/L', N'g/L', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'RDW-CV', N'Red Cell Distribution Width CV', N'RDW-CV', N'BC-2800Vet', N'%', N'%', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'RDW-SD', N'Red Cell Distribution Width SD', N'RDW-SD', N'BC-2800Vet', N'fL', N'fL', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'PLT', N'Platelet count', N'PLT', N'BC-2800Vet', N'10^9/L', N'10^9/L', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'MPV', N'Mean Platelet Volume', N'MPV', N'BC-2800Vet', N'fL', N'fL', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'PDW', N'Platelet Distribution Width', N'PDW', N'BC-2800Vet', N'', N'', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'PCT', N'Plateletcrit', N'PCT', N'BC-2800Vet', N'%', N'%', 0, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'WBC', N'White Blood Cell count', N'WBC', N'BC-5000Vet', N'10^9/L', N'10^9/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Neu#', N'Neutrophil count', N'Neu#', N'BC-5000Vet', N'10^9/L', N'10^9/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Lymph#', N'Lymphocyte count', N'Lymph#', N'BC-5000Vet', N'10^9/L', N'10^9/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Mon#', N'Monocyte count', N'Mon#', N'BC-5000Vet', N'10^9/L', N'10^9/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Eos#', N'Eosinophil count', N'Eos#', N'BC-5000Vet', N'10^9/L', N'10^9/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Bas#', N'Basophil count', N'Bas#', N'BC-5000Vet', N'10^9/L', N'10^9/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Neu%', N'Neutrophil percentage', N'Neu%', N'BC-5000Vet', N'%', N'%', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Lymph%', N'Lymphocyte percentage', N'Lymph%', N'BC-5000Vet', N'%', N'%', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Mon%', N'Monocyte percentage', N'Mon%', N'BC-5000Vet', N'%', N'%', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Eos%', N'Eosinophil percentage', N'Eos%', N'BC-5000Vet', N'%', N'%', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'Bas%', N'Basophil percentage', N'Bas%', N'BC-5000Vet', N'%', N'%', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'RBC', N'Red Blood Cell count', N'RBC', N'BC-5000Vet', N'10^12/L', N'10^12/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'HGB', N'Hemoglobin', N'HGB', N'BC-5000Vet', N'g/L', N'g/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'HCT', N'Hematocrit', N'HCT', N'BC-5000Vet', N'%', N'%', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'MCV', N'Mean Corpuscular Volume', N'MCV', N'BC-5000Vet', N'fL', N'fL', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'MCH', N'Mean Corpuscular Hemoglobin', N'MCH', N'BC-5000Vet', N'pg', N'pg', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'MCHC', N'Mean Corpuscular Hemoglobin Concentration', N'MCHC', N'BC-5000Vet', N'g/L', N'g/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'RDW-CV', N'Red Cell Distribution Width CV', N'RDW-CV', N'BC-5000Vet', N'%', N'%', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'RDW-SD', N'Red Cell Distribution Width SD', N'RDW-SD', N'BC-5000Vet', N'fL', N'fL', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'PLT', N'Platelet count', N'PLT', N'BC-5000Vet', N'10^9/L', N'10^9/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'MPV', N'Mean Platelet Volume', N'MPV', N'BC-5000Vet', N'fL', N'fL', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'PDW', N'Platelet Distribution Width', N'PDW', N'BC-5000Vet', N'', N'', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'PCT', N'Plateletcrit', N'PCT', N'BC-5000Vet', N'%', N'%', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'P-LCC', N'Platelet-Large Cell Count', N'P-LCC', N'BC-5000Vet', N'10^9/L', N'10^9/L', 1, 1)
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem) VALUES (N'P-LCR', N'Platelet-Large Cell Ratio', N'P-LCR', N'BC-5000Vet', N'%', N'%', 1, 1)
GO
INSERT INTO tblInspectItems (ItemCode, ItemName, ItemShortName, ClassName, Unit, DefaultUnit, ClassCode, IsSystem)
SELECT ItemCode, ItemName, ItemShortName, N'BC-30Vet', Unit, DefaultUnit, ClassCode, IsSystem FROM tblInspectItems WHERE ClassName = N'BC-5000Vet' ORDER BY ID
GO
-- One template per model; one default per ClassCode
INSERT INTO tblTemplates (TemplateID, IsDefault, TemplateClass, ClassCode, TemplateName, Price, IsSystem) VALUES (1, 1, N'BC-2800Vet', 0, N'CBC 3-part', 30.0, 1)
INSERT INTO tblTemplates (TemplateID, IsDefault, TemplateClass, ClassCode, TemplateName, Price, IsSystem) VALUES (2, 1, N'BC-5000Vet', 1, N'CBC 5-part', 40.0, 1)
INSERT INTO tblTemplates (TemplateID, IsDefault, TemplateClass, ClassCode, TemplateName, Price, IsSystem) VALUES (3, 0, N'BC-30Vet', 1, N'CBC 5-part BC-30Vet', 40.0, 1)
GO
INSERT INTO tblTemplateItems (TemplateID, ItemID, ItemName, ItemCode, PrintOrder)
SELECT t.TemplateID, i.ID, i.ItemName, i.ItemCode, i.ID FROM tblTemplates AS t INNER JOIN tblInspectItems AS i ON i.ClassName = t.TemplateClass
GO
-- QC order and patient-history comparison items: one row per ClassCode and item code
INSERT INTO tblQcItemsOrder (ClassCode, ItemID, QcOrder, IsSelected)
SELECT ClassCode, ID, ID, 1 FROM tblInspectItems WHERE ClassName = N'BC-2800Vet' OR ClassName = N'BC-5000Vet'
GO
INSERT INTO tblPatientHistoryItems (ClassCode, ItemID, IsSelected)
SELECT ClassCode, ID, 1 FROM tblInspectItems WHERE ClassName = N'BC-2800Vet' OR ClassName = N'BC-5000Vet'
GO
-- Reference groups: one active group per species and instrument
INSERT INTO tblRefGroup2 (GroupName, AnimalID, InstrumentID, Flag)
SELECT N'Reference1', s.SpeciesCode, n.InstrumentID, N'True' FROM tblInstrumentTernimal AS n, tblSpecies AS s
GO
-- Reference ranges of the Dog groups, copied to the other species
INSERT INTO tblRefValue (ItemID, ItemCode, GroupID, Low, High, DefaultLow, DefaultHigh)
SELECT i.ID, i.ItemCode, g.GroupID, NULL, NULL, NULL, NULL
FROM tblInspectItems AS i INNER JOIN tblInstrumentTernimal AS n ON n.InstrumentName = i.ClassName
    INNER JOIN tblRefGroup2 AS g ON g.InstrumentID = n.InstrumentID AND g.AnimalID = 1
GO
UPDATE tblRefValue SET Low = 0.0, High = 0.1, DefaultLow = 0.0, DefaultHigh = 0.1 WHERE ItemCode = N'Bas#'
UPDATE tblRefValue SET Low = 0.0, High = 1.0, DefaultLow = 0.0, DefaultHigh = 1.0 WHERE ItemCode = N'Bas%'
UPDATE tblRefValue SET Low = 0.1, High = 1.25, DefaultLow = 0.1, DefaultHigh = 1.25 WHERE ItemCode = N'Eos#'
UPDATE tblRefValue SET Low = 2.0, High = 10.0, DefaultLow = 2.0, DefaultHigh = 10.0 WHERE ItemCode = N'Eos%'
UPDATE tblRefValue SET Low = 4.0, High = 12.6, DefaultLow = 4.0, DefaultHigh = 12.6 WHERE ItemCode = N'Gran#'
UPDATE tblRefValue SET Low = 60.0, High = 83.0, DefaultLow = 60.0, DefaultHigh = 83.0 WHERE ItemCode = N'Gran%'
UPDATE tblRefValue SET Low = 39.0, High = 56.0, DefaultLow = 39.0, DefaultHigh = 56.0 WHERE ItemCode = N'HCT'
UPDATE tblRefValue SET Low = 110.0, High = 190.0, DefaultLow = 110.0, DefaultHigh = 190.0 WHERE ItemCode = N'HGB'
UPDATE tblRefValue SET Low = 0.8, High = 5.1, DefaultLow = 0.8, DefaultHigh = 5.1 WHERE ItemCode = N'Lymph#'
UPDATE tblRefValue SET Low = 12.0, High = 30.0, DefaultLow = 12.0, DefaultHigh = 30.0 WHERE ItemCode = N'Lymph%'
UPDATE tblRefValue SET Low = 20.0, High = 25.0, DefaultLow = 20.0, DefaultHigh = 25.0 WHERE ItemCode = N'MCH'
UPDATE tblRefValue SET Low = 300.0, High = 380.0, DefaultLow = 300.0, DefaultHigh = 380.0 WHERE ItemCode = N'MCHC'
UPDATE tblRefValue SET Low = 62.0, High = 72.0, DefaultLow = 62.0, DefaultHigh = 72.0 WHERE ItemCode = N'MCV'
UPDATE tblRefValue SET Low = 7.0, High = 12.9, DefaultLow = 7.0, DefaultHigh = 12.9 WHERE ItemCode = N'MPV'
UPDATE tblRefValue SET Low = 0.0, High = 1.8, DefaultLow = 0.0, DefaultHigh = 1.8 WHERE ItemCode = N'Mid#'
UPDATE tblRefValue SET Low = 2.0, High = 9.0, DefaultLow = 2.0, DefaultHigh = 9.0 WHERE ItemCode = N'Mid%'
UPDATE tblRefValue SET Low = 0.15, High = 1.35, DefaultLow = 0.15, DefaultHigh = 1.35 WHERE ItemCode = N'Mon#'
UPDATE tblRefValue SET Low = 3.0, High = 10.0, DefaultLow = 3.0, DefaultHigh = 10.0 WHERE ItemCode = N'Mon%'
UPDATE tblRefValue SET Low = 3.0, High = 11.5, DefaultLow = 3.0, DefaultHigh = 11.5 WHERE ItemCode = N'Neu#'
UPDATE tblRefValue SET Low = 60.0, High = 77.0, DefaultLow = 60.0, DefaultHigh = 77.0 WHERE ItemCode = N'Neu%'
UPDATE tblRefValue SET Low = 13.0, High = 129.0, DefaultLow = 13.0, DefaultHigh = 129.0 WHERE ItemCode = N'P-LCC'
UPDATE tblRefValue SET Low = 13.0, High = 43.0, DefaultLow = 13.0, DefaultHigh = 43.0 WHERE ItemCode = N'P-LCR'
UPDATE tblRefValue SET Low = 0.1, High = 0.5, DefaultLow = 0.1, DefaultHigh = 0.5 WHERE ItemCode = N'PCT'
UPDATE tblRefValue SET Low = 10.0, High = 18.0, DefaultLow = 10.0, DefaultHigh = 18.0 WHERE ItemCode = N'PDW'
UPDATE tblRefValue SET Low = 117.0, High = 460.0, DefaultLow = 117.0, DefaultHigh = 460.0 WHERE ItemCode = N'PLT'
UPDATE tblRefValue SET Low = 5.5, High = 8.5, DefaultLow = 5.5, DefaultHigh = 8.5 WHERE ItemCode = N'RBC'
UPDATE tblRefValue SET Low = 11.0, High = 15.5, DefaultLow = 11.0, DefaultHigh = 15.5 WHERE ItemCode = N'RDW-CV'
UPDATE tblRefValue SET Low = 35.0, High = 56.0, DefaultLow = 35.0, DefaultHigh = 56.0 WHERE ItemCode = N'RDW-SD'
UPDATE tblRefValue SET Low = 6.0, High = 17.0, DefaultLow = 6.0, DefaultHigh = 17.0 WHERE ItemCode = N'WBC'
GO
INSERT INTO tblRefValue (ItemID, ItemCode, GroupID, Low, High, DefaultLow, DefaultHigh)
SELECT v.ItemID, v.ItemCode, g.GroupID, v.Low, v.High, v.DefaultLow, v.DefaultHigh
FROM tblRefValue AS v INNER JOIN tblRefGroup2 AS d ON d.GroupID = v.GroupID AND d.AnimalID = 1
    INNER JOIN tblRefGroup2 AS g ON g.InstrumentID = d.InstrumentID AND g.AnimalID <> 1
GO
