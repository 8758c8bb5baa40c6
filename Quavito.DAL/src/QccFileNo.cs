/*
 * Read-only manager that lists each distinct FileNo in tblQcc, optionally filtered by a raw where
 * clause. SynQuery puts a new DataTable in the inherited data field and fills it through
 * InnerQuery; DoQuery refills whatever table data already holds. Writes are not overridden here
 * and use the DataManagerHelpler versions.
 */
using System.Data.Common;
using System.Text;
using System.Data;

namespace Quavito.DAL
{
    class QccFileNo:DataManagerHelpler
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
            // distinct yields one row per file number however many tblQcc rows share it; for
            // example, three rows with FileNo 5 give a single row.
            StringBuilder sql = new StringBuilder("select distinct FileNo from tblQcc ");

            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }

            DbDataAdapter ada3 = DataAccess.CreateDataAdapter();
            DbConnection conn2 = DataAccess.CreateConnection();
            ada3.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
            ada3.SelectCommand.Connection = DataAccess.CreateConnection();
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
                        // Frees the caller's parameters from this command for reuse in another
                        // command.
                        ada3.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }
    }
}
