/*
 * Runs an ad-hoc SQL text query and hands back the rows as a new DataTable. DataAccess supplies
 * the adapter, the prepared command and a new connection. The adapter's Fill opens and closes that
 * connection itself, so the caller never handles it.
 */
using System.Data;
using System.Data.Common;

namespace Quavito.DAL
{
    public class DataQuery
    { 
        public static DataTable SynQuery(string sql)
        {
            // Passes null parameters, so the SQL text must carry no placeholders.
            return SyncQuery(sql, null);
        }

        /// <summary>
        /// The parameters are bound to the command in order. On return they have been removed from
        /// it again.
        /// </summary>
        public static DataTable SyncQuery(string sql, DbParameter[] parameters)
        {
           // Obtain DataAdapter
            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            // Prepare the select command
            adapter.SelectCommand = DataAccess.PrepareCommand(
               CommandType.Text, sql, parameters);

            // The connection is only assigned here, not opened. DbDataAdapter.Fill opens a closed
            // connection and closes it again when it finishes.
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            DataTable data = new DataTable();
            // Get the data to data
            if (data != null)
            {
                lock (data)
                {
                    data.Clear();
                    // Fill the dataset
                    try
                    {
                        adapter.Fill(data);
                    }
                    finally
                    {
                        // Runs in finally so the caller's DbParameter objects are detached from
                        // this command even when Fill throws. They can then be added to a later
                        // command.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }

            return data;
        }   
    }
}
