/*
 * Reads abnormal-result kinds and texts from tblAbnormalResult and adds new rows to it. SynQuery
 * puts a new DataTable into the inherited data field, fills it and returns it, while DoQuery
 * refills whatever table data already holds. Both run the same private select, which locks data
 * while clearing and refilling it. DoInsert builds a parameterized insert from a list of field and
 * parameter pairs and runs it in the caller's transaction, returning the affected row count.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
namespace Quavito.DAL
{
    class AbnormalFalg : DataManagerHelpler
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
        private void InnerQuery(string where, params DbParameter[] param)
        {
            StringBuilder cmd = new StringBuilder("select AbnormalKind,AbnormalText from tblAbnormalResult ");
            if (!string.IsNullOrEmpty(where))
            {
                cmd.Append(" where ").Append(where);
            }
            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DbConnection conn = DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, cmd.ToString(), param);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            // When data is null nothing is read, so DoQuery does nothing until a table has been
            // assigned.
            if (data != null)
            {
                lock (data)
                {
                    // Fill adds to the rows already present, so clearing first keeps results from
                    // piling up across calls; the lock keeps two queries on the same table from
                    // interleaving.
                    data.Clear();
                    try
                    {
                        adapter.Fill(data);
                    }
                    finally
                    {
                        // A DbParameter can belong to only one command's collection at a time;
                        // detaching them here lets the caller reuse the same objects in another
                        // command, even if Fill throws.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }
        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            // An empty list returns 0 without touching the database; building the text anyway
            // would strip the opening parenthesis as if it were the trailing comma.
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            StringBuilder cmd = new StringBuilder("insert into tblAbnormalResult(");
            foreach (FieldValue fieldvalue in FieldValueList)
            {
                cmd.Append(fieldvalue.Field).Append(",");
            }
            // Drops the trailing comma. Example: fields AbnormalKind and AbnormalText with
            // parameters @k and @t give insert into tblAbnormalResult(AbnormalKind,AbnormalText)
            // values(@k,@t).
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append(") values(");
            foreach (FieldValue fieldvalue in FieldValueList)
            {
                cmd.Append(fieldvalue.param.ParameterName).Append(",");
            }
            cmd.Remove(cmd.Length - 1, 1);
            cmd.Append(")");

            DbParameter[] paramArr = new DbParameter[FieldValueList.Count];
            for (int i = 0; i < FieldValueList.Count; i++)
            {
                paramArr[i] = FieldValueList[i].param;
            }
            return DataAccess.ExecuteNonQuery(trans, CommandType.Text, cmd.ToString(), paramArr);

        }
    }
}
