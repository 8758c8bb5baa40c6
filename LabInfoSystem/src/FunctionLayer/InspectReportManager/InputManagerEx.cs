/*
 * Keeps the specimen registration form and the specimen, result and audit records in step with
 * each other. Control maps pair each ControlNames value, or its int value, with a ControlInfoEx
 * entry. Each entry carries the control, an optional child control, a database column, a child
 * column and an IsUsed flag. RefreshInputUI clears those controls, SaveBasicInfo turns them into
 * parameters for the specimen save, and SetBasicInfo loads a stored row back into them. Most
 * methods that reach the database log a SqlException and report failure through their return
 * value. ABO and RH blood results are stored as result rows stamped with the ABOTime receive time,
 * which QuerySampleInfo matches so they appear with the other results.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LabInfoSystem.TechPlatform.ExceptionHandle;
using System.Windows.Forms;
using Quavito.DAL;
using LabInfoSystem.FunctionLayer.LogManager;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;
using Quavito.Controls;
namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    /// <summary>
    /// The class keeps no open connection between calls. Each method asks DataManagerFactroy for
    /// its own data manager, so calls depend on one another only through PatientID and the rows
    /// they leave in the database.
    /// </summary>
    public class InputManagerEx:IInputMangerEx
    {
        /// <summary>
        /// Backing field for PatientID. It stays null until a caller sets it, and QuerySampleInfo
        /// sends a null value as an empty patient ID.
        /// </summary>
        string patientID;

        /// <summary>
        /// QuerySampleInfo reads this when it looks up earlier specimens of the same patient, so it
        /// should hold the patient of the queried specimen before that call.
        /// </summary>
        public string PatientID
        {
            get { return patientID; }
            set { patientID = value; }
        }
        
        /// <summary>
        /// Clears the entry controls for a new registration. Controls marked IsRemember keep their
        /// value, and the specimen style combo is never cleared. Every control listed in
        /// TableSetting must have an entry in the dictionary, or the indexer throws.
        /// </summary>
        public void RefreshInputUI(Dictionary<ControlNames, ControlInfoEx<Control>> dictionary)
        {
            ControlInfoEx<Control> ctrInfo = null;
            // The loop is driven by TableSetting rows, not by the dictionary. A dictionary entry
            // without a TableSetting row is neither enabled nor cleared here.
            for (int i = 0; i < App.TableSetting.Rows.Count; i++)
            {
                // Unboxing the ControlID cell into ControlNames works only when the cell holds the
                // enum's underlying type. A DBNull or any other type throws InvalidCastException.
                ControlNames ctrName = (ControlNames)App.TableSetting.Rows[i]["ControlID"];
                ctrInfo = dictionary[ctrName];
                // Every listed control is enabled, remembered ones included. This undoes the
                // disabling that SetBasicInfo applies when it loads an audited specimen.
                ctrInfo.control.Enabled = true;
                // The IsRemember cell is unboxed to bool, so a DBNull there throws
                // InvalidCastException.
                if (!((bool)App.TableSetting.Rows[i]["IsRemember"])
                    && ctrName != ControlNames.comboSpecimenStyle
                    )
                {
                    if (ControlNames.dTPDeliverTime == ctrName
                         || ControlNames.dtpBirthday == ctrName
                        || ControlNames.dTPDrawTime == ctrName)
                    {
                        // These three names must map to RichDateTimePicker controls. Otherwise the
                        // as-cast gives null and the next assignment throws
                        // NullReferenceException.
                        Quavito.Controls.RichDateTimePicker time = ctrInfo.control as Quavito.Controls.RichDateTimePicker;
                        // MinValue stands for an empty date. The save methods turn it into NULL.
                        time.Value = DateTime.MinValue;
                    }
                    else if (ControlNames.comboRefGroup == ctrName)
                    {
                        ((ComboBox)ctrInfo.control).DataSource = null;
                    }
                    else
                    {
                        // A combo loses its selection before its text is set, so the default text
                        // below is applied to a combo with no item selected.
                        Quavito.Controls.XhComboBox comb = ctrInfo.control as Quavito.Controls.XhComboBox;
                        if (comb != null)
                        {
                            comb.SelectedIndex = -1;
                        }
                        //上次登记内容为默认内容
                        if (ctrInfo.IsUsed == true)
                        {
                            // DefaultValue is turned into text with ToString, so a DBNull default
                            // leaves the control empty. Controls that are not in use get an empty
                            // string instead of the default.
                            ctrInfo.control.Text = App.TableSetting.Rows[i]["DefaultValue"].ToString();
                        }
                        else
                        {
                            ctrInfo.control.Text = "";
                        }
                    }
                }
            }

            // This runs after the loop, so the appraisal combo is cleared even when its IsRemember
            // setting kept its value. The entry must exist and hold an XhComboBox, or the calls
            // below throw.
            if (App.config.sysSetCfg.AllowInputBloodWithBasicInfo)
            {
                Quavito.Controls.XhComboBox comb = dictionary[ControlNames.comboSpecimenAppraise].control as XhComboBox;
                comb.Text = "";
                comb.SelectedIndex = -1;
            }

            // The auditor box is cleared here and disabled below, whatever TableSetting holds. The
            // Enabled = true it may have got in the loop therefore does not last.
            dictionary[ControlNames.txtAuditor].control.Text = "";

            // The age number lives in the child control of the age type entry. The loop only
            // touches the parent combo, so the child is enabled and emptied here, which also drops
            // an age that would otherwise have been remembered.
            dictionary[ControlNames.comboAgeType].childControl.Enabled = true;
            dictionary[ControlNames.comboAgeType].childControl.Text = "";
            
            dictionary[ControlNames.txtAuditor].control.Enabled = false;
                        
                // The species combo is disabled after every refresh, overriding the Enabled = true
                // it may have got in the loop.
                dictionary[ControlNames.comboSpecies].control.Enabled = false;
            

            // The inspector is filled in with the current user only when it is empty, so a chosen
            // inspector carries over between registrations.
            if (string.IsNullOrEmpty(dictionary[ControlNames.xComInspector].control.Text.Trim()))
            {
                dictionary[ControlNames.xComInspector].control.Text = App.userDetail.userName;
            }

        }
        /// <summary>
        /// Builds one parameter list from every dictionary entry with IsUsed set, appends
        /// PatientAge and a Saved flag of true, and passes the list to
        /// SpecimenInfoSaver.SaveSpecimenInfo. When RHInfo.IsUseBloodInput is set and the appraisal
        /// entry is in use, ABO and RH are then written through SaveBloodInfo, and that result
        /// becomes the return value. A false can therefore mean that the specimen row was saved but
        /// the blood rows were not. RHInfo must not be null, because IsUseBloodInput is read on
        /// every call.
        /// </summary>
        public bool SaveBasicInfo(Dictionary<ControlNames, ControlInfoEx<Control>> dictionary, RHBloodInfo RHInfo)
        {            
            // Fields are added in dictionary enumeration order. Entries that are not in use add
            // nothing and are not passed to the save.
            List<FieldValue> fieldValues = new List<FieldValue>();            
            foreach (KeyValuePair<ControlNames, ControlInfoEx<Control>> pair in dictionary)
            {
                // IsUsed decides both whether a control is saved here and, in RefreshInputUI,
                // whether it gets its default value.
                if (pair.Value.IsUsed)
                {
                    FieldValue fv = new FieldValue();
                    fv.Field = pair.Value.DbColumnName;
                    fv.param = DataAccess.CreateParameter();
                    // Each parameter is named "@" followed by its column name, in the same way
                    // that PatientAge below becomes @PatientAge.
                    fv.param.ParameterName = "@" + fv.Field;                    
                    // The control name chooses how the value is read and typed. Every case that
                    // does not break early adds fv to the list.
                    switch (pair.Key)
                    {
                        case ControlNames.dateInspectDate:
                            {
                                // The inspect date control must be a DateTimePicker or derive from
                                // one. Otherwise the as-cast gives null and reading Value throws.
                                DateTimePicker dtPicker = pair.Value.control as DateTimePicker;
                                fv.param.DbType = DbType.Time;
                                // Only the date part is kept, so a picker showing 15:40 on some
                                // day is saved as midnight of that day.
                                fv.param.Value = dtPicker.Value.Date;
                                fieldValues.Add(fv);
                            }
                            break;
                        case ControlNames.dtpBirthday:
                            {
                                // A RichDateTimePicker is expected here. Any other control type
                                // gives null from the as-cast, and reading Value then throws.
                                Quavito.Controls.RichDateTimePicker dtPicker = pair.Value.control as Quavito.Controls.RichDateTimePicker;
                                fv.param.DbType = DbType.Time;
                                // DateTime.MinValue is how RefreshInputUI marks a cleared picker,
                                // so it is saved as NULL.
                                if (DateTime.MinValue == dtPicker.Value)
                                {
                                    fv.param.Value = DBNull.Value;
                                }
                                else
                                {
                                    // Like the inspect date, a birthday is stored without a time
                                    // of day. The delivery and draw times below keep the full
                                    // time.
                                    fv.param.Value = dtPicker.Value.Date;
                                }
                                fieldValues.Add(fv);
                            }      
                            break;
                        case ControlNames.comboAgeType:
                            {
                                fv.param.DbType = DbType.String;
                                // The combo's own text is saved in its column. The number in its
                                // child control is saved separately as PatientAge further down.
                                fv.param.Value = pair.Value.control.Text.Trim();
                                fieldValues.Add(fv);
                            }
                            break;
                        case ControlNames.dTPDeliverTime:
                            {
                                Quavito.Controls.RichDateTimePicker dtPicker = pair.Value.control as Quavito.Controls.RichDateTimePicker;
                                fv.param.DbType = DbType.Time;
                                // DateTime.MinValue is the empty marker RefreshInputUI sets on
                                // this picker, so an untouched delivery time is saved as NULL.
                                if (DateTime.MinValue == dtPicker.Value)
                                {
                                    fv.param.Value = DBNull.Value;
                                }
                                else
                                {
                                    // The full value is kept, time of day included.
                                    fv.param.Value = dtPicker.Value;
                                }
                                fieldValues.Add(fv);
                            }
                            break;
                        case ControlNames.dTPDrawTime:
                            Quavito.Controls.RichDateTimePicker time = pair.Value.control as Quavito.Controls.RichDateTimePicker;
                            fv.param.DbType = DbType.Time;
                            // A draw time that SetBasicInfo loaded as NULL is shown as
                            // DateTime.MinValue. If it was not edited, it goes back to NULL here.
                            if (DateTime.MinValue == time.Value)
                            {
                                fv.param.Value = DBNull.Value;
                            }
                            else
                            {
                                fv.param.Value = time.Value;
                            }
                            fieldValues.Add(fv);
                            break;
                        case ControlNames.comboRefGroup:
                            {
                                fv.param.DbType = DbType.Int32;
                                // An empty reference group adds no field, so the stored column is
                                // left untouched instead of being overwritten.
                                if (string.IsNullOrEmpty(pair.Value.control.Text.Trim()))
                                {
                                    // This break leaves only the switch, so fv is dropped and the
                                    // loop moves on to the next entry.
                                    break;
                                }
                                // The value of the selected item in the combo's data source is
                                // saved, not its display text. That value must be convertible to
                                // Int32 for the parameter.
                                fv.param.Value = ((ListControl)pair.Value.control).SelectedValue;
                                fieldValues.Add(fv);
                            }
                            break;
                        case ControlNames.comboSpecimenAppraise:
                            {
                                // When blood input is on, the appraisal combo holds blood group
                                // data that is saved by SaveBloodInfo. It is therefore left out of
                                // the specimen fields.
                                if (RHInfo.IsUseBloodInput)
                                {
                                    // The unused fv is dropped, in the same way as for an empty
                                    // reference group.
                                    break;
                                }
                                else
                                {
                                    fv.param.DbType = DbType.String;
                                    fv.param.Value = pair.Value.control.Text.Trim();
                                    fieldValues.Add(fv);
                                }
                            }
                            break;
                        default:
                            {
                                // Any other control saves its trimmed text as a string, so an
                                // empty box saves an empty string rather than NULL.
                                fv.param.DbType = DbType.String;
                                fv.param.Value = pair.Value.control.Text.Trim();
                                fieldValues.Add(fv);
                            }
                            break;
                    }
                }
            }
            //年龄
            FieldValue fvAge = new FieldValue();
            // PatientAge is always sent, whether or not the age type entry is in use.
            fvAge.Field = "PatientAge";
            fvAge.param = DataAccess.CreateParameter();
            fvAge.param.ParameterName = "@" + fvAge.Field;
            fvAge.param.DbType = DbType.Double;
            // Any text that is not a number, including an empty box, saves the age as NULL.
            try
            {
                // The bare catch covers every failure here: non-numeric text, a missing
                // comboAgeType entry or a null child control all save NULL. Parsing follows the
                // current culture, so "12.5" gives 12.5 only where the decimal separator is a
                // point.
                fvAge.param.Value = double.Parse(dictionary[ControlNames.comboAgeType].childControl.Text);
            }
            catch
            {
                fvAge.param.Value = DBNull.Value;
            }
            fvAge.param.ParameterName = "@" + fvAge.Field;
            fieldValues.Add(fvAge);
            //保存标记
            FieldValue fvSaved = new FieldValue();
            // Every save marks the specimen as saved.
            fvSaved.Field = "Saved";
            fvSaved.param = DataAccess.CreateParameter();
            fvSaved.param.DbType = DbType.Boolean;
            fvSaved.param.ParameterName = "@" + fvSaved.Field;
            fvSaved.param.Value = true;
            fieldValues.Add(fvSaved);

            // fResult stays false when the save throws a SqlException, and that also stops the
            // blood rows below from being written.
            bool fResult = false;
            
            // A SQL failure is logged and the method returns false. Other exception types
            // propagate to the caller.
            try
            {
                fResult = SpecimenInfoSaver.SaveSpecimenInfo(fieldValues);
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);
            }

            // Blood group values are stored as result rows rather than specimen columns. They are
            // written only after the specimen save succeeds, and only when the appraisal control
            // is in use.
            if (RHInfo.IsUseBloodInput && dictionary[ControlNames.comboSpecimenAppraise].IsUsed)
            {
                if (fResult)
                {
                    // The blood rows are keyed by RHInfo's SpecimenID and Date, not by values read
                    // from the controls, so RHInfo must describe the same specimen as the form.
                    string specimenID = RHInfo.SpecimenID;
                    // The time of day is dropped here, and again inside SaveBloodInfo and
                    // SaveBlood.
                    DateTime inspectTime = RHInfo.Date.Date;
                    if (string.IsNullOrEmpty(RHInfo.RHType))
                    {
                        // Null blood types become empty strings. SaveBlood then writes "" into
                        // strValue, and the change log compares against "" rather than null.
                        RHInfo.RHType = string.Empty;
                    }
                    if (string.IsNullOrEmpty(RHInfo.ABOType))
                    {
                        RHInfo.ABOType = string.Empty;
                    }
                    // SaveRH is passed as true, so both the ABO row and the RH row are replaced.
                    // The blood save's result overwrites the specimen save's result.
                    fResult = SaveBloodInfo(specimenID, inspectTime, RHInfo.RHType, RHInfo.ABOType, true);
                }
            }
            return fResult;
        }
        #region 保存血型信息
        /// <summary>
        /// Replaces one specimen's ABO row for one inspection day, and also its RH row when SaveRH
        /// is set. The old rows are read first. Each row is then deleted and reinserted through
        /// SaveBlood inside one serializable transaction, and any changed value is written to the
        /// modify log. Returns true only after the commit. Every exception is caught, rolled back
        /// when a transaction exists, and turned into false.
        /// </summary>
        private bool SaveBloodInfo(string sampleID, DateTime date, string RHValue, string ABOValue, bool SaveRH)
        {
            bool fResult = false;
            // The same filter text and parameter objects serve the read and both deletes. Only the
            // two item code values change between calls, so the order of these steps matters.
            IDataManager dataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TestResult);

            // InsStart and InsEnd limit InspectTime to the calendar day of date.
            string sql = "SpecimenID = @SpecimenID AND InspectTime >= @InsStart and InspectTime < @InsEnd  "
                + " AND (ItemCode = @ItemCodeRH OR ItemCode = @ItemCodeABO)";

            DbParameter param1 = DataAccess.CreateParameter();
            param1.DbType = DbType.DateTime;
            param1.ParameterName = "@InsStart";
            param1.Value = date.Date;

            DbParameter param3 = DataAccess.CreateParameter();
            param3.DbType = DbType.DateTime;
            param3.ParameterName = "@InsEnd";
            // The window runs from midnight of the given day up to, but not including, the next
            // midnight. A date at 15:40 therefore covers that whole day.
            param3.Value = date.Date + new TimeSpan(1, 0, 0, 0);

            DbParameter param4 = DataAccess.CreateParameter();
            param4.ParameterName = "@SpecimenID";
            param4.DbType = DbType.String;
            param4.Value = sampleID;

            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@ItemCodeABO";
            param2.DbType = DbType.String;
            // The literal codes "ABO" and "RH" match the ItemCode values SaveBlood writes and the
            // codes selected from the old rows below.
            param2.Value = "ABO";

            DbParameter param5 = DataAccess.CreateParameter();
            param5.ParameterName = "@ItemCodeRH";
            param5.DbType = DbType.String;
            param5.Value = "RH";
            
            // The connection is created here but opened inside the try, so a failure to open it is
            // also turned into a false return.
            DbConnection conn = DataAccess.CreateConnection();
            DbTransaction tran = null;
            try
            {
                // This operation object is bound to the name tblModifyRecord and handed to
                // WriteModifyLog for each changed value.
                ISqlOperation modifySqlOper = new CSqlOperation("tblModifyRecord");
                conn.Open();
                // The old values are read before the transaction starts, so the modify log can
                // compare what existed before the delete with what is about to be written.
                DataTable dt = dataMgr.SynQuery(sql, param1, param3, param4, param5, param2);
                // Serializable is the strictest standard isolation level. Statements run under
                // this transaction keep their range locks until commit or rollback.
                tran = conn.BeginTransaction(IsolationLevel.Serializable);
                // The filter is "ItemCode = RH OR ItemCode = ABO". Blanking the RH parameter makes
                // the delete remove only the ABO row, and the RH row is kept unless SaveRH is set.
                param5.Value = string.Empty;
                // The delete receives the same parameter objects as the read, so it sees RH
                // blanked while the day window stays the same.
                dataMgr.SyncDelete(tran, sql, param1, param3, param4, param5, param2);

                // The insert runs under the same transaction, so a failure here also rolls back
                // the delete above. The row count SaveBlood returns is not checked.
                SaveBlood(sampleID, date, "ABO", ABOValue, tran);
                                                           

                // The old values come from the table read before the delete, so they still show
                // what existed before this call.
                DataRow[] rows = dt.Select("ItemCode = 'ABO'");
                // The change is logged only when exactly one earlier ABO row existed. Nothing is
                // logged for a first entry or for duplicate rows.
                if (rows.Length == 1)
                {
                    // ToString turns a NULL strValue into an empty string. An old NULL and a new
                    // empty value therefore count as equal and are not logged.
                    string oldValue = rows[0]["strValue"].ToString();
                    if (oldValue != ABOValue)
                    {
                        // The entry records the day, the specimen, the current user, the item code
                        // and both values. For example, an old "A" replaced by "B" logs both.
                        SystemLog.WriteModifyLog(date.Date, sampleID, App.userDetail.userName, "ABO", oldValue, ABOValue, modifySqlOper);
                    }
                }
                // With SaveRH false, the RH row is left as it is.
                if (SaveRH)
                {
                    // The ABO parameter is blanked and the RH parameter restored, so this second
                    // delete removes only the RH row.
                    param2.Value = string.Empty;

                    param5.Value = "RH";
                    dataMgr.SyncDelete(tran, sql, param1, param3, param4, param5, param2);

                    SaveBlood(sampleID, date, "RH", RHValue, tran);
                                        
                    // RH changes are logged under the same single-earlier-row rule as ABO.
                    rows = dt.Select("ItemCode = 'RH'");
                    if (rows.Length == 1)
                    {
                        string oldValue = rows[0]["strValue"].ToString();
                        if (oldValue != RHValue)
                        {
                            SystemLog.WriteModifyLog(date.Date, sampleID, App.userDetail.userName, "RH", oldValue, RHValue, modifySqlOper);
                        }
                    }                    
                }
                // The deletes and inserts share one serializable transaction. Any exception rolls
                // all of them back, and the method returns false without rethrowing.
                tran.Commit();
                fResult = true;
            }
            catch (SqlException)
            {
                // tran is still null when the failure came from opening the connection, the read
                // or BeginTransaction. In that case there is nothing to roll back.
                if (tran != null)
                {
                    tran.Rollback();
                }
            }
            catch (Exception)
            {
                // Any other exception is handled the same way and is not passed on.
                if (tran != null)
                {
                    tran.Rollback();
                }
            }
            finally
            {
                if (conn != null)
                {
                    // The connection is closed on every path, after a commit or a rollback.
                    conn.Close();
                }
            }

            return fResult;
        }
        #endregion

        #region 保存某项血型检验信息到检验数据表
        /// <summary>
        /// 保存某项检验信息到检验数据表
        /// </summary>
        /// <param name="sampleId">标本ID</param>
        /// <param name="ItemCode">要保存的项目编码</param>
        /// <param name="Result">要保存的结果</param>
        /// <param name="trans">事务句柄</param>
        /// <returns>插入的记录数</returns>
        private int SaveBlood(string sampleId, DateTime date, string ItemCode, string Result, DbTransaction trans)
        {
            // Inserts one result row for a blood item under the caller's transaction and returns
            // the row count reported by SyncInsert.
            int n = 0;
            // Every blood row gets ABOTime as ReceiveTime instead of the specimen's real receive
            // time. QuerySampleInfo looks for that timestamp to include the blood results.
            DateTime receiveTime = ABOTime;
            // The insert joins the transaction passed in, so the caller's commit or rollback
            // decides whether the row stays.
            IDataManager dataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TestResult);

            List<FieldValue> fieldValues = new List<FieldValue>();

            // Value
            FieldValue fVTmp = new FieldValue();
            fVTmp.Field = "Value"; 
            fVTmp.param = DataAccess.CreateParameter();
            fVTmp.param.DbType = DbType.Double;
            fVTmp.param.ParameterName = "@" + fVTmp.Field;
            // The numeric Value column is NULL, and the blood type text goes into strValue.
            fVTmp.param.Value = DBNull.Value;
            fieldValues.Add(fVTmp);
            // strValue
            fVTmp = new FieldValue();
            fVTmp.Field = "strValue";
            fVTmp.param = DataAccess.CreateParameter();
            fVTmp.param.ParameterName = "@" + fVTmp.Field;
            fVTmp.param.DbType = DbType.String;
            fVTmp.param.Value = Result;
            fieldValues.Add(fVTmp);
            // InspectTime
            fVTmp = new FieldValue();
            fVTmp.Field = "InspectTime";
            fVTmp.param = DataAccess.CreateParameter();
            fVTmp.param.DbType = DbType.DateTime;
            fVTmp.param.ParameterName = "@" + fVTmp.Field;
            // Only the date is stored. This matches the one-day window SaveBloodInfo uses to find
            // and delete these rows.
            fVTmp.param.Value = date.Date;
            fieldValues.Add(fVTmp);
            // ReceiveTime
            fVTmp = new FieldValue();
            fVTmp.Field = "ReceiveTime";
            fVTmp.param = DataAccess.CreateParameter();
            fVTmp.param.ParameterName = "@" + fVTmp.Field;
            fVTmp.param.DbType = DbType.DateTime;
            fVTmp.param.Value = receiveTime;
            fieldValues.Add(fVTmp);
            // SpecimenID
            fVTmp = new FieldValue();
            fVTmp.Field = "SpecimenID";
            fVTmp.param = DataAccess.CreateParameter();
            fVTmp.param.DbType = DbType.String;
            fVTmp.param.ParameterName = "@" + fVTmp.Field;
            fVTmp.param.Value = sampleId;
            fieldValues.Add(fVTmp);
            // ItemCode
            fVTmp = new FieldValue();
            fVTmp.Field = "ItemCode";
            fVTmp.param = DataAccess.CreateParameter();
            fVTmp.param.DbType = DbType.String;
            fVTmp.param.ParameterName = "@" + fVTmp.Field;
            fVTmp.param.Value = ItemCode;
            fieldValues.Add(fVTmp);

            // Unit
            fVTmp = new FieldValue();
            fVTmp.Field = "Unit";
            fVTmp.param = DataAccess.CreateParameter();
            fVTmp.param.DbType = DbType.String;
            fVTmp.param.ParameterName = "@" + fVTmp.Field;
            // Blood types carry no unit, so an empty string is stored.
            fVTmp.param.Value = "";
            fieldValues.Add(fVTmp);

            n = dataMgr.SyncInsert(trans, fieldValues);

            return n;
        }
        #endregion

        /// <summary>
        /// 设置基本信息
        /// </summary>
        /// <param name="date">要设置的日期</param>
        /// <param name="dictionary">要设置的信息字典</param>
        public void SetBasicInfo(Dictionary<int, ControlInfoEx<Control>> dictionary, DateTime date, string SampleId, bool IsAudited)
        {
            // Loads the specimen row that matches date and SampleId into the controls, and enables
            // each control only when IsAudited is false. When the query fails or does not find
            // exactly one row, it returns without changing the controls. The dictionary is keyed
            // by the int value of ControlNames, and its keys must run from 0 to Count - 1 with no
            // gaps.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SpecimenInfo);
            DataTable dt;
            string sql = "InspectDate = @InspectDate AND SpecimenID = @SpecimenID";
            DbParameter param1 = DataAccess.CreateParameter();
            param1.ParameterName = "@InspectDate";
            param1.DbType = DbType.DateTime;
            // Only the date part takes part in the match.
            param1.Value = date.Date;
            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@SpecimenID";
            param2.DbType = DbType.String;
            param2.Value = SampleId;
            try
            {
                dt = dataManager.SynQuery(sql, param1, param2);
            }
            catch (SqlException e)
            {
                dt = null;
                ExceptionLog.WriteToLogFileSql(e);
            }
            // Zero rows and several matching rows both leave the controls unchanged, with no
            // message.
            if (dt == null || dt.Rows.Count != 1)
            {
                return;
            }
            // Each index is cast to ControlNames and used as a key. A gap in the keys throws
            // KeyNotFoundException when the column name is read below, outside the try block.
            for (int i = 0; i < dictionary.Count; i++)
            {
                ControlNames control = (ControlNames)i;
                // DbColumnName must name a column of the query result. A missing column makes the
                // row indexer throw ArgumentException, which is caught at the end of the loop
                // body.
                string column = dictionary[i].DbColumnName;
                try
                {
                    switch (control)
                    {
                        case ControlNames.dTPDeliverTime:
                            {
                                // RichDateTimePicker.Value is declared new: set through DateTimePicker,
                                // the picker cleared by RefreshInputUI kept showing empty.
                                Quavito.Controls.RichDateTimePicker dt1 = dictionary[i].control as Quavito.Controls.RichDateTimePicker;
                                if (dt.Rows[0][column] != DBNull.Value)
                                {
                                    // The stored value is shown as it is, time of day included.
                                    dt1.Value = (DateTime)dt.Rows[0][column];
                                }
                                else
                                {
                                    // A missing delivery time is shown as the inspection day at
                                    // midnight.
                                    dt1.Value = ((DateTime)dt.Rows[0]["InspectDate"]).Date;
                                }
                                dictionary[i].control.Enabled = !IsAudited;
                            }
                            break;
                        case ControlNames.dateInspectDate:
                            {
                                // As in SaveBasicInfo, this control is handled as a DateTimePicker
                                // rather than a RichDateTimePicker.
                                DateTimePicker dt1 = dictionary[i].control as DateTimePicker;
                                dt1.Value = (DateTime)dt.Rows[0][column];
                                dictionary[i].control.Enabled = !IsAudited;
                            }
                            break;
                        case ControlNames.comboAgeType:
                            {
                                // The child control's Enabled state is set before any value is
                                // read, so it follows IsAudited even when reading the age fails.
                                dictionary[i].childControl.Enabled = !IsAudited;

                                // ChildColumnName names the numeric age column, which is separate
                                // from the age type column in DbColumnName.
                                string childCol = dictionary[i].ChildColumnName;
                                if (dt.Rows[0][childCol] != DBNull.Value)
                                {
                                    // Unboxing to double requires the column to hold a double,
                                    // which a SQL Server float column provides. Any other numeric
                                    // type throws InvalidCastException, and that exception is not
                                    // caught here.
                                    double age = (double)dt.Rows[0][childCol];
                                    // G4 keeps four significant digits. For example, 12.345 is
                                    // shown as "12.35", and 3.0 is shown as "3".
                                    string ageStr = age.ToString("G4");
                                    dictionary[i].childControl.Text = ageStr;
                                }
                                else
                                {
                                    dictionary[i].childControl.Text = "";
                                }
                                if (dt.Rows[0][column] != DBNull.Value)
                                {
                                    // The age type text is shown from its own column, and NULL
                                    // shows an empty box.
                                    dictionary[i].control.Text = dt.Rows[0][column].ToString();
                                }
                                else
                                {
                                    dictionary[i].control.Text = "";
                                }
                                dictionary[i].control.Enabled = !IsAudited;

                            }
                            break;
                        // The auditor control is left as it is, because the audit methods manage
                        // it.
                        case ControlNames.txtAuditor:
                            // txtAuditor keeps both its text and its Enabled state.
                            break;
                        // Mono's DateTimePicker.Text setter parses with the picker's own format
                        // (FormatException for "" and other formats), so these pickers take Value.
                        case ControlNames.dtpBirthday:
                        case ControlNames.dTPDrawTime:
                            {
                                Quavito.Controls.RichDateTimePicker time = dictionary[i].control as Quavito.Controls.RichDateTimePicker;
                                // A NULL column becomes DateTime.MinValue, the same empty marker
                                // RefreshInputUI sets. SaveBasicInfo writes that marker back as
                                // NULL, so an untouched empty date is stored unchanged.
                                time.Value = dt.Rows[0][column] == DBNull.Value ? DateTime.MinValue : (DateTime)dt.Rows[0][column];
                                dictionary[i].control.Enabled = !IsAudited;
                            }
                            break;
                        default:
                            {
                                if (dt.Rows[0][column] != DBNull.Value)
                                {
                                    // ToString uses the column type's default format, so a number
                                    // or a date is shown the way the current culture writes it.
                                    dictionary[i].control.Text = dt.Rows[0][column].ToString();
                                }
                                else
                                {
                                    dictionary[i].control.Text = "";
                                }
                                dictionary[i].control.Enabled = !IsAudited;
                            }
                            break;
                    }                    
                }
                catch (ArgumentException)
                {
                    // On failure only the text is cleared. The control's Enabled state is not set,
                    // so it keeps whatever it had before.
                    dictionary[i].control.Text = "";
                }
            }
        }
        /// <summary>
        /// 获取基本信息
        /// 调用函数负责释放内存
        /// </summary>
        /// <param name="date">要设置的日期</param>
        public DataTable GetBasicInfo(DateTime date, string SampleId)
        {
            // Runs the same one-day, one-specimen query as SetBasicInfo but hands the table to the
            // caller. Returns null on a SQL error. An empty table or several rows are returned as
            // they are.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SpecimenInfo);
            DataTable dt;
            string sql = "InspectDate = @InspectDate AND SpecimenID = @SpecimenID";
            DbParameter param1 = DataAccess.CreateParameter();
            param1.ParameterName = "@InspectDate";
            param1.DbType = DbType.DateTime;
            param1.Value = date.Date;
            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@SpecimenID";
            param2.DbType = DbType.String;
            param2.Value = SampleId;
            try
            {
                dt = dataManager.SynQuery(sql, param1, param2);
            }
            catch (SqlException e)
            {
                dt = null;
                ExceptionLog.WriteToLogFileSql(e);
            }

            // Callers must check for null before they read Rows.
            return dt;
        }
        #region 删除某个记录的标本所有的信息
        /// <summary>
        /// 删除标本的基本信息
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllInfo(DateTime date, string SampleId)
        {
            // Deletes the specimen's row through the SampleList2 data manager, but only while the
            // specimen is not audited. Returns true only when exactly one row was removed, so an
            // audited specimen, a missing specimen and a SQL error all give false.
            bool fSucceed = false;
            try
            {
                IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SampleList2);
                // IsAudited = 0 in the filter makes deleting an audited specimen remove nothing,
                // rather than raise an error.
                string sql = "InspectTime = @InspectTime AND SpecimenID = @SpecimenID AND IsAudited = 0";
                DbParameter param1 = DataAccess.CreateParameter();
                param1.ParameterName = "@InspectTime";
                param1.DbType = DbType.DateTime;
                param1.Value = date.Date;
                DbParameter param2 = DataAccess.CreateParameter();
                param2.ParameterName = "@SpecimenID";
                param2.DbType = DbType.String;
                param2.Value = SampleId;
                fSucceed = dataManager.SyncDelete(null, sql, param1, param2) == 1 ? true : false;
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);
            }

            return fSucceed;
        }
        #endregion
        #region 设置审核结果
        /// <summary>
        /// Audits only a specimen that exists and has at least one result. The return value reports
        /// only whether the update ran without a SQL error. IsAudited is true only when exactly one
        /// unaudited row was changed, so an already audited specimen gives true with IsAudited
        /// false.
        /// </summary>
        public bool SetAuditInfo(string AuditName, string AuditConclusion, string SampleId, DateTime dateSample, out bool IsAudited)
        {
            bool fSucceed = false;
            IsAudited = false;
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SampleList2);
            // The read filter uses the alias r, while the update filter below uses plain column
            // names. Both go to the same data manager.
            string sql = "r.InspectTime = @InspectTime AND r.SpecimenID = @SpecimenID";
            DbParameter param1 = DataAccess.CreateParameter();
            param1.ParameterName = "@InspectTime";
            param1.DbType = DbType.DateTime;
            param1.Value = dateSample.Date;
            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@SpecimenID";
            param2.DbType = DbType.String;
            param2.Value = SampleId;
            // The table starts empty, so when the query fails the row check below returns false
            // instead of failing.
            DataTable dt = new DataTable();
            try
            {
                dt = dataManager.SynQuery(sql, param1, param2);
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);
            }
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            // ResultNum is unboxed as int, so it must come back as an int column. A specimen with
            // no results is never audited.
            if ((int)dt.Rows[0]["ResultNum"] == 0)
            {
                return false;
            }

            // IsAudited = 0 makes a second audit change nothing. SyncUpdate then returns 0, and
            // IsAudited stays false.
            string sSql = "InspectTime = @InspectTime AND SpecimenID = @SpecimenID AND IsAudited = 0";
            
            DbParameter sparam1 = DataAccess.CreateParameter();
            sparam1.ParameterName = "@InspectTime";
            sparam1.DbType = DbType.DateTime;
            sparam1.Value = dateSample.Date;

            DbParameter sparam2 = DataAccess.CreateParameter();
            sparam2.ParameterName = "@SpecimenID";
            sparam2.DbType = DbType.String;
            sparam2.Value = SampleId;

            List<FieldValue> fieldValues = new List<FieldValue>();
            // The update writes seven columns: the auditor, the two cleared cancellation fields,
            // the audited flag, HasSelectResult, the conclusion and the audit time.
            FieldValue fv = new FieldValue();
            fv.Field = "Auditor";
            fv.param = DataAccess.CreateParameter();
            fv.param.ParameterName = "@Auditor";
            fv.param.DbType = DbType.String;
            fv.param.Value = AuditName;
            fieldValues.Add(fv);

            // Auditing clears any earlier cancellation details.
            fv = new FieldValue();
            fv.Field = "DeAuditor";
            fv.param = DataAccess.CreateParameter();
            fv.param.ParameterName = "@DeAuditor";
            fv.param.DbType = DbType.String;
            fv.param.Value = "";
            fieldValues.Add(fv);

            fv = new FieldValue();
            fv.Field = "DeAuditTime";
            fv.param = DataAccess.CreateParameter();
            fv.param.ParameterName = "@DeAuditTime";
            fv.param.DbType = DbType.DateTime;
            fv.param.Value = DBNull.Value;
            fieldValues.Add(fv);

            fv = new FieldValue();
            fv.Field = "IsAudited";
            fv.param = DataAccess.CreateParameter();
            fv.param.ParameterName = "@IsAudited";
            fv.param.DbType = DbType.Boolean;
            fv.param.Value = true;
            fieldValues.Add(fv);

            fv = new FieldValue();
            fv.Field = "HasSelectResult";
            fv.param = DataAccess.CreateParameter();
            fv.param.ParameterName = "@HasSelectResult";
            fv.param.DbType = DbType.Boolean;
            // HasSelectResult is set when a specimen is audited, and CancelAuditInfo does not
            // reset it.
            fv.param.Value = true;
            fieldValues.Add(fv);

            fv = new FieldValue();
            fv.Field = "AuditConclusion";
            fv.param = DataAccess.CreateParameter();
            fv.param.DbType = DbType.String;
            fv.param.ParameterName = "@AuditConclusion";
            fv.param.Value = AuditConclusion;
            fieldValues.Add(fv);

            fv = new FieldValue();
            fv.Field = "AuditTime";
            fv.param = DataAccess.CreateParameter();
            fv.param.DbType = DbType.DateTime;
            fv.param.ParameterName = "@AuditTime";
            // The audit time comes from the local clock of the machine that runs the form.
            fv.param.Value = DateTime.Now;
            fieldValues.Add(fv);
            try
            {
                // The row count decides IsAudited. A count of 1 gives true. A count of 0, from an
                // already audited specimen or a row that vanished after the read, gives false, and
                // so does a count above 1.
                IsAudited = dataManager.SyncUpdate(null, fieldValues, sSql, sparam1, sparam2) == 1 ? true : false;
                fSucceed = true;
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);
            }

            return fSucceed;
        }
        #endregion

        #region 取消审核结果
        /// <summary>
        /// There is no IsAudited filter, so this also rewrites an unaudited specimen. The method
        /// returns true whenever no SQL error occurs, whatever the row count.
        /// </summary>
        public bool CancelAuditInfo(string SampleId, DateTime dateSample, string DeAuditName)
        {
            bool fSucceed = false;
            try
            {
                // Does the reverse of SetAuditInfo. It sets the cancelling user and DeAuditTime,
                // and clears the auditor, the conclusion, AuditTime and the audited flag.
                IDataManager dataMgr = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SampleList2);

                string sSql = "InspectTime = @InspectTime AND SpecimenID = @SpecimenID";

                DbParameter sparam1 = DataAccess.CreateParameter();
                sparam1.ParameterName = "@InspectTime";
                sparam1.DbType = DbType.DateTime;
                sparam1.Value = dateSample.Date;

                DbParameter sparam2 = DataAccess.CreateParameter();
                sparam2.ParameterName = "@SpecimenID";
                sparam2.DbType = DbType.String;
                sparam2.Value = SampleId;

                List<FieldValue> fieldValues = new List<FieldValue>();
                FieldValue fv = new FieldValue();
                fv.Field = "DeAuditor";
                fv.param = DataAccess.CreateParameter();
                fv.param.ParameterName = "@DeAuditor";
                fv.param.DbType = DbType.String;
                fv.param.Value = DeAuditName;
                fieldValues.Add(fv);

                fv = new FieldValue();
                fv.Field = "Auditor";
                fv.param = DataAccess.CreateParameter();
                fv.param.ParameterName = "@Auditor";
                fv.param.DbType = DbType.String;
                fv.param.Value = "";
                fieldValues.Add(fv);

                fv = new FieldValue();
                fv.Field = "IsAudited";
                fv.param = DataAccess.CreateParameter();
                fv.param.ParameterName = "@IsAudited";
                fv.param.DbType = DbType.Boolean;
                fv.param.Value = false;
                fieldValues.Add(fv);

                fv = new FieldValue();
                fv.Field = "AuditConclusion";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.String;
                fv.param.ParameterName = "@AuditConclusion";
                fv.param.Value = "";
                fieldValues.Add(fv);

                fv = new FieldValue();
                fv.Field = "AuditTime";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.DateTime;
                fv.param.ParameterName = "@AuditTime";
                fv.param.Value = DBNull.Value;
                fieldValues.Add(fv);

                fv = new FieldValue();
                fv.Field = "DeAuditTime";
                fv.param = DataAccess.CreateParameter();
                fv.param.DbType = DbType.DateTime;
                fv.param.ParameterName = "@DeAuditTime";
                fv.param.Value = DateTime.Now;

                fieldValues.Add(fv);


                dataMgr.SyncUpdate(null, fieldValues, sSql, sparam1, sparam2);
                fSucceed = true;
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);
            }

            return fSucceed;
        }
        #endregion

        #region 查看某记录的指定标本的结果是否存在
        /// <summary>
        /// 查看某记录的指定标本的结果是否存在
        /// </summary>
        /// <param name="dt">保存返回的结果数据表</param>
        /// <returns>-1:数据库操作失败，其他值为结果表的行数</returns>
        public int QuerySelectedRowInSampleList(ref DataTable dt, string SampleId, DateTime date)
        {
            // len stays -1 only when SynQuery returns null. A SQL error is logged and rethrown as
            // SqlConnectionErrorException, so callers must catch that exception instead of testing
            // for -1.
            int len = -1;
            try
            {
                // Same filter as the read in SetAuditInfo, including the r alias.
                string sql = "r.InspectTime = @InspectTime AND r.SpecimenID = @SpecimenID";

                DbParameter param1 = DataAccess.CreateParameter();
                param1.ParameterName = "@InspectTime";
                param1.DbType = DbType.DateTime;
                param1.Value = date.Date;

                DbParameter param2 = DataAccess.CreateParameter();
                param2.ParameterName = "@SpecimenID";
                param2.DbType = DbType.String;
                param2.Value = SampleId;

                IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SampleList2);

                // The ref table is replaced by the query result, and whatever the caller passed in
                // is dropped.
                dt = dataManager.SynQuery(sql, param1, param2);
                if (dt != null)
                {
                    len = dt.Rows.Count;
                    // Later Select calls on this table compare item codes with case sensitivity.
                    dt.CaseSensitive = true;
                }
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);

                throw new SqlConnectionErrorException(e);
            }

            return len;
        }
        #endregion

        #region 查询插入的血型数据
        /// <summary>
        /// 查询插入的血型数据
        /// </summary>
        /// <param name="dt">保存返回的结果数据表</param>
        /// <returns>-1:数据库操作失败，其他值为结果表的行数</returns>
        public int QueryPicData(ref DataTable dt, string specimenID, DateTime receiveTime)
        {
            // -1 is returned only when SynQuery returns null. SQL errors are rethrown wrapped, as
            // in QuerySelectedRowInSampleList.
            int len = -1;
            try
            {
                string sql = "tblPicResult.ReceiveTime = @ReceiveTime AND tblPicResult.SpecimenID = @SpecimenID";

                DbParameter param1 = DataAccess.CreateParameter();
                param1.ParameterName = "@ReceiveTime";
                param1.DbType = DbType.DateTime;
                // ReceiveTime is compared as a full timestamp, not by day, so the caller must pass
                // the exact stored value.
                param1.Value = receiveTime;

                DbParameter param2 = DataAccess.CreateParameter();
                param2.ParameterName = "@SpecimenID";
                param2.DbType = DbType.String;
                param2.Value = specimenID;

                // Rows come through the PicResult manager, and the filter columns are qualified
                // with the tblPicResult table name.
                IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.PicResult);

                dt = dataManager.SynQuery(sql, param1, param2);
                if (dt != null)
                {
                    len = dt.Rows.Count;
                    // Later Select calls on the returned table compare strings with case
                    // sensitivity.
                    dt.CaseSensitive = true;
                }
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);

                throw new SqlConnectionErrorException(e);
            }

            return len;
        }
        #endregion

        #region 查询指定的标本信息
        /// <summary>
        /// 查询指定的标本信息
        /// </summary>
        /// <param name="dt">保存返回的结果数据表</param>
        /// <param name="SampleId">样本ID</param>
        /// <returns>是否成功</returns>
        public bool QuerySampleInfo(ref DataTable dt, string SampleId, DateTime InspectTime, DateTime RecDate)
        {
            // Loads all result rows of a specimen on the day of InspectTime whose receive time is
            // RecDate or ABOTime. It then fills the three history column pairs from earlier
            // specimens of PatientID in the same class. Returns true when at least one current row
            // is found. A SqlException in either query is logged and gives false, and other
            // exception types reach the caller.
            bool fSucceed = false;
            try
            {
                // The property is read into a local that shadows it, and the history query uses
                // that value.
                string PatientID = this.PatientID;

                // The *_1, *_2 and *_3 columns are seeded with the current row's own values only
                // so that the columns exist. The loop below overwrites them where history is
                // found.
                string strSql = "select a.*, InspectTime AS InspectDate_1, Value AS Value_1, Unit AS Unit_1, "
                    + "InspectTime AS InspectDate_2, Value AS Value_2, Unit AS Unit_2, "
                    + "InspectTime AS InspectDate_3, Value AS Value_3, Unit AS Unit_3 "
                    + "FROM tblTestResult a "
                    + "WHERE (CONVERT(nvarchar(50), a.ReceiveTime, 20) = '" + RecDate.ToString("yyyy-MM-dd HH:mm:ss")
                    + "'     OR CONVERT(nvarchar(50), a.ReceiveTime, 20) = '" + ABOTime.ToString("yyyy-MM-dd HH:mm:ss")
                    + "') AND a.SpecimenID = @SampleID"
                    + " AND (0=DATEDIFF(day, a.InspectTime,CONVERT(datetime,'" + InspectTime.ToString("yyyy-MM-dd HH:mm:ss") + "', 20)) )"
                    + " order by a.InspectTime DESC, a.ID ASC";
                // The specimen ID is passed as a parameter, while the dates are written into the
                // SQL text. Receive times are compared as style-20 text, which holds whole
                // seconds, so milliseconds are ignored on both sides. The inspection day matches
                // when DATEDIFF in days is 0.
                SqlParameter param = new SqlParameter();
                param.DbType = DbType.String;
                param.ParameterName = "@SampleID";
                param.Value = SampleId;
                
                // The raw text runs with a SqlParameter and uses CONVERT and DATEDIFF, so the
                // statement is specific to SQL Server.
                dt = DataQuery.SyncQuery(strSql, new DbParameter[] { param });
                if (dt == null || dt.Rows.Count == 0)
                {
                    fSucceed = false;
                }
                else
                {
                    dt.CaseSensitive = true;
                    fSucceed = true;
                    
                    // The class code is taken from the first result row only, and it limits the
                    // history to that same class.
                    string sSpeciment = dt.Rows[0]["ClassCode"].ToString();
                    // Finds every specimen of the patient inspected up to InspectTime, the current
                    // one included, and joins its same-day results in the same class, newest
                    // first. The joins are left joins, so a specimen with no matching results
                    // still yields one row with a NULL ItemCode. That row counts toward the row
                    // total tested below.
                    strSql = "select s.PatientID, s.InspectDate, t.SpecimenID, t.ItemCode, t.Value, t.ClassCode, t.Unit "
                            + "from   (select * from "
                            + "       (select * from tblSpecimenInfo "
                            + "      where PatientID=@PatientID"
                            + " and PatientID<>'' and InspectDate<=CONVERT(datetime,'" + InspectTime.ToString("yyyy-MM-dd HH:mm:ss")
                            + "', 20)"
                            + ")   s1 "
                            + "      ) s "
                            + "      left join tblReport rp "
                            + "  on rp.SpecimenID = s.SpecimenID "
                            + " AND 0=DATEDIFF(day, s.InspectDate, rp.InspectTime)"
                            + "      left join tblTestResult t on s.SpecimenID = t.SpecimenID "
                            + " AND 0=DATEDIFF(day, s.InspectDate, t.InspectTime)"
                            + " AND t.ClassCode=@ClassCode"
                            + " order by t.InspectTime DESC, t.ID ASC";

                    SqlParameter paramPatient = new SqlParameter();
                    paramPatient.DbType = DbType.String;
                    paramPatient.ParameterName = "@PatientID";
                    // A null PatientID is sent as an empty string. The PatientID<>'' condition
                    // then returns no history for patients without an ID.
                    paramPatient.Value = (object)PatientID ?? string.Empty;

                    SqlParameter paramClass = new SqlParameter();
                    paramClass.DbType = DbType.String;
                    paramClass.ParameterName = "@ClassCode";
                    // The class code string read from the first current row.
                    paramClass.Value = sSpeciment;

                    // A null result skips the history step and leaves the seeded values in place.
                    DataTable dtPreTestResult = DataQuery.SyncQuery(strSql, new DbParameter[] { paramPatient, paramClass });

                    // Fills the three history columns from earlier specimens. This relies on the
                    // history query returning whole blocks of dt.Rows.Count rows, newest first,
                    // with items in the same order as dt. The modulo check rejects any result that
                    // is not a whole number of blocks, and then all history is left blank.
                    if (dtPreTestResult != null && dtPreTestResult.Rows.Count % dt.Rows.Count == 0)
                    {
                        // Block 0 of the history is skipped, since it is taken to be the current
                        // specimen. For example, with 3 current rows and 12 history rows, row 0
                        // reads history rows 3, 6 and 9 into Value_3, Value_2 and Value_1, so
                        // Value_1 holds the oldest of the three.
                        int Col = dt.Rows.Count;
                        // dt has at least one row here, so Col is never zero and the modulo test
                        // above cannot divide by zero. row is the current row's position within
                        // its block.
                        int row = 0;
                        foreach (DataRow rowDest in dt.Rows)
                        {
                            // index starts at this item's position in block 1, the newest earlier
                            // block. Each += Col below moves one block older.
                            int index = Col + row;
                            string sCode = rowDest["ItemCode"].ToString();
                            // With fewer than four blocks, the older slots fail this bound and
                            // keep the values seeded by the first select.
                            if (index < dtPreTestResult.Rows.Count)
                            {
                                // A value is copied only when the item code at that position
                                // matches, so a block with a different item order leaves that slot
                                // holding the current row's own value from the select.
                                if (dtPreTestResult.Rows[index]["ItemCode"].ToString() == sCode)
                                {
                                    // Value_3 gets the newest earlier value.
                                    rowDest["Value_3"] = dtPreTestResult.Rows[index]["Value"];
                                    rowDest["InspectDate_3"] = dtPreTestResult.Rows[index]["InspectDate"];
                                }
                            }
                            index += Col;
                            if (index < dtPreTestResult.Rows.Count)
                            {
                                if (dtPreTestResult.Rows[index]["ItemCode"].ToString() == sCode)
                                {
                                    // Value_2 comes from the second earlier block.
                                    rowDest["Value_2"] = dtPreTestResult.Rows[index]["Value"];
                                    rowDest["InspectDate_2"] = dtPreTestResult.Rows[index]["InspectDate"];
                                }
                            }
                            index += Col;
                            if (index < dtPreTestResult.Rows.Count)
                            {
                                if (dtPreTestResult.Rows[index]["ItemCode"].ToString() == sCode)
                                {
                                    // The third earlier block is the oldest one read. Any blocks
                                    // beyond it are ignored.
                                    rowDest["Value_1"] = dtPreTestResult.Rows[index]["Value"];
                                    rowDest["InspectDate_1"] = dtPreTestResult.Rows[index]["InspectDate"];
                                }
                            }
                            row++;
                        }
                    }
                }
            }
            catch (SqlException e)
            {
                fSucceed = false;
                ExceptionLog.WriteToLogFileSql(e);
            }
            return fSucceed;
        }
        #endregion

        #region 按模版类型查找出模版编码和模版项目
        /// <summary>
        /// 按模版类型(检验,记录,审核模版)查找出模版编码和模版项目
        /// </summary>
        /// <param name="dtTempleteInfo">保存查找的模版信息</param>
        /// <param name="ClassCode">检验类别编码，用于查询默认模版</param>
        /// <returns>是否查找成功</returns>
        public bool QueryTemplateInfo(ref DataTable dtTempleteInfo, int ClassCode, string instrmentMode, out int TemplateID, out List<int> itemOrder)
        {
            // itemOrder stays null on each early return, and only the inner overload gives it a
            // list. TemplateID is -1 when no default template is found.
            itemOrder = null;
            bool fSucceed = false;
            IDataManager dataManager;

            // Default templates are looked up by mode in TemplateClass, with IsDefault = 1. Only
            // the first match is used.
            dataManager =  dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TemplateMgr2);
            DataTable dt;
            // Filters on the template class, matched against the instrmentMode string, together
            // with IsDefault = 1.
            string sql = "TemplateClass = @TemplateClass AND IsDefault = 1";

            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@TemplateClass";
            param2.DbType = DbType.String;
            param2.Value = instrmentMode;
            try
            {
                // Any exception type from this query is logged and reported as false, with
                // TemplateID set to -1.
                dt = dataManager.SynQuery(sql, param2);
            }
            catch (Exception e)
            {

                ExceptionLog.WriteToLogFile(e);
                TemplateID = -1;
                return false;
            }

            if ((dt == null) || (dt.Rows == null) || (dt.Rows.Count == 0))
            {
                TemplateID = -1;
                return false;
            }

            // TemplateID is set before the inner lookup, so a caller gets it even when loading the
            // template items fails.
            TemplateID = (int)dt.Rows[0]["TemplateID"];

            try
            {
                // The inner overload lets a SqlException from its first query escape. It is logged
                // here, and the method returns false.
                fSucceed = QueryTemplateInfo(ref dtTempleteInfo, TemplateID, instrmentMode, out itemOrder);
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);
            }

            return fSucceed;
        }
        #endregion

        #region 查询模版信息
        /// <summary>
        /// 按模版功能类型 
        /// </summary>
        /// <returns></returns>
        public bool QueryTemplateInfo(ref DataTable dtTempleteInfo, int TemplateID, string instrmentMode, out List<int> itemOrder)
        {
            // itemOrder keeps the template items in PrintOrder, which the ID filter alone does not
            // preserve.
            itemOrder = new List<int>();
            // Looks up the template's items in the TemplateType data, orders them by PrintOrder,
            // then loads their details from TemplateInfo with a single OR filter. Returns false
            // when the template has no items or when no details come back.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TemplateType);
            // TemplateID is an int, so building the filter text from it adds only digits.
            string sql = "TemplateID = " + TemplateID.ToString();
            // This call is not wrapped in a try, so a SqlException here reaches the caller.
            DataTable dt = dataManager.SynQuery(sql, new DbParameter[0]);
            if (dt == null || dt.Rows.Count == 0)
            {
                return false;
            }

            bool fSucceed = true;
            IDataManager dataManager2 = DataManagerFactroy.CreateDataManager(ComplexDataEnum.TemplateInfo);

            StringBuilder sb = new StringBuilder(300);
            // An empty filter keeps every row, and the second argument sorts the rows by
            // PrintOrder.
            DataRow[] rows = dt.Select("", "PrintOrder ASC");
            foreach (DataRow row in rows)
            {
                // For items 5 and 9, the loop builds "ID = 5 OR ID = 9 OR ", and the trailing OR
                // is removed below.
                sb.Append("ID = ");
                sb.Append(row["ItemID"].ToString());
                sb.Append(" OR ");
                // ItemID is unboxed as int, so the column must hold an int.
                itemOrder.Add((int)row["ItemID"]);
            }
            // Removes the trailing " OR " (four characters) left by the loop. At least one row is
            // guaranteed by the earlier check.
            sb.Remove(sb.Length - 4, 4);
            try
            {
                dtTempleteInfo = dataManager2.SynQuery(sb.ToString(), new DbParameter[0]);
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);
            }
            // Zero detail rows also count as failure.
            if ((dtTempleteInfo == null) || (dtTempleteInfo.Rows.Count == 0))
            {
                fSucceed = false;
            }

            return fSucceed;
        }
        #endregion
        /// <summary>
        /// Returns true only when exactly one specimen row took the template.
        /// </summary>
        public bool SetUsedTemplate(int TemplateID, DateTime date, string SampleId)
        {
            // Writes TemplateID into the specimen's DisplayTemplate column, matched by day and
            // specimen ID.
            List<FieldValue> fieldValues = new List<FieldValue>();
            FieldValue fv = new FieldValue();
            fv.Field = "DisplayTemplate";
            fv.param = DataAccess.CreateParameter();
            fv.param.ParameterName = "@DisplayTemplate";
            fv.param.DbType = DbType.Int32;
            fv.param.Value = TemplateID;
            fieldValues.Add(fv);

            string sql = "InspectTime = @InspectTime AND SpecimenID = @SpecimenID";
            DbParameter param1 = DataAccess.CreateParameter();
            param1.ParameterName = "@InspectTime";
            param1.DbType = DbType.DateTime;
            // Only the date part takes part in the match.
            param1.Value = date.Date;
            DbParameter param2 = DataAccess.CreateParameter();
            param2.ParameterName = "@SpecimenID";
            param2.DbType = DbType.String;
            param2.Value = SampleId;
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.SampleList2);
            bool fSucceed = false;
            try
            {
                // Any count other than 1 gives false, including a count above 1 where rows were in
                // fact changed.
                fSucceed = dataManager.SyncUpdate(null, fieldValues, sql, param1, param2) == 1 ? true : false;
            }
            catch (SqlException e)
            {
                ExceptionLog.WriteToLogFileSql(e);
            }

            return fSucceed;
        }
        #region 注册、取消某指定事件
        /// <summary>
        /// 初始化控件的事件函数
        /// </summary>
        /// <typeparam name="TEventHandler">事件处理函数类型</typeparam>
        /// <param name="dictionary">字段与空间映射表</param>
        /// <param name="list">要添加事件的控件名称</param>
        /// <param name="EventProc">事件处理函数名称</param>
        /// <param name="ctrEvent">控件事件类型</param>
        public void InitializeInputControlEvent<TEventHandler>(Dictionary<ControlNames, ControlInfoEx<Control>> dictionary, List<ControlNames> list, TEventHandler EventProc, ControlEvents ctrEvent)
        {
            // Attaches EventProc for one of three events to the named controls and to their child
            // controls. Names missing from the dictionary are skipped. Each call adds another
            // handler, so calling twice for the same control makes the handler run twice per
            // event. Any other ControlEvents value does nothing.
            switch (ctrEvent)
            {
                case ControlEvents.KeyDown:
                    {
                        foreach (ControlNames control in list)
                        {
                            ControlInfoEx<Control> ctr;
                            if (dictionary.TryGetValue(control, out ctr))
                            {
                                // Convert.ChangeType returns a delegate unchanged only when it
                                // already has the target type. EventProc must therefore be a
                                // KeyEventHandler here, or an EventHandler for the focus events,
                                // or the call throws.
                                ctr.control.KeyDown += (KeyEventHandler)Convert.ChangeType(EventProc, typeof(KeyEventHandler));
                                // A null child control is skipped, and only the main control gets
                                // the handler.
                                if (ctr.childControl != null)
                                {
                                    ctr.childControl.KeyDown += (KeyEventHandler)Convert.ChangeType(EventProc, typeof(KeyEventHandler));
                                }
                            }
                        }
                    }
                    break;
                case ControlEvents.GotFocus:
                    {
                        foreach (ControlNames control in list)
                        {
                            ControlInfoEx<Control> ctr;
                            if (dictionary.TryGetValue(control, out ctr))
                            {
                                ctr.control.GotFocus += (EventHandler)Convert.ChangeType(EventProc, typeof(EventHandler));
                                if (ctr.childControl != null)
                                {
                                    // The child control, such as the age number box next to the
                                    // age type combo, gets the same handler as its parent.
                                    ctr.childControl.GotFocus += (EventHandler)Convert.ChangeType(EventProc, typeof(EventHandler));
                                }
                            }
                        }
                    }
                    break;
                case ControlEvents.LostFocus:
                    {
                        foreach (ControlNames control in list)
                        {
                            ControlInfoEx<Control> ctr;
                            if (dictionary.TryGetValue(control, out ctr))
                            {
                                // LostFocus follows the same rules as GotFocus, child control
                                // included.
                                ctr.control.LostFocus += (EventHandler)Convert.ChangeType(EventProc, typeof(EventHandler));
                                if (ctr.childControl != null)
                                {
                                    ctr.childControl.LostFocus += (EventHandler)Convert.ChangeType(EventProc, typeof(EventHandler));
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 取消某控件的所有事件函数
        /// </summary>
        /// <param name="dictionary">字段与控件映射表</param>
        /// <param name="list">想要取消某控件的事件函数的控件名称</param>
        public void CancelInputControlEvent<TEventHandler>(Dictionary<int, ControlInfoEx<Control>> dictionary, List<ControlNames> list, TEventHandler EventProc, ControlEvents ctrEvent)
        {
            // Detaches what InitializeInputControlEvent attached. This dictionary is keyed by the
            // int value of ControlNames, so each name is cast to int for the lookup. Removal needs
            // a delegate with the same target and method, and removing a handler that is not
            // attached does nothing.
            switch (ctrEvent)
            {
                case ControlEvents.KeyDown:
                    {
                        foreach (ControlNames control in list)
                        {
                            ControlInfoEx<Control> ctr;
                            // A name missing from the dictionary is skipped silently.
                            if (dictionary.TryGetValue((int)control, out ctr))
                            {
                                ctr.control.KeyDown -= (KeyEventHandler)Convert.ChangeType(EventProc, typeof(KeyEventHandler));
                                if (ctr.childControl != null)
                                {
                                    ctr.childControl.KeyDown -= (KeyEventHandler)Convert.ChangeType(EventProc, typeof(KeyEventHandler));
                                }
                            }
                        }
                    }
                    break;
                case ControlEvents.GotFocus:
                    {
                        foreach (ControlNames control in list)
                        {
                            ControlInfoEx<Control> ctr;
                            if (dictionary.TryGetValue((int)control, out ctr))
                            {
                                ctr.control.GotFocus -= (EventHandler)Convert.ChangeType(EventProc, typeof(EventHandler));
                                if (ctr.childControl != null)
                                {
                                    ctr.childControl.GotFocus -= (EventHandler)Convert.ChangeType(EventProc, typeof(EventHandler));
                                }
                            }
                        }
                    }
                    break;
                case ControlEvents.LostFocus:
                    {
                        foreach (ControlNames control in list)
                        {
                            ControlInfoEx<Control> ctr;
                            if (dictionary.TryGetValue((int)control, out ctr))
                            {
                                ctr.control.LostFocus -= (EventHandler)Convert.ChangeType(EventProc, typeof(EventHandler));
                                if (ctr.childControl != null)
                                {
                                    ctr.childControl.LostFocus -= (EventHandler)Convert.ChangeType(EventProc, typeof(EventHandler));
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Fixed timestamp written as ReceiveTime on every ABO/RH row saved by SaveBlood.
        /// QuerySampleInfo matches it alongside the specimen's real receive time, so blood results
        /// appear with the other results. Changing the value orphans rows already stored under it.
        /// </summary>
        public DateTime ABOTime { get { return new DateTime(1785, 11, 11, 23, 21, 8, 69); } }
    }
}
