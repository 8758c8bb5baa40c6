-- QuavitoLis update: brings a restored or attached QuavitoLis database to the current schema
-- (Quavito.DAL/AppFiles/Data/QuavitoLis.sql). Run as one batch after a restore (PeldeRia BusyProcess) and by
-- the installers; it can run any number of times: every view, stored procedure and trigger is dropped and
-- created again as the current schema has it, and tblVersion holds the current version.
-- It holds no text values, so the English and the Chinese update (QuavitoLisUpdateEnglish.sql /
-- QuavitoLisUpdate.sql) are this one file, embedded under both names.
USE [QuavitoLis]
IF OBJECT_ID(N'tblResultInstrument') IS NOT NULL DROP VIEW tblResultInstrument
EXEC (N'CREATE VIEW tblResultInstrument
AS
SELECT DISTINCT Instrument FROM tblPicResult WHERE Instrument IS NOT NULL')
IF OBJECT_ID(N'QcItemsOrderView') IS NOT NULL DROP VIEW QcItemsOrderView
EXEC (N'CREATE VIEW QcItemsOrderView
AS
SELECT o.ClassCode, i.ItemName, o.ItemID, i.ItemCode, o.QcOrder, o.IsSelected
FROM tblQcItemsOrder AS o INNER JOIN tblInspectItems AS i ON o.ItemID = i.ID')
IF OBJECT_ID(N'PatientHistoryItemsView') IS NOT NULL DROP VIEW PatientHistoryItemsView
EXEC (N'CREATE VIEW PatientHistoryItemsView
AS
SELECT h.ClassCode, i.ItemName, h.ItemID, i.ItemCode, h.IsSelected
FROM tblPatientHistoryItems AS h INNER JOIN tblInspectItems AS i ON h.ItemID = i.ID')
IF OBJECT_ID(N'QcrView') IS NOT NULL DROP VIEW QcrView
EXEC (N'CREATE VIEW QcrView
AS
SELECT ID, FileNo, LotNo, QcMonth, Instrument, ItemCode, ItemName, Value, Unit, QcDate, ReceiveTime
FROM tblQcResult')
IF OBJECT_ID(N'QcrAllView') IS NOT NULL DROP VIEW QcrAllView
EXEC (N'CREATE VIEW QcrAllView
AS
SELECT r.LotNo, r.FileNo, c.ClassCode, c.ExpDate, r.QcDate, DAY(r.QcDate) AS QcDay, r.Value,
    r.Unit AS QrUnit, c.Mean, c.[Range], c.Unit AS QcUnit, r.Instrument, YEAR(r.QcDate) AS QcYear,
    MONTH(r.QcDate) AS QcMonth, r.ItemCode, c.QcLevel, r.ReceiveTime
FROM tblQcResult AS r INNER JOIN tblQcc AS c ON c.FileNo = r.FileNo AND c.LotNo = r.LotNo
    AND c.Instrument = r.Instrument AND c.Name = r.ItemCode')
IF OBJECT_ID(N'QcrDailyView') IS NOT NULL DROP VIEW QcrDailyView
EXEC (N'CREATE VIEW QcrDailyView
AS
SELECT * FROM QcrAllView AS a
WHERE a.ReceiveTime = (SELECT MAX(d.ReceiveTime) FROM tblQcResult AS d WHERE d.FileNo = a.FileNo
    AND d.LotNo = a.LotNo AND d.Instrument = a.Instrument AND d.ItemCode = a.ItemCode
    AND DATEDIFF(day, d.QcDate, a.QcDate) = 0)')
IF OBJECT_ID(N'InspectItems') IS NOT NULL DROP PROCEDURE InspectItems
EXEC (N'CREATE PROCEDURE InspectItems
AS
SELECT * FROM tblInspectItems')
IF OBJECT_ID(N'Templates') IS NOT NULL DROP PROCEDURE Templates
EXEC (N'CREATE PROCEDURE Templates
AS
SELECT * FROM tblTemplates')
IF OBJECT_ID(N'TemplateItems') IS NOT NULL DROP PROCEDURE TemplateItems
EXEC (N'CREATE PROCEDURE TemplateItems
AS
SELECT * FROM tblTemplateItems')
IF OBJECT_ID(N'ItemReference') IS NOT NULL DROP PROCEDURE ItemReference
EXEC (N'CREATE PROCEDURE ItemReference
AS
SELECT * FROM tblRefValue')
IF OBJECT_ID(N'QcItem') IS NOT NULL DROP PROCEDURE QcItem
EXEC (N'CREATE PROCEDURE QcItem
AS
SELECT * FROM tblQcItemsOrder')
IF OBJECT_ID(N'Gender') IS NOT NULL DROP PROCEDURE Gender
EXEC (N'CREATE PROCEDURE Gender
AS
SELECT Display, GenderCode, GenderName, FirstMnemonic, SecondMnemonic, Remark FROM tblGender')
IF OBJECT_ID(N'AgeUnit') IS NOT NULL DROP PROCEDURE AgeUnit
EXEC (N'CREATE PROCEDURE AgeUnit
AS
SELECT Display, AgeUnitCode, AgeUnitName, FirstMnemonic, SecondMnemonic, Remark FROM tblAgeUnit')
IF OBJECT_ID(N'PatientType') IS NOT NULL DROP PROCEDURE PatientType
EXEC (N'CREATE PROCEDURE PatientType
AS
SELECT Display, PatientTypeCode, PatientTypeName, FirstMnemonic, SecondMnemonic, Remark FROM tblPatientType')
IF OBJECT_ID(N'ChargeType') IS NOT NULL DROP PROCEDURE ChargeType
EXEC (N'CREATE PROCEDURE ChargeType
AS
SELECT Display, ChargeTypeCode, ChargeTypeName, FirstMnemonic, SecondMnemonic, Remark FROM tblChargeType')
IF OBJECT_ID(N'Office') IS NOT NULL DROP PROCEDURE Office
EXEC (N'CREATE PROCEDURE Office
AS
SELECT Display, OfficeCode, OfficeName, FirstMnemonic, SecondMnemonic, Remark FROM tblOffice')
IF OBJECT_ID(N'District') IS NOT NULL DROP PROCEDURE District
EXEC (N'CREATE PROCEDURE District
AS
SELECT Display, DistrictCode, DistrictName, FirstMnemonic, SecondMnemonic, Remark FROM tblDistrict')
IF OBJECT_ID(N'SpecimenType') IS NOT NULL DROP PROCEDURE SpecimenType
EXEC (N'CREATE PROCEDURE SpecimenType
AS
SELECT Display, SpecimenTypeCode, SpecimenTypeName, FirstMnemonic, SecondMnemonic, Remark FROM tblSpecimenType')
IF OBJECT_ID(N'SpecimenAppraise') IS NOT NULL DROP PROCEDURE SpecimenAppraise
EXEC (N'CREATE PROCEDURE SpecimenAppraise
AS
SELECT Display, SpecimenAppraiseCode, SpecimenAppraiseName, FirstMnemonic, SecondMnemonic, Remark FROM tblSpecimenAppraise')
IF OBJECT_ID(N'Doctors') IS NOT NULL DROP PROCEDURE Doctors
EXEC (N'CREATE PROCEDURE Doctors
AS
SELECT Display, DoctorCode, DoctorName, FirstMnemonic, SecondMnemonic, Remark FROM tblDoctors')
IF OBJECT_ID(N'Diagnosis') IS NOT NULL DROP PROCEDURE Diagnosis
EXEC (N'CREATE PROCEDURE Diagnosis
AS
SELECT Display, DiagnosisCode, Diagnosis, FirstMnemonic, SecondMnemonic, Remark FROM tblDiagnosis')
IF OBJECT_ID(N'CommonRemark') IS NOT NULL DROP PROCEDURE CommonRemark
EXEC (N'CREATE PROCEDURE CommonRemark
AS
SELECT Display, CommonRemarkCode, CommonRemarkName, FirstMnemonic, SecondMnemonic, Remark FROM tblCommonRemark')
IF OBJECT_ID(N'CommonResult') IS NOT NULL DROP PROCEDURE CommonResult
EXEC (N'CREATE PROCEDURE CommonResult
AS
SELECT Display, CommonResultCode, CommonResultName, FirstMnemonic, SecondMnemonic, Remark FROM tblCommonResult')
IF OBJECT_ID(N'CommonUnit') IS NOT NULL DROP PROCEDURE CommonUnit
EXEC (N'CREATE PROCEDURE CommonUnit
AS
SELECT Display, CommonUnitCode, CommonUnitName, FirstMnemonic, SecondMnemonic, Remark FROM tblCommonUnit')
IF OBJECT_ID(N'ItemClass') IS NOT NULL DROP PROCEDURE ItemClass
EXEC (N'CREATE PROCEDURE ItemClass
AS
SELECT Display, ItemClassCode, ItemClassName, FirstMnemonic, SecondMnemonic, Remark FROM tblItemClass')
IF OBJECT_ID(N'QcMethod') IS NOT NULL DROP PROCEDURE QcMethod
EXEC (N'CREATE PROCEDURE QcMethod
AS
SELECT Display, QcMethodCode, QcMethodName, FirstMnemonic, SecondMnemonic, Remark FROM tblQcMethod')
IF OBJECT_ID(N'DeleteResult') IS NOT NULL DROP PROCEDURE DeleteResult
EXEC (N'CREATE PROCEDURE DeleteResult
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
END')
IF OBJECT_ID(N'ClearTable') IS NOT NULL DROP PROCEDURE ClearTable
EXEC (N'CREATE PROCEDURE ClearTable
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM tblReport
    DELETE FROM tblSpecimenInfo
    DELETE FROM tblPicResult
    DELETE FROM tblTestResult
    DELETE FROM tblAbnormalResult
END')
IF OBJECT_ID(N'trSpecimenInfoInsert') IS NOT NULL DROP TRIGGER trSpecimenInfoInsert
EXEC (N'CREATE TRIGGER trSpecimenInfoInsert ON tblSpecimenInfo AFTER INSERT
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
END')
IF OBJECT_ID(N'trPicResultInsert') IS NOT NULL DROP TRIGGER trPicResultInsert
EXEC (N'CREATE TRIGGER trPicResultInsert ON tblPicResult AFTER INSERT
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
END')
IF OBJECT_ID(N'trPicResultRefGroup') IS NOT NULL DROP TRIGGER trPicResultRefGroup
EXEC (N'CREATE TRIGGER trPicResultRefGroup ON tblPicResult AFTER INSERT
AS
BEGIN
    SET NOCOUNT ON
    UPDATE tblSpecimenInfo SET RefGroupID = (SELECT MIN(g.GroupID) FROM tblRefGroup2 AS g, tblSpecies AS s, tblInstrumentTernimal AS n, inserted AS i
        WHERE g.Flag = ''True'' AND g.AnimalID = s.SpeciesCode AND s.SpeciesName = tblSpecimenInfo.Species AND g.InstrumentID = n.InstrumentID
            AND n.InstrumentName = i.InstrumentModel AND i.SpecimenID = tblSpecimenInfo.SpecimenID AND DATEDIFF(day, i.InspectTime, tblSpecimenInfo.InspectDate) = 0)
    WHERE RefGroupID IS NULL AND EXISTS (SELECT * FROM inserted AS i WHERE i.SpecimenID = tblSpecimenInfo.SpecimenID AND DATEDIFF(day, i.InspectTime, tblSpecimenInfo.InspectDate) = 0)
END')
IF OBJECT_ID(N'trReportDelete') IS NOT NULL DROP TRIGGER trReportDelete
EXEC (N'CREATE TRIGGER trReportDelete ON tblReport AFTER DELETE
AS
BEGIN
    SET NOCOUNT ON
    DELETE FROM tblSpecimenInfo WHERE ID IN (SELECT d.SpecimenInfoID FROM deleted AS d)
    DELETE FROM tblPicResult WHERE EXISTS (SELECT * FROM deleted AS d WHERE d.SpecimenID = tblPicResult.SpecimenID AND DATEDIFF(day, d.InspectTime, tblPicResult.InspectTime) = 0)
    DELETE FROM tblTestResult WHERE EXISTS (SELECT * FROM deleted AS d WHERE d.SpecimenID = tblTestResult.SpecimenID AND DATEDIFF(day, d.InspectTime, tblTestResult.InspectTime) = 0)
    DELETE FROM tblAbnormalResult WHERE EXISTS (SELECT * FROM deleted AS d WHERE d.SpecimenID = tblAbnormalResult.SpecimenID AND DATEDIFF(day, d.InspectTime, tblAbnormalResult.InspectTime) = 0)
END')
IF NOT EXISTS (SELECT * FROM tblVersion) INSERT INTO tblVersion (Version) VALUES (1)
UPDATE tblVersion SET Version = 1
