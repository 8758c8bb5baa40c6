/*
 * Counts report rows and sums template prices, grouped by a column the caller names, with a rollup
 * row for the grand total. The query joins reports to their templates, template items, inspect
 * items, specimen info and picture results, and then applies the caller's optional condition. The
 * grouping column arrives as the first parameter's value and is written into the SQL text as a
 * quoted identifier. SynQuery gives data a new DataTable before it hands off to the base
 * implementation.
 */
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
namespace Quavito.DAL
{
    class GeneralStatisticByTemplate : DataManagerHelpler
    {
        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            data = new DataTable();

            return base.SynQuery(where, param);
        }

        protected override void DoQuery(string where, params DbParameter[] param)
        {
            // grouping(...) is 1 on the rollup row and 0 on ordinary group rows. For example,
            // grouping by s.Office over two offices gives three rows, and the last one has IsTotal
            // 1 and the summed Num and Price.
            StringBuilder cmd = new StringBuilder("select  @StatisticItem as StatisticItem, " +
                    "count(*) as Num, sum(t.Price) as Price," +
                    "grouping(@StatisticItem) as IsTotal");
            cmd.Append(" from tblReport as r inner join tblTemplates as t on r.DisplayTemplate=t.TemplateID");
            cmd.Append(" inner join tblTemplateItems as i on t.TemplateID=i.TemplateID ");
            cmd.Append(" inner join tblInspectItems as item on i.ItemID =item.ID ");
            cmd.Append(" inner join tblSpecimenInfo as s  on" +
                "\tr.SpecimenInfoID=s.ID ");
            cmd.Append(" inner join tblPicResult as p on r.ResultID = p.ID");
            if (!string.IsNullOrEmpty(where))
            {
                cmd.Append(" where (").Append(where).Append(')');
            }
            cmd.Append("\tgroup by @StatisticItem with rollup ");
            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DbConnection conn = DataAccess.CreateConnection();
            // Every @StatisticItem in the text, including any inside where, is replaced by the
            // quoted column from param[0]. At least one parameter is therefore required, and its
            // Value must name a column.
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, cmd.ToString().Replace("@StatisticItem", 
                QuoteColumn(param[0].Value.ToString())), param);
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
                    finally
                    {
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }

        private static string QuoteColumn(string column)
        {
            DbCommandBuilder builder = DataAccess.CreateCommandBuilder();
            string[] parts = column.Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                // Each dotted part is unquoted and then quoted again, so with a SQL Server builder
                // both s.Office and [s].[Office] become [s].[Office] without doubled brackets.
                parts[i] = builder.QuoteIdentifier(builder.UnquoteIdentifier(parts[i].Trim()));
            }
            return string.Join(".", parts);
        }
    }
}
