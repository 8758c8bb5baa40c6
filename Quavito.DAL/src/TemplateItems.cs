/*
 * Read-only manager that returns rows of tblTemplateItems. Only SynQuery is overridden, so DoQuery
 * and the write methods use the DataManagerHelpler versions.
 */
using System.Text;
using System.Data.Common;
using System.Data;

namespace Quavito.DAL
{
    class TemplateItems:DataManagerHelpler
    {
        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            // Each call fills a new DataTable, filtered by the caller's raw where clause and the
            // param placeholders.
            data = new DataTable();
            StringBuilder sql = new StringBuilder("select * from tblTemplateItems ");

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
                        // Detaches the caller's parameters so the same objects can be bound to
                        // another command.
                        ada3.SelectCommand.Parameters.Clear();
                    }
                }
            }

            return data;
        }
    }
}
