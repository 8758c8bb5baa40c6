/*
 * Reads the Instrument column of tblResultInstrument into the inherited data table, optionally
 * narrowed by a where clause and its parameters from the caller. SynQuery points data at a new
 * table, runs the shared query and returns that table. DoQuery refills whatever table data already
 * holds.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;

namespace Quavito.DAL
{
    /// <summary>
    /// Data Access Layer reading result instruments from Database.
    /// </summary>		
    class Instrument : DataManagerHelpler
    {
        #region IDataManager Members

        /// <summary>
        /// db operating of Instrument table
        /// </summary>
        /// <returns>DataTable</returns>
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
            #region 读取Instrument Infomation
            StringBuilder strSql = new StringBuilder("select Instrument from tblResultInstrument ");
            // The where text is appended verbatim, so it must be valid SQL that names every
            // parameter passed in param.
            if (!String.IsNullOrEmpty(where))
            {
                strSql.Append(" where ").Append(where);
            }

            DbDataAdapter adapter = DataAccess.CreateDataAdapter();
            DataAccess.CreateConnection();
            adapter.SelectCommand = DataAccess.PrepareCommand(CommandType.Text, strSql.ToString(), param);
            adapter.SelectCommand.Connection = DataAccess.CreateConnection();

            // If data is null, nothing is read. Otherwise the lock serialises fills of the same
            // table, and Clear makes the new rows replace earlier ones instead of being appended.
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
                        // 此处添加try-finally语句块，解决命令参数集当中不能定义同名的参数
                        adapter.SelectCommand.Parameters.Clear();
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
