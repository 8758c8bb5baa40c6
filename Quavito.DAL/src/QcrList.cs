/*
 * Lists QC records from tblQcResult as one row per distinct combination of file number, lot
 * number, date, month, instrument and receive time. Both SynQuery overloads put a new DataTable in
 * the inherited data field and fill it through InnerQuery: one runs without a transaction, the
 * other inside the caller's transaction.
 */
using System.Text;
using System.Data;
using System.Data.Common;

namespace Quavito.DAL
{
    /// <summary>
    /// 表tblQcResult中质控记录列表的数据访问类，负责数据库操作
    /// </summary>

    class QcrList : DataManagerHelpler
    {
        public override System.Data.DataTable SynQuery(string where, params DbParameter[] param)
        {
            data = new DataTable();
            InnerQuery(null, where, param);
            return data;
        }

        public override System.Data.DataTable SynQuery(DbTransaction trans, string where, params DbParameter[] param)
        {
            data = new DataTable();
            InnerQuery(trans, where, param);
            return data;
        }

        private void InnerQuery(DbTransaction trans, string where, params DbParameter[] param)
        {
            StringBuilder sql = new StringBuilder("select distinct FileNo,LotNo,QcDate,QcMonth,Instrument,ReceiveTime from tblQcResult ");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where ").Append(where);
            }

            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
          
            // With a transaction, the command has to use that transaction's own connection to run
            // inside it. With null it gets a new connection and runs on its own.
            adapter.SelectCommand.Transaction = trans;
            if (trans != null)
            {
                adapter.SelectCommand.Connection = trans.Connection;
            }
            else
            {
                adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            }
            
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
                        // The parameters are detached even if Fill throws, so they can go to
                        // another command.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }
    }
}
