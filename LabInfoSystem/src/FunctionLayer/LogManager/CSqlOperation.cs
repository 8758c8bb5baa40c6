/*
 * Runs SELECT, INSERT, UPDATE and DELETE statements against the one table named at construction,
 * building the SQL text at run time. Each public method creates a fresh SqlConnection and has a
 * private Build method store a command in the matching slot of the shared SqlDataAdapter. It then
 * executes that command and closes the connection in a finally block. Column names for inserts and
 * updates come from the parameter names, so callers describe a row as a list of SqlParameter
 * objects named "@" plus the column. SqlExceptions are caught and become a null table, false or
 * -1; other exceptions propagate to the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using LabInfoSystem.TechPlatform.ExceptionHandle;

using Quavito.DAL;


namespace LabInfoSystem.FunctionLayer.LogManager
{
    /// <summary>
    /// 系统日志使用 SQLServer 数据源 
    /// </summary>
    public class CSqlOperation : ISqlOperation
    {
        /// <summary>
        /// Pasted into every statement as raw text, not bound as a parameter.
        /// </summary>
        private string TableName;
        /// <summary>
        /// A field initializer, so each instance reads DataAccess.ConnectionString once, when it is
        /// constructed.
        /// </summary>
        string connstr = DataAccess.ConnectionString;
        /// <summary>
        /// Shared by all calls on this instance: each Build method replaces the matching command on
        /// it, and the public method then runs the command that was just stored.
        /// </summary>
        private SqlDataAdapter Sqlda = new SqlDataAdapter();

        
        /// <summary>
        /// 创建SqlDataManager对象，需要传入表名
        /// </summary>
        /// <param name="tableName">表名</param>
        public CSqlOperation(string tableName)
        {
            this.TableName = tableName;
        }

        #region 构建执行命令
        /// <summary>
        /// 构建select Sql command带where条件
        /// </summary>
        /// <param name="condition"></param>
        private void BuildSelectString(string condition, SqlParameter[] Value, SqlConnection conn)
        {
            // Produces "SELECT * FROM <table>". When condition is non-empty it appends " WHERE "
            // plus the condition text and binds the given parameters; with an empty condition the
            // parameters are ignored and every row is selected.
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;

            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append("SELECT * FROM ");
            sbuilder.Append(this.TableName);

            if (!string.IsNullOrEmpty(condition))
            {
                sbuilder.Append(" WHERE ");
                sbuilder.Append(condition);
                if (Value != null)
                {
                    foreach (SqlParameter p in Value)
                    {
                        cmd.Parameters.Add(p);
                    }
                }
           
            }

            cmd.CommandText = sbuilder.ToString();
            this.Sqlda.SelectCommand = cmd;
        }

        /// <summary>
        /// 构建select Sql command 带where条件的指定列查询
        /// </summary>
        /// <param name="columns">指定的列名</param>
        /// <param name="condition">查询的where语句</param>
        private void BuildSelectString(string[] columns, string condition, SqlParameter[] Value, SqlConnection conn)
        {
            // Joins columns with ", " and then strips the last separator, so {"ID", "Name"} gives
            // "SELECT ID, Name FROM <table>". The WHERE part and parameter binding work as in the
            // overload above.
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;

            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append("SELECT ");
            foreach (string s in columns)
            {
                sbuilder.Append(s);
                sbuilder.Append(", ");
            }

            sbuilder.Remove(sbuilder.Length - 2, 2);
            sbuilder.Append(" FROM ");
            sbuilder.Append(this.TableName);

            if (!string.IsNullOrEmpty(condition))
            {
                sbuilder.Append(" WHERE ");
                sbuilder.Append(condition);
                if (Value != null)
                {
                    foreach (SqlParameter p in Value)
                    {
                        cmd.Parameters.Add(p);
                    }
                }
            }

            cmd.CommandText = sbuilder.ToString();
            this.Sqlda.SelectCommand = cmd;
        }

        private void BuildSelectString(string[] columns, string condition,  SqlConnection conn,string order)
        {
            // Uses the same column list as the previous overload but binds no parameters, so
            // condition and order must be complete literal SQL. Order is appended after " ORDER BY
            // " only when it is non-empty, for example "LogTime DESC".
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;

            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append("SELECT ");
            foreach (string s in columns)
            {
                sbuilder.Append(s);
                sbuilder.Append(", ");
            }

            sbuilder.Remove(sbuilder.Length - 2, 2);
            sbuilder.Append(" FROM ");
            sbuilder.Append(this.TableName);

            if (!string.IsNullOrEmpty(condition))
            {
                sbuilder.Append(" WHERE ");
                sbuilder.Append(condition);
            }

            if (!String.IsNullOrEmpty(order))
            {
                sbuilder.Append(" ORDER BY ");
                sbuilder.Append(order);
            }
            cmd.CommandText = sbuilder.ToString();
            this.Sqlda.SelectCommand = cmd;
        }

        /// <summary>
        /// 构建插入语句
        /// </summary>
        /// <param name="list"></param>
        private void BuildInserString(List<SqlParameter> list, SqlConnection conn)
        {
            // Each parameter supplies both the column name (its name without the first character)
            // and the value placeholder. For @LogType and @LogTime the text becomes "INSERT INTO
            // T( LogType ,LogTime ) VALUES (@LogType ,@LogTime )"; removing one character drops
            // only the trailing comma and leaves its space.
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;

            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append("INSERT INTO ");
            sbuilder.Append(this.TableName);
            sbuilder.Append("( ");
            foreach (SqlParameter p in list)
            {
                sbuilder.Append(p.ParameterName.Substring(1));
                sbuilder.Append(" ,");
                cmd.Parameters.Add(p);
            }
            sbuilder.Remove(sbuilder.Length - 1, 1);
            sbuilder.Append(")");

            sbuilder.Append(" VALUES (");
            foreach(SqlParameter p in list)
            {
                sbuilder.Append(p.ParameterName);
                sbuilder.Append(" ,");
            }

            sbuilder.Remove(sbuilder.Length - 1, 1);
            sbuilder.Append(")");

            cmd.CommandText = sbuilder.ToString();

            this.Sqlda.InsertCommand = cmd;
        }

        /// <summary>
        /// 构建更新语句
        /// </summary>
        /// <param name="list">更新的参数列表</param>
        /// <param name="Condition">更新的where条件语句</param>
        /// <param name="Value"></param>
        private void BuildUpDateString(List<SqlParameter> list, string Condition, SqlParameter[] Values, SqlConnection conn)
        {
            // Builds "col = @col" pairs from list the same way, so @Status gives "UPDATE T SET
            // Status = @Status  WHERE " followed by Condition. Condition is always appended, so an
            // empty one leaves a bare WHERE that SQL Server rejects with a SqlException. Null
            // entries in Values are skipped before binding.
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;

            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append("UPDATE ");
            sbuilder.Append(this.TableName);
            sbuilder.Append(" SET ");
            foreach (SqlParameter p in list)
            {
                sbuilder.Append(p.ParameterName.Substring(1));
                sbuilder.Append(" = ");
                sbuilder.Append(p.ParameterName);
                sbuilder.Append(" ,");
                cmd.Parameters.Add(p);
            }

            sbuilder.Remove(sbuilder.Length - 1, 1);
            sbuilder.Append(" WHERE ");
            sbuilder.Append(Condition);
            if (Values != null)
            {
                foreach (SqlParameter p in Values)
                {
                    if (p != null)
                    {
                        cmd.Parameters.Add(p);
                    }
                }
            }
            cmd.CommandText = sbuilder.ToString();
            this.Sqlda.UpdateCommand = cmd;
        }

        private void BuildUpDateString(List<SqlParameter> listData,string Condition ,List<SqlParameter> listCondition , SqlConnection conn)
        {
            // Builds the same text as the array overload, but every entry of listCondition is
            // bound with no null check.
            SqlCommand cmd = conn.CreateCommand();
            cmd.CommandType = CommandType.Text;

            StringBuilder sbuilder = new StringBuilder();
            sbuilder.Append("UPDATE ");
            sbuilder.Append(this.TableName);
            sbuilder.Append(" SET ");
            foreach (SqlParameter p in listData)
            {
                sbuilder.Append(p.ParameterName.Substring(1));
                sbuilder.Append(" = ");
                sbuilder.Append(p.ParameterName);
                sbuilder.Append(" ,");
                cmd.Parameters.Add(p);
            }

            sbuilder.Remove(sbuilder.Length - 1, 1);
            sbuilder.Append(" WHERE ");
            sbuilder.Append(Condition);
            if (listCondition != null)
            {
                foreach (SqlParameter p in listCondition)
                {
                    cmd.Parameters.Add(p);
                }
            }
            cmd.CommandText = sbuilder.ToString();
            this.Sqlda.UpdateCommand = cmd;
        }

        /// <summary>
        /// 构建Sql删除语句
        /// </summary>
        /// <param name="Condition">删除的where语句</param>
        /// <param name="Values">参数列表</param>
        private void BuildDeleteString(string Condition, SqlParameter[] Values, SqlConnection conn)
        {
            // Produces "DELETE <table> WHERE <Condition>", a form SQL Server accepts without FROM.
            // The WHERE is always present, so rows go only where Condition matches.
            StringBuilder sb = new StringBuilder();
            SqlCommand SqlDeleteCmd = conn.CreateCommand();
            SqlDeleteCmd.CommandType = CommandType.Text;

            sb.Append("DELETE ");
            sb.Append(TableName);
            sb.Append(" WHERE ");
            sb.Append(Condition);
            if (Values != null)
            {
                foreach (SqlParameter p in Values)
                {
                    SqlDeleteCmd.Parameters.Add(p);
                }
            }
            SqlDeleteCmd.CommandText = sb.ToString();
            this.Sqlda.DeleteCommand = SqlDeleteCmd;
        }
        #endregion

        #region 接口ISqlOperation 的实现
        /// <summary>
        /// 按where条件语句查询
        /// </summary>
        /// <param name="condition"></param>
        /// <returns>返回DataTable ，失败返回null</returns>
        public DataTable Query(string Condition, params SqlParameter[] Value)
        {
            // Fill opens the closed connection itself and closes it afterwards, so no Open call is
            // needed here; the finally block still disposes it. CaseSensitive makes later string
            // filters on the returned table case-sensitive. On a SqlException the caller gets null
            // rather than a partial table.
            SqlConnection conn = null;
            DataTable dtResult = new DataTable();
            dtResult.CaseSensitive = true;

            try
            {
                conn = new SqlConnection(connstr);
                BuildSelectString(Condition, Value,conn);
                Sqlda.Fill(dtResult);
            }
            catch (SqlException ex)
            {
                HandleSqlException.Handle(ex);
                dtResult = null;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return dtResult;
        }

        /// <summary>
        /// 按where条件语句对指定列进行查询
        /// 输入多个where参数，顺序为含"@"的参数名按照在where condition 中的出现顺序
        /// </summary>
        /// <param name="columns">指定查询的列数组列表</param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataTable Query(string[] columns, string Condition, params SqlParameter[] Values)
        {
            SqlConnection conn = null;
            DataTable dtResult = new DataTable();
            dtResult.CaseSensitive = true;

            try
            {
                conn = new SqlConnection(connstr);
                BuildSelectString(columns,Condition,Values,conn);
                Sqlda.Fill(dtResult);
            }
            catch (SqlException ex)
            {
                dtResult = null;
                HandleSqlException.Handle(ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return dtResult;

        }
        /// <summary>
        /// 带orderBy查询
        /// 
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="Condition"></param>
        /// <returns></returns>
        public DataTable Query(string[] columns, string Condition, string order)
        {
            SqlConnection conn = null;
            DataTable dtResult = new DataTable();
            dtResult.CaseSensitive = true;

            try
            {
                conn = new SqlConnection(connstr);
                BuildSelectString(columns,Condition,conn,order);
                Sqlda.Fill(dtResult);
            }
            catch (SqlException ex)
            {
                dtResult = null;
                HandleSqlException.Handle(ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return dtResult;

        }

        /// <summary>
        /// 插入数据
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public bool Insert(List<SqlParameter> list)
        {
            // Returns true only when exactly one row was inserted. A SqlException is written to
            // the log file and gives false.
            bool InsertSuccess ;
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connstr);
                BuildInserString(list,conn);
                conn.Open();
                InsertSuccess = this.Sqlda.InsertCommand.ExecuteNonQuery() == 1 ;
            }
            catch (SqlException ex)
            {
                ExceptionLog.WriteToLogFileSql(ex);
                InsertSuccess = false;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return InsertSuccess;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="list">参数列表</param>
        /// <param name="Condition">where条件</param>
        /// <param name="Values">参数列表</param>
        /// <returns></returns>
        public bool UpDate(List<SqlParameter> list, string Condition, params SqlParameter[] Values)
        {
            // Returns true when at least one row matched. Zero rows gives false, and so does a
            // SqlException, which is logged instead of rethrown.
            bool UpdateSuccess  = false ;
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connstr);
                BuildUpDateString(list,Condition,Values,conn);
                conn.Open();
                UpdateSuccess = !(this.Sqlda.UpdateCommand.ExecuteNonQuery() == 0);
            }
            catch (SqlException ex)
            {
                ExceptionLog.WriteToLogFileSql(ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return UpdateSuccess;
        }

        public bool UpDate(List<SqlParameter> listData, string Condition, List<SqlParameter> listCondition)
        {
            // Uses the same result rule as the other UpDate, with the WHERE parameters taken from
            // listCondition.
            bool UpdateSuccess = false;
            SqlConnection conn = null;
            try
            {
                conn = new SqlConnection(connstr);
                BuildUpDateString(listData, Condition, listCondition, conn);
                conn.Open();
                UpdateSuccess = !(this.Sqlda.UpdateCommand.ExecuteNonQuery() == 0);
            }
            catch (SqlException ex)
            {
                ExceptionLog.WriteToLogFileSql(ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
            return UpdateSuccess;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="Condition">Where条件</param>
        /// <param name="Values">参数列表</param>
        /// <returns></returns>
        public int Delete(string Condition, params SqlParameter[] Values)
        {
            SqlConnection con = null;
            // -1 is returned when a SqlException is handled. Otherwise the result is the
            // affected-row count, which is 0 when nothing matched.
            int DeleteResult = -1 ;
            try
            {
                con = new SqlConnection(connstr);
                BuildDeleteString(Condition, Values ,con);
                con.Open();
                DeleteResult = this.Sqlda.DeleteCommand.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                HandleSqlException.Handle(e);
            }
            finally
            {
                if (con != null)
                {
                    con.Close();
                    con.Dispose();
                }
            }
            return DeleteResult;
        }

        #endregion 


    }
}
