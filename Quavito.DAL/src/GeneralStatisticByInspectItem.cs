/*
 * Counts joined inspection rows and sums inspect-item prices for each value of a column the caller
 * picks, with one extra total row. SynQuery puts a new DataTable in the inherited data field and
 * then calls base.SynQuery. DoQuery builds the SQL, splices in the grouping column taken from the
 * first parameter, and fills data while holding a lock on it.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;

namespace Quavito.DAL
{
    /// <summary>
    /// 按指定统计项统计检验数量和金额的统计类，负责数据库操作
    /// </summary>
   
    class GeneralStatisticByInspectItem : DataManagerHelpler
    {
        public override System.Data.DataTable SynQuery(string where, params DbParameter[] param)
        {
            data = new DataTable();
            return base.SynQuery(where, param );
        }

        protected override void DoQuery(string where,params DbParameter[] param)
        {
            StringBuilder sql = new StringBuilder("select  @StatisticItem as StatisticItem, count(*) as Num, sum(item.Price) as Price,grouping(@StatisticItem) as IsTotal");
            sql.Append(" from tblReport as r inner join tblTemplates as t on r.DisplayTemplate=t.TemplateID");
            sql.Append(" inner join tblTemplateItems as i on t.TemplateID=i.TemplateID ");
            sql.Append(" inner join tblInspectItems as item on i.ItemID =item.ID ");
            sql.Append(" inner join tblSpecimenInfo as s  on");
            sql.Append("	r.SpecimenInfoID=s.ID ");
            sql.Append(" inner join tblPicResult as p on r.ResultID = p.ID");
            if (!string.IsNullOrEmpty(where))
            {
                // The caller's condition is wrapped in parentheses, so an OR inside it stays one
                // unit.
                sql.Append(" where (").Append(where).Append(')');
            }
            // WITH ROLLUP adds a last row where the grouping column is null and IsTotal is 1. For
            // example, items A with 3 rows and B with 2 give rows A/3, B/2 and a total row with
            // Num 5.
            sql.Append("	group by @StatisticItem with rollup ");
            
            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DataAccess.CreateConnection();
            // The column name is pasted into the text in place of @StatisticItem because a bound
            // parameter carries a value, and grouping by a value would put every row in one group.
            // param must therefore hold at least one element, or param[0] throws.
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString().Replace("@StatisticItem",param[0].Value.ToString()), param);      
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();
            if (data != null)
            {
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        adapter.Fill(data);                      
                        System.Threading.Thread.Sleep(200);

                    }
                    catch (Exception exp)
                    { 
                        // On a failed fill the message is shown and the method returns normally,
                        // leaving data cleared or only partly filled.
                        MessageBox.Show(exp.Message);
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
