/*
 * Returns the earliest and latest QcDate in tblQcResult as StartDate and EndDate, limited by an
 * optional condition. SynQuery fills a new DataTable assigned to data, while DoQuery refills the
 * existing one. Both use the locked clear-and-fill select.
 */
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace Quavito.DAL
{
    class QcDateRange : DataManagerHelpler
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
            // Aggregates without a group by always return exactly one row; when no row matches,
            // both columns are NULL.
            StringBuilder cmd = new StringBuilder("select min(QcDate) as StartDate,max(QcDate) as EndDate from tblQcResult ");
            if (!string.IsNullOrEmpty(where))
            {
                // The condition is appended as given, without parentheses.
                cmd.Append(" where ").Append(where);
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
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }

    }
}
