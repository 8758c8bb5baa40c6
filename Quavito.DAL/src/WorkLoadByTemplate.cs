/*
 * Counts reports and sums template prices per delivering office and template, with a rollup
 * subtotal row for each office and a grand total row. SynQuery installs a new DataTable in the
 * inherited data field, and both SynQuery and DoQuery run InnerQuery to fill it under a lock.
 */
using System.Text;
using System.Data;
using System.Data.Common;
using System.Threading;

namespace Quavito.DAL
{
    class WorkLoadByTemplate : DataManagerHelpler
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
            // One row per report: Num counts reports and Price sums each report's template price.
            StringBuilder sql = new StringBuilder("select  s.DeliverOffice as Office,t.TemplateName, count(*) Num, sum(t.Price) as Price,");
            // grouping() marks rolled-up rows. If office A has templates X with 2 reports and Y
            // with 1, the result holds A/X/2 and A/Y/1. It then holds an A row with null
            // TemplateName, TotalOfDay 1 and Num 3, and a grand row with null Office, Total 1 and
            // Num 3.
            sql.Append(" grouping(t.TemplateName) as TotalOfDay,grouping(s.DeliverOffice) as Total  ");
            sql.Append(" from tblReport as r inner join tblTemplates as t on r.DisplayTemplate=t.TemplateID ");
            sql.Append(" inner join tblSpecimenInfo as s on r.SpecimenInfoID=s.ID ");
            // The inner joins drop any report that lacks a matching template, specimen record or
            // picture result.
            sql.Append(" inner join tblPicResult as p on r.ResultID = p.ID ");
            if (!string.IsNullOrEmpty(where))
            {
                sql.Append(" where (").Append(where).Append(')');
            }

            sql.Append(" group by s.DeliverOffice,t.TemplateName  with rollup ");

                      
            DbDataAdapter ada3 = DataAccess.CreateDataAdapter();
            DbConnection conn2 = DataAccess.CreateConnection();
            ada3.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sql.ToString(), param);
            ada3.SelectCommand.Connection = DataAccess.CreateConnection();
            if (null != data)
            {
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        ada3.Fill(data);
                        // The 200 ms pause happens while data is still locked, so any other fill
                        // waiting on that table waits for it too.
                        Thread.Sleep(200);
                    }
                    finally
                    {
                        ada3.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }       
    }
}
