/*
 * Counts test results that have a report, a test result and a picture result for the same specimen
 * and inspection time. The count comes back as a one-row, one-column table in the inherited data
 * field. SynQuery runs the count against a new table and returns it, while DoQuery refills the
 * existing one.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;

namespace Quavito.DAL
{
    /// <summary>
    /// Data Access Layer counting test results for the item value distribution.
    /// </summary>		
    class ItemValueDistribution : DataManagerHelpler
    {
        #region IDataFace Members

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
            StringBuilder sqlCommand = new StringBuilder("select count(*)  ");
            sqlCommand.Append(" from tblReport as r,tblTestResult as t,tblPicResult as p  ");
            // Rows from the three tables are paired only when both SpecimenID and InspectTime
            // match.
            sqlCommand.Append(" where  r.SpecimenID=t.SpecimenID and t.SpecimenID=p.SpecimenID  ");
            sqlCommand.Append(" and r.InspectTime=t.InspectTime and t.InspectTime=p.InspectTime ");

            if (!String.IsNullOrEmpty(where))
            {
                // The extra filter is wrapped in parentheses so an OR inside it cannot bypass the
                // join conditions.
                sqlCommand.Append(" and (").Append(where).Append(')');
            }

            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, sqlCommand.ToString(), param);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();

            if (data != null)
            {
                // Clearing under the lock makes the count replace any earlier result instead of
                // adding a second row. A null data table skips the query entirely.
                lock (data)
                {
                    data.Clear();
                    try
                    {
                        adapter.Fill(data);
                    }
                    finally
                    {
                        // 此处添加try-finally语句块，解决命令参数集当中不能定义同名的参数
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }

        }
        #endregion
    }
}
