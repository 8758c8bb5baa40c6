/*
 * Reads QC results from QcrView and writes them to tblQcResult. Queries go through InnerQuery,
 * which refills the inherited data table under a lock, with rows sorted by QcDate; SynQuery first
 * replaces data with a new table and returns it. DoInsert and DoUpdate build column and
 * placeholder lists from FieldValue pairs. DoDelete runs only with a where clause.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Data;

namespace Quavito.DAL
{
    class Qcr : DataManagerHelpler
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
            // The view is aliased I, so a caller's where clause may name columns as I.ItemCode or
            // as plain ItemCode.
            StringBuilder sql = new StringBuilder("select ID,ItemCode,Value,Unit,QcDate from QcrView AS I");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }
            // Sorting is appended after the optional where, so the where text must not carry its
            // own order by.
            sql.Append(" order by QcDate ASC");

            DbDataAdapter ada = DataAccess.CreateDataAdapter();
            DbConnection conn1 = DataAccess.CreateConnection();
            ada.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
            ada.SelectCommand.Connection = DataAccess.CreateConnection();

            // When data is null, nothing is filled.
            if (null != data)
            {
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        ada.Fill(data);
                    }
                    finally
                    {
                        // Detaches the caller's parameters so they can be attached to another
                        // command afterwards.
                        ada.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }

        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            // Example: fields ItemCode and Value with parameters @ItemCode and @Value give insert
            // into tblQcResult(ItemCode,Value) values(@ItemCode,@Value). An empty list returns 0
            // before any SQL is built.
            if (FieldValueList.Count <= 0) return 0;
            StringBuilder sql = new StringBuilder("insert into tblQcResult(");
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
            StringBuilder sql = new StringBuilder("update tblQcResult set ");
            foreach (FieldValue fv in FieldValueList)
            {
                sql.Append(fv.Field).Append("=").Append(fv.param.ParameterName).Append(",");
            }
            sql.Remove(sql.Length - 1, 1);
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }

            // Example: two set fields plus one where parameter give a three-element array, with
            // the set parameters at 0 and 1 and the where parameter at 2.
            DbParameter[] prams = new DbParameter[FieldValueList.Count + param.Length];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                prams[i] = FieldValueList[i].param;
            }
            for (int i = 0; i < param.Length; i++)
            {
                prams[i + FieldValueList.Count] = param[i];
            }

            int ra = DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), prams);
            return ra;
        }

        protected override int DoDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            // Without a where clause, the method returns -1 and issues no statement.
            StringBuilder sql = new StringBuilder("Delete from tblQcResult ");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);

                return DataAccess.ExecuteNonQuery(trans, CommandType.Text, sql.ToString(), param);
            }

            return -1;
        }
    }
}
