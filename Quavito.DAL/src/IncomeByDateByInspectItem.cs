/*
 * Produces an income report by inspection time and item code. It joins reports, templates,
 * template items and item prices. SQL ROLLUP adds subtotal and grand-total rows. The synchronous
 * path and the asynchronous entry point both funnel into one builder that fills the inherited
 * `data` table.
 */
using System.Data;
using System.Data.Common;
using System.Text;

namespace Quavito.DAL
{
    /// <summary>
    /// Derives from DataManagerHelpler and relies on its `data` field as the fill target.
    /// </summary>
    class IncomeByDateByInspectItem : DataManagerHelpler
    {
        //Implement the synchronous query method
        public override DataTable SynQuery(string where, params DbParameter[] param)
        {
            // A fresh table is assigned first because InnerQuery fills whatever `data` currently
            // refers to. DoQuery instead fills the existing table.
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
            StringBuilder query = new StringBuilder("select  r.InspectTime as Date,");
            // GROUPING() returns 1 on rows that ROLLUP adds. TotalOfDay = 1 marks a
            // per-InspectTime subtotal, where ItemCode is null. Total = 1 marks the single
            // grand-total row.
            query.Append("  i.ItemCode,count(*) as Num, sum(item.Price) as Price,grouping(i.ItemCode) as TotalOfDay,  ");
            query.Append("  grouping (r.InspectTime) as Total  ");
            query.Append(" from tblReport as r inner join tblTemplates as t on r.DisplayTemplate=t.TemplateID ");

            query.Append(" inner join tblTemplateItems as i on t.TemplateID=i.TemplateID");
            query.Append(" inner join tblInspectItems as item on i.ItemID =item.ID ");

            // This inner join drops any report whose ResultID has no tblPicResult row, so such
            // reports earn nothing in the totals.
            query.Append(" inner join tblPicResult as p  on r.ResultID = p.ID ");
            //If had the specified query conditions
            if (!string.IsNullOrEmpty(where))
            {
                // The condition is parenthesized so an OR inside it cannot escape. It must use the
                // aliases r, t, i, item or p.
                query.Append(" where (").Append(where).Append(')');
            }
            // Groups by the exact InspectTime value. For example, dates D1 and D2 with items A and
            // B give the rows (D1,A), (D1,B), (D1,null), (D2,A), (D2,B), (D2,null) and
            // (null,null).
            query.Append(" group by r.InspectTime, i.ItemCode with rollup ");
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
                lock (data)
                {
                    data.Clear();
                    //Fill the dataset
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
    }
}
