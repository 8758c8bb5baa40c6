/*
 * Counts template-item rows and sums template prices for each inspection date and item code, with
 * a subtotal for each date and a grand total. SynQuery puts a new DataTable in the inherited data
 * field and fills it at once through InnerQuery. DoQuery runs the same InnerQuery against whatever
 * table data already holds, and does nothing if data is null.
 */
using System.Text;
using System.Data;
using System.Data.Common;

namespace Quavito.DAL
{
    /// <summary>
    /// 按日期和检验项目统计收入的统计类，负责数据库操作
    /// </summary>

    class IncomeByDateByTemplate : DataManagerHelpler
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
            StringBuilder sql = new StringBuilder("select  r.InspectTime as Date,");
            sql.Append("  i.ItemCode,count(*) as Num, sum(t.price) as Price,grouping(i.ItemCode) as TotalOfDay,  ");
            sql.Append("  grouping (r.InspectTime) as Total  ");
            sql.Append(" from tblReport as r inner join tblTemplates as t on r.DisplayTemplate=t.TemplateID ");
            sql.Append(" inner join tblTemplateItems as i on t.TemplateID=i.TemplateID");
            sql.Append(" inner join tblInspectItems as item on i.ItemID =item.ID ");
            sql.Append(" inner join tblPicResult as p  on r.ResultID = p.ID ");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where (").Append(where).Append(')');
            }

            // Rollup example: date D with item X (2 rows) and item Y (1 row) gives D/X/2, D/Y/1,
            // then a D row with null ItemCode, TotalOfDay 1 and Num 3, and last a row with both
            // keys null and Total 1.
            sql.Append(" group by r.InspectTime, i.ItemCode with rollup ");

            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            if (data != null)
            {
                // The lock serializes clearing and filling of the shared table, so two queries on
                // one instance cannot interleave their rows.
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        adapter.Fill(data);
                        System.Threading.Thread.Sleep(200);
                    }
                    finally
                    {
                        // There is no catch here, so a failed fill reaches the caller, but its
                        // parameters are still detached from the command first.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }
    }
}
