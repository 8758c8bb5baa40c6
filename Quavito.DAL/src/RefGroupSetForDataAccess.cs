/*
 * Reads and edits reference ranges for each animal species and instrument. The data covers
 * instruments in tblInstrumentTernimal, species with reference groups, groups in tblRefGroup2, low
 * and high limits in tblRefValue, item units in tblInspectItems, and per-instrument range-source
 * settings of inspect items. Every read goes through DoneQuery, which fills a new DataTable from
 * one text command. Writes put several statements into one command text and run it with
 * DataAccess.ExecuteNonQuery. In tblRefGroup2, a Flag of 'True' marks the active group, and
 * range-source settings go through the InspectItems data manager, filtered by the class name from
 * GetInstrumeName.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Quavito.DAL
{
    /// <summary>
    /// 用于管理组件类(RefGroupSet2)的数据访问
    /// </summary>
    public class RefGroupSetForDataAccess
    {
        /// <summary>
        /// Runs one select into a new table. The command's parameters are cleared and the adapter
        /// disposed even when Fill throws, and the exception then reaches the caller.
        /// </summary>
        private static DataTable DoneQuery(string sqlCommand, params DbParameter[] param)
        {
            DataTable resultTable = new DataTable();
            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sqlCommand, param);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            if (resultTable != null)
            {
                resultTable.Clear();

                try
                {
                    adapter.Fill(resultTable);
                }
                finally
                {
                    adapter.SelectCommand.Parameters.Clear();
                    adapter.Dispose();
                }
            }

            return resultTable;
        }

        #region "读参考值信息"
        private void QueryForInstrument(ref DataTable dtComboBoxForInstrument)
        {          
            #region 使用ado，第一次取值
            // Every terminal row is returned, and QueryRefGroupForInitComboBox uses each row's
            // position to number instruments.
            StringBuilder strSql = new StringBuilder("select * from tblInstrumentTernimal;");
            dtComboBoxForInstrument = DoneQuery(strSql.ToString());
            #endregion
        }

        private DataTable DoQueryRefGroup(bool defaultUsingDogRefGroupFalg, int instrumentID, int animalID, ref DataTable dtSpeciesTemp, ref DataTable dtInstrumentTemp)
        {
            DataTable dtRefGroup = new DataTable();

            #region 使用ado，第3次取值

            StringBuilder sb = new StringBuilder("select GroupID from tblRefGroup2 ");
            // With the flag set, instrumentID is treated as zero-based and AnimalID is fixed at 1,
            // so instrumentID 0 queries InstrumentID 1. Otherwise both arguments are row positions
            // in the passed tables, and the real species code and instrument ID are read from
            // those rows. The casts need those columns to hold Int32 values.
            if (defaultUsingDogRefGroupFalg)
            {
                sb.Append("where AnimalID = ").Append(1.ToString()).Append(" and Flag = 'True' and InstrumentID =  ").Append((instrumentID + 1).ToString()).Append(';');
            }
            else
            {
                sb.AppendFormat("where AnimalID = {0} and InstrumentID = {1} and Flag = 'True';", (int)dtSpeciesTemp.Rows[animalID]["SpeciesCode"], (int)dtInstrumentTemp.Rows[instrumentID]["InstrumentID"]);
            }

            dtRefGroup = DoneQuery(sb.ToString());

            #endregion

            return dtRefGroup;
        }

        public void QueryForSpecies(ref DataTable dtComboBoxForAnimal, int instrumentID)
        {
            #region 使用ado，第2次取值

            // Returns only species that have at least one group for the given InstrumentID value.
            StringBuilder strSql = new StringBuilder("select * from tblSpecies where SpeciesCode in (select distinct AnimalID from tblRefGroup2");
            strSql.Append(" where InstrumentID = ").Append(instrumentID).Append(")");
            dtComboBoxForAnimal = DoneQuery(strSql.ToString());
            #endregion
        }

        public void QueryForRefGroup(ref DataTable dtComboBoxForRefGroup, int animalID, int instrumentID)
        {
            #region 使用ado，第2次取值

            // Returns every group of the instrument and animal pair, whether active or not.
            StringBuilder strSql = new StringBuilder("select * from tblRefGroup2");
            strSql.Append(" where InstrumentID = ").Append(instrumentID).Append(" and AnimalID = ").Append(animalID);
            dtComboBoxForRefGroup = DoneQuery(strSql.ToString());
            #endregion
        }

        public void QueryForRefRangeInfo(int groupID, int instrumentID, ref DataTable dtRefValue, ref DataTable dtUnit, ref DataTable dtCheckBox)
        {
            #region 使用ado，第2次取值

            // Fills three results: the group's limit rows, the unit rows of the items those limits
            // belong to, and the range-source settings for the instrument.
            StringBuilder strSql = new StringBuilder("select ItemID, ItemCode, Low, High, DefaultLow, DefaultHigh  from tblRefValue where GroupID = ");
            String strGroupID = groupID.ToString();
            strSql.Append(strGroupID).Append(';');
            dtRefValue = DoneQuery(strSql.ToString());

            // The leading 1 = 0 lets each item add the same "ID = x OR " clause. For items 3 and 7
            // the text becomes where 1 = 0 OR ID = 3 OR ID = 7 once the trailing OR is removed.
            strSql = new StringBuilder("select ID, ItemCode, Unit, DefaultUnit from tblInspectItems where 1 = 0 OR ");

            foreach (DataRow drRow in dtRefValue.Rows)
            {
                strSql.AppendFormat("ID = {0} OR ", drRow["ItemID"] );
            }
            // Removes the trailing " OR ". If the group has no value rows, only "1 = 0" remains
            // and the query returns no rows.
            strSql.Remove(strSql.Length - 4 , 4);
            dtUnit = DoneQuery(strSql.ToString());

            dtCheckBox = QueryForRefValueSrc(instrumentID);
            #endregion
        }
        #endregion

        #region 修改参考值信息

        public DataTable QueryForRefValueSrc(int instrumentID)
        {
            // Inspect items are selected by the class name GetInstrumeName gives for the
            // instrument ID, passed as a parameter.
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.InspectItems);
            string sqlwhere = "ClassName = @ClassName";
            DbParameter dbParameterForClassName = DataAccess.CreateParameter();
            dbParameterForClassName.ParameterName = "@ClassName";
            dbParameterForClassName.DbType = DbType.String;
            dbParameterForClassName.Value = GetInstrumeName(instrumentID);
            return dataManager.SynQuery(sqlwhere, dbParameterForClassName);
        }

        public int UpdateRefValue(int groupID, ref DataTable dtRefValue)
        {
            #region 使用ado，第2次取值

            StringBuilder strSql = new StringBuilder();
            
            // Each row adds two statements, one for Low and one for High, and DBNull is written as
            // SQL null. Example: group 2 and ItemID 5 with Low 1.5 and High null give set Low =
            // 1.5 and set High = null, each limited to GroupID 2 and ItemID 5.
            foreach (DataRow drRow in dtRefValue.Rows)
            {
                if ( System.DBNull.Value != drRow["Low"])
                {
                    // The value is formatted with the invariant culture. The result must be a valid
                    // SQL numeric literal.
                    strSql.AppendFormat(CultureInfo.InvariantCulture, "\nupdate tblRefValue set Low = {0}  where GroupID = {1} AND ItemID = {2};", drRow["Low"], groupID.ToString(), drRow["ItemID"]);
                }
                else
                {
                    strSql.AppendFormat("\nupdate tblRefValue set Low = null  where GroupID = {0} AND ItemID = {1};", groupID.ToString(), drRow["ItemID"]);
                }
                if (System.DBNull.Value != drRow["High"])
                {
                    strSql.AppendFormat(CultureInfo.InvariantCulture, "\nupdate tblRefValue set High = {0}  where GroupID = {1} AND ItemID = {2};", drRow["High"], groupID.ToString(), drRow["ItemID"]);
                }
                else
                {
                    strSql.AppendFormat("\nupdate tblRefValue set High = null  where GroupID = {0} AND ItemID = {1};", groupID.ToString(), drRow["ItemID"]);
                }
            }

            // All statements run as one command, so the return value is what DataAccess reports
            // for the whole batch.
            return DataAccess.ExecuteNonQuery(CommandType.Text, strSql.ToString());
            #endregion
        }

        public int UpdateRefInfo(int animalID, int instrumentID, string groupName, ref DataTable dtUnitTempWithUnitChange, ref DataTable dtRefValue)
        {
            #region 使用ado，第2次塞值
            StringBuilder strSql = new StringBuilder();
            List<DbParameter> paramList = new List<DbParameter>();

            
            // Units are paired with limit rows by position: row i of dtUnitTempWithUnitChange
            // supplies the unit for the ItemID in row i of dtRefValue. The unit table therefore
            // needs at least as many rows, in the same item order. Each unit gets its own
            // parameter (@Unit0, @Unit1 and so on), so the names stay unique within the batch.
            for (int i = 0; i < dtRefValue.Rows.Count; i++)
            {
                DbParameter unitParam = DataAccess.CreateParameter();
                unitParam.ParameterName = "@Unit" + i;
                unitParam.DbType = DbType.String;
                unitParam.Value = dtUnitTempWithUnitChange.Rows[i]["Unit"].ToString();
                paramList.Add(unitParam);
                strSql.AppendFormat("update tblInspectItems set Unit = {0} where ID = {1};\n", unitParam.ParameterName, dtRefValue.Rows[i]["ItemID"]);
            }


            // Every group of the animal and instrument is set to 'False' before the named one is
            // set to 'True', so only groups with that name end up active. A null groupName is sent
            // as an empty string.
            strSql.AppendFormat("update tblRefGroup2 set Flag = 'False' where AnimalID = {0} AND InstrumentID = {1};\n", animalID, instrumentID);
            DbParameter groupNameParam = DataAccess.CreateParameter();
            groupNameParam.ParameterName = "@GroupName";
            groupNameParam.DbType = DbType.String;
            groupNameParam.Value = groupName ?? string.Empty;
            paramList.Add(groupNameParam);
            strSql.AppendFormat("update tblRefGroup2 set Flag = 'True' where AnimalID = {0} AND InstrumentID = {1} AND GroupName = {2};", animalID, instrumentID, groupNameParam.ParameterName);

            return DataAccess.ExecuteNonQuery(CommandType.Text, strSql.ToString(), paramList.ToArray());
            #endregion
        }

        public int UpdateRefValueSrc(string softCheck, string instrumentCheck, int instrumentID)
        {
            IDataManager dataManager = DataManagerFactroy.CreateDataManager(ComplexDataEnum.InspectItems);
            List<FieldValue> fieldValueList = new List<FieldValue>();
            // FieldValue is a value type, since its fields are assigned on a local that was never
            // initialised. Each Add therefore stores a copy, and the same variable can be refilled
            // for the second field.
            FieldValue fieldValue;

            fieldValue.Field = "AgeGenderRelated";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.ParameterName = "@AgeGenderRelated";
            fieldValue.param.DbType = DbType.String;
            // Both check strings must be non-null, because they are trimmed before being stored.
            fieldValue.param.Value = softCheck.Trim();
            fieldValueList.Add(fieldValue);
            fieldValue.Field = "InstrumentRefValue";
            fieldValue.param = DataAccess.CreateParameter();
            fieldValue.param.ParameterName = "@InstrumentRefValue";
            fieldValue.param.DbType = DbType.String;
            fieldValue.param.Value = instrumentCheck.Trim();
            fieldValueList.Add(fieldValue);

            string strSqlWhere = "ClassName = @ClassName";
            DbParameter dbParameterForClassName = DataAccess.CreateParameter();
            dbParameterForClassName.ParameterName = "@ClassName";
            dbParameterForClassName.DbType = DbType.String;
            dbParameterForClassName.Value = GetInstrumeName(instrumentID);

            // No transaction is passed, and the update covers every inspect item whose ClassName
            // matches the instrument.
            return dataManager.SyncUpdate(null, fieldValueList, strSqlWhere, dbParameterForClassName);
        }

        public string GetInstrumeName(int instrumentID)
        {
            // Maps the three known instrument types to their class names. Any other ID gives an
            // empty string.
            if (instrumentID == (int)InstrumentType.BC_2800Vet)
            {
                return "BC-2800Vet";
            }
            else if (instrumentID == (int)InstrumentType.BC_5000Vet)
            {
                return "BC-5000Vet";
            }
            else if (instrumentID == (int)InstrumentType.BC_30Vet)
            {
                return "BC-30Vet";
            }
            return string.Empty;
        }

        public int InsertRefVauleAfterAddAnimal(DataRow drSpeciesRow, int ReferenceNumber, string insertRefGroupName)
        {
            DataTable dtSpeicesNew = new DataTable();
            DataTable dtSpecies = new DataTable();

            StringBuilder strSqlLocal = new StringBuilder();
            List<DbParameter> paramList = new List<DbParameter>();

            // Adds ReferenceNumber inactive groups for the new species on instrument 2, named
            // insertRefGroupName followed by 1, 2 and so on; "Ref" with 3 gives Ref1, Ref2 and
            // Ref3. The values are listed without column names, so they follow the table's column
            // order.
            for (int i = 0; i < ReferenceNumber; i++)
            {
                DbParameter groupNameParam = DataAccess.CreateParameter();
                groupNameParam.ParameterName = "@GroupName" + i;
                groupNameParam.DbType = DbType.String;
                groupNameParam.Value = insertRefGroupName + (i + 1);
                paramList.Add(groupNameParam);
                strSqlLocal.AppendFormat("insert into tblRefGroup2 values ({0},{1},{2},'{3}');\n", groupNameParam.ParameterName, drSpeciesRow["SpeciesCode"].ToString(), 2, "False");
            }
            // Activates the species' group named Reference1 on instrument 2. If no group has that
            // name, none becomes active.
            strSqlLocal.AppendFormat("update tblRefGroup2 set Flag = '{0}' where AnimalID = {1} and InstrumentID = {2} and GroupName = '{3}';\n", "True", drSpeciesRow["SpeciesCode"].ToString(), 2, "Reference1");

            DataAccess.ExecuteNonQuery(CommandType.Text, strSqlLocal.ToString(), paramList.ToArray());

            #region 有范围值来获取dtRefGroup1和2
            strSqlLocal = new StringBuilder();
            // The source groups are those of animal 1 on instrument 2. Their limits are copied
            // into the species' groups read next, which this method has just inserted.
            strSqlLocal.AppendFormat("select GroupID, InstrumentID from tblRefGroup2 where AnimalID = {0} and InstrumentID = {1};\n", 1, 2);
            dtSpeicesNew = DoneQuery(strSqlLocal.ToString());
            strSqlLocal = new StringBuilder();
            strSqlLocal.AppendFormat("select GroupID, InstrumentID from tblRefGroup2 where AnimalID = {0};\n", drSpeciesRow["SpeciesCode"].ToString());
            dtSpecies = DoneQuery(strSqlLocal.ToString());

            strSqlLocal = new StringBuilder();
            // Pairs the source groups with the new species' groups by row position. This assumes
            // both queries return matching order; only as many pairs as both tables hold are copied.
            for (int i = 0; i < dtSpeicesNew.Rows.Count && i < dtSpecies.Rows.Count; i++)
            {
                // Copies the source group's items with Low and High reset to the defaults and
                // GroupID not supplied. The following update then assigns every row whose GroupID
                // is null to the new group, so in each pair the insert must run before its update.
                strSqlLocal.AppendFormat("insert into tblRefValue (ItemID, ItemCode, Low, High, DefaultLow, DefaultHigh) select ItemID, ItemCode, DefaultLow, DefaultHigh, DefaultLow, DefaultHigh from tblRefValue where GroupID = {0};\n", dtSpeicesNew.Rows[i]["GroupID"].ToString());
                strSqlLocal.AppendFormat("update tblRefValue set GroupID = {0} where GroupID IS NULL;\n", dtSpecies.Rows[i]["GroupID"].ToString());
            }
            
            // The returned count covers only this copy batch, not the group inserts run earlier.
            return DataAccess.ExecuteNonQuery(CommandType.Text, strSqlLocal.ToString());
            #endregion
        }

        public int DeleteRefVauleAfterDeleteAnimal(DataRow selRow)
        {
            DataTable dtSpeciesLocal = new DataTable();

            StringBuilder strSqlLocal = new StringBuilder();

            //取出tblRefGroup2中的GroupID
            strSqlLocal.AppendFormat("select GroupID from tblRefGroup2 where AnimalID = {0};\n", selRow["SpeciesCode"].ToString());
            // Group IDs are read before anything is deleted, because once the tblRefGroup2 rows
            // are gone the species' limit rows can no longer be found by group.
            dtSpeciesLocal = DoneQuery(strSqlLocal.ToString());

            strSqlLocal = new StringBuilder();
            strSqlLocal.AppendFormat("delete from tblRefGroup2 where AnimalID  = {0};\n", selRow["SpeciesCode"].ToString());
            // When groups exist, a second statement deletes their limits. IDs 4 and 9 give delete
            // from tblRefValue where GroupID = 4 or GroupID = 9 once the trailing " or " is
            // removed. With no groups, only the group delete runs.
            if (dtSpeciesLocal.Rows.Count > 0)
            {
                strSqlLocal.AppendFormat("delete from tblRefValue where ", new object[0]);
                for (int i = 0; i < dtSpeciesLocal.Rows.Count; i++)
                {
                    strSqlLocal.AppendFormat("GroupID = {0} or ", dtSpeciesLocal.Rows[i]["GroupID"].ToString());
                }
                strSqlLocal.Remove(strSqlLocal.Length - 4, 4);
            }

            return DataAccess.ExecuteNonQuery(CommandType.Text, strSqlLocal.ToString());
        }
        #endregion 修改参考值信息

        #region 读取QC的参考值信息

        /// <summary>
        /// Finds an instrument by name, then a species by name among the species with groups on it,
        /// comparing both with ToLower. The out values are 1-based row positions in those lists,
        /// not the InstrumentID or SpeciesCode columns. If either name is missing, both are set to
        /// -1 and null is returned. Example: a name matching the third terminal row gives
        /// instrumentTypeID 3.
        /// </summary>
        public DataTable QueryRefGroupForInitComboBox(string speciesName, string instrumentName, out int speciesID, out int instrumentTypeID)
        {
            //定义使用数据库的局部变量
            DataTable dtUnitCombox = new DataTable();   //管理组件下拉框机型使用的数据
            DataTable dtRefValue = new DataTable();     //管理组件下拉框管理项目使用的数据
            DataTable dtRefValueRow = new DataTable();  //管理组件下拉框管理管理要读取的行数据

            speciesID = 0;
            instrumentTypeID = 0;

            QueryForInstrument(ref dtUnitCombox);

            int i = 0;
            for (; i < dtUnitCombox.Rows.Count; i++)
            {
                if (dtUnitCombox.Rows[i]["InstrumentName"].ToString().ToLower().Equals(instrumentName.ToLower()))
                {
                    instrumentTypeID = i + 1;
                    break;
                }
            }
            if (i == dtUnitCombox.Rows.Count)
            {
                instrumentTypeID = -1;
                speciesID = -1;
                return null;
            }

            // The species list is requested with the 1-based row position as the InstrumentID
            // value.
            QueryForSpecies(ref dtRefValue, i + 1);
            int j = 0;
            for (; j < dtRefValue.Rows.Count; j++)
            {
                if (dtRefValue.Rows[j]["SpeciesName"].ToString().ToLower().Equals(speciesName.ToLower()))
                {
                    speciesID = j + 1;
                    break;
                }
            }
            if (j == dtRefValue.Rows.Count)
            {
                instrumentTypeID = -1;
                speciesID = -1;
                return null;
            }

            // The final query uses the matched rows' actual InstrumentID and SpeciesCode and
            // returns every group for that pair.
            StringBuilder strSql = new StringBuilder("select * from tblRefGroup2");
            strSql.Append(" where InstrumentID = ").Append(dtUnitCombox.Rows[i]["InstrumentID"]).Append(" and AnimalID = ").Append(dtRefValue.Rows[j]["SpeciesCode"]);
            dtRefValueRow = DoneQuery(strSql.ToString());
            return dtRefValueRow;
        }
        #endregion 读取QC的参考值信息

    }
}
