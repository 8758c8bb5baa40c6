/*
 * Lists the distinct Instrument values in tblQcResult that match an optional condition. SynQuery
 * fills a new DataTable assigned to data, while DoQuery refills the existing one. Both go through
 * the locked select, which clears data before filling it.
 */
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace Quavito.DAL
{
    class QcrInstrument : DataManagerHelpler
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
            // distinct returns each instrument once, however many QC results it has.
            StringBuilder cmd = new StringBuilder("select distinct Instrument from tblQcResult ");
            if (!string.IsNullOrEmpty(where))
            {
                // The condition is appended without parentheses.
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
