/*
 * Lists the QC item names in tblQcc that have a selected entry in QcItemsOrderView, ordered by
 * QcOrder. SynQuery and DoQuery both run InnerQuery, which refills the inherited data table under
 * a lock; SynQuery first installs a new table.
 */
using System.Data.Common;
using System.Data;
using System.Text;

namespace Quavito.DAL
{
    class QccItems : DataManagerHelpler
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
            // Names match regardless of case, because UPPER is applied on both sides, and they
            // must also share ClassCode. Only view rows with IsSelected=1 count.
            StringBuilder sql = new StringBuilder("SELECT DISTINCT Q.Name, I.QcOrder FROM tblQcc Q, dbo.QcItemsOrderView I  WHERE (UPPER(Q.Name)=UPPER(I.ItemCode) AND Q.ClassCode=I.ClassCode AND I.IsSelected=1)");
            if (!string.IsNullOrEmpty(where))
            {
                // The base text already has a WHERE, so the caller's filter is ANDed and
                // bracketed; an or inside it then cannot widen the join condition.
                sql.Append(" AND (").Append(where).Append(")");
            }

            // Ordering is added after the filter, so where must not contain its own order by.
            sql.Append(" ORDER BY I.QcOrder ASC");

            DbDataAdapter ada = DataAccess.CreateDataAdapter();
            DbConnection conn1 = DataAccess.CreateConnection();
            ada.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
            ada.SelectCommand.Connection = DataAccess.CreateConnection();

            if (null != data)
            {
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        ada.Fill(data);
                    }
                    finally
                    {
                        ada.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }
    }
}
