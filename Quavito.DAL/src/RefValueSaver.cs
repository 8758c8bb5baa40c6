/*
 * Saves one reference-value row in tblRefValue, keyed by its ItemID and GroupID fields. It inserts
 * the row when no match exists and updates it when exactly one does. SaveSpecimenInfo looks up the
 * key with a select bound to the caller's transaction, then passes the same FieldValue list to the
 * private insert or update builder. All the statements share that transaction, so the caller
 * decides whether to commit or roll back.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace Quavito.DAL
{
    public class RefValueSaver
    {
        /// <summary>
        /// Returns true only when exactly one row was inserted or updated; a database error gives
        /// false. Runs inside trans, with the caller's other writes.
        /// </summary>
        public static bool SaveSpecimenInfo(List<FieldValue> list, DbTransaction trans)
        {
            bool flag = false;

            // List.Find returns the default FieldValue when nothing matches; the check below
            // relies on that default having a null Field.
            FieldValue fv = list.Find(ItemFinder);
            FieldValue fv2 = list.Find(GroupFinder);
            if (fv.Field == null || fv2.Field == null)
            {
                return false;
            }
            string querySql = "select ID from tblRefValue where ItemID=@ItemID and GroupID=@GroupID";
            DbDataAdapter dataAdapter = DataAccess.CreateDataAdapter();
            // This relies on the adapter from DataAccess already having a SelectCommand to set up.
            dataAdapter.SelectCommand.CommandText = querySql;
            // The connection has a pending transaction, so the lookup has to enlist in it, which
            // also lets it see rows written earlier in that transaction.
            dataAdapter.SelectCommand.Connection = trans.Connection;
            dataAdapter.SelectCommand.Transaction = trans;
            dataAdapter.SelectCommand.Parameters.AddRange(new DbParameter[] { fv.param, fv2.param });
            DataTable dt = new DataTable();
            try
            {
                dataAdapter.Fill(dt);
                // The key parameters are detached before the same objects go into the insert or
                // update command, because a DbParameter can belong to only one collection.
                dataAdapter.SelectCommand.Parameters.Clear();
                // Two or more matching rows fall through both branches, so nothing is written and
                // the result stays false.
                if (dt.Rows.Count == 0)
                {
                    if (1 == DoInsert(list, trans))
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (dt.Rows.Count == 1)
                {
                    // Example: a match with ID 42 runs update tblRefValue set ... where  ID=42 and
                    // rewrites every field in the list, including the key fields.
                    if (1 == DoUpdate(list, trans, " ID=" + dt.Rows[0][0].ToString()))
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }

            }

            catch (DbException)
            {
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// 插入数据行，返回插入行数
        /// </summary>
        private static int DoInsert(List<FieldValue> FieldValueList, DbTransaction trans)
        {
            // An empty list returns 0, which SaveSpecimenInfo treats as a failure.
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            StringBuilder cmd = new StringBuilder("insert into tblRefValue(");
            foreach (FieldValue fieldvalue in FieldValueList)
            {
                cmd.Append(fieldvalue.Field).Append(",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append(") values(");
            foreach (FieldValue fieldvalue in FieldValueList)
            {
                cmd.Append(fieldvalue.param.ParameterName).Append(",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append(")");

            // Parameters follow the field order used for the values list.
            DbParameter[] paramArr = new DbParameter[FieldValueList.Count];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                paramArr[i] = FieldValueList[i].param;
            }
            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, cmd.ToString(), paramArr);
        }
        /// <summary>
        /// 更新数据行，返回更新行数
        /// </summary>
        private static int DoUpdate(List<FieldValue> FieldValueList, DbTransaction trans, string where, params DbParameter[] param)
        {
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            StringBuilder cmd = new StringBuilder("update tblRefValue set ");
            foreach (FieldValue fieldvalue in FieldValueList)
            {
                cmd.Append(fieldvalue.Field).Append("=").Append(fieldvalue.param.ParameterName).Append(",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            if (!string.IsNullOrEmpty(where))
            {
                cmd.Append(" where ").Append(where);
            }
            // Set parameters come first and where parameters after them; SaveSpecimenInfo passes
            // none of the latter because the ID is written into the text.
            DbParameter[] paramArr = new DbParameter[FieldValueList.Count + param.Length];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                paramArr[i] = FieldValueList[i].param;
            }
            for (int i = 0; i < param.Length; i++)
            {
                paramArr[i + FieldValueList.Count] = param[i];
            }
            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, cmd.ToString(), paramArr);
        }

        private static bool ItemFinder(FieldValue fv)
        {
            // string.Equals is ordinal and case-sensitive, so a field named itemid does not match.
            if (fv.Field.Equals("ItemID"))
            {
                return true;
            }
            return false;
        }
        private static bool GroupFinder(FieldValue fv)
        {
            if (fv.Field.Equals("GroupID"))
            {
                return true;
            }
            return false;
        }
    }
}
