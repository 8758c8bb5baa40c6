using System.Data;
using System.Data.Common;
using System.Text;
 
 

namespace Quavito.DAL
{
    //The complex data object
    class QcMonth : DataManagerHelpler
    {
        //Implement the synchronous query method
        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            // A new table on each call, so a table the caller already holds is left untouched by
            // later queries.
            data = new DataTable();
            InnerQuery(where, param);
            return data;
        }

        //Implement the asynchronous query, thread start point
        protected override void DoQuery(string where, params DbParameter[] param)
        {
            InnerQuery(where, param);
        }

        //The actual query method
        void InnerQuery(string where, params DbParameter[] param)
        { 
            //Construct the SQL statement and query out all the records tabel
            StringBuilder query = new StringBuilder("select distinct QcMonth from tblQcc ");
            //If had the specified query conditions
            if (!string .IsNullOrEmpty( where))
            {
                // Each QcMonth value in tblQcc comes back once; there is no order by, so row order
                // is whatever the database returns.
                query.Append(" where ").Append(where);
            }
            //Obtain DataAdapter
            DbDataAdapter adapter = DataAccess.CreateDataAdapter();

            DataAccess.CreateConnection();
            //Prepare the select command
            adapter.SelectCommand = DataAccess.PrepareCommand(
               CommandType.Text, query.ToString(), param);

            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            //Get the data to data
            if (data != null)
            {
                // DoQuery refills the current table in place; the lock makes other code locking
                // the same table wait until the refill ends.
                lock (data)
                {
                    data.Clear();
                    //Fill the dataset
                    try
                    {
                        adapter.Fill(data);
                    }
                    finally
                    {
                        // Runs even if Fill throws, freeing the parameters for use in another
                        // command.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        } 
    }
}
