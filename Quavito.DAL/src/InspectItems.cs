/*
 * Reads and writes tblInspectItems through SQL text built from the caller's column names,
 * parameter names and raw where clause. SynQuery and DoQuery both go through InnerQuery, which
 * refills the inherited data table under a lock; SynQuery first swaps in a new table and returns
 * it. DoInsert and DoUpdate turn a list of FieldValue pairs into column lists and placeholders.
 * DoDelete does nothing without a where clause.
 */
using System;
using System.Data.Common;
using System.Data;
using System.Collections.Generic;
using System.Text;

namespace Quavito.DAL
{
    class InspectItems : DataManagerHelpler
    {
        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            data = new DataTable();
            InnerQuery(where, param);
            return data;
        }

        protected override void DoQuery(string where, params DbParameter[] param)
        {
            InnerQuery(where, param);
        }

        void InnerQuery(string where, params DbParameter[] param)
        {
            // The where text is appended as raw SQL, so any values in it must appear as
            // placeholders whose DbParameter objects are passed in param.
            StringBuilder sql = new StringBuilder("select * from tblInspectItems ");

            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }

            DbDataAdapter ada3 = DataAccess.CreateDataAdapter();
            DbConnection conn2 = DataAccess.CreateConnection();
            ada3.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
            // If this connection is closed, Fill opens it and closes it again afterwards.
            ada3.SelectCommand.Connection = DataAccess.CreateConnection();
            // When data is null, the command is built but nothing is filled.
            if (null != data)
            {
                lock (data)
                {
                    // Clearing first keeps rows from an earlier fill out of the result.
                    data.Clear();
                    try
                    {
                        ada3.Fill(data);
                    }
                    finally
                    {
                        // Detaches the caller's DbParameter objects so they can be added to
                        // another command later; SqlClient rejects a parameter that another
                        // collection still holds.
                        ada3.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }

        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            if (FieldValueList.Count <= 0) return 0;
            StringBuilder sql = new StringBuilder("insert into tblInspectItems(");
            foreach (FieldValue fv in FieldValueList)
            {
                // Example: fields Name and Code with parameters @Name and @Code give insert into
                // tblInspectItems(Name,Code) values(@Name,@Code). The trailing comma is removed
                // after each loop. An empty list returns 0 before any SQL is built.
                sql.Append(fv.Field).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            sql.Append(") values(");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.param.ParameterName).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            sql.Append(")");

            DbParameter[] prams = new DbParameter[FieldValueList.Count];

            for (int i = 0; i < FieldValueList.Count; i++)
            {
                prams[i] = FieldValueList[i].param;
            }

            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), prams);
        }

        protected override int DoUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            if (FieldValueList.Count <= 0) return 0;
            StringBuilder sql = new StringBuilder("update tblInspectItems set ");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.Field).Append("=").Append(fv.param.ParameterName).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }

            // Set-clause parameters come first and where parameters follow. param must be an
            // array, not null, because its Length is read; a call that passes no extra arguments
            // gives an empty array.
            DbParameter[] prams = new DbParameter[FieldValueList.Count + param.Length];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                prams[i] = FieldValueList[i].param;
            }
            for (int i = 0; i < param.Length; i++)
            {
                prams[i + FieldValueList.Count] = param[i];
            }

            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), prams);
        }

        protected override int DoDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            // A null or empty where returns -1 without executing, so this method never deletes
            // every row of the table.
            StringBuilder sql = new StringBuilder("Delete from tblInspectItems ");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);

                return DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), param);
            }

            return -1;
        }

    }
}
