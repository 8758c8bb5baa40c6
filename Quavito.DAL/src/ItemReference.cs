/*
 * Reads and writes tblRefValue using SQL text built from a raw where clause and FieldValue lists.
 * SynQuery puts a new DataTable in the inherited data field, and both SynQuery and DoQuery fill it
 * through InnerQuery under a lock. Inserts and updates take their column and placeholder names
 * from FieldValue pairs. Deletes run only when a where clause is given.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;

namespace Quavito.DAL
{
    class ItemReference : DataManagerHelpler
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
            StringBuilder sql = new StringBuilder("select * from tblRefValue ");
            if (!string.IsNullOrEmpty(where))
            {
                // The parentheses keep the caller's clause as one unit, so a=@a or b=@b stays
                // grouped. The update and delete below append where without them.
                sql.Append(" where (").Append(where).Append(')');
            }
            
            DbDataAdapter ada3 = DataAccess.CreateDataAdapter();
            DbConnection conn2 = DataAccess.CreateConnection();
            ada3.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
            ada3.SelectCommand.Connection = DataAccess.CreateConnection();
            // Nothing is filled when data is null.
            if (null != data)
            {
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        ada3.Fill(data);
                    }
                    finally
                    {
                        // Removes the caller's parameters from this command so the same
                        // DbParameter objects can be bound again elsewhere.
                        ada3.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }

        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            // Example: fields ItemID and Low with parameters @ItemID and @Low give insert into
            // tblRefValue(ItemID,Low) values(@ItemID,@Low). An empty list returns 0 before any SQL
            // is built.
            if (FieldValueList.Count <= 0) return 0;
            StringBuilder sql = new StringBuilder("insert into tblRefValue(");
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
            StringBuilder sql = new StringBuilder("update tblRefValue set ");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.Field).Append("=").Append(fv.param.ParameterName).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            // With no where clause the statement updates every row of tblRefValue.
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }

            // Field parameters fill the first slots and where parameters the rest; for example,
            // two fields and one where parameter give a three-element array with the where
            // parameter at index 2.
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
            // An empty or null where returns -1 and sends no statement.
            StringBuilder sql = new StringBuilder("Delete from tblRefValue ");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);

                return DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), param);
            }

            return -1;
        }
    }
}
