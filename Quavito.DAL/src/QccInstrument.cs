/*
 * Returns the distinct instrument names in tblQcc, one row per name, optionally filtered by a
 * condition placed after WHERE. SynQuery fills a new DataTable in the inherited data field, and
 * DoQuery refills the existing one.
 */
using System.Text;
using System.Data;
using System.Data.Common;

namespace Quavito.DAL
{
    /// <summary>
    /// 表tblQcc中仪器列表的数据访问类，负责数据库操作
    /// </summary>

    class QccInstrument : DataManagerHelpler
    {
        public override System.Data.DataTable SynQuery(string where, params DbParameter[] param)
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
            StringBuilder sql = new StringBuilder("select distinct Instrument from tblQcc ");
            if (!string.IsNullOrEmpty(where))
            {
                // The condition is appended as is, without parentheses. No ORDER BY is added, so
                // rows come back in the database's own order.
                sql.Append(" where ").Append(where);
            }

            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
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
