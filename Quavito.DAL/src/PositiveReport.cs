/*
 * Lists test results together with the patient and specimen details of their reports, newest
 * inspection first. SynQuery gives the inherited data field a new DataTable and fills it through
 * InnerQuery. DoQuery refills whatever table data already holds.
 */
using System.Text;
using System.Data;
using System.Data.Common;

namespace Quavito.DAL
{
    /// <summary>
    /// 报告检验结果的查询类，负责数据库操作
    /// </summary>

    class PositiveReport : DataManagerHelpler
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
            StringBuilder sql = new StringBuilder("select s.InspectDate,s.SpecimenID,s.PatientName,s.PatientAge,s.PatientGender,s.PatientID,s.BedNo,");
            sql.Append(" t.ItemName,t.ItemShortName,t.Value,t.Unit,t.Hint");
            sql.Append(" from tblTestResult as t,tblReport as r,tblSpecimenInfo as s");
            // The tables are joined in the WHERE clause. A test result matches a report on receive
            // time, inspect time and specimen ID, and a specimen matches on specimen ID with
            // InspectDate equal to the report's InspectTime.
            sql.Append(" where r.ReceiveTime=t.ReceiveTime and r.InspectTime=t.InspectTime and r.SpecimenID=t.SpecimenID and ");
            sql.Append(" r.SpecimenID=s.SpecimenID and r.InspectTime=s.InspectDate ");
            if (!string.IsNullOrEmpty(where))
            {
                // The parentheses keep an OR in the caller's condition from escaping the join
                // conditions above.
                sql.Append(" and (").Append(where).Append(')');
            }
            sql.Append(" order by r.InspectTime DESC ");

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
                        // The parameters are detached in finally so the caller can reuse them even
                        // after a failed fill.
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
        }
    }
}
