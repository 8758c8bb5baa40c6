/*
 * Stores decoded analyser records in the database: sample and patient details, CBC parameter
 * values, histogram and scatter data, alert bit fields, histogram warning flags, and
 * quality-control targets and results. Most public Save methods get a DAL data manager for one
 * table from DataManagerFactroy, build a List<FieldValue> of column names and bound DbParameters
 * through a PrepareList helper, and call SyncInsert, SyncUpdate or SyncDelete with the transaction
 * held in this.trans. Callers must construct the manager, call Open, make their Save calls, then
 * Commit or Rollback, and finally Close. Overloads exist for each record family (the 15ID, XXID
 * and Common record types), and existence checks such as IsSampleExist, IsQccExist and IsQcrExist
 * decide whether a record is inserted, updated or skipped. Shared helpers parse numbers and times,
 * widen raw histogram bytes to four-byte ints, and compress binary blobs before binding.
 */
using Quavito.DAL;
// The 15ID record types are nested in the MidCommLib_15ID class, so they are named one by one
// (PatientInfo and Histogram are also DAL names).
using SampleInfo = Quavito.MidCommLib.MidCommLib_15ID.SampleInfo;
using PatientInfo = Quavito.MidCommLib.MidCommLib_15ID.PatientInfo;
using Parameter = Quavito.MidCommLib.MidCommLib_15ID.Parameter;
using Parameters = Quavito.MidCommLib.MidCommLib_15ID.Parameters;
using Histogram = Quavito.MidCommLib.MidCommLib_15ID.Histogram;
using WbcHistogram = Quavito.MidCommLib.MidCommLib_15ID.WbcHistogram;
using HistWaring = Quavito.MidCommLib.MidCommLib_15ID.HistWaring;
using Scatter = Quavito.MidCommLib.MidCommLib_15ID.Scatter;
using Total = Quavito.MidCommLib.MidCommLib_15ID.Total;
using AbnomalAlertBYTE = Quavito.MidCommLib.MidCommLib_15ID.AbnomalAlertBYTE;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Quavito.AlleNia
{
    /// <summary>
    /// 中大型数据管理器，负责识别标本数据，病例数据，结果数据，质评数据的入数据库及转换处理.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Whitelist of quality-control item names stored for five-part results, and for any class
        /// code that is not three-part. Membership is tested with List.Contains, so a name must
        /// match exactly, including case and symbols such as '#', '%' and "(W)". This list only
        /// limits which items are stored. Where an order list such as GetQcParaOrder is used, that
        /// list sets the insert order, and the order here has no effect.
        /// </summary>
        private List<string> FivePartDiffQcParams = new List<string>(new string[] { "WBC", "Neu#", "Lymph#", "Mon#", "Eos#", "Bas#", "Neu%", "Lymph%", "Mon%", "Eos%", "Bas%", "RBC", "HGB", "HCT", "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD", "PLT", "MPV", "PDW", "PCT", "GRAN-X", "GRAN-Y", "GRAN-Y(W)", "WBC/BA-X", "WBC/BA-Y", "P-LCC", "P-LCR" , "Eos_P"});
        /// <summary>
        /// Three-part whitelist used by the 15ID and Common overloads when the class code is
        /// C3Diff. It spells the granulocyte items "GRAN#" and "GRAN%" in capitals, so an item
        /// named "Gran#" is filtered out wherever this list is used.
        /// </summary>
        private List<string> ThreePartDiffQcParams = new List<string>(new string[]{"WBC", "Lymph#", "Lymph%", "GRAN#", "GRAN%", "HGB", "RBC", "HCT", "MCV", "MCH", "MCHC", "PLT"});
        /// <summary>
        /// Three-part whitelist used only by the XXID SaveQcc and SaveQcr overloads. It differs
        /// from ThreePartDiffQcParams only in the granulocyte spelling "Gran#" and "Gran%", so the
        /// XXID paths accept that spelling and reject the capitalised one.
        /// </summary>
        private List<string> ThreePartDiffQcParams_XXID = new List<string>(new string[]{"WBC", "Lymph#", "Lymph%", "Gran#", "Gran%", "HGB", "RBC", "HCT", "MCV", "MCH", "MCHC", "PLT"});

        /// <summary>
        /// Connection owned by this manager. It is created in the constructor, opened in Open and
        /// disposed in Close. The DAL Sync calls receive only the transaction started on it, never
        /// the connection itself.
        /// </summary>
        private DbConnection coon;
        /// <summary>
        /// Transaction shared by every insert, update and delete in this class. It stays null until
        /// Open succeeds, and Commit and Rollback test for that. Of the existence checks, only
        /// IsQcrExist passes it to its query. IsSampleExist and IsQccExist query without it.
        /// </summary>
        private DbTransaction trans;
        private byte[] histIntBytes;
        /// <summary>
        /// Source of unit text by item name. The XXID test-result, control-target and
        /// control-result builders take the Unit column from defUnit.GetUnit and not from the
        /// record they are given. Other record families store the unit that arrives with the
        /// record.
        /// </summary>
        private DefaultUnit defUnit;

        /// <summary>
        /// 显示 Cbc 项目配置.
        /// </summary>
        private CBCDisplayedItem cbcDisItem;

        /// <summary>
        /// 数据管理器构造器，负责初始化链接，交易处理，默认单位等；
        /// </summary>
        public DataManager()
        {
            // Only creates the connection; Open must be called before any Save so that this.trans
            // is set.
            this.coon = DataAccess.CreateConnection();
            this.defUnit = new DefaultUnit();
            // Created once per manager and consulted by both CBC test-result builders whenever the
            // analysis mode is "1". It decides which items keep their values and which are
            // blanked.
            this.cbcDisItem = new CBCDisplayedItem();
        }

        /// <summary>
        /// 打开连接，开启交易；
        /// </summary>
        public void Open()
        {
            // The connection must be open before BeginTransaction can start a transaction on it.
            // Calling Open is therefore the step that makes this.trans usable by every Save
            // method.
            this.coon.Open();
            // Serializable holds range locks until Commit or Rollback. A caller that keeps the
            // manager open blocks other writers on the rows it has read.
            this.trans = this.coon.BeginTransaction(System.Data.IsolationLevel.Serializable);
            // Checked because the DAL gives no guarantee of a non-null transaction. Every Save
            // call passes this.trans.
            if (this.trans == null)
            {
                // When this throws, the connection has already been opened by the line above.
                // Close still has to be called to release it.
                throw new TransactionNullException("Begin Transaction Failed.");
            }
        }

        /// <summary>
        /// 提交交易；
        /// </summary>
        public void Commit()
        {
            // Commit and Rollback do nothing when Open was never called.
            if (this.trans != null)
            {
                // Makes permanent, as one unit, every write done through this manager since Open.
                // That includes the delete-then-insert sequences of the SaveQcc overloads, whose
                // deletes would otherwise be undone together with their inserts.
                this.trans.Commit();
            }
        }

        /// <summary>
        /// 回滚交易；
        /// </summary>
        public void Rollback()
        {
            if (this.trans != null)
            {
                // Discards every write since Open. A caller that rolls back after a failure part
                // way through a multi-row save, such as the loop of test-result inserts, keeps
                // none of that save's rows and none of the earlier saves made in the same
                // transaction.
                this.trans.Rollback();
            }
        }

        /// <summary>
        /// 关闭链接；
        /// </summary>
        public void Close()
        {
            // Disposing the connection ends any transaction still open on it. Commit must come
            // first to keep the writes.
            this.coon.Dispose();
        }

        /// <summary>
        /// 存储直方图3数据.
        /// </summary>
        public void SaveWbcHistogram(SampleInfo sampleInfo, WbcHistogram wbcHist, DateTime recvTime)
        {
            // Each Save method creates its own DAL manager from the factory, and the
            // ComplexDataEnum value picks the table it works on. Nothing is cached between calls,
            // so managers are cheap to request per operation.
            DAL.IDataManager dataManager = DAL.DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult);

            DbParameter param1 = DataAccess.CreateParameter();
            param1.DbType = System.Data.DbType.String;
            param1.ParameterName = "@SpecimenID";
            // Trimmed in the same way as the SpecimenID written by the picture-row insert
            // builders, so the update condition compares like with like.
            param1.Value = sampleInfo.SampleId.Trim();

            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@ReceiveTime";
            param2.DbType = System.Data.DbType.DateTime;
            // Bound as DbType.DateTime, so the condition compares date and time values, not their
            // text forms.
            param2.Value = recvTime;

            // Updates the picture row matched by SpecimenID and ReceiveTime. That row must already
            // exist with the same recvTime, because no row is inserted here.
            dataManager.SyncUpdate(this.trans, PrepareListForWbcHistogramUpdate(wbcHist), "SpecimenID=@SpecimenID and ReceiveTime=@ReceiveTime", param1, param2);
        }

        /// <summary>
        /// 识别直方图二进制数据.
        /// </summary>
        public void SavePicResult(SampleInfo sampleInfo, Parameters param, Histogram rbcHist, Histogram pltHist, Scatter sctBaso,
        Scatter sctDiff, byte[] bmpBaso, byte[] bmpDiff, Total total, string instrumentName, string instrumentModel, DateTime recvTime, ClassCode threeOrFive, ProtocolType protocol)
        {
            // No existence check is made. Each call adds a new picture row even when one for the
            // same sample and receive time is already stored.
            DAL.IDataManager dataManager = DAL.DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult);

            // The builder reads the histograms, scatter data, bitmaps and totals, decides the
            // picture format and fills in the mode texts. See the matching
            // PrepareListForPicResultInsert overload for those rules.
            dataManager.SyncInsert(this.trans, PrepareListForPicResultInsert(sampleInfo, param, rbcHist, pltHist, sctBaso, sctDiff, bmpBaso, bmpDiff, total, instrumentName, instrumentModel, recvTime, threeOrFive, protocol));
        }

        /// <summary>
        /// 识别 CBC 数据.
        /// </summary>
        public void SaveTestResult(SampleInfo sampleInfo, Parameters param, int arrayLen, DateTime recvTime, ClassCode threeOrFive)
        {
            // One tblTestResult row is inserted for each stored parameter. Each row is built
            // separately by PrepareListForTestResultInsert, so rows share no parameter objects.
            DAL.IDataManager dataManager = DAL.DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblTestResult);
            int arrayIndex = 0;
            // Counts the empty slots skipped. Together with arrayIndex it gives the source
            // position, and the loop also stops when that position reaches param.Length. Fewer
            // than arrayLen rows are stored if the array runs out. Example: Length 3, arrayLen 5,
            // values "1", "" and "2" store two rows and stop at the end of the array.
            int skipIndex = 0;
            // Walks the source array until arrayLen non-empty values have been stored. skipIndex
            // counts the empty entries passed over, so arrayLen counts stored rows, not source
            // slots. Example: Val values "4.5", "", "3.1" with arrayLen 2 store slots 0 and 2, and
            // skipIndex ends at 1.
            while (arrayIndex < arrayLen && arrayIndex + skipIndex < param.Length)
            {
                // The test is an exact comparison with the empty string. A value made only of
                // spaces counts as non-empty and is stored, and its StrToDouble result becomes the
                // -2 marker.
                if (param[arrayIndex + skipIndex].Val != "")
                {
                    // Rows are inserted one at a time inside this.trans. If one insert throws, the
                    // rows already written by this call stay pending in the transaction until the
                    // caller commits or rolls back.
                    dataManager.SyncInsert(this.trans, PrepareListForTestResultInsert(sampleInfo, param[arrayIndex + skipIndex], recvTime, threeOrFive));
                    arrayIndex++;
                }
                else
                {
                    skipIndex++;
                }
            }
        }

        /// <summary>
        /// 识别 CBC 数据（三分类仪器）.
        /// </summary>
        public void SaveTestResult(MidCommLib.MidCommLib_XXID.SampleInfo sampleInfo, MidCommLib.MidCommLib_XXID.Parameters param, int arrayLen, DateTime recvTime)
        {
            // Unlike the 15ID overload, arrayLen here counts source slots, not stored rows.
            // Entries are skipped when their Name is empty, not when their value is empty.
            // Example: arrayLen 3 with names "WBC", "" and "RBC" stores two rows. An entry with a
            // name but no value is still stored.
            DAL.IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblTestResult);
            for (int index = 0; index < arrayLen; index++)
            {
                if (!string.IsNullOrEmpty(param[index].Name))
                {
                    // The class code is fixed to three-part inside the builder, which is why this
                    // overload takes no ClassCode argument.
                    dataManager.SyncInsert(this.trans, PrepareListForTestResultInsert(sampleInfo, param[index], recvTime));
                }
            }
        }

        /// <summary>
        /// 识别直方图数据（三分类仪器）.
        /// </summary>
        public void SavePicResult(MidCommLib.MidCommLib_XXID.SampleInfo sampleInfo, MidCommLib.MidCommLib_XXID.Parameters param, MidCommLib.MidCommLib_XXID.LRegion lRegion, MidCommLib.MidCommLib_XXID.Histogram wbcHist, MidCommLib.MidCommLib_XXID.Histogram rbcHist, MidCommLib.MidCommLib_XXID.Histogram pltHist, string instrumentName, string instrumentModel, string animalType, DateTime recvTime, ProtocolType protocol)
        {
            DAL.IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult);

            // The region boundaries, the three histograms and the WBC, RBC and PLT values used for
            // the totals all go into one picture row. No existence check is made first.
            dataManager.SyncInsert(this.trans, PrepareListForPicResultInsert(sampleInfo, param, lRegion, wbcHist, rbcHist, pltHist, instrumentName, instrumentModel, animalType, recvTime, protocol));
        }

        /// <summary>
        /// 保存直方图告警（三分类仪器）.
        /// </summary>
        public void SaveAbnormalFlag(MidCommLib.MidCommLib_XXID.SampleInfo sampleInfo, MidCommLib.MidCommLib_XXID.HistWaring histWarning, DateTime recvTime)
        {
            // Warnings are stored as separate rows in the abnormal-flag table, one for each
            // non-zero field, and these rows have no AbnormalName column. When every field is
            // zero, nothing is inserted.
            DAL.IDataManager abnormalFlagDataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblResultAbnormalFlag);

            // Each non-zero histogram warning adds one row, with the warning code stored as the
            // flag text.
            if (histWarning.R1 != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "R1", recvTime));
            }
            if (histWarning.R2 != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "R2", recvTime));
            }
            if (histWarning.R3 != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "R3", recvTime));
            }
            if (histWarning.R4 != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "R4", recvTime));
            }
            if (histWarning.Rm != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "Rm", recvTime));
            }
            if (histWarning.Pm != 0)
            {
                // Pm, Pl and Ps are filed under the "PLT" kind. The five R codes above are filed
                // under "WBC", so a reader can group the flags by kind.
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "PLT", "Pm", recvTime));
            }
            if (histWarning.Pl != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "PLT", "Pl", recvTime));
            }
            if (histWarning.Ps != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "PLT", "Ps", recvTime));
            }
        }

        /// <summary>
        /// 保存直方图告警.
        /// </summary>
        public void SaveAbnormalFlag3_15(SampleInfo sampleInfo, HistWaring histWarning, DateTime recvTime)
        {
            // Same flag-to-row mapping as the XXID SaveAbnormalFlag, applied to the 15ID record
            // types. Each non-zero field adds one row, with the code as AbnormalText and no
            // AbnormalName.
            DAL.IDataManager abnormalFlagDataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblResultAbnormalFlag);

            if (histWarning.R1 != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "R1", recvTime));
            }
            if (histWarning.R2 != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "R2", recvTime));
            }
            if (histWarning.R3 != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "R3", recvTime));
            }
            if (histWarning.R4 != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "R4", recvTime));
            }
            if (histWarning.Rm != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "WBC", "Rm", recvTime));
            }
            if (histWarning.Pm != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "PLT", "Pm", recvTime));
            }
            if (histWarning.Pl != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "PLT", "Pl", recvTime));
            }
            if (histWarning.Ps != 0)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlag(sampleInfo, "PLT", "Ps", recvTime));
            }
        }

        /// <summary>
        /// 保存标本的动物种类；标本已存在时只更新种类.
        /// </summary>
        public void SaveAnimalType(string sampleId, string strTestTime, int animalType)
        {
            // Collects the columns to write. The update branch adds only Species. The insert
            // branch adds the date, the sample ID and Species, so a new specimen row starts with
            // just those three columns.
            List<FieldValue> parameters = new List<FieldValue>();

            FieldValue fvInspectDate = new FieldValue();
            fvInspectDate.Field = "InspectDate";
            fvInspectDate.param = DataAccess.CreateParameter();
            fvInspectDate.param.DbType = System.Data.DbType.Date;
            fvInspectDate.param.ParameterName = "@InspectDate";
            DateTime inspectTime;
            // An unparsable test time stores a NULL InspectDate on insert.
            if (StrToTime(strTestTime, out inspectTime))
            {
                // Only the calendar date is kept. That is what the day, month and year comparison
                // in IsSampleExist and in the update condition below reads back.
                fvInspectDate.param.Value = inspectTime.Date;
            }
            else
            {
                fvInspectDate.param.Value = DBNull.Value;
            }

            FieldValue fvSampleID = new FieldValue();
            fvSampleID.Field = "SpecimenID";
            fvSampleID.param = DataAccess.CreateParameter();
            fvSampleID.param.DbType = System.Data.DbType.String;
            fvSampleID.param.ParameterName = "@SpecimenID";
            // Trimmed for storage and for the update condition. The existence check below receives
            // the sampleId argument untrimmed.
            fvSampleID.param.Value = sampleId.Trim();

            FieldValue fvSpecies = new FieldValue();
            fvSpecies.Field = "Species";
            fvSpecies.param = DataAccess.CreateParameter();
            fvSpecies.param.DbType = System.Data.DbType.String;
            fvSpecies.param.ParameterName = "@AnimalType";
            // LoadSpecies returns an empty string for numbers outside 0..16 and for any failed
            // lookup, so the Species column can be written empty instead of the call failing.
            fvSpecies.param.Value = LoadSpecies(animalType);

            DbParameter paramInspectTime = DataAccess.CreateParameter();
            // Declared as String although it is given a DateTime. The update condition CASTs
            // @InspectTime to datetime before taking its day, month and year.
            paramInspectTime.DbType = System.Data.DbType.String;
            paramInspectTime.ParameterName = "@InspectTime";
            // On a failed parse inspectTime is MinValue, and that value is what the update's date
            // match receives.
            paramInspectTime.Value = inspectTime;

            // The same table manager serves both the update branch and the insert branch.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblSpecimenInfo);
            // An existing sample on the same calendar day has only its Species changed. Other
            // columns are kept.
            if (this.IsSampleExist(sampleId, strTestTime))
            {
                System.Text.StringBuilder s = new System.Text.StringBuilder();
                s.Append("SpecimenID=@SpecimenID");
                // Day, month and year are compared separately, so the time of day is ignored.
                s.Append(" and DAY(InspectDate)=DAY(CAST(@InspectTime as datetime ))");
                s.Append(" and Month(InspectDate)=Month(CAST(@InspectTime as datetime ))");
                s.Append(" and Year(InspectDate)=Year(CAST(@InspectTime as datetime ))");
                parameters.Add(fvSpecies);
                // fvSampleID.param, the trimmed ID, is reused as a condition parameter. The list
                // holds only fvSpecies, so Species is the only column the update sets.
                dataManager.SyncUpdate(this.trans, parameters, s.ToString(), fvSampleID.param, paramInspectTime);
                return;
            }

            parameters.Add(fvInspectDate);
            parameters.Add(fvSampleID);
            parameters.Add(fvSpecies);
            // A new specimen row here holds only the inspect date, the trimmed sample ID and the
            // species name.
            dataManager.SyncInsert(this.trans, parameters);
        }

        /// <summary>
        /// 根据协议中的动物编号取得种类名称.
        /// </summary>
        private string LoadSpecies(int animalIDBaseOnProtocol)
        {
            // The whole species table is read on every call. Nothing is cached, so each
            // SaveAnimalType costs one extra query.
            FoundationDataManager speciesManager = new FoundationDataManager(FoundationDataEnum.TblSpecies);
            System.Data.DataTable tableSpecies = new System.Data.DataTable();
            string speciesName = string.Empty;
            // Maps a protocol animal number (0..16) to a row position in the species table, which
            // relies on the table's row order. Entry 10 is -1, so Rows[-1] throws and the catch
            // returns an empty name.
            int[] speciesRowIndex = new int[] { 0, 1, 2, 12, 7, 16, 9, 17, 18, 19, -1, 5, 6, 11, 15, 10, 3 };
            // Numbers outside 0..16 return an empty name without querying.
            if (0 > animalIDBaseOnProtocol || 16 < animalIDBaseOnProtocol)
            {
                return string.Empty;
            }

            try
            {
                // An empty parameter array asks GetData for all rows of the table. Any exception
                // from the DAL falls into the catch below and yields an empty name.
                speciesManager.GetData(tableSpecies, new DbParameter[0]);
                int rowIndex = speciesRowIndex[animalIDBaseOnProtocol];
                // Example: protocol number 4 reads speciesRowIndex[4], which is 7, so the name
                // comes from the eighth row of the table. If the table has fewer rows than the
                // chosen index, Rows throws and the catch returns an empty name.
                speciesName = tableSpecies.Rows[rowIndex]["SpeciesName"].ToString();
                return speciesName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 识别标本信息.
        /// </summary>
        public void SaveSampleInfo(SampleInfo sampleInfo, PatientInfo patientInfo)
        {
            // An existing sample on the same day is left untouched; patient details are not
            // updated.
            if (this.IsSampleExist(sampleInfo))
            {
                return;
            }

            // Reached only when no specimen row for this ID exists on the same test day.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblSpecimenInfo);

            // The full sample and patient record goes into one new specimen row built by the 15ID
            // PrepareListForSpecimenInfoInsert. Gender and age unit are converted to resource text
            // there.
            dataManager.SyncInsert(this.trans, PrepareListForSpecimenInfoInsert(sampleInfo, patientInfo));
        }

        /// <summary>
        /// 识别标本信息.
        /// </summary>
        public void SaveSampleInfo(MidCommLib.MidCommLib_Common.SampleInfo si, MidCommLib.MidCommLib_Common.PatientInfo pi)
        {
            // Unlike the 15ID overload, an existing specimen here is updated and not skipped.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblSpecimenInfo);

            // An existing sample only has its Species replaced from PatientType. New samples get
            // the full patient record.
            if (this.IsSampleExist(si.SampleID, si.TestTime))
            {
                List<FieldValue> l = new List<FieldValue>();
                System.Text.StringBuilder s = new System.Text.StringBuilder();
                s.Append("SpecimenID=@SpecimenID");
                s.Append(" and DAY(InspectDate)=DAY(CAST(@InspectTime as datetime ))");
                s.Append(" and Month(InspectDate)=Month(CAST(@InspectTime as datetime ))");
                s.Append(" and Year(InspectDate)=Year(CAST(@InspectTime as datetime ))");
                // The new Species value comes from PatientType, the same field the insert path
                // writes to Species. Both branches therefore agree on where the species comes
                // from.
                l.Add(CreateStringFieldValue("Species", "@Species", pi.PatientType.Trim()));
                DbParameter param1 = DataAccess.CreateParameter();
                param1.DbType = System.Data.DbType.String;
                param1.ParameterName = "@SpecimenID";
                param1.Value = si.SampleID.Trim();

                DbParameter param2 = DataAccess.CreateParameter();
                param2.DbType = System.Data.DbType.String;
                param2.ParameterName = "@InspectTime";
                // The trimmed test-time text is bound as it is and parsed by the CAST in SQL, not
                // by StrToTime. The day match therefore depends on how the database reads that
                // text as a datetime.
                param2.Value = si.TestTime.Trim();
                dataManager.SyncUpdate(this.trans, l, s.ToString(), param1, param2);
            }
            else
            {
                // A new row gets every patient column from the Common
                // PrepareListForSpecimenInfoInsert, which trims most strings and writes NULL for
                // times that do not parse.
                dataManager.SyncInsert(this.trans, PrepareListForSpecimenInfoInsert(si, pi));
            }
        }

        /// <summary>
        /// 识别直方图数据（图像格式） .
        /// </summary>
        public void SavePicResult(string strSampleID, string strTestTime, DateTime dtRecvTime, MidCommLib.MidCommLib_Common.PicResult pic, ClassCode classCode, ProtocolType protocol,string strInstrumentName,string strInstrumentModel, MidCommLib.MidCommLib_Common.SampleInfo si)
        {
            DAL.IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult);

            // One picture row for each call, with no existence check. The builder handles
            // histogram widening, blob compression and the text for blood and analysis modes.
            dataManager.SyncInsert(this.trans, PrepareListForPicResultInsert(strSampleID, strTestTime, dtRecvTime, pic, classCode, protocol, strInstrumentName, strInstrumentModel, si));
        }

        /// <summary>
        /// 识别质控数据.
        /// </summary>
        public void SaveQcc(MidCommLib.MidCommLib_XXID.Qcc qcc, string instrumentName, string instrumentModel, DateTime recvTime, ClassCode threeOrFive)
        {
            // 去除Lot#前面的0
            string strLotNo = string.Empty;
            // Leading zeros are stripped so lot numbers compare equal. Example: "00012" becomes
            // "12", and "000" becomes "0" rather than empty.
            if (qcc.LotNo.TrimStart(new char[] { '0' }) == string.Empty)
            {
                strLotNo = "0";
            }
            else
            {
                strLotNo = qcc.LotNo.TrimStart(new char[] { '0' });
            }

            // Existing control data makes the whole call a no-op. The delete-then-insert below
            // only runs when the view has no matching row.
            if (this.IsQccExist(qcc.FileNo, strLotNo, string.Empty, instrumentName))
            {
                return;
            }
            // These four parameters are shared by the three deletes below and by nothing else.
            // @QcMonth is bound to the empty string, so the deletes match only rows whose QcMonth
            // equals the empty string.
            DbParameter param1 = DataAccess.CreateParameter();
            param1.DbType = System.Data.DbType.String;
            param1.ParameterName = "@FileNo";
            param1.Value = qcc.FileNo;

            DbParameter param2 = DataAccess.CreateParameter();
            param2.DbType = System.Data.DbType.String;
            param2.ParameterName = "@LotNo";
            param2.Value = strLotNo;

            DbParameter param3 = DataAccess.CreateParameter();
            param3.DbType = System.Data.DbType.String;
            param3.ParameterName = "@QcMonth";
            param3.Value = string.Empty;

            DbParameter param4 = DataAccess.CreateParameter();
            param4.DbType = System.Data.DbType.String;
            param4.ParameterName = "@Instrument";
            param4.Value = instrumentName;

            // The three tables share the key FileNo, LotNo, QcMonth and Instrument. All three are
            // cleared for this lot before the new target data is written.
            DAL.IDataManager qcMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcOutlierMgr);
            DAL.IDataManager qccDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcc);
            DAL.IDataManager qcEntityMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcEntityMgr);

            //提交前先删除同名该同个lot和日期的质控数据
            qcMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", param1, param2, param3, param4);
            qccDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", param1, param2, param3, param4);
            // The entity table is the one SaveQcr writes control results to. Saving new targets
            // therefore also removes the stored results for the same file, lot and instrument.
            qcEntityMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", param1, param2, param3, param4);

            // One outlier-table row is written for each call, keyed by instrument, file number and
            // the lot stripped of leading zeros.
            qcMgrDataMgr.SyncInsert(this.trans, PrepareListForQcOutlinerInsert(qcc, instrumentName));

            foreach (MidCommLib.MidCommLib_XXID.QccField field in qcc.QccValue)
            {
                // Only names in the three-part list are stored. The match is case-sensitive, so
                // "Gran#" matches here but "GRAN#" does not.
                if (!string.IsNullOrEmpty(field.Name)
                    && ThreePartDiffQcParams_XXID.Contains(field.Name))
                {
                    // Each whitelisted item becomes one target row. The builder strips the lot's
                    // leading zeros itself and takes the unit from defUnit.
                    qccDataMgr.SyncInsert(this.trans, PrepareListForQccInsert(qcc, field, instrumentName, instrumentModel, recvTime, threeOrFive));
                }
            }
        }

        /// <summary>
        /// 保存质控数据
        /// </summary>
        public void SaveQcr(string fileNo, string lotNo, MidCommLib.MidCommLib_XXID.Qcr qcr, string instrument, DateTime recvTime)
        {
            // 去除Lot#前面的0
            string strLotNo = string.Empty;
            // Same lot normalisation as SaveQcc. The raw lotNo is passed on below, and
            // PrepareListForQcrInsert applies the same stripping.
            if (lotNo.TrimStart(new char[] { '0' }) == string.Empty)
            {
                strLotNo = "0";
            }
            else
            {
                strLotNo = lotNo.TrimStart(new char[] { '0' });
            }
            DateTime testTime = new DateTime();
            // An unparsable test time is treated as today for the duplicate check only. The stored
            // QcDate comes from its own parse.
            if (!DateTime.TryParse(qcr.TestTime, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out testTime))
            {
                testTime = System.DateTime.Today;
            }

            // The duplicate check uses the stripped lot and the parsed test time as QcDate. A
            // result with the same file and lot but a different test day is stored.
            if (this.IsQcrExist(fileNo, strLotNo, string.Empty, instrument, testTime))
            {
                return;
            }
            // Control results go to the entity table, the same table that the SaveQcc overloads
            // clear when targets are saved again.
            DAL.IDataManager qcrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcEntityMgr);
            // The loop runs backwards, so rows are inserted in reverse order of QcrValue.
            for (int index = qcr.QcrValue.Length-1; index >= 0 ; index--)
            {
                if (!string.IsNullOrEmpty(qcr.QcrValue[index].Name)
                    && ThreePartDiffQcParams_XXID.Contains(qcr.QcrValue[index].Name))
                {
                    // Each matching item becomes one row. Names outside
                    // ThreePartDiffQcParams_XXID, including the capitalised "GRAN#" spelling, are
                    // dropped.
                    qcrDataMgr.SyncInsert(this.trans, PrepareListForQcrInsert(fileNo,lotNo,qcr, qcr.QcrValue[index], instrument, recvTime));
                }
            }
        }

        /// <summary>
        /// 将告警三字节数据的告警信息在数据管理器中入数据库.
        /// </summary>
        public void SaveAbnormalAlert5_15(SampleInfo sampleInfo, AbnomalAlertBYTE alert, DateTime recvTime)
        {
            // Kind labels written to AbnormalKind. Every alert below is filed under one of these
            // three.
            string labelWBC = "WBC";
            string labelRBC = "RBC";
            string labelPLT = "PLT";

            // Rows go to the same abnormal-flag table as the histogram warnings. These rows also
            // carry an AbnormalName key and the resource text for it.
            DAL.IDataManager abnormalFlagDataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblResultAbnormalFlag);
            // Reassigned for every set bit. Each list is used for exactly one insert and then
            // replaced.
            List<FieldValue> parameters = null;

            // Each set bit stores one flag row whose name is the resource key for its text.
            if ((alert.WBC_ALERT1 & 0x1) == 0x1)
            {
                // This is bit 0x1 of WBC_ALERT1. Each bit from 0x1 to 0x80 of WBC_ALERT1 and
                // WBC_ALERT2 maps to one name. Example: WBC_ALERT1 equal to 0x03 stores two rows,
                // the left-shift and right-shift flags.
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_LEFT_SHIFT_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT1 & 0x2) == 0x2)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_RIGHT_SHIFT_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT1 & 0x4) == 0x4)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_GRAN_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT1 & 0x8) == 0x8)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_RBC_RESIST_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT1 & 0x10) == 0x10)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_ABN_SCATTER_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT1 & 0x20) == 0x20)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_ATL_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT1 & 0x40) == 0x40)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_NEU_LOW", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT1 & 0x80) == 0x80)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_NEU_HIGH", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT2 & 0x1) == 0x1)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_LYM_LOW", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT2 & 0x2) == 0x2)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_LYM_HIGH", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT2 & 0x4) == 0x4)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_MON_HIGH", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT2 & 0x8) == 0x8)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_EOS_HIGH", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT2 & 0x10) == 0x10)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_BAS_HIGH", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT2 & 0x20) == 0x20)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_COUNT_LOW", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT2 & 0x40) == 0x40)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBC_COUNT_HIGH", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT2 & 0x80) == 0x80)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "ASPABN", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.WBC_ALERT3 & 0x1) == 0x1)
            {
                // Only bit 0x1 of WBC_ALERT3 is read in this overload. Other bits of that byte
                // store nothing here.
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelWBC, "WBCABN", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            // RBC_ALERT1 uses all eight bits. RBC_ALERT2 uses 0x1, 0x2, 0x4, 0x8 and 0x20, so its
            // bit 0x10 and its top two bits store nothing in this overload.
            if ((alert.RBC_ALERT1 & 0x1) == 0x1)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBC_DISTRI", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT1 & 0x2) == 0x2)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBC_ANISOCYTOSIS", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT1 & 0x4) == 0x4)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBC_MICROCYTOSIS", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT1 & 0x8) == 0x8)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBC_MACROCYTOSIS", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT1 & 0x10) == 0x10)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBC_ERYTHROCYTOSIS", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT1 & 0x20) == 0x20)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBC_AGGLUTINATION_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT1 & 0x40) == 0x40)
            {
                // The HGB-named flags are filed under the "RBC" kind, because labelRBC is the
                // label passed for them.
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "HGB_INTERFERENCE_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT1 & 0x80) == 0x80)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "HGB_ANEMIA", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT2 & 0x1) == 0x1)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "HGB_HYPOCHROMIA", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT2 & 0x2) == 0x2)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "HGB_TURBIDITY_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT2 & 0x4) == 0x4)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBC_DIMORPHIC", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT2 & 0x8) == 0x8)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBC_IRON_DEFICIENCY_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.RBC_ALERT2 & 0x20) == 0x20)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelRBC, "RBCHGBDOUBT", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            // PLT_ALERT uses only its low five bits, 0x1 through 0x10. Higher bits store nothing.
            if ((alert.PLT_ALERT & 0x1) == 0x1)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelPLT, "PLT_PENIA", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.PLT_ALERT & 0x2) == 0x2)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelPLT, "PLT_THROMBOCYTOSIS", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.PLT_ALERT & 0x4) == 0x4)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelPLT, "PLT_DISTRIBUTION", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.PLT_ALERT & 0x8) == 0x8)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelPLT, "PLT_AGGLUTINATION_A", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }
            if ((alert.PLT_ALERT & 0x10) == 0x10)
            {
                parameters = PrepareListForAbnormalFlagInsert(sampleInfo, labelPLT, "PLT_MICROTHROMBOCY", recvTime);
                abnormalFlagDataManager.SyncInsert(trans, parameters);
            }           
        }

        /// <summary>
        /// 保存侧轮项目告警.
        /// </summary>
        public void SaveAlerts(string strSampleID, string  strTestTime, DateTime dtRecvTime, MidCommLib.MidCommLib_Common.AbnormalAlertByte alert, MidCommLib.MidCommLib_Common.HistAbnormalFlag histalert)
        {
            // Handles the Common alert bytes and the histogram flags in one pass. Every insert
            // uses this one manager and this.trans.
            DAL.IDataManager abnormalFlagDataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblResultAbnormalFlag);

            string strLabelWBC = "WBC";
            string strLabelRBC = "RBC";
            string strLabelPLT = "PLT";

            // Same bit-to-name mapping as SaveAbnormalAlert5_15 for the bits both overloads read.
            // This overload reads a few more bits, noted below. Each name is also the resource key
            // used for AbnormalText.
            if ((alert.WBC_ALERT1 & 0x01) == 0x01)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_LEFT_SHIFT_A"));
            }
            if ((alert.WBC_ALERT1 & 0x02) == 0x02)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_RIGHT_SHIFT_A"));
            }
            if ((alert.WBC_ALERT1 & 0x04) == 0x04)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_GRAN_A"));
            }
            if ((alert.WBC_ALERT1 & 0x08) == 0x08)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_RBC_RESIST_A"));
            }
            if ((alert.WBC_ALERT1 & 0x10) == 0x10)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_ABN_SCATTER_A"));
            }
            if ((alert.WBC_ALERT1 & 0x20) == 0x20)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_ATL_A"));
            }
            if ((alert.WBC_ALERT1 & 0x40) == 0x40)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_NEU_LOW"));
            }
            if ((alert.WBC_ALERT1 & 0x80) == 0x80)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_NEU_HIGH"));
            }
            if ((alert.WBC_ALERT2 & 0x01) == 0x01)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_LYM_LOW"));
            }
            if ((alert.WBC_ALERT2 & 0x02) == 0x02)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_LYM_HIGH"));
            }
            if ((alert.WBC_ALERT2 & 0x04) == 0x04)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_MON_HIGH"));
            }
            if ((alert.WBC_ALERT2 & 0x08) == 0x08)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_EOS_HIGH"));
            }
            if ((alert.WBC_ALERT2 & 0x10) == 0x10)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_BAS_HIGH"));
            }
            if ((alert.WBC_ALERT2 & 0x20) == 0x20)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_COUNT_LOW"));
            }
            if ((alert.WBC_ALERT2 & 0x40) == 0x40)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBC_COUNT_HIGH"));
            }
            if ((alert.WBC_ALERT2 & 0x80) == 0x80)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "ASPABN"));
            }
            if ((alert.WBC_ALERT3 & 0x01) == 0x01)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "WBCABN"));
            }
            // WBC_ALERT3 bits 0x02 and 0x04 are read here but not by SaveAbnormalAlert5_15, so
            // Common records can store two extra granulocyte flags.
            if ((alert.WBC_ALERT3 & 0x02) == 0x02)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "ABN_GRAN_INCREASE"));
            }
            if ((alert.WBC_ALERT3 & 0x04) == 0x04)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelWBC, "ABN_GRAN_DECREASE"));
            }
            if ((alert.RBC_ALERT1 & 0x01) == 0x01)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_DISTRI"));
            }
            if ((alert.RBC_ALERT1 & 0x02) == 0x02)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_ANISOCYTOSIS"));
            }
            if ((alert.RBC_ALERT1 & 0x04) == 0x04)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_MICROCYTOSIS"));
            }
            if ((alert.RBC_ALERT1 & 0x08) == 0x08)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_MACROCYTOSIS"));
            }
            if ((alert.RBC_ALERT1 & 0x10) == 0x10)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_ERYTHROCYTOSIS"));
            }
            if ((alert.RBC_ALERT1 & 0x20) == 0x20)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_AGGLUTINATION_A"));
            }
            if ((alert.RBC_ALERT1 & 0x40) == 0x40)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "HGB_INTERFERENCE_A"));
            }
            if ((alert.RBC_ALERT1 & 0x80) == 0x80)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "HGB_ANEMIA"));
            }
            if ((alert.RBC_ALERT2 & 0x01) == 0x01)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "HGB_HYPOCHROMIA"));
            }
            if ((alert.RBC_ALERT2 & 0x02) == 0x02)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "HGB_TURBIDITY_A"));
            }
            if ((alert.RBC_ALERT2 & 0x04) == 0x04)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_DIMORPHIC"));
            }
            if ((alert.RBC_ALERT2 & 0x08) == 0x08)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_IRON_DEFICIENCY_A"));
            }
            if ((alert.RBC_ALERT2 & 0x20) == 0x20)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBCHGBDOUBT"));
            }

            // RBC_ALERT2 bits 0x40 and 0x80 add the two MCHC alerts, which the 15ID overload does
            // not read. Bit 0x10 of RBC_ALERT2 is read by neither overload.
            if ((alert.RBC_ALERT2 & 0x40) == 0x40)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_HIGH_MCHC_ALERT"));
            }
            if ((alert.RBC_ALERT2 & 0x80) == 0x80)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelRBC, "RBC_LOW_MCHC_ALERT"));
            }


            if ((alert.PLT_ALERT & 0x01) == 0x01)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelPLT, "PLT_PENIA"));
            }
            if ((alert.PLT_ALERT & 0x02) == 0x02)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelPLT, "PLT_THROMBOCYTOSIS"));
            }
            if ((alert.PLT_ALERT & 0x04) == 0x04)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelPLT, "PLT_DISTRIBUTION"));
            }
            if ((alert.PLT_ALERT & 0x08) == 0x08)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelPLT, "PLT_AGGLUTINATION_A"));
            }
            if ((alert.PLT_ALERT & 0x10) == 0x10)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strLabelPLT, "PLT_MICROTHROMBOCY"));
            }
            // Histogram flags store an empty AbnormalName and put the code itself in AbnormalText,
            // unlike the bit alerts above.
            if (histalert.R1)
            {
                // Each true flag adds one row. No bit test is needed because these fields are
                // already booleans.
                abnormalFlagDataManager.SyncInsert(trans,PrepareListForAbnormalFlagInsert(strSampleID,strTestTime,dtRecvTime,"WBC",string.Empty,"R1"));
            }
            if (histalert.R2)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, "WBC", string.Empty, "R2"));
            }
            if (histalert.R3)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, "WBC", string.Empty, "R3"));
            }
            if (histalert.R4)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, "WBC", string.Empty, "R4"));
            }
            if (histalert.Rm)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, "WBC", string.Empty, "Rm"));
            }
            if (histalert.Pm)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, "PLT", string.Empty, "Pm"));
            }
            if (histalert.Pl)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, "PLT", string.Empty, "Pl"));
            }
            if (histalert.Ps)
            {
                abnormalFlagDataManager.SyncInsert(trans, PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, "PLT", string.Empty, "Ps"));
            }
        }

        /// <summary>
        /// 保存血球参数检测值、是否有告警等信息.
        /// </summary>
        public void SaveParameters(string strSampleID, string strTestTime, DateTime dtRecvTime, ClassCode classCode, MidCommLib.MidCommLib_Common.Parameters parameters, MidCommLib.MidCommLib_Common.SampleInfo si)
        {
            // One tblTestResult row for each parameter with a non-blank value.
            DAL.IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblTestResult);
            // GetLength(0) is the size of the first dimension. For this array, which is indexed
            // with a single index, that equals its Length.
            int iParaArrayLength = parameters.ParaArray.GetLength(0);
            for (int index = 0; index < iParaArrayLength; index++)
            {
                // Only parameters with a non-blank value are stored.
                if (string.Compare(parameters.ParaArray[index].Value.Trim(),"") != 0)
                {
                    // si is passed so the builder can read AnalyseMode for the CBC-only blanking
                    // rule.
                    dataManager.SyncInsert(this.trans, PrepareListForTestResultInsert(strSampleID, strTestTime, dtRecvTime, classCode, parameters.ParaArray[index],si));
                }
            }
        }

        /// <summary>
        /// 根据输入的参数列表识别一行的test_result数据.
        /// </summary>
        private List<FieldValue> PrepareListForTestResultInsert(SampleInfo sampleInfo, Parameter param, DateTime recvTime, ClassCode threeOrFive)
        {
            // Receives StrToDouble's result, including its -1 and -2 markers for text that does
            // not parse.
            double resultValue = 0;
            double high = 0;
            double low = 0;
            List<FieldValue> parameters = new List<FieldValue>();

            FieldValue fvSampleID = new FieldValue();
            fvSampleID.Field = "SpecimenID";
            fvSampleID.param = DataAccess.CreateParameter();
            fvSampleID.param.DbType = System.Data.DbType.String;
            fvSampleID.param.ParameterName = "@SpecimenID";
            fvSampleID.param.Value = sampleInfo.SampleId.Trim();
            parameters.Add(fvSampleID);

            FieldValue fvClassCode = new FieldValue();
            fvClassCode.Field = "ClassCode";
            fvClassCode.param = DataAccess.CreateParameter();
            fvClassCode.param.ParameterName = "@ClassCode";
            fvClassCode.param.DbType = System.Data.DbType.Int32;
            // The ClassCode enum value is bound directly as the value of an Int32 parameter.
            fvClassCode.param.Value = threeOrFive;
            parameters.Add(fvClassCode);

            FieldValue fvItemCode = new FieldValue();
            fvItemCode.Field = "ItemCode";
            fvItemCode.param = DataAccess.CreateParameter();
            fvItemCode.param.ParameterName = "@ItemCode";
            fvItemCode.param.DbType = System.Data.DbType.String;
            // The item name is stored untrimmed here, while the Common builder trims it.
            fvItemCode.param.Value = param.Name;
            parameters.Add(fvItemCode);

            FieldValue fvStrValue = new FieldValue();
            fvStrValue.Field = "strValue";
            fvStrValue.param = DataAccess.CreateParameter();
            fvStrValue.param.ParameterName = "@strValue";
            fvStrValue.param.DbType = System.Data.DbType.String;
            fvStrValue.param.Value = param.Val.ToString();
            parameters.Add(fvStrValue);

            FieldValue fvValue = new FieldValue();
            fvValue.Field = "Value"; 
            fvValue.param = DataAccess.CreateParameter();
            fvValue.param.ParameterName = "@Value";
            fvValue.param.DbType = System.Data.DbType.Double;

            // The return value is ignored. An unparsable value becomes -1 when it holds '*' or
            // '+', otherwise -2, and that number is stored in the Value column.
            StrToDouble(param.Val, out resultValue);

            // In CBC-only mode ("1"), items outside the displayed CBC set are stored with a NULL
            // value and an empty string.
            if (sampleInfo.AnaMode.Equals("1"))
            {
                // 如果分析方式为“CBC”，则CBC不属于cbcDisItem中指定的参数,则将其结果置空.
                if (this.cbcDisItem.IsDisplayedMember(param.Name) == true)
                {
                    // Displayed items keep the parsed number or the -1/-2 marker from StrToDouble.
                    fvValue.param.Value = resultValue;
                }
                else
                {
                    fvValue.param.Value = DBNull.Value;	
                    // 检测方式为CBC的时候，有些参数应该为不存在．
                    fvStrValue.param.Value = string.Empty; 
                }
            }
            else
            {
                fvValue.param.Value = resultValue;
            }
            parameters.Add(fvValue);

            FieldValue fvUnit = new FieldValue();
            fvUnit.Field = "Unit"; 
            fvUnit.param = DataAccess.CreateParameter();
            fvUnit.param.ParameterName = "@Unit";
            fvUnit.param.DbType = System.Data.DbType.String;
            // The unit is stored as it arrived, untrimmed.
            fvUnit.param.Value = param.Unit;
            parameters.Add(fvUnit);

            FieldValue fvHigh = new FieldValue();
            fvHigh.Field = "High";
            fvHigh.param = DataAccess.CreateParameter();
            fvHigh.param.ParameterName = "@High";
            fvHigh.param.DbType = System.Data.DbType.Double;

            // "-1" marks an absent limit.
            if(!param.High.Equals("-1"))
            {
                // A limit that does not parse stores the StrToDouble marker, -1 or -2, as its
                // value, and that marker then counts toward the positivity test below only if it
                // were above zero, which it is not.
                StrToDouble(param.High, out high);
                fvHigh.param.Value = high;
            }
            else
            {
                fvHigh.param.Value = DBNull.Value; 
            }

            FieldValue fvLow = new FieldValue();
            fvLow.Field = "Low";
            fvLow.param = DataAccess.CreateParameter();
            fvLow.param.ParameterName = "@Low";
            fvLow.param.DbType = System.Data.DbType.Double;

            if(!param.Low.Equals("-1"))
            {
                StrToDouble(param.Low, out low);
                fvLow.param.Value = low;
            }
            else
            {
                fvLow.param.Value = DBNull.Value; 
            }

            // High and Low are written only when at least one of them parsed above zero. A limit
            // sent as "-1" leaves its local at 0 and its parameter at DBNull. So with High "-1"
            // and Low "3.5" both columns are written and High is NULL, but with both "-1" neither
            // column is in the insert.
            if ((high > double.Epsilon) || (low > double.Epsilon))
            {
                parameters.Add(fvHigh);
                parameters.Add(fvLow);
            }

            FieldValue fvHint = new FieldValue();
            fvHint.Field = "Hint";
            fvHint.param = DataAccess.CreateParameter();
            fvHint.param.ParameterName = "@Hint";
            fvHint.param.DbType = System.Data.DbType.String;
            // Hint is the record's Flag as text. No other flags are merged into it, unlike the
            // Common builder.
            fvHint.param.Value = param.Flag.ToString();
            parameters.Add(fvHint);

            FieldValue fvReceiveTime = new FieldValue();
            fvReceiveTime.Field = "ReceiveTime";
            fvReceiveTime.param = DataAccess.CreateParameter();
            fvReceiveTime.param.ParameterName = "@ReceiveTime";
            fvReceiveTime.param.DbType = System.Data.DbType.DateTime;
            fvReceiveTime.param.Value = recvTime;
            parameters.Add(fvReceiveTime);

            FieldValue fvInspectTime = new FieldValue();
            fvInspectTime.Field = "InspectTime";
            fvInspectTime.param = DataAccess.CreateParameter();
            fvInspectTime.param.ParameterName = "@InspectTime";
            fvInspectTime.param.DbType = System.Data.DbType.DateTime;

            DateTime inspectTime;
            // TestTime is parsed with the current culture. A failed parse stores a NULL
            // InspectTime and the row is still inserted.
            if (StrToTime(sampleInfo.TestTime, out inspectTime))
            {
                fvInspectTime.param.Value = inspectTime;
            }
            else
            {
                fvInspectTime.param.Value = DBNull.Value;
            }
            parameters.Add(fvInspectTime);

            // Both edit-flag columns start with the same value from the record.
            parameters.Add(CreateStringFieldValue("SrcEditFlag", "@SrcEditFlag", param.EditFlag));
            parameters.Add(CreateStringFieldValue("EditFlag", "@EditFlag", param.EditFlag));
            // SrcStrValue copies strValue after the CBC-only blanking above.
            parameters.Add(CreateStringFieldValue("SrcStrValue", "@SrcStrValue", fvStrValue.param.Value.ToString()));

            // The column order follows the Add calls. High and Low may be absent from the list, so
            // the DAL receives a variable column set.
            return parameters;
        }

        /// <summary>
        /// 识别直方图（图像格式）.
        /// </summary>
        private System.Collections.Generic.List<FieldValue> PrepareListForPicResultInsert(string strSampleID, string strTestTime, DateTime dtRecvTime, MidCommLib.MidCommLib_Common.PicResult pic,ClassCode classCode, ProtocolType protocol, string strInstrumentName,string strInstrunmentModel,MidCommLib.MidCommLib_Common.SampleInfo si)
        {
            List<FieldValue> parameters = new List<FieldValue>();

            // Logs the instrument identity and class code for each picture row before it is built.
            string strLog = string.Format("strInstrumentName:{0}, classCode:{1},strInstrunmentModel:{2}.",
                strInstrumentName, classCode.ToString(), strInstrunmentModel);
            CommunicationLog.WriteToCommuFile("DataManager.PrepareListForPicResultInsert, store picture:", strLog);
            // A whitespace-only ID trims to empty and is stored as NULL instead of as an empty
            // string.
            if (string.IsNullOrEmpty(strSampleID.Trim()))
            {
                parameters.Add(CreateNullFieldValue("SpecimenID", "@SpecimenID", DbType.String));
            }
            else
            {
                parameters.Add(CreateStringFieldValue("SpecimenID", "@SpecimenID", strSampleID.Trim()));
            }
            // Uses the string overload of CreateDateTimeFieldValue, so an unparsable test time
            // gives NULL instead of throwing.
            parameters.Add(CreateDateTimeFieldValue("InspectTime", "@InspectTime", strTestTime.Trim()));
            parameters.Add(CreateDateTimeFieldValue("ReceiveTime", "@ReceiveTime", dtRecvTime));
            // Enums are cast to int for the Int32 parameters.
            parameters.Add(CreateIntFieldValue("ProtocolType", "@ProtocolType", (int)protocol));
            parameters.Add(CreateIntFieldValue("ClassCode", "@ClassCode", (int)classCode));
            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", strInstrumentName));
            parameters.Add(CreateStringFieldValue("InstrumentModel", "@InstrumentModel", strInstrunmentModel));
            // BloodMode holds the resource text for the mode code. BloodModeCode below holds the
            // numeric code itself.
            parameters.Add(CreateStringFieldValue("BloodMode", "@BloodMode", ConvertBloodMode(classCode, si.Mode)));
            // An empty Mode stores -1. Any other value goes through Convert.ToInt32, which throws
            // FormatException on non-numeric text and aborts the whole insert.
            if (si.Mode == "")
            {
                parameters.Add(CreateIntFieldValue("BloodModeCode", "@BloodModeCode", -1));
            }
            else
            {
                parameters.Add(CreateIntFieldValue("BloodModeCode", "@BloodModeCode", Convert.ToInt32(si.Mode)));
            }
            // For code "0" the text depends on the instrument model; see ConvertAnalyseMode.
            parameters.Add(CreateStringFieldValue("AnalysisMode", "@AnalysisMode", ConvertAnalyseMode(si.AnalyseMode, strInstrunmentModel)));
            // Same rule as BloodModeCode: empty stores -1, and non-numeric text throws.
            if (si.AnalyseMode == "")
            {
                parameters.Add(CreateIntFieldValue("AnalysisModeCode", "@AnalysisModeCode", -1));
            }
            else
            {
                parameters.Add(CreateIntFieldValue("AnalysisModeCode", "@AnalysisModeCode", Convert.ToInt32(si.AnalyseMode)));
            }

            #region 直方图数据文件.

            // Region boundaries and totals are copied straight from the decoded picture record,
            // with no checks.
            parameters.Add(this.CreateIntFieldValue("WbcLyLeft", "@WbcLyLeft", pic.nWbcLyLeft));
            parameters.Add(CreateIntFieldValue("WbcLyMid", "@WbcLyMid", pic.nWbcLyMid));
            parameters.Add(CreateIntFieldValue("WbcGranMid", "@WbcGranMid", pic.nWbcGranMid));
            parameters.Add(CreateIntFieldValue("WbcGranRight", "@WbcGranRight", pic.nWbcGranRight));
            parameters.Add(CreateIntFieldValue("WbcLeft", "@WbcLeft", pic.nWbcLeft));
            parameters.Add(CreateIntFieldValue("WbcMid", "@WbcMid", pic.nWbcMid));
            parameters.Add(CreateIntFieldValue("WbcRight", "@WbcRight", pic.nWbcRight));
            parameters.Add(CreateIntFieldValue("WbcTotal", "@WbcTotal", pic.nWbcTotal));
            // The bitmap flag is stored as the PicFormat enum value, BMP or DATASTREAM, beside the
            // blobs for both forms.
            if (pic.bIsWbcHistoInBmp)
            {
                parameters.Add(CreateIntFieldValue("WbcPicFormat", "@WbcPicFormat", (int)PicFormat.BMP));
            }
            else
            {
                parameters.Add(CreateIntFieldValue("WbcPicFormat", "@WbcPicFormat", (int)PicFormat.DATASTREAM));
            }
            // Compress passes null through, so a missing bitmap is stored as NULL rather than as
            // an empty compressed stream.
            parameters.Add(CreateBinaryFieldValue("WbcHistogramBmp", "@WbcHistogramBmp", Compress(pic.WbcHistoBmpData)));
            byte[] byteWbcArrayData = null;
            // The raw histogram is normalised to four-byte ints using the element width the
            // instrument reported. A width other than 1, 2 or 4 throws ArgumentException.
            if (pic.WbcHistoData != null)
            {
                // Example: nWbcHistoDataLen 512 with element width 2 gives 256 values and a
                // 1024-byte result.
                byteWbcArrayData = ConvertToIntArray(pic.WbcHistoData,0, pic.nWbcHistoDataLen, pic.nWbcHistoMetaDataLen);
            }
            parameters.Add(CreateBinaryFieldValue("WBCHistogram", "@WbcHistogram", byteWbcArrayData));

            // RBC follows the same steps as WBC: boundaries, total, format flag, compressed bitmap
            // and widened raw data. PLT below repeats them again.
            parameters.Add(CreateIntFieldValue("RbcLeft", "@RbcLeft", pic.nRbcLeft));
            parameters.Add(CreateIntFieldValue("RbcRight", "@RbcRight", pic.nRbcRight));
            parameters.Add(CreateIntFieldValue("RbcTotal", "@RbcTotal", pic.nRbcTotal));
            if (pic.bIsRbcHistoInBmp)
            {
                parameters.Add(CreateIntFieldValue("RbcPicFormat", "@RbcPicFormat", (int)PicFormat.BMP));
            }
            else
            {
                parameters.Add(CreateIntFieldValue("RbcPicFormat", "@RbcPicFormat", (int)PicFormat.DATASTREAM));
            }
            parameters.Add(CreateBinaryFieldValue("RbcHistogramBmp", "@RbcHistogramBmp", Compress(pic.RbcHistoBmpData)));
            byte[] byteRbcArray = null;
            if (pic.RbcHistoData != null)
            {
                byteRbcArray = ConvertToIntArray(pic.RbcHistoData, 0, pic.nRbcHistoDataLen, pic.nRbcHistoMetaDataLen);
            }
            parameters.Add(CreateBinaryFieldValue("RBCHistogram", "@RbcHistogram", byteRbcArray));

            parameters.Add(CreateIntFieldValue("PltLeft", "@PltLeft", pic.nPltLeft));
            parameters.Add(CreateIntFieldValue("PltRight", "@PltRight", pic.nPltRight));
            parameters.Add(CreateIntFieldValue("PltTotal", "@PltTotal", pic.nPltTotal));
            if (pic.bIsPltHistoInBmp)
            {
                parameters.Add(CreateIntFieldValue("PltPicFormat", "@PltPicFormat", (int)PicFormat.BMP));
            }
            else
            {
                parameters.Add(CreateIntFieldValue("PltPicFormat", "@PltPicFormat", (int)PicFormat.DATASTREAM));
            }
            parameters.Add(CreateBinaryFieldValue("PltHistogramBmp", "@PltHistogramBmp", Compress(pic.PltHistoBmpData)));
            byte[] byteArrayPltData = null;
            if (pic.PltHistoData != null)
            {
                byteArrayPltData = ConvertToIntArray(pic.PltHistoData, 0, pic.nPltHistoDataLen, pic.nPltHistoMetaDataLen);
            }
            parameters.Add(CreateBinaryFieldValue("PLTHistogram", "@PltHistogram", byteArrayPltData));

            // Eos stores its boundaries, total, format flag and compressed bitmap in the same way.
            parameters.Add(CreateIntFieldValue("EosLeft", "@EosLeft", pic.nEosLeft));
            parameters.Add(CreateIntFieldValue("EosRight", "@EosRight", pic.nEosRight));
            parameters.Add(CreateIntFieldValue("EosTotal", "@EosTotal", pic.nEosTotal));
            if (pic.bIsEosHistoInBmp)
            {
                parameters.Add(CreateIntFieldValue("EosPicFormat", "@EosPicFormat", (int)PicFormat.BMP));
            }
            else
            {
                parameters.Add(CreateIntFieldValue("EosPicFormat", "@EosPicFormat", (int)PicFormat.DATASTREAM));
            }
            parameters.Add(CreateBinaryFieldValue("EosHistogramBmp", "@EosHistogramBmp", Compress(pic.EosHistoBmpData)));
            byte[] byteArrayEosData = null;
            // EosHistogram is always written as NULL; only the bitmap form of the Eos histogram is
            // stored.
            parameters.Add(CreateBinaryFieldValue("EosHistogram", "@EosHistogram", byteArrayEosData));
            // Scatter data and the general PicFormat are written only for model "BC-5000Vet",
            // which is an exact, case-sensitive match. Other models store histograms only.
            if (strInstrunmentModel.Equals("BC-5000Vet"))
            {
                if (pic.bIsScatterInBmp)
                {
                    // 1 means the scatter arrived as a bitmap and 2 means raw data.
                    parameters.Add(CreateIntFieldValue("PicFormat", "@PicFormat", 1));
                }
                else
                {
                    parameters.Add(CreateIntFieldValue("PicFormat", "@PicFormat", 2));
                }

                // Scatter bitmaps and raw scatter points are both compressed. A null array stays
                // NULL through Compress.
                parameters.Add(CreateBinaryFieldValue("DiffBMP", "@DiffBMP", Compress(pic.DiffScatterBmpData)));
                parameters.Add(CreateBinaryFieldValue("DiffScatter", "@DiffScatter", Compress(pic.DiffScatterData)));
                // Point counts and totals are plain ints, written even when the matching blobs are
                // NULL.
                parameters.Add(CreateIntFieldValue("DiffScatterNum", "@DiffScatterNum", pic.nDiffNumber));
                parameters.Add(CreateIntFieldValue("DiffTotal", "@DiffTotal", pic.nDiffTotal));
                parameters.Add(CreateBinaryFieldValue("BasoBMP", "@BasoBMP", Compress(pic.BasoScatterBmpData)));
                parameters.Add(CreateBinaryFieldValue("BasoScatter", "@BasoScatter", Compress(pic.BasoScatterData)));
                parameters.Add(CreateIntFieldValue("BasoScatterNum", "@BasoScatterNum", pic.nBasoNumber));
                parameters.Add(CreateIntFieldValue("BasoTotal", "@BasoTotal", pic.nBasoTotal));
            }

            #endregion

            return parameters;
        }
        

        /// <summary>
        /// 识别CBC参数值.
        /// </summary>
        public System.Collections.Generic.List<FieldValue> PrepareListForTestResultInsert(string strSampleID, string strTestTime, DateTime dtRecvTime, ClassCode classCode, MidCommLib.MidCommLib_Common.Parameter parameter,MidCommLib.MidCommLib_Common.SampleInfo si)
        {
            double resultValue = 0;
            double high = 0;
            double low = 0;
            List<FieldValue> parameters = new List<FieldValue>();

            // The ID and the item name are trimmed here, while the 15ID builder stores the name as
            // given.
            parameters.Add(CreateStringFieldValue("SpecimenID", "@SpecimenID", strSampleID.Trim()));
            parameters.Add(CreateIntFieldValue("ClassCode", "@ClassCode", (int)classCode));
            parameters.Add(CreateStringFieldValue("ItemCode", "@ItemCode", parameter.Name.Trim()));
            
            // The return value is ignored. Text that does not parse leaves the -1 or -2 marker in
            // resultValue.
            StrToDouble(parameter.Value, out resultValue);
            string strValue = "";
            // Same CBC-only rule as the other overload: undisplayed items get a NULL Value and an
            // empty strValue.
            if (si.AnalyseMode == "1" // 分析方式为CBC
                && this.cbcDisItem.IsDisplayedMember(parameter.Name) == false)//此时检测项目不在cbcDisItem中
            {
                strValue = string.Empty;
                parameters.Add(CreateNullFieldValue("Value", "@Value", System.Data.DbType.Double));
            }
            else
            {
                strValue = parameter.Value.Trim();
                // Displayed items, and all items outside CBC-only mode, keep the parsed number or
                // marker, and strValue keeps the trimmed text.
                parameters.Add(CreateDoubleFieldValue("Value", "@Value", resultValue));
            }
            parameters.Add(CreateStringFieldValue("strValue", "@strValue", strValue)); 
            // The unit is trimmed and stored as sent.
            parameters.Add(CreateStringFieldValue("Unit", "@Unit", parameter.Unit.Trim()));
            // Limits here are always written. An unparsable limit stores -1 or -2, the StrToDouble
            // markers.
            StrToDouble(parameter.Low, out low);
            parameters.Add(CreateDoubleFieldValue("Low", "@Low", low));
            StrToDouble(parameter.High, out high);
            parameters.Add(CreateDoubleFieldValue("High", "@High", high));
            parameters.Add(CreateDateTimeFieldValue("ReceiveTime", "@ReceiveTime", dtRecvTime));
           
            // An unparsable test time stores NULL through the string overload.
            parameters.Add(CreateDateTimeFieldValue("InspectTime", "@InspectTime", strTestTime));
            // The high/low flag gets its own column and also serves as the fallback for Hint.
            parameters.Add(CreateStringFieldValue("HighLowFlag", "@HighLowFlag", parameter.HighlowFlag.Trim()));
            string hint = "";
            // The abnormal flag wins over the high/low flag for Hint; if neither is set, Hint is
            // empty.
            if (!string.IsNullOrEmpty(parameter.AbnormalFlag.Trim()))
                hint = parameter.AbnormalFlag.Trim();
            else if (!string.IsNullOrEmpty(parameter.HighlowFlag.Trim()))
                hint = parameter.HighlowFlag.Trim();
            // Example: AbnormalFlag "" with HighlowFlag "H" stores Hint "H". AbnormalFlag "A" with
            // the same high/low flag stores "A".
            parameters.Add(CreateStringFieldValue("Hint", "@Hint", hint));
            string editFlag = "";
            // Active edit "E" takes precedence over passive edit "e".
            if (parameter.ActiveEditFlag == "E")
                editFlag = "E";
            else if (parameter.PassiveEditFlag == "e")
                editFlag = "e";
            // Example: ActiveEditFlag "E" stores "E" whatever PassiveEditFlag holds. Any other
            // active value combined with passive "e" stores "e". Otherwise the flag is empty.
            parameters.Add(CreateStringFieldValue("SrcEditFlag", "@SrcEditFlag", editFlag));
            parameters.Add(CreateStringFieldValue("EditFlag", "@EditFlag", editFlag));
            // The reagent-invalid flag is copied after trimming.
            parameters.Add(CreateStringFieldValue("ReagentInvalidFlag", "@ReagentInvalidFlag", parameter.ReagentInvalidFlag.Trim()));
            // SrcStrValue mirrors strValue after the CBC-only rule, so both are empty for
            // undisplayed items.
            parameters.Add(CreateStringFieldValue("SrcStrValue", "@SrcStrValue", strValue));

            return parameters;
        }
                
        /// <summary>
        /// 封装要识别的告警信息各个参数列表.
        /// </summary>
        private List<FieldValue> PrepareListForAbnormalFlagInsert(string sampleId, string testTime, DateTime recvtime, string abnormalKind, string abnormalName, string abnormalText)
        {
            // Builds one abnormal-flag row. The last three strings set kind, name and display
            // text.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("SpecimenID", "@SpecimenID", sampleId.Trim()));
            parameters.Add(CreateDateTimeFieldValue("ReceiveTime", "@ReceiveTime", recvtime));
            // testTime is parsed by StrToTime inside the string overload, and a failed parse gives
            // NULL.
            parameters.Add(CreateDateTimeFieldValue("InspectTime", "@InspectTime", testTime));
            parameters.Add(CreateStringFieldValue("AbnormalKind", "@AbnormalKind", abnormalKind));
            parameters.Add(CreateStringFieldValue("AbnormalName", "@AbnormalName", abnormalName));
            // abnormalText is stored as given. Callers pass either looked-up resource text or a
            // raw histogram code.
            parameters.Add(CreateStringFieldValue("AbnormalText", "@AbnormalText", abnormalText));
            
            return parameters;
        }

        /// <summary>
        /// 封装要识别的告警信息各个参数列表.
        /// </summary>
        private List<FieldValue> PrepareListForAbnormalFlagInsert(string strSampleID, string strTestTime, DateTime dtRecvTime, string strAbnormalKind, string strAbnormalName)
        {
            // The display text is looked up in resources by the flag name.
            return PrepareListForAbnormalFlagInsert(strSampleID, strTestTime, dtRecvTime, strAbnormalKind, strAbnormalName, ResourceManager.GetString(strAbnormalName));
        }

        /// <summary>
        /// 封装要识别的告警信息各个参数列表，告警文本取自资源.
        /// </summary>
        private List<FieldValue> PrepareListForAbnormalFlagInsert(SampleInfo sampleInfo, string abnormalKind, string abnormalFlag, DateTime recvTime)
        {
            // Same columns as the string-based builder, with the test time taken from the 15ID
            // SampleInfo.
            List<FieldValue> parameters = new List<FieldValue>();

            FieldValue fvSampleID = new FieldValue();
            fvSampleID.Field = "SpecimenID";
            fvSampleID.param = DataAccess.CreateParameter();
            fvSampleID.param.DbType = System.Data.DbType.String;
            fvSampleID.param.ParameterName = "@SpecimenID";
            fvSampleID.param.Value = sampleInfo.SampleId.Trim();
            parameters.Add(fvSampleID);

            FieldValue fvInspectTime = new FieldValue();
            fvInspectTime.Field = "InspectTime";
            fvInspectTime.param = DataAccess.CreateParameter();
            fvInspectTime.param.ParameterName = "@InspectTime";
            fvInspectTime.param.DbType = System.Data.DbType.DateTime;
            DateTime inspectTime;
            // An unparsable TestTime stores a NULL InspectTime and the flag row is still written.
            if (StrToTime(sampleInfo.TestTime, out inspectTime))
            {
                fvInspectTime.param.Value = inspectTime;
            }
            else
            {
                fvInspectTime.param.Value = DBNull.Value;
            }
            parameters.Add(fvInspectTime);

            FieldValue fvReceiveTime = new FieldValue();
            fvReceiveTime.Field = "ReceiveTime";
            fvReceiveTime.param = DataAccess.CreateParameter();
            fvReceiveTime.param.ParameterName = "@ReceiveTime";
            fvReceiveTime.param.DbType = System.Data.DbType.DateTime;
            fvReceiveTime.param.Value = recvTime;
            parameters.Add(fvReceiveTime);

            parameters.Add(CreateStringFieldValue("AbnormalKind", "@AbnormalKind", abnormalKind));
            parameters.Add(CreateStringFieldValue("AbnormalName", "@AbnormalName", abnormalFlag));
            // AbnormalName holds the key and AbnormalText the text looked up with that key.
            parameters.Add(CreateStringFieldValue("AbnormalText", "@AbnormalText", ResourceManager.GetString(abnormalFlag)));

            return parameters;
        }

        /// <summary>
        /// 封装直方图告警的各个参数列表（三分类仪器）.
        /// </summary>
        private List<FieldValue> PrepareListForAbnormalFlag(MidCommLib.MidCommLib_XXID.SampleInfo sampleInfo, string abnormalKind, string abnormalText, DateTime recvTime)
        {
            // Builds a histogram-warning row. It has no AbnormalName column, and the code, such as
            // "R1", is stored as AbnormalText.
            List<FieldValue> parameters = new List<FieldValue>();

            // The ID uses the helper, while the two times are built field by field so InspectTime
            // can fall back to NULL.
            parameters.Add(CreateStringFieldValue("SpecimenID", "@SpecimenID", sampleInfo.SampleId.Trim()));

            FieldValue fvInspectTime = new FieldValue();
            fvInspectTime.Field = "InspectTime";
            fvInspectTime.param = DataAccess.CreateParameter();
            fvInspectTime.param.ParameterName = "@InspectTime";
            fvInspectTime.param.DbType = System.Data.DbType.DateTime;
            DateTime inspectTime;
            if (StrToTime(sampleInfo.TestTime, out inspectTime))
            {
                fvInspectTime.param.Value = inspectTime;
            }
            else
            {
                fvInspectTime.param.Value = DBNull.Value;
            }
            parameters.Add(fvInspectTime);

            FieldValue fvReceiveTime = new FieldValue();
            fvReceiveTime.Field = "ReceiveTime";
            fvReceiveTime.param = DataAccess.CreateParameter();
            fvReceiveTime.param.ParameterName = "@ReceiveTime";
            fvReceiveTime.param.DbType = System.Data.DbType.DateTime;
            fvReceiveTime.param.Value = recvTime;
            parameters.Add(fvReceiveTime);

            parameters.Add(CreateStringFieldValue("AbnormalKind", "@AbnormalKind", abnormalKind));
            parameters.Add(CreateStringFieldValue("AbnormalText", "@AbnormalText", abnormalText));

            return parameters;
        }

        /// <summary>
        /// 封装直方图告警的各个参数列表.
        /// </summary>
        private List<FieldValue> PrepareListForAbnormalFlag(SampleInfo sampleInfo, string abnormalKind, string abnormalText, DateTime recvTime)
        {
            // Same columns as the XXID overload, built for 15ID sample records.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("SpecimenID", "@SpecimenID", sampleInfo.SampleId.Trim()));

            FieldValue fvInspectTime = new FieldValue();
            fvInspectTime.Field = "InspectTime";
            fvInspectTime.param = DataAccess.CreateParameter();
            fvInspectTime.param.ParameterName = "@InspectTime";
            fvInspectTime.param.DbType = System.Data.DbType.DateTime;
            DateTime inspectTime;
            if (StrToTime(sampleInfo.TestTime, out inspectTime))
            {
                fvInspectTime.param.Value = inspectTime;
            }
            else
            {
                fvInspectTime.param.Value = DBNull.Value;
            }
            parameters.Add(fvInspectTime);

            FieldValue fvReceiveTime = new FieldValue();
            fvReceiveTime.Field = "ReceiveTime";
            fvReceiveTime.param = DataAccess.CreateParameter();
            fvReceiveTime.param.ParameterName = "@ReceiveTime";
            fvReceiveTime.param.DbType = System.Data.DbType.DateTime;
            fvReceiveTime.param.Value = recvTime;
            parameters.Add(fvReceiveTime);

            parameters.Add(CreateStringFieldValue("AbnormalKind", "@AbnormalKind", abnormalKind));
            parameters.Add(CreateStringFieldValue("AbnormalText", "@AbnormalText", abnormalText));

            return parameters;
        }
        
        #region Version 100 中大 second edition .

        /// <summary>
        /// Predicate matching the "ItemID" field by exact name.
        /// </summary>
        private static bool FieldValueFinder(FieldValue fv)
        {
            if (fv.Field.Equals("ItemID"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 封装需要查找的字段列表.
        /// </summary>
        private List<FieldValue> PrepareList(string[] strArray)
        {
            List<FieldValue> parameters = new List<FieldValue>();
            foreach (string strField in strArray)
            {
                FieldValue field = new FieldValue();
                field.Field =  strField;
                field.param = DataAccess.CreateParameter();
                field.param.ParameterName = "@" + strField;
                field.param.DbType = DbType.String;
            }
            return parameters;

        }

        /// <summary>
        /// 封装tblTestResult所需的各个参数（三分类仪器）.
        /// </summary>
        private List<FieldValue> PrepareListForTestResultInsert(MidCommLib.MidCommLib_XXID.SampleInfo sampleInfo, MidCommLib.MidCommLib_XXID.Parameter param, DateTime recvTime)
        {
            // Builds a three-part test-result row. It takes the numeric value straight from FVal
            // and applies no CBC-only blanking.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("SpecimenID", "@SpecimenID", sampleInfo.SampleId.Trim()));
            // The class code is fixed at C3Diff for every XXID result.
            parameters.Add(CreateIntFieldValue("ClassCode", "@ClassCode", (int)ClassCode.C3Diff));
            parameters.Add(CreateStringFieldValue("ItemCode", "@ItemCode", param.Name));
            parameters.Add(CreateDoubleFieldValue("Value", "@Value", param.FVal));
            parameters.Add(CreateStringFieldValue("Unit", "@Unit", defUnit.GetUnit(param.Name)));
            // The text value is StrVal as sent. No High, Low, Hint or edit-flag columns are
            // written for this record type.
            parameters.Add(CreateStringFieldValue("strValue", "@strValue", param.StrVal));

            FieldValue fvReceiveTime = new FieldValue();
            fvReceiveTime.Field = "ReceiveTime";
            fvReceiveTime.param = DataAccess.CreateParameter();
            fvReceiveTime.param.ParameterName = "@ReceiveTime";
            fvReceiveTime.param.DbType = System.Data.DbType.DateTime;
            fvReceiveTime.param.Value = recvTime;
            parameters.Add(fvReceiveTime);

            FieldValue fvInspectTime = new FieldValue();
            fvInspectTime.Field = "InspectTime";
            fvInspectTime.param = DataAccess.CreateParameter();
            fvInspectTime.param.ParameterName = "@InspectTime";
            fvInspectTime.param.DbType = System.Data.DbType.DateTime;
            DateTime inspectTime;
            // An unparsable TestTime stores NULL.
            if (StrToTime(sampleInfo.TestTime, out inspectTime))
            {
                fvInspectTime.param.Value = inspectTime;
            }
            else
            {
                fvInspectTime.param.Value = DBNull.Value;
            }
            parameters.Add(fvInspectTime);
            return parameters;
        }

        /// <summary>
        /// Builds the 15ID picture row: times, RBC and PLT histograms widened to ints, the picture
        /// format, compressed scatter data and bitmaps, totals, and mode texts from resources.
        /// </summary>
        private List<FieldValue> PrepareListForPicResultInsert(SampleInfo sampleInfo, Parameters param, Histogram rbcHist, Histogram pltHist, Scatter sctBaso,
        Scatter sctDiff, byte[] bmpBaso, byte[] bmpDiff, Total total , string instrumentName, string instrumentModel, DateTime recvTime, ClassCode threeOrFive, ProtocolType protocol)
        {
            List<FieldValue> parameters = new List<FieldValue>();

            FieldValue fvSampleID = new FieldValue();
            fvSampleID.Field = "SpecimenID";
            fvSampleID.param = DataAccess.CreateParameter();
            fvSampleID.param.DbType = System.Data.DbType.String;
            fvSampleID.param.ParameterName = "@SpecimenID";
            fvSampleID.param.Value = sampleInfo.SampleId.Trim();
            parameters.Add(fvSampleID);

            FieldValue fvInspectTime = new FieldValue();
            fvInspectTime.Field = "InspectTime";
            fvInspectTime.param = DataAccess.CreateParameter();
            fvInspectTime.param.ParameterName = "@InspectTime";
            fvInspectTime.param.DbType = System.Data.DbType.DateTime;

            DateTime inspectTime;
            if (StrToTime(sampleInfo.TestTime, out inspectTime))
            {
                fvInspectTime.param.Value = inspectTime;
            }
            else
            {
                fvInspectTime.param.Value = DBNull.Value;
            }
            parameters.Add(fvInspectTime);

            FieldValue fvReceiveTime = new FieldValue();
            fvReceiveTime.Field = "ReceiveTime";
            fvReceiveTime.param = DataAccess.CreateParameter();
            fvReceiveTime.param.ParameterName = "@ReceiveTime";
            fvReceiveTime.param.DbType = System.Data.DbType.DateTime;
            fvReceiveTime.param.Value = recvTime;
            parameters.Add(fvReceiveTime);

            #region 直方图数据文件            

            FieldValue fvRbcLeft = new FieldValue();
            fvRbcLeft.Field = "RbcLeft";
            fvRbcLeft.param = DataAccess.CreateParameter();
            fvRbcLeft.param.ParameterName = "@RbcLeft";
            fvRbcLeft.param.DbType = System.Data.DbType.Int32;
            // Left and Right are copied from the histogram record as Int32 values.
            fvRbcLeft.param.Value = rbcHist.Left;
            parameters.Add(fvRbcLeft);

            FieldValue fvRbcRight = new FieldValue();
            fvRbcRight.Field = "RbcRight";
            fvRbcRight.param = DataAccess.CreateParameter();
            fvRbcRight.param.ParameterName = "@RbcRight";
            fvRbcRight.param.DbType = System.Data.DbType.Int32;
            fvRbcRight.param.Value = rbcHist.Right;
            parameters.Add(fvRbcRight);

            FieldValue fvRbcHistValue = new FieldValue();
            fvRbcHistValue.Field = "RBCHistogram";
            fvRbcHistValue.param = DataAccess.CreateParameter();
            fvRbcHistValue.param.ParameterName = "@RBCHistogram";
            fvRbcHistValue.param.DbType = System.Data.DbType.Binary;
            // The RBC histogram keeps its full received length, at four bytes per entry.
            byte[] arrayValue = new byte[rbcHist.Value.Length * 4];
            ConvertToByteArray(rbcHist.Value, 0, arrayValue, 0, rbcHist.Value.Length);
            fvRbcHistValue.param.Value = arrayValue;
            parameters.Add(fvRbcHistValue);

            FieldValue fvPltLeft = new FieldValue();
            fvPltLeft.Field = "PltLeft";
            fvPltLeft.param = DataAccess.CreateParameter();
            fvPltLeft.param.ParameterName = "@PltLeft";
            fvPltLeft.param.DbType = System.Data.DbType.Int32;
            fvPltLeft.param.Value = pltHist.Left;
            parameters.Add(fvPltLeft);

            FieldValue fvPltRight = new FieldValue();
            fvPltRight.Field = "PltRight";
            fvPltRight.param = DataAccess.CreateParameter();
            fvPltRight.param.ParameterName = "@PltRight";
            fvPltRight.param.DbType = System.Data.DbType.Int32;
            fvPltRight.param.Value = pltHist.Right;
            parameters.Add(fvPltRight);

            FieldValue fvPltHistValue = new FieldValue();
            fvPltHistValue.Field = "PLTHistogram";
            fvPltHistValue.param = DataAccess.CreateParameter();
            fvPltHistValue.param.ParameterName = "@PLTHistogram";
            fvPltHistValue.param.DbType = System.Data.DbType.Binary;
            // The PLT histogram is always stored as exactly 128 values (512 bytes). A shorter
            // pltHist.Value makes ConvertToByteArray throw, and entries past 128 are not stored.
            byte[] arrayValuePltHist = new byte[512];
            ConvertToByteArray(pltHist.Value, 0, arrayValuePltHist, 0, 128);
            fvPltHistValue.param.Value = arrayValuePltHist;
            parameters.Add(fvPltHistValue);

            FieldValue fvPicFormat = new FieldValue();
            fvPicFormat.Field = "PicFormat";
            fvPicFormat.param = DataAccess.CreateParameter();
            fvPicFormat.param.ParameterName = "@PicFormat";
            fvPicFormat.param.DbType = System.Data.DbType.Int32;
            // Bitmaps take priority over raw scatter points. Both bitmaps must be present for BMP,
            // and both point sets for DATASTREAM.
            if (bmpBaso!=null && bmpDiff != null)
            {
                // The PicFormat enum is bound as the value of the Int32 parameter.
                fvPicFormat.param.Value = PicFormat.BMP;
            }
            else if (sctBaso.PointValue!= null && sctDiff.PointValue != null)
            {
                fvPicFormat.param.Value = PicFormat.DATASTREAM;
            }
            else
            {
                // NOTHING is chosen when neither pair is complete, for example a Baso bitmap
                // without a Diff bitmap and no points.
                fvPicFormat.param.Value = PicFormat.NOTHING;
            }
            parameters.Add(fvPicFormat);


            FieldValue fvBasoScatterNum = new FieldValue();
            fvBasoScatterNum.Field = "BasoScatterNum";
            fvBasoScatterNum.param = DataAccess.CreateParameter();
            fvBasoScatterNum.param.ParameterName = "@BasoScatterNum";
            fvBasoScatterNum.param.DbType = System.Data.DbType.Int32;
            // The counts are written even when the matching points are left out.
            fvBasoScatterNum.param.Value = sctBaso.Number;
            parameters.Add(fvBasoScatterNum);

            // Scatter points are not stored for three-part results even when present, but their
            // counts are always written.
            if (sctBaso.PointValue != null && threeOrFive != ClassCode.C3Diff)
            {
                FieldValue fvBasoScatter = new FieldValue();
                fvBasoScatter.Field = "BasoScatter";
                fvBasoScatter.param = DataAccess.CreateParameter();
                fvBasoScatter.param.ParameterName = "@BasoScatter";
                fvBasoScatter.param.DbType = System.Data.DbType.Binary;
                // The points are GZip-compressed before binding, the same as the bitmaps below.
                fvBasoScatter.param.Value = JalleTec.GZip.Compress(sctBaso.PointValue);
                parameters.Add(fvBasoScatter);
            }

            FieldValue fvDiffScatterNum = new FieldValue();
            fvDiffScatterNum.Field = "DiffScatterNum";
            fvDiffScatterNum.param = DataAccess.CreateParameter();
            fvDiffScatterNum.param.ParameterName = "@DiffScatterNum";
            fvDiffScatterNum.param.DbType = System.Data.DbType.Int32;
            fvDiffScatterNum.param.Value = sctDiff.Number;
            parameters.Add(fvDiffScatterNum);

            if (sctDiff.PointValue != null && threeOrFive != ClassCode.C3Diff)
            {
                FieldValue fvDiffScatter = new FieldValue();
                fvDiffScatter.Field = "DiffScatter";
                fvDiffScatter.param = DataAccess.CreateParameter();
                fvDiffScatter.param.ParameterName="@DiffScatter";
                fvDiffScatter.param.DbType = System.Data.DbType.Binary;
                fvDiffScatter.param.Value = JalleTec.GZip.Compress(sctDiff.PointValue);
                parameters.Add(fvDiffScatter);
            }

            // Each bitmap column is added only when that bitmap is present, whatever picture
            // format was chosen above.
            if (bmpBaso != null)
            {
                FieldValue fvBasoBMP = new FieldValue();
                fvBasoBMP.Field = "BasoBMP";
                fvBasoBMP.param = DataAccess.CreateParameter();
                fvBasoBMP.param.ParameterName = "@BasoBMP";
                fvBasoBMP.param.DbType = System.Data.DbType.Binary;
                fvBasoBMP.param.Value = JalleTec.GZip.Compress(bmpBaso);
                parameters.Add(fvBasoBMP);
            }

            if (bmpDiff != null)
            {
                FieldValue fvDiffBMP = new FieldValue();
                fvDiffBMP.Field = "DiffBMP";
                fvDiffBMP.param = DataAccess.CreateParameter();
                fvDiffBMP.param.ParameterName = "@DiffBMP";
                fvDiffBMP.param.DbType = System.Data.DbType.Binary;
                fvDiffBMP.param.Value = JalleTec.GZip.Compress(bmpDiff);
                parameters.Add(fvDiffBMP);
            }

            FieldValue fvBasoTotal = new FieldValue();
            fvBasoTotal.Field = "BasoTotal";
            fvBasoTotal.param = DataAccess.CreateParameter();
            fvBasoTotal.param.ParameterName = "@BasoTotal";
            fvBasoTotal.param.DbType = System.Data.DbType.Int32;
            // The Baso and Diff totals come from the Total record in every case, unlike the WBC,
            // RBC and PLT totals below.
            fvBasoTotal.param.Value = total.BasoTotal;
            parameters.Add(fvBasoTotal);

            FieldValue fvDiffTotal = new FieldValue();
            fvDiffTotal.Field = "DiffTotal";
            fvDiffTotal.param = DataAccess.CreateParameter();
            fvDiffTotal.param.ParameterName = "@DiffTotal";
            fvDiffTotal.param.DbType = System.Data.DbType.Int32;
            fvDiffTotal.param.Value = total.DiffTotal;
            parameters.Add(fvDiffTotal);

            double resultValue = -1;
            FieldValue fvWbcTotal = new FieldValue();
            fvWbcTotal.Field = "WbcTotal";
            fvWbcTotal.param = DataAccess.CreateParameter();
            fvWbcTotal.param.ParameterName = "@WbcTotal";
            fvWbcTotal.param.DbType = System.Data.DbType.Int32;
            // Only five-part results over LIS2A take the totals sent by the instrument. All other
            // cases derive the totals from the WBC, RBC and PLT parameter values.
            if (threeOrFive == ClassCode.C5Diff && protocol == ProtocolType.LIS2A)
            {
                fvWbcTotal.param.Value = total.WbcTotal;
            }
            else
            {
                // A failed double.TryParse sets resultValue to 0, so an unparsable WBC stores 0,
                // not -1. Example: WBC "7.5" stores 75.
                resultValue = -1;
                double.TryParse(param["WBC"].Val, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue);
                fvWbcTotal.param.Value = resultValue * 10;
            }
            parameters.Add(fvWbcTotal);

            FieldValue fvRbcTotal = new FieldValue();
            fvRbcTotal.Field = "RbcTotal";
            fvRbcTotal.param = DataAccess.CreateParameter();
            fvRbcTotal.param.ParameterName = "@RbcTotal";
            fvRbcTotal.param.DbType = System.Data.DbType.Int32;
            if (threeOrFive == ClassCode.C5Diff && protocol == ProtocolType.LIS2A)
            {
                fvRbcTotal.param.Value = total.RbcTotal;
            }
            else
            {
                // RBC is scaled by 100. Example: "4.52" gives 452. An unparsable value gives 0.
                resultValue = -1;
                double.TryParse(param["RBC"].Val, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue);
                fvRbcTotal.param.Value = resultValue * 100;
            }
            parameters.Add(fvRbcTotal);

            FieldValue fvPltTotal = new FieldValue();
            fvPltTotal.Field = "PltTotal";
            fvPltTotal.param = DataAccess.CreateParameter();
            fvPltTotal.param.ParameterName = "@PltTotal";
            fvPltTotal.param.DbType = System.Data.DbType.Int32;
            if (threeOrFive == ClassCode.C5Diff && protocol == ProtocolType.LIS2A)
            {
                fvPltTotal.param.Value = total.PltTotal;
            }
            else
            {
                // PLT is stored unscaled. Example: "250" stores 250.
                resultValue = -1;
                double.TryParse(param["PLT"].Val, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue);
                fvPltTotal.param.Value = resultValue;
            }
            parameters.Add(fvPltTotal);
            #endregion

            FieldValue fvProtocol = new FieldValue();
            fvProtocol.Field = "ProtocolType";
            fvProtocol.param = DataAccess.CreateParameter();
            fvProtocol.param.ParameterName = "@ProtocolType";
            fvProtocol.param.DbType = System.Data.DbType.Int32;
            // The protocol and class code enums are bound directly to Int32 parameters.
            fvProtocol.param.Value = protocol;
            parameters.Add(fvProtocol);

            FieldValue fvClassCode = new FieldValue();
            fvClassCode.Field = "ClassCode";
            fvClassCode.param = DataAccess.CreateParameter();
            fvClassCode.param.ParameterName = "@ClassCode";
            fvClassCode.param.DbType = System.Data.DbType.Int32;
            fvClassCode.param.Value = threeOrFive;
            parameters.Add(fvClassCode);

            FieldValue fvInstrumentName = new FieldValue();
            fvInstrumentName.Field = "Instrument";
            fvInstrumentName.param = DataAccess.CreateParameter();
            fvInstrumentName.param.ParameterName = "@Instrument";
            fvInstrumentName.param.DbType = System.Data.DbType.String;
            fvInstrumentName.param.Value = instrumentName;
            parameters.Add(fvInstrumentName);

            FieldValue fvInstrumentModel = new FieldValue();
            fvInstrumentModel.Field = "InstrumentModel";
            fvInstrumentModel.param = DataAccess.CreateParameter();
            fvInstrumentModel.param.ParameterName = "@InstrumentModel";
            fvInstrumentModel.param.DbType = System.Data.DbType.String;
            fvInstrumentModel.param.Value = instrumentModel;
            parameters.Add(fvInstrumentModel);

            FieldValue fvBloodMode = new FieldValue();
            fvBloodMode.Field = "BloodMode";
            fvBloodMode.param = DataAccess.CreateParameter();
            fvBloodMode.param.ParameterName = "@BloodMode";
            fvBloodMode.param.DbType = System.Data.DbType.String;
            if (threeOrFive == ClassCode.C5Diff)
            {
                string[] bloodMode = ResourceManager.GetString("AlleNia.FivePartDiff.BloodMode").Split('\n');
                switch (sampleInfo.Mode)
                {
                    case "0":
                        fvBloodMode.param.Value = bloodMode[0];
                        break;
                    case "1":
                        fvBloodMode.param.Value = bloodMode[1];
                        break;
                    case "2":
                        fvBloodMode.param.Value = bloodMode[2];
                        break;
                    case "3":
                        fvBloodMode.param.Value = bloodMode[3];
                        break;
                    case "":
                        fvBloodMode.param.Value = string.Empty;
                        break;
                    default:
                        // An unknown code stores the literal "Not support" instead of failing.
                        fvBloodMode.param.Value = "Not support";
                        break;
                }
            }
            else if (threeOrFive == ClassCode.C3Diff)
            {
                // Three-part modes use codes "0" to "5", so this resource needs six lines.
                string[] bloodMode = ResourceManager.GetString("AlleNia.ThreePartDiff.BloodMode").Split('\n');
                switch (sampleInfo.Mode)
                {
                    case "0":
                        fvBloodMode.param.Value = bloodMode[0];
                        break;
                    case "1":
                        fvBloodMode.param.Value = bloodMode[1];
                        break;
                    case "2":
                        fvBloodMode.param.Value = bloodMode[2];
                        break;
                    case "3":
                        fvBloodMode.param.Value = bloodMode[3];
                        break;
                    case "4":
                        fvBloodMode.param.Value = bloodMode[4];
                        break;
                    case "5":
                        fvBloodMode.param.Value = bloodMode[5];
                        break;
                    case "":
                        fvBloodMode.param.Value = string.Empty;
                        break;
                    default:
                        fvBloodMode.param.Value = "Not support";
                        break;
                }
            }
            else
            {
                // Class codes other than five-part and three-part get "Not support".
                fvBloodMode.param.Value = "Not support";
            }
            parameters.Add(fvBloodMode);

            FieldValue fvBloodModeCode = new FieldValue();
            fvBloodModeCode.Field = "BloodModeCode";
            fvBloodModeCode.param = DataAccess.CreateParameter();
            fvBloodModeCode.param.ParameterName = "@BloodModeCode";
            fvBloodModeCode.param.DbType = System.Data.DbType.Int32;
            // The raw Mode string is bound to an Int32 parameter. Converting it is left to the
            // provider, so an empty Mode reaches it as an empty string.
            fvBloodModeCode.param.Value = sampleInfo.Mode;
            parameters.Add(fvBloodModeCode);

            FieldValue fvAnalysisMode = new FieldValue();
            fvAnalysisMode.Field = "AnalysisMode";
            fvAnalysisMode.param = DataAccess.CreateParameter();
            fvAnalysisMode.param.ParameterName = "@AnalysisMode";
            fvAnalysisMode.param.DbType = System.Data.DbType.String;
            // The five-part analysis-mode resource is used for every class code, and only codes
            // "0" and "1" select a line.
            string[] analysisMode = ResourceManager.GetString("AlleNia.FivePartDiff.AnalysisMode").Split('\n');
            switch (sampleInfo.AnaMode)
            {
                case "0":
                    fvAnalysisMode.param.Value = analysisMode[0];
                    break;
                case "1":
                    fvAnalysisMode.param.Value = analysisMode[1];
                    break;
                case "":
                    fvAnalysisMode.param.Value = string.Empty;
                    break;
                default:
                    fvAnalysisMode.param.Value = "Not support";
                    break;
            }
            parameters.Add(fvAnalysisMode);

            FieldValue fvAnalysisModeCode = new FieldValue();
            fvAnalysisModeCode.Field = "AnalysisModeCode";
            fvAnalysisModeCode.param = DataAccess.CreateParameter();
            fvAnalysisModeCode.param.ParameterName = "@AnalysisModeCode";
            fvAnalysisModeCode.param.DbType = System.Data.DbType.Int32;
            int intParam = -1;
            // A failed Int32.TryParse overwrites intParam with 0, so an empty or non-numeric
            // AnaMode stores code 0, not -1.
            Int32.TryParse(sampleInfo.AnaMode, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out intParam);
            fvAnalysisModeCode.param.Value = intParam;
            parameters.Add(fvAnalysisModeCode);
            return parameters;
        }

        /// <summary>
        /// 封装直方图数据（三分类仪器）.
        /// </summary>
        private List<FieldValue> PrepareListForPicResultInsert(MidCommLib.MidCommLib_XXID.SampleInfo sampleInfo, MidCommLib.MidCommLib_XXID.Parameters param, MidCommLib.MidCommLib_XXID.LRegion lRegion, MidCommLib.MidCommLib_XXID.Histogram wbcHist, MidCommLib.MidCommLib_XXID.Histogram rbcHist, MidCommLib.MidCommLib_XXID.Histogram pltHist, string instrumentName, string instrumentModel, string animalType, DateTime recvTime, ProtocolType protocol)
        {
            // Builds the XXID picture row from the region array, the three histograms and the WBC,
            // RBC and PLT values.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("SpecimenID", "@SpecimenID", sampleInfo.SampleId.Trim()));

            FieldValue fvInspectTime = new FieldValue();
            fvInspectTime.Field = "InspectTime";
            fvInspectTime.param = DataAccess.CreateParameter();
            fvInspectTime.param.ParameterName = "@InspectTime";
            fvInspectTime.param.DbType = System.Data.DbType.DateTime;
            DateTime inspectTime;
            if (StrToTime(sampleInfo.TestTime, out inspectTime))
            {
                fvInspectTime.param.Value = inspectTime;
            }
            else
            {
                fvInspectTime.param.Value = DBNull.Value;
            }
            parameters.Add(fvInspectTime);

            FieldValue fvReceiveTime = new FieldValue();
            fvReceiveTime.Field = "ReceiveTime";
            fvReceiveTime.param = DataAccess.CreateParameter();
            fvReceiveTime.param.ParameterName = "@ReceiveTime";
            fvReceiveTime.param.DbType = System.Data.DbType.DateTime;
            fvReceiveTime.param.Value = recvTime;
            parameters.Add(fvReceiveTime);

            // The parameter names here (@Wbc1..@Wbc4) differ from the field names. This matters
            // only if the DAL matches on parameter names.
            parameters.Add(CreateIntFieldValue("WbcGranMid", "@Wbc1", lRegion.Value[0]));
            // lRegion.Value holds eight boundaries in this order: WBC gran-mid, gran-right,
            // ly-left and ly-mid, then RBC left and right, then PLT left and right at indexes 6
            // and 7.
            FieldValue fvWbcGranRight = CreateIntFieldValue("WbcGranRight", "@Wbc2", lRegion.Value[1]);
            FieldValue fvWbcLyLeft = CreateIntFieldValue("WbcLyLeft", "@Wbc3", lRegion.Value[2]);
            parameters.Add(CreateIntFieldValue("WbcLyMid", "@Wbc4", lRegion.Value[3]));

            // WbcGranRight and WbcLyLeft are stored only for the listed animal codes and "Human".
            // For any other code those two columns are left out of the insert.
            if (animalType.Equals("00") || animalType.Equals("01") || animalType.Equals("02") || animalType.Equals("04")
                || animalType.Equals("11") || animalType.Equals("12") || animalType.Equals("13") || animalType.Equals("16")
                || animalType.Equals("Human"))
            {
                parameters.Add(fvWbcGranRight);
                parameters.Add(fvWbcLyLeft);
            }

            // Every XXID histogram keeps its full length at four bytes per entry, unlike the fixed
            // 128-entry PLT histogram of the 15ID path.
            byte[] wbcArrayValue = new byte[wbcHist.Value.Length * 4];
            ConvertToByteArray(wbcHist.Value, 0, wbcArrayValue, 0, wbcHist.Value.Length);
            parameters.Add(CreateBinaryFieldValue("WBCHistogram", "@WBCHistogram", wbcArrayValue));

            parameters.Add(CreateIntFieldValue("RbcLeft", "@RbcLeft", lRegion.Value[4]));
            parameters.Add(CreateIntFieldValue("RbcRight", "@RbcRight", lRegion.Value[5]));

            byte[] rbcArrayValue = new byte[rbcHist.Value.Length * 4];
            ConvertToByteArray(rbcHist.Value, 0, rbcArrayValue, 0, rbcHist.Value.Length);
            parameters.Add(CreateBinaryFieldValue("RBCHistogram", "@RBCHistogram", rbcArrayValue));

            // Created here but added only together with PltTotal below, so these two fields are
            // saved or left out with it.
            FieldValue fvPltLeft = CreateIntFieldValue("PltLeft", "@PltLeft", lRegion.Value[6]);
            FieldValue fvPltRight = CreateIntFieldValue("PltRight", "@PltRight", lRegion.Value[7]);

            byte[] pltArrayValue = new byte[pltHist.Value.Length * 4];
            ConvertToByteArray(pltHist.Value, 0, pltArrayValue, 0, pltHist.Value.Length);
            parameters.Add(CreateBinaryFieldValue("PLTHistogram", "@PLTHistogram", pltArrayValue));

            // No scatter data exists on this path, so PicFormat is fixed at NOTHING.
            parameters.Add(CreateIntFieldValue("PicFormat", "@PicFormat", (int)PicFormat.NOTHING));

            FieldValue fvWbcTotal = new FieldValue();
            fvWbcTotal.Field = "WbcTotal";
            fvWbcTotal.param = DataAccess.CreateParameter();
            fvWbcTotal.param.ParameterName = "@WbcTotal";
            fvWbcTotal.param.DbType = System.Data.DbType.Int32;
            double resultValue = -1;
            // The totals use the same scaling as the five-part path: WBC×10, RBC×100, PLT
            // unscaled. A failed parse yields 0.
            double.TryParse(param["WBC"].StrVal, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue);
            // Example: WBC text "6.2" stores 62.
            fvWbcTotal.param.Value = resultValue * 10;
            parameters.Add(fvWbcTotal);

            FieldValue fvRbcTotal = new FieldValue();
            fvRbcTotal.Field = "RbcTotal";
            fvRbcTotal.param = DataAccess.CreateParameter();
            fvRbcTotal.param.ParameterName = "@RbcTotal";
            fvRbcTotal.param.DbType = System.Data.DbType.Int32;
            resultValue = -1;
            double.TryParse(param["RBC"].StrVal, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue);
            fvRbcTotal.param.Value = resultValue * 100;
            parameters.Add(fvRbcTotal);

            FieldValue fvPltTotal = new FieldValue();
            fvPltTotal.Field = "PltTotal";
            fvPltTotal.param = DataAccess.CreateParameter();
            fvPltTotal.param.ParameterName = "@PltTotal";
            fvPltTotal.param.DbType = System.Data.DbType.Int32;
            resultValue = -1;
            // PltTotal, PltLeft and PltRight are added together. If the PLT lookup throws, all
            // three are left out of the insert and the rest of the row is still saved.
            try
            {
                double.TryParse(param["PLT"].StrVal, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue);
                fvPltTotal.param.Value = resultValue;
                parameters.Add(fvPltTotal);
                parameters.Add(fvPltLeft);
                parameters.Add(fvPltRight);
            }
            catch (Exception)
            {
            }

            FieldValue fvProtocol = new FieldValue();
            fvProtocol.Field = "ProtocolType";
            fvProtocol.param = DataAccess.CreateParameter();
            fvProtocol.param.ParameterName = "@ProtocolType";
            fvProtocol.param.DbType = System.Data.DbType.Int32;
            fvProtocol.param.Value = protocol;
            parameters.Add(fvProtocol);

            FieldValue fvClassCode = new FieldValue();
            fvClassCode.Field = "ClassCode";
            fvClassCode.param = DataAccess.CreateParameter();
            fvClassCode.param.ParameterName = "@ClassCode";
            fvClassCode.param.DbType = System.Data.DbType.Int32;
            // The class code is fixed at C3Diff.
            fvClassCode.param.Value = ClassCode.C3Diff;
            parameters.Add(fvClassCode);

            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", instrumentName));
            parameters.Add(CreateStringFieldValue("InstrumentModel", "@InstrumentModel", instrumentModel));

            FieldValue fvBloodMode = new FieldValue();
            fvBloodMode.Field = "BloodMode";
            fvBloodMode.param = DataAccess.CreateParameter();
            fvBloodMode.param.ParameterName = "@BloodMode";
            fvBloodMode.param.DbType = System.Data.DbType.String;
            // Mode codes "0" to "5" index the lines of the three-part resource.
            string[] bloodMode = ResourceManager.GetString("AlleNia.ThreePartDiff.BloodMode").Split('\n');
            switch (sampleInfo.Mode)
            {
                case "0":
                    fvBloodMode.param.Value = bloodMode[0];
                    break;
                case "1":
                    fvBloodMode.param.Value = bloodMode[1];
                    break;
                case "2":
                    fvBloodMode.param.Value = bloodMode[2];
                    break;
                case "3":
                    fvBloodMode.param.Value = bloodMode[3];
                    break;
                case "4":
                    fvBloodMode.param.Value = bloodMode[4];
                    break;
                case "5":
                    fvBloodMode.param.Value = bloodMode[5];
                    break;
                case "":
                    fvBloodMode.param.Value = string.Empty;
                    break;
                default:
                    fvBloodMode.param.Value = "Not support";
                    break;
            }
            parameters.Add(fvBloodMode);

            FieldValue fvBloodModeCode = new FieldValue();
            fvBloodModeCode.Field = "BloodModeCode";
            fvBloodModeCode.param = DataAccess.CreateParameter();
            fvBloodModeCode.param.ParameterName = "@BloodModeCode";
            fvBloodModeCode.param.DbType = System.Data.DbType.Int32;
            // As in the 15ID path, the raw Mode string goes into an Int32 parameter.
            fvBloodModeCode.param.Value = sampleInfo.Mode;
            parameters.Add(fvBloodModeCode);

            return parameters;
        }

        /// <summary>
        /// Builds the column list for the update in SaveWbcHistogram: the four WBC region
        /// boundaries and the widened WBC histogram.
        /// </summary>
        private List<FieldValue> PrepareListForWbcHistogramUpdate(WbcHistogram wbcHist)
        {
            List<FieldValue> parameters = new List<FieldValue>();

            FieldValue fvWbcHist1 = new FieldValue();
            fvWbcHist1.Field = "WbcGranMid";
            fvWbcHist1.param = DataAccess.CreateParameter();
            fvWbcHist1.param.ParameterName = "@WbcGranMid";
            fvWbcHist1.param.DbType = System.Data.DbType.Int32;
            fvWbcHist1.param.Value = wbcHist.m_GranMid;
            parameters.Add(fvWbcHist1);

            FieldValue fvWbcHist2 = new FieldValue();
            fvWbcHist2.Field = "WbcGranRight";
            fvWbcHist2.param = DataAccess.CreateParameter();
            // GranRight, LyLeft and LyMid use the parameter names @Wbc2 to @Wbc4, as in the XXID
            // insert builder, while GranMid uses its own field name.
            fvWbcHist2.param.ParameterName = "@Wbc2";
            fvWbcHist2.param.DbType = System.Data.DbType.Int32;
            fvWbcHist2.param.Value = wbcHist.m_GranRight;
            parameters.Add(fvWbcHist2);

            FieldValue fvWbcHist3 = new FieldValue();
            fvWbcHist3.Field = "WbcLyLeft";
            fvWbcHist3.param = DataAccess.CreateParameter();
            fvWbcHist3.param.ParameterName = "@Wbc3";
            fvWbcHist3.param.DbType = System.Data.DbType.Int32;
            fvWbcHist3.param.Value = wbcHist.m_LyLeft;
            parameters.Add(fvWbcHist3);

            FieldValue fvWbcHist4 = new FieldValue();
            fvWbcHist4.Field = "WbcLyMid";
            fvWbcHist4.param = DataAccess.CreateParameter();
            fvWbcHist4.param.ParameterName = "@Wbc4";
            fvWbcHist4.param.DbType = System.Data.DbType.Int32;
            fvWbcHist4.param.Value = wbcHist.m_LyMid;
            parameters.Add(fvWbcHist4);

            FieldValue fvWbcHist = new FieldValue();
            fvWbcHist.Field = "WBCHistogram";
            fvWbcHist.param = DataAccess.CreateParameter();
            fvWbcHist.param.ParameterName = "@WBCHistogram";
            fvWbcHist.param.DbType = System.Data.DbType.Binary;
            // Four bytes per histogram entry. The whole stored WBC histogram is replaced.
            byte[] arrayValue = new byte[wbcHist.Value.Length*4];
            ConvertToByteArray(wbcHist.Value, 0, arrayValue, 0, wbcHist.Value.Length);
            fvWbcHist.param.Value = arrayValue;
            parameters.Add(fvWbcHist);

            return parameters;
        }

        /// <summary>
        /// Builds a full specimen row from Common records. Most strings are trimmed, and date
        /// fields go through the string overload so bad text becomes NULL.
        /// </summary>
        private System.Collections.Generic.List<FieldValue> PrepareListForSpecimenInfoInsert(MidCommLib.MidCommLib_Common.SampleInfo si, MidCommLib.MidCommLib_Common.PatientInfo pi)
        {
            System.Collections.Generic.List<FieldValue> parameters = new System.Collections.Generic.List<FieldValue>();

            DateTime fvInspectDate = new DateTime();
            if (StrToTime(si.TestTime, out fvInspectDate))
            {
                // Only the date part is kept, matching the day-based existence checks.
                parameters.Add(CreateDateTimeFieldValue("InspectDate", "@InspectDate", fvInspectDate.Date));
            }
            else
            {
                // An unparsable test time yields a NULL InspectDate via the string overload.
                parameters.Add(CreateDateTimeFieldValue("InspectDate", "@InspectDate", ""));
            }
            parameters.Add(CreateStringFieldValue("SpecimenID", "@SpecimenID", si.SampleID.Trim()));
            parameters.Add(CreateStringFieldValue("RequestID", "@RequestID", pi.MedicalCareNo.Trim()));
            // Species is filled from PatientType under the parameter name @PatientType.
            parameters.Add(CreateStringFieldValue("Species", "@PatientType", pi.PatientType.Trim()));
            parameters.Add(CreateStringFieldValue("PatientID", "@PatientID", pi.ChartNo.Trim()));
            // The first name goes to OwnerName and the last name to PatientName.
            parameters.Add(CreateStringFieldValue("OwnerName", "@PatientName", pi.FirstName.Trim()));
            parameters.Add(CreateStringFieldValue("PatientName", "@PatientLastName", pi.LastName.Trim()));
            // Gender is stored as sent, without conversion through the gender resource.
            parameters.Add(CreateStringFieldValue("PatientGender", "@PatientGender", pi.Gender.Trim()));
            // An age of zero or less is stored as NULL.
            if (pi.Age > 0)
            {
                parameters.Add(this.CreateDoubleFieldValue("PatientAge", "@PatientAge", pi.Age));
            }
            else
            {
                parameters.Add(this.CreateNullFieldValue("PatientAge", "@PatientAge", System.Data.DbType.Double));
            }
            parameters.Add(CreateStringFieldValue("AgeUnit", "@AgeUnit", this.ConvertPatientAgeUnitValue(pi.AgeType.Trim())));
            // Birthday, DeliverTime, AuditTime and DrawTime all turn unparsable text into NULL.
            parameters.Add(CreateDateTimeFieldValue("Birthday", "@Birthday", pi.Birthday.Trim()));
            // ChargeType, DeliverOffice and BedNo are stored untrimmed.
            parameters.Add(CreateStringFieldValue("ChargeType", "@ChargeType", pi.ChargeType));
            parameters.Add(CreateStringFieldValue("DeliverOffice", "@DeliverOffice", pi.Department));
            parameters.Add(CreateStringFieldValue("BedNo", "@BedNo", pi.BedNo));
            // The Veterinarian column takes the Sender field.
            parameters.Add(CreateStringFieldValue("Veterinarian", "@SpecimenDeliverer", pi.Sender.Trim()));
            parameters.Add(CreateDateTimeFieldValue("DeliverTime", "@DeliverTime", si.SendTime.Trim()));
            // Inspector is written as the empty string on every insert.
            parameters.Add(CreateStringFieldValue("Inspector", "@Inspector", string.Empty));
            parameters.Add(CreateStringFieldValue("Auditor", "@Auditor", pi.Auditor.Trim()));
            parameters.Add(CreateDateTimeFieldValue("AuditTime", "@AuditTime", si.AuditTime.Trim()));
            parameters.Add(CreateStringFieldValue("Diagnosis", "@Diagnosis", pi.Diagnose.Trim()));
            parameters.Add(CreateStringFieldValue("Remark", "@Remark", pi.Remark.Trim()));
            parameters.Add(CreateDateTimeFieldValue("DrawTime", "@SampleTime", si.SampleTime.Trim()));
            parameters.Add(CreateStringFieldValue("CustomRecord1", "@CustomRecord1", pi.Custom1.Trim()));
            parameters.Add(CreateStringFieldValue("CustomRecord2", "@CustomRecord2", pi.Custom2.Trim()));
            parameters.Add(CreateStringFieldValue("CustomRecord3", "@CustomRecord3", pi.Custom3.Trim()));
            parameters.Add(CreateStringFieldValue("CustomRecord4", "@CustomRecord4", pi.Custom4.Trim()));

            return parameters;
        }
        /// <summary>
        /// Builds a specimen row from 15ID records. Gender and age-unit codes are converted here
        /// through resource lines.
        /// </summary>
        private System.Collections.Generic.List<FieldValue> PrepareListForSpecimenInfoInsert(SampleInfo sampleInfo, PatientInfo patientInfo)
        {
            System.Collections.Generic.List<FieldValue> parameters = new System.Collections.Generic.List<FieldValue>();

            FieldValue fvInspectDate = new FieldValue();
            fvInspectDate.Field = "InspectDate";
            fvInspectDate.param = DataAccess.CreateParameter();
            fvInspectDate.param.DbType = System.Data.DbType.Date;
            fvInspectDate.param.ParameterName = "@InspectDate";
            DateTime inspectTime;

            if (StrToTime(sampleInfo.TestTime, out inspectTime))
            {
                fvInspectDate.param.Value = inspectTime.Date;
            }
            else
            {
                fvInspectDate.param.Value = DBNull.Value;
            }
            parameters.Add(fvInspectDate);

            FieldValue fvSampleID = new FieldValue();
            fvSampleID.Field = "SpecimenID";
            fvSampleID.param = DataAccess.CreateParameter();
            fvSampleID.param.DbType = System.Data.DbType.String;
            fvSampleID.param.ParameterName = "@SpecimenID";
            fvSampleID.param.Value = sampleInfo.SampleId.Trim();
            parameters.Add(fvSampleID);

            FieldValue fvRequestID = new FieldValue();
            fvRequestID.Field = "RequestID";
            fvRequestID.param = DataAccess.CreateParameter();
            fvRequestID.param.DbType = System.Data.DbType.String;
            fvRequestID.param.ParameterName = "@RequestID";
            // RequestID takes MedicareNo and PatientID takes PatientNo.
            fvRequestID.param.Value = patientInfo.MedicareNo.Trim();
            parameters.Add(fvRequestID);

            FieldValue fvPatientID = new FieldValue();
            fvPatientID.Field = "PatientID";
            fvPatientID.param = DataAccess.CreateParameter();
            fvPatientID.param.DbType = System.Data.DbType.String;
            fvPatientID.param.ParameterName = "@PatientID";
            fvPatientID.param.Value = patientInfo.PatientNo.Trim();
            parameters.Add(fvPatientID);

            FieldValue fvPatientName = new FieldValue();
            fvPatientName.Field = "PatientName";
            fvPatientName.param = DataAccess.CreateParameter();
            fvPatientName.param.DbType = System.Data.DbType.String;
            fvPatientName.param.ParameterName = "@PatientName";
            fvPatientName.param.Value = patientInfo.Name.Trim();
            parameters.Add(fvPatientName);

            FieldValue fvPatientGender = new FieldValue();
            fvPatientGender.Field = "PatientGender";
            fvPatientGender.param = DataAccess.CreateParameter();
            fvPatientGender.param.DbType = System.Data.DbType.String;
            fvPatientGender.param.ParameterName = "@PatientGender";
            // Resource lines are indexed by code, so the resource needs at least four lines. Code
            // "0" and empty both store the empty string.
            string[] strPatientGender = ResourceManager.GetString("AlleNia.FivePartDiff.Gender").Split('\n');
            switch (patientInfo.Gender)
            {
                case "0":
                    fvPatientGender.param.Value = string.Empty;
                    break;
                case "1":
                    fvPatientGender.param.Value = strPatientGender[1];
                    break;
                case "2":
                    fvPatientGender.param.Value = strPatientGender[2];
                    break;
                case "3":
                    fvPatientGender.param.Value = strPatientGender[3];
                    break;
                case "":
                    fvPatientGender.param.Value = string.Empty;
                    break;
                default:
                    fvPatientGender.param.Value = "Not support";
                    break;
            }
            parameters.Add(fvPatientGender);

            FieldValue fvPatientAge = new FieldValue();
            fvPatientAge.Field = "PatientAge";
            fvPatientAge.param = DataAccess.CreateParameter();
            fvPatientAge.param.DbType = System.Data.DbType.Double;
            fvPatientAge.param.ParameterName = "@PatientAge";
            // An age of zero or below stores NULL.
            if (patientInfo.Age > 0)
            {
                fvPatientAge.param.Value = patientInfo.Age;
            }
            else
            {
                fvPatientAge.param.Value = DBNull.Value;
            }
            parameters.Add(fvPatientAge);

            FieldValue fvAgeUnit = new FieldValue();
            fvAgeUnit.Field = "AgeUnit";
            fvAgeUnit.param = DataAccess.CreateParameter();
            fvAgeUnit.param.DbType = System.Data.DbType.String;
            fvAgeUnit.param.ParameterName = "@AgeUnit";
            // Needs at least five resource lines. Unknown codes store "Not support".
            string[] strAgeUnit = ResourceManager.GetString("AlleNia.FivePartDiff.AgeType").Split('\n');
            switch (patientInfo.AgeType)
            {
                case "0":
                    fvAgeUnit.param.Value = string.Empty;
                    break;
                case "1":
                    fvAgeUnit.param.Value = strAgeUnit[1];
                    break;
                case "2":
                    fvAgeUnit.param.Value = strAgeUnit[2];
                    break;
                case "3":
                    fvAgeUnit.param.Value = strAgeUnit[3];
                    break;
                case "4":
                    fvAgeUnit.param.Value = strAgeUnit[4];
                    break;
                case "":
                    fvAgeUnit.param.Value = string.Empty;
                    break;
                default:
                    fvAgeUnit.param.Value = "Not support";
                    break;
            }
            parameters.Add(fvAgeUnit);

            FieldValue fvChargeType = new FieldValue();
            fvChargeType.Field = "ChargeType";
            fvChargeType.param = DataAccess.CreateParameter();
            fvChargeType.param.DbType = System.Data.DbType.String;
            fvChargeType.param.ParameterName = "@ChargeType";
            // ChargeType takes FeeType, trimmed.
            fvChargeType.param.Value = patientInfo.FeeType.Trim();
            parameters.Add(fvChargeType);

            FieldValue fvDeliverOffice = new FieldValue();
            fvDeliverOffice.Field = "DeliverOffice";
            fvDeliverOffice.param = DataAccess.CreateParameter();
            fvDeliverOffice.param.DbType = System.Data.DbType.String;
            fvDeliverOffice.param.ParameterName = "@DeliverOffice";
            fvDeliverOffice.param.Value = patientInfo.Department.Trim();
            parameters.Add(fvDeliverOffice);

            FieldValue fvBedNo = new FieldValue();
            fvBedNo.Field = "BedNo";
            fvBedNo.param = DataAccess.CreateParameter();
            fvBedNo.param.DbType = System.Data.DbType.String;
            fvBedNo.param.ParameterName = "@BedNo";
            fvBedNo.param.Value = patientInfo.BedNo.Trim();
            parameters.Add(fvBedNo);

            FieldValue fvVeterinarian = new FieldValue();
            fvVeterinarian.Field = "SpecimenDeliverer";
            fvVeterinarian.param = DataAccess.CreateParameter();
            fvVeterinarian.param.DbType = System.Data.DbType.String;
            fvVeterinarian.param.ParameterName = "@SpecimenDeliverer";
            // This builder writes the deliverer to the SpecimenDeliverer column, while the Common
            // builder writes it to Veterinarian.
            fvVeterinarian.param.Value = patientInfo.DeliveryPerson.Trim();
            parameters.Add(fvVeterinarian);

            FieldValue fvDeliverTime = new FieldValue();
            fvDeliverTime.Field = "DeliverTime";
            fvDeliverTime.param = DataAccess.CreateParameter();
            fvDeliverTime.param.DbType = System.Data.DbType.DateTime;
            fvDeliverTime.param.ParameterName = "@DeliverTime";

            DateTime deliverTime;
            // An unparsable delivery time stores NULL.
            if (StrToTime(sampleInfo.DeliveryTime, out deliverTime))
            {
                fvDeliverTime.param.Value = deliverTime;
            }
            else
            {
                fvDeliverTime.param.Value = System.DBNull.Value;
            }

            parameters.Add(fvDeliverTime);

            FieldValue fvInspector = new FieldValue();
            fvInspector.Field = "Inspector";
            fvInspector.param = DataAccess.CreateParameter();
            fvInspector.param.DbType = System.Data.DbType.String;
            fvInspector.param.ParameterName = "@Inspector";
            fvInspector.param.Value = string.Empty;
            parameters.Add(fvInspector);

            FieldValue fvRemark = new FieldValue();
            fvRemark.Field = "Remark";
            fvRemark.param = DataAccess.CreateParameter();
            fvRemark.param.DbType = System.Data.DbType.String;
            fvRemark.param.ParameterName = "@Remark";
            fvRemark.param.Value = patientInfo.Remark.Trim();
            parameters.Add(fvRemark);

            FieldValue fvSampleTime = new FieldValue();
            // The draw time is written to the SampleTime column here, while the Common builder
            // uses DrawTime.
            fvSampleTime.Field = "SampleTime";
            fvSampleTime.param = DataAccess.CreateParameter();
            fvSampleTime.param.DbType = System.Data.DbType.DateTime;
            DateTime drawTime;

            if (StrToTime(sampleInfo.DrawTime, out drawTime))
            {
                fvSampleTime.param.Value = drawTime;
            }
            else
            {
                fvSampleTime.param.Value = System.DBNull.Value;
            }
            fvSampleTime.param.ParameterName = "@SampleTime";
            parameters.Add(fvSampleTime);

            FieldValue fvCustomRecord1 = new FieldValue();
            fvCustomRecord1.Field = "CustomRecord1";
            fvCustomRecord1.param = DataAccess.CreateParameter();
            fvCustomRecord1.param.DbType = System.Data.DbType.String;
            fvCustomRecord1.param.ParameterName = "@CustomRecord1";
            // The custom records are stored untrimmed here, unlike in the Common builder.
            fvCustomRecord1.param.Value = patientInfo.Custom1;
            parameters.Add(fvCustomRecord1);

            FieldValue fvCustomRecord2 = new FieldValue();
            fvCustomRecord2.Field = "CustomRecord2";
            fvCustomRecord2.param = DataAccess.CreateParameter();
            fvCustomRecord2.param.DbType = System.Data.DbType.String;
            fvCustomRecord2.param.ParameterName = "@CustomRecord2";
            fvCustomRecord2.param.Value = patientInfo.Custom2;
            parameters.Add(fvCustomRecord2);

            FieldValue fvCustomRecord3 = new FieldValue();
            fvCustomRecord3.Field = "CustomRecord3";
            fvCustomRecord3.param = DataAccess.CreateParameter();
            fvCustomRecord3.param.DbType = System.Data.DbType.String;
            fvCustomRecord3.param.ParameterName = "@CustomRecord3";
            fvCustomRecord3.param.Value = patientInfo.Custom3;
            parameters.Add(fvCustomRecord3);

            FieldValue fvCustomRecord4 = new FieldValue();
            fvCustomRecord4.Field = "CustomRecord4";
            fvCustomRecord4.param = DataAccess.CreateParameter();
            fvCustomRecord4.param.DbType = System.Data.DbType.String;
            fvCustomRecord4.param.ParameterName = "@CustomRecord4";
            fvCustomRecord4.param.Value = patientInfo.Custom4;
            parameters.Add(fvCustomRecord4);

            return parameters;
        }

        #endregion

        #region string转换为double类型时的异常统一处理方法.

        /// <summary>
        /// 通过浮点型转换方法,将检搜值转化为浮点型，含“*”或“+”的转化为-1，其他不是浮点数据的转化为-2.
        /// </summary>
        private static bool StrToDouble(string value, out double resultValue)
        {
            // Marker values for unparsable input: text holding '*' or '+' gives -1 and anything
            // else gives -2. Callers can still tell success from the return value. Example: "***"
            // gives -1 and "----" gives -2.
            bool isDouble = false;
            // Parsing is culture-invariant with NumberStyles.Float, so '.' is the decimal
            // separator. Example: "1.5" parses, while "1,5" fails and becomes -2.
            isDouble = double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue);
            if (!isDouble)
            {
                if (value.Contains("*")||value.Contains("+"))
                {
                    resultValue = -1;
                }
                else
                {
                    resultValue = -2;
                }
            }
            // true only when the text parsed. The markers are set only on failure.
            return isDouble;
        }

        private bool StrToTime(string value, out DateTime time)
        {
            // TryParse uses the current culture and leaves MinValue on failure. The MinValue check
            // therefore also turns a failed parse into false.
            DateTime.TryParse(value,out time);
            // MaxValue is rejected as well, so true means a parsed value strictly between MinValue
            // and MaxValue. Example: "garbage" leaves MinValue and returns false.
            if (DateTime.Compare(time,System.DateTime.MinValue)<=0 ||DateTime.Compare(time,System.DateTime.MaxValue)>=0)
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// 判断数据库是否存在该记录.
        /// </summary>
        public bool IsSampleExist(SampleInfo sampleInfo)
        {
            // Same-day check for 15ID samples. The query runs without this.trans.
            DAL.IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblSpecimenInfo);
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append("SpecimenID=@SpecimenID");
            s.Append(" and DAY(InspectDate)=DAY(CAST(@InspectTime as datetime ))");
            s.Append(" and Month(InspectDate)=Month(CAST(@InspectTime as datetime ))");
            s.Append(" and Year(InspectDate)=Year(CAST(@InspectTime as datetime ))");

            DbParameter param1 = DataAccess.CreateParameter();
            param1.DbType = System.Data.DbType.String;
            param1.ParameterName = "@SpecimenID";
            param1.Value = sampleInfo.SampleId.Trim();

            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@InspectTime";
            param2.DbType = System.Data.DbType.String;
            // The test time is bound as untrimmed text and converted by the SQL CAST.
            param2.Value = sampleInfo.TestTime;

            // Any returned row counts. The table is not inspected further.
            System.Data.DataTable dt = dataManager.SynQuery(s.ToString(), param1, param2);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 识别标本数据.
        /// </summary>
        /// <param name="strSampleID">样本记录号</param>
        /// <param name="strTestTime">检查时间</param>
        /// <returns>标本存在或不存在</returns>
        public bool IsSampleExist(string strSampleID, string strTestTime)
        {
            // Same-day check used by SaveAnimalType and the Common SaveSampleInfo. Like the other
            // overload, it queries without this.trans.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblSpecimenInfo);

            // Time of day is ignored; only the calendar date of the test time is compared.
            string strSelect = "SpecimenID = @SampleID and DAY(InspectDate) = DAY(CAST(@InspectDate as datetime)) and Month(InspectDate) = Month(CAST(@InspectDate as datetime)) and Year(InspectDate) = Year(CAST(@InspectDate as datetime))";
            // The ID is bound as given, without trimming.
            DbParameter paramSampleID = DataAccess.CreateParameter("@SampleID", System.Data.DbType.String, strSampleID);
            DbParameter paramTestTime = DataAccess.CreateParameter("@InspectDate", System.Data.DbType.String, strTestTime);
            System.Data.DataTable tableSpecimen = dataManager.SynQuery(strSelect,paramSampleID,paramTestTime);

            return (tableSpecimen.Rows.Count > 0);
        }

        /// <summary>
        /// 判断此记录是否已经存在.
        /// </summary>
        public bool IsResultExist(string specimenID, string inspectTime, string machineName)
        {
            DAL.DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblPicResult);
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            // Counts matching rows with a direct SQL statement instead of a DAL manager query.
            s.Append("select count(ID) from tblPicResult where ");
            s.Append("SpecimenID=@SpecimenID and InspectTime=@InspectTime");
            // Rows with Deleted set are not counted.
            s.Append(" and Instrument=@Instrument and Deleted=0 ");


            DbParameter param1 = DataAccess.CreateParameter();
            param1.DbType = System.Data.DbType.String;
            param1.ParameterName = "@SpecimenID";
            param1.Value = specimenID.Trim();

            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@InspectTime";
            param2.DbType = System.Data.DbType.DateTime;
            DateTime dtInspectTime;
            // If the time does not parse, @InspectTime keeps no value.
            if (DateTime.TryParse(inspectTime, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dtInspectTime))
            {
                // Invariant-culture parse, unlike StrToTime, which uses the current culture.
                param2.Value = dtInspectTime; 
            }

            DbParameter param3 = DataAccess.CreateParameter();
            param3.ParameterName = "@Instrument";
            param3.DbType = System.Data.DbType.String;
            param3.Value = machineName;

            // Starts as a boxed 0, so when a DbException is logged the method reports that no row
            // exists.
            Object value = 0;

            try
            {
                // Runs through DataAccess.ExecuteScalar, outside this.trans.
                value = DataAccess.ExecuteScalar(CommandType.Text, s.ToString(), param1, param2, param3);
            }
            catch (System.Data.Common.DbException ex)
            {
                ExceptionLog.WriteToLogFile(ex);
            }

            if ((int)value > 0)
            {
                return true;
            }
            return false;
        }
        

        /// <summary>
        /// 如果byteArray为null，返回null，否则执行压缩.
        /// </summary>
        /// <remarks>用于降低传输数据的大小</remarks>
        private byte[] Compress(byte[] byteArray)
        {
            // null is returned unchanged so callers can store NULL.
            if (null == byteArray)
            {
                return byteArray;
            }
            // GZip output replaces the raw bytes, so readers must decompress the stored blob.
            return JalleTec.GZip.Compress(byteArray);
        }

        /// <summary>
        /// 将接收到的数据和数据类型进行转换.
        /// </summary>
        private byte[] ConvertToIntArray(byte[] srcBuffer, int srcIndex, int nLen,int nMetaLen)
        {
            // Only element widths 1, 2 and 4 are accepted.
            bool isOk = false;
            //nMetaLen中存储着接收到的每一个数据的类型
            if (nMetaLen == 1 || nMetaLen == 2 || nMetaLen == 4)
            {
                isOk = true;
            }

            //转换类型错误.
            bool isTrue = false;
            if (isOk)
            {
                isTrue = true;
            }
            if (!isTrue)
            {
                throw new System.ArgumentException("Input Valid");
            }

            //归一化为4个字节.
            //数据存储相应的int数组.
            int intLen = nLen/nMetaLen;
            // Example: nLen 513 with nMetaLen 2 gives 256 elements and 1024 output bytes. The odd
            // trailing byte is dropped.
            int arrayLen = intLen*4;
            byte[] intArray = new byte[arrayLen];
            byte[] byteArray = new byte[4];
            int srcCurrentIndex = srcIndex;
            int destCurrentIndex = 0;
            // The bound is measured from index 0, so it matches the element count only when
            // srcIndex is 0, as in every call here.
            while (srcCurrentIndex < intLen*nMetaLen)
            {
                int eleLen = nMetaLen;
                switch (eleLen)
                {
                    case 1:
                        // A single byte is read unsigned, so 0xFF becomes 255.
                        byteArray = BitConverter.GetBytes((int)srcBuffer[srcCurrentIndex]);
                        break;
                   case 2:
                        // Two-byte elements are read as signed Int16, so 0xFFFF widens to -1 and
                        // not 65535.
                        byteArray = BitConverter.GetBytes((int)BitConverter.ToInt16(srcBuffer, srcCurrentIndex));
                        break;
                   case 4:
                        // Four-byte elements are copied as Int32 in machine byte order.
                        byteArray = BitConverter.GetBytes((Int32)BitConverter.ToInt32(srcBuffer,srcCurrentIndex));
                        break;
                    default:
                        break;
                }
                // Output is always four bytes per value, in the machine byte order that
                // BitConverter uses. Readers of the stored histogram must use the same order.
                intArray[destCurrentIndex] = byteArray[0];
                intArray[destCurrentIndex + 1] = byteArray[1];
                intArray[destCurrentIndex + 2] = byteArray[2];
                intArray[destCurrentIndex + 3] = byteArray[3];                
                // Advances the source by one element and the destination by four bytes.
                srcCurrentIndex = srcCurrentIndex + nMetaLen;
                destCurrentIndex = destCurrentIndex + 4;
            }
            return intArray;
        }

        /// <summary>
        /// 将接收到的原始数据转化为为四字节.
        /// </summary>
        private void ConvertToByteArray(byte[] srcBuffer, int srcIndex, byte[] destBuffer, int destIndex, int length)
        {
            // Throws when the source holds fewer than length items after srcIndex, or when the
            // destination lacks length*4 bytes after destIndex.
            if ((srcBuffer.Length - srcIndex) < length || (length*4) > destBuffer.Length - destIndex)
            {
                // The check runs before any write, so a mismatch leaves destBuffer untouched.
                throw new ArgumentException("Source buffer does not match destnation buffer.");
            }

            //数据存储相应的int数组.
            Int32 intArrayValue = 0;
            byte[] byteArray = null;
            for (int srcCurrentIndex = srcIndex, destCurrentIndex = destIndex; srcCurrentIndex < (srcIndex + length); ++srcCurrentIndex)
            {
                // Each source byte is widened to a four-byte int. Example: 256 histogram bytes
                // become 1024 stored bytes.
                intArrayValue = srcBuffer[srcCurrentIndex];
                byteArray = BitConverter.GetBytes(intArrayValue);
                destBuffer[destCurrentIndex] = byteArray[0];
                destBuffer[destCurrentIndex + 1] = byteArray[1];
                destBuffer[destCurrentIndex + 2] = byteArray[2];
                destBuffer[destCurrentIndex + 3] = byteArray[3];
                destCurrentIndex = destCurrentIndex + 4;
            }
        }

        /// <summary>
        /// 将接收到的原始数据转化为为四字节.
        /// </summary>
        private void ConvertToByteArray(int[] srcBuffer, int srcIndex, byte[] destBuffer, int destIndex, int length)
        {
            // Same bounds check as the byte overload.
            if ((srcBuffer.Length - srcIndex) < length || (length * 4) > destBuffer.Length - destIndex)
            {
                throw new ArgumentException("Source buffer does not match destnation buffer.");
            }

            //数据存储相应的int数组.
            Int32 intArrayValue = 0;
            byte[] byteArray = null;
            for (int srcCurrentIndex = srcIndex, destCurrentIndex = destIndex; srcCurrentIndex < (srcIndex + length); ++srcCurrentIndex)
            {
                // Each int is written as its four BitConverter bytes, so every value keeps its
                // full range.
                intArrayValue = srcBuffer[srcCurrentIndex];
                byteArray = BitConverter.GetBytes(intArrayValue);
                destBuffer[destCurrentIndex] = byteArray[0];
                destBuffer[destCurrentIndex + 1] = byteArray[1];
                destBuffer[destCurrentIndex + 2] = byteArray[2];
                destBuffer[destCurrentIndex + 3] = byteArray[3];
                destCurrentIndex = destCurrentIndex + 4;
            }
        }

        #region 字段值的封装.

        /// <summary>
        /// 封装日期字段，字符串不是合法时间时存为NULL.
        /// </summary>
        private FieldValue CreateDateTimeFieldValue(string strFldName, string strParameterName, string strValue)
        {
            DateTime dtValue;
            FieldValue field = new FieldValue();
            field.Field = strFldName;
            field.param = DataAccess.CreateParameter();
            field.param.ParameterName = strParameterName;
            field.param.DbType = System.Data.DbType.Date;
            // Starts as NULL and is replaced only when the string parses within DateTime's range.
            field.param.Value = DBNull.Value;
            // Example: "garbage" leaves the parameter NULL, while a valid time replaces it with
            // the parsed DateTime.
            if (StrToTime(strValue, out dtValue))
            {
                field.param.Value = dtValue;
            }
            return field;
        }

        /// <summary>
        /// 封装二进制字段，null时存为NULL.
        /// </summary>
        private FieldValue CreateBinaryFieldValue(string strFldName, string strParameterName, byte[] byteValue)
        {
            FieldValue field = new FieldValue();
            field.Field = strFldName;
            field.param = DataAccess.CreateParameter();
            field.param.ParameterName = strParameterName;
            field.param.DbType = System.Data.DbType.Binary;
            // An empty array is not null and is stored as an empty blob.
            if (byteValue != null)
            {
                field.param.Value = byteValue;
            }
            else
            {
                field.param.Value = DBNull.Value;
            }
            return field;
        }

        /// <summary>
        /// No validation: the DateTime is bound as given, including MinValue.
        /// </summary>
        private FieldValue CreateDateTimeFieldValue(string strFldName, string strParameterName, DateTime dtValue)
        {
            FieldValue field = new FieldValue();
            field.Field = strFldName;
            field.param = DataAccess.CreateParameter();
            field.param.ParameterName = strParameterName;
            field.param.DbType = System.Data.DbType.Date;
            field.param.Value = dtValue;
            return field;
        }

        private FieldValue CreateStringFieldValue(string strFldName, string strParameterName, string strValue)
        {
            // Uses the DataAccess overload that sets name, type and value in one call.
            return new FieldValue() { Field = strFldName, param = DataAccess.CreateParameter(strParameterName, System.Data.DbType.String, strValue) };
        }

        private FieldValue CreateDoubleFieldValue(string strFldName, string strParameterName, double dValue)
        {
            FieldValue field = new FieldValue();
            field.Field = strFldName;
            field.param = DataAccess.CreateParameter();
            field.param.ParameterName = strParameterName;
            field.param.DbType = System.Data.DbType.Double;
            field.param.Value = dValue;
            return field;
        }

        private FieldValue CreateIntFieldValue(string strFldName, string strParameterName, int nValue)
        {
            FieldValue field = new FieldValue();
            field.Field = strFldName;
            field.param = DataAccess.CreateParameter();
            field.param.ParameterName = strParameterName;
            field.param.DbType = System.Data.DbType.Int32;
            field.param.Value = nValue;
            return field;
        }

        private FieldValue CreateNullFieldValue(string strFldName, string strParameterName, System.Data.DbType type)
        {
            FieldValue field = new FieldValue();
            field.Field = strFldName;
            field.param = DataAccess.CreateParameter();
            field.param.ParameterName = strParameterName;
            field.param.DbType = type;
            // Used where a column must appear in the insert but hold NULL.
            field.param.Value = DBNull.Value;
            return field;
        }

        #endregion

        #region 编码值转换为显示文本.

        private string ConvertPatientGenderValue(string strGender)
        {
            string[] strPatientGender = ResourceManager.GetString("AlleNia.FivePartDiff.Gender").Split('\n');
            string strGenderValue;
            switch (strGender)
            {
                case "0":
                    strGenderValue = string.Empty;
                    break;
                case "1":
                    strGenderValue = strPatientGender[1];
                    break;
                case "2":
                    strGenderValue = strPatientGender[2];
                    break;
                case "3":
                    strGenderValue = strPatientGender[3];
                    break;
                case "":
                    strGenderValue = string.Empty;
                    break;
                default:
                    strGenderValue = "Not support";
                    break;
            }
            return strGenderValue;
        }

        private string ConvertPatientAgeUnitValue(string strAgeUnit)
        {
            string[] strAgeType = ResourceManager.GetString("AlleNia.FivePartDiff.AgeType").Split('\n');
            string strAgeUnitValue;
            switch (strAgeUnit)
            {
                case "0":
                    strAgeUnitValue = string.Empty;
                    break;
                case "1":
                    strAgeUnitValue = strAgeType[1];
                    break;
                case "2":
                    strAgeUnitValue = strAgeType[2];
                    break;
                case "3":
                    strAgeUnitValue = strAgeType[3];
                    break;
                case "4":
                    strAgeUnitValue = strAgeType[4];
                    break;
                case "":
                    strAgeUnitValue = string.Empty;
                    break;
                default:
                    strAgeUnitValue = "Not support";
                    break;
            }
            return strAgeUnitValue;
        }

        public static string ConvertAnalyseMode(string strAnaMode)
        {
            // Codes other than "0" and "1" return the empty string.
            string strAnalyseMode = "";
            switch (strAnaMode)
            {
                case "0":
                    strAnalyseMode = "CBC+5DIFF";
                    break;
                case "1":
                    strAnalyseMode = "CBC";
                    break;
                default:
                    break;
            }
            return strAnalyseMode;
        }

        public static string ConvertAnalyseMode(string strAnaMode, string strInstrumentModel)
        {
            // Used by the Common picture builder. The model only changes the text for code "0".
            string strAnalyseMode = "";
            switch (strAnaMode)
            {
                case "0":
                    // These models report "CBC+DIFF" for mode 0. Other models report "CBC+5DIFF",
                    // and unknown modes give an empty string.
                    if ("BC-5300" == strInstrumentModel || "BC-5380" == strInstrumentModel || "BC-5100" == strInstrumentModel
                        || "BC-5180" == strInstrumentModel || "BC-5390" == strInstrumentModel || "BC-5310" == strInstrumentModel)
                    {
                        strAnalyseMode = "CBC+DIFF";
                    }
                    else
                    {
                        strAnalyseMode = "CBC+5DIFF";
                    }
                    break;
                case "1":
                    strAnalyseMode = "CBC";
                    break;
                default:
                    break;
            }
            return strAnalyseMode;
        }

        public static string ConvertBloodMode(ClassCode classCode, string strMode)
        {
            string strBloodMode;
            // Five-part modes use codes 0..3 and three-part modes 0..5. Empty gives the empty
            // string, and anything else gives "Not support".
            if (classCode == ClassCode.C5Diff)
            {
                string[] bloodMode = ResourceManager.GetString("AlleNia.FivePartDiff.BloodMode").Split('\n');
                switch (strMode)
                {
                    case "0":
                        strBloodMode = bloodMode[0];
                        break;
                    case "1":
                        strBloodMode = bloodMode[1];
                        break;
                    case "2":
                        strBloodMode = bloodMode[2];
                        break;
                    case "3":
                        strBloodMode = bloodMode[3];
                        break;
                    case "":
                        strBloodMode = string.Empty;
                        break;
                    default:
                        strBloodMode = "Not support";
                        break;
                }
            }
            else if (classCode == ClassCode.C3Diff)
            {
                string[] bloodMode = ResourceManager.GetString("AlleNia.ThreePartDiff.BloodMode").Split('\n');
                switch (strMode)
                {
                    case "0":
                        strBloodMode = bloodMode[0];
                        break;
                    case "1":
                        strBloodMode = bloodMode[1];
                        break;
                    case "2":
                        strBloodMode = bloodMode[2];
                        break;
                    case "3":
                        strBloodMode = bloodMode[3];
                        break;
                    case "4":
                        strBloodMode = bloodMode[4];
                        break;
                    case "5":
                        strBloodMode = bloodMode[5];
                        break;
                    case "":
                        strBloodMode = string.Empty;
                        break;
                    default:
                        strBloodMode = "Not support";
                        break;
                }
            }
            else
            {
                strBloodMode = "Not support";
            }
            return strBloodMode;
        }

        #endregion

        #region Version 100  中大 second edition .

        /// <summary>
        /// 存储质控血球参数
        /// </summary>
        public void SaveQcc(MidCommLib.MidCommLib_15ID.Qcc qcc, string  instrumentName, string instrumentModel, DateTime recvTime, ClassCode threeOrFive)
        {
            // The lot number is used as received, with no zero stripping in this overload.
            if (this.IsQccExist(qcc.FileNo, qcc.LotNo, string.Empty, instrumentName))
            {
                return;
            }

            // Parameters for the three deletes. The lot is used as received.
            DbParameter param1 = DataAccess.CreateParameter();
            param1.DbType = System.Data.DbType.String;
            param1.ParameterName = "@FileNo";
            param1.Value = qcc.FileNo;

            DbParameter param2 = DataAccess.CreateParameter();
            param2.DbType = System.Data.DbType.String;
            param2.ParameterName = "@LotNo";
            param2.Value = qcc.LotNo;

            DbParameter param3 = DataAccess.CreateParameter();
            param3.DbType = System.Data.DbType.String;
            param3.ParameterName = "@QcMonth";
            param3.Value = string.Empty;

            DbParameter param4 = DataAccess.CreateParameter();
            param4.DbType = System.Data.DbType.String;
            param4.ParameterName = "@Instrument";
            param4.Value = instrumentName;

            List<string> qcParams = null;

            // Any class code other than three-part uses the five-part parameter list.
            switch ((int)threeOrFive)
            {
                case (int)ClassCode.C3Diff:
                    qcParams = ThreePartDiffQcParams;
                    break;
                case (int)ClassCode.C5Diff:
                    qcParams = FivePartDiffQcParams;
                    break;
                default:
                    qcParams = FivePartDiffQcParams;
                    break;
            }

            // Same clear-then-insert sequence across the three tables as the XXID overload.
            IDataManager qcOutlierMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcOutlierMgr);
            IDataManager qccMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcc);
            IDataManager qcEntityMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcEntityMgr);
            //提交前先删除同名该同个lot和日期的质控数据
            qcOutlierMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", param1, param2, param3, param4);
            qccMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", param1, param2, param3, param4);
            qcEntityMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", param1, param2, param3, param4);

            // One outlier row for this file, lot and instrument.
            qcOutlierMgrDataMgr.SyncInsert(this.trans, PrepareListForQcOutlinerInsert(qcc, instrumentName));

            if (threeOrFive == ClassCode.C3Diff)
            {
                // Three-part items are stored in the order they arrive in QccValue.
                for (int indexQccValue = 0; indexQccValue < qcc.QccValue.Length; indexQccValue++)
                {
                    if (!string.IsNullOrEmpty(qcc.QccValue[indexQccValue].Name) 
                        && qcParams.Contains(qcc.QccValue[indexQccValue].Name))
                    {
                        qccMgrDataMgr.SyncInsert(this.trans, PrepareListForQccInsert(qcc, qcc.QccValue[indexQccValue], instrumentName, instrumentModel, recvTime, threeOrFive));
                    }
                }
            }
            else
            {
                // The five-part path inserts in the order given by the model's order list. Items
                // missing from that list are never stored, even when they are in qcParams.
                // Example: BC-5000 stores no P-LCC.
                string[] strQcparameter = null;
                // Model strings are compared exactly. Models not listed use GetQcParaOrder.
                switch (instrumentModel)
                {
                    case "BC-5000":
                        strQcparameter = GetBC5000QcParaOrder();
                        break;
                    case "BC-5150":
                        strQcparameter = GetBC5150QcParaOrder();
                        break;

                    default:
                        strQcparameter = GetQcParaOrder();
                        break;
                }

                // Each order entry inserts at most one row, so a name repeated in QccValue is
                // stored once.
                for (int j = 0; j < strQcparameter.Length; j++)
                {
                    string qcTestItem = strQcparameter[j];
                    int indexOfItem = -1;

                    // Only the first QccValue entry with a given name is used.
                    for (int index = 0; index < qcc.QccValue.Length; index++)
                    {
                        if (qcc.QccValue[index].Name == qcTestItem)
                        {
                            indexOfItem = index;
                            break;
                        }
                    }

                    // The name check applies the qcParams whitelist, so an order entry outside it
                    // is skipped.
                    if (indexOfItem >= 0
                        && !string.IsNullOrEmpty(qcc.QccValue[indexOfItem].Name) 
                        && qcParams.Contains(qcc.QccValue[indexOfItem].Name))
                    {
                        qccMgrDataMgr.SyncInsert(this.trans, PrepareListForQccInsert(qcc, qcc.QccValue[indexOfItem], instrumentName, instrumentModel, recvTime, threeOrFive));
                    }
                }
            }
        }

        /// <summary>
        /// 存储质控靶值数据.
        /// </summary>
        public void SaveQcc(MidCommLib.MidCommLib_Common.Qcc qcc, string strInstrument, string strInstrumentModel, ClassCode threeOrFive, DateTime recvTime)
        {
            // Existing targets for this file and lot make the call a no-op. Otherwise the three
            // tables are cleared and refilled.
            if (this.IsQccExist(qcc.FileNo, qcc.LotNo, string.Empty, strInstrument))
            {
                return;
            }

            // Only the DbParameter of each helper result is kept, for the delete conditions.
            DbParameter paramFileNo = this.CreateStringFieldValue("FileNo", "@FileNo", qcc.FileNo).param;
            DbParameter paramLotNo = this.CreateStringFieldValue("LotNo", "@LotNo", qcc.LotNo).param;
            DbParameter paramQcMonth = this.CreateStringFieldValue("QcMonth", "@QcMonth", string.Empty).param;
            DbParameter paramInstrument = this.CreateStringFieldValue("Instrument", "@Instrument", strInstrument).param;

            List<string> qcParams = null;

            switch (threeOrFive)
            {
                case ClassCode.C3Diff:
                    qcParams = ThreePartDiffQcParams;
                    break;
                case ClassCode.C5Diff:
                    qcParams = FivePartDiffQcParams;
                    break;
                default:
                    qcParams = FivePartDiffQcParams;
                    break;
            }

            IDataManager qcOutlierMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcOutlierMgr);
            IDataManager qccMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcc);
            IDataManager qcEntityMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcEntityMgr);
            //提交前先删除同名该同个lot和日期的质控数据
            qcOutlierMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", paramFileNo, paramLotNo, paramQcMonth, paramInstrument);
            qccMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", paramFileNo, paramLotNo, paramQcMonth, paramInstrument);
            qcEntityMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", paramFileNo, paramLotNo, paramQcMonth, paramInstrument);

            qcOutlierMgrDataMgr.SyncInsert(this.trans, PrepareListForQcOutlinerInsert(qcc, strInstrument));

            // Items are stored in QccValue order, filtered by the whitelist for the class code.
            for (int indexQccValue = 0; indexQccValue < qcc.QccValue.Length; indexQccValue++)
            {
                if (!string.IsNullOrEmpty(qcc.QccValue[indexQccValue].Name)
                    && qcParams.Contains(qcc.QccValue[indexQccValue].Name))
                {
                    // Mean and Range come from the record through a current-culture parse.
                    qccMgrDataMgr.SyncInsert(this.trans, PrepareListForQccInsert(qcc, qcc.QccValue[indexQccValue], strInstrument, strInstrumentModel, threeOrFive, recvTime));
                }
            }
        }

        /// <summary>
        /// 根据质控结果中的上下限存储质控靶值数据.
        /// </summary>
        public void SaveQcc(MidCommLib.MidCommLib_Common.Qcr qcr, string strInstrument, string strInstrumentModel, ClassCode threeOrFive, DateTime recvTime)
        {
            // Targets are derived from a control result's limits when no target row exists yet for
            // its file and lot.
            if (this.IsQccExist(qcr.FileNo, qcr.LotNo, string.Empty, strInstrument))
            {
                return;
            }

            DbParameter paramFileNo = this.CreateStringFieldValue("FileNo", "@FileNo", qcr.FileNo).param;
            DbParameter paramLotNo = this.CreateStringFieldValue("LotNo", "@LotNo", qcr.LotNo).param;
            DbParameter paramQcMonth = this.CreateStringFieldValue("QcMonth", "@QcMonth", string.Empty).param;
            DbParameter paramInstrument = this.CreateStringFieldValue("Instrument", "@Instrument", strInstrument).param;

            List<string> qcParams = null;

            switch (threeOrFive)
            {
                case ClassCode.C3Diff:
                    qcParams = ThreePartDiffQcParams;
                    break;
                case ClassCode.C5Diff:
                    qcParams = FivePartDiffQcParams;
                    break;
                default:
                    qcParams = FivePartDiffQcParams;
                    break;
            }

            IDataManager qcOutlierMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcOutlierMgr);
            IDataManager qccMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcc);
            IDataManager qcEntityMgrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcEntityMgr);
            //提交前先删除同名该同个lot和日期的质控数据
            qcOutlierMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", paramFileNo, paramLotNo, paramQcMonth, paramInstrument);
            qccMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", paramFileNo, paramLotNo, paramQcMonth, paramInstrument);
            qcEntityMgrDataMgr.SyncDelete(this.trans, "FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", paramFileNo, paramLotNo, paramQcMonth, paramInstrument);

            // The outlier row takes the result's file and lot.
            qcOutlierMgrDataMgr.SyncInsert(this.trans, PrepareListForQcOutlinerInsert(qcr, strInstrument));

            // GetQcParaOrder sets both the insert order and which items are eligible.
            foreach (string qcTestItem in GetQcParaOrder())
            {
                int indexOfItem = -1;
                for (int index = 0; index < qcr.QcrValue.Length; index++)
                {
                    if (qcr.QcrValue[index].Name == qcTestItem)
                    {
                        indexOfItem = index;
                        break;
                    }
                }

                if (indexOfItem >= 0
                    && !string.IsNullOrEmpty(qcr.QcrValue[indexOfItem].Name)
                    && qcParams.Contains(qcr.QcrValue[indexOfItem].Name))
                {
                    // Mean is the midpoint of High and Low, and Range is the half-width.
                    qccMgrDataMgr.SyncInsert(this.trans, PrepareListForQccInsert(qcr, qcr.QcrValue[indexOfItem], strInstrument, strInstrumentModel, threeOrFive, recvTime));
                }
            }
        }

        /// <summary>
        /// 保存质控结果数据.
        /// </summary>
        public void SaveQcr(MidCommLib.MidCommLib_Common.Qcr qcr, string strInstrunmentName, DateTime recvTime, ClassCode classCode)
        {
            List<string> qcParams = null;
            switch (classCode)
            {
                case ClassCode.C3Diff:
                    qcParams = ThreePartDiffQcParams;
                    break;
                case ClassCode.C5Diff:
                    qcParams = FivePartDiffQcParams;
                    break;
                default:
                    qcParams = FivePartDiffQcParams;
                    break;
            }

            DateTime testTime;
            // Invariant-culture parse. The stored QcDate comes from a separate string parse in the
            // builder.
            if (!DateTime.TryParse(qcr.TestTime, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out testTime))
            {
                testTime = DateTime.Today;
            }

            // The duplicate check includes QcDate, so the same file and lot can be stored once per
            // test day.
            if (this.IsQcrExist(qcr.FileNo, qcr.LotNo, string.Empty, strInstrunmentName, testTime))
            {
                return;
            }

            IDataManager qcrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcEntityMgr);
            // GetQcParaOrder fixes the insert order for every class code here. Example: a
            // three-part "GRAN#" item passes the whitelist but is not in this order, so it is not
            // stored.
            foreach (string qcTestItem in GetQcParaOrder())
            {
                int indexOfItem = -1;
                for (int index = 0; index < qcr.QcrValue.Length; index++)
                {
                    if (qcTestItem == qcr.QcrValue[index].Name)
                    {
                        indexOfItem = index;
                        break;
                    }
                }

                if (indexOfItem >= 0
                    && !string.IsNullOrEmpty(qcr.QcrValue[indexOfItem].Name)
                    && qcParams.Contains(qcr.QcrValue[indexOfItem].Name))
                {
                    // Each row's value follows the '*' and '+' rule in the builder.
                    qcrDataMgr.SyncInsert(this.trans, PrepareListForQcrInsert(qcr, qcr.QcrValue[indexOfItem], strInstrunmentName, recvTime));
                }
            }
        }

        /// <summary>
        /// 保存质控结果数据.
        /// </summary>
        public void SaveQcr(MidCommLib.MidCommLib_15ID.Qcr qcr, string instrument, DateTime recvTime, ClassCode threeOrFive)
        {
            List<string> qcParams = null;
            switch (threeOrFive)
            {
                case ClassCode.C3Diff:
                    qcParams = ThreePartDiffQcParams;
                    break;
                case ClassCode.C5Diff:
                    qcParams = FivePartDiffQcParams;
                    break;
                default:
                    qcParams = FivePartDiffQcParams;
                    break;
            }

            DateTime testTime;
            if (!DateTime.TryParse(qcr.TestTime, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out testTime))
            {
                testTime = DateTime.Today;
            }

            // The lot is passed as received, with no zero stripping.
            if (this.IsQcrExist(qcr.FileNo, qcr.LotNo, string.Empty, instrument, testTime))
            {
                return;
            }

            IDataManager qcrDataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcEntityMgr);
            // Stored in QcrValue order. No order list is applied on this path.
            for (int index = 0; index < qcr.QcrValue.Length; index++)
            {
                if (!string.IsNullOrEmpty(qcr.QcrValue[index].Name)
                    && qcParams.Contains(qcr.QcrValue[index].Name))
                {
                    qcrDataMgr.SyncInsert(this.trans, PrepareListForQcrInsert(qcr, qcr.QcrValue[index], instrument, recvTime));
                }
            }
        }

        /// <summary>
        /// 五分类质控参数的存储顺序.
        /// </summary>
        private string[] GetQcParaOrder()
        {
            // Insert order for five-part control items; it also limits which items are stored.
            return new string[] { "WBC", "Neu#", "Lymph#", "Mon#", "Eos#", "Bas#", "Neu%", "Lymph%", "Mon%", "Eos%", "Bas%",
                "RBC", "HGB", "HCT", "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD", "PLT", "MPV", "PDW", "PCT",
                "P-LCC", "P-LCR", "GRAN-X", "GRAN-Y", "GRAN-Y(W)", "WBC/BA-X", "WBC/BA-Y", "Eos_P" };
        }

        /// <summary>
        /// BC-5000质控参数的存储顺序.
        /// </summary>
        private string[] GetBC5000QcParaOrder()
        {
            // Twenty-three items: the full five-part order without P-LCC, P-LCR, the GRAN and
            // WBC/BA position items, and Eos_P.
            return new string[] { "WBC", "Neu#", "Lymph#", "Mon#", "Eos#", "Bas#", "Neu%", "Lymph%", "Mon%", "Eos%", "Bas%",
                "RBC", "HGB", "HCT", "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD", "PLT", "MPV", "PDW", "PCT" };
        }

        /// <summary>
        /// BC-5150质控参数的存储顺序.
        /// </summary>
        private string[] GetBC5150QcParaOrder()
        {
            // Adds P-LCC and P-LCR to the list above. The position items and Eos_P are still
            // absent.
            return new string[] { "WBC", "Neu#", "Lymph#", "Mon#", "Eos#", "Bas#", "Neu%", "Lymph%", "Mon%", "Eos%", "Bas%",
                "RBC", "HGB", "HCT", "MCV", "MCH", "MCHC", "RDW-CV", "RDW-SD", "PLT", "MPV", "PDW", "PCT",
                "P-LCC", "P-LCR" };
        }
        
        /// <summary>
        /// Levels 0..2 map to resource lines; anything else stores "Not Support".
        /// </summary>
        private string GetDbQccLevelStr(string strLevel)
        {
            // Codes "0" to "2" index the resource lines. The fallback text here is spelt "Not
            // Support", with a capital S, unlike the other converters.
            string[] strQclevel = ResourceManager.GetString("AlleNia.FivePartDiff.QcLevel").Split('\n');
            string strQcLevelValue = "";
            switch (strLevel)
            {
                case "0":
                    strQcLevelValue = strQclevel[0];
                    break;
                case "1":
                    strQcLevelValue = strQclevel[1];
                    break;
                case "2":
                    strQcLevelValue = strQclevel[2];
                    break;
                default:
                    strQcLevelValue = "Not Support";
                    break;
            }
            return strQcLevelValue;
        }

        /// <summary>
        /// 封装要插入的表的3个字段值.
        /// </summary>
        private List<FieldValue> PrepareListForQcOutlinerInsert(MidCommLib.MidCommLib_Common.Qcc qcc, string strInstrument)
        {
            // Outlier row for Common target records. The lot is used as received.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", strInstrument));
            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", qcc.FileNo));
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", qcc.LotNo));

            return parameters;
        }

        /// <summary>
        /// 封装要插入的表的3个字段值.
        /// </summary>
        private List<FieldValue> PrepareListForQcOutlinerInsert(MidCommLib.MidCommLib_Common.Qcr qcr, string strInstrument)
        {
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", strInstrument));
            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", qcr.FileNo));
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", qcr.LotNo));

            return parameters;
        }


        /// <summary>
        /// Result row for Common records. QcDate goes through the string overload, so an unparsable
        /// test time stores NULL.
        /// </summary>
        private System.Collections.Generic.List<FieldValue> PrepareListForQcrInsert(MidCommLib.MidCommLib_Common.Qcr qcr, MidCommLib.MidCommLib_Common.QcrField qcrField, string  strInstrument, DateTime recvTime)
        {
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", qcr.FileNo));
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", qcr.LotNo));
            parameters.Add(CreateDateTimeFieldValue("QcDate", "@QcDate", qcr.TestTime));
            parameters.Add(CreateStringFieldValue("ItemCode", "@ItemCode", qcrField.Name));
            parameters.Add(CreateStringFieldValue("ItemName", "@ItemName", qcrField.Name));

            double qcValue = 0;
            if (double.TryParse(qcrField.Value,NumberStyles.Float, NumberFormatInfo.InvariantInfo,out qcValue))
            {
                parameters.Add(CreateDoubleFieldValue("Value", "@Value", qcValue));
            }
            else if (qcrField.Value.Contains("*") || qcrField.Value.Contains("+") ) 
            {
                // An overflow marker stores double.MaxValue, not StrToDouble's -1.
                parameters.Add(CreateDoubleFieldValue("Value", "@Value", double.MaxValue));
            }
            else
            {
                // Any other value that does not parse stores NULL.
                parameters.Add(CreateNullFieldValue("Value", "@Value", System.Data.DbType.Double));
            }

            parameters.Add(CreateStringFieldValue("Unit", "@Unit", qcrField.Unit));
            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", strInstrument));
            parameters.Add(CreateDateTimeFieldValue("ReceiveTime", "@ReceiveTime", recvTime));

            return parameters;
        }

        /// <summary>
        /// 封装要插入质控靶值表的字段值.
        /// </summary>
        private List<FieldValue> PrepareListForQccInsert(MidCommLib.MidCommLib_Common.Qcc qcc, MidCommLib.MidCommLib_Common.QccField qccField, string strInstrument, string strInstrumentModel, ClassCode ThreeOrFive, DateTime recvtime)
        {
            // Target row for Common records. The QcLevel text comes from GetDbQccLevelStr.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", qcc.FileNo));
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", qcc.LotNo));
            // Unparsable expiry text stores NULL.
            parameters.Add(CreateDateTimeFieldValue("ExpDate", "@ExpDate", qcc.ExpDate));
            parameters.Add(CreateStringFieldValue("QcLevel", "@QcLevel", GetDbQccLevelStr(qcc.Level)));
            parameters.Add(CreateStringFieldValue("Name", "@Name", qccField.Name));
            parameters.Add(CreateStringFieldValue("Unit", "@Unit", qccField.Unit));

            double mean = -1;
            double range = -1;
            // A failed double.TryParse sets its output to 0, so an unparsable Mean or Range stores
            // 0, not -1. Parsing uses the current culture.
            double.TryParse(qccField.Mean, out mean);
            double.TryParse(qccField.Range, out range);
            parameters.Add(CreateDoubleFieldValue("Mean", "@Mean", mean));
            parameters.Add(CreateDoubleFieldValue("Range", "@Range", range));
            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", strInstrument));
            parameters.Add(CreateIntFieldValue("ClassCode", "@ClassCode", (int)ThreeOrFive));
            parameters.Add(CreateDateTimeFieldValue("ReceiveTime", "@ReceiveTime", recvtime));
            return parameters;
        }

        /// <summary>
        /// 根据质控结果的上下限封装要插入质控靶值表的字段值.
        /// </summary>
        private List<FieldValue> PrepareListForQccInsert(MidCommLib.MidCommLib_Common.Qcr qcr, MidCommLib.MidCommLib_Common.QcrField qcrField, string strInstrument, string strInstrumentModel, ClassCode ThreeOrFive, DateTime recvtime)
        {
            // Same columns as the Qcc variant plus InstrumentModel, with the target derived from
            // the limits.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", qcr.FileNo));
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", qcr.LotNo));
            parameters.Add(CreateDateTimeFieldValue("ExpDate", "@ExpDate", qcr.ExpDate));
            parameters.Add(CreateStringFieldValue("QcLevel", "@QcLevel", GetDbQccLevelStr(qcr.Level)));
            parameters.Add(CreateStringFieldValue("Name", "@Name", qcrField.Name));
            parameters.Add(CreateStringFieldValue("Unit", "@Unit", qcrField.Unit));

            double mean = -1;
            double range = -1;
            double high = 0;
            double low = 0;
            // Target and range are derived from the limits. Example: High 8 and Low 6 give mean 7
            // and range 1. If either limit fails to parse, both stay at -1.
            if (double.TryParse(qcrField.High, out high) && double.TryParse(qcrField.Low, out low))
            {
                mean = (high + low) / 2;
                range = high - mean;
            }
            parameters.Add(CreateDoubleFieldValue("Mean", "@Mean", mean));
            parameters.Add(CreateDoubleFieldValue("Range", "@Range", range));
            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", strInstrument));
            parameters.Add(CreateStringFieldValue("InstrumentModel", "@InstrumentModel", strInstrumentModel));
            parameters.Add(CreateIntFieldValue("ClassCode", "@ClassCode", (int)ThreeOrFive));
            parameters.Add(CreateDateTimeFieldValue("ReceiveTime", "@ReceiveTime", recvtime));
            return parameters;
        }

        /// <summary>
        /// 封装要插入质控靶值表的字段值.
        /// </summary>
        private List<FieldValue> PrepareListForQccInsert(MidCommLib.MidCommLib_15ID.Qcc qcc, MidCommLib.MidCommLib_15ID.QccField qccField, string  strInstrument,string strInstrumentModel, DateTime recvtime, ClassCode ThreeOrFive)
        {
            // Builds the 15ID target row. How an unparsable Mean or Range is stored depends on
            // whether the model is one of the two listed in is3Qc.
            List<FieldValue> parameters = new List<FieldValue>();
            //增加对新仪器BC-5000有５个参数的判断
            bool is3Qc = ("BC-5000" == strInstrumentModel) || ("BC-5150" == strInstrumentModel);
           
            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", qcc.FileNo));
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", qcc.LotNo));

            FieldValue fvExpDate = new FieldValue();
            fvExpDate.Field = "ExpDate";
            fvExpDate.param = DataAccess.CreateParameter();
            fvExpDate.param.DbType = System.Data.DbType.DateTime;
            fvExpDate.param.ParameterName = "@ExpDate";
            // The two accepted expiry forms: dashed, or eight plain digits.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^\\d{4}-\\d{2}-\\d{2}$");
            System.Text.RegularExpressions.Regex regex2 = new System.Text.RegularExpressions.Regex("^\\d{8}$");
            System.DateTime dtExpDate = new DateTime();

            // ExpDate is accepted as four digits, dash, two digits, dash, two digits, or as eight
            // bare digits. Any other form leaves ExpDate out of the insert.
            if (regex.IsMatch(qcc.ExpDate) && StrToTime(qcc.ExpDate, out dtExpDate))
            {
                fvExpDate.param.Value = dtExpDate;
                parameters.Add(fvExpDate);
            }
            else if (regex2.IsMatch(qcc.ExpDate) && StrToTime(qcc.ExpDate.Insert(6, "-").Insert(4, "-"), out dtExpDate))
            {
                // The dashes go in at index 6 first and then at index 4, so the second insert
                // still lands right after the year. Eight digits in year-month-day order become
                // the dashed form.
                fvExpDate.param.Value = dtExpDate;
                parameters.Add(fvExpDate);
            }

            FieldValue fvQcLevel = new FieldValue();
            fvQcLevel.Field = "QcLevel";
            fvQcLevel.param = DataAccess.CreateParameter();
            fvQcLevel.param.DbType = System.Data.DbType.String;
            fvQcLevel.param.ParameterName = "@QcLevel";
            string[] strQclevel = ResourceManager.GetString("AlleNia.FivePartDiff.QcLevel").Split('\n');
            switch (qcc.Level)
            {
                case "0":
                    fvQcLevel.param.Value = strQclevel[0];
                    break;
                case "1":
                    fvQcLevel.param.Value = strQclevel[1];
                    break;
                case "2":
                    fvQcLevel.param.Value = strQclevel[2];
                    break;
                // An empty level is stored as the empty string. Unknown codes store "Not support".
                case "":
                    fvQcLevel.param.Value = qcc.Level;
                    break;
                default:
                    fvQcLevel.param.Value = "Not support";
                    break;
            }
            parameters.Add(fvQcLevel);

            FieldValue fvName = new FieldValue();
            fvName.Field = "Name";
            fvName.param = DataAccess.CreateParameter();
            fvName.param.DbType = System.Data.DbType.String;
            fvName.param.ParameterName = "@Name";
            fvName.param.Value = qccField.Name;
            parameters.Add(fvName);

            FieldValue fvUnit = new FieldValue();
            fvUnit.Field = "Unit";
            fvUnit.param = DataAccess.CreateParameter();
            fvUnit.param.DbType = System.Data.DbType.String;
            fvUnit.param.ParameterName = "@Unit";
            fvUnit.param.Value = qccField.Unit;
            parameters.Add(fvUnit);

            FieldValue fvMean = new FieldValue();
            fvMean.Field = "Mean";
            fvMean.param = DataAccess.CreateParameter();
            fvMean.param.DbType = System.Data.DbType.Double;
            fvMean.param.ParameterName = "@Mean";
            double resultValue = 0;
            // Invariant parse first. After that, a '*' gives -1 for any model.
            if (double.TryParse(qccField.Mean, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out resultValue))
            {
                fvMean.param.Value = resultValue;
            }
            else if(qccField.Mean.Contains("*"))
            {
                fvMean.param.Value = -1;
            }
            else if (is3Qc)//3分类不存的参数-->插入-1，合法值的时候报告中不显示
            {
                // Models in is3Qc store -1, and other models store NULL below.
                fvMean.param.Value = -1;
            }
            else//5分类不存的参数-->靶值和范围都设置成NULL，合法值的时候报告中不显示
            {
                fvMean.param.Value = DBNull.Value; 
            }
            parameters.Add(fvMean);

            FieldValue fvRange = new FieldValue();
            fvRange.Field = "Range";
            fvRange.param = DataAccess.CreateParameter();
            fvRange.param.DbType = System.Data.DbType.Double;
            fvRange.param.ParameterName = "@Range";
            if (double.TryParse(qccField.Range, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out resultValue))
            {
                fvRange.param.Value = resultValue;
            }
            else if(qccField.Range.Contains("*"))
            {
                fvRange.param.Value = -1;
            }
            else if (is3Qc)//3分类不存的参数-->插入-1，合法值的时候报告中不显示
            {
                fvRange.param.Value = -1;
            }
            else//5分类不存的参数-->靶值和范围都设置成NULL，合法值的时候报告中不显示
            {
                fvRange.param.Value = DBNull.Value; 
            }
            parameters.Add(fvRange);

            FieldValue fvInstrument = new FieldValue();
            fvInstrument.Field = "Instrument";
            fvInstrument.param = DataAccess.CreateParameter();
            fvInstrument.param.DbType = System.Data.DbType.String;
            fvInstrument.param.ParameterName = "@Instrument";
            fvInstrument.param.Value = strInstrument;
            parameters.Add(fvInstrument);

            FieldValue fvInstrumentModel = new FieldValue();
            fvInstrumentModel.Field = "InstrumentModel";
            fvInstrumentModel.param = DataAccess.CreateParameter();
            fvInstrumentModel.param.DbType = System.Data.DbType.String;
            fvInstrumentModel.param.ParameterName = "@InstrumentModel";
            fvInstrumentModel.param.Value = strInstrumentModel;
            parameters.Add(fvInstrumentModel);

            FieldValue fvThreeOrFive = new FieldValue();
            fvThreeOrFive.Field = "ClassCode";
            fvThreeOrFive.param = DataAccess.CreateParameter();
            fvThreeOrFive.param.ParameterName = "@ClassCode";
            fvThreeOrFive.param.DbType = System.Data.DbType.Int32;
            // The class code enum is bound to an Int32 parameter.
            fvThreeOrFive.param.Value = ThreeOrFive;
            parameters.Add(fvThreeOrFive);

            FieldValue fvReceivetime = new FieldValue();
            fvReceivetime.Field = "ReceiveTime";
            fvReceivetime.param = DataAccess.CreateParameter();
            fvReceivetime.param.DbType = System.Data.DbType.DateTime;
            fvReceivetime.param.ParameterName = "@ReceiveTime";
            fvReceivetime.param.Value = recvtime;
            parameters.Add(fvReceivetime);
            return parameters;
        }

        /// <summary>
        /// 15ID result row. A '*' or '+' in the value stores double.MaxValue.
        /// </summary>
        private System.Collections.Generic.List<FieldValue> PrepareListForQcrInsert(MidCommLib.MidCommLib_15ID.Qcr qcr, MidCommLib.MidCommLib_15ID.QcrField qcrField, string  strInstrument, DateTime recvTime)
        {
            List<FieldValue> parameters = new List<FieldValue>();

            FieldValue fvFileNo = new FieldValue();
            fvFileNo.Field = "FileNo";
            fvFileNo.param = DataAccess.CreateParameter();
            fvFileNo.param.DbType = System.Data.DbType.String;
            fvFileNo.param.ParameterName = "@FileNo";
            fvFileNo.param.Value = qcr.FileNo;
            parameters.Add(fvFileNo);

            FieldValue fvLotNo = new FieldValue();
            fvLotNo.Field = "LotNo";
            fvLotNo.param = DataAccess.CreateParameter();
            fvLotNo.param.DbType = System.Data.DbType.String;
            fvLotNo.param.ParameterName = "@LotNo";
            fvLotNo.param.Value = qcr.LotNo;
            parameters.Add(fvLotNo);

            FieldValue fvQcDate = new FieldValue();
            fvQcDate.Field = "QcDate";
            fvQcDate.param = DataAccess.CreateParameter();
            fvQcDate.param.DbType = System.Data.DbType.DateTime;
            fvQcDate.param.ParameterName = "@QcDate";
            
            DateTime dtTestTime;
            // A failed parse leaves MinValue, which stores NULL.
            DateTime.TryParse(qcr.TestTime, out dtTestTime);
            if (DateTime.Compare(dtTestTime, DateTime.MinValue) <= 0 || DateTime.Compare(dtTestTime,DateTime.MaxValue) >= 0)
            {
                fvQcDate.param.Value = DBNull.Value;
            }
            else
            {
                fvQcDate.param.Value = dtTestTime;
            }
            parameters.Add(fvQcDate);

            FieldValue fvItemCode = new FieldValue();
            fvItemCode.Field = "ItemCode";
            fvItemCode.param = DataAccess.CreateParameter();
            fvItemCode.param.DbType = System.Data.DbType.String;
            fvItemCode.param.ParameterName = "@ItemCode";
            fvItemCode.param.Value = qcrField.Name;
            parameters.Add(fvItemCode);

            FieldValue fvItemName = new FieldValue();
            fvItemName.Field = "ItemName";
            fvItemName.param = DataAccess.CreateParameter();
            fvItemName.param.DbType = System.Data.DbType.String;
            fvItemName.param.ParameterName = "@ItemName";
            fvItemName.param.Value = qcrField.Name;
            parameters.Add(fvItemName);

            FieldValue fvValue = new FieldValue();
            fvValue.Field = "Value";
            fvValue.param = DataAccess.CreateParameter();
            fvValue.param.DbType = System.Data.DbType.Double;
            fvValue.param.ParameterName = "@Value";
            double resultValue;
            if (double.TryParse(qcrField.Value, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo, out resultValue))
            {
                fvValue.param.Value = resultValue;
            }
            else if(qcrField.Value.Contains("*") || qcrField.Value.Contains("+"))
            {
                fvValue.param.Value = double.MaxValue;
            }
            else
            {
                // Any other value that does not parse stores NULL.
                fvValue.param.Value = DBNull.Value;
            }
            parameters.Add(fvValue);

            FieldValue fvUnit = new FieldValue();
            fvUnit.Field = "Unit";
            fvUnit.param = DataAccess.CreateParameter();
            fvUnit.param.DbType = System.Data.DbType.String;
            fvUnit.param.ParameterName = "@Unit";
            fvUnit.param.Value = qcrField.Unit;
            parameters.Add(fvUnit);

            FieldValue fvInstrument = new FieldValue();
            fvInstrument.Field = "Instrument";
            fvInstrument.param = DataAccess.CreateParameter();
            fvInstrument.param.DbType = System.Data.DbType.String;
            fvInstrument.param.ParameterName = "@Instrument";
            fvInstrument.param.Value = strInstrument;
            parameters.Add(fvInstrument);

            FieldValue fvReceivetime = new FieldValue();
            fvReceivetime.Field = "ReceiveTime";
            fvReceivetime.param = DataAccess.CreateParameter();
            fvReceivetime.param.DbType = System.Data.DbType.DateTime;
            fvReceivetime.param.ParameterName = "@ReceiveTime";
            fvReceivetime.param.Value = recvTime;
            parameters.Add(fvReceivetime);
            return parameters;
        }

        /// <summary>
        /// 封装要插入的表的3个字段值.
        /// </summary>
        private List<FieldValue> PrepareListForQcOutlinerInsert(MidCommLib.MidCommLib_15ID.Qcc qcc, string  instrument)
        {
            // Outlier row for 15ID targets, with the lot as received.
            List<FieldValue> parameters = new List<FieldValue>();

            FieldValue fvInstrument = new FieldValue();
            fvInstrument.Field = "Instrument";
            fvInstrument.param = DataAccess.CreateParameter();
            fvInstrument.param.DbType = System.Data.DbType.String;
            fvInstrument.param.ParameterName = "@Instrument";
            fvInstrument.param.Value = instrument;
            parameters.Add(fvInstrument);

            FieldValue fvFileNo = new FieldValue();
            fvFileNo.Field = "FileNo";
            fvFileNo.param = DataAccess.CreateParameter();
            fvFileNo.param.DbType = System.Data.DbType.String;
            fvFileNo.param.ParameterName = "@FileNo";
            fvFileNo.param.Value = qcc.FileNo;
            parameters.Add(fvFileNo);

            FieldValue fvLotNo = new FieldValue();
            fvLotNo.Field = "LotNo";
            fvLotNo.param = DataAccess.CreateParameter();
            fvLotNo.param.DbType = System.Data.DbType.String;
            fvLotNo.param.ParameterName = "@LotNo";
            fvLotNo.param.Value = qcc.LotNo;
            parameters.Add(fvLotNo);
            return parameters;
        }

        /// <summary>
        /// 封装要插入质控靶值表的字段值（三分类仪器）.
        /// </summary>
        private List<FieldValue> PrepareListForQccInsert(MidCommLib.MidCommLib_XXID.Qcc qcc, MidCommLib.MidCommLib_XXID.QccField qccField, string instrumentName, string instrumentModel, DateTime recvTime, ClassCode threeOrFive)
        {
            // XXID target row. The lot is stripped of leading zeros so it matches the existence
            // check and the deletes in SaveQcc.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", qcc.FileNo));

            // 去除Lot#前面的0
            string strLotNo = qcc.LotNo.TrimStart(new char[] { '0' });
            if (strLotNo == string.Empty)
            {
                strLotNo = "0";
            }
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", strLotNo));

            FieldValue fvExpDate = new FieldValue();
            fvExpDate.Field = "ExpDate";
            fvExpDate.param = DataAccess.CreateParameter();
            fvExpDate.param.DbType = System.Data.DbType.DateTime;
            fvExpDate.param.ParameterName = "@ExpDate";
            DateTime dtExpDate;
            // A failed parse leaves MinValue, which the check turns into NULL. A valid date is
            // bound as the original string, not the parsed value.
            DateTime.TryParse(qcc.ExpDate, out dtExpDate);
            if (DateTime.Compare(dtExpDate, DateTime.MinValue) <= 0 || DateTime.Compare(dtExpDate, DateTime.MaxValue) >= 0)
            {
                fvExpDate.param.Value = DBNull.Value;
            }
            else
            {
                fvExpDate.param.Value = qcc.ExpDate;
            }
            parameters.Add(fvExpDate);

            parameters.Add(CreateStringFieldValue("Name", "@Name", qccField.Name));
            // The unit comes from defUnit by item name.
            parameters.Add(CreateStringFieldValue("Unit", "@Unit", defUnit.GetUnit(qccField.Name)));

            FieldValue fvMean = new FieldValue();
            fvMean.Field = "Mean";
            fvMean.param = DataAccess.CreateParameter();
            fvMean.param.DbType = System.Data.DbType.Double;
            fvMean.param.ParameterName = "@Mean";
            double resultValue;
            if (double.TryParse(qccField.Mean, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue))
            {
                fvMean.param.Value = resultValue;
            }
            else if (qccField.Mean.Contains("*"))
            {
                // A '*' gives -1. A '+' gets no special handling here and stores NULL.
                fvMean.param.Value = -1;
            }
            else
            {
                fvMean.param.Value = DBNull.Value;
            }
            parameters.Add(fvMean);

            FieldValue fvRange = new FieldValue();
            fvRange.Field = "Range";
            fvRange.param = DataAccess.CreateParameter();
            fvRange.param.DbType = System.Data.DbType.Double;
            fvRange.param.ParameterName = "@Range";
            if (double.TryParse(qccField.Range, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue))
            {
                fvRange.param.Value = resultValue;
            }
            else if (qccField.Range.Contains("*"))
            {
                fvRange.param.Value = -1;
            }
            else
            {
                fvRange.param.Value = DBNull.Value;
            }
            parameters.Add(fvRange);

            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", instrumentName));
            parameters.Add(CreateStringFieldValue("InstrumentModel", "@InstrumentModel", instrumentModel));

            FieldValue fvThreeOrFive = new FieldValue();
            fvThreeOrFive.Field = "ClassCode";
            fvThreeOrFive.param = DataAccess.CreateParameter();
            fvThreeOrFive.param.ParameterName = "@ClassCode";
            fvThreeOrFive.param.DbType = System.Data.DbType.Int32;
            fvThreeOrFive.param.Value = threeOrFive;
            parameters.Add(fvThreeOrFive);

            FieldValue fvReceivetime = new FieldValue();
            fvReceivetime.Field = "ReceiveTime";
            fvReceivetime.param = DataAccess.CreateParameter();
            fvReceivetime.param.DbType = System.Data.DbType.DateTime;
            fvReceivetime.param.ParameterName = "@ReceiveTime";
            fvReceivetime.param.Value = recvTime;
            parameters.Add(fvReceivetime);
            return parameters;
        }

        /// <summary>
        /// 封装要插入质控结果表的字段值（三分类仪器）.
        /// </summary>
        private List<FieldValue> PrepareListForQcrInsert(string fileNo, string lotNo, MidCommLib.MidCommLib_XXID.Qcr qcr, MidCommLib.MidCommLib_XXID.QcrField qcrField, string instrument, DateTime recvTime)
        {
            // XXID result row, with the same lot stripping as SaveQcr.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", fileNo));

            // 去除Lot#前面的0
            string strLotNo = lotNo.TrimStart(new char[] { '0' });
            if (strLotNo == string.Empty)
            {
                strLotNo = "0";
            }
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", strLotNo));

            FieldValue fvQcDate = new FieldValue();
            fvQcDate.Field = "QcDate";
            fvQcDate.param = DataAccess.CreateParameter();
            fvQcDate.param.DbType = System.Data.DbType.DateTime;
            fvQcDate.param.ParameterName = "@QcDate";
            DateTime dtTestTime;
            // The parse uses the current culture. Failure gives MinValue and stores NULL.
            DateTime.TryParse(qcr.TestTime, out dtTestTime);
            if (DateTime.Compare(dtTestTime, DateTime.MinValue) <= 0 || DateTime.Compare(dtTestTime, DateTime.MaxValue) >= 0)
            {
                fvQcDate.param.Value = DBNull.Value;
            }
            else
            {
                fvQcDate.param.Value = dtTestTime;
            }
            parameters.Add(fvQcDate);

            parameters.Add(CreateStringFieldValue("ItemCode", "@ItemCode", qcrField.Name));
            parameters.Add(CreateStringFieldValue("ItemName", "@ItemName", qcrField.Name));

            FieldValue fvValue = new FieldValue();
            fvValue.Field = "Value";
            fvValue.param = DataAccess.CreateParameter();
            fvValue.param.DbType = System.Data.DbType.Double;
            fvValue.param.ParameterName = "@Value";
            double resultValue;
            if (double.TryParse(qcrField.Value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out resultValue))
            {
                fvValue.param.Value = resultValue;
            }
            else if (qcrField.Value.Contains("*"))
            {
                // Only '*' counts as a marker here, so a value containing '+' stores NULL.
                fvValue.param.Value = double.MaxValue;
            }
            else
            {
                fvValue.param.Value = DBNull.Value;
            }
            parameters.Add(fvValue);

            // The unit comes from defUnit by item name.
            parameters.Add(CreateStringFieldValue("Unit", "@Unit", defUnit.GetUnit(qcrField.Name)));
            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", instrument));

            FieldValue fvReceivetime = new FieldValue();
            fvReceivetime.Field = "ReceiveTime";
            fvReceivetime.param = DataAccess.CreateParameter();
            fvReceivetime.param.DbType = System.Data.DbType.DateTime;
            fvReceivetime.param.ParameterName = "@ReceiveTime";
            fvReceivetime.param.Value = recvTime;
            parameters.Add(fvReceivetime);
            return parameters;
        }

        /// <summary>
        /// 封装要插入的表的3个字段值（三分类仪器）.
        /// </summary>
        private List<FieldValue> PrepareListForQcOutlinerInsert(MidCommLib.MidCommLib_XXID.Qcc qcc, string instrument)
        {
            // XXID outlier row. The lot is stripped so it matches the key used in the deletes.
            List<FieldValue> parameters = new List<FieldValue>();

            parameters.Add(CreateStringFieldValue("Instrument", "@Instrument", instrument));
            parameters.Add(CreateStringFieldValue("FileNo", "@FileNo", qcc.FileNo));

            // 去除Lot#前面的0
            string strLotNo = qcc.LotNo.TrimStart(new char[] { '0' });
            if (strLotNo == string.Empty)
            {
                strLotNo = "0";
            }
            parameters.Add(CreateStringFieldValue("LotNo", "@LotNo", strLotNo));
            return parameters;
        }

        #endregion

        #region 判断是否存在质控数据

        /// <summary>
        /// 数据库中是否已存在结果数据.
        /// </summary>
        private bool IsQccExist(string fileNo, string lotNo, string qcMonth, string instrument)
        {
            // Each helper result contributes only its DbParameter.
            DbParameter paramFileNo =  this.CreateStringFieldValue("FileNo", "@FileNo", fileNo).param;
            DbParameter paramLotNo = this.CreateStringFieldValue("LotNo", "@LotNo", lotNo).param;
            DbParameter paramQcMonth = this.CreateStringFieldValue("QcMonth", "@QcMonth", qcMonth).param;
            DbParameter paramInstrument = this.CreateStringFieldValue("Instrument", "@Instrument", instrument).param;

            System.Data.DataTable tableQcc = null;
            // Queries the ViewQcc view, without this.trans.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.ViewQcc);
            // QcMonth is passed as the empty string by every caller shown.
            tableQcc = dataManager.SynQuery("FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument", paramFileNo, paramLotNo, paramQcMonth, paramInstrument);
            // Any returned row counts as existing.
            if (tableQcc.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断该对象是否存在.
        /// </summary>
        private bool IsQcrExist(string fileNo, string lotNo, string qcMonth, string instrument, DateTime qcDate)
        {
            DbParameter paramFileNo = this.CreateStringFieldValue("FileNo", "@FileNo", fileNo).param;
            DbParameter paramLotNo = this.CreateStringFieldValue("LotNo", "@LotNo", lotNo).param;
            DbParameter paramQcMonth = this.CreateStringFieldValue("QcMonth", "@QcMonth", qcMonth).param;
            DbParameter paramInstrument = this.CreateStringFieldValue("Instrument", "@Instrument", instrument).param;
            // QcDate is bound through the DateTime overload as DbType.Date.
            DbParameter paramQcDate = this.CreateDateTimeFieldValue("QcDate", "@QcDate",qcDate).param;

            System.Data.DataTable tableQcc = null;
            // Checks TblQcControl, a different table from the entity table that SaveQcr inserts
            // into.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TblQcControl);
            // The query runs inside the open transaction, so rows inserted earlier in the same
            // transaction count as existing.
            tableQcc = dataManager.SynQuery(this.trans,"FileNo=@FileNo and LotNo=@LotNo and QcMonth=@QcMonth and Instrument=@Instrument and QcDate=@QcDate",
                paramFileNo, paramLotNo, paramQcMonth, paramInstrument, paramQcDate);
            // Any returned row counts as existing.
            if (tableQcc.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
