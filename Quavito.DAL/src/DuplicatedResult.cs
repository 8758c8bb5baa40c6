/*
 * Reads the ID, specimen, timing and instrument columns of tblPicResult rows whose Deleted value
 * is not 1, narrowed by an optional caller condition. SynQuery fills a new DataTable in the
 * inherited data field and returns it, while DoQuery refills the table already in data. Both use
 * the private select, which locks, clears and refills data.
 */
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
namespace Quavito.DAL
{
    internal class DuplicatedResult:DataManagerHelpler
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
            StringBuilder cmd = new StringBuilder("select p.ID, p.SpecimenID, ");
          
            cmd.Append(" p.InspectTime,p.ReceiveTime,p.Instrument ");
                
            cmd.Append(" from tblPicResult as p ");
            // Rows whose Deleted value is NULL are also left out, because NULL <> 1 does not
            // evaluate to true.
            cmd.Append(" where p.Deleted <> 1");
            if (!string.IsNullOrEmpty(where))
            {
                // Parentheses keep an OR in the caller's condition from getting around the Deleted
                // filter: "a=1 or b=2" becomes where p.Deleted <> 1 and (a=1 or b=2).
                cmd.Append(" and (").Append(where).Append(')');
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
                        // Frees the parameter objects from this command so the caller can attach
                        // them to another command.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }
    }
}
