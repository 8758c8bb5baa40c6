/*
 * Reads, inserts, updates and deletes rows of tblSysLog using SQL text built from a caller's
 * condition and field/parameter pairs. SynQuery sets a new DataTable in the inherited data field
 * and fills it through InnerQuery, and DoQuery refills whatever table is already there. Each write
 * method runs a single statement through DataAccess.ExecuteNonQuery inside the supplied
 * transaction and returns that call's result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;

namespace Quavito.DAL
{
    /// <summary>
    /// 表tblSysLog的数据访问类，负责数据库操作
    /// </summary>

    class SysLog : DataManagerHelpler
    {
        public override System.Data.DataTable SynQuery(string where, params DbParameter[] param)
        {
            data = new DataTable();
            InnerQuery(where, param);
            return data;
        }

        protected override void DoQuery(string where, params DbParameter[] param)
        {
            InnerQuery(where, param);
        }

        private void InnerQuery(string where, params DbParameter[] param)
        {
            StringBuilder sql = new StringBuilder("select * from tblSysLog ");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }
            // Rows come back in ascending LogID order, after the caller's condition, which is
            // appended without parentheses.
            sql.Append(" order by LogID ASC ");

            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            if (data != null)
            {
                // The lock keeps another query on the same instance from clearing or filling the
                // table mid-fill.
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        adapter.Fill(data);
                    }
                    finally
                    {
                        // Detaching the parameters in finally lets the caller hand the same
                        // DbParameter objects to another command, even after a failure.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }

        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            // An empty field list returns 0 before any SQL is built or run.
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            StringBuilder sql = new StringBuilder("insert into tblSysLog(");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.Field).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            sql.Append(") values(");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.param.ParameterName).Append(",");
               
            }
            // This strips the last comma. Columns and parameter names are emitted in the list's
            // order, so fields A and B with @a and @b give insert into tblSysLog(A,B)
            // values(@a,@b).
            sql.Remove(sql.Length - 1, 1);
            sql.Append(")");
            DbParameter[] param = new DbParameter[FieldValueList.Count];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                param[i] = FieldValueList[i].param;
            }
            
            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), param);
        }

        protected override int DoUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            StringBuilder sql = new StringBuilder("update tblSysLog set ");
            foreach (FieldValue fv in FieldValueList)
            {
                // Each pair becomes Field=ParameterName. Without a condition the statement has no
                // WHERE and updates every row.
                sql.Append(fv.Field).Append("=").Append(fv.param.ParameterName).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }

            // The SET parameters fill the front of the array and the condition parameters fill the
            // rest. One field plus two condition parameters gives three entries, with the
            // condition parameters at indexes 1 and 2.
            DbParameter[] param_ = new DbParameter[FieldValueList.Count + param.Length];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                param_[i] = FieldValueList[i].param;
            }
            for (int i = 0; i < param.Length; i++)
            {
                param_[i + FieldValueList.Count] = param[i];
            }
            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), param_);
        }

        protected override int DoDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            StringBuilder sql = new StringBuilder("Delete from tblSysLog ");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
                // An empty condition returns -1 and sends nothing, so this method never clears the
                // whole log table.
                return DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), param);
            }
            else return -1;
        }
    }
}
