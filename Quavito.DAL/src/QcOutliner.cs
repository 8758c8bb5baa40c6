/*
 * Reads, inserts, updates and deletes rows of tblQcOutofControl. SynQuery fills a new DataTable
 * assigned to data and DoQuery refills the existing one, both through the locked select. The write
 * methods build parameterized statements from FieldValue lists, run them in the caller's
 * transaction and return the affected row count.
 */
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
namespace Quavito.DAL
{
    class QcOutliner : DataManagerHelpler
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
            StringBuilder cmd = new StringBuilder("select * from tblQcOutofControl ");
            if (!string.IsNullOrEmpty(where))
            {
                // Parentheses keep an OR in the caller's condition grouped as a single filter.
                cmd.Append(" where (").Append(where).Append(')');
            }
            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DbConnection conn = DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, cmd.ToString(), param);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            if (data != null)
            {
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        adapter.Fill(data);
                    }
                    finally
                    {
                        // Detaches the parameters so the same objects can join another command's
                        // collection.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// 插入数据行，返回插入行数
        /// </summary>
        protected override int DoInsert(DbTransaction trans, List<FieldValue> FieldValueList)
        {
            // An empty list returns 0 before any SQL is built; otherwise the comma removal would
            // cut the opening parenthesis.
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            StringBuilder cmd = new StringBuilder("insert into tblQcOutofControl(");
            foreach (FieldValue fieldvalue in FieldValueList)
            {
                cmd.Append(fieldvalue.Field).Append(",");
            }
            // Drops the trailing comma of the column list; the value list below is trimmed the
            // same way so its order matches.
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

        /// <summary>
        /// 更新数据行，返回更新行数
        /// </summary>
        protected override int DoUpdate(DbTransaction trans, List<FieldValue> FieldValueList, string where, params DbParameter[] param)
        {
            // No fields to set returns 0 without running anything.
            if (FieldValueList.Count <= 0)
            {
                return 0;
            }
            StringBuilder cmd = new StringBuilder("update tblQcOutofControl set ");
            foreach (FieldValue fieldvalue in FieldValueList)
            {
                cmd.Append(fieldvalue.Field).Append("=").Append(fieldvalue.param.ParameterName).Append(",");
            }
            // Example: fields A and B give update tblQcOutofControl set A=@A,B=@B once the
            // trailing comma is removed.
            cmd.Remove(cmd.Length - 1, 1);
            // With no where clause the update applies to every row of the table, whereas DoDelete
            // refuses to run without one.
            if (!string.IsNullOrEmpty(where))
            {
                cmd.Append(" where ").Append(where);
            }
            // Parameter order follows the text, with set parameters first and where parameters
            // after them; two fields and one where parameter make an array of three.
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

        protected override int DoDelete(DbTransaction trans, string where, params DbParameter[] param)
        {
            StringBuilder cmd = new StringBuilder("Delete from tblQcOutofControl ");
            if (!string.IsNullOrEmpty(where))
            {
                cmd.Append(" where ").Append(where);
                return DataAccess.ExecuteNonQuery(trans, CommandType.Text, cmd.ToString(), param);
            }
            // -1 means nothing ran because no condition was given, so this method cannot issue a
            // whole-table delete.
            return -1;
        }
    }
}
